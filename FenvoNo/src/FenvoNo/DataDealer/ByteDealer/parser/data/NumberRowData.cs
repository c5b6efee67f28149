/*
 * Formats one numeric column of a record. It reads the bytes as a signed or unsigned integer
 * through ByteUtil. The integer text is then checked against the value aliases, and if none
 * matches it is scaled by the coefficient. The setters take raw ini strings, so malformed numbers
 * make int.Parse or decimal.Parse throw.
 */
using System.Collections.Generic;
using FenvoNo.Utils;

namespace FenvoNo.DataDealer.ByteDealer.parser.data
{
    /// <summary>
    /// 数值行数据处理(signed/unsigned, 低位在前, 乘以系数, 可有数值别名)
    /// </summary>
    public class NumberRowData : IRowData
    {
        ///起始索引
        private int mStartIndex;

        ///数据字节长度
        private int mLength;

        ///是否有符号
        private bool mSigned;

        ///系数
        private decimal mCoefficient = 1;

        ///列名
        private string mName;

        ///别名
        private string mAlias;

        ///数值别名(原始值 -> 显示值)
        private Dictionary<string, string> mValueAlias = new Dictionary<string, string>();

        public int GetStartIndex()
        {
            return mStartIndex;
        }

        public int GetLength()
        {
            return mLength;
        }

        public string GetName()
        {
            return mName;
        }

        public string HandleData(LinkedHashMap<string, string> linkedHashMap, byte[] data)
        {
            // A slice whose length differs from the configured length yields an empty display
            // value instead of a number.
            if (data == null || data.Length != mLength)
            {
                return "";
            }
            // Aliases are matched against the unscaled integer text, so alias keys must be written
            // as raw values, not as scaled ones.
            string raw = mSigned ? ByteUtil.FindSignedValue(mLength, data).ToString() : ByteUtil.FindUnSignedValue(mLength, data).ToString();
            if (mValueAlias.ContainsKey(raw))
            {
                return mValueAlias[raw];
            }
            // Decimal arithmetic avoids binary rounding. Example: raw 253 with a coefficient of
            // 0.1 gives 25.3.
            return (decimal.Parse(raw) * mCoefficient).ToString();
        }

        public void SetStartIndex(string pStartIndex)
        {
            mStartIndex = int.Parse(pStartIndex);
        }

        public void SetLength(string length)
        {
            mLength = int.Parse(length);
        }

        public void SetDataType(string dataType)
        {
            // Only the exact string signed gives signed parsing; every other value is read as
            // unsigned.
            mSigned = "signed".Equals(dataType);
        }

        public void SetName(string name)
        {
            mName = name;
        }

        public void SetCoefficient(string coefficient)
        {
            if (!string.IsNullOrEmpty(coefficient))
            {
                // InvariantCulture makes a value such as 0.1 parse the same under any system
                // locale. An empty or missing value keeps the default of 1.
                mCoefficient = decimal.Parse(coefficient, System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public void SetAlias(string alias)
        {
            mAlias = alias;
        }

        public string GetAlias()
        {
            if (string.IsNullOrEmpty(mAlias))
            {
                // An empty alias falls back to the section name, so a header is never blank.
                return mName;
            }
            return mAlias;
        }

        public void AddValueAlias(Dictionary<string, string> dic)
        {
            foreach (KeyValuePair<string, string> item in dic)
            {
                // Entries are merged into the existing aliases, and a repeated raw value takes the
                // newest display text.
                mValueAlias[item.Key] = item.Value;
            }
        }

        /// <summary>
        /// 以 "_" 开头的列(如 _reserve)不显示
        /// </summary>
        public bool GetDisplay()
        {
            return !mName.StartsWith("_");
        }
    }
}
