namespace WidgeNet2.Infrastructure
{
	/// <summary>
	/// Provides System Status Notification service
	/// </summary>
	public interface ISysStatusService 
	{
		/// <summary>
		/// Processes the message notifying subscribers
		/// </summary>
		void ProcessMessage(StatusMsg msg);
	}
}
