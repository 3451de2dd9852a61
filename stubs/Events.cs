// Stand-in for the composite-application library: only the members WidgeNet2 calls.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Microsoft.Practices.Composite.Events
{
    public abstract class EventBase
    {
    }

    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    /// <summary>
    /// Hands out one instance per event type.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (events)
            {
                EventBase existing;
                if (!events.TryGetValue(typeof(TEventType), out existing))
                {
                    existing = new TEventType();
                    events.Add(typeof(TEventType), existing);
                }
                return (TEventType)existing;
            }
        }
    }
}

namespace Microsoft.Practices.Composite.Presentation.Events
{
    using Microsoft.Practices.Composite.Events;

    public enum ThreadOption
    {
        /// <summary>
        /// Delivered through the SynchronizationContext current at Subscribe, directly where there
        /// was none.
        /// </summary>
        UIThread
    }

    public class CompositePresentationEvent<TPayload> : EventBase
    {
        private readonly List<Action<TPayload>> subscribers = new List<Action<TPayload>>();

        /// <summary>
        /// Handlers are held strongly and, with a captured context, run synchronously through Send.
        /// The library holds subscribers weakly by default and posts UIThread events asynchronously
        /// to the dispatcher.
        /// </summary>
        public void Subscribe(Action<TPayload> action, ThreadOption threadOption)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            lock (subscribers)
            {
                subscribers.Add(payload =>
                {
                    if (context == null)
                        action(payload);
                    else
                        context.Send(state => action(payload), null);
                });
            }
        }

        public void Publish(TPayload payload)
        {
            Action<TPayload>[] current;
            lock (subscribers)
            {
                current = subscribers.ToArray();
            }
            foreach (Action<TPayload> subscriber in current)
                subscriber(payload);
        }
    }
}
