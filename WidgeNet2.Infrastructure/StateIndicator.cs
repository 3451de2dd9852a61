/*
 * Severity levels carried by status messages, where None is zero, the default.
 */
namespace WidgeNet2.Infrastructure
{
	public enum StateIndicator
	{
		None = 0,
		Info,
		Idle,
		Running,
		Alarm,
		Error
	}
}
