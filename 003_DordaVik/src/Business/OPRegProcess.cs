/*
 * Registers an outpatient visit at the insurance centre, records it in HIS and then saves it on
 * the platform. OutpatientReg calls the centre with the input's data object, stores the returned
 * mdtrt_id in Global.pat and inserts the patient's HIS insurance record. When it fails, it returns
 * an exception JSON. Process then writes that ID into mdtrtinfo, builds the plain 2203A payload
 * from mdtrtinfo and diseinfo, and saves the request, the reply and the payload together.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;
using System.Windows.Forms;

namespace DordaVik.Business
{
    internal class OPRegProcess : AbstractProcess
    {
        public JObject OutpatientReg(JObject joPatient)
        {
            JObject joInput = JObject.Parse(JsonHelper.getDestProperty(joPatient, "data"));
            JObject joOutput = invoker.invokeCenterService(TradeEnum.OutpatientRegistration, joInput);
            string errInfo = "";
            if (JsonHelper.parseCenterRtnValue(joOutput, out errInfo) != 0)
            {
                return JsonHelper.setExceptionJson(-1, "医保挂号", errInfo);
            }
            // Stored globally because Process copies this ID into the mdtrtinfo block after the
            // call returns.
            Global.pat.mdtrtID = JsonHelper.getDestValue(joOutput, "output.data.mdtrt_id");
            string outParam = "";
            // Callers may pass either the patient record itself or a wrapper holding it under
            // patInfo; the wrapper is unwrapped first.
            if (joPatient.ContainsKey("patInfo"))
            {
                joPatient = JObject.Parse(JsonHelper.getDestValue(joPatient, "patInfo"));
            }
            if (hBus.insertPatCurInsuInfo(joPatient.ToString(), out outParam) != 0)
            {
                // Answering Yes keeps the centre registration even though the HIS insert failed;
                // No withdraws it, and a failed withdrawal is added to the message.
                if (DialogResult.Yes != MessageBox.Show(outParam, " 是否继续？ ", MessageBoxButtons.YesNo))
                {
                    if (cBus.cancleRegister(TradeEnum.OutpatientRegistionCancel, out errInfo) != 0)
                        outParam += errInfo;
                    return JsonHelper.setExceptionJson(-1, "插入患者本次就诊用的参保信息，请联系管理员！是否继续？", outParam);

                }
            }
            return joOutput;
        }
        public override CallResult Process(JObject joPatient)
        {
            JObject joInput = JObject.Parse(JsonHelper.getDestProperty(joPatient, "data"));
            // The 2201 wrapper built here is what the platform saves as the registration request.
            joInput = JObject.Parse(JsonHelper.setCenterInpar("2201", joInput));
            JObject joOutput = OutpatientReg(joPatient);
            // OutpatientReg signals failure by returning an exception JSON, which is detected here
            // by its errorCode key.
            if (joOutput.ContainsKey("errorCode"))
            {
                outParam = joOutput.ToString();
                return Error(outParam);
            }
            //--------------------------------------------中心挂号完成-----------------------
            JObject up = new JObject();
            JObject joUpPlain = new JObject();
            joPatient["mdtrtinfo"]["mdtrt_id"] = Global.pat.mdtrtID;
            up.Add("mdtrtinfo", JObject.Parse(JsonHelper.getDestValue(joPatient, "mdtrtinfo")));
            up.Add("diseinfo", JArray.Parse(JsonHelper.getDestValue(joPatient, "diseinfo")));
            joUpPlain = JObject.Parse(JsonHelper.setCenterInpar_plain("2203A", up));//封装IRIS参数
            up = JObject.Parse(JsonHelper.setCenterInpar("2203A", up));//封装IRIS参数
            // These flags are saved with the centre reply; type 3 is the value OPRegCancelProcess
            // passes when withdrawing.
            joOutput.Add("validflag", 1);
            joOutput.Add("regstate", 1);
            joOutput.Add("type", 3);
            // At this point the centre registration already exists. A failure here withdraws it,
            // so that the centre and the platform stay in step.
            if (mIS.saveOutpatRegisterInfo(joInput, joOutput, joUpPlain, out outParam) != 0)//是否成功
            {
                cBus.cancleRegister(TradeEnum.OutpatientRegistionCancel, out string cancelMsg);
                return Error(-1, "中心登记成功但医保平台保存失败，请联系管理员！");
            }
            outParam = joPatient.ToString();
            return Success();
        }
    }
}
