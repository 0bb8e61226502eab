/*
 * Cancels the uploaded inpatient fees at the center first and then deletes them from the platform.
 * If the center refuses, it stops before the platform delete.
 */
using DordaVik.Common;
using DordaVik.Helper;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;

namespace DordaVik.Business
{
    /// <summary>
    /// 住院费用明细上传取消
    /// </summary>
    class InpatientFeeUploadCancelProcess : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            string strLog = "";
            if (cBus.cancleFeeUpload(TradeEnum.InpatientFeeCancel, out strLog) != 0) {
                return Exception("取消中心费用", strLog);
            }

            if (mIS.deleteFee(out strLog) != 0) {
                return Exception("删除医保平台费用", strLog);
            }
            return IrisReturn("住院费用明细取消成功");
        }
    }
}
