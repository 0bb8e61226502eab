/*
 * Cancels an outpatient fee upload, first at the center and then in the insurance platform's fee
 * records, and stops at the first step that fails.
 */
namespace DordaVik.Business
{
    /// <summary>
    /// 取消费用上传
    /// </summary>
    internal class OPFeeUploadCancelProcess : AbstractProcess
    {
        public override CallResult Process(Newtonsoft.Json.Linq.JObject input)
        {
            //取消中心后台
            if (cBus.cancleFeeUpload(TradeEnum.OutpatientFeeCancel, out outParam) != 0)
            {
                // The center's reply in outParam is wrapped into exception JSON, and the platform
                // delete does not run.
                return Error(-1, "取消中心费用");
            }
            //取消平台数据库
            if (mIS.deleteFee(out outParam) != 0)
            {
                // Here outParam holds the delete call's output, which is wrapped in the same way.
                return Error(-1, "删除医保平台费用");
            }
            return Success();
        }

    }
}
