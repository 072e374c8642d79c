using System.ComponentModel.Composition;
using PRIRONOR.Common.AgentParams;
using PRIRONOR.Framework.LogManager;


namespace PRIRONOR.Common.AgentInterface.CommonAgent
{
    /// <summary>
    /// 有任务等待时发布此事件
    /// </summary>
    public class TaskWaitingEvent : CompositePresentationEvent<ICommonAgent, CommonAgentIOParams>
    {

    }
    /// <summary>
    /// 当CommonAgent开始执行一个任务前发布此事件
    /// </summary>
    public class StartTaskEvent : CompositePresentationEvent<ICommonAgent, CommonAgentTaskParams>
    {

    }
    /// <summary>
    /// 当CommonAgent执行一个任务时发布此事件
    /// </summary>
    public class ExecutingTaskEvent : CompositePresentationEvent<ICommonAgent, CommonAgentTaskParams>
    {

    }
    /// <summary>
    /// 任务输出触发事件
    /// </summary>
    public class OutputTaskEvent : CompositePresentationEvent<ICommonAgent, CommonAgentTaskParams>
    {

    }

    /// <summary>
    /// 当CommonAgent完成一个任务时发布此事件
    /// </summary>
    public class CompleteTaskEvent : CompositePresentationEvent<ICommonAgent, CommonAgentTaskParams>
    {

    }

    /// <summary>
    /// 当CommonAgent执行一个任务出现错误时发布此事件
    /// </summary>
    public class ErrorTaskEvent : CompositePresentationEvent<ICommonAgent, CommonAgentTaskParams>
    {

    }
    /// <summary>
    /// CommonAgent运行时发布信息
    /// </summary>
    public class InfoEvent : CompositePresentationEvent<ICommonAgent, CommonAgentRunParams>
    {

    }
    /// <summary>
    /// 启动CommonAgent
    /// </summary>
    public class StartEvent : CompositePresentationEvent<ICommonAgent, CommonAgentRunParams>
    {

    }
    /// <summary>
    /// 停止CommonAgent
    /// </summary>
    public class StopEvent : CompositePresentationEvent<ICommonAgent, CommonAgentRunParams>
    {

    }
    /// <summary>
    /// 当CommonAgent出现错误时发布此事件
    /// </summary> 
    public class ErrorEvent : CompositePresentationEvent<ICommonAgent, CommonAgentRunParams>
    {

    }
}
