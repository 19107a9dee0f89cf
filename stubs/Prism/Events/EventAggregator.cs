// Stand-in for Prism.Events.IEventAggregator and EventAggregator (Prism.Core): hands out one
// instance of each event type, so a publisher and its subscribers meet on the same event.
using System;
using System.Collections.Generic;

namespace Prism.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : PubSubEvent, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, PubSubEvent> _events = new Dictionary<Type, PubSubEvent>();

        public TEventType GetEvent<TEventType>() where TEventType : PubSubEvent, new()
        {
            if (!_events.TryGetValue(typeof(TEventType), out PubSubEvent found))
            {
                found = new TEventType();
                _events.Add(typeof(TEventType), found);
            }
            return (TEventType)found;
        }
    }
}
