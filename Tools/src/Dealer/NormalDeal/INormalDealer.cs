/*
 * Contract for a port-aware data handler configured from an IniFile. It can be set up and torn
 * down globally or per port, with per-port begin and finish steps around string or key/value data,
 * and can hold child handlers of the same type.
 */
using System.Collections.Generic;
using Tools.tools;

namespace Tools.Dealer.NormalDeal
{
    public interface INormalDealer
    {
        void InitDealer();
        void InitDealer(string portName);
        void UnInitDealer();
        void UnInitDealer(string portName);
        void ParseIniFile(IniFile iniFile);
        void InitData(string portName);
        void FinishData(string portName);
        bool DealData(string portName, Dictionary<string, string> data);
        bool DealData(string portName, string data);
        //添加子处理器
        void AddChildDealer(INormalDealer dealer);
        bool InputData(string portName, string key, object data);//输入数据最外层
    }
}
