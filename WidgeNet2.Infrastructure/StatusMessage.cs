using Microsoft.Practices.Composite.Presentation.Events;

namespace WidgeNet2.Infrastructure
{
	//Provides infrastructure definition of some application wide events

	public class StatusMsgReceivedEvent : CompositePresentationEvent<StatusMsg> { } 

	//Provides infrastructure definition of some application wide data objects, moved to infrastructure so
	//other modules can consume

	public class StatusMsg
	{
		/// <summary>
		/// Sender, text and state are public fields, so a subscriber reads them directly without
		/// change notification.
		/// </summary>
		public string sender;
		public string msg;
		public StateIndicator state;
	}
}
