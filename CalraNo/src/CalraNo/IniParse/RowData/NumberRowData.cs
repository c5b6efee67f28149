/*
 * Column type that reads one row value under its own name, multiplies it by a coefficient and
 * formats the result. SetData supplies the decimal places; SetDecimalPlaces does nothing.
 */
using System;
using System.Collections.Generic;

namespace CalraNo.IniParse.RowData
{
    class NumberRowData : IRowData
    {
        private static readonly string TAG = "CalraNo-NumberRowData";

        private string _name;

        private string _aliasCN;
        
        private string _aliasEN;

        private double _coefficient;

        private int _decimalPlaces;

        public NumberRowData()
        {
            this._coefficient = 1.0;
        }

        public string GetChineseAlias()
        {
            return this._aliasCN;
        }

        public string GetName()
        {
            return this._name;
        }

        /// <summary>
        /// A missing key or an unparsable value is caught and gives an empty string. Example: value
        /// 3312 with coefficient 0.001 and 3 decimal places gives "3.312".
        /// </summary>
        public string HandleData(IDictionary<string, string> dictionary)
        {
            try
            {
                double temp = double.Parse(dictionary[this._name]);
                return _decimalPlaces == 0 ? (temp * this._coefficient).ToString() : (temp * this._coefficient).ToString("f" + _decimalPlaces.ToString());
            }
            catch (Exception)
            {
                return "";
            }
        }

        public void SetChineseAlias(string data)
        {
            this._aliasCN = data;
        }

        public void SetCoefficient(string data)
        {
            try
            {
                this._coefficient = Convert.ToDouble(data);
            }
            catch (Exception err)
            {
                CommonTools.Log.Debug(TAG, "err: " + err.ToString());
                this._coefficient = 1.0;
            }
        }

        public void SetName(string name)
        {
            this._name = name;
        }

        public void SetData(params string[] data)
        {
            // Reads only data[0]; non-numeric text sets 0, which means default formatting.
            Int32.TryParse(data[0], out _decimalPlaces);
        }

        public void SetEnglishAlias(string data)
        {
            this._aliasEN = data;
        }

        public string GetEnglishAlias()
        {
            return this._aliasEN;
        }

        public void SetDecimalPlaces(string decialPlaces)
        {
        }
    }
}
