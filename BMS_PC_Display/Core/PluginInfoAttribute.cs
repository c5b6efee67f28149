/*
 * Attribute placed on plugin classes to carry their display name, version, tag, author, start-up
 * flag, sort index and multi-port flag. The loader reads it by reflection, copies it onto each
 * plugin and sorts the plugins by Index. Values come from the constructors; Index, Version and
 * NameCN can also be changed afterwards.
 */
using System;

namespace BMS_PC_Display.Core
{
    /// <summary>
    /// 插件属性
    /// </summary>
    public class PluginInfoAttribute : Attribute
    {

        #region info属性
        //排序号，影响加载顺序
        private int _Index;
        /// <summary>
        /// 插件的序号
        /// </summary>
        public int Index
        {
            // Lower values sort first in both plugin lists the loader builds.
            get { return _Index; }
            set { _Index = value; }
        }

        /// <summary>
        /// 是否支持多窗口
        /// </summary>
        private bool _MultiSerialPort;

        /// <summary>
        /// 插件名称
        /// </summary>
        private string _NameCN = "";
        /// <summary>
        /// 插件版本
        /// </summary>
        private string _Version = "";
        private string _Author = "";
        private string _TAG = "";
        /// <summary>
        /// 是否启动时加载
        /// </summary>
        private bool _LoadWhenStart = true;

        #endregion

        /// <summary>
        /// 空初始化
        /// </summary>
        public PluginInfoAttribute()
        {
        }

        /// <summary>
        /// 普通
        /// </summary>
        /// <param name="nameCN"></param>
        /// <param name="version"></param>
        /// <param name="author"></param>
        /// <param name="loadWhenStart"></param>
        /// <param name="index"></param>
        public PluginInfoAttribute(string nameCN, string version, string tag, string author, bool loadWhenStart , int index ,bool multiSerialPort = false)
        {
            _NameCN = nameCN;
            _Version = version;
            // An empty or null tag falls back to nameCN; for example, tag "" with nameCN "BMS"
            // gives TAG "BMS".
            _TAG = string.IsNullOrEmpty(tag) ? nameCN : tag;
            _Author = author;

            _LoadWhenStart = loadWhenStart;
            _Index = index;
            _MultiSerialPort = multiSerialPort;
        }

        /// <summary>
        /// This overload takes no tag, so TAG keeps its initial empty string instead of falling
        /// back to nameCN.
        /// </summary>
        public PluginInfoAttribute(string nameCN, string version, string author, bool loadWhenStart, int index, bool multiSerialPort = false)
        {
            _NameCN = nameCN;
            _Version = version;
            _Author = author;

            _LoadWhenStart = loadWhenStart;
            _Index = index;
            _MultiSerialPort = multiSerialPort;
        }

        public string Version
        {
            get { return _Version; }
            set { _Version = value; }
        }

        public string NameCN
        {
            get { return _NameCN; }
            set { _NameCN = value; }
        }

        /// <summary>
        /// TAG has no setter, so only the tagged constructor can give it a value.
        /// </summary>
        public string TAG
        {
            get { return _TAG; }
        }
    }
}
