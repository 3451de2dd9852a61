/*
 * A second WeebitData event type, kept distinct so subscriptions stay separate.
 */
using Microsoft.Practices.Composite.Presentation.Events;

namespace WidgeNet2.Infrastructure
{
	public class WeebitUpdatedEvent : CompositePresentationEvent<WeebitData>
	{
	}
}
