/*
 * Column type whose value is the local time at the moment HandleData runs, formatted as yyyy/MM/dd
 * HH:mm:ss; the incoming row is ignored entirely. Only the name and the two aliases are stored,
 * while coefficient, data and decimal-place settings are accepted and discarded.
 */
using System;
using System.Collections.Generic;

namespace CalraNo.IniParse.RowData
{
    class DateRowData : IRowData
    {
        private string _name;

        private string _aliasCN;

        private string _aliasEN;

        public string GetChineseAlias()
        {
            return _aliasCN;
        }

        public string GetName()
        {
            return _name;
        }

        public string HandleData(IDictionary<string, string> dictionary)
        {
            return DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
        }

        public void SetChineseAlias(string data)
        {
            _aliasCN = data;
        }

        public void SetCoefficient(string data)
        {
        }

        public void SetName(string name)
        {
            _name = name;
        }

        public void SetData(string[] data)
        {
        }

        public void SetEnglishAlias(string data)
        {
            _aliasEN = data;
        }

        public string GetEnglishAlias()
        {
            return _aliasEN;
        }

        public void SetDecimalPlaces(string decialPlaces)
        {
        }
    }
}
