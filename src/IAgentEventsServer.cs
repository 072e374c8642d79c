/*
 * Defines a session-based WCF duplex contract. A client opens a session through GetTasks or
 * Connect, and the service pushes task and run events back through the IAgentEventsCallback
 * operations. Task callbacks carry CommonAgentIOParams for a waiting task or CommonAgentTaskParams
 * for later stages, and run callbacks carry CommonAgentRunParams.
 */
using System.Collections.Generic;
using System.ServiceModel;
using PRIRONOR.Common.AgentParams;

namespace PRIRONOR.Common.AgentInterface
{
    /// <summary>
    /// SessionMode.Required gives each client its own session, which the duplex callback channel
    /// uses to reach that client.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IAgentEventsCallback))]
    public interface IAgentEventsServer
    {
        /// <summary>
        /// Either operation may open the session, since both are initiating and neither ends it.
        /// </summary>
        [OperationContract(IsInitiating = true, IsTerminating = false, IsOneWay = false)]
        List<CommonAgentIOParams> GetTasks();


        [OperationContract(IsInitiating = true, IsTerminating = false, IsOneWay = false)]
        void Connect();
    }

    /// <summary>
    /// These names match the CommonAgent event types that the agent publishes, so each of those
    /// events corresponds to one callback here.
    /// </summary>
    [ServiceContract]
    public interface IAgentEventsCallback
    {
        #region 工作类的事件
        [OperationContract]
        void TaskWaitingEvent(CommonAgentIOParams e);

        [OperationContract]
        void StartTaskEvent(CommonAgentTaskParams e);

        [OperationContract]
        void ExecutingTaskEvent(CommonAgentTaskParams e);

        [OperationContract]
        void OutputTaskEvent(CommonAgentTaskParams e);

        [OperationContract]
        void CompleteTaskEvent(CommonAgentTaskParams e);

        [OperationContract]
        void ErrorTaskEvent(CommonAgentTaskParams e);

        #endregion

        #region  运行类的事件

        [OperationContract]
        void InfoEvent(CommonAgentRunParams e);

        [OperationContract]
        void StartEvent(CommonAgentRunParams e);

        [OperationContract]
        void StopEvent(CommonAgentRunParams e);

        [OperationContract]
        void ErrorEvent(CommonAgentRunParams e);
        #endregion
    }

    
}
