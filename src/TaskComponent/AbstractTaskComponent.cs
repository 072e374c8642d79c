/*
 * Base class for task components. At construction it reads its type, name and ID from export
 * metadata, and it holds the run and task flags. Init subscribes to events and resets the flags,
 * while Start and Stop flip Running and publish StartEvent or StopEvent. By default Execute and
 * StopTask report a NotImplemented task error, so subclasses override them and call the protected
 * RaiseEvent helpers to log and publish task progress. Each helper logs every time but publishes
 * only when EventAggregator is set.
 */
using System.ComponentModel.Composition;
using PRIRONOR.Common.AgentInterface;
using PRIRONOR.Common.AgentParams;
using PRIRONOR.Framework.LogManager;

namespace PRIRONOR.Common.AgentInterface.TaskComponent
{
    public abstract class AbstractTaskComponent : AbstractSubscribeEvents, ITaskComponent
    {
        public AbstractTaskComponent()
        {
            // Attributes are read from the runtime type, inherited ones included, so a subclass's
            // ExportMetadata entries set these values; entries with other names are ignored.
            var fAttributes = GetType().GetCustomAttributes(typeof(ExportMetadataAttribute), true) as ExportMetadataAttribute[];
            if (fAttributes != null)
            {
                foreach (var att in fAttributes)
                {
                    if (att.Name == "ModuleType")
                    {
                        int fptype = 0;
                        // A ModuleType value that is not an integer gives -1: for example "3"
                        // gives 3 and "abc" gives -1. Without a ModuleType entry, TaskType stays
                        // 0.
                        if (int.TryParse(att.Value.ToString(), out fptype))
                        {
                            TaskType = fptype;
                        }
                        else
                        {
                            TaskType = -1;
                        }


                    }
                    if (att.Name == "ModuleName")
                    {
                        // If ModuleName or ModuleID appears more than once, the entry that comes
                        // later in the returned array wins.
                        ComponentName = att.Value.ToString();
                    }
                    if (att.Name == "ModuleID")
                    {
                        ComponentID = att.Value.ToString();
                    }
                }
            }
        }

        #region IBaseComponent 成员
        public bool Used { get; protected set; }

        public string ComponentID { get; private set; }

        public string TaskID { get; protected set; }

        public int TaskType { get; private set; }

        public string ComponentName
        {
            get;
            private set;
        }
        public bool RunningTask { get; protected set; }

        public bool Running { get; protected set; }

        public string ConfigFile { get; protected set; }

        public virtual void Init(string file)
        {
            // SubscribeEvents runs before ConfigFile is assigned, so any use of ConfigFile during
            // it still sees the previous value, which is null on the first call.
            SubscribeEvents();
            ConfigFile = file;
            RunningTask = false;
            Running = false;
        }

        #endregion

        #region ITaskComponent 成员




        /// <summary>
        /// This default clears RunningTask and reports a NotImplemented error carrying the incoming
        /// task's ID and type, so subscribers learn that the component cannot run tasks.
        /// </summary>
        public virtual void Execute(CommonAgentIOParams e)
        {
           

            RunningTask = false;
            CommonAgentTaskParams fparams = new CommonAgentTaskParams()
            {
                TaskID = e.TaskID,
                TaskType = e.TaskType,
                TaskStatus = TaskStatusEnum.Error,
                ErrorCode = ErrorCodeEnum.NotImplemented,
                ErrorMessage = "Not Implemented",                
            };
            RaiseEventTaskError(fparams, new MTCommonAgentException("Not Implemented", ErrorCodeEnum.NotImplemented));

        }



        public virtual void StopTask()
        {
            RunningTask = false;
            // Unlike Execute, this uses the component's own TaskID and TaskType and leaves
            // TaskStatus at its default.
            CommonAgentTaskParams fparams = new CommonAgentTaskParams()
            {
                TaskID = TaskID,
                TaskType = TaskType,
                ErrorCode = ErrorCodeEnum.NotImplemented,
                ErrorMessage = "Not Implemented",
            };
            RaiseEventTaskError(fparams, new MTCommonAgentException("Not Implemented", ErrorCodeEnum.NotImplemented));

        }

        

        #endregion

        #region IOComponent 成员


        /// <summary>
        /// Start and Stop only toggle Running and publish run events; they leave RunningTask
        /// unchanged.
        /// </summary>
        public virtual void Start()
        {
            Running = true;
            RaiseEventStart();
        }

        public virtual void Stop()
        {
            Running = false;
            RaiseEventStop();
        }

        #endregion

        #region StService 成员

        protected CommonAgentIOParams IOParams { get; set; }

        #endregion
    

       
        #region 事件

       
        protected virtual void RaiseEventStart()
        {
            MTLogger.WriteLog(ComponentName + " Start", LogLevel.Info);

            // With no aggregator set, the component still logs but informs no subscriber.
            if (EventAggregator != null)
            {
                // A new, empty CommonAgentRunParams is sent, so start and stop events carry no
                // EventTime, unlike the other helpers.
                EventAggregator.GetEvent<StartEvent>().Publish(this, new CommonAgentRunParams());
            }
        }

        protected virtual void RaiseEventStop()
        {
            MTLogger.WriteLog(ComponentName + " Stop", LogLevel.Info);

            if (EventAggregator != null)
            {
                EventAggregator.GetEvent<StopEvent>().Publish(this, new CommonAgentRunParams());
            }
        }

        protected virtual void RaiseEventError(CommonAgentRunParams e,MTCommonAgentException ex)
        {
            // Each helper that takes parameters stamps EventTime with local time and overwrites
            // any value the caller set.
            e.EventTime = System.DateTime.Now;

            MTLogger.WriteLog(ComponentName + " Error =" + ex.Message, ex, LogLevel.Error);

            if (EventAggregator != null)
            {
                EventAggregator.GetEvent<ErrorEvent>().Publish(this, e);
            }
        }

        protected virtual void RaiseEventInfo(CommonAgentRunParams e)
        {
            e.EventTime = System.DateTime.Now;

            // Each EventInfo item is followed by a space, so items "a" and "b" give "a b "; a null
            // EventInfo gives an empty string.
            string fmessage = "";
            if (e.EventInfo != null)
            {
                foreach (var p in e.EventInfo)
                {
                    fmessage = fmessage + p + " ";
                }
            }

            MTLogger.WriteLog(ComponentName + " Info =" , fmessage, LogLevel.Info);

            if (EventAggregator != null)
            {
                EventAggregator.GetEvent<InfoEvent>().Publish(this, e);
            }
        }



        protected virtual void RaiseEventStartTask(CommonAgentTaskParams e)
        {
            e.EventTime = System.DateTime.Now;

           

            // The log shows the TaskID the component holds at that moment, which may differ from
            // e.TaskID.
            MTLogger.WriteLog(ComponentName + " Task Start <" + TaskID + ">", LogLevel.Info);

            if (EventAggregator != null)
            {
                EventAggregator.GetEvent<StartTaskEvent>().Publish(this, e);
            }
        }

        protected virtual void RaiseEventTaskComplete(CommonAgentTaskParams e)
        {
            e.EventTime = System.DateTime.Now;
          

            MTLogger.WriteLog(ComponentName + " Task Complete <" + TaskID + ">", LogLevel.Info);

            if (EventAggregator != null)
            {
                EventAggregator.GetEvent<CompleteTaskEvent>().Publish(this, e);
            }
        }

        protected virtual void RaiseEventTaskError(CommonAgentTaskParams e, MTCommonAgentException ex)
        {
            e.EventTime = System.DateTime.Now;
           

            MTLogger.WriteLog(ComponentName + " Task Error <" + TaskID + ">", ex, LogLevel.Error);

            if (EventAggregator != null)
            {
                EventAggregator.GetEvent<ErrorTaskEvent>().Publish(this, e);
            }
        }

        protected virtual void RaiseEventTaskExecuting(CommonAgentTaskParams e)
        {
            e.EventTime = System.DateTime.Now;
         

            // Unlike the other task events, which log at Info or Error, this logs at Debug level
            // with e's Total, Succeed and Failed counts and its ErrorMessage.
            MTLogger.WriteLog(ComponentName + " Task <" + TaskID + "> Executing Total = " + e.Total.ToString()
                + " Succeed = " + e.Succeed.ToString() + " Failed = " + e.Failed.ToString() + " Error = " + e.ErrorMessage, LogLevel.Debug);

            if (EventAggregator != null)
            {
                EventAggregator.GetEvent<ExecutingTaskEvent>().Publish(this, e);
            }
        }

        

        #endregion
    }
}
