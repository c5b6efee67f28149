/*
 * Read-only record of one numbered voltage reading, shaped like the temperature record: value and
 * unit as text and a background colour, set once in the constructor.
 */
using System;


using System.Drawing;

namespace MelveRex.Bean
{
    public class SingleVoltageInfo
    {
        private int _index;
        private string _value;
        /// <summary>
        /// Holds the unit. The Unit property returns it, and the constructor fills it from the
        /// _unit parameter.
        /// </summary>
        private string _uint;
        private Color _color;         //背景颜色

        public SingleVoltageInfo(int index, string _value, string _unit, Color _color)
        {
            _index = index;

            this._value = _value;

            this._uint = _unit;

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

        public string Unit
        {
            get
            {
                return _uint;
            }
        }

        public Color Color
        {
            get
            {
                return _color;
            }
        }
    }
}
