/*
 * Composite presentation event whose subscribers receive a WeebitData payload.
 */
using Microsoft.Practices.Composite.Presentation.Events;
using WidgeNet2.Infrastructure;

namespace WidgeNet2.Infrastructure
{
	public class WeebitCreatedEvent : CompositePresentationEvent<WeebitData>
	{
	}
}
