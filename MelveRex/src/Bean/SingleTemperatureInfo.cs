/*
 * Read-only record of one numbered temperature reading: its value and unit as text plus a
 * background colour, all fixed at construction.
 */
using System;


using System.Drawing;

namespace MelveRex.Bean
{
    public class SingleTemperatureInfo
    {
        private int _index;  //编号
        private string _value; //数值
        private string _unit; //单位
        private Color _color;         //背景颜色

        /// <summary>
        /// The unit and colour parameters share the field names, so the this. prefix is what stores
        /// them. Without it the fields stay null and unset.
        /// </summary>
        public SingleTemperatureInfo(int index,string value,string _unit,Color _color)
        {
            _index = index;
            _value = value;
            this._unit = _unit;
            this._color = _color;
        }

        public int Index
        {
            get
            {
                return _index;
            }
        }

        public string Value
        {
            get
            {
                return _value;
            }
        }

        //单位
        public string Unit
        {
            get
            {
                return _unit;
            }
        }

        //背景颜色
        public Color Color
        {
            get
            {
                return _color;
            }
        }
    }
}
