/*
 * Holds design and remaining capacity as private strings.
 */
namespace MelveRex.ViewModel
{
    /// <summary>
    /// 系统配置--电池参数
    /// </summary>
    public class SystemConfigViewModel
    {
        public SystemConfigViewModel() { }

        string _designCap;
        string _remainingCap;

    }
}
