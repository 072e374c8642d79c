/*
 * Runs each command-line argument as a task through MEF-composed parts, and exits 0 when every
 * task reports complete or error within 30 seconds, 1 otherwise. ArgsIOComponent raises one task
 * of type 1 per argument from its Start. AgentHost routes each task to the task components whose
 * TaskType matches, here EchoTaskComponent, and prints each task event. Each complete or error
 * event signals a countdown sized from the argument count, which Run waits on before stopping
 * every component.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using PRIRONOR.Common.AgentInterface;
using PRIRONOR.Common.AgentInterface.IOComponent;
using PRIRONOR.Common.AgentInterface.TaskComponent;
using PRIRONOR.Common.AgentParams;

namespace Example
{
    // A host's part: composes an IO component, a task component and itself with MEF, hands each
    // task the IO component brings in to the task component of its type, and prints the task events.
    // Each subscribing class declares its own [Guid], as Mono gives a class without one the empty GUID.
    class Program
    {
        static int Main(string[] args)
        {
            var catalog = new AggregateCatalog(
                new AssemblyCatalog(typeof(EventAggregator).Assembly),
                new AssemblyCatalog(typeof(Program).Assembly));
            using (var container = new CompositionContainer(catalog))
            {
                // Run returns true only when the countdown reached zero before its timeout. With
                // no arguments the countdown starts at zero and is already set, so Run returns
                // true at once and the exit code is 0.
                return container.GetExportedValue<AgentHost>().Run(args.Length) ? 0 : 1;
            }
        }
    }

    /// <summary>
    /// Turns each command-line argument into a task of type 1.
    /// </summary>
    [Export(typeof(IIOComponent)), Guid("4b8e2f61-7a3c-4d95-b1e0-5c6d7e8f9a01")]
    [ExportMetadata("ModuleType", "Args")]
    [ExportMetadata("ModuleName", "ArgsIO")]
    [ExportMetadata("ModuleID", "io-args")]
    public class ArgsIOComponent : AbstractIOComponent
    {
        public override void Start()
        {
            base.Start();
            // Element 0 of GetCommandLineArgs is the program itself, so Skip(1) leaves the
            // arguments Main counted, and the number of tasks raised equals the countdown's size.
            foreach (string arg in Environment.GetCommandLineArgs().Skip(1))
                RaiseEventStartTask(new CommonAgentIOParams { TaskID = arg, TaskType = 1 });
        }
    }

    /// <summary>
    /// The tests read ModuleType "7" as TaskType 7, so "1" gives TaskType 1, the type
    /// ArgsIOComponent sets on each task; that is how IOStartTask picks this component.
    /// </summary>
    [Export(typeof(ITaskComponent)), Guid("a7c9e1b3-2d4f-4a6b-8c0d-9e1f3a5b7c02")]
    [ExportMetadata("ModuleType", "1")]
    [ExportMetadata("ModuleName", "EchoTask")]
    [ExportMetadata("ModuleID", "task-echo")]
    public class EchoTaskComponent : AbstractTaskComponent
    {
        public override void Execute(CommonAgentIOParams e)
        {
            // TaskID and RunningTask are set around the events, so a StopTask during the run
            // reports this task.
            TaskID = e.TaskID;
            RunningTask = true;
            RaiseEventStartTask(new CommonAgentTaskParams { TaskID = e.TaskID, TaskType = e.TaskType });
            RaiseEventTaskExecuting(new CommonAgentTaskParams { TaskID = e.TaskID, TaskType = e.TaskType, Total = 1, Succeed = 1 });
            // The complete event is what signals AgentHost's countdown; without it Run would wait
            // the full 30 seconds and return false.
            RaiseEventTaskComplete(new CommonAgentTaskParams { TaskID = e.TaskID, TaskType = e.TaskType });
            RunningTask = false;
        }
    }

    [Export, Guid("d2f4a6c8-0e1b-4c3d-9f5a-7b9c1d3e5f03")]
    public class AgentHost : AbstractSubscribeEvents
    {
        private CountdownEvent _pending;

        [ImportMany]
        public IEnumerable<IIOComponent> IOComponents { get; set; }

        [ImportMany]
        public IEnumerable<ITaskComponent> TaskComponents { get; set; }

        /// <summary>
        /// Starts the components, waits until every task has completed or failed, then stops them.
        /// </summary>
        public bool Run(int taskCount)
        {
            // The countdown is created and the handlers subscribed before any component starts,
            // because ArgsIOComponent raises its tasks inside Start and the handlers signal
            // _pending.
            _pending = new CountdownEvent(taskCount);
            SubscribeEvents();
            // Task components are initialized and started before IO components, so each one is
            // ready when IOStartTask routes a task to it; Init gets null as there is no config
            // file.
            foreach (var component in TaskComponents)
            {
                component.Init(null);
                component.Start();
            }
            foreach (var component in IOComponents)
            {
                component.Init(null);
                component.Start();
            }
            // Wait returns false after 30 seconds if fewer signals arrived, for example when a
            // task's type matches no task component and so no complete or error event is ever
            // raised for it.
            bool done = _pending.Wait(TimeSpan.FromSeconds(30));
            // IO components stop first, the reverse of the start order, so no new tasks are
            // brought in while the task components stop.
            foreach (var component in IOComponents)
                component.Stop();
            foreach (var component in TaskComponents)
                component.Stop();
            return done;
        }

        protected override void IOStartTask(IIOComponent sender, CommonAgentIOParams e)
        {
            // A task component runs one task at a time.
            foreach (var component in TaskComponents.Where(c => c.TaskType == e.TaskType))
                lock (component)
                    component.Execute(e);
        }

        protected override void TaskStartTask(ITaskComponent sender, CommonAgentTaskParams e)
        {
            Console.WriteLine("start     {0}", e.TaskID);
        }

        protected override void TaskExecutingTask(ITaskComponent sender, CommonAgentTaskParams e)
        {
            Console.WriteLine("executing {0} total {1} succeed {2} failed {3}", e.TaskID, e.Total, e.Succeed, e.Failed);
        }

        protected override void TaskCompleteTask(ITaskComponent sender, CommonAgentTaskParams e)
        {
            Console.WriteLine("complete  {0}", e.TaskID);
            _pending.Signal();
        }

        protected override void TaskErrorTask(ITaskComponent sender, CommonAgentTaskParams e)
        {
            Console.WriteLine("error     {0} {1}", e.TaskID, e.ErrorMessage);
            _pending.Signal();
        }
    }
}
