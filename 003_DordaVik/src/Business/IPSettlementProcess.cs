/*
 * Performs the final inpatient settlement. The settlement data from the input goes to the center,
 * and the center's reply is saved on the platform as a summary and as details. The reply is then
 * returned to HIS for code conversion and finally passed to the front end. A center failure also
 * withdraws the discharge registration, while later failures return -1 without undoing the center
 * settlement.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;
using DordaVik.Common;
using System;
using System.Windows.Forms;

namespace DordaVik.Business
{
    class IPSettlementProcess : AbstractProcess
    {
        public IPSettlementProcess() : base() { }
        public IPSettlementProcess(JObject orginal) : base() { OrginalInput = orginal; }

        public override CallResult Process(JObject input)
        {
            string strLog = "";

            //住院结算上传
            JObject data = JObject.Parse(JsonHelper.getDestValue(input, "Settlement"));

            // Three empty electronic bill fields are added to exp_content. JObject.Add throws if
            // any of them is already present, so the input must not carry them.
            JObject exp_content = (JObject)data["exp_content"] ?? new JObject();
            exp_content.Add("elec_bill_code", "");
            exp_content.Add("elec_billno_code", "");
            exp_content.Add("elec_bill_chkcode", "");
            data["exp_content"] = exp_content;
            data.Add("data", data);

            JObject center_st = invoker.invokeCenterService(TradeEnum.InpatientSettlement,data);
            if (JsonHelper.parseCenterRtnValue(center_st, out strLog) != 0)
            {
                new InpatientExitCancelProcess().Process(input);
                return Exception(-1, "结算失败", strLog);
            }

            //get the settlement information from center return
            JObject outputSettlement = JObject.Parse(JsonHelper.getDestValue(center_st, "output.setlinfo"));
            // admType is set to 2 as soon as the center settles, before any of the saving steps
            // can fail.
            Global.pat.admType = 2;

            //保存结算信息到医保平台
            if (mIS.saveSettlement(center_st, out strLog) != 0)
            {
                return Exception(-1, "结算成功，但云医保平台保存失败", strLog);
            }

            //保存结算明细到医保平台
            if (mIS.saveSettlementDetail(center_st, out strLog) != 0)
            {
                return Exception(-1, "云医保平台保存结算明细失败", strLog);
            }

            //返回信息给HIS
            //从结算信息中读取医保编码转换为HIS码传递给His系统
            if (hIS.returnInpatSettlementInfo(OrginalInput, outputSettlement, out outParam) != 0)
            {
                return Exception(-1, "返回结算信息给HIS", outParam);
            }
            JObject convertSettlement = JObject.Parse(outParam);
            // Both the raw center reply and the HIS-converted settlement go to the front end, and
            // its output becomes the returned data.
            if (hBus.returnToFrontEndAfterSettlement(center_st, convertSettlement, out outParam) != 0)
            {
                return Exception(-1, "结算成功，但返回结算结果失败", outParam);
            }

            return IrisReturn("结算成功", JObject.Parse(outParam));
        }
    }
}
