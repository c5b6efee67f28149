/*
 * Holds device information as private strings: software, hardware and firmware versions,
 * manufacturer, factory date, SOC, SOH and _circleTime.
 */
namespace MelveRex.ViewModel
{
    /// <summary>
    /// 系统信息相关数据--设备信息
    /// </summary>
    public class SystemInfoViewModel
    {
        /// <summary>
        /// Every field starts as an empty string rather than null.
        /// </summary>
        public SystemInfoViewModel()
        {
            _softVersion = "";
            _hardVersion = "";
            _firmwareVersion = "";
            _manufacturer = "";
            _factoryDate = "";
            _soc = "";
            _soh = "";
            _circleTime = "";
        }

        string _softVersion;
        string _hardVersion;
        string _firmwareVersion;
        string _manufacturer;
        string _factoryDate;

        string _soc;
        string _soh;
        string _circleTime;
    }
}
