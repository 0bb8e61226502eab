/*
 * Runs the inpatient pre-settlement. It checks that fees are on the platform, reloads the
 * patient's platform registration into the shared Global.pat and optionally runs process analysis.
 * It then shows the discharge form and sends the settlement entered there to the center for a
 * trial settlement. The center's result is passed to HIS, converted to local insurance codes and
 * shown for confirmation. Any failing step ends the run with code -1, and the form's output, which
 * holds the "Settlement" object, is returned on success.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;
using System;
using System.Windows.Forms;
using DordaVik.Common;

namespace DordaVik.Business
{
    class IPPreSettlementProcess : AbstractProcess
    {
        public IPPreSettlementProcess() : base() { }

        public override CallResult Process(JObject input)
        {
            outParam = "";
            string strLog = "";
            if (mIS.getSumFee(out strLog) != 0)
            {
                return Exception(-1, "获取医保费用各项汇总金额", strLog);
            }
            JObject sumFee = JObject.Parse(strLog);
            // An empty or "0" total means there is nothing on the platform to pre-settle, so the
            // operator is sent to the fee upload first.
            if (JsonHelper.getDestValue(sumFee, "data.Sumamt") == "" || JsonHelper.getDestValue(sumFee, "data.Sumamt") == "0") {
                return Exception(-1, "结算提示", "请先右击选择【医保费用上传】！");
            }

            //查询患者云平台登记表
            if (mIS.queryRegisterInfo(1, out outParam) != 0) {
                return Exception(-1, "查询患者云平台登记信息", outParam);
            }
            // These fields overwrite the shared patient state that getPatDiagnoses below receives
            // through Global.pat. The certificate number doubles as the ID number, and the
            // insurance type doubles as the person type.
            JObject locPatInfo = JObject.Parse(outParam);
            Global.pat.medType = JsonHelper.getDestValue(locPatInfo, "data.MedicalType");
            Global.pat.insuType = JsonHelper.getDestValue(locPatInfo, "data.InsuType");
            Global.pat.mdtrtcertType = JsonHelper.getDestValue(locPatInfo, "data.CertificateType");
            Global.pat.mdtrtcertNO = JsonHelper.getDestValue(locPatInfo, "data.CertificateNO");
            Global.pat.certNO = Global.pat.mdtrtcertNO;
            Global.pat.psn_no = JsonHelper.getDestValue(locPatInfo, "data.PersonalNO");
            Global.pat.certType = JsonHelper.getDestValue(locPatInfo, "data.CertificateType");
            Global.pat.insuplc_admdvs = JsonHelper.getDestValue(locPatInfo, "data.InsuranceAreaCode");
            Global.pat.psn_type = Global.pat.insuType;
            Global.pat.ExpContent = JsonHelper.getDestValue(locPatInfo, "data.ExpContent");

            // The diagnosis code and name are taken from the registration only when RYorCY is "2";
            // otherwise the values already in Global.pat stay.
            if (Global.pat.RYorCY == "2")
            {
                Global.pat.DiseasecCode = JsonHelper.getDestValue(locPatInfo, "data.DiseasecCode");
                Global.pat.DiseasecName = JsonHelper.getDestValue(locPatInfo, "data.DiseasecName");
            }

            string analysisOut;
            if (Global.curEvt.ext.isOpenAnalysis)
            {
                if (hBus.InProcessAnalysis(out analysisOut) != 0)
                {
                    return Exception(-1, "InProcessAnalysis", analysisOut);
                }
            }

            //展示界面，试算中心费用
            string diagOut;
            if (hIS.getPatDiagnoses(Global.pat, out diagOut) != 0)
            {
                return Exception(-1, "getPatDiagnoses", diagOut);
            }
            JObject diag = JObject.Parse(diagOut);

            if (hBus.showDischargeRegisterForm(TradeEnum.InpatientPreSettlement, sumFee, diag,out outParam) != 0)
            {
                return Exception(-1, "展示出院预结算界面", outParam);
            }

            JObject outputSettlement = JObject.Parse(outParam);
            // getDestValue yields the form's "Settlement" field as a string, so it is parsed into
            // an object again before being wrapped under "data" for the center.
            JObject dataSettlement = JObject.Parse(JsonHelper.getDestValue(outputSettlement, "Settlement"));

            /********预结算begin********/
            JObject input_pre_st = new JObject();
            input_pre_st.Add("data", dataSettlement);
            JObject center_pre_st = invoker.invokeCenterService(TradeEnum.InpatientPreSettlement, input_pre_st);
            if (JsonHelper.parseCenterRtnValue(center_pre_st, out outParam) != 0)
            {
                return Exception(-1, "出院预结算", outParam);
            }

            // HIS receives the center's setlinfo together with the admission, record and bill IDs
            // currently held in Global.pat.
            JObject setlinfo = JObject.Parse(JsonHelper.getDestValue(center_pre_st, "output.setlinfo"));
            JObject patInfo = new JObject();
            patInfo.Add("admID", Global.pat.adm_Dr);
            patInfo.Add("recordID", Global.pat.recordID);
            patInfo.Add("billID", Global.pat.billID);
            if (hIS.preSettlementInfo(patInfo, setlinfo, out outParam) != 0)
            {
                return Exception(-1, "出院预结算", outParam);
            }

            //中心医保代码转换为院内医保编码
            if (mIS.convertSettlementWithInsuCode(center_pre_st, out outParam) != 0)
            {
                return Exception(-1, "结算信息转换", outParam);
            }

            JObject convertSettlement = JObject.Parse(outParam);
            //展示界面，显示预结算信息
            if (hBus.showSettlementForm(convertSettlement, out outParam) != 0)
            {
                // If the shown pre-settlement is not confirmed, a settlement cancel runs before
                // the failure is reported, and its result is not checked.
                new IPSettlementCancelProcess().Process(input);
                return Exception(-1, "结算信息展示", outParam);
            }
            /***********预结算end********/

            outParam = outputSettlement.ToString();
            return Success();
        }
    }
}
