/*
 * Pairs a key object with a callback that receives the key and a string context.
 */
using System;

namespace CommonTools.TS
{
    public class QueueTask<T>
    {
        public T ObjectKey { get; set; }

        public Action<T, string> Callback { get; set; }
        public String Context { get; set; }
    }
}
