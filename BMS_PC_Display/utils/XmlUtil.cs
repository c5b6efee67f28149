/*
 * Reads and writes XML settings. Serial port settings are stored as a serialized List of
 * SerialPortModel. On read they are filtered to chosen entries, and a failed read is logged and
 * treated as no entries. Plugin names come from LoadPlugins/plugin nodes whose visible attribute
 * reads true. saveLoadPlugins passes every plugin's name and version to
 * PluginLoader.savePluginVisibleState.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using BMS_PC_Display.Bean;
using BMS_PC_Display.Core;

namespace BMS_PC_Display.Utils
{
    public class XmlUtil
    {
        /// <summary>
        /// 读取保存的串口设置, 只返回选中的串口; isSingle 时最多返回一个。文件不存在时返回空列表。
        /// </summary>
        public static List<SerialPortModel> parseSerialPortXml(string path, bool isSingle)
        {
            List<SerialPortModel> list = new List<SerialPortModel>();
            if (!File.Exists(path)) return list;
            try
            {
                using (StreamReader reader = new StreamReader(path))
                {
                    list = (List<SerialPortModel>)new XmlSerializer(typeof(List<SerialPortModel>)).Deserialize(reader);
                }
            }
            catch (Exception e)
            {
                // If Deserialize throws, the assignment never happens, so the empty list is
                // filtered and returned.
                LogHelper.Error(e.ToString());
            }
            list = list.Where(m => m.Choose).ToList();
            // isSingle keeps only the first chosen entry in file order.
            return isSingle ? list.Take(1).ToList() : list;
        }

        public static void saveSerialPortXml(string path, List<SerialPortModel> list)
        {
            // StreamWriter replaces any existing file content.
            using (StreamWriter writer = new StreamWriter(path))
            {
                new XmlSerializer(typeof(List<SerialPortModel>)).Serialize(writer, list);
            }
        }

        /// <summary>
        /// plugin-config.xml 中 visible 为 True 的插件名; 文件不存在时返回空列表。
        /// </summary>
        public static List<string> getNeedLoadPlugins(string path)
        {
            List<string> result = new List<string>();
            if (!File.Exists(path)) return result;
            XmlDocument doc = new XmlDocument();
            // Unlike parseSerialPortXml, a malformed file here throws to the caller.
            doc.Load(path);
            foreach (XmlNode node in doc.SelectNodes("LoadPlugins/plugin"))
            {
                XmlAttribute visible = node.Attributes["visible"];
                // The comparison ignores case, so "True" and "TRUE" count. A missing attribute
                // means the plugin is not loaded.
                if (visible != null && "true".Equals(visible.Value, StringComparison.OrdinalIgnoreCase))
                {
                    result.Add(node.InnerText);
                }
            }
            return result;
        }

        /// <summary>
        /// 把所有插件写成可见, 返回它们的名字。
        /// </summary>
        public static List<string> saveLoadPlugins(string path, List<IPlugin> plugins)
        {
            List<PluginLoader.PluginInfo> infos = new List<PluginLoader.PluginInfo>();
            foreach (IPlugin p in plugins)
            {
                // Each plugin's ModuleName becomes ModelName, and its version is taken from its
                // PluginInfo.
                infos.Add(new PluginLoader.PluginInfo { ModelName = p.ModuleName, Version = p.PluginInfo.Version });
            }
            PluginLoader.savePluginVisibleState(infos);
            // The names are returned in the same order as the plugins argument.
            return infos.Select(i => i.ModelName).ToList();
        }
    }
}
