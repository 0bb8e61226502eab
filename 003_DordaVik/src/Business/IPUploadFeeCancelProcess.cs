using DordaVik.Helper;
using DordaVik.Common;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using System;
using System.Windows.Forms;

namespace DordaVik.Business
{
    class IPUploadFeeCancelProcess : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            string strLog = "";

            // Expects a center settlement reply with output.setlinfo.setl_id in the input.
            string settlID = JsonHelper.getDestValue(input, "output.setlinfo.setl_id");
            if (mIS.cancleSettlement(settlID, out outParam) != 0)
            {
                return Exception(-1, "中心结算取消成功，医保平台结算信息取消失败！", outParam);
            }

            // A failed discharge cancel is kept and reported at the end, after the HIS settlement
            // is cancelled too; only the discharge cancel then needs doing by hand.
            string exitCancelErr = null;
            if (cBus.cancleRegister(TradeEnum.InpatientExitCancel, out outParam) != 0)
            {
                exitCancelErr = outParam;
            }

            // Fee cancel and delete failures are deliberately not treated as errors.
            if (cBus.cancleFeeUpload(TradeEnum.InpatientFeeCancel, out strLog) != 0)
            {

            }

            if (mIS.deleteFee(out strLog) != 0)
            {

            }

            if (hIS.cancleSettlementInfo(input, out outParam) != 0)
            {
                return Exception(-1, "中心跟医保平台结算取消成功， 取消HIS结算信息失败！", outParam);
            }

            // Code 0 because the settlement is reversed everywhere.
            if (exitCancelErr != null)
            {
                return Exception(0, "中心，医保平台及HIS结算信息取消成功，取消出院登记失败！请手工取消出院登记！", exitCancelErr);
            }

            return IrisReturn("取消结算成功");
        }
    }
}
