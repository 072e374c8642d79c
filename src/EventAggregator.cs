/*
 * Hands out one shared event object for each event type and creates it on the first request, so
 * publishers and subscribers asking for a type get the same instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace PRIRONOR.Common.AgentInterface
{
    [Export(typeof(IEventAggregator))]
    public class EventAggregator : IEventAggregator
    {
        private List<IBaseEvent> _lstEvent;

        public EventAggregator()
        {
            _lstEvent = new List<IBaseEvent>();
        }

        public T GetEvent<T>()
        {
            lock (_lstEvent)
            {
            if ((from a in _lstEvent.OfType<T>() select a).FirstOrDefault() == null)
            {
                // Requires a public parameterless constructor; the lock stops two first requests
                // from creating two instances.
                T e = Activator.CreateInstance<T>();
                _lstEvent.Add(e as IBaseEvent);
            }
            return (from a in _lstEvent.OfType<T>() select a).FirstOrDefault();
            }
        }
    }
}
