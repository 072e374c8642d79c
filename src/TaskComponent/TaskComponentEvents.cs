using System.ComponentModel.Composition;
using PRIRONOR.Common.AgentParams;
using PRIRONOR.Framework.LogManager;


namespace PRIRONOR.Common.AgentInterface.TaskComponent
{
    /// <summary>
    /// 启动TaskComponent
    /// </summary>
    public class StartEvent : CompositePresentationEvent<ITaskComponent, CommonAgentRunParams>
    {

    }
    /// <summary>
    /// 停止TaskComponent
    /// </summary>
    public class StopEvent : CompositePresentationEvent<ITaskComponent, CommonAgentRunParams>
    {

    }
    /// <summary>
    /// 当TaskComponent出现错误时发布此事件
    /// </summary>
    public class ErrorEvent : CompositePresentationEvent<ITaskComponent, CommonAgentRunParams>
    {

    }
    /// <summary>
    /// TaskComponent运行时发布信息
    /// </summary>
    public class InfoEvent : CompositePresentationEvent<ITaskComponent, CommonAgentRunParams>
    {

    }
    /// <summary>
    /// 当TaskComponent执行一个任务时发布此事件
    /// </summary>
    public class ExecutingTaskEvent : CompositePresentationEvent<ITaskComponent, CommonAgentTaskParams>
    {

    }
    /// <summary>
    /// 当TaskComponent开始执行一个任务前发布此事件
    /// </summary>
    public class StartTaskEvent : CompositePresentationEvent<ITaskComponent, CommonAgentTaskParams>
    {

    }
    /// <summary>
    /// 当TaskComponent完成一个任务时发布此事件
    /// </summary>
    public class CompleteTaskEvent : CompositePresentationEvent<ITaskComponent, CommonAgentTaskParams>
    {

    }
    /// <summary>
    /// 当TaskComponent执行一个任务出现错误时发布此事件
    /// </summary>
    public class ErrorTaskEvent : CompositePresentationEvent<ITaskComponent, CommonAgentTaskParams>
    {

    }

}
