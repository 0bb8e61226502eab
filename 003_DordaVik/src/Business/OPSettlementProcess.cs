/*
 * Settles an outpatient visit at the insurance centre, then saves the result and its details on
 * the platform. It passes setlinfo to HIS and builds the front-end reply from what HIS returns.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;

namespace DordaVik.Business
{
    internal class OPSettlementProcess : AbstractProcess
    {
        public override CallResult Process(JObject joSettlement)                //门诊结算
        {
            JObject input = new JObject();
            // The centre call expects the settlement fields wrapped under a data key.
            input.Add("data", joSettlement);
            JObject output = invoker.invokeCenterService(TradeEnum.OutpatientSettlement, input);
            if (JsonHelper.parseCenterRtnValue(output, out outParam) != 0)
            {
                return Error(-1, "结算失败");
            }
            // admType 1 and an empty ExpContent are set in the shared patient state before the
            // platform saves run.
            Global.pat.admType = 1;
            Global.pat.ExpContent = "";

            if (mIS.saveSettlement(output, out outParam) != 0)
            {
                return Error(-1, "结算成功，但云医保平台保存失败");
            }
            if (mIS.saveSettlementDetail(output, out outParam) != 0)
            {
                return Error(-1, "云医保平台保存结算明细失败");
            }
            JObject setlinfo = JObject.Parse(JsonHelper.getDestValue(output, "output.setlinfo"));

            if (hIS.returnOutpatSettlementInfo(joSettlement, setlinfo, out outParam ) != 0)
            {
                return Error(-1, "返回结算信息给HIS");
            }
            // HIS's reply must be JSON, because it is parsed and passed on to build the front-end
            // result.
            JObject param = JObject.Parse(outParam);
            if (hBus.returnToFrontEndAfterSettlement(output, param, out outParam) != 0)
            {
                return Error(-1, "结算成功，但返回结算结果失败");
            }
            return IrisReturn("结算成功", JObject.Parse(outParam));
        }
    }
}
