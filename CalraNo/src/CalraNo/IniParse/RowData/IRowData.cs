using System.Collections.Generic;

namespace CalraNo.IniParse.RowData
{
    /// <summary>
    /// One configured output column: built from INI settings, then asked to turn a raw row
    /// dictionary into a display string.
    /// </summary>
    interface IRowData
    {
        /// <summary>
        /// 设置参考系数
        /// </summary>
        void SetCoefficient(string data);



        /// <summary>
        /// 设置行下标名
        /// </summary>
        void SetName(string name);



        string GetName();



        /// <summary>
        /// 对传递下来的数据，进行计算
        /// </summary>
        /// <param name="dictionary">行数据</param>
        string HandleData(IDictionary<string, string> dictionary);



        /// <summary>
        /// 设置中文别名
        /// </summary>
        void SetChineseAlias(string data);


        /// <summary>
        /// 设置英文别名
        /// </summary>
        void SetEnglishAlias(string data);



        /// <summary>
        /// 获取中文别名
        /// </summary>
        string GetChineseAlias();



        /// <summary>
        /// 获取英文别名
        /// </summary>
        string GetEnglishAlias();

        /// <summary>
        /// Meaning depends on the type: key list for formulas, decimal places for numbers, ignored
        /// for dates.
        /// </summary>
        void SetData(params string[] data);

        /// <summary>
        /// Only formula columns use this; number columns take their places through SetData.
        /// </summary>
        void SetDecimalPlaces(string decialPlaces);
    }
}
