/*
 * Asks the center to cancel the inpatient discharge registration and, if it refuses, reports the
 * center's message with code -1.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using System;
using DordaVik.Common;
using DordaVik.Variables;

namespace DordaVik.Business
{
    class InpatientExitCancelProcess : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            string strLog = "";
            if (cBus.cancleRegister(TradeEnum.InpatientExitCancel, out strLog) != 0)
            {
                return Exception(-1, "取消出院登记", strLog);
            }
            return IrisReturn("取消出院登记成功");

        }
    }
}
