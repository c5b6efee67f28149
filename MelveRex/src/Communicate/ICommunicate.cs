/*
 * Contract through which a link type supplies its port, baudrate and interval choice lists.
 */
namespace MelveRex.Communicate
{
    public interface ICommunicate
    {
        //获取端口
        object[] GetPortName();
        //获取波特率
        object[] GetBaudrate();
        //数据采集时间间隔
        object[] GetIntervalTime();

        //获取波特率的默认值
        object GetBaudrateDefault();
    }
}
