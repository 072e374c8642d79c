using PRIRONOR.Common.AgentParams;
using System.ComponentModel.Composition;


namespace PRIRONOR.Common.AgentInterface.IOComponent
{
    /// <summary>
    /// 启动IOComponent
    /// </summary>
    public class StartEvent : CompositePresentationEvent<IIOComponent, CommonAgentRunParams>
    {
    }
    /// <summary>
    /// 停止IOComponent
    /// </summary>
    public class StopEvent : CompositePresentationEvent<IIOComponent, CommonAgentRunParams>
    {
    }
    /// <summary>
    /// 当IOComponent出现错误时发布此事件
    /// </summary>
    public class ErrorEvent : CompositePresentationEvent<IIOComponent, CommonAgentRunParams>
    {
    }
    /// <summary>
    /// IOComponent运行时发布信息
    /// </summary>
    public class InfoEvent : CompositePresentationEvent<IIOComponent, CommonAgentRunParams>
    {
    }
  /// <summary>
    /// IOComponent开始一个任务时触发事件
  /// </summary>
    public class StartTaskEvent : CompositePresentationEvent<IIOComponent, CommonAgentIOParams>
    {
    }
    /// <summary>
    /// 当IOComponent完成一个任务时发布此事件
    /// </summary>
    public class CompleteTaskEvent : CompositePresentationEvent<IIOComponent, CommonAgentTaskParams>
    {
    }
}
