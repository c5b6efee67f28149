/*
 * Merges the second dictionary into the first in place and returns it, creating an empty first
 * when it is null.
 */
using System.Collections.Generic;

namespace BMS_PC_Display.Utils
{
    public class CommonUtil
    {
        public static Dictionary<string, string> MergeDictionary(Dictionary<string, string> first, Dictionary<string, string> second)
        {
            if (first == null)
            {
                first = new Dictionary<string, string>();
            }

            if (second == null)
            {
                return first;
            }

            foreach (var item in second)
            {
                // Existing keys keep their value: first {a:1} with second {a:2, b:3} gives {a:1,
                // b:3}.
                if (!first.ContainsKey(item.Key))
                {
                    first.Add(item.Key, item.Value);
                }
            }

            return first;
        }
    }
}
