/*
 * Registers an inpatient with the center using the details the operator confirms on the
 * registration form, then records the registration on the platform and in HIS. Once the center has
 * accepted, the registration cancel runs in three cases: a failed platform save, a failed HIS
 * save, or an operator refusing to go on after a failed insurance insert. That cancel withdraws
 * the center registration.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Variables;
using DordaVik.Common;
using DordaVik.Helper;
using System.Windows.Forms;

namespace DordaVik.Business
{
    /// <summary>
    /// 重写住院预登记
    /// </summary>
    class InpatientRegistionProcess : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            JObject locPatInfo = new JObject();

            string patinfo = JsonHelper.getDestValue(input, "patientInfo");
            //展示患者登记信息
            if (hBus.showInPatRegisterForm(patinfo, out locPatInfo) != 0)
            {
                // On a form failure, the message carried in locPatInfo is reported.
                return Exception("展示登记界面", locPatInfo.ToString());
            }

            //发送中心
            JObject center_reg = invoker.invokeCenterService(TradeEnum.InpatientReg, locPatInfo);
            string outStr = "";
            if (JsonHelper.parseCenterRtnValue(center_reg, out outStr) == 0)
            {
                // The center reply is tagged with these status fields before it is passed to the
                // platform and HIS saves below.
                center_reg.Extend("validflag", 1)
                    .Extend("regstate", 1)
                    .Extend("type", 1)
                    .Extend("ExpContent", "");
                // The visit ID from the center is stored in Global.pat before any of the cancel
                // paths below can run.
                Global.pat.mdtrtID = JsonHelper.getDestValue(center_reg, "output.result.mdtrt_id");

                if (hBus.insertPatCurInsuInfo(patinfo, out outParam) != 0)
                {
                    // The operator may choose to carry on past a failed insert; "No" aborts and
                    // withdraws the center registration that has already succeeded.
                    if (DialogResult.Yes == System.Windows.Forms.MessageBox.Show(outParam, " 是否继续？ ", MessageBoxButtons.YesNo)) { }
                    else
                    {
                        new InpatientRegCancelProcess().Process(input);
                        return Exception("插入患者本次就诊用的参保信息，请联系管理员！", outParam);
                    }
                }

                //把保存中心入参的代码替换为基线码
                JObject ybCodeInpatientRegisterArgs = JObject.Parse(JsonHelper.setCenterInpar("2401", locPatInfo));

                //云平台保存登记请求信息
                // A failed save here or at HIS withdraws the registration so that no side keeps it.
                if (mIS.saveInpatRegisterInfo(ybCodeInpatientRegisterArgs, center_reg, out outParam) != 0)
                {
                    new InpatientRegCancelProcess().Process(input);
                    return Exception("云平台保存登记信息", outParam);
                }

                //HIS平台保存登记信息备份
                if (hIS.returnRegisterInfo(ybCodeInpatientRegisterArgs, center_reg, out outParam) != 0)
                {
                    new InpatientRegCancelProcess().Process(input);
                    return Exception("HIS平台保存登记信息", outParam);
                }

                return IrisReturn("登记成功");
            }
            else
            {
                // A center refusal is reported under the same heading as a form failure, together
                // with the center's message.
                return Exception("展示登记界面", outStr);
            }
        }

    }
}
