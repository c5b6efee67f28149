/*
 * Wraps a Dictionary in which Put adds a key or overwrites its value, so a repeated key keeps only
 * its last value.
 */
using System.Collections.Generic;

namespace FenvoNo.DataDealer.ByteDealer.parser.data
{
    /// <summary>
    /// 一条记录中已解析的列: 列名 -> 显示值(按解析顺序放入)
    /// </summary>
    public class LinkedHashMap<K, V>
    {
        private readonly Dictionary<K, V> mMap = new Dictionary<K, V>();

        public void Put(K key, V value)
        {
            mMap[key] = value;
        }
    }
}
