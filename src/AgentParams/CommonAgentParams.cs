using System;
using System.Collections.Generic;

namespace PRIRONOR.Common.AgentParams
{
    /// <summary>
    /// Params of the run events (start, stop, info, error); EventInfo holds the info entries.
    /// </summary>
    public class CommonAgentRunParams
    {
        public DateTime EventTime { get; set; }

        public List<string> EventInfo { get; set; }
    }

    /// <summary>
    /// A task as an IO component brings it in.
    /// </summary>
    public class CommonAgentIOParams
    {
        public string TaskID { get; set; }

        public int TaskType { get; set; }

        public DateTime EventTime { get; set; }
    }

    /// <summary>
    /// A task's state and progress as a task component reports it.
    /// </summary>
    public class CommonAgentTaskParams
    {
        public string TaskID { get; set; }

        public int TaskType { get; set; }

        public DateTime EventTime { get; set; }

        public TaskStatusEnum TaskStatus { get; set; }

        public ErrorCodeEnum ErrorCode { get; set; }

        public string ErrorMessage { get; set; }

        public int Total { get; set; }

        public int Succeed { get; set; }

        public int Failed { get; set; }
    }

    /// <summary>
    /// None, the default, means no status has been set.
    /// </summary>
    public enum TaskStatusEnum
    {
        None,
        Error
    }

    /// <summary>
    /// None, the default, means no error.
    /// </summary>
    public enum ErrorCodeEnum
    {
        None,
        NotImplemented
    }
}
