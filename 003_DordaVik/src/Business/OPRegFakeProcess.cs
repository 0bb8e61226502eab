/*
 * Records an outpatient registration on the platform without calling the centre registration
 * service. The visit ID comes from the local clock, the HIS insurance record is inserted, and the
 * request is saved with validflag 1, regstate 1 and type 3.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;
using System;
using System.Windows.Forms;

namespace DordaVik.Business
{
    internal class OPRegFakeProcess : AbstractProcess
    {
        public override CallResult Process(JObject joInput)
        {
            JObject res = new JObject();
            // DateTime ticks give a locally generated visit ID, which is then written into
            // mdtrtinfo before saving.
            Global.pat.mdtrtID = DateTime.Now.Ticks.ToString();
            if (hBus.insertPatCurInsuInfo(joInput["patInfo"].ToString(), out outParam) != 0)
            {
                // The operator may continue after a failed HIS insert; only a No answer ends the
                // step.
                if (DialogResult.Yes != MessageBox.Show(outParam, " 是否继续？ ", MessageBoxButtons.YesNo))
                {
                    return Error(-1, "插入患者本次就诊用的参保信息，请联系管理员！是否继续？");
                }
            }
            JObject joUpload = new JObject();
            JObject paramPlain = new JObject();

            joUpload.Add("mdtrtinfo", JObject.Parse(JsonHelper.getDestValue(joInput, "mdtrtinfo")));
            joUpload.Add("diseinfo", JArray.Parse(JsonHelper.getDestValue(joInput, "diseinfo")));
            //挂号时设置相应的mdtrtID
            joUpload["mdtrtinfo"]["mdtrt_id"] = Global.pat.mdtrtID;
            paramPlain = JObject.Parse(JsonHelper.setCenterInpar_plain("2203", joUpload));//封装IRIS参数
            joUpload = JObject.Parse(JsonHelper.setCenterInpar("2203", joUpload));//封装IRIS参数

            res.Add("validflag", 1);
            res.Add("regstate", 1);
            res.Add("type", 3);
            JObject param = JObject.Parse(JsonHelper.setCenterInpar_plain("2201", JsonHelper.getDestProperty(joInput, "data")));
            if (mIS.saveOutpatRegisterInfo(param, res, paramPlain, out outParam) != 0)//是否成功
            {
                return Error(-1, "中心登记成功但医保平台保存失败，请联系管理员！");
            }
            // On success, outParam echoes the whole input object rather than a centre reply.
            outParam = joInput.ToString();
            return Success();
        }
    }
}
