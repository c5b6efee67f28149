/*
 * Maps bit positions of an integer to per-bit callbacks and per-bit readers. Analyze pushes each
 * registered bit to its callback on the form's UI thread, and Collection rebuilds an integer from
 * the readers while keeping the unregistered bits.
 */
using System.Collections.Generic;

namespace EvdaRex.Controller
{
    class Param
    {
        private Dictionary<int, FuncCallback<bool>> _dic = new Dictionary<int, FuncCallback<bool>>();

        private Dictionary<int, FuncCollection> _collectionDic = new Dictionary<int, FuncCollection>();

        public delegate void FuncCallback<T>(T objectKey);

        public delegate bool FuncCollection();

        private BrivadorParamSettingForm mForm;

        public void AddAnalyze(BrivadorParamSettingForm form, int key, FuncCallback<bool> callback, FuncCollection funcCollection)
        {
            // Each call replaces mForm, so Analyze posts to the form from the latest registration.
            mForm = form;

            _dic[key] = callback;
            _collectionDic[key] = funcCollection;
        }

        public void Analyze(int value)
        {

            foreach (var kvp in _dic)
            {
                // Keys are bit indexes. C# masks int shift counts to five bits, so a key above 31
                // wraps to a low bit.
                var result = ((value >> kvp.Key) & 1) == 1;
                mForm.runOnUiThread(() =>
                {
                    kvp.Value(result);
                });

            }
        }

        public int Collection(int originalValue)
        {
            var value = 0;
            var all = 0;
            foreach (var kvp in _collectionDic)
            {
                all |= 1 << kvp.Key;
                if (kvp.Value?.Invoke() == true)
                {
                    value |= 1 << kvp.Key;
                }
            }

            // Registered bits come from the readers and the rest from originalValue. With original
            // 1010b, keys 0 and 1, reader 0 true and reader 1 false, the result is 1001b. A null
            // reader clears its bit, because a null result is not equal to true.
            all = ~all;
            var tempValue = originalValue & all;
            var tempValue2 = value & ~all;
            value = tempValue | tempValue2;
            return value;
        }
    }
}
