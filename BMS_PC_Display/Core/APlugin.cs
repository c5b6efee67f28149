/*
 * Abstract base class that plugins derive from. Its constructor asks the subclass for its display
 * form, gives the form a back reference to this plugin and records it as the plugin's child node.
 * The loader assigns FormLoader and PluginInfo only after construction. Anything that reaches the
 * host form, such as the broadcast and receiver calls, therefore works only once FormLoader is
 * set. Most lifecycle and tab hooks are empty virtual defaults for subclasses to override.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BMS_PC_Display.Bean;
using BMS_PC_Display.interfaces;

namespace BMS_PC_Display.Core
{
    public abstract class APlugin : IPlugin
    {

        /// <summary>
        /// 插件属性 
        /// </summary>
        public PluginInfoAttribute PluginInfo { get; set; }

        /// <summary>
        /// 主窗口
        /// </summary>
        public IHostForm mHostForm;


        protected string mProductType;

        protected IProductTypeForm mProductTypeForm;

        protected bool mIsMultiSerialPort;

        /// <summary>
        /// Port names the host reported on the latest connect; the first of them is kept in
        /// mAvailabledPortName.
        /// </summary>
        protected string[] mAvailabledPortNames;

        protected string mAvailabledPortName;


        public APlugin()
        {
            // getForm runs from this base constructor, before any derived constructor body, so an
            // override must not depend on fields the derived constructor sets.
            mProductTypeForm = this.getForm();
            mProductTypeForm.setController(this);
            // Because the form is added here, ChildNodes holds it from construction onward.
            _ChildNodes.Add(mProductTypeForm);
        }
        /// <summary>
        /// 主窗口
        /// </summary>
        public IHostForm FormLoader
        {
            get
            {
                return mHostForm;
            }
            set
            {
                mHostForm = value;
            }
        }
        /// <summary>
        /// 模块名称
        /// </summary>
        public abstract string ModuleName { get; }


        /// <summary>
        /// 解析功能
        /// </summary>
        /// <param name="data"></param>
        public abstract void parseData(string portName, String data);

        public abstract void parseData(string portName, Dictionary<string, string> data);

        /// <summary>
        /// 插件启动
        /// </summary>
        public virtual void OnStart()
        {
        
        }

        /// <summary>
        /// Returns the flag as stored; nothing in this class sets it, so it stays false unless a
        /// subclass assigns it.
        /// </summary>
        public virtual bool getIsMultiSerialPort()
        {
            return mIsMultiSerialPort;
        }

        public List<CustomMenuItem> _ChildMenuNodes = new List<CustomMenuItem>();
        /// <summary>
        /// 子菜单
        /// </summary>
        public List<CustomMenuItem> ChildMenuNodes
        {
            get
            {
                return _ChildMenuNodes;
            }
        }

        public List<IProductTypeForm> _ChildNodes = new List<IProductTypeForm>();

        public List<IProductTypeForm> ChildNodes
        {
            get
            {
                return _ChildNodes;
            }
        }

        /// <summary>
        /// 获取当前插件用于显示的form
        /// 要求显示在主窗口的form为不显示状态,不能调用他的show方法
        /// </summary>
        /// <returns> 插件显示的form控件</returns>
        public abstract IProductTypeForm getForm();


        public void setProductType(string product)
        {
            mProductType = product;
            // The product type is pushed to the form right away; the form always exists because
            // the constructor created it.
            mProductTypeForm.setDifferentProductDisplay(mProductType);
        }

        public virtual void serialPortStateChange(bool isConnect, string serialportName, string serialportBaudRate)
        {
            // Only a connect with a host present refreshes the port list; a disconnect keeps the
            // previous names.
            if(isConnect && mHostForm != null)
            {
                mAvailabledPortNames = mHostForm.getAvailableSerialPortNames();
                // The first reported name becomes the plugin's default port.
                mAvailabledPortName = mAvailabledPortNames[0];
            }
        }

        public virtual void hostFormClosing()
        {
            
        }

        public void changeLanguage(CultureInfo clutureInfo)
        {
            
        }

        public virtual void tabUnSelected(int to)
        {

        }

        public virtual void tabSelected( int from)
        {

        }

        public virtual bool containSerialPortFunction()
        {
            return false;
        }

        public virtual bool containPluginFunction()
        {
            return false;
        }

        public virtual bool TabSelectingCancel()
        {
            return false;
        }

        public virtual void parseHexData(string portName, byte[] data, int length)
        {
           
        }

        public virtual void initDataAboutHost()
        {
            
        }

        public void sendBroadcast(Intent intent)
        {
            Console.WriteLine("sendBroadcast()....");
            // Relies on FormLoader having been set; the host performs the actual dispatch.
            mHostForm.sendBroadcast(intent);
        }

        public void registerReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            Console.WriteLine("sendBroadcast()....mHostForm == null:"+(mHostForm == null));
            mHostForm.registerReceiver(receiver, filter);
        }

        public void unRegisterReceiver(BroadcastReceiver receiver)
        {
            Console.WriteLine("unRegisterReceiver()....mHostForm == null:" + (mHostForm == null));
            mHostForm.unRegisterReceiver(receiver);
        }

        public virtual void ChangeLanguage(string lang)
        {
            
        }

        public virtual void HardwareChanged(string hardware)
        {
            
        }

        public virtual void OnAllPluginInitComplete()
        {

        }

        public virtual void NotifyDeviceEvent(bool flag)
        {

        }

        /// <summary>
        /// Subclasses that do not override this return null, so callers receive no suffix bytes.
        /// </summary>
        public virtual byte[] GetCompleteJsonSuffix()
        {
            return null;
        }
    }
}
