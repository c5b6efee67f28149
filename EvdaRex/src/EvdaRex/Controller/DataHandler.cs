/*
 * Registers six dealers on one DealerManager, each bound to the same settings form, and passes
 * every received port frame, a key/value dictionary, to that manager.
 */
using EvdaRex.DataDealer;
using System.Collections.Generic;
using Tools.Dealer;

namespace EvdaRex.Controller
{
    /// <summary>
    /// 处理串口接收到的数据，并分发给对应的窗体
    /// </summary>
    public class DataHandler
    {
        private DealerManager Manager = new DealerManager();

        public DataHandler(BrivadorParamSettingForm form)
        {
            
            // Each dealer receives the same form instance, so every parsed value ends up on that
            // one form.
            Manager.AddNormalDealer(new PTDealer(form));
            Manager.AddNormalDealer(new PTWarnDealer(form));
            Manager.AddNormalDealer(new PVolDealer(form));
            Manager.AddNormalDealer(new PVolWarnDealer(form));
            Manager.AddNormalDealer(new SysCfgDealer(form));
            Manager.AddNormalDealer(new OtherCfgDealer(form));
        }


        public void HandleData(string portName, Dictionary<string, string> data)
        {
            // The dictionary is handed on as is; this class adds no checks of its own.
            Manager.DealData(portName, data);
        }

    }
}
