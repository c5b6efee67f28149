/*
 * Leaves the tail processor's finish checks for string and dictionary data, and its ini parsing,
 * to subclasses.
 */
using System.Collections.Generic;
using Tools.tools;

namespace Tools.Dealer.TailDeal
{
    /**
     * 解析过程中的最后一个处理器
     */
    public abstract class ATailDealer : ITailDealer
    {
        public abstract bool IsNeedFinish(string portName, string data);
        public abstract bool IsNeedFinish(string portName, Dictionary<string, string> data);
        public abstract void ParseIniFile(IniFile iniFile);
    }
}
