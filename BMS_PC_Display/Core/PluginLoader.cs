/*
 * Discovers plugins and keeps two static lists. loadAllPlugins scans a folder of DLLs, registers
 * at most one IPlugin type per DLL that carries PluginInfoAttribute, and fills the whole list
 * sorted by Index. loadPlugin then keeps only the plugins named in a load configuration.
 * getPluginVersion and savePluginVisibleState read and rewrite plugin-config.xml under the
 * application's plugins folder, matching its elements to plugins by module name. loadAllPlugins
 * must run first, or the other calls see an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using BMS_PC_Display.Utils;
using System.Xml;
using Newtonsoft.Json;

namespace BMS_PC_Display.Core
{
    public class PluginLoader
    {

        /// <summary>
        /// Plain record passed between the settings form and the XML routines; ModelName holds the
        /// module name that XML elements are matched on.
        /// </summary>
        public class PluginInfo
        {
            public string ModelName { get; set; }

            public string Version { get; set; }

            public string Name { get; set; }

            public string TAG { get; set; }

        }

        private const string LOAD_PLUGIN_CONFIG_ROOT_NODE_NAME = "LoadPlugins";
        private const string LOAD_PLUGIN_CONFIG_CHILD_NODE_NAME = "plugin";
        private const string LOAD_PLUGIN_CONFIG_CHILD_NODE_VISIBLE = "visible";
        private const string LOAD_PLUGIN_CONFIG_CHILD_NODE_VERSION = "version";
        private const string LOAD_PLUGIN_CONFIG_CHILD_NODE_ATTRIBUTE_VERSION_NAME = "version";
        private const string PLUGIN_SUFFIX = ".dll";
        /// <summary>
        /// Resolves to this class's namespace plus ".IPlugin", i.e. "BMS_PC_Display.Core.IPlugin";
        /// interfaces are matched against this full name as a string rather than by Type identity.
        /// </summary>
        private static String PLUGIN_NAMESPACE_FULL_NAME = MethodBase.GetCurrentMethod().DeclaringType.Namespace + ".IPlugin";

        private const string PLUGIN_INTERFACE_NAME = "IPlugin";

        /// <summary>
        /// Every plugin found by the last loadAllPlugins, sorted by Index; the list is cleared at
        /// the start of each scan.
        /// </summary>
        private static List<IPlugin> mWholePluginList = new List<IPlugin>();

        private static List<IPlugin> mLoadedPluginList = new List<IPlugin>();

        /// <summary>
        /// Maps each listed plugin's NameCN to its module name, name, tag and the version attribute
        /// of the matching XML element; a missing file yields an empty map.
        /// </summary>
        public static Dictionary<String, PluginInfo> getPluginVersion()
        {
            string xmlFilePath = System.Windows.Forms.Application.StartupPath + "\\plugins\\plugin-config.xml";
            XmlDocument xmlDoc = new XmlDocument();
            Dictionary<String, PluginInfo> pluginVisibleList = new Dictionary<String, PluginInfo>();

            if (File.Exists(xmlFilePath))
            {
                XmlReader reader = null;
                try
                {
                    XmlReaderSettings xmlRS = new XmlReaderSettings();
                    xmlRS.IgnoreComments = true;//1.忽略文档里面的注释
                    reader = XmlReader.Create(xmlFilePath, xmlRS);//加载XML     

                    xmlDoc.Load(reader);
                    // Each element is compared by inner text with every known plugin. A module
                    // listed twice, or two plugins sharing NameCN, makes Add throw on the
                    // duplicate key; the catch logs it and the entries gathered so far are
                    // returned.
                    foreach (XmlNode item in xmlDoc.SelectSingleNode(LOAD_PLUGIN_CONFIG_ROOT_NODE_NAME).ChildNodes)
                    {
                        foreach (IPlugin plugin in mWholePluginList)
                        {
                            if (item.InnerText == plugin.ModuleName)
                            {
                                PluginInfo info = new PluginInfo();
                                info.ModelName = plugin.ModuleName;
                                info.Name = plugin.PluginInfo.NameCN;
                                // The version comes from the XML attribute, not from the plugin's
                                // own attribute.
                                info.Version = item.Attributes[LOAD_PLUGIN_CONFIG_CHILD_NODE_ATTRIBUTE_VERSION_NAME].Value;
                                info.TAG = plugin.PluginInfo.TAG;
                                pluginVisibleList.Add(plugin.PluginInfo.NameCN, info);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
            }

            return pluginVisibleList;
        }

        /// <summary>
        /// True when t implements any interface whose full name equals PLUGIN_NAMESPACE_FULL_NAME;
        /// interfaces inherited through base classes count, since GetInterfaces includes them.
        /// </summary>
        private static bool isOwnerPlugin(Type t)
        {
            bool isOwnerPlugin = false;
            Type[] ts = t.GetInterfaces();//区分插件出来的分类插件
            foreach (Type tinterface in ts)
            {
                if (tinterface.FullName == PLUGIN_NAMESPACE_FULL_NAME)
                {
                    isOwnerPlugin = true;
                    break;
                }
            }
            return isOwnerPlugin;
        }

        /// <summary>
        /// 查找所有实现了接口aInterface的类，存放在List中
        /// </summary>
        /// <returns>实现了接口aInterface的类存放在List中</returns>
        public static void loadAllPlugins(IHostForm frmMainForm, String folderPath)
        {
            mWholePluginList.Clear();

            // All files are listed and filtered below; the extension check is case-sensitive, so a
            // file ending in ".DLL" is skipped.
            string[] dllList = Directory.GetFiles(folderPath);
            Type aType = (new PluginInfoAttribute()).GetType();

            foreach (string dllFile in dllList)
            {
                //是否是插件
                if (Path.GetExtension(dllFile) == PLUGIN_SUFFIX)
                {
                    try
                    {
                        //加载程序集
                        Assembly assembly = Assembly.LoadFile(dllFile);
                        //获得当前类型
                        Type[] types = assembly.GetTypes();
                        // Set once a type carrying PluginInfoAttribute is registered; it ends the
                        // type loop, so each DLL contributes at most one plugin.
                        bool isNeedBreak = false;
                        foreach (Type type in types)
                        {
                            //继承或派生自IPlugin
                            if (isOwnerPlugin(type))
                            {
                                // CreateInstance needs a public parameterless constructor; for
                                // APlugin subclasses that constructor also builds the plugin's
                                // form.
                                IPlugin plugin = (IPlugin)assembly.CreateInstance(type.FullName);
                                if (plugin != null)
                                {
                                    object[] obj = type.GetCustomAttributes(aType, false);
                                    object objPluginInfo = null;
                                    foreach (object o in obj)
                                    {
                                        if (o is PluginInfoAttribute)
                                        {
                                            objPluginInfo = o;
                                            isNeedBreak = true;
                                            break;
                                        }
                                    }

                                    PluginInfoAttribute pluginInfoAttr = objPluginInfo as PluginInfoAttribute;
                                    if (pluginInfoAttr != null)
                                    {
                                        plugin.FormLoader = frmMainForm;
                                        plugin.PluginInfo = pluginInfoAttr;
                                        mWholePluginList.Add(plugin);
                                    }
                                    else
                                    {
                                        // A plugin type without the attribute stops its DLL: the
                                        // exception is caught below and logged, and that DLL's
                                        // remaining types are not examined.
                                        throw new Exception("未定义的插件属性");
                                    }
                                    if(isNeedBreak)
                                        break;
                                }
                                else
                                {
                                    Console.WriteLine("plugin == null");
                                }

                            }
                        }

                    }
                    catch (Exception e)
                    {
                        // Load, type and constructor failures within one DLL are only logged, and
                        // scanning continues with the next file.
                        Console.WriteLine(" ***************************************插件出错,错误原因: " + e.ToString());
                    }
                }
            }

            // Orders by ascending Index: Index 5 against 2 gives 3, so the Index 2 plugin comes
            // first; List.Sort is not stable, so plugins with equal Index may come in any order.
            mWholePluginList.Sort(delegate (IPlugin p1, IPlugin p2)
            {
                return p1.PluginInfo.Index - p2.PluginInfo.Index;//相减得出小于0的值，表示该数序列相对位置不发生变化
            });
        }

        public static void loadPlugin(string pluginFilePath)
        {
            mLoadedPluginList.Clear();

            // Module names to load come from the given config file; when none are listed, the
            // whole list is written there as the default and its result is used instead.
            List<string> pluginList = XmlUtil.getNeedLoadPlugins(pluginFilePath);

            if (pluginList == null||pluginList.Count==0)
            {
                pluginList = XmlUtil.saveLoadPlugins(pluginFilePath, mWholePluginList);
            }

            foreach (IPlugin plugin in mWholePluginList)
            {
                // Membership is tested by ModuleName, so config names that match no discovered
                // plugin are ignored.
                if (pluginList.Contains(plugin.ModuleName))
                {
                    mLoadedPluginList.Add(plugin);
                }
            }

            mLoadedPluginList.Sort(delegate (IPlugin p1, IPlugin p2)
            {
                return p1.PluginInfo.Index - p2.PluginInfo.Index;//相减得出小于0的值，表示该数序列相对位置不发生变化
            });

        }

        /// <summary>
        /// Rewrites plugin-config.xml so the given modules are marked visible and the rest hidden:
        /// existing elements are reset to hidden, matched ones set visible, and unmatched modules
        /// appended as new visible elements with their version. Without a file, a fresh document
        /// holding only the given modules is created.
        /// </summary>
        public static void savePluginVisibleState(List<PluginInfo> loadPluginList)
        {
            string xmlFilePath = System.Windows.Forms.Application.StartupPath + "\\plugins\\plugin-config.xml";
            XmlDocument xmlDoc = new XmlDocument();
            if (File.Exists(xmlFilePath))
            {
                XmlReader reader = null;
                try
                {
                    XmlReaderSettings xmlRS = new XmlReaderSettings();
                    xmlRS.IgnoreComments = true;//1.忽略文档里面的注释
                    reader = XmlReader.Create(xmlFilePath, xmlRS);//加载XML     

                    xmlDoc.Load(reader);
                    XmlNode rootNode = xmlDoc.SelectSingleNode(LOAD_PLUGIN_CONFIG_ROOT_NODE_NAME);
                    XmlNodeList nodeList = rootNode.ChildNodes;
                    foreach (XmlNode item in nodeList)
                    {
                        XmlAttribute visibleAttribute = item.Attributes[LOAD_PLUGIN_CONFIG_CHILD_NODE_VISIBLE];
                        // Concatenating a bool with "" writes "False" here and "True" below.
                        visibleAttribute.Value = false + "";
                    }

                    foreach (PluginInfo loadPlugin in loadPluginList)
                    {
                        bool isFindNode = false;
                        foreach (XmlNode item in nodeList)
                        {
                            if (item.InnerText == loadPlugin.ModelName)
                            {
                                XmlAttribute visibleAttribute = item.Attributes[LOAD_PLUGIN_CONFIG_CHILD_NODE_VISIBLE];
                                // Only visibility is updated; the version attribute of an existing
                                // element is left unchanged.
                                visibleAttribute.Value = true + "";
                                isFindNode = true;
                            }
                        }

                        if (!isFindNode)
                        {
                            // CreateNode with "element" makes a plugin element with no namespace,
                            // which then receives the visible and version attributes and the
                            // module name as its text.
                            XmlNode xn = xmlDoc.CreateNode("element", LOAD_PLUGIN_CONFIG_CHILD_NODE_NAME, "");
                            XmlDocument doc = xn.OwnerDocument;
                            XmlAttribute attr = doc.CreateAttribute(LOAD_PLUGIN_CONFIG_CHILD_NODE_VISIBLE);
                            attr.Value = "true";
                            xn.Attributes.SetNamedItem(attr);
                            attr = doc.CreateAttribute(LOAD_PLUGIN_CONFIG_CHILD_NODE_VERSION);// 设置属性值 
                            attr.Value = loadPlugin.Version;
                            xn.Attributes.SetNamedItem(attr);
                            xn.InnerText = loadPlugin.ModelName;
                            rootNode.AppendChild(xn);
                        }
                    }

                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }

                    // Saving happens in finally, after the reader is closed, because the open
                    // reader would otherwise hold the file being overwritten.
                    xmlDoc.Save(xmlFilePath);
                }
            }
            else 
            {
                //如果没找到xml，直接创建xml
                xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null));
                // 创建根节点
                XmlElement root = xmlDoc.CreateElement(LOAD_PLUGIN_CONFIG_ROOT_NODE_NAME);
                xmlDoc.AppendChild(root);
                foreach (PluginInfo loadPlugin in loadPluginList)
                {
                    XmlElement childNode = xmlDoc.CreateElement(LOAD_PLUGIN_CONFIG_CHILD_NODE_NAME);
                    childNode.InnerText = loadPlugin.ModelName;
                    childNode.SetAttribute(LOAD_PLUGIN_CONFIG_CHILD_NODE_VISIBLE, true + "");
                    childNode.SetAttribute(LOAD_PLUGIN_CONFIG_CHILD_NODE_ATTRIBUTE_VERSION_NAME, loadPlugin.Version);
                    root.AppendChild(childNode);
                }

                xmlDoc.Save(xmlFilePath);
            }
        }

        /// <summary>
        /// Returns the live list rather than a copy, so callers share state with the loader.
        /// </summary>
        public static List<IPlugin> getLoadedPluginList()
        {
            return mLoadedPluginList;
        }

        public static List<IPlugin> getWholePluginList()
        {
            return mWholePluginList;
        }

        public static int getLoadedPluginCount()
        {
            return mLoadedPluginList.Count;
        }






    }
}
