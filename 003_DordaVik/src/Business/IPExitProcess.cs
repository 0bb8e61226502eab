/*
 * Sends the "DischargeRegister" part of the input to the center as an inpatient discharge
 * registration. When the center accepts it, the whole input is handed back unchanged as the
 * output.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Common;
using DordaVik.Helper;
using DordaVik.Variables;

namespace DordaVik.Business
{
    class IPExitProcess : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            string outStr = "";

            JObject queryInput = JObject.Parse(JsonHelper.getDestValue(input, "DischargeRegister"));
            JObject centerRtn = invoker.invokeCenterService(TradeEnum.InpatientExit, queryInput);
            if (JsonHelper.parseCenterRtnValue(centerRtn, out outStr) != 0)
            {
                return Exception(-1, "出院登记失败", outStr);
            }

            outParam = input.ToString();
            return Success();
        }
    }
}
