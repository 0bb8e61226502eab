/*
 * Runs the query trade chosen at construction and returns success whatever happens. For the
 * history prescription trade, it sends the global patient's name and certificate number to the
 * center service. Any visit records that come back are shown in a modal dialog. Failures are only
 * logged, so the caller never sees them.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Common;
using System;

namespace DordaVik.Business
{
    class OtherQueryProcess : AbstractProcess
    {

        private TradeEnum trade;

        public OtherQueryProcess(TradeEnum trade)
        {
            this.trade = trade;
        }

        public override CallResult Process(JObject input)
        {
            OrginalInput = input;
            // Any other trade value does nothing here and still reaches Success.
            switch (trade)
            {
                case TradeEnum.HistoryPrescriptionQuery:
                    QueryPatientPrescription();
                    break;
            }
            return Success();
        }


        /// <summary>
        /// 查询转入处方
        /// </summary>
        private void QueryPatientPrescription()
        {
            dynamic joInput = new JObject();
            joInput.psn_name = DordaVik.Variables.Global.pat.name;
            joInput.certno = DordaVik.Variables.Global.pat.certNO;

            // 从中心获取历史处方数据
            try
            {
                JObject joRtn = invoker.invokeCenterService(trade, joInput);
                var errMsg = "";
                // A nonzero result from parsing the reply is logged with the request, and the
                // method returns without showing a dialog.
                if (DordaVik.Helper.JsonHelper.parseCenterRtnValue(joRtn, out errMsg) != 0)
                {
                    DordaVik.Variables.Global.writeLog("QueryPatientPrescription", joInput.ToString(), errMsg);
                    return;
                }
                // The mdtrtinfo value is read as text and parsed again as an array, so malformed
                // content throws into the catch below.
                JArray infoArray = JArray.Parse(joRtn["mdtrtinfo"].Text());
                // An empty or missing array shows no dialog.
                if (infoArray?.Count > 0)
                {
                    DordaVik.Forms.PrescriptionForm form = new DordaVik.Forms.PrescriptionForm();
                    form.initList(infoArray);
                    form.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed after logging, which is why Process still reports
                // success.
                DordaVik.Variables.Global.writeLog("QueryPatientPrescription", joInput.ToString(), ex.Message);
            }

        }



    }
}
