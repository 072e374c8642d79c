using System;

namespace PRIRONOR.Common.AgentParams
{
    /// <summary>
    /// An agent error that keeps its ErrorCode.
    /// </summary>
    public class MTCommonAgentException : Exception
    {
        public MTCommonAgentException(string message, ErrorCodeEnum code)
            : base(message)
        {
            ErrorCode = code;
        }

        public ErrorCodeEnum ErrorCode { get; private set; }
    }
}
