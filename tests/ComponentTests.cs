/*
 * Tests the lifecycle of the abstract IO and task components through MEF-composed test parts and a
 * Recorder subscribed to their events. Each test composes a fresh container, subscribes the
 * Recorder and drives a component directly. It then calls Take to wait for the expected event, so
 * a missing event fails the test with a TimeoutException after five seconds.
 */
using System;
using PRIRONOR.Common.AgentParams;
using Xunit;

namespace PRIRONOR.Common.AgentInterface.Tests
{
    public class ComponentTests
    {
        [Fact]
        public void IOComponentTakesItsMetadataAndPublishesLifecycleAndTasks()
        {
            using (var container = Host.Compose())
            {
                var recorder = container.GetExportedValue<Recorder>();
                recorder.Subscribe();
                var io = container.GetExportedValue<TestIOComponent>();
                // The metadata " File IO " is expected back as "file io", trimmed and lower-cased,
                // while ModuleName and ModuleID come through unchanged.
                Assert.Equal("file io", io.IOType);
                Assert.Equal("Test IO", io.ComponentName);
                Assert.Equal("io-1", io.ComponentID);
                io.Init("io.config");
                Assert.Equal("io.config", io.ConfigFile);

                // Each Take both waits for and consumes its event, so IOStart and IOStop must each
                // be raised for this sequence to pass.
                io.Start();
                Assert.True(io.Running);
                recorder.Take<CommonAgentRunParams>("IOStart");
                io.Stop();
                Assert.False(io.Running);
                recorder.Take<CommonAgentRunParams>("IOStop");

                // The params go out with no EventTime, and the non-default assertion shows that
                // raising the task stamps one.
                io.BringTask(new CommonAgentIOParams { TaskID = "order-1", TaskType = 1 });
                var task = recorder.Take<CommonAgentIOParams>("IOStartTask");
                Assert.Equal("order-1", task.TaskID);
                Assert.NotEqual(default(DateTime), task.EventTime);
            }
        }

        [Fact]
        public void TaskComponentTakesItsTypeAndReportsLifecycleAndUnimplementedExecute()
        {
            using (var container = Host.Compose())
            {
                var recorder = container.GetExportedValue<Recorder>();
                recorder.Subscribe();
                var component = container.GetExportedValue<TestTaskComponent>();
                // ModuleType "7" parses to TaskType 7, while UntypedTaskComponent's "seven" is not
                // a number and yields -1.
                Assert.Equal(7, component.TaskType);
                Assert.Equal(-1, container.GetExportedValue<UntypedTaskComponent>().TaskType);
                component.Init("task.config");

                component.Start();
                Assert.True(component.Running);
                recorder.Take<CommonAgentRunParams>("TaskStart");
                component.Stop();
                Assert.False(component.Running);
                recorder.Take<CommonAgentRunParams>("TaskStop");

                // TestTaskComponent doesn't override Execute, so the base reports a TaskErrorTask
                // with NotImplemented and Error status, copying TaskID and TaskType 9 from the
                // params rather than the component's 7.
                component.Execute(new CommonAgentIOParams { TaskID = "order-2", TaskType = 9 });
                var error = recorder.Take<CommonAgentTaskParams>("TaskErrorTask");
                Assert.Equal(ErrorCodeEnum.NotImplemented, error.ErrorCode);
                Assert.Equal(TaskStatusEnum.Error, error.TaskStatus);
                Assert.Equal("order-2", error.TaskID);
                Assert.Equal(9, error.TaskType);
            }
        }

        [Fact]
        public void StopTaskReportsTheCurrentTask()
        {
            using (var container = Host.Compose())
            {
                var recorder = container.GetExportedValue<Recorder>();
                recorder.Subscribe();
                var component = container.GetExportedValue<TestTaskComponent>();
                component.Init("task.config");
                // TakeTask sets TaskID and RunningTask without starting the component or raising
                // events, so StopTask works on that state alone and reports the component's own
                // TaskType 7.
                component.TakeTask("order-3");

                component.StopTask();
                Assert.False(component.RunningTask);
                var error = recorder.Take<CommonAgentTaskParams>("TaskErrorTask");
                Assert.Equal("order-3", error.TaskID);
                Assert.Equal(7, error.TaskType);
            }
        }
    }
}
