/*
 * Describes one date column of a binary history row. Its start offset, byte length, name and
 * optional alias are set from text, and HandleData turns the column's bytes into a formatted time.
 * The bytes are read as a count of seconds by ByteUtil.byte2Long and added to the Unix epoch with
 * no time zone conversion. Data type, coefficient and value aliases are accepted but ignored, and
 * the column is always displayed.
 */
using System;
using System.Collections.Generic;
using FenvoNo.DataDealer.ByteDealer.parser.data;
using FenvoNo.Utils;

namespace FenvoNo.DataDealer.ByteDealer.parser.data
{
    /// <summary>
	/// 时间行数据处理
	/// </summary>
    public class DateRowData : IRowData
    {
        //标准时间(1970-1-1,0点0分0秒,单位:秒)
        private static readonly DateTime StandardDateTime = new DateTime(1970, 1, 1, 0, 0, 0);

       
        ///起始索引
        private int mStartIndex;
     
        ///数据字节长度
        private int mLength;

     
        ///列名
        private string mName;

        ///别名
        private string mAlias;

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
            // A null array, or one whose length differs from the configured length, gives an empty
            // cell; example: length 4 with 3 bytes returns an empty string.
            if (data == null || data.Length != mLength)
            {
                return "";
            }
            long time = ByteUtil.byte2Long(data);
            DateTime dt = StandardDateTime;
            dt = dt.AddSeconds(time);

            // The format puts two spaces between the date and the time.
            return dt.ToString("yyyy.MM.dd  HH:mm:ss");
        }

        public void SetStartIndex(string pStartIndex)
        {
            // int.Parse throws on text that is not an integer, so a bad value fails while the
            // column is being set up.
            mStartIndex = int.Parse(pStartIndex);
        }

        public void SetLength(string length)
        {
            mLength = int.Parse(length);
        }

        public void SetDataType(string dataType)
        {
        }

        public void SetName(string name)
        {
            mName = name;

        }

        public void SetCoefficient(string coefficient)
        {
        }

        public void SetAlias(string alias)
        {
            mAlias = alias;
        }

        public string GetAlias()
        {
            // Falls back to the column name when no alias was set or the alias is empty.
            if (string.IsNullOrEmpty(mAlias))
            {
                return mName;

            }
            else
            {
                return mAlias;
            }
        }

        public void AddValueAlias(Dictionary<string, string> dic)
        {
        }

        public bool GetDisplay()
        {
            return true;
        }
    }
}
