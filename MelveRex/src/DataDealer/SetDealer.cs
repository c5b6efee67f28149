/*
 * Turns P_SET dictionaries into the charge and discharge MOS switch states shown on the monitoring
 * form. Only the chg_bq and dis_bq entries are read. The dictionary is returned unchanged, and the
 * other overrides do nothing.
 */
using System;
using System.Collections.Generic;
using Tools.Dealer.NormalDeal;
using Tools.tools;
using MelveRex.Views;

namespace MelveRex.DataDealer
{
    public class SetDealer : AChildrenDealer
    {
        private const string TAG = "MelveRex-SetDealer";

        private const string PROTOCOL_VALUE = "P_SET";

        /*
         * 充电开关："chg_bq",设置为0打开，设置为1关闭
         * 放电开关："dis_bq",设置为0打开，设置为1关闭
         */
        private static readonly string CHG_BQ = "chg_bq";
        private static readonly string DIS_BQ = "dis_bq";
        /// <summary>
        /// The device reports "0" for a switch that is on and "1" for one that is off, so only
        /// ENABLED is compared against.
        /// </summary>
        private static readonly string ENABLED = "0";
        private static readonly string DISABLED = "1";

        private ObdatiaRealTimeMonitoringForm mForm;
        public SetDealer(ObdatiaRealTimeMonitoringForm form)
        {
            mForm = form;
        }

        public override void FinishData(string portName)
        {

        }

        public override string HandleData(string portName, string data)
        {
            return null;
        }

        public override Dictionary<string, string> HandleData(string portName, Dictionary<string, string> data)
        {
            if (data != null && data.ContainsValue(PROTOCOL_VALUE))
            {
                CommonTools.Log.Debug(TAG, "deal data *********");

                //解析SET数据
                analyzeSetInfoData(portName, data);
            }
            return data;
        }

        public override bool HandleInputData(string portName, string key, object data)
        {
            return false;
        }

        public override void InitData(string portName)
        {
            
        }

        public override void ParseIniFile(IniFile iniFile)
        {
            
        }

        private void analyzeSetInfoData(string portName, Dictionary<string, string> data)
        {
            // A missing or unexpected value, including null from an absent key, compares unequal
            // to "0", so the form is told the charge switch is off.
            string value = "";
            //--------充电MOS----------
            data.TryGetValue(CHG_BQ, out value);
            //更新ui
            mForm.UpdateChargeMosState(ENABLED.Equals(value));

            //--------放电MOS----------
            string valueUn = "";
            // The discharge switch is read with the same rule: only the exact string "0" shows it
            // as on.
            data.TryGetValue(DIS_BQ, out valueUn);
            //更新ui
            mForm.UpdateDischargeMosState(ENABLED.Equals(valueUn));
        }
    }
}
