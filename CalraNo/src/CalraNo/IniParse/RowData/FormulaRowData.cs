/*
 * Column type that computes one value from several inputs. SetCoefficient stores the formula name,
 * SetData the '-'-separated operand list and SetDecimalPlaces the rounding. HandleData gathers
 * operand values from the row, and CalcFormula converts them to doubles and dispatches on the
 * formula name to one of six calculations. An unknown formula name is logged and yields "0".
 */
using System;
using System.Collections.Generic;

namespace CalraNo.IniParse.RowData
{
    class FormulaRowData : IRowData
    {
        private const string TAG = "CalraNo-FormulaRowData";

        private const string MAX_DIFF = "max_diff";
        private const string MAX_INDEX = "max_index";
        private const string MIN_INDEX = "min_index";
        private const string MAX = "max";
        private const string MIN = "min";
        private const string MULTIPLY = "multiply";

        private const char TARGET_KEY_SPLITER = '-';

        private string _aliasCN;

        private string _aliasEN;

        private string _name;

        /// <summary>
        /// Formula name set through SetCoefficient, compared case-sensitively with the six
        /// constants above.
        /// </summary>
        private string _formula;

        /// <summary>
        /// Operands in configured order, each either a row key or a numeric literal. SetData
        /// appends, so calling it twice extends the list.
        /// </summary>
        private List<string> _targetKeyList = new List<string>();

        /// <summary>
        /// Used only by Multiply; 0 means default number formatting.
        /// </summary>
        private int _decimalPlaces;

        public string GetChineseAlias()
        {
            return this._aliasCN;
        }

        public string GetName()
        {
            return _name;
        }

        /// <summary>
        /// 计算公式
        /// </summary>
        /// <param name="originalData">源数据</param>
        /// <returns>计算的结果</returns>
        private string CalcFormula(List<string> originalData)
        {
            // A null list returns "0" without consulting the formula.
            if (originalData == null) return "0";
            double[] doubleDatas = new double[originalData.Count];
            for (var i = 0; i < originalData.Count; i++)
            {
                try
                {
                    doubleDatas[i] = double.Parse(originalData[i]);
                }
                catch (Exception)
                {
                    // A value that does not parse counts as 0 and still takes part in the
                    // calculation.
                    doubleDatas[i] = 0;
                }
            }
            switch (this._formula)
            {
                case MAX_DIFF:
                    return CalcMaxDiff(doubleDatas);
                case MAX_INDEX:
                    return CalcMaxIndex(doubleDatas);
                case MIN_INDEX:
                    return CalcMinIndex(doubleDatas);
                case MAX:
                    return CalcMax(doubleDatas);
                case MIN:
                    return CalcMin(doubleDatas);
                case MULTIPLY:
                    return Multiply(doubleDatas);
                default:
                    CommonTools.Log.Error(TAG, "FormulaRowData 算术类型错误, _formula: " + _formula);
                    break;
            }
            return "0";
        }

        public string HandleData(IDictionary<string, string> dictionary)
        {
            List<string> calcSourceData = new List<string>();
            foreach (string key in this._targetKeyList.ToArray())
            {
                // A row key takes precedence over reading the same text as a number, and an
                // operand that is neither is dropped, shrinking the list.
                if (dictionary.ContainsKey(key))
                {
                    calcSourceData.Add(dictionary[key]);
                }
                else if (Utils.NumberUtil.IsDouble(key))
                {
                    // 满足数字
                    calcSourceData.Add(key);
                }
            }
            return CalcFormula(calcSourceData).ToString();
        }

        public void SetChineseAlias(string data)
        {
            this._aliasCN = data;
        }

        public void SetCoefficient(string data)
        {
            this._formula = data;
        }

        /// <summary>
        /// 设置行下标名
        /// </summary>
        public void SetName(string name)
        {
            this._name = name;
        }

        public void SetData(params string[] data)
        {
            if (data == null || data.Length == 0) return;
            // Only the first string is used; for example, "C1 - C2 - C3" gives the keys C1, C2 and
            // C3 after trimming.
            string[] array = data[0].Split(TARGET_KEY_SPLITER);
            foreach (string target in array)
            {
                _targetKeyList.Add(target.Trim());
            }
        }

        private string Multiply(double[] doubleDatas)
        {
            // Starts at 1, so an empty operand list gives 1. Example with 2 decimal places:
            // operands 2.5 and 4 give "10.00".
            double temp = 1.0;
            foreach (double data in doubleDatas)
            {
                temp *= data;
            }
            return _decimalPlaces == 0 ? temp.ToString() : temp.ToString("f" + _decimalPlaces.ToString());
        }

        private string CalcMaxDiff(double[] doubleDatas)
        {
            // Example: 3300, 3350 and 3280 give 3350 minus 3280, which is "70".
            double max = double.MinValue;
            double min = double.MaxValue;
            for (var i = 0; i < doubleDatas.Length; i++)
            {
                if (doubleDatas[i] > max)
                {
                    max = doubleDatas[i];
                }
                if (doubleDatas[i] < min)
                {
                    min = doubleDatas[i];
                }
            }
            return (max - min).ToString();
        }

        /// <summary>
        /// Returns a 1-based position, and ties keep the earliest because only a strictly greater
        /// value moves it. Needs at least one value, since index 0 is read first. Example: 3300,
        /// 3350 and 3280 give "2".
        /// </summary>
        private string CalcMaxIndex(double[] doubleDatas)
        {
            int index = 0;
            double max = doubleDatas[0];
            for (var i = 1; i < doubleDatas.Length; i++)
            {
                if (doubleDatas[i] > max)
                {
                    max = doubleDatas[i];
                    index = i;
                }
            }
            return (index + 1).ToString();
        }

        /// <summary>
        /// Works like CalcMaxIndex for the smallest value, so the same example gives "3".
        /// </summary>
        private string CalcMinIndex(double[] doubleDatas)
        {
            int index = 0;
            double min = doubleDatas[0];
            for (var i = 1; i < doubleDatas.Length; i++)
            {
                if (doubleDatas[i] < min)
                {
                    min = doubleDatas[i];
                    index = i;
                }
            }
            return (index + 1).ToString();
        }

        /// <summary>
        /// Max and min return the value itself with default formatting; decimal places are not
        /// applied.
        /// </summary>
        private string CalcMax(double[] doubleDatas)
        {
            double max = doubleDatas[0];
            for (var i = 1; i < doubleDatas.Length; i++)
            {
                if (doubleDatas[i] > max)
                {
                    max = doubleDatas[i];
                }
            }
            return max.ToString();
        }

        private string CalcMin(double[] doubleDatas)
        {
            double min = doubleDatas[0];
            for (var i = 1; i < doubleDatas.Length; i++)
            {
                if (doubleDatas[i] < min)
                {
                    min = doubleDatas[i];
                }
            }
            return min.ToString();
        }

        private List<string> ParseDataByCalcSign(string data, char symbol)
        {
            return new List<string>(data.Split(symbol));
        }

        public void SetEnglishAlias(string data)
        {
            this._aliasEN = data;
        }

        public string GetEnglishAlias()
        {
            return this._aliasEN;
        }

        /// <summary>
        /// A non-numeric setting leaves 0, which means unformatted output.
        /// </summary>
        public void SetDecimalPlaces(string decialPlaces)
        {
            Int32.TryParse(decialPlaces, out _decimalPlaces);
        }
    }
}
