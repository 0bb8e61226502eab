/*
 * Withdraws an outpatient registration at the centre first and then on the platform; a centre
 * failure stops the step before the platform is touched.
 */
using Newtonsoft.Json.Linq;
using System.Windows.Forms;
using DordaVik.Helper;

namespace DordaVik.Business
{
    internal class OPRegCancelProcess : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            if (cBus.cancleRegister(TradeEnum.OutpatientRegistionCancel, out outParam) != 0)
            {
                return Error(-1, "中心取消登记失败，");
            }
            // 3 is the type OPRegProcess stores with the registration.
            if (mIS.cancleRegister(3, out outParam) != 0)//是否成功
            {
                return Error(-1, "中心取消登记成功，但云医保平台取消失败");
            }
            return Success();
        }
    }
}
