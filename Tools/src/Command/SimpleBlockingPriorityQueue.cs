/*
 * Thread-safe blocking priority queue of PriorityCommand that merges duplicates. Put locks the
 * instance, then either enqueues a new command or, when one with the same tag and payload text is
 * already waiting, raises that command's priority instead of adding a copy, and finally pulses one
 * waiting thread. Take blocks on the same monitor until an item exists, dequeues the highest
 * priority, and drops its cache entry. The queue and the dictionary are modified only under this
 * lock, which keeps them in step.
 */
using CommonTools;
using Priority_Queue;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Tools.Command.Cmd2;

namespace Tools.Command
{ 
    internal class SimpleBlockingPriorityQueue
    {
        /// <summary>
        /// Orders larger priority values first; for example, with priorities 1 and 5 queued, the
        /// command with priority 5 is dequeued first.
        /// </summary>
        private class PriorityComparer : IComparer<float>
        {
            public int Compare(float x, float y)
            {
                return y.CompareTo(x);
            }
        }
        private const string TAG = "SimpleBlockingPriorityQueue";
        private SimplePriorityQueue<PriorityCommand> _SimplePriorityQueue = new SimplePriorityQueue<PriorityCommand>(new PriorityComparer());
        /// <summary>
        /// Maps the "tag-payloadText" key to the command currently waiting in the queue, so that a
        /// duplicate Put can find it and merge.
        /// </summary>
        private Dictionary<object, PriorityCommand> _CacheCommandDictionary = new Dictionary<object, PriorityCommand>();
        public void Put(PriorityCommand priorityCommand)
        {
            if (priorityCommand == null)
            {
                return;
            }
            lock (this)
            {
                try
                {
                    // The key uses the payload's ToString, so two different payloads with equal
                    // text merge into one entry.
                    var cacheKey = GetCacheCommandDictionaryKey(priorityCommand.Tag, priorityCommand.SendCommand.ToString());
                    if (_CacheCommandDictionary.ContainsKey(cacheKey))
                    {
                        var existCommand = _CacheCommandDictionary[cacheKey];
                        // Merge example: a queued command with priority 2 and retry 1, plus an
                        // incoming one with priority 5 and retry 0, leaves the queued object at
                        // priority 5 and retry 0. The incoming object is never enqueued, so its
                        // own callbacks are not used.
                        existCommand.Priority = Math.Max(priorityCommand.Priority, existCommand.Priority);
                        existCommand.RetryTime = Math.Min(priorityCommand.RetryTime, existCommand.RetryTime);
                        existCommand.Timestamp = DateTime.Now;
                        // A changed Priority field must be pushed into the heap, otherwise
                        // ordering would still use the old value.
                        _SimplePriorityQueue.UpdatePriority(existCommand, existCommand.Priority);
                    }
                    else
                    {
                        _SimplePriorityQueue.Enqueue(priorityCommand, priorityCommand.Priority);
                        _CacheCommandDictionary.Add(cacheKey, priorityCommand);
                    }
                    // Wakes one thread blocked in Take; it must run while this lock is held.
                    Monitor.Pulse(this);
                    Log.Debug(TAG, "0添加命令到优先级队列, command: " + priorityCommand.SendCommand
                        + " ,priority: " + priorityCommand.Priority
                        + " ,retryTime: " + priorityCommand.RetryTime);
                }
                catch (Exception exp)
                {
                    // On an exception the command is logged and dropped, and the lock is released
                    // as the lock block exits.
                    Log.Error(TAG, "添加到队列失败" + exp);
                    return;
                }
            }
        }
        /// <summary>
        /// Builds the PriorityCommand itself with the default limits; on a merge it resets the
        /// retry count to 0 rather than taking the minimum, and it has no catch.
        /// </summary>
        public void Put(string tag, object command, int priority, HandleReply handleReply, CompleteCallback completeCallback,
            FailureCallback failureCallback)
        {
            lock (this)
            {
                var cacheKey = GetCacheCommandDictionaryKey(tag, command.ToString());
                if (_CacheCommandDictionary.ContainsKey(cacheKey))
                {
                    var existCommand = _CacheCommandDictionary[cacheKey];
                    existCommand.Priority = Math.Max(priority, existCommand.Priority);
                    existCommand.RetryTime = 0;
                    existCommand.Timestamp = DateTime.Now;
                    _SimplePriorityQueue.UpdatePriority(existCommand, existCommand.Priority);
                }
                else
                {
                    PriorityCommand priorityCommand = new PriorityCommand(command,  priority, tag, handleReply, completeCallback, failureCallback);
                    _SimplePriorityQueue.Enqueue(priorityCommand, priorityCommand.Priority);
                    _CacheCommandDictionary.Add(cacheKey, priorityCommand);
                } 
                Monitor.Pulse(this);
                Log.Debug(TAG, "1添加命令到优先级队列, command: " + command
                    + " ,priority: " + priority);
            }
           
        }

        public PriorityCommand Take()
        {
            lock (this)
            {
                // A loop rather than an if, because after waking another taker may already have
                // emptied the queue; Wait releases the lock while blocked.
                while (_SimplePriorityQueue.Count == 0)
                {
                    Monitor.Wait(this);
                }
                var item = _SimplePriorityQueue.Dequeue();
                Log.Debug(TAG, "获取优先级队列中最优先的命令, command: " + item.SendCommand
                    + " ,priority: " + item.Priority
                    + " ,retryTime: " + item.RetryTime);
                var cacheKey = GetCacheCommandDictionaryKey(item.Tag, item.SendCommand.ToString());
                // Removing the key lets a later Put of the same command enqueue a fresh entry
                // instead of merging into one already taken.
                _CacheCommandDictionary.Remove(cacheKey);
                return item;
            }
        }

        /// <summary>
        /// Does not pulse, so threads blocked in Take keep waiting until the next Put.
        /// </summary>
        public void Clear()
        {
            lock (this)
            {
                _SimplePriorityQueue.Clear();
                _CacheCommandDictionary.Clear();
            }
        }
        public int Count
        {
            get { return _SimplePriorityQueue == null ? 0 : _SimplePriorityQueue.Count; }
        }

        private string GetCacheCommandDictionaryKey(string tag, string command)
        {
            // For example, tag "A" and payload "01 03" give "A-01 03"; string.Join treats a null
            // tag as empty.
            return string.Join("-", new string[] { tag, command });
        }
    }
}
