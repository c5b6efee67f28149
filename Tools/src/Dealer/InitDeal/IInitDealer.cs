/*
 * Contract for deciding, per port, whether received text or key/value data requires
 * initialisation, with settings read from an IniFile.
 */
using System.Collections.Generic;
using Tools.tools;

namespace Tools.Dealer.InitDeal
{
    public interface IInitDealer
    {
        void ParseIniFile(IniFile iniFile);
        bool IsNeedInit(string portName, string data);
        bool IsNeedInit(string portName, Dictionary<string, string> data);
    }
}
