/*
 * Holds items in a list and hands them out round-robin. DeQueue returns the item at the cursor and
 * advances it, wrapping to 0 after the last item, without removing anything. Every member locks
 * the same object, so the loop thread and callers can share it.
 */
using System.Collections.Generic;

namespace Tools.Command
{
    /**
     * 循环队列
     */
    public class CircleQueue<T>
    {
        private object lockObj = new object();

        private List<T> CacheList = new List<T>();
        private int CurIndex = 0;

        /**
        * 入队
        * @param t
        */
        public void EnQueue(T t)
        {
            lock (lockObj)
            {
                CacheList.Add(t);
            }
        }

        /**
         * 查看当前位置的元素
         */
        public T Peek()
        {
            lock (lockObj)
            {
                // On an empty list this indexes position 0 and throws, whereas DeQueue returns
                // default.
                return CacheList[CurIndex];
            }
        }

        /**
        * 出队
        */
        public T DeQueue()
        {
            lock (lockObj)
            {
                if (CacheList.Count <= 0)
                {
                    return default(T);
                }

                T currenT = CacheList[CurIndex];
                // Example: with three items, DeQueue returns items 0, 1 and 2, then item 0 again.
                // The cursor reads 0 right after the last item is taken, which marks the end of a
                // pass.
                if (CurIndex == CacheList.Count - 1)
                {
                    CurIndex = 0;
                }
                else
                {
                    CurIndex++;
                }
                return currenT;
            }
        }

        /**
        * 获取当前缓存大小
        */
        public int Count()
        {
            lock (lockObj)
            {
                return CacheList.Count;
            }
        }

        /**
        * 获取当前位置
        */
        public int GetIndex()
        {
            lock (lockObj)
            {
                return CurIndex;
            }
        }
    }
}
