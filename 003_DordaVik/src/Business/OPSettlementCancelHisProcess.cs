/*
 * Cancels the HIS settlement as the last refund step and returns a success message with no data.
 */
using Newtonsoft.Json.Linq;

namespace DordaVik.Business
{
    internal class OPSettlementCancelHisProcess : AbstractProcess
    {
        public OPSettlementCancelHisProcess(bool orginalFlag)
        {
            // DisCharge passes true, which is stored in the base class's UseOrginal.
            this.UseOrginal = orginalFlag;
        }
        public override CallResult Process(JObject joParam)
        {
            if (hIS.cancleSettlementInfo(joParam, out outParam) != 0)//执行退款操作
            {
                return Error(-1, "取消HIS结算信息");
            }
            return IrisReturn("取消成功!", null);
        }
    }
}
