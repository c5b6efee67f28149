/*
 * Holds cell-level view data: total voltage and current as strings, and voltage and temperature
 * entries in BindingList collections, exposed through read-only properties that return the backing
 * fields.
 */
namespace MelveRex.ViewModel
{
    public class CellInfoViewModel
    {
        public class VoltageInfo
        {

        }
        public class TemperatureInfo
        {

        }

        public CellInfoViewModel() { }



        string _totalVol;
        string _totalCurrent;

        System.ComponentModel.BindingList<VoltageInfo> _voltageInfos;
        public System.ComponentModel.BindingList<VoltageInfo> VoltageInfos
        {
            get { return _voltageInfos; }
        }

        System.ComponentModel.BindingList<TemperatureInfo> _temperatureInfos;
        public System.ComponentModel.BindingList<TemperatureInfo> TemperatureInfos
        {
            get { return _temperatureInfos; }
        }
    }
}
