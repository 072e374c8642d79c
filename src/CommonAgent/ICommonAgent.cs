/*
 * Exposes a component's running flags and its running tasks as an integer-keyed map.
 */
using System.Collections.Generic;

namespace PRIRONOR.Common.AgentInterface.CommonAgent
{
    public interface ICommonAgent : IBaseComponent
    {
        bool Running { get; }

        bool RunningTask { get; }

        Dictionary<int, string> RunningTasks { get; }
    }
}
