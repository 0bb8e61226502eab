/*
 * Withdraws an inpatient registration at the center, then on the platform, then in HIS, and each
 * failure message names the steps already done. The platform fee deletion at the end is not
 * checked.
 */
using DordaVik.Common;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using System;

namespace DordaVik.Business
{
    /// <summary>
    /// 重写住院预登记取消
    /// </summary>
    class InpatientRegCancelProcess : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {

            string strLog = "";

            // A center failure stops everything here, so the platform and HIS are left untouched.
            if (cBus.cancleRegister(TradeEnum.InpaitentRegCancel, out outParam) != 0)
            {
                return Exception("中心取消登记失败，", outParam);
            }

            if (mIS.cancleRegister(1, out outParam) != 0)
            {
                return Exception(-1, "中心取消登记成功，但云医保平台取消失败，", outParam);
            }

            if (hIS.cancleRegister(out outParam) != 0)
            {
                return Exception(-1, "中心和云医保平台取消登记成功，但HIS取消失败，", outParam);
            }

            mIS.deleteFee(out strLog);
            return IrisReturn("取消医保登记成功");
        }

    }

}
