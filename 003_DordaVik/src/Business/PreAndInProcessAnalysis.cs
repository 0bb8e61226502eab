/*
 * Turns a JSON reply passed to the constructor into the request body for a pre-approval and
 * in-process monitoring call (built by Get3101Inpar), and separately fills Global.pat from the HIS
 * base-info service. The constructor keeps four arrays taken from the first patient's first
 * encounter: the encounter list, diagnoses, orders and operations. Get3101Inpar wraps
 * GetPatient_dtos, which calls GetFsi_encounter_dtos, which pulls in the diagnose, order and
 * operation builders; each level puts one object into a one-element array. Below the constructor,
 * a failing builder shows a message box and returns null instead of throwing, so the outer builder
 * carries on with that null.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Common;
using DordaVik.Helper;
using DordaVik.Variables;
using System;
using System.Windows.Forms;

namespace DordaVik.Business
{
    class PreAndInProcessAnalysis
    {
        /// <summary>
        /// Set only by the constructor; the builders read index 0 of these arrays and ignore any
        /// further patients or encounters.
        /// </summary>
        private JArray patient_dtos;
        private JArray fsi_encounter_dtos;//就诊信息
        private JArray fsi_diagnose_dtos;
        private JArray fsi_order_dtos;
        private JArray fsi_operation_dtos = null;
        /// <summary>
        /// hIS supplies the patient base info; mis converts the order list in GetFsi__order_dtos.
        /// </summary>
        HisIrisServices hIS = new HisIrisServices();
        MIIrisServices mis = new MIIrisServices();

        /// <summary>
        /// inpar must hold result.patient_dtos[0].fsi_encounter_dtos[0] with all three child
        /// arrays; an empty array or absent node throws, and the error is logged and rethrown, so
        /// no partly built instance is returned.
        /// </summary>
        public PreAndInProcessAnalysis(string inpar)
        {
            try
            {
                JObject outpar = JObject.Parse(inpar);
                JObject jsonResult = JObject.FromObject(outpar["result"]);
                patient_dtos = JArray.FromObject(jsonResult["patient_dtos"]);
                // Only the first patient and its first encounter are read.
                fsi_encounter_dtos = JArray.FromObject(patient_dtos[0]["fsi_encounter_dtos"]);
                fsi_diagnose_dtos = JArray.FromObject(fsi_encounter_dtos[0]["fsi_diagnose_dtos"]);
                fsi_order_dtos = JArray.FromObject(fsi_encounter_dtos[0]["fsi_order_dtos"]);
                fsi_operation_dtos = JArray.FromObject(fsi_encounter_dtos[0]["fsi_operation_dtos"]);

            }
            catch (Exception ex)
            {
                Global.writeLog("PreAndInProcessAnalysis构造异常：" + ex.Message);
                throw;
            }


        }
        /// <summary>
        /// 入参基本信息
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public int setPatientByHisBaseInfo(out string msg)
        {
            string outpar = string.Empty;
            msg = "";
            try
            {
                // A non-zero return means failure, and the service's output text is passed back
                // unchanged as the message.
                if (hIS.GetHisPatBaseInfo(out outpar) != 0)
                {
                    msg = outpar;
                    return -1;
                }
                JObject jsonResult = JObject.Parse(outpar);
                // The dotted paths are read under the reply's result node, and each call
                // overwrites the shared Global.pat fields, which later code reads as the current
                // patient.
                Global.pat.name = JsonHelper.getDestValue(jsonResult, "result.patName");
                Global.pat.brdy = JsonHelper.getDestValue(jsonResult, "result.patBirthdate");
                Global.pat.gend = JsonHelper.getDestValue(jsonResult, "result.patSex");
                Global.pat.age = JsonHelper.getDestValue(jsonResult, "result.Age");
                Global.pat.naty = JsonHelper.getDestValue(jsonResult, "result.naty");
                Global.pat.certNO = JsonHelper.getDestValue(jsonResult, "result.credNo");
                Global.pat.certType = JsonHelper.getDestValue(jsonResult, "result.credCode");

                return 0;
            }
            catch (Exception ex)
            {
                // A reply that is not valid JSON lands here and also returns -1.
                msg = ex.Message;
                return -1;
            }
        }


        /// <summary>
        /// 获取事前审批和事中监控入参
        /// 此接口涉及到：住院
        /// </summary>
        /// <param name="trig_scen">0门诊医生站 1门诊挂号 2门诊急诊 10留观登记 15住院登记 30留观床旁医嘱 35住院（床旁）医嘱  </param>
        /// <param name="p"></param>
        /// <returns></returns>
        public JObject Get3101Inpar(string trig_scen, Patients p)
        {
            try
            {
                // Resulting shape:
                // {"data":{"syscode":"YBJK","patient_dtos":[...],"rule_ids":"","task_id":...,"trig_scen":...}};
                // rule_ids is always sent empty.
                JObject Data = new JObject();
                Data.Add("syscode", "YBJK");
                Data.Add("patient_dtos", GetPatient_dtos(trig_scen, p));
                Data.Add("rule_ids", "");
                Data.Add("task_id", GetMsgID());
                Data.Add("trig_scen", trig_scen);
                JObject sendbody = new JObject();
                sendbody.Add("data", Data);

                return sendbody;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Get3101Inpar:" + ex.Message);
                return null;
            }
        }


        /// <summary>
        /// 系统标识+日期+流水号 唯一
        /// </summary>
        /// <returns></returns>
        string GetMsgID()
        {
            // The ID is the hospital number followed by 18 timestamp digits (year to
            // ten-thousandths of a second), so hospital number "X1" gives "X1" plus 18 digits.
            return Global.inf.hospitalNO + System.DateTime.Now.ToString("yyyyMMddHHmmssffff");
        }

        /// <summary>
        /// 获取事前审批和事中监控 PARAM_DATA 节点的病人信息
        /// </summary>
        /// <param name="trig_scen">0门诊医生站 1门诊挂号 2门诊急诊 10留观登记 15住院登记 30留观床旁医嘱 35住院（床旁）医嘱  </param>
        /// <param name="p"></param>
        /// <returns></returns>
        public JArray GetPatient_dtos(string trig_scen, Patients p)
        {
            try
            {
                // When the patient has no treatment ID, the current admission number from
                // Global.pat is sent instead; GetFsi_encounter_dtos applies the same fallback, so
                // both levels send the same ID.
                string mdtrtID = p.mdtrtID;
                if (string.IsNullOrEmpty(mdtrtID))
                {
                    mdtrtID = Global.pat.adm_Dr.ToString();
                }
                JObject patientInfo = new JObject();
                patientInfo.Add("patn_id", p.psn_no);
                patientInfo.Add("patn_name", p.name);
                string gend = p.gend;
                // Only the exact texts 男 and 女 become codes "1" and "2"; any other value,
                // including one that is already a code, is sent unchanged.
                if (gend == "男") gend = "1";
                if (gend == "女") gend = "2";
                patientInfo.Add("gend", gend);
                patientInfo.Add("brdy", p.brdy);

                // Only an empty string triggers the fallback, not null, and the fallback value is
                // written back into the caller's Patients object.
                if (p.insuplc_admdvs == "")//如果病人的参保属地区划代码为空
                    p.insuplc_admdvs = Global.pat.insuplc_admdvs;//取当前患者的参保属地区划代码

                patientInfo.Add("poolarea", p.insuplc_admdvs);
                patientInfo.Add("curr_mdtrt_id", mdtrtID);
                patientInfo.Add("fsi_encounter_dtos", GetFsi_encounter_dtos(trig_scen, p));
                // The history node is always sent as an empty array.
                patientInfo.Add("fsi_his_data_dto", new JArray());

                JArray ja = new JArray();
                ja.Add(patientInfo);

                return ja;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("GetPatient_dtos:" + ex.Message);
                return null;

            }

        }

        /// <summary>
        /// 获取事前审批和事中监控 PARAM_DATA --〉patient.info节点的FSI_ENCOUNTER_DTOS 节点的 “就诊信息”信息
        /// </summary>
        /// <param name="trig_scen">0门诊医生站 1门诊挂号 2门诊急诊 10留观登记 15住院登记 30留观床旁医嘱 35住院（床旁）医嘱  </param>
        /// <param name="p"></param>
        /// <returns></returns>
        public JArray GetFsi_encounter_dtos(string trig_scen, Patients p)
        {
            try
            {
                // Apart from mdtrtID, every encounter value comes from the constructor's first
                // encounter and the Global settings, not from p.
                JObject inFsi_encounter_dtos = JObject.FromObject(fsi_encounter_dtos[0]);

                JObject outFsi_encounter_dtos = new JObject();

                string mdtrtID = p.mdtrtID;
                if (string.IsNullOrEmpty(mdtrtID))
                    mdtrtID = Global.pat.adm_Dr.ToString();
                outFsi_encounter_dtos.Add("mdtrt_id", mdtrtID);//就诊ID
                outFsi_encounter_dtos.Add("medins_id", Global.inf.hospitalNO);//定点医药机构编号
                outFsi_encounter_dtos.Add("medins_name", Global.inf.hospitalName);//定点医药机构名称
                outFsi_encounter_dtos.Add("medins_admdvs", Global.inf.areaCode);//定点医药机构归属
                // These two values are the same on every request.
                outFsi_encounter_dtos.Add("medins_type", "A"); //定点医药机构类型
                outFsi_encounter_dtos.Add("medins_lv", "04");//医疗机构等级

                outFsi_encounter_dtos.Add("wardarea_codg", JsonHelper.getDestValue(inFsi_encounter_dtos, "wardarea_codg"));//病房病区代码
                outFsi_encounter_dtos.Add("wardno", JsonHelper.getDestValue(inFsi_encounter_dtos, "wardno"));//病房号
                outFsi_encounter_dtos.Add("bedno", JsonHelper.getDestValue(inFsi_encounter_dtos, "bedno"));//床位号
                outFsi_encounter_dtos.Add("adm_date", JsonHelper.getDestValue(inFsi_encounter_dtos, "adm_date"));//住院日期
                outFsi_encounter_dtos.Add("dscg_date", JsonHelper.getDestValue(inFsi_encounter_dtos, "dscg_date"));//出院日期
                outFsi_encounter_dtos.Add("dscg_main_dise_codg", JsonHelper.getDestValue(inFsi_encounter_dtos, "dscg_main_dise_codg"));//出院主要诊断
                outFsi_encounter_dtos.Add("dscg_main_dise_name", JsonHelper.getDestValue(inFsi_encounter_dtos, "dscg_main_dise_name"));//出院主要诊断名称
                // The nested builders run while this object is being filled, so the order
                // conversion service is called here; a null from them is added as the property
                // value.
                outFsi_encounter_dtos.Add("fsi_diagnose_dtos", GetFsi_diagnose__dtos(trig_scen, p));//诊断信息
                outFsi_encounter_dtos.Add("dr_codg", JsonHelper.getDestValue(inFsi_encounter_dtos, "dr_codg"));//医师代码
                outFsi_encounter_dtos.Add("adm_dept_codg", JsonHelper.getDestValue(inFsi_encounter_dtos, "adm_dept_codg"));//入院科室编码
                outFsi_encounter_dtos.Add("adm_dept_name", JsonHelper.getDestValue(inFsi_encounter_dtos, "adm_dept_name"));//入院科室
                outFsi_encounter_dtos.Add("dscg_dept_codg", JsonHelper.getDestValue(inFsi_encounter_dtos, "dscg_dept_codg"));//出院科室编码
                outFsi_encounter_dtos.Add("dscg_dept_name", JsonHelper.getDestValue(inFsi_encounter_dtos, "dscg_dept_name"));//出院科室
                outFsi_encounter_dtos.Add("med_mdtrt_type", JsonHelper.getDestValue(inFsi_encounter_dtos, "med_mdtrt_type"));//医疗类别 1.普通门诊2.门诊挂号3.急诊4.留观登记5.住院登记
                string med_type = JsonHelper.getDestValue(inFsi_encounter_dtos, "med_type");
                outFsi_encounter_dtos.Add("med_type", med_type);//医疗类别
                outFsi_encounter_dtos.Add("fsi_order_dtos", GetFsi__order_dtos(trig_scen, p));
                string matn_stas = JsonHelper.getDestValue(inFsi_encounter_dtos, "matn_stas");
                // A missing maternity status defaults to "0".
                if (string.IsNullOrEmpty(matn_stas))
                    matn_stas = "0"; //生育状态
                outFsi_encounter_dtos.Add("matn_stas", matn_stas);
                outFsi_encounter_dtos.Add("medfee_sumamt", JsonHelper.getDestValue(inFsi_encounter_dtos, "medfee_sumamt")); //医疗费总额
                outFsi_encounter_dtos.Add("ownpay_amt", JsonHelper.getDestValue(inFsi_encounter_dtos, "ownpay_amt")); //自付金额
                outFsi_encounter_dtos.Add("selfpay_amt", JsonHelper.getDestValue(inFsi_encounter_dtos, "selfpay_amt")); //自费金额
                outFsi_encounter_dtos.Add("acct_payamt", JsonHelper.getDestValue(inFsi_encounter_dtos, "acct_payamt")); //个人账户支付
                outFsi_encounter_dtos.Add("ma_amt", JsonHelper.getDestValue(inFsi_encounter_dtos, "ma_amt"));// 医疗救助
                outFsi_encounter_dtos.Add("hifp_payamt", JsonHelper.getDestValue(inFsi_encounter_dtos, "hifp_payamt"));//基本医保统筹基金支付
                outFsi_encounter_dtos.Add("setl_totlnum", JsonHelper.getDestValue(inFsi_encounter_dtos, "setl_totlnum"));//结算总人次数
                string insutype = JsonHelper.getDestValue(inFsi_encounter_dtos, "insutype");
                // An empty insurance type falls back to the current patient's insurance type in
                // Global.pat.
                if (insutype == "") insutype = Global.pat.insuType;
                outFsi_encounter_dtos.Add("insutype", insutype);//险种类型
                string reim_flag = JsonHelper.getDestValue(inFsi_encounter_dtos, "reim_flag");//报销标识 1需要，非异地就医
                // A missing reimbursement flag defaults to "1".
                if (string.IsNullOrEmpty(reim_flag))
                {
                    reim_flag = "1";
                }
                outFsi_encounter_dtos.Add("reim_flag", reim_flag);

                string out_setl_flag = JsonHelper.getDestValue(inFsi_encounter_dtos, "out_setl_flag");
                // When the reply gives no flag, it is derived from Utils.isOtherCity: "1" when
                // that returns true, otherwise "0".
                if (string.IsNullOrEmpty(out_setl_flag))
                {
                    out_setl_flag = Common.Utils.isOtherCity() ? "1" : "0";//异地就医
                }
                outFsi_encounter_dtos.Add("out_setl_flag", out_setl_flag);

                outFsi_encounter_dtos.Add("fsi_operation_dtos", GetFsi__operation__dtos(trig_scen, p));//手术信息及费用--操作员选填

                JArray ja = new JArray();
                ja.Add(outFsi_encounter_dtos);

                return ja;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("GetPatient_dtos:" + ex.Message);
                return null;

            }

        }

        /// <summary>
        /// 获取事前审批和事中监控 PARAM_DATA --〉patient.info节点的FSI_ENCOUNTER_DTOS 节点的  诊断信息
        /// </summary>
        /// <param name="trig_scen"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        public JArray GetFsi_diagnose__dtos(string trig_scen, Patients p)
        {
            try
            {
                // Returns the stored array itself rather than a copy, so changes made through the
                // result also change the field.
                return fsi_diagnose_dtos;

            }
            catch (System.Exception ex)
            {
                MessageBox.Show("GetPatient_dtos:" + ex.Message);
                return null;
            }
        }
        /// <summary>
        /// 获取事前审批和事中监控 PARAM_DATA --〉patient.info节点的FSI_ENCOUNTER_DTOS 节点的 “手术信息及费用”信息
        /// </summary>
        /// <param name="trig_scen"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        public JArray GetFsi__operation__dtos(string trig_scen, Patients p)
        {

            try
            {
                // Like the diagnose builder, this hands back the constructor's array as is.
                return fsi_operation_dtos;

            }
            catch (Exception ex)
            {
                MessageBox.Show("GetPatient_dtos:" + ex.Message);
                return null;

            }

        }

        /// <summary>
        /// 获取事前审批和事中监控 PARAM_DATA --〉patient.info节点的FSI_ENCOUNTER_DTOS 节点的 “费用明细”信息
        /// </summary>
        /// <param name="trig_scen"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        public JArray GetFsi__order_dtos(string trig_scen, Patients p)
        {
            string outParam = "";
            try
            {

                // Prices are rewritten in place in the stored array, and hilist_pric is
                // overwritten with the same value; for example, pric "12.5" becomes "12.50" in
                // both. A missing or non-numeric pric throws, which the catch below turns into a
                // message box and null.
                for (int i = 0; i < fsi_order_dtos.Count; i++)
                {
                    // decimal.Parse uses the current culture's number format.
                    decimal pric = decimal.Parse(fsi_order_dtos[i]["pric"].ToString());
                    fsi_order_dtos[i]["pric"] = pric.ToString("#0.00");
                    fsi_order_dtos[i]["hilist_pric"] = pric.ToString("#0.00");
                }
                // A non-zero return means failure, and outParam is shown as the error text; on
                // success outParam must be JSON whose data node holds the converted order array
                // that is returned.
                if (mis.convertFsiOrderDtos(fsi_order_dtos, out outParam) != 0)
                {
                    MessageBox.Show("GetFsi__order_dtos:" + outParam);
                    return null;
                }
                JObject outpar = JObject.Parse(outParam);
                return JArray.FromObject(outpar["data"]);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("GetFsi__order_dtos:" + ex.Message);
                return null;
            }
        }

    }
}
