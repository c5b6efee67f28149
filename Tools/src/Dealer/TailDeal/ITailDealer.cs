/*
 * Contract for deciding, per port, whether received text or key/value data ends a sequence, with
 * settings read from an IniFile.
 */
using System.Collections.Generic;
using Tools.tools;

namespace Tools.Dealer.TailDeal
{
    public  interface ITailDealer
    {
        void ParseIniFile(IniFile iniFile);
        bool IsNeedFinish(string portName, string data);
        bool IsNeedFinish(string portName, Dictionary<string, string> data);
    }
}
