/*
 * Looks up a key and returns the default when the dictionary is null, the key is missing, or the
 * key maps to an empty string.
 */
using System.Collections.Generic;

namespace Tools.tools
{
    public class DictionaryUtil
    {
        public static string GetValue(Dictionary<string, string> dic, string key, string defaultVal)
        {
            if(dic == null)
            {
                return defaultVal;
            }
            string _TmpValue = "";
            dic.TryGetValue(key, out _TmpValue);

            // TryGetValue sets the out value to null when the key is missing, so both the missing
            // and empty cases fall back to defaultVal.
            if (_TmpValue == "" || _TmpValue == null)
            {
                return defaultVal;
            }

            return _TmpValue;
        }
    }
}
