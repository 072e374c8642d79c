/*
 * Tests the event aggregator and its keyed events: one event instance per type, one delivery per
 * subscriber key, no lost keys under concurrent subscribe, unsubscribe and publish, and one
 * aggregator shared by composed parts. Delivery is awaited with timeouts rather than expected
 * before Publish returns. The absence of a call is checked by waiting 300 milliseconds.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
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
            // GetEvent returns the same instance for repeated requests of one event type, so
            // subscribers and publishers meet on it.
            Assert.Same(ev, aggregator.GetEvent<TaskComponent.StartEvent>());

            var calls = new BlockingCollection<string>();
            ev.Subscribe("key", (sender, e) => calls.Add("first"));
            // A second Subscribe with an existing key neither replaces the first handler nor adds
            // another: only "first" is delivered, and no second call arrives within 300 ms.
            ev.Subscribe("key", (sender, e) => calls.Add("second"));
            ev.Publish(null, new CommonAgentRunParams());
            string call;
            Assert.True(calls.TryTake(out call, TimeSpan.FromSeconds(5)));
            Assert.Equal("first", call);
            Assert.False(calls.TryTake(out call, TimeSpan.FromMilliseconds(300)));

            // Unsubscribing by key removes the handler, so the next Publish calls nothing.
            ev.Unsubscribe("key");
            ev.Publish(null, new CommonAgentRunParams());
            Assert.False(calls.TryTake(out call, TimeSpan.FromMilliseconds(300)));
        }

        [Fact]
        public void SubscribeAndUnsubscribeWhilePublishingKeepEveryKey()
        {
            // Five rounds: 3000 "old" keys are subscribed, then one task adds 3000 "new" keys
            // while another removes the old ones and the main thread keeps publishing.
            for (int round = 0; round < 5; round++)
            {
                var ev = new TaskComponent.StartEvent();
                int calls = 0;
                var last = new CommonAgentRunParams();
                for (int i = 0; i < 3000; i++) ev.Subscribe("old" + i, (sender, e) => { });
                var adder = Task.Run(() =>
                {
                    // Only the new handlers count, and only for the final params object compared
                    // by reference, so the publishes during the churn add nothing.
                    for (int i = 0; i < 3000; i++) ev.Subscribe("new" + i, (sender, e) => { if (e == last) Interlocked.Increment(ref calls); });
                });
                var remover = Task.Run(() =>
                {
                    for (int i = 0; i < 3000; i++) ev.Unsubscribe("old" + i);
                });
                while (!adder.IsCompleted || !remover.IsCompleted)
                {
                    ev.Publish(null, new CommonAgentRunParams());
                    Thread.Sleep(1);
                }
                Task.WaitAll(adder, remover);

                // After both tasks finish, one publish of last must reach exactly 3000 handlers: a
                // new key lost during the churn gives fewer calls, a duplicated delivery more.
                ev.Publish(null, last);
                var deadline = DateTime.Now.AddSeconds(10);
                while (Volatile.Read(ref calls) < 3000 && DateTime.Now < deadline) Thread.Sleep(10);
                // The extra 100 ms lets any surplus late calls arrive before the exact equality
                // check.
                Thread.Sleep(100);
                Assert.Equal(3000, calls);
            }
        }

        [Fact]
        public void ComposedComponentsShareTheExportedAggregator()
        {
            using (var container = Host.Compose())
            {
                var aggregator = container.GetExportedValue<IEventAggregator>();
                // The container's IEventAggregator is an EventAggregator, and that same instance
                // reaches both components, which is what lets their events reach the Recorder.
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
                // Each family's StartEvent gets its own params object, and Assert.Same shows each
                // object reaches its own family's handler unchanged.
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
