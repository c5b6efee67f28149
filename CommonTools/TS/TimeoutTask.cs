/*
 * Data record for one timeout entry keyed by ObjectKey. It holds an id, a length in seconds, a
 * tick count, and the callback with its context object.
 */
using System;

namespace CommonTools.TS
{
    public class TimeoutTask<T>
    {
        public long TaskId { get; set; }
        public T ObjectKey { get; set; }
        public int TimeoutSeconds { get; set; }
        public long ExecuteSecondTicks { get; set; }

        public TimeoutCallback<T> Callback { get; set; }
        public Object Context { get; set; }
    }
}
