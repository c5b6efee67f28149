/*
 * Describes one request for SerialPortSender2. It holds callbacks to send the request (Preload),
 * to update the UI first (PreRefreshUI), to handle each reply (Process) and to give up (Timeout),
 * plus a retry counter that the sender increments. An instance comes only from builder or the
 * sender's Preload method. It is set up by chained On... calls, and Execute hands it to the sender
 * that created it.
 */
using System;
using System.Collections.Generic;

namespace CommonTools.SerialPortSender
{
    public class Event2
    {
        public Action Preload;
        public Action PreRefreshUI;
        /// <summary>
        /// Only PorcessResult.Success ends the wait for a reply.
        /// </summary>
        public Func<string, Dictionary<string, string>, PorcessResult> Process;
        public Action AfterProcessRefreshUI;
        public Action Timeout;

        private SerialPortSender2 SerialPortSender;
        /// <summary>
        /// The sender increments this on each timeout and compares it with its own maximum. A new
        /// event starts at zero.
        /// </summary>
        public int RetryTime;

        /// <summary>
        /// Private, so every event is bound to a sender at creation.
        /// </summary>
        private Event2(SerialPortSender2 sender)
        {
            this.SerialPortSender = sender;
        }

        public static Event2 builder(SerialPortSender2 sender)
        {
            return new Event2(sender);
        }

        public Event2 OnProcess(
             Func<String, Dictionary<string, string>, PorcessResult> p
         )
        {
            this.Process = p;
            return this;
        }

        public Event2 OnPreRefreshUI(Action action)
        {
            this.PreRefreshUI = action;
            return this;
        }

        public Event2 OnAfterRefreshUI(Action action)
        {
            this.AfterProcessRefreshUI = action;
            return this;
        }

        public void Execute()
        {
            // Queues the event for the sender's worker thread and returns at once. With no sender
            // it does nothing.
            if (SerialPortSender != null) SerialPortSender.Execute(this);
        }

       

        public Event2 OnTimeout(Action timeout)
        {
            this.Timeout = timeout;
            return this;
        }

    }
}
