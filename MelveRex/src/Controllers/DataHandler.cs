/*
 * Builds one DealerManager, registers seven dealers with it in the constructor, and passes each
 * port's parsed key/value dictionary to that manager. Three of the dealers receive the monitoring
 * form so they can update its display; the other four are created without it.
 */
using MelveRex.DataDealer;
using MelveRex.Views;
using Tools.Dealer.NormalDeal;
using System.Collections.Generic;
using Tools.Dealer;

namespace MelveRex.Controllers
{
    public class DataHandler
    {
        DealerManager Manager = new DealerManager();

        public DataHandler(ObdatiaRealTimeMonitoringForm form)
        {
            Manager.AddNormalDealer(new CellInfoDealer(form));

            Manager.AddNormalDealer(new SystemConfigDealer(form));

            Manager.AddNormalDealer(new SystemInfoDealer(form));

            Manager.AddNormalDealer(new PTDealer());

            Manager.AddNormalDealer(new PVolDealer());

            Manager.AddNormalDealer(new PWTDealer());

            Manager.AddNormalDealer(new PWVolDealer());
        }

        public void HandleData(string portName, Dictionary<string, string> data)
        {
            Manager.DealData(portName, data);
        }
    }
}
