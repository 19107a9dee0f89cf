// Stand-in for Prism.Events.PubSubEvent (Prism.Core): an event without payload that view models
// publish and subscribe to. Publishing calls every subscriber, in the order they subscribed, on the
// publisher's thread.
using System;
using System.Collections.Generic;

namespace Prism.Events
{
    public class PubSubEvent
    {
        private readonly List<Action> _subscribers = new List<Action>();

        public void Subscribe(Action action)
        {
            _subscribers.Add(action);
        }

        public void Publish()
        {
            foreach (Action action in _subscribers.ToArray())
            {
                action();
            }
        }
    }
}
