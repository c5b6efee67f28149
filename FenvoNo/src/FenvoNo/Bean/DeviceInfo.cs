/*
 * Holds one shared record of the connected device's identity, versions, read time and history
 * download counters. The constructor is private, so the single instance is created by the static
 * field and reached through GetInstance. Setting RunHistoryNum or WarnHistoryNum also sets the
 * matching download index to the same count, so downloading counts down from the total; the index
 * setters can afterwards be changed on their own. Clear empties only the string fields and leaves
 * all four counters as they are.
 */
namespace FenvoNo.Bean
{
    public class DeviceInfo
    {
        /// <summary>
        /// Created once by the static initializer; every caller works on this same object, so
        /// values written during one read are seen by all later readers.
        /// </summary>
        private static DeviceInfo Instance = new DeviceInfo();

        private string _identifier;
        private string _hwVersion;
        private string _swVersion;
        private string _sn1;
        private string _sn2;
        private string _readTime;

        private int _runHistoryNum;
        /// <summary>
        /// Position still to be downloaded for runtime records; the controller lowers it batch by
        /// batch and treats zero or below as finished.
        /// </summary>
        private int _curDownloadRunHistoryIndex;

        private int _warnHistoryNum;
        /// <summary>
        /// Same role as the runtime index, but for warning records.
        /// </summary>
        private int _curDownloadWarnHistoryIndex;

        public static DeviceInfo GetInstance()
        {
            return Instance;
        }

        private DeviceInfo()
        { }

        /// <summary>
        /// Only the six text fields are reset to empty strings; the counters are reset by assigning
        /// the history counts, as the controller does on disconnect.
        /// </summary>
        public void Clear()
        {
            _identifier = "";
            _hwVersion = "";
            _swVersion = "";
            _sn1 = "";
            _sn2 = "";
            _readTime = "";
        }

        public string Identifier
        {
            get
            {
                return _identifier;
            }
            set
            {
                _identifier = value;
            }
        }

        public string HwVersion
        {
            get
            {
                return _hwVersion;
            }
            set
            {
                _hwVersion = value;
            }
        }

        public string SwVersion
        {
            get
            {
                return _swVersion;
            }
            set
            {
                _swVersion = value;
            }
        }

        public string Sn1
        {
            get
            {
                return _sn1;
            }
            set
            {
                _sn1 = value;
            }
        }

        public string Sn2
        {
            get
            {
                return _sn2;
            }
            set
            {
                _sn2 = value;
            }
        }

        public string ReadTime
        {
            get
            {
                return _readTime;
            }
            set
            {
                _readTime = value;
            }
        }

        public int RunHistoryNum
        {
            get
            {
                return _runHistoryNum;
            }
            set
            {
                // Example: setting 12 makes both the total and the download index 12, and the
                // index then falls toward 0 as batches are taken.
                _runHistoryNum = value;
                //并没有设置成次数限制，此处将运行历史记录个数给当前设备下载索引
                _curDownloadRunHistoryIndex = value;
            }
        }

        public int WarnHistoryNum
        {
            get
            {
                return _warnHistoryNum;
            }
            set
            {
                _warnHistoryNum = value;
                //并没有设置成次数限制，此处将告警历史记录个数给当前设备下载索引
                _curDownloadWarnHistoryIndex = value;
            }
        }

        public int CurDownloadRunHistoryIndex
        {
            get
            {
                return _curDownloadRunHistoryIndex;
            }
            set
            {
                _curDownloadRunHistoryIndex = value;
            }
        }

        public int CurDownloadWarnHistoryIndex
        {
            get
            {
                return _curDownloadWarnHistoryIndex;
            }
            set
            {
                _curDownloadWarnHistoryIndex = value;
            }
        }

    }
}
