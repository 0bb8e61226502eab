/*
 * Builds JSON requests for the HIS side and sends most of them through one path. A public method
 * assembles the parameters, usually starting from the current visit's identifiers, and passes them
 * with a service code to invokeHIS, which calls the static invokeIris. invokeIris packs the
 * request, posts it, checks the reply status, and turns every failure or exception into -1 with a
 * message that starts with the service description. Parameter values are read from the shared
 * global patient, interface and user objects, so these must be loaded first. Settlement results
 * are reconciled by sumInsuRtnSettlInfo before they are written back.
 */
using System;
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;

namespace DordaVik.Business
{
    /// <summary>
    /// HIS services (ini [HIS]): patient, diagnoses and fees of the visit, and the registration and
    /// settlement written back. Each call returns 0 on success, with the reply JSON in the out text.
    /// </summary>
    partial class HisIrisServices
    {
        /// <summary>
        /// Each instance has its own helper, and invokeHIS hands that helper's invokeHISService to
        /// invokeIris as the send delegate.
        /// </summary>
        InvokeHelper invoker = new InvokeHelper();

        /// <summary>
        /// 就诊标识(HIS)
        /// </summary>
        private JObject getHisInfo(Patients p)
        {
            // A fresh object is built on every call, so callers can Add their own keys to it.
            // JObject.Add throws on a duplicate name, so no caller may add admID, billID, recordID
            // or hospID again.
            JObject joHis = new JObject();
            joHis.Add("admID", p.adm_Dr);
            joHis.Add("billID", p.billID);
            joHis.Add("recordID", p.recordID);
            joHis.Add("hospID", Global.inf.hisHospitalDr);
            return joHis;
        }

        /// <summary>
        /// Binds the HIS endpoint to the shared invokeIris path. On 0, outParam is the full reply
        /// JSON; on -1, it is an error sentence.
        /// </summary>
        private int invokeHIS(string code, JObject joPar, string serviceDesc, out string outParam)
        {
            return invokeIris(invoker.invokeHISService, code, joPar, serviceDesc, out outParam);
        }

        /// <summary>
        /// Posts the code through send ([HIS] or [INSU]); 0 with the reply JSON in outParam, or -1 with the error text.
        /// </summary>
        internal static int invokeIris(Func<string, string, JObject> send, string code, JObject joPar, string serviceDesc, out string outParam)
        {
            try
            {
                string errMsg = "";
                JObject joOutput = send(JsonHelper.setIrisInpar(code, joPar).ToString(), serviceDesc);
                // A non-zero status from parseIrisRtnValue fails the call even though no exception
                // was thrown. The text becomes serviceDesc, then 失败：, then errMsg.
                if (JsonHelper.parseIrisRtnValue(joOutput, out errMsg) != 0)
                {
                    outParam = serviceDesc + "失败：" + errMsg;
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
        /// 获取HIS患者基本信息(result.patName, patBirthdate, patSex, Age, naty, credNo, credCode)
        /// </summary>
        public int GetHisPatBaseInfo(out string outParam)
        {
            return invokeHIS("05110010", getHisInfo(Global.pat), "获取HIS患者基本信息", out outParam);
        }

        /// <summary>
        /// 获取患者诊断信息，返回result本身(mdtrtinfo, diseinfo)
        /// </summary>
        public int getPatDiagnoses(Patients p, out string outParam)
        {
            // On failure, outParam keeps the error text from invokeHIS. On success, the reply text
            // is parsed again and narrowed to its result node as a string.
            if (invokeHIS("05110011", getHisInfo(p), "获取患者诊断信息", out outParam) != 0) return -1;
            outParam = JsonHelper.getDestValue(JObject.Parse(outParam), "result");
            return 0;
        }

        /// <summary>
        /// 获取HIS费用明细，返回result本身
        /// </summary>
        public int getHisFee(Patients p, out string outParam)
        {
            // Uses the same narrowing to result as getPatDiagnoses, so callers receive only the
            // result node's text.
            if (invokeHIS("05110012", getHisInfo(p), "获取HIS费用明细", out outParam) != 0) return -1;
            outParam = JsonHelper.getDestValue(JObject.Parse(outParam), "result");
            return 0;
        }

        /// <summary>
        /// 获取事前事中分析数据(result.patient_dtos)
        /// </summary>
        public int PreAnalysis(out string outParam)
        {
            return invokeHIS("05110013", getHisInfo(Global.pat), "获取事前事中分析数据", out outParam);
        }

        /// <summary>
        /// 门诊预结算信息写回HIS
        /// </summary>
        public int preSettlement(JObject joSettlement, JObject joSetlinfo, out string outParam)
        {
            JObject joPar = getHisInfo(Global.pat);
            // Both pre-settlement write-backs use service 05110014. They differ in admType (1
            // here, 2 in preSettlementInfo) and in where the visit identifiers come from.
            joPar.Add("admType", 1);
            joPar.Add("settlement", joSettlement);
            joPar.Add("settleInfo", joSetlinfo);
            joPar.Add("interfaceDr", Global.inf.interfaceDr);
            joPar.Add("updateUserID", Global.user.ID);
            return invokeHIS("05110014", joPar, "预结算信息写回HIS", out outParam);
        }

        /// <summary>
        /// 住院预结算信息写回HIS
        /// </summary>
        public int preSettlementInfo(JObject joHisInfo, JObject joSetlinfo, out string outParam)
        {
            // The clone leaves the caller's joHisInfo unchanged. joHisInfo must not already hold
            // hospID, admType, settleInfo, interfaceDr or updateUserID, because Add throws and
            // nothing here catches it.
            JObject joPar = (JObject)joHisInfo.DeepClone();
            joPar.Add("hospID", Global.inf.hisHospitalDr);
            joPar.Add("admType", 2);
            joPar.Add("settleInfo", joSetlinfo);
            joPar.Add("interfaceDr", Global.inf.interfaceDr);
            joPar.Add("updateUserID", Global.user.ID);
            return invokeHIS("05110014", joPar, "预结算信息写回HIS", out outParam);
        }

        /// <summary>
        /// 结算结果返回HIS(同移动支付05110018)，返回值的result供returnToFrontEndAfterSettlement使用
        /// </summary>
        private int returnSettlementInfo(JObject joReg, JObject joSetlinfo, out string outParam)
        {
            string errMsg;
            JObject joSumFee;
            // The amounts are reconciled before anything is sent. A mismatch or an unreadable
            // amount returns -1, and HIS is never called.
            if (sumInsuRtnSettlInfo(joSetlinfo, out joSumFee, out errMsg) != 0)
            {
                outParam = "返回结算结果给HIS失败，请联系管理员！" + errMsg;
                return -1;
            }
            JObject joIrisOut = new JObject();
            joIrisOut.Add("settleInfo", joSetlinfo);
            joIrisOut.Add("updateUserID", Global.user.ID);
            // joReg arrives unchanged, either as the outpatient settlement object or as the
            // inpatient parameter object, and is sent under regInfo.
            joIrisOut.Add("regInfo", joReg);
            joIrisOut.Add("middleSettleFlag", "");
            joIrisOut.Add("interfaceDr", Global.inf.interfaceDr);
            // Here the visit identifiers are nested under hisInfo instead of being merged at the
            // top level as in the other write-backs.
            joIrisOut.Add("hisInfo", getHisInfo(Global.pat));
            joIrisOut.Add("psn_type", Global.pat.psn_type);
            joIrisOut.Add("mobilePayFlag", "N");
            joIrisOut.Add("sumFeeObj", joSumFee);
            joIrisOut.Add("mdtrtinfo", Global.pat.mdtrtID);
            return invokeHIS("05110018", joIrisOut, "返回结算结果给HIS", out outParam);
        }

        public int returnOutpatSettlementInfo(JObject joSettlement, JObject joSetlinfo, out string outParam)
        {
            return returnSettlementInfo(joSettlement, joSetlinfo, out outParam);
        }

        public int returnInpatSettlementInfo(JObject joParam, JObject joSetlinfo, out string outParam)
        {
            return returnSettlementInfo(joParam, joSetlinfo, out outParam);
        }

        /// <summary>
        /// 登记信息写回HIS
        /// </summary>
        public int returnRegisterInfo(JObject joRegInpar, JObject joRegOutpar, out string outParam)
        {
            JObject joPar = getHisInfo(Global.pat);
            // The input node of the registration request is copied as it is. mdtrt_id is read from
            // output.result of the registration reply.
            joPar.Add("regInfo", joRegInpar["input"]);
            joPar.Add("mdtrt_id", JsonHelper.getDestValue(joRegOutpar, "output.result.mdtrt_id"));
            joPar.Add("insuplc_admdvs", Global.pat.insuplc_admdvs);
            joPar.Add("interfaceDr", Global.inf.interfaceDr);
            joPar.Add("updateUserID", Global.user.ID);
            return invokeHIS("05110015", joPar, "登记信息写回HIS", out outParam);
        }

        /// <summary>
        /// 取消HIS登记信息
        /// </summary>
        public int cancleRegister(out string outParam)
        {
            JObject joPar = getHisInfo(Global.pat);
            joPar.Add("mdtrt_id", Global.pat.mdtrtID);
            joPar.Add("updateUserID", Global.user.ID);
            return invokeHIS("05110016", joPar, "取消HIS登记信息", out outParam);
        }

        /// <summary>
        /// 取消HIS结算信息
        /// </summary>
        public int cancleSettlementInfo(JObject joParam, out string outParam)
        {
            JObject joPar = getHisInfo(Global.pat);
            joPar.Add("setl_id", Global.pat.settlID);
            // A null joParam sends an empty middleSettleFlag. Otherwise the value is read from
            // joParam's middleSettleFlag.
            joPar.Add("middleSettleFlag", joParam == null ? "" : JsonHelper.getDestValue(joParam, "middleSettleFlag"));
            joPar.Add("interfaceDr", Global.inf.interfaceDr);
            joPar.Add("updateUserID", Global.user.ID);
            return invokeHIS("05110017", joPar, "取消HIS结算信息", out outParam);
        }

        /// <summary>
        /// 中心结算金额勾稽：基金+个人账户+现金+医院负担=医疗总费用
        /// </summary>
        public int sumInsuRtnSettlInfo(JObject joSetlinfo, out JObject joSumFee, out string errMsg)
        {
            // Both outs are set first, so they are assigned on every return. joSumFee is filled
            // before the comparison and still holds the five amounts when a mismatch returns -1.
            joSumFee = new JObject();
            errMsg = "";
            try
            {
                // Missing amounts count as zero through getDecimalFee. A value Decimal.Parse
                // cannot read throws and is reported through the catch.
                Decimal fundPaySumamt = getDecimalFee(joSetlinfo, "fund_pay_sumamt");
                Decimal accountPaySumamt = getDecimalFee(joSetlinfo, "acct_pay");
                Decimal personCashpay = getDecimalFee(joSetlinfo, "psn_cash_pay");
                Decimal HospitalPartAmount = getDecimalFee(joSetlinfo, "hosp_part_amt");
                Decimal sumamt = getDecimalFee(joSetlinfo, "medfee_sumamt");
                joSumFee.Add("sumamt", sumamt);
                joSumFee.Add("ybAmt", fundPaySumamt);
                joSumFee.Add("psnAcctAmt", accountPaySumamt);
                joSumFee.Add("hospAmt", HospitalPartAmount);
                joSumFee.Add("psnCashAmt", personCashpay);
                // The comparison is an exact decimal match with no tolerance. For example, fund 60
                // + account 20 + cash 15 + hospital 5 passes when medfee_sumamt is 100 but fails
                // at 100.01.
                if (sumamt != fundPaySumamt + accountPaySumamt + personCashpay + HospitalPartAmount)
                {
                    errMsg = "ybAmt(" + fundPaySumamt + ")+psnAcctAmt(" + accountPaySumamt + ")+psnCashAmt("
                        + personCashpay + ")+hospAmt(" + HospitalPartAmount + ")!=medFee(" + sumamt + ")";
                    return -1;
                }
                return 0;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Reads a value by path as text. An empty result becomes zero; anything else goes through
        /// Decimal.Parse with the current culture's number format.
        /// </summary>
        private Decimal getDecimalFee(JObject jo, string path)
        {
            string val = JsonHelper.getDestValue(jo, path);
            if (val == "") return Decimal.Zero;
            return Decimal.Parse(val);
        }

        /// <summary>
        /// 查询HIS目录(分页)
        /// </summary>
        public int getHISDir(JArray jaPagination, JArray jaParams, out JObject joRtn, out string errMsg)
        {
            try
            {
                JObject joInpar = JsonHelper.setIrisInpar("05111002", jaParams);
                joInpar.Add("pagination", jaPagination);
                joRtn = invoker.invokeHISService(joInpar.ToString(), "查询HIS目录");
                // joRtn keeps the raw reply even when the status check fails, so callers can
                // inspect it alongside errMsg.
                return JsonHelper.parseIrisRtnValue(joRtn, out errMsg);
            }
            catch (Exception ex)
            {
                // On an exception, callers get an error object built by setExceptionJson instead
                // of a reply.
                joRtn = JsonHelper.setExceptionJson(-1, "查询HIS目录", ex.Message);
                errMsg = ex.Message;
                return -1;
            }
        }
    }
}
