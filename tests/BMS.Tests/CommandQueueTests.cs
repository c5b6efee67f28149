/*
 * Drives Chrysanthemum2 directly, with no port involved. Execute records each command it sends,
 * HandleData stands in for incoming replies, and the PriorityCommand callbacks show whether a
 * command completed or failed.
 */
using System.Collections.Generic;
using System.Threading;
using Tools.Command;
using Tools.Command.Cmd2;
using Xunit;

namespace BMS.Tests
{
    public class CommandQueueTests
    {
        /// <summary>
        /// The queue is created but not started; each test calls Start itself. Execute runs on the
        /// queue's thread, so sent is locked wherever it is touched.
        /// </summary>
        private static Chrysanthemum2 StartQueue(List<object> sent)
        {
            var queue = new Chrysanthemum2(200);
            queue.Execute = cmd => { lock (sent) sent.Add(cmd.SendCommand); };
            return queue;
        }

        [Fact]
        public void HigherPriorityIsSentFirstAndAcceptedReplyCompletes()
        {
            var sent = new List<object>();
            var queue = StartQueue(sent);
            var done = new ManualResetEventSlim();
            object completedWith = null;
            queue.Start();
            // Both commands are enqueued after Start. The test expects the priority-9 command to
            // go out first.
            queue.EnqueueCommand(new PriorityCommand("low", 1, "low", r => "ok-low".Equals(r), null, null));
            queue.EnqueueCommand(new PriorityCommand("high", 9, "high", r => "ok-high".Equals(r),
                (cmd, reply) => { completedWith = reply; done.Set(); }, null));
            SpinWait.SpinUntil(() => { lock (sent) return sent.Count > 0; }, 3000);
            Assert.Equal("high", sent[0]);
            // HandleData returns false for a reply the pending command's predicate rejects. It
            // returns true for the accepted reply, which runs the completion callback with that
            // reply.
            Assert.False(queue.HandleData("something else"));
            Assert.True(queue.HandleData("ok-high"));
            Assert.True(done.Wait(3000));
            Assert.Equal("ok-high", completedWith);
            queue.Stop();
        }

        [Fact]
        public void UnansweredCommandIsRetriedThenFails()
        {
            var sent = new List<object>();
            var queue = StartQueue(sent);
            var failed = new ManualResetEventSlim();
            queue.Start();
            // The predicate never accepts, and the last arguments are 3 and 100. The command is
            // therefore sent exactly three times and then the failure callback runs.
            queue.EnqueueCommand(new PriorityCommand("read", 1, "read", r => false, null, cmd => failed.Set(), 3, 100));
            Assert.True(failed.Wait(5000));
            Assert.Equal(3, sent.Count);
            queue.Stop();
        }

        [Fact]
        public void SetRespReplyFailsTheCommandWithItsCode()
        {
            var sent = new List<object>();
            var queue = StartQueue(sent);
            var failed = new ManualResetEventSlim();
            object failure = null;
            queue.Start();
            // The predicate accepts anything, yet a SET_RESP dictionary still fails the command.
            // The failure callback receives "SET_RESP_" plus CODE, here "SET_RESP_7".
            queue.EnqueueCommand(new PriorityCommand("write", 1, "write", r => true, null, cmd => { failure = cmd; failed.Set(); }));
            SpinWait.SpinUntil(() => { lock (sent) return sent.Count > 0; }, 3000);
            Assert.True(queue.HandleData(new Dictionary<string, string> { { "protocol", "SET_RESP" }, { "CODE", "7" } }));
            Assert.True(failed.Wait(3000));
            Assert.Equal("SET_RESP_7", failure);
            queue.Stop();
        }

        [Fact]
        public void AReplyThatComesWhileItsCommandIsSentDoesNotCutShortTheWaitOfTheNext()
        {
            var sent = new List<object>();
            var queue = new Chrysanthemum2(200);
            // the board answers "fast" at once, before the queue has begun to wait for it
            queue.Execute = cmd => { lock (sent) sent.Add(cmd.SendCommand); if ("fast".Equals(cmd.SendCommand)) queue.HandleData("ok-fast"); };
            queue.Start();
            queue.EnqueueCommand(new PriorityCommand("fast", 9, "fast", r => "ok-fast".Equals(r), null, null));
            queue.EnqueueCommand(new PriorityCommand("slow", 1, "slow", r => "ok-slow".Equals(r), null, null, 3, 2000));
            SpinWait.SpinUntil(() => { lock (sent) return sent.Contains("slow"); }, 3000);
            // 600 ms is well under slow's 2000, so slow must still be pending. sent must be
            // exactly fast then slow, and "ok-slow" must still be accepted, which shows the
            // earlier reply did not cut slow's wait short.
            Thread.Sleep(600);
            Assert.Equal(new object[] { "fast", "slow" }, sent);
            Assert.True(queue.HandleData("ok-slow"));
            queue.Stop();
        }
    }
}
