/*
 * Base for IO components: the constructor reads the type, name and ID from MEF export metadata.
 * The Raise methods write a log line and publish the matching IO event through the inherited
 * aggregator. Init should run before Start because it registers the inherited handlers and records
 * the config file. Each Raise method still logs when no aggregator was imported, but then skips
 * publishing.
 */
using PRIRONOR.Common.AgentParams;
using PRIRONOR.Common.AgentInterface.IOComponent;

using PRIRONOR.Framework.LogManager;
using System;
using System.ComponentModel.Composition;
using System.Xml.Serialization;


namespace PRIRONOR.Common.AgentInterface.IOComponent
{
    /// <summary>
    /// IOComponent生成模板
    /// </summary>
    public abstract class AbstractIOComponent : AbstractSubscribeEvents, IIOComponent
    {
        public AbstractIOComponent()
        {
            // Reads attributes on the concrete type, inherited ones included; a missing entry
            // leaves its property null.
            foreach (ExportMetadataAttribute e in GetType().GetCustomAttributes(typeof(ExportMetadataAttribute), true) as ExportMetadataAttribute[])
            {
                if (e.Name == "ModuleType")
                {
                    // Lowercased and trimmed, so a ModuleType of " File " is stored as "file".
                    IOType = e.Value.ToString().ToLower().Trim();
                }
                if (e.Name == "ModuleName")
                {
                    ComponentName = e.Value.ToString();
                }
                if (e.Name == "ModuleID")
                {
                    ComponentID = e.Value.ToString();
                }

            }
        }
        protected virtual void RaiseEventStartTask(CommonAgentIOParams e)
        {
            e.EventTime = DateTime.Now;
            MTLogger.WriteLog(ComponentName + " StartTask <" + e.TaskID + ">", LogLevel.Info);
            if (EventAggregator != null)
                EventAggregator.GetEvent<StartTaskEvent>().Publish(this, e);
        }
        protected virtual void RaiseEventStart()
        {
             // Start and Stop publish new run parameters without setting EventTime here, unlike
             // the other Raise methods.
             MTLogger.WriteLog(ComponentName + " Start" , LogLevel.Info);
            if(EventAggregator!=null)
                EventAggregator.GetEvent<StartEvent>().Publish(this, new CommonAgentRunParams());
        }

        protected virtual void RaiseEventStop()
        {
            MTLogger.WriteLog(ComponentName + " Stop", LogLevel.Info);
            if (EventAggregator != null)
                EventAggregator.GetEvent<StopEvent>().Publish(this, new CommonAgentRunParams());
        }

        protected virtual void RaiseEventInfo(CommonAgentRunParams e)
        {
            e.EventTime = DateTime.Now;
            string strlog = "";
            if(e.EventInfo!=null)
                foreach (string s in e.EventInfo)
                    strlog += s + " ";
            MTLogger.WriteLog(ComponentName + " Info =", strlog, LogLevel.Info);
            if (EventAggregator != null)
                EventAggregator.GetEvent<InfoEvent>().Publish(this, e);
        }

        protected virtual void RaiseEventError(CommonAgentRunParams e, MTCommonAgentException ex)
        {
            e.EventTime = DateTime.Now;
            // The exception only goes to the log; subscribers receive e with no reference to ex.
            MTLogger.WriteLog(ComponentName + " Error =" + ex.Message, ex, LogLevel.Error);
            if (EventAggregator != null)
                EventAggregator.GetEvent<ErrorEvent>().Publish(this, e);
        }

        protected virtual void RaiseEventCompleteTask(CommonAgentTaskParams e)
        {
            
            e.EventTime = DateTime.Now;
            MTLogger.WriteLog(ComponentName + " Complete Task <" + e.TaskID + ">", LogLevel.Info);
            if (EventAggregator != null)
                EventAggregator.GetEvent<CompleteTaskEvent>().Publish(this, e);
        }
        #region IIOComponent Members
        public bool Used { get; protected set; }
        public string ComponentID { get; private set; }
        public string IOType { get; private set; }
        public string ComponentName { get; private set; }
        public bool Running { get; protected set; }
        
        public string ConfigFile { get; protected set; }

        public virtual void Init(string file)
        {
            SubscribeEvents();
            ConfigFile = file;
            Running = false;
        }

        public virtual void Start()
        {
            // Running is set before publishing, so handlers already see the component as running.
            Running = true;
            RaiseEventStart();
        }

        public virtual void Stop()
        {
             Running = false;
             RaiseEventStop();
        }
        #endregion
    }
}
