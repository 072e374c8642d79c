/*
 * Holds the subscribers of one event type, each under a string key chosen by the caller, and
 * delivers every Publish to all of them asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PRIRONOR.Common.AgentInterface
{
    /// <summary>
    /// 发布事件的对象
    /// </summary>
    public class CompositePresentationEvent<T1,T2>:IBaseEvent where T1:IBaseComponent where T2:new()
    {
        Dictionary<string, Action<T1,T2>> _dictHandler;

        public CompositePresentationEvent()
        {
            _dictHandler = new Dictionary<string, Action<T1,T2>>();
        }

        public void Subscribe(string guid, Action<T1,T2> callback)
        {
            lock(_dictHandler)
            {
                // A repeated key is ignored, not replaced, so the first callback registered under
                // a key is the one kept.
                if (_dictHandler.ContainsKey(guid) == true)
                {
                    return;
                }
                _dictHandler.Add(guid, callback);
            }
        }

        public void Publish(T1 sender, T2 parameter)
        {
            lock(_dictHandler)
            {
            _dictHandler.Values.ToList().ForEach(e => 
            { 
                // BeginInvoke queues each callback on the thread pool and returns at once, so
                // Publish does not wait, and handlers may run in any order or at the same time.
                e.BeginInvoke(sender, parameter, null, null);
            });
            }
        }

        public void Unsubscribe(string guid)
        {
            lock(_dictHandler)
            {
                _dictHandler.Remove(guid);
            }
        }

    }
}
