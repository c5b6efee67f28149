/*
 * Unit tests for the shared tool libraries, run without the host: the DealerManager chain of
 * dealers, IniFile reading and writing through the profile functions, and the CSV language-file
 * readers.
 */
using System.Collections.Generic;
using System.IO;
using CommonTools.Utils;
using Tools.Dealer;
using Tools.Dealer.NormalDeal;
using Tools.tools;
using Xunit;

namespace BMS.Tests
{
    public class LibraryTests
    {
        /// <summary>
        /// Logs every string it is handed and passes it on in upper case, or returns null when Drop
        /// is set.
        /// </summary>
        private class UpperDealer : AChildrenDealer
        {
            public List<string> Seen = new List<string>();
            public bool Drop;
            public override void InitData(string portName) { }
            public override void FinishData(string portName) { }
            public override string HandleData(string portName, string data) { Seen.Add(data); return Drop ? null : data.ToUpper(); }
            public override Dictionary<string, string> HandleData(string portName, Dictionary<string, string> data) => data;
            public override void ParseIniFile(IniFile iniFile) { }
            public override bool HandleInputData(string portName, string key, object data) => false;
        }

        [Fact]
        public void DealerManagerHandsDataOnUntilADealerDropsIt()
        {
            var manager = new DealerManager();
            var first = new UpperDealer();
            var child = new UpperDealer();
            var next = new UpperDealer();
            first.AddChildDealer(child);
            manager.AddNormalDealer(first);
            // first has child as a sub-dealer; next is a second top-level dealer.
            manager.AddNormalDealer(next);

            manager.DealData("p", "abc");
            // The child receives first's output, ABC.
            Assert.Equal(new[] { "ABC" }, child.Seen);
            // The next top-level dealer receives the original abc, not first's output.
            Assert.Equal(new[] { "abc" }, next.Seen);

            first.Drop = true;
            manager.DealData("p", "xyz");
            // A null result from first stops both its child and the following dealer.
            Assert.Single(child.Seen);
            Assert.Single(next.Seen);
        }

        [Fact]
        public void IniFileWritesReadsAndDeletesThroughTheProfileFunctions()
        {
            string path = Path.Combine(Path.GetTempPath(), "bms-ini-" + Path.GetRandomFileName() + ".ini");
            var ini = new IniFile(path);
            ini.IniWriteValue("设备", "address", "3");
            ini.IniWriteValue("设备", "name", "pack");
            Assert.True(ini.ExistINIFile());
            Assert.Equal("3", ini.IniReadValue("设备", "address"));
            // A missing key reads back as an empty string.
            Assert.Equal("", ini.IniReadValue("设备", "missing"));
            // Writing null removes the key, so it then reads back as an empty string.
            ini.IniWriteValue("设备", "address", null);
            Assert.Equal("", ini.IniReadValue("设备", "address"));
            // The other IniFile class reads the same file.
            Assert.Equal("pack", new CommonTools.COMMON.IniFile(path).IniReadValue("设备", "name"));
            File.Delete(path);
        }

        [Fact]
        public void CsvUtilReadsTheLanguageColumnAndSkipsOtherRows()
        {
            string path = Path.Combine(Path.GetTempPath(), "bms-lang-" + Path.GetRandomFileName() + ".csv");
            // Rows: a header, a # comment, a full row, a row with no en column and a group=item
            // key.
            File.WriteAllText(path, "key,cn,en\n# comment\nok,确定,OK\nonly_cn,仅中文\ngroup=item,组,Group\n");
            var en = CsvUtil.ReadLanguageFile(path, "en");
            Assert.Equal("OK", en["ok"]);
            Assert.False(en.ContainsKey("only_cn"));
            Assert.False(en.ContainsKey("group=item"));
            Assert.Equal("仅中文", CsvUtil.ReadLanguageFile(path, "cn")["only_cn"]);
            // The complex reader splits group=item into a group dictionary keyed by item.
            Assert.Equal("Group", CsvUtil.ReadComplexLanguageFile(path, "en")["group"]["item"]);
            File.Delete(path);
        }
    }
}
