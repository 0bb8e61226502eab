/*
 * Sends the caller's input, minus its data, settlement and patInfo members, to the center's
 * outpatient admission upload, and turns the center's reply into success or a fixed error message.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Helper;

namespace DordaVik.Business
{
    internal class OPAdmUploadProcess : AbstractProcess
    {
        public override CallResult Process(JObject joInput)
        {
            // Works on a deep copy, so removing members leaves the caller's JObject intact.
            JObject jo = (JObject)joInput.DeepClone();
            jo.Remove("data");
            jo.Remove("settlement");
            jo.Remove("patInfo");
            JObject joOutput = invoker.invokeCenterService(TradeEnum.OutpatientAdmUpload, jo);
            // The parsed center reply lands in outParam, so it is returned by either Error or
            // Success.
            if (JsonHelper.parseCenterRtnValue(joOutput, out outParam) != 0)
            {
                return Error("门诊就诊信息上传失败");
            }
            return Success();
        }



    }
}
