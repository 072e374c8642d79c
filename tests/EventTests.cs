using System;
using System.Collections.Concurrent;
using PRIRONOR.Common.AgentParams;
using Xunit;

namespace PRIRONOR.Common.AgentInterface.Tests
{
    public class EventTests
    {
        [Fact]
        public void AggregatorSharesOneEventPerTypeAndDeliversOncePerKeyUntilUnsubscribed()
        {
            var aggregator = new EventAggregator();
            var ev = aggregator.GetEvent<TaskComponent.StartEvent>();
            Assert.Same(ev, aggregator.GetEvent<TaskComponent.StartEvent>());

            var calls = new BlockingCollection<string>();
            ev.Subscribe("key", (sender, e) => calls.Add("first"));
            ev.Subscribe("key", (sender, e) => calls.Add("second"));
            ev.Publish(null, new CommonAgentRunParams());
            string call;
            Assert.True(calls.TryTake(out call, TimeSpan.FromSeconds(5)));
            Assert.Equal("first", call);
            Assert.False(calls.TryTake(out call, TimeSpan.FromMilliseconds(300)));

            ev.Unsubscribe("key");
            ev.Publish(null, new CommonAgentRunParams());
            Assert.False(calls.TryTake(out call, TimeSpan.FromMilliseconds(300)));
        }

        [Fact]
        public void ComposedComponentsShareTheExportedAggregator()
        {
            using (var container = Host.Compose())
            {
                var aggregator = container.GetExportedValue<IEventAggregator>();
                Assert.IsType<EventAggregator>(aggregator);
                Assert.Same(aggregator, container.GetExportedValue<TestIOComponent>().Aggregator);
                Assert.Same(aggregator, container.GetExportedValue<TestTaskComponent>().Aggregator);
            }
        }

        [Fact]
        public void SubscribeEventsRoutesEachFamilyToItsHandler()
        {
            using (var container = Host.Compose())
            {
                var recorder = container.GetExportedValue<Recorder>();
                recorder.Subscribe();
                var aggregator = container.GetExportedValue<IEventAggregator>();
                var io = new CommonAgentRunParams();
                var task = new CommonAgentRunParams();
                var agent = new CommonAgentRunParams();
                aggregator.GetEvent<IOComponent.StartEvent>().Publish(null, io);
                aggregator.GetEvent<TaskComponent.StartEvent>().Publish(null, task);
                aggregator.GetEvent<CommonAgent.StartEvent>().Publish(null, agent);
                Assert.Same(io, recorder.Take<CommonAgentRunParams>("IOStart"));
                Assert.Same(task, recorder.Take<CommonAgentRunParams>("TaskStart"));
                Assert.Same(agent, recorder.Take<CommonAgentRunParams>("CommonAgentStart"));
            }
        }
    }
}
