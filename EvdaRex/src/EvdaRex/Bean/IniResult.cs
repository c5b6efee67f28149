/*
 * Reads settings from one INI file section into a string dictionary keyed by setting name; the
 * file and section are fixed at construction. Each addDictionary call reads one key, optionally
 * scaling its number by a rate, and a null file adds nothing.
 */
using CommonTools.COMMON;
using System.Collections.Generic;

namespace EvdaRex.Bean
{
    public class IniResult
    {
        private IniFile mIniFile;
        private string mFileSection;
        private Dictionary<string, string> mDictionary = new Dictionary<string, string>();

        public IniResult(IniFile iniFile, string fileSection)
        {
            mIniFile = iniFile;
            mFileSection = fileSection;
        }

        public Dictionary<string, string> getDictionary()
        {
            return mDictionary;
        }

        public void addDictionary(string key)
        {
            if (mIniFile != null)
            {
                string value = mIniFile.IniReadValue(mFileSection, key);
                // Add throws on a duplicate key, so each key can be added only once.
                mDictionary.Add(key, value);
            }
        }

        public void addDictionary(string key, double rate)
        {
            if (mIniFile != null)
            {
                if (rate == 1)
                {
                    addDictionary(key);
                }
                else
                {
                    string sValue = mIniFile.IniReadValue(mFileSection, key);
                    double dValue = 0;
                    // Unparseable text leaves 0, which stores "0"; "2.5" at rate 10 stores "25".
                    double.TryParse(sValue, out dValue);
                    dValue *= rate;
                    mDictionary.Add(key, "" + dValue);
                }
            }
        }
    }
}
