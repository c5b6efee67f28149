/*
 * Leaves the init processor's checks for string and dictionary data, and its ini parsing, to
 * subclasses.
 */
using System.Collections.Generic;
using Tools.tools;


namespace Tools.Dealer.InitDeal
{
    /**
     * 第一个处理器
     */
    public abstract class AInitDealer : IInitDealer
    {
        public abstract bool IsNeedInit(string portName, string data);
        public abstract bool IsNeedInit(string portName, Dictionary<string, string> data);
        public abstract void ParseIniFile(Tools.tools.IniFile iniFile);
    }
}
