/*
 * Shape of the settings XML: a System_Setting root holding one Serial and one Can element, each
 * storing port, baudrate and an interval index as attributes.
 */
namespace MelveRex.Bean
{
    [System.Xml.Serialization.XmlRoot("System_Setting")]
    public class SystemSetting
    {
        [System.Xml.Serialization.XmlElement("Serial")]
        public Serial Serial = new Serial();

        [System.Xml.Serialization.XmlElement("Can")]
        public Can Can = new Can();
    }

    public class Serial
    {
        /// <summary>
        /// These strings are the attribute names in the file. Renaming one leaves the field at its
        /// default when reading files written with the old name.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("串口")]
        public string SerialPortName;

        [System.Xml.Serialization.XmlAttribute("波特率")]
        public string Baudrate;

        [System.Xml.Serialization.XmlAttribute("时间间隔")]
        public int IntervalIndex;
    }

    public class Can
    {
        [System.Xml.Serialization.XmlAttribute("Can")]
        public string CanportName;

        [System.Xml.Serialization.XmlAttribute("波特率")]
        public string Baudrate;
        [System.Xml.Serialization.XmlAttribute("时间间隔")]
        public int IntervalIndex;
    }
}
