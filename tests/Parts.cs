/*
 * Provides the MEF parts the tests compose: a Recorder of event handler calls, a test IO
 * component, and two test task components whose metadata the tests check. Host.Compose builds a
 * container over the library and test assemblies. The Recorder's handlers append to a locked list,
 * and Take waits on that list's monitor until the wanted entry arrives.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Runtime.InteropServices;
using System.Threading;
using PRIRONOR.Common.AgentInterface.CommonAgent;
using PRIRONOR.Common.AgentInterface.IOComponent;
using PRIRONOR.Common.AgentInterface.TaskComponent;
using PRIRONOR.Common.AgentParams;

namespace PRIRONOR.Common.AgentInterface.Tests
{
    // Small parts as a library user writes them. Each declares its own [Guid]: SubscribeEvents keys
    // by Type.GUID, and Mono gives the empty GUID to a class without one.
    static class Host
    {
        /// <summary>
        /// Builds a new container on each call, so shared exports such as the aggregator and the
        /// Recorder start fresh in each test.
        /// </summary>
        public static CompositionContainer Compose()
        {
            return new CompositionContainer(new AggregateCatalog(
                new AssemblyCatalog(typeof(EventAggregator).Assembly),
                new AssemblyCatalog(typeof(Host).Assembly)));
        }
    }

    [Export, Guid("3f6d1c2a-8b4e-4d7a-9e51-0c2b7a6f4d11")]
    public class Recorder : AbstractSubscribeEvents
    {
        /// <summary>
        /// Holds entries of handler name and params in arrival order; the list is also the lock and
        /// monitor that Take and Record share.
        /// </summary>
        private readonly List<KeyValuePair<string, object>> _events = new List<KeyValuePair<string, object>>();

        public void Subscribe()
        {
            SubscribeEvents();
        }

        /// <summary>
        /// Takes the first params recorded by the named handler, waiting up to five seconds.
        /// </summary>
        public T Take<T>(string handler)
        {
            // The deadline is fixed once, so repeated wake-ups can't stretch the total wait past
            // five seconds.
            DateTime deadline = DateTime.UtcNow.AddSeconds(5);
            lock (_events)
            {
                while (true)
                {
                    // FindIndex finds the oldest entry for this handler, and removing it means
                    // each recorded call is taken only once.
                    int i = _events.FindIndex(x => x.Key == handler);
                    if (i >= 0)
                    {
                        object e = _events[i].Value;
                        _events.RemoveAt(i);
                        return (T)e;
                    }
                    TimeSpan left = deadline - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero)
                        throw new TimeoutException(handler + " was not called");
                    // Wait releases the lock so Record can add an entry. The loop then rechecks,
                    // since a pulse may be for another handler's entry.
                    Monitor.Wait(_events, left);
                }
            }
        }

        private void Record(string handler, object e)
        {
            lock (_events)
            {
                _events.Add(new KeyValuePair<string, object>(handler, e));
                // PulseAll rather than Pulse, because several Take calls may be waiting for
                // different handlers.
                Monitor.PulseAll(_events);
            }
        }

        /// <summary>
        /// nameof keys each entry by the handler's own name, matching the strings the tests pass to
        /// Take; handlers not overridden here record nothing.
        /// </summary>
        protected override void IOStart(IIOComponent sender, CommonAgentRunParams e) { Record(nameof(IOStart), e); }
        protected override void IOStop(IIOComponent sender, CommonAgentRunParams e) { Record(nameof(IOStop), e); }
        protected override void IOStartTask(IIOComponent sender, CommonAgentIOParams e) { Record(nameof(IOStartTask), e); }
        protected override void TaskStart(ITaskComponent sender, CommonAgentRunParams e) { Record(nameof(TaskStart), e); }
        protected override void TaskStop(ITaskComponent sender, CommonAgentRunParams e) { Record(nameof(TaskStop), e); }
        protected override void TaskErrorTask(ITaskComponent sender, CommonAgentTaskParams e) { Record(nameof(TaskErrorTask), e); }
        protected override void CommonAgentStart(ICommonAgent sender, CommonAgentRunParams e) { Record(nameof(CommonAgentStart), e); }
    }

    /// <summary>
    /// Exported under its own type rather than IIOComponent, so tests fetch it directly. The padded
    /// mixed-case ModuleType is what the test compares with "file io".
    /// </summary>
    [Export, Guid("9a4e7b10-2c3d-4e5f-8a6b-1d2c3e4f5a61")]
    [ExportMetadata("ModuleType", " File IO ")]
    [ExportMetadata("ModuleName", "Test IO")]
    [ExportMetadata("ModuleID", "io-1")]
    public class TestIOComponent : AbstractIOComponent
    {
        /// <summary>
        /// Exposes the protected aggregator for the shared-instance test.
        /// </summary>
        public IEventAggregator Aggregator { get { return EventAggregator; } }

        public void BringTask(CommonAgentIOParams e)
        {
            RaiseEventStartTask(e);
        }
    }

    [Export, Guid("c5b2a8d4-6e7f-4a1b-9c3d-2e4f6a8b0c72")]
    [ExportMetadata("ModuleType", "7")]
    [ExportMetadata("ModuleName", "Test Task")]
    [ExportMetadata("ModuleID", "task-1")]
    public class TestTaskComponent : AbstractTaskComponent
    {
        public IEventAggregator Aggregator { get { return EventAggregator; } }

        /// <summary>
        /// Sets the running-task state without raising events, for the StopTask test.
        /// </summary>
        public void TakeTask(string taskID)
        {
            TaskID = taskID;
            RunningTask = true;
        }
    }

    /// <summary>
    /// Has no ModuleName or ModuleID, and ModuleType "seven" is not a number; the tests expect
    /// TaskType -1.
    /// </summary>
    [Export, Guid("e1d3f5a7-9b2c-4d6e-8f0a-3b5c7d9e1f83")]
    [ExportMetadata("ModuleType", "seven")]
    public class UntypedTaskComponent : AbstractTaskComponent
    {
    }
}
