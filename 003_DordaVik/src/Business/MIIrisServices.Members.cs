/*
 * Assembles insurance-platform requests for sign-in, registration, fees, settlement, logs and
 * catalogues. Most share one path: invokeInsu hands the parameters to HisIrisServices.invokeIris
 * with the insurance endpoint, which gives 0 with the reply JSON or -1 with an error text.
 * invokeInsuResult then narrows a successful reply to its result node. Parameter values are read
 * from the shared global patient, interface, user and current-event objects, so a visit must be
 * loaded before most calls. The members that return JObject call invokeInsuService directly
 * without checking the reply status, and fee rows go through postFee, which builds its own
 * envelope.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Enterprise.Tests")]

namespace DordaVik.Business
{
    /// <summary>
    /// Insurance platform services (ini [INSU]): sign records, registrations, fees, settlements,
    /// the centre log and the catalogues. Members returning int give 0 on success.
    /// </summary>
    partial class MIIrisServices
    {
        /// <summary>
        /// Each instance has its own helper. invokeInsu passes its invokeInsuService as the send
        /// delegate, and the JObject-returning members call it directly.
        /// </summary>
        InvokeHelper invoker = new InvokeHelper();

        private int invokeInsu(string code, JObject joPar, string serviceDesc, out string outParam)
        {
            return HisIrisServices.invokeIris(invoker.invokeInsuService, code, joPar, serviceDesc, out outParam);
        }

        /// <summary>
        /// 同invokeInsu，成功时返回result本身
        /// </summary>
        private int invokeInsuResult(string code, JObject joPar, string serviceDesc, out string outParam)
        {
            // On failure, the error text stays in outParam. On success, the reply is re-parsed and
            // only result is kept as a string, for example {data:{...}} for queryRegisterInfo.
            if (invokeInsu(code, joPar, serviceDesc, out outParam) != 0) return -1;
            outParam = JsonHelper.getDestValue(JObject.Parse(outParam), "result");
            return 0;
        }

        /// <summary>
        /// Builds the visit keys shared by the fee delete, fee sum, settlement-detail and
        /// cancel-settlement calls. The object is new each time, so callers may Add further keys,
        /// but any duplicate name makes JObject.Add throw.
        /// </summary>
        private JObject getVisitPar()
        {
            JObject joPar = new JObject();
            joPar.Add("HospitalDr", Global.inf.hospitalDr);
            joPar.Add("InterfaceDr", Global.inf.interfaceDr);
            joPar.Add("admID", Global.pat.adm_Dr);
            joPar.Add("mdtrt_id", Global.pat.mdtrtID);
            joPar.Add("updateUserID", Global.user.ID);
            return joPar;
        }

        #region 签到
        public int saveSignRecord(string signNo, out string outParam)
        {
            JObject joPar = new JObject();
            joPar.Add("HospitalDr", Global.inf.hospitalDr);
            joPar.Add("InterfaceDr", Global.inf.interfaceDr);
            joPar.Add("SignNO", signNo);
            // ip and mac come from the current event. isSigned later matches on mac alone, so a
            // sign-in counts for the machine's MAC address, not its IP.
            joPar.Add("ip", Global.curEvt.ip);
            joPar.Add("mac", Global.curEvt.mac);
            joPar.Add("updateUserID", Global.user.ID);
            return invokeInsu("09010090", joPar, "插入签到记录", out outParam);
        }

        /// <summary>
        /// 当天本机是否已签到；已签到时signNo取签到号
        /// </summary>
        public bool isSigned(ref string signNo)
        {
            JObject joPar = new JObject();
            joPar.Add("HospitalDr", Global.inf.hospitalDr);
            joPar.Add("InterfaceDr", Global.inf.interfaceDr);
            joPar.Add("mac", Global.curEvt.mac);
            joPar.Add("updateUserID", Global.user.ID);
            string outParam;
            // A failed query and an empty SignNO both give false, and signNo then keeps the value
            // passed in. It is overwritten only when a number is found.
            if (invokeInsu("09010091", joPar, "查询签到记录", out outParam) != 0) return false;
            string no = JsonHelper.getDestValue(JObject.Parse(outParam), "result.SignNO");
            if (string.IsNullOrEmpty(no)) return false;
            signNo = no;
            return true;
        }
        #endregion

        #region 登记
        /// <summary>
        /// 插入患者该次就诊参保信息
        /// </summary>
        public int insertPatCurInsuInfo(JObject joBaseInfo, JObject joInsuInfo, JObject joIdInfo, out string outParam)
        {
            JObject joPar = new JObject();
            joPar.Add("HospitalDr", Global.inf.hospitalDr);
            joPar.Add("InterfaceDr", Global.inf.interfaceDr);
            joPar.Add("AdmID", Global.pat.adm_Dr);
            // Person fields come from joBaseInfo, insurance status from joInsuInfo, and identity
            // category and its dates from joIdInfo. AdmID and MdtrtID come from the global patient
            // instead.
            joPar.Add("PatientName", joBaseInfo["psn_name"]);
            joPar.Add("PersonalNO", joBaseInfo["psn_no"]);
            joPar.Add("MdtrtID", Global.pat.mdtrtID);
            joPar.Add("PsnCertType", joBaseInfo["psn_cert_type"]);
            joPar.Add("PsnCertNO", joBaseInfo["certno"]);
            joPar.Add("Gend", joBaseInfo["gend"]);
            joPar.Add("Naty", joBaseInfo["naty"]);
            joPar.Add("Brdy", joBaseInfo["brdy"]);
            joPar.Add("Age", joBaseInfo["age"]);
            joPar.Add("Balc", joInsuInfo["balc"]);
            joPar.Add("Insutype", joInsuInfo["insutype"]);
            joPar.Add("PsnType", joInsuInfo["psn_type"]);
            joPar.Add("PsnInsuStas", joInsuInfo["psn_insu_stas"]);
            joPar.Add("PsnInsuDate", joInsuInfo["psn_insu_date"]);
            joPar.Add("PausInsuDate", joInsuInfo["paus_insu_date"]);
            joPar.Add("Cvlservflag", joInsuInfo["cvlserv_flag"]);
            joPar.Add("insuplcAdmdvs", joInsuInfo["insuplc_admdvs"]);
            joPar.Add("EmpName", joInsuInfo["emp_name"]);
            joPar.Add("PsnIdettype", joIdInfo["psn_idet_type"]);
            joPar.Add("PsnTypeLv", joIdInfo["psn_type_lv"]);
            joPar.Add("IdetBegntime", joIdInfo["begntime"]);
            joPar.Add("IdetEndtime", joIdInfo["endtime"]);
            joPar.Add("updateUserID", Global.user.ID);
            return invokeInsu("09010070", joPar, "插入患者该次就诊参保信息", out outParam);
        }

        /// <summary>
        /// 保存登记信息(09010044)，Type：1住院 3门诊 4移动支付
        /// </summary>
        private int saveRegisterInfo(JObject joMdtrt, JObject joDiag, string mdtrtID, JObject joRegOutpar, string msgid, out string outParam)
        {
            // Called by both register savers. joMdtrt and joDiag are their prepared copies, and
            // mdtrtID is the id they read from the registration reply.
            JObject joPar = new JObject();
            joPar.Add("HospitalDr", Global.inf.hospitalDr);
            joPar.Add("InterfaceDr", Global.inf.interfaceDr);
            joPar.Add("AdmDr", Global.pat.adm_Dr);
            joPar.Add("PatientName", Global.pat.name);
            joPar.Add("PersonalNO", joMdtrt["psn_no"]);
            joPar.Add("InsuRegID", mdtrtID);
            joPar.Add("RegDate", joMdtrt["begntime"]);
            joPar.Add("InsuType", joMdtrt["insutype"]);
            joPar.Add("CertificateType", joMdtrt["mdtrt_cert_type"]);
            joPar.Add("CertificateNO", joMdtrt["mdtrt_cert_no"]);
            // Each ?? takes the joMdtrt value when that key exists, and otherwise falls back to
            // joDiag or an alternate key. A key present with a JSON null is a non-null token and
            // does not fall back.
            joPar.Add("MedicalType", joMdtrt["med_type"] ?? joDiag["med_type"]);
            joPar.Add("AttendDoctorNO", joMdtrt["atddr_no"]);
            joPar.Add("ChiefPhyDocName", joMdtrt["chfpdr_name"] ?? joMdtrt["dr_name"]);
            joPar.Add("AdmInDiagDesc", joMdtrt["adm_diag_dscr"]);
            joPar.Add("AdmInDepCode", joMdtrt["adm_dept_codg"] ?? joMdtrt["dept_code"]);
            joPar.Add("AdmInDepName", joMdtrt["adm_dept_name"] ?? joMdtrt["dept_name"]);
            joPar.Add("AdmBed", joMdtrt["adm_bed"]);
            // For inpatient saves, joDiag holds only diag_code and diag_name, so the other joDiag
            // fallbacks stay null there.
            joPar.Add("MainDiagCode", joMdtrt["dscg_maindiag_code"] ?? joDiag["diag_code"]);
            joPar.Add("MainDiagName", joMdtrt["dscg_maindiag_name"] ?? joDiag["diag_name"]);
            joPar.Add("MainConditionDesc", joMdtrt["main_cond_dscr"] ?? joDiag["main_cond_dscr"]);
            joPar.Add("DiseasecCode", joMdtrt["dise_codg"] ?? joDiag["dise_codg"]);
            joPar.Add("DiseasecName", joMdtrt["dise_name"] ?? joDiag["dise_name"]);
            joPar.Add("OperationCode", joMdtrt["oprn_oprt_code"]);
            joPar.Add("OperationName", joMdtrt["oprn_oprt_name"]);
            joPar.Add("DiseasecTypeCode", joMdtrt["dise_type_code"]);
            joPar.Add("InsuranceAreaCode", Global.pat.insuplc_admdvs);
            joPar.Add("TreatmentAreaCode", Global.inf.areaCode);
            joPar.Add("payOrdId", "");
            joPar.Add("payToken", "");
            // RegState, ValidFlag and Type are top-level keys of joRegOutpar. They are not inside
            // the output node that mdtrtID was read from.
            joPar.Add("RegState", joRegOutpar["regstate"]);
            joPar.Add("ValidFlag", joRegOutpar["validflag"]);
            joPar.Add("Type", joRegOutpar["type"]);
            // ExpContent and InsuranceAreaCode come from the global patient, so that state must be
            // filled before saving.
            joPar.Add("ExpContent", Global.pat.ExpContent);
            joPar.Add("updateUserID", Global.user.ID);
            joPar.Add("msgid", msgid);
            // Uses local time in 24-hour form; the same format is used for OccurTime in the cancel
            // and settlement calls.
            joPar.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            return invokeInsu("09010044", joPar, "保存登记信息", out outParam);
        }

        /// <summary>
        /// 保存门诊登记信息：2201入参、2201出参、2203A入参
        /// </summary>
        public int saveOutpatRegisterInfo(JObject joRegInpar, JObject joRegOutpar, JObject joMdtrtInpar, out string outParam)
        {
            try
            {
                // Deep copies keep the caller's requests unchanged when diag_code and diag_name
                // are written below. Any missing input node throws and ends in the catch with -1.
                JObject joMdtrt = (JObject)joRegInpar["input"]["data"].DeepClone();
                JObject joDiag = (JObject)joMdtrtInpar["input"]["mdtrtinfo"].DeepClone();
                JArray jaDise = joMdtrtInpar["input"]["diseinfo"] as JArray;
                // Only the first diagnosis row is used. With no rows, joDiag keeps whatever
                // mdtrtinfo held.
                if (jaDise != null && jaDise.Count > 0)
                {
                    joDiag["diag_code"] = jaDise[0]["diag_code"];
                    joDiag["diag_name"] = jaDise[0]["diag_name"];
                }
                // Outpatient reads mdtrt_id from output.data; inpatient reads it from
                // output.result.
                string mdtrtID = JsonHelper.getDestValue(joRegOutpar, "output.data.mdtrt_id");
                // Casting a missing msgid token to string yields null, and that null is sent as
                // msgid.
                return saveRegisterInfo(joMdtrt, joDiag, mdtrtID, joRegOutpar, (string)joRegInpar["msgid"], out outParam);
            }
            catch (Exception ex)
            {
                outParam = "保存门诊登记信息异常：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 保存住院登记信息：2401入参、2401出参
        /// </summary>
        public int saveInpatRegisterInfo(JObject joRegInpar, JObject joRegOutpar, out string outParam)
        {
            try
            {
                JObject joMdtrt = (JObject)joRegInpar["input"]["mdtrtinfo"].DeepClone();
                // The inpatient request has no separate diagnosis object, so joDiag starts empty
                // and gets only the first diseinfo row's code and name.
                JObject joDiag = new JObject();
                JArray jaDise = joRegInpar["input"]["diseinfo"] as JArray;
                if (jaDise != null && jaDise.Count > 0)
                {
                    joDiag["diag_code"] = jaDise[0]["diag_code"];
                    joDiag["diag_name"] = jaDise[0]["diag_name"];
                }
                string mdtrtID = JsonHelper.getDestValue(joRegOutpar, "output.result.mdtrt_id");
                return saveRegisterInfo(joMdtrt, joDiag, mdtrtID, joRegOutpar, (string)joRegInpar["msgid"], out outParam);
            }
            catch (Exception ex)
            {
                outParam = "保存住院登记信息异常：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 查询本次就诊的有效登记信息，返回{data:{登记记录}}
        /// </summary>
        public int queryRegisterInfo(int type, out string outParam)
        {
            JObject joPar = new JObject();
            joPar.Add("HospitalDr", Global.inf.hospitalDr);
            joPar.Add("InterfaceDr", Global.inf.interfaceDr);
            joPar.Add("AdmDr", Global.pat.adm_Dr);
            joPar.Add("Type", type);
            return invokeInsuResult("09010092", joPar, "查询登记信息", out outParam);
        }

        /// <summary>
        /// 取消登记信息，Type：1住院 3门诊 4移动支付
        /// </summary>
        public int cancleRegister(int type, out string outParam)
        {
            JObject joPar = new JObject();
            joPar.Add("HospitalDr", Global.inf.hospitalDr);
            joPar.Add("InterfaceDr", Global.inf.interfaceDr);
            joPar.Add("AdmDr", Global.pat.adm_Dr);
            // InsuRegID is the global patient's mdtrtID and msgid is the current event's, so both
            // must be set for the visit being cancelled.
            joPar.Add("InsuRegID", Global.pat.mdtrtID);
            joPar.Add("Type", type);
            joPar.Add("updateUserID", Global.user.ID);
            joPar.Add("msgid", Global.curEvt.msgid);
            joPar.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            return invokeInsu("09010093", joPar, "取消登记信息", out outParam);
        }
        #endregion

        #region 费用
        /// <summary>
        /// HIS费用按对照转换为中心费用明细，返回{data:[明细]}
        /// </summary>
        public int convertHisFeeWithInsuCode(JObject joHisFee, out string outParam)
        {
            // Convenience overload for the loaded patient. The mobile-pay variant takes the
            // patient explicitly and sends the same request.
            return convertHisFeeWithInsuCodeOfMobilePay(Global.pat, joHisFee, out outParam);
        }

        public int convertHisFeeWithInsuCodeOfMobilePay(Patients p, JObject joHisFee, out string outParam)
        {
            JObject joPar = new JObject();
            joPar.Add("HospitalDr", Global.inf.hospitalDr);
            joPar.Add("InterfaceDr", Global.inf.interfaceDr);
            // All visit keys come from p rather than Global.pat, so a visit other than the loaded
            // one can be converted.
            joPar.Add("admID", p.adm_Dr);
            joPar.Add("mdtrt_id", p.mdtrtID);
            joPar.Add("psn_no", p.psn_no);
            joPar.Add("med_type", p.medType);
            joPar.Add("hisFee", joHisFee);
            return invokeInsuResult("09010094", joPar, "HIS费用转换", out outParam);
        }

        /// <summary>
        /// 插入上传的费用明细
        /// </summary>
        public int insertFee(JArray jaFee, out string outParam)
        {
            return postFee("09010046", jaFee, "插入费用明细", out outParam);
        }

        /// <summary>
        /// 用中心返回的明细结果更新费用
        /// </summary>
        public int updateFee(JArray jaCenterResult, out string outParam)
        {
            return postFee("09010095", jaCenterResult, "更新费用明细", out outParam);
        }

        /// <summary>
        /// Builds its envelope by hand with code and params keys instead of setIrisInpar. On a
        /// status failure it returns errMsg without the service-description prefix that invokeIris
        /// adds.
        /// </summary>
        private int postFee(string code, JArray jaRows, string serviceDesc, out string outParam)
        {
            try
            {
                string errMsg = "";
                JObject joInpar = new JObject();
                joInpar.Add("code", code);
                joInpar.Add("HospitalDr", Global.inf.hospitalDr);
                joInpar.Add("admID", Global.pat.adm_Dr);
                joInpar.Add("mdtrt_id", Global.pat.mdtrtID);
                joInpar.Add("updateUserID", Global.user.ID);
                joInpar.Add("params", jaRows);
                JObject joOutput = invoker.invokeInsuService(joInpar.ToString(), serviceDesc);
                if (JsonHelper.parseIrisRtnValue(joOutput, out errMsg) != 0)
                {
                    outParam = errMsg;
                    return -1;
                }
                outParam = joOutput.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                outParam = serviceDesc + "异常：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 删除本次就诊的费用明细
        /// </summary>
        public int deleteFee(out string outParam)
        {
            return invokeInsu("09010096", getVisitPar(), "删除费用明细", out outParam);
        }

        /// <summary>
        /// 费用汇总，返回{data:{Sumamt, FullOwnPayAmount, OverLimitAmount, PreSelfPayAmount}}
        /// </summary>
        public int getSumFee(out string outParam)
        {
            return invokeInsuResult("09010097", getVisitPar(), "获取医保费用汇总金额", out outParam);
        }
        #endregion

        #region 结算
        /// <summary>
        /// 插入结算信息(中心结算出参output.setlinfo)
        /// </summary>
        public int saveSettlement(JObject joCenterRtn, out string outParam)
        {
            try
            {
                // Starts from a deep copy of output.setlinfo so the centre's fields go through as
                // they are. The assignments below use the indexer, which overwrites a same-named
                // key instead of throwing like Add.
                JObject joInpar = (JObject)joCenterRtn["output"]["setlinfo"].DeepClone();
                joInpar["HospitalDr"] = Global.inf.hospitalDr;
                joInpar["admID"] = Global.pat.adm_Dr;
                joInpar["pay_ord_id"] = Global.pat.payOrdId ?? "";
                // ValidFlag, BillType and ConfirmFlag are set to 1 on every new settlement record.
                joInpar["ValidFlag"] = 1;
                joInpar["BillType"] = 1;
                joInpar["msgid"] = Global.curEvt.msgid;
                // admType, billID and recordID copy the global patient, the same source
                // HisIrisServices.getHisInfo uses for billID and recordID.
                joInpar["admType"] = Global.pat.admType;
                joInpar["billID"] = Global.pat.billID;
                joInpar["recordID"] = Global.pat.recordID;
                joInpar["interfaceDr"] = Global.inf.interfaceDr;
                joInpar["insuplc_admdvs"] = Global.pat.insuplc_admdvs;
                joInpar["OccurTime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                joInpar["HISDischargeTime"] = Global.pat.hisDischargeTime;
                joInpar["ExpContent"] = Global.pat.ExpContent;
                joInpar["ConfirmFlag"] = 1;
                joInpar["updateUserID"] = Global.user.ID;
                return invokeInsu("09010051", joInpar, "插入结算信息", out outParam);
            }
            catch (Exception ex)
            {
                outParam = "插入结算信息：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 插入结算基金分项(中心结算出参output.setldetail)
        /// </summary>
        public int saveSettlementDetail(JObject joCenterRtn, out string outParam)
        {
            JObject joPar = getVisitPar();
            joPar.Add("setl_id", JsonHelper.getDestValue(joCenterRtn, "output.setlinfo.setl_id"));
            // ?. and ?? make a missing output or setldetail send an empty array instead of
            // failing.
            joPar.Add("setldetail", joCenterRtn["output"]?["setldetail"] ?? new JArray());
            return invokeInsu("09010098", joPar, "插入结算明细", out outParam);
        }

        /// <summary>
        /// 取消结算信息：原结算置无效并留下冲销记录(BillType=-1)
        /// </summary>
        public int cancleSettlement(string newSettlID, out string outParam)
        {
            // getVisitPar already holds mdtrt_id and updateUserID. setl_id is the settlement
            // currently on the global patient.
            JObject joPar = getVisitPar();
            joPar.Add("setl_id", Global.pat.settlID);
            joPar.Add("new_setl_id", newSettlID);
            joPar.Add("msgid", Global.curEvt.msgid);
            joPar.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            // On success, the platform's reply is discarded and replaced by a fixed success object
            // built with setExceptionJson(0, ...).
            if (invokeInsu("09010052", joPar, "取消结算信息", out outParam) != 0) return -1;
            outParam = JsonHelper.setExceptionJson(0, "云医保平台", "取消结算成功").ToString();
            return 0;
        }

        /// <summary>
        /// Passes an empty new settlement id to the full overload.
        /// </summary>
        public int cancleSettlement(out string outParam)
        {
            return cancleSettlement("", out outParam);
        }

        /// <summary>
        /// 按sqlStr查询结算信息，返回result.data[]
        /// </summary>
        public JObject QuerySettlementInfo(JObject joSql)
        {
            // There is no status check and no try, so exceptions from the call reach the caller
            // and a failed reply is returned as it is.
            return invoker.invokeInsuService(JsonHelper.setIrisInpar("09010099", joSql).ToString(), "查询结算信息");
        }

        /// <summary>
        /// 同QuerySettlementInfo，另以data给出首条记录
        /// </summary>
        public JObject DynamicQuerySettlInfo(JObject joSql)
        {
            JObject joOutput = QuerySettlementInfo(joSql);
            // data is added only when result.data is a non-empty array, and the full list stays
            // under result.data. Exceptions from the query propagate unchanged.
            JArray jaRow = joOutput.SelectToken("result.data") as JArray;
            if (jaRow != null && jaRow.Count > 0) joOutput["data"] = jaRow[0];
            return joOutput;
        }

        /// <summary>
        /// 结算信息转换(中心出参 → 结算展示用的setlinfo、setldetail)
        /// </summary>
        public int convertSettlementWithInsuCode(JObject joCenterRtn, out string outParam)
        {
            JObject joPar = new JObject();
            joPar.Add("HospitalDr", Global.inf.hospitalDr);
            joPar.Add("InterfaceDr", Global.inf.interfaceDr);
            // The whole output subtree of the centre reply is forwarded.
            joPar.Add("output", joCenterRtn["output"]);
            return invokeInsuResult("09010101", joPar, "结算信息转换", out outParam);
        }
        #endregion

        #region 事前事中
        /// <summary>
        /// 医嘱明细转换为医保编码，返回{data:[明细]}
        /// </summary>
        public int convertFsiOrderDtos(JArray jaOrder, out string outParam)
        {
            JObject joPar = new JObject();
            joPar.Add("HospitalDr", Global.inf.hospitalDr);
            joPar.Add("InterfaceDr", Global.inf.interfaceDr);
            joPar.Add("fsi_order_dtos", jaOrder);
            return invokeInsuResult("09010102", joPar, "医嘱明细转换", out outParam);
        }
        #endregion

        #region 日志
        /// <summary>
        /// 按sqlStr查询交易日志，返回result.data[]
        /// </summary>
        public JObject QueryTransactionLog(JObject joSql)
        {
            // Returns the raw reply with no status check, so the caller has to examine the status
            // itself.
            return invoker.invokeInsuService(JsonHelper.setIrisInpar("09010100", joSql).ToString(), "查询交易日志");
        }
        #endregion

        #region 目录与接口
        /// <summary>
        /// 获取最大目录版本号(result.MaxVersionNO)
        /// </summary>
        public JObject getDirectoryMaxVersionNO(int directoryType)
        {
            JObject joPar = new JObject();
            joPar.Add("HospitalDr", Global.inf.hospitalDr);
            joPar.Add("InterfaceDr", Global.inf.interfaceDr);
            // HisType is one more than the caller's directoryType, so directoryType 0 sends
            // HisType 1.
            joPar.Add("HisType", directoryType + 1);
            return invoker.invokeInsuService(JsonHelper.setIrisInpar("09010037", joPar).ToString(), "获取版本号");
        }

        /// <summary>
        /// 获取接口类型列表(result.data)
        /// </summary>
        public JObject getInterface()
        {
            JObject joPar = new JObject();
            joPar.Add("HospitalDr", Global.inf.hospitalDr);
            joPar.Add("InterfaceID", "");
            // Unlike getInterface_TY, the reply is returned whole without filtering.
            return invoker.invokeInsuService(JsonHelper.setIrisInpar("09010003", joPar).ToString(), "获取接口信息");
        }

        /// <summary>
        /// 获取接口记录(含区域通用目录设置)，无记录时返回空对象
        /// </summary>
        public JObject getInterface_TY(string interfaceDr, string interfaceID)
        {
            JObject joPar = new JObject();
            joPar.Add("HospitalDr", Global.inf.hospitalDr);
            joPar.Add("InterfaceID", interfaceID);
            // Uses the same service code as getInterface; the rows are then filtered here.
            JObject joOutput = invoker.invokeInsuService(JsonHelper.setIrisInpar("09010003", joPar).ToString(), "获取接口信息");
            JArray jaRow = joOutput.SelectToken("result.data") as JArray;
            // IDs are compared as text, so a numeric ID 5 matches interfaceDr "5". The first
            // matching row wins.
            JToken joRow = jaRow?.FirstOrDefault(r => r["ID"]?.ToString() == interfaceDr);
            // When nothing matches, callers get an empty object rather than null.
            return joRow == null ? new JObject() : (JObject)joRow;
        }

        /// <summary>
        /// 医保目录分页查询，返回result.rows、result.total
        /// </summary>
        public JObject getMIDirectoryByPagination(JObject joQuery)
        {
            try
            {
                JObject joPar = new JObject();
                joPar.Add("HospitalDr", Global.inf.hospitalDr);
                // InterfaceDr comes from the query's directoryDr rather than the global interface,
                // so any catalogue can be searched.
                joPar.Add("InterfaceDr", joQuery["directoryDr"]);
                joPar.Add("Code", joQuery["directoryCode"]);
                joPar.Add("Name", joQuery["directoryName"]);
                joPar.Add("ApprovalNO", joQuery["approvalNO"]);
                joPar.Add("DosageForm", joQuery["dosageForm"]);
                joPar.Add("Specifications", joQuery["specifications"]);
                joPar.Add("Manufacturers", joQuery["manufacturers"]);
                // The service code comes from the query itself, so one method serves whichever
                // catalogue service the caller names.
                JObject joInpar = JsonHelper.setIrisInpar((string)joQuery["serviceCode"], joPar);
                JObject joPage = new JObject();
                joPage.Add("pageSize", joQuery["pageSize"]);
                joPage.Add("currentPage", joQuery["currentPage"]);
                joPage.Add("sortColumn", "");
                joPage.Add("sortOrder", "");
                joPage.Add("hisType", joQuery["directoryType"]);
                // The paging settings go under pagination as a one-element array.
                joInpar.Add("pagination", new JArray(joPage));
                JObject joOutput = invoker.invokeInsuService(joInpar.ToString(), "getMIDirectoryByPagination");
                // Replies carrying Data and TotalCount instead of rows and total are aligned to
                // rows and total. For example, {Data:[...],TotalCount:42} gains rows holding the
                // same list and total 42.
                if (joOutput["result"] is JObject joResult && joResult["rows"] == null)
                {
                    joResult["rows"] = joResult["Data"];
                    joResult["total"] = joResult["TotalCount"];
                }
                return joOutput;
            }
            catch (Exception ex)
            {
                // Exceptions are returned as an error object from setExceptionJson instead of
                // being thrown.
                return JsonHelper.setExceptionJson(-1, "getMIDirectoryByPagination", ex.Message);
            }
        }

        /// <summary>
        /// 新增或修改一条医保目录(按HisType、Code)
        /// </summary>
        public JObject UpdateDirectoryBySelf(JObject joDirectory)
        {
            // The deep copy leaves the caller's object unchanged, and the three assigned keys
            // override any values it already held.
            JObject joPar = (JObject)joDirectory.DeepClone();
            joPar["HospitalDr"] = Global.inf.hospitalDr;
            joPar["InterfaceDr"] = Global.inf.interfaceDr;
            joPar["updateUserID"] = Global.user.ID;
            return invoker.invokeInsuService(JsonHelper.setIrisInpar("09010036", joPar).ToString(), "维护医保目录");
        }

        /// <summary>
        /// HIS目录(05111002结果)载入医保平台并标出对照
        /// </summary>
        public JObject ConvertHISDir(JObject joHisDir)
        {
            // Both directory calls send the same shape through postHisDir and differ only in
            // service code.
            return postHisDir("09010057", joHisDir, "转换HIS目录");
        }

        /// <summary>
        /// 只留下未对照的HIS目录
        /// </summary>
        public JObject GetNoMappHISDir(JObject joHisDir)
        {
            return postHisDir("09010059", joHisDir, "获取未对照HIS目录");
        }

        private JObject postHisDir(string code, JObject joHisDir, string serviceDesc)
        {
            JObject joPar = new JObject();
            // Takes TotalCount and Data from the result node of a getHISDir reply. SelectToken
            // gives null when a path is missing.
            joPar.Add("TotalCount", joHisDir.SelectToken("result.TotalCount"));
            joPar.Add("HospitalDr", Global.inf.hospitalDr);
            joPar.Add("InterfaceDr", Global.inf.interfaceDr);
            joPar.Add("Data", joHisDir.SelectToken("result.Data"));
            return invoker.invokeInsuService(JsonHelper.setIrisInpar(code, joPar).ToString(), serviceDesc);
        }

        /// <summary>
        /// 已对照HIS目录(分页)
        /// </summary>
        public JObject GetMappedHISDir(JArray jaPagination, JArray jaParams)
        {
            // Uses the same request shape as HisIrisServices.getHISDir (a params array plus a
            // top-level pagination key), but sends it to the insurance endpoint and returns the
            // reply raw.
            JObject joInpar = JsonHelper.setIrisInpar("09010058", jaParams);
            joInpar.Add("pagination", jaPagination);
            return invoker.invokeInsuService(joInpar.ToString(), "获取已对照目录分页");
        }
        #endregion
    }
}
