/*
 * Gives agent components one place to receive the lifecycle and task events published by IO
 * components, task components and the common agent, all routed through a shared event aggregator.
 * SubscribeEvents registers one handler for each event type, and each handler passes the sender
 * and parameters on to a protected virtual method. The base body of each of these methods does
 * nothing, so a subclass overrides only the notifications it needs. The aggregator arrives through
 * a MEF import, so SubscribeEvents can run only after that import has been satisfied. The event
 * objects invoke handlers asynchronously, so overrides may run on pool threads and overlap one
 * another.
 */
using PRIRONOR.Common.AgentInterface.CommonAgent;
using PRIRONOR.Common.AgentInterface.IOComponent;
using PRIRONOR.Common.AgentInterface.TaskComponent;
using PRIRONOR.Common.AgentParams;
using PRIRONOR.Framework.LogManager;
using System;
using System.ComponentModel.Composition;

namespace PRIRONOR.Common.AgentInterface
{
    public abstract class AbstractSubscribeEvents
    {
        #region IIOComponent
        /// <summary>
        /// Called for each InfoEvent published by any IO component; the sender tells which
        /// component raised it.
        /// </summary>
        protected virtual void IOInfo(IIOComponent sender, CommonAgentRunParams e)
        {

        }

        protected virtual void IOCompleteTask(IIOComponent sender, CommonAgentTaskParams e)
        {
           
        }

        protected virtual void IOError(IIOComponent sender, CommonAgentRunParams e)
        {

        }

        protected virtual void IOStop(IIOComponent sender, CommonAgentRunParams e)
        {

        }

        protected virtual void IOStart(IIOComponent sender, CommonAgentRunParams e)
        {

        }

        /// <summary>
        /// The only IO handler that takes CommonAgentIOParams, matching the IO StartTaskEvent that
        /// RaiseEventStartTask publishes.
        /// </summary>
        protected virtual void IOStartTask(IIOComponent sender, CommonAgentIOParams e)
        {
 
        }

        #endregion

        #region ITaskComponent

        /// <summary>
        /// Task-component handlers: the four lifecycle ones take CommonAgentRunParams, and the four
        /// per-task ones take CommonAgentTaskParams, mirroring the event declarations in the
        /// TaskComponent namespace.
        /// </summary>
        protected virtual void TaskInfo(ITaskComponent sender, CommonAgentRunParams e)
        {
            
        }

        protected virtual void TaskError(ITaskComponent sender, CommonAgentRunParams e)
        {
      
        }

        protected virtual void TaskStop(ITaskComponent sender, CommonAgentRunParams e)
        {

        }

        protected virtual void TaskStart(ITaskComponent sender, CommonAgentRunParams e)
        {
            
        }

        protected virtual void TaskCompleteTask(ITaskComponent sender, CommonAgentTaskParams e)
        {
      
        }

        protected virtual void TaskErrorTask(ITaskComponent sender, CommonAgentTaskParams e)
        {
            
        }

        protected virtual void TaskExecutingTask(ITaskComponent sender, CommonAgentTaskParams e)
        {

        }

        protected virtual void TaskStartTask(ITaskComponent sender, CommonAgentTaskParams e)
        {
            
        }

        #endregion

        #region ICommonAgent
        /// <summary>
        /// Common-agent handlers; TaskWaiting is the only one carrying CommonAgentIOParams.
        /// </summary>
        protected virtual void CommonAgentOutputTask(ICommonAgent sender, CommonAgentTaskParams e)
        {
           
        }

        protected virtual void CommonAgentTaskWaiting(ICommonAgent sender, CommonAgentIOParams e)
        {
      
        }


        protected virtual void CommonAgentStartTask(ICommonAgent sender, CommonAgentTaskParams e)
        {

        }
    
        protected virtual void CommonAgentCompleteTask(ICommonAgent sender, CommonAgentTaskParams e)
        {
     
        }

        protected virtual void CommonAgentInfo(ICommonAgent sender, CommonAgentRunParams e)
        {
         
        }

        protected virtual void CommonAgentError(ICommonAgent sender, CommonAgentRunParams e)
        {
         
        }

        protected virtual void CommonAgentStop(ICommonAgent sender, CommonAgentRunParams e)
        {
  
        }

        protected virtual void CommonAgentStart(ICommonAgent sender, CommonAgentRunParams e)
        {
        
        }

        protected virtual void CommonAgentErrorTask(ICommonAgent sender, CommonAgentTaskParams e)
        {

        }

        protected virtual void CommonAgentExecutingTask(ICommonAgent sender, CommonAgentTaskParams e)
        {
  
        }

        #endregion

        /// <summary>
        /// MEF composition fills this from the exported EventAggregator; on an instance that was
        /// never composed it stays null, and SubscribeEvents would then throw a
        /// NullReferenceException.
        /// </summary>
        [Import]
        protected IEventAggregator EventAggregator { get; set; }

        /// <summary>
        /// Every subscription is keyed by the concrete type's GUID, and an event object ignores a
        /// Subscribe whose key already exists. A second call therefore adds nothing. When several
        /// instances of one concrete class subscribe, only the first instance's handlers are
        /// registered.
        /// </summary>
        protected void SubscribeEvents()
        {
            // Fully qualified names are needed because three namespaces declare classes with the
            // same short names; the aggregator keeps one instance per distinct type, so each
            // namespace's StartTaskEvent is a separate channel.
            EventAggregator.GetEvent<PRIRONOR.Common.AgentInterface.IOComponent.StartTaskEvent>().Subscribe(GetType().GUID.ToString(), (sender, e) =>
            {

                // Runs on a thread started by BeginInvoke rather than on the publisher's thread.
                IOStartTask(sender, e);
            });

            EventAggregator.GetEvent<PRIRONOR.Common.AgentInterface.IOComponent.StartEvent>().Subscribe(GetType().GUID.ToString(), (sender, e) =>
            {

                IOStart(sender, e);
            });

            EventAggregator.GetEvent<PRIRONOR.Common.AgentInterface.IOComponent.StopEvent>().Subscribe(GetType().GUID.ToString(), (sender, e) =>
            {

                IOStop(sender, e);
            });

            EventAggregator.GetEvent<PRIRONOR.Common.AgentInterface.IOComponent.InfoEvent>().Subscribe(GetType().GUID.ToString(), (sender, e) =>
            {

                IOInfo(sender, e);
            });
            EventAggregator.GetEvent<PRIRONOR.Common.AgentInterface.IOComponent.ErrorEvent>().Subscribe(GetType().GUID.ToString(), (sender, e) =>
            {
                IOError(sender, e);
            });
            EventAggregator.GetEvent<PRIRONOR.Common.AgentInterface.IOComponent.CompleteTaskEvent>().Subscribe(GetType().GUID.ToString(), (sender, e) =>
            {
                IOCompleteTask(sender, e);
            });

            //ICommonAgent
            EventAggregator.GetEvent<PRIRONOR.Common.AgentInterface.CommonAgent.OutputTaskEvent>().Subscribe(GetType().GUID.ToString(), (sender, e) =>
            {
                // Each common-agent task notification is wired one to one to its matching virtual
                // method.
                CommonAgentOutputTask(sender, e);
            });
            EventAggregator.GetEvent<PRIRONOR.Common.AgentInterface.CommonAgent.TaskWaitingEvent>().Subscribe(GetType().GUID.ToString(), (sender, e) =>
            {
                CommonAgentTaskWaiting(sender, e);
            });
            EventAggregator.GetEvent<PRIRONOR.Common.AgentInterface.CommonAgent.StartTaskEvent>().Subscribe(GetType().GUID.ToString(), (sender, e) =>
            {
                CommonAgentStartTask(sender, e);
            });
            EventAggregator.GetEvent<PRIRONOR.Common.AgentInterface.CommonAgent.CompleteTaskEvent>().Subscribe(GetType().GUID.ToString(), (sender, e) =>
            {
                CommonAgentCompleteTask(sender, e);
            });
            EventAggregator.GetEvent<PRIRONOR.Common.AgentInterface.CommonAgent.ExecutingTaskEvent>().Subscribe(GetType().GUID.ToString(), (sender, e) =>
            {
                CommonAgentExecutingTask(sender, e);
            });
            EventAggregator.GetEvent<PRIRONOR.Common.AgentInterface.CommonAgent.ErrorTaskEvent>().Subscribe(GetType().GUID.ToString(), (sender, e) =>
            {
                CommonAgentErrorTask(sender, e);
            });

            //ICommonAgent
            EventAggregator.GetEvent<PRIRONOR.Common.AgentInterface.CommonAgent.StartEvent>().Subscribe(GetType().GUID.ToString(), (sender, e) =>
            {
                CommonAgentStart(sender, e);
            });

            EventAggregator.GetEvent<PRIRONOR.Common.AgentInterface.CommonAgent.StopEvent>().Subscribe(GetType().GUID.ToString(), (sender, e) =>
            {
                CommonAgentStop(sender, e);
            });
            EventAggregator.GetEvent<PRIRONOR.Common.AgentInterface.CommonAgent.ErrorEvent>().Subscribe(GetType().GUID.ToString(), (sender, e) =>
            {
                CommonAgentError(sender, e);
            });
            EventAggregator.GetEvent<PRIRONOR.Common.AgentInterface.CommonAgent.InfoEvent>().Subscribe(GetType().GUID.ToString(), (sender, e) =>
            {
                CommonAgentInfo(sender, e);
            });

            //ITaskComponent
            EventAggregator.GetEvent<PRIRONOR.Common.AgentInterface.TaskComponent.StartEvent>().Subscribe(GetType().GUID.ToString(), (sender, e) =>
            {
                // These events still arrive when a subclass overrides none of the Task methods;
                // the empty base bodies simply discard them.
                TaskStart(sender, e);
            });

            EventAggregator.GetEvent<PRIRONOR.Common.AgentInterface.TaskComponent.StopEvent>().Subscribe(GetType().GUID.ToString(), (sender, e) =>
            {

                TaskStop(sender, e);
            });

            EventAggregator.GetEvent<PRIRONOR.Common.AgentInterface.TaskComponent.ErrorEvent>().Subscribe(GetType().GUID.ToString(), (sender, e) =>
            {

                TaskError(sender, e);
            });

            EventAggregator.GetEvent<PRIRONOR.Common.AgentInterface.TaskComponent.InfoEvent>().Subscribe(GetType().GUID.ToString(), (sender, e) =>
            {
                TaskInfo(sender, e);
            });
            EventAggregator.GetEvent<PRIRONOR.Common.AgentInterface.TaskComponent.StartTaskEvent>().Subscribe(GetType().GUID.ToString(), (sender, e) =>
            {
                TaskStartTask(sender, e);
            });
            EventAggregator.GetEvent<PRIRONOR.Common.AgentInterface.TaskComponent.ExecutingTaskEvent>().Subscribe(GetType().GUID.ToString(), (sender, e) =>
            {
                TaskExecutingTask(sender, e);
            });
            EventAggregator.GetEvent<PRIRONOR.Common.AgentInterface.TaskComponent.ErrorTaskEvent>().Subscribe(GetType().GUID.ToString(), (sender, e) =>
            {
                TaskErrorTask(sender, e);
            });
            EventAggregator.GetEvent<PRIRONOR.Common.AgentInterface.TaskComponent.CompleteTaskEvent>().Subscribe(GetType().GUID.ToString(), (sender, e) =>
            {
                // Adding an event type needs both a virtual method above and a Subscribe call
                // here; without the call the method is never invoked.
                TaskCompleteTask(sender, e);
            });
        }
    }
}
