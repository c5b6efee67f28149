using System.Collections.Generic;
using FenvoNo.DataDealer.ByteDealer.parser.data;

namespace FenvoNo.DataDealer.ByteDealer.parser.data
{
    /// <summary>
	/// 行数据处理接口
	/// </summary>
    public interface IRowData
    {
        /// <summary>
        /// 设置开始索引
        /// </summary>
        /// <param name="startIndex"></param>
        void SetStartIndex(string startIndex);

        /// <summary>
        /// 获取开始索引
        /// </summary>
        /// <returns></returns>
        int GetStartIndex();

        /// <summary>
        /// 设置字节长度
        /// </summary>
        /// <param name="length"></param>
        void SetLength(string length);
      

        /// <summary>
        ///获取长度
        /// </summary>
        /// <returns></returns>
        int GetLength();

        /// <summary>
        /// 设置数据类型
        /// </summary>
        /// <param name="dataType"></param>
        void SetDataType(string dataType);

        /// <summary>
        /// 设置系数
        /// </summary>
        /// <returns></returns>
        void SetCoefficient(string coefficient);

        /// <summary>
        /// 是否显示
        /// </summary>
        /// <returns></returns>
        bool GetDisplay();

        /// <summary>
        /// 设置列名
        /// </summary>
        /// <param name="name"></param>
        void SetName(string name);

        /// <summary>
        /// 获取名称
        /// </summary>
        /// <returns></returns>
        string GetName();

        /// <summary>
        /// 数据处理
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        string HandleData(LinkedHashMap<string, string> linkedHashMap, byte[] data);

        /// <summary>
        /// 设置数据别名
        /// </summary>
        /// <param name="alias"></param>
        void SetAlias(string alias);

        /// <summary>
        /// 获取数据别名
        /// </summary>
        /// <returns></returns>
        string GetAlias();

        /// <summary>
        /// 获取数值字典
        /// </summary>
        /// <param name="dic"></param>
        void AddValueAlias(Dictionary<string, string> dic);
    }
}
