/*
 * Fetches fee details through hBus, parses them as a JSON array and uploads them to the center;
 * either failure becomes an exception result with code -1.
 */
using Newtonsoft.Json.Linq;

namespace DordaVik.Business
{
    internal class OPFeeUploadProcess : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            string errMsg = "";
            //1、获取费用明细
            CallResult cr = hBus.getFeeDetail();
            // Only a negative code counts as failure; cr.Data then becomes the param of the
            // exception JSON.
            if (cr.Code < 0)
            {
                return Exception("费用上传", cr.Data);
            }

            // JArray.Parse throws if the data is not a JSON array, and nothing here catches it.
            JArray jaItemInput = JArray.Parse(cr.Data);

            //2、调用中心接口：费用上传
            if (hBus.uploadFeeToCenter(TradeEnum.OutpatientFeeUpload, 50, jaItemInput, out errMsg) != 0)
            {
                return Exception("费用上传", errMsg);
            }
            return Success();
        }

    }
}
