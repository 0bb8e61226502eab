/*
 * Runs one outpatient visit's mobile-payment insurance flow through InvokeHelper. The constructor
 * parses the request's params[0] and insuAdmObj into instance state. Settlement, confirmation and
 * cancellation then each chain HIS lookups, center trades and the MP trades 6201, 6202, 6301 and
 * 6203. Patient and settlement facts build up in MPat and MSettl, and some are copied into
 * Global.pat, so later steps read what earlier steps wrote. For example, GetFee fills jaFee before
 * saveToMi tags it with the mdtrt id returned by 6201. Each int-returning step gives 0 on success
 * and nonzero on failure, with a message or result JSON in its out string.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using DordaVik.Helper;
using DordaVik.Variables;
using DordaVik.Common;
namespace DordaVik.Business
{
    class MobilePay
    {

        /// <summary>
        /// Per-instance service helpers. hIS reads HIS patient, diagnosis and fee data and cancels
        /// the HIS settlement. mIS queries and converts insurance-side records. invoker sends the
        /// center, MP, HIS and insurance-platform requests.
        /// </summary>
        HisIrisServices hIS = new HisIrisServices();
        MIIrisServices mIS = new MIIrisServices();
        CenterBusiness cBus = new CenterBusiness();
        InvokeHelper invoker = new InvokeHelper();

        /// <summary>
        /// Patient state for this visit, filled in stages: the request in the constructor, then HIS
        /// base info, the center insurance query, the 6201 reply, the stored registration or the
        /// 6301 record. Later request builders read whatever the last writer stored, so call order
        /// decides which source a field comes from.
        /// </summary>
        private Patients MPat;
        /// <summary>
        /// Settlement state. It is seeded from insuAdmObj in the constructor and overwritten from
        /// the 6202 or 6301 reply. saveSettlement or updateSettlement then writes it to the
        /// insurance platform, with confirmFlag 0 or 1 respectively.
        /// </summary>
        public Settlements MSettl;

        /// <summary>
        /// Deep copy of the converted HIS fee rows, taken by GetFee and kept under their original
        /// snake_case names. saveToMi tags these rows with mdtrt_id and psn_no and stores them. The
        /// field is null until GetFee has run on this instance.
        /// </summary>
        JArray jaFee;
        /// <summary>
        /// The request's params[0]. It supplies admID, recordID and billID, and the cancel flow
        /// forwards it, with middleSettleFlag added, to the HIS cancellation.
        /// </summary>
        JObject joParam;
        /// <summary>
        /// The request's insuAdmObj, holding mobile-pay order data such as ecToken, payAuthNo,
        /// payOrdId, medType, psnSetlway and platform. Most of the request builders below read from
        /// it.
        /// </summary>
        JObject joInsuAdmObj;

        #region 初始化参数

        /// <summary>
        /// Parses the request and seeds MPat, MSettl and the platform keys in Global.inf. Any
        /// failure, such as invalid JSON or a non-numeric admID, is caught and reported only
        /// through errMsg, and later state may be left unset. A non-empty errMsg therefore means
        /// the instance is not ready for the public operations.
        /// </summary>
        public MobilePay(string inpar, out string errMsg)
        {
            errMsg = "";
            try
            {
                JObject joInput = JObject.Parse(inpar);
                // getDestValue returns the params[0] element as text, which is parsed again into
                // its own JObject. A missing element makes Parse throw, which lands in the catch.
                joParam = JObject.Parse(JsonHelper.getDestValue(joInput, "params[0]"));
                joInsuAdmObj = JObject.Parse(JsonHelper.getDestValue(joInput, "insuAdmObj"));
                //初始化补充参数,获取就诊医院信息及医保管理部门信息文件路径
                setPatientByInPar();
                // Runs after setPatientByInPar, which copies admID, recordID, billID and the
                // insuAdmObj fields into MPat and Global.pat. This call then seeds the settlement
                // id and the pay order id, both taken from payOrdId.
                setSettlementsByInPar();
                // Runs last and reads only insuAdmObj and the INI file under Global.curEvt.path.
                // It does not depend on MPat or MSettl.
                initAppConfig();
            }
            catch (Exception ex)
            {
                errMsg = "MobilePay异常:" + ex.Message;
            }

        }

        /// <summary>
        /// 根据微信，支付宝初始化CenterUpload配置
        /// </summary>
        private void initAppConfig()
        {
            // Chooses the INI section by platform. An empty value, or WECHAT in any casing, maps
            // to the wxpay section; any other value is used unchanged as the section name. Only
            // the comparison is uppercased, so "alipay" reads section alipay while "Alipay" reads
            // section Alipay.
            string platform = JsonHelper.getDestValue(joInsuAdmObj, "platform");
            if (string.IsNullOrEmpty(platform) || "WECHAT".Equals(platform.ToUpper()))
                platform = "wxpay";
            IniFile ini = new IniFile(Global.curEvt.path + "\\INSUConfigure.ini");
            // These four values overwrite shared fields in Global.inf. A later MobilePay built for
            // another platform replaces them for every reader.
            Global.inf.appId = ini.ReadValue(platform, "id");
            Global.inf.secretKey = ini.ReadValue(platform, "key");
            Global.inf.privateKey = ini.ReadValue(platform, "private");
            Global.inf.publicKey = ini.ReadValue(platform, "public");
        }

        /// <summary>
        /// 门诊登记
        /// </summary>
        /// <returns></returns>
        private JObject OutpatientReg()
        {
            // Registers the outpatient visit with the center, using Global.pat and the HIS
            // diagnosis data. On success it stores the returned mdtrt_id in Global.pat.mdtrtID.
            // getPatDiagnoses returns its JSON through the same out string that carries errors.
            string errMsg = "";
            //该HIS保存挂号数据，用医保登记后的返回医保Id在更新到HIS医保诊断表里
            if (hIS.getPatDiagnoses(Global.pat, out errMsg) != 0)
            {
                return JsonHelper.setExceptionJson(-1, "挂号", "获取诊断异常" + errMsg);
            }
            // On success errMsg holds the diagnosis JSON. Its mdtrtinfo block supplies begntime,
            // the doctor and the department below.
            JObject joDiag = JObject.Parse(errMsg);
            JObject joInput = new JObject();
            JObject joReg = new JObject();
            string time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            joReg.Add("psn_no", Global.pat.psn_no);
            joReg.Add("insutype", Global.pat.insuType);
            joReg.Add("begntime", JsonHelper.getDestValue(joDiag, "mdtrtinfo.begntime"));
            joReg.Add("mdtrt_cert_type", "02");
            joReg.Add("mdtrt_cert_no", MPat.certNO);
            joReg.Add("ipt_otp_no", Global.pat.adm_Dr);
            joReg.Add("atddr_no", JsonHelper.getDestValue(joDiag, "mdtrtinfo.atddr_no"));
            joReg.Add("dr_name", JsonHelper.getDestValue(joDiag, "mdtrtinfo.chfpdr_name"));
            joReg.Add("dept_code", JsonHelper.getDestValue(joDiag, "mdtrtinfo.adm_dept_codg"));
            joReg.Add("dept_name", JsonHelper.getDestValue(joDiag, "mdtrtinfo.adm_dept_name"));
            joReg.Add("caty", "72");
            joInput.Add("data", joReg);
            // parseCenterRtnValue decides success. On failure it leaves the center's message in
            // outPar, which is returned wrapped as a -1 exception JSON.
            JObject joOut = invoker.invokeCenterService(TradeEnum.OutpatientRegistration, joInput);

            string outPar = "";
            if (JsonHelper.parseCenterRtnValue(joOut, out outPar) != 0)
            {
                return JsonHelper.setExceptionJson(-1, "医保挂号", outPar);
            }
            //获取医保交易号mdtrtId，用作后续交易关键字
            Global.pat.mdtrtID = JsonHelper.getDestValue(joOut, "output.data.mdtrt_id");
            // Returns the raw center response so the caller can read other output fields; mdtrt_id
            // has already been copied into Global.pat.
            return joOut;
        }
        #endregion


        #region 主调

        /// <summary>
        /// 移动支付结算
        /// </summary>
        /// <param name="outPar"></param>
        /// <returns></returns>
        public int MobilePaySettlement(out string outPar)
        {
            // Runs the pay flow in a fixed order. HIS base info and the center patient-info query
            // supply psn_no, insutype and insuplc_admdvs, and 6201 creates the order and mdtrt id.
            // saveToMi then stores registration and fees, 6202 settles, and saveSettlement stores
            // the result as unconfirmed. Finally, returnMPSettlementInfo reports to HIS. The first
            // failure returns -1 with its message in outPar, and steps already done are not undone
            // here.
            outPar = "";
            try
            {
                // Serves as the out slot for every step, and each step overwrites it. Anything
                // needed later must be copied out first, as with m6201inpar.
                string outParam;
                //获取HIS基本信息
                if (GetPatientInfo(out outParam) != 0)
                {
                    outPar = outParam;
                    return -1;
                }

                //人员信息获取
                JObject joOut = invoker.invokeCenterService(TradeEnum.PatientInfo, JObject.Parse(outParam));
                // The GetPatientInfo output is sent as the input of the center PatientInfo trade.
                // On a center error, outParam holds the parsed message.
                if (JsonHelper.parseCenterRtnValue(joOut, out outParam) != 0)
                {
                    outPar = outParam;
                    return -1;
                }
                // Must come before Get6201Inpar, which sends the MPat.psn_no, insuType and
                // insuplc_admdvs gathered here.
                setPatientInsuInfo(joOut);
                //医疗保障OUT入院入参处理（就诊）
                if (Get6201Inpar(out outParam) != 0)
                {
                    outPar = outParam;
                    return -1;
                }
                // Kept because Get6202Inpar needs chrgBchno from the 6201 input, and outParam is
                // about to be replaced by the 6201 reply.
                string m6201inpar = outParam;
                //医疗保障OUT入院（就诊）
                JObject joOutput = invoker.invokeMPService("6201", outParam);
                if (JsonHelper.parseMPRtnValue(joOutput, out outParam) != 0)
                {
                    // Unlike the other failures, this one returns the whole MP response rather
                    // than the parsed message.
                    outPar = joOutput.ToString();
                    return -1;
                }
                // The parsed 6201 payload gives MPat its payOrdId, payToken and extData.mdtrtId.
                JObject jo6201Rtn = JObject.Parse(outParam);

                Global.writeLog("返回值:" + outParam);
                setPatientBy6201Rtn(jo6201Rtn);
                //保存4项信息到Mi
                if (saveToMi(out outParam) != 0)
                {
                    outPar = outParam;
                    return -1;
                }

                //医疗保障OUT结算入参处理（结算）
                if (Get6202Inpar(JObject.Parse(m6201inpar), out outParam) != 0)
                {
                    outPar = outParam;
                    return -1;
                }
                string m6202inpar = outParam;

                // 6202 settles the order that 6201 created, using the payOrdId and payToken stored
                // from the 6201 reply.
                JObject joOutput6202 = invoker.invokeMPService("6202", m6202inpar);
                //医疗保障OUT结算（结算）
                if (JsonHelper.parseMPRtnValue(joOutput6202, out outParam) != 0)
                {
                    outPar = outParam;
                    return -1;
                }


                // The 6202 reply reuses the jo6201Rtn variable. From here on it holds settlement
                // amounts and extData.preSetl, not 6201 data.
                jo6201Rtn = JObject.Parse(outParam);
                Global.writeLog(JsonHelper.Compress(jo6201Rtn));
                // Copies amounts and clearing fields into MSettl, and sets settlID and payOrdId
                // from the returned payOrdId. The record saved next therefore uses the pay order
                // id as its settlement id.
                setSettlementsBy6202Rtn(jo6201Rtn);
                //保存即时结算数据

                this.MSettl.confirmFlag = 0;
                // The confirmFlag of 0 set just above marks the stored settlement as not yet
                // confirmed. MobilePayConfirmSettlement later rewrites it with 1.
                if (saveSettlement(out outParam) != 0)
                {
                    outPar = outParam;
                    return -1;
                }
                // extData.preSetl must be present. If it is empty, JObject.Parse throws and the
                // catch returns -1, even though the settlement has already been saved.
                JObject joPreSet = JObject.Parse(JsonHelper.getDestValue(jo6201Rtn, "extData.preSetl"));
                JObject joHisOut = new JObject();
                joHisOut.Add("insutype", MPat.insuType);
                joHisOut.Add("psn_no", MPat.psn_no);
                joHisOut.Add("insuplc_admdvs", MPat.insuplc_admdvs);
                joHisOut.Add("mdtrtId", MPat.mdtrtID);
                joHisOut.Add("mdtrt_id", MPat.mdtrtID);
                // setl_id here is the pay order id. JObject.Add throws if preSetl already carries
                // a setl_id property, and that case also ends in the catch.
                joPreSet.Add("setl_id", MPat.payOrdId);
                joHisOut.Add("mdtrt_cert_type", JsonHelper.getDestValue(joPreSet, "mdtrt_cert_type"));
                joHisOut.Add("mdtrt_cert_no", JsonHelper.getDestValue(joPreSet, "certno"));
                joHisOut.Add("med_type", JsonHelper.getDestValue(joPreSet, "med_type"));
                // joHisOut is the registration part and joPreSet the settlement part of the HIS
                // report. On success outParam is the HIS reply, with its result replaced by the
                // summed amounts.
                if (returnMPSettlementInfo(joHisOut, joPreSet, out outParam) != 0)
                {
                    outPar = outParam;
                    return -1;
                }
                outPar = outParam;
                return 0;
            }
            catch (Exception ex)
            {
                outPar = ex.Message;
                return -1;
            }

        }


        /// <summary>
        /// 移动支付对账查询
        /// </summary>
        /// <param name="outPar"></param>
        /// <returns></returns>
        public int MobilePayQuery(out string outPar)
        {
            // Queries the settlement of the current pay order through MP trade 6301. The same out
            // string first carries the request, then any failure message. On success it carries
            // the full 6301 response text rather than the parsed payload.
            outPar = "";
            //查询医保退标业务入参
            if (Get6301Inpar(out outPar) != 0)
            {
                return -1;
            }
            //查询医保退标业务中心端
            JObject joOutput = invoker.invokeMPService("6301", outPar);
            if (JsonHelper.parseMPRtnValue(joOutput, out outPar) != 0)
            {
                return -1;
            }
            // Returning the whole response lets MobilePayConfirmSettlement look for SETLINFO under
            // either extData or data.extData.
            outPar = joOutput.ToString();
            return 0;
        }

        /// <summary>
        /// 移动支付确认结算(实时对账)
        /// </summary>
        /// <param name="outPar"></param>
        /// <returns></returns>
        public int MobilePayConfirmSettlement(out string outPar)
        {
            // Confirms a mobile-pay settlement. It runs 6301, copies the returned SETLINFO into
            // MPat and MSettl, and updates the stored settlement with confirmFlag 1. A query
            // failure passes on the query's own code and message.
            outPar = "";
            try
            {
                //查询移动支付结算信息
                int result = MobilePayQuery(out outPar);
                if (result != 0)
                {
                    return result;
                }
                JObject joOutput = JObject.Parse(outPar);
                // SETLINFO is looked up at two depths. A response shaped as data, then extData,
                // then SETLINFO misses the first path and is found by the second. If both paths
                // are empty, Parse throws and the catch returns -1.
                string setlinfo = JsonHelper.getDestValue(joOutput, "extData.SETLINFO");
                if (string.IsNullOrEmpty(setlinfo))
                {
                    setlinfo = JsonHelper.getDestValue(joOutput, "data.extData.SETLINFO");
                }
                JObject joSetlinfo = JObject.Parse(setlinfo);
                //修改结算信息
                setSettlementsBy6301Rtn(joSetlinfo);
                // Set after the 6301 copy because updateSettlement sends confirmFlag together with
                // the refreshed amounts.
                this.MSettl.confirmFlag = 1;

                if (updateSettlement(out outPar) != 0)
                {
                    return -1;
                }

                // Success is reported as a code-0 message JSON, not as the 6301 data.
                outPar = JsonHelper.setExceptionJson(0, "云医保平台", "确认成功！").ToString();
                return 0;
            }
            catch (Exception ex)
            {
                outPar = ex.Message;
                return -1;
            }

        }


        /// <summary>
        /// 移动支付取消结算
        /// </summary>
        /// <param name="outPar"></param>
        /// <returns></returns>
        public int MobilePayCancelSettlement(out string outPar)
        {
            // Refunds a mobile-pay settlement. It may reread the electronic credential first, then
            // builds and sends MP 6203 from the stored settlement record. Next it marks that
            // record cancelled on the insurance platform with the refund's settlement id, and
            // finally cancels the HIS settlement. Each step must succeed before the next one runs.
            outPar = "";
            try
            {
                string outParam;
                //重新读电子凭证，获取当前医保类型

                if (this.MSettl.onlineYBFalg != "Y")
                {
                    // The credential is reread only when MSettl.onlineYBFalg is not "Y".
                    // Global.businessType is set before ReadEc and stays set afterwards.
                    Global.businessType = "01301";
                    if (this.ReadEc(out outParam) != 0)
                    {
                        outPar = outParam;
                        return -1;
                    }
                }
                // Get6203Inpar also sets MPat.settlID from the stored record, and cancleSettlement
                // sends that value as the original setl_id.
                if (Get6203Inpar(out outParam) != 0)
                {
                    outPar = outParam;
                    return -1;
                }

                JObject joOutput = invoker.invokeMPService("6203", outParam);
                if (JsonHelper.parseMPRtnValue(joOutput, out outParam) != 0)
                {
                    outPar = outParam;
                    return -1;
                }
                JObject joRtn = JObject.Parse(outParam);
                // The refund's new settlement id is recorded with the cancelled settlement.
                string newSettlID = JsonHelper.getDestValue(joRtn, "extData.setlInfo.setl_id");

                if (cancleSettlement(newSettlID, out outParam) != 0)
                {
                    outPar = outParam;
                    return -1;
                }
                // JObject.Add throws on an existing key, so a second cancel on the same instance
                // fails here and ends in the catch.
                this.joParam.Add("middleSettleFlag", "");
                if (hIS.cancleSettlementInfo(this.joParam, out outParam) != 0)
                {
                    outPar = outParam;
                    return -1;
                }
                // On success outParam holds the HIS cancellation reply wrapped with code 0.
                outPar = JsonHelper.setIrisReturnValue(0, outParam, null).ToString();
                return 0;
            }
            catch (Exception ex)
            {
                Global.writeLog("MobilePayCancelSettlement:" + ex.Message);
                outPar = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Reads the electronic credential and copies the user's identity, token, insurance area,
        /// authorisation number and demographics into MPat through setPatientByEc. ECQuery returns
        /// JSON whose data element is parsed separately.
        /// </summary>
        public int ReadEc(out string outPar)
        {
            outPar = "";
            string errMsg = "";
            try
            {
                //获取用户信息
                int retCode = ECTokenReader.ECQuery("1", out outPar);
                if (retCode != 0)
                {

                    outPar = errMsg;
                    return -1;
                }
                JObject jo = JObject.Parse(outPar);
                JObject joData = JObject.Parse(JsonHelper.getDestValue(jo, "data"));
                setPatientByEc(joData);
                return 0;
            }
            catch (Exception ex)
            {
                outPar = ex.Message;
                return -1;
            }
        }
        #endregion

        #region 私有方法


        #region 为实体赋值

        /// <summary>
        /// Maps the credential reader's field names onto MPat. It overwrites the token, payAuthNo,
        /// certType and insuplc_admdvs that came from the request or earlier lookups.
        /// </summary>
        public void setPatientByEc(JObject jo)
        {
            this.MPat.name = JsonHelper.getDestValue(jo, "userName");
            this.MPat.IDNO = JsonHelper.getDestValue(jo, "idNo");
            this.MPat.certType = JsonHelper.getDestValue(jo, "idType");
            this.MPat.token = JsonHelper.getDestValue(jo, "ecToken");
            this.MPat.insuplc_admdvs = JsonHelper.getDestValue(jo, "insuOrg");
            this.MPat.payAuthNo = JsonHelper.getDestValue(jo, "authNo");
            this.MPat.gend = JsonHelper.getDestValue(jo, "gender");
            this.MPat.brdy = JsonHelper.getDestValue(jo, "birthday");
            this.MPat.naty = JsonHelper.getDestValue(jo, "nationality");

        }

        /// <summary>
        /// 把入参进来的参数复制到实体
        /// </summary>
        public void setPatientByInPar()
        {
            // admID must be an integer; int.Parse throws on empty or non-numeric text, and the
            // constructor catches that. The value is copied to Global.pat so the shared HIS calls
            // use the same visit.
            this.MPat.adm_Dr = int.Parse(JsonHelper.getDestValue(joParam, "admID"));
            Global.pat.adm_Dr = this.MPat.adm_Dr;
            this.MPat.recordID = JsonHelper.getDestValue(joParam, "recordID");
            this.MPat.billID = JsonHelper.getDestValue(joParam, "billID");


            // The remaining fields come from insuAdmObj. MPat.token and payAuthNo feed 6203.
            // payOrdId feeds 6301 and the stored-settlement lookup unless 6201 replaces it.
            this.MPat.medType = JsonHelper.getDestValue(joInsuAdmObj, "medType");
            this.MPat.certType = JsonHelper.getDestValue(joInsuAdmObj, "mdtrtCertType");
            this.MPat.token = JsonHelper.getDestValue(joInsuAdmObj, "ecToken");
            this.MPat.payAuthNo = JsonHelper.getDestValue(joInsuAdmObj, "payAuthNo");
            this.MPat.uldLatlnt = JsonHelper.getDestValue(joInsuAdmObj, "uldLatlnt");
            this.MPat.payOrdId = JsonHelper.getDestValue(joInsuAdmObj, "payOrdId");
            this.MPat.mdtrtID = JsonHelper.getDestValue(joInsuAdmObj, "mdtrt_id");
            this.MPat.settlID = JsonHelper.getDestValue(joInsuAdmObj, "setl_id");
            Global.pat.mdtrtID = this.MPat.mdtrtID;
        }

        /// <summary>
        /// Stores the order identity that 6201 created. payOrdId and payToken are what 6202 sends,
        /// and mdtrtId is what saveToMi writes into the insurance info, registration and fee rows.
        /// mdtrtId is read from extData, while the other two come from the top level.
        /// </summary>
        public void setPatientBy6201Rtn(JObject jo)
        {
            this.MPat.payOrdId = JsonHelper.getDestValue(jo, "payOrdId");
            this.MPat.payToken = JsonHelper.getDestValue(jo, "payToken");
            this.MPat.mdtrtID = JsonHelper.getDestValue(jo, "extData.mdtrtId");
        }

        /// <summary>
        /// Takes name, birth date, sex, age, nationality and credential from the HIS result block.
        /// The credential number fills both certNO and IDNO, and it is the certificate number the
        /// patient-info request sends.
        /// </summary>
        public void setPatientByHisBaseInfo(JObject jo)
        {
            this.MPat.name = JsonHelper.getDestValue(jo, "result.patName");
            this.MPat.brdy = JsonHelper.getDestValue(jo, "result.patBirthdate");
            this.MPat.gend = JsonHelper.getDestValue(jo, "result.patSex");
            this.MPat.age = JsonHelper.getDestValue(jo, "result.Age");
            this.MPat.naty = JsonHelper.getDestValue(jo, "result.naty");
            this.MPat.certNO = JsonHelper.getDestValue(jo, "result.credNo");
            this.MPat.IDNO = this.MPat.certNO;
            this.MPat.certType = JsonHelper.getDestValue(jo, "result.credCode");
        }

        /// <summary>
        /// Loads the stored registration from its saved column names. The payToken read here lets
        /// 6301 run on an instance that has not performed 6201 itself.
        /// </summary>
        public void setPatientByMiRegInfo(JObject jo)
        {
            this.MPat.name = JsonHelper.getDestValue(jo, "data.PatientName");
            this.MPat.psn_no = JsonHelper.getDestValue(jo, "data.PersonalNO");

            this.MPat.certNO = JsonHelper.getDestValue(jo, "data.CertificateNO");
            this.MPat.IDNO = this.MPat.certNO;
            this.MPat.certType = JsonHelper.getDestValue(jo, "data.CertificateType");
            this.MPat.payToken = JsonHelper.getDestValue(jo, "data.payToken");
            this.MPat.insuplc_admdvs = JsonHelper.getDestValue(jo, "data.InsuranceAreaCode");

        }

        /// <summary>
        /// Reads only the first insuinfo entry, so with several insurance records, index 0 decides
        /// insutype and insuplc_admdvs. All three values are also copied into Global.pat.
        /// </summary>
        public void setPatientInsuInfo(JObject jo)
        {
            this.MPat.insuplc_admdvs = JsonHelper.getDestValue(jo, "output.insuinfo[0].insuplc_admdvs");
            this.MPat.psn_no = JsonHelper.getDestValue(jo, "output.baseinfo.psn_no");
            this.MPat.insuType = JsonHelper.getDestValue(jo, "output.insuinfo[0].insutype");
            Global.pat.insuplc_admdvs = this.MPat.insuplc_admdvs;
            Global.pat.psn_no = this.MPat.psn_no;
            Global.pat.insuType = this.MPat.insuType;
        }
        /// <summary>
        /// 给诊断赋值
        /// </summary>
        /// <param name="jo"></param>
        public void setPatientByDiagnoseInfo(JObject jo)
        {
            // Keeps the attending doctor, main diagnosis and department from mdtrtinfo for
            // saveRegisterInfo.
            this.MPat.admAttendDoctorNO = JsonHelper.getDestValue(jo, "atddr_no");
            this.MPat.admDiagCode = JsonHelper.getDestValue(jo, "dscg_maindiag_code");
            this.MPat.admDiagName = JsonHelper.getDestValue(jo, "dscg_maindiag_name");
            this.MPat.AdmInDepCode = JsonHelper.getDestValue(jo, "adm_dept_codg");
        }

        /// <summary>
        /// Maps the 6202 reply: the top-level totals plus the extData.preSetl detail block. Every
        /// amount goes through getDecimalFee, so a missing or unparsable value becomes 0 instead of
        /// failing the settlement.
        /// </summary>
        public void setSettlementsBy6202Rtn(JObject jo)
        {
            this.MSettl.settlID = JsonHelper.getDestValue(jo, "payOrdId");
            // The single returned payOrdId fills three fields: MSettl.settlID, MPat.payOrdId and
            // MSettl.payOrdId.
            this.MPat.payOrdId = this.MSettl.settlID;
            this.MSettl.payOrdId = this.MSettl.settlID;
            this.MSettl.ordStas = JsonHelper.getDestValue(jo, "ordStas");
            this.MSettl.sumamt = getDecimalFee(jo, "feeSumamt");
            this.MSettl.personCashPay = getDecimalFee(jo, "ownPayAmt");
            this.MSettl.accountPaySumamt = getDecimalFee(jo, "psnAcctPay");
            this.MSettl.fundPaySumamt = getDecimalFee(jo, "fundPay");
            this.MSettl.deposit = getDecimalFee(jo, "deposit");
            //extData.preSetl块参数
            this.MSettl.clearingOrgan = JsonHelper.getDestValue(jo, "extData.preSetl.clr_optins");
            this.MSettl.clearingType = JsonHelper.getDestValue(jo, "extData.preSetl.clr_type");
            this.MSettl.clearingWay = JsonHelper.getDestValue(jo, "extData.preSetl.clr_way");
            this.MSettl.civilserviceAllowancePay = getDecimalFee(jo, "extData.preSetl.cvlserv_pay");
            this.MSettl.ownPayAmount = getDecimalFee(jo, "extData.preSetl.fulamt_ownpay_amt");
            this.MSettl.overLimitAmountmt = getDecimalFee(jo, "extData.preSetl.overlmt_selfpay");
            this.MSettl.preSelfPayAmount = getDecimalFee(jo, "extData.preSetl.preselfpay_amt");
            this.MSettl.inPolicyRangeAmount = getDecimalFee(jo, "extData.preSetl.inscp_scp_amt");
            this.MSettl.actualPayDeductible = getDecimalFee(jo, "extData.preSetl.act_pay_dedc");
            this.MSettl.healthInsurancePay = getDecimalFee(jo, "extData.preSetl.hifp_pay");
            this.MSettl.healthInsuranceRatio = getDecimalFee(jo, "extData.preSetl.pool_prop_selfpay");
            this.MSettl.enterpriseSupplementPay = getDecimalFee(jo, "extData.preSetl.hifes_pay");
            this.MSettl.seriousIllnessPay = getDecimalFee(jo, "extData.preSetl.hifmi_pay");
            this.MSettl.largeExpensesSupplementPay = getDecimalFee(jo, "extData.preSetl.hifob_pay");
            this.MSettl.medicalAssistPay = getDecimalFee(jo, "extData.preSetl.maf_pay");
            this.MSettl.hospitalPartAmount = getDecimalFee(jo, "extData.preSetl.hosp_part_amt");
            this.MSettl.otherPay = getDecimalFee(jo, "extData.preSetl.oth_pay");
            this.MSettl.personPaySumamt = getDecimalFee(jo, "extData.preSetl.psn_part_amt");
            this.MSettl.balance = getDecimalFee(jo, "extData.preSetl.balc");
            this.MSettl.accountMutualAidAmount = getDecimalFee(jo, "extData.preSetl.acct_mulaid_pay");
        }

        /// <summary>
        /// 为结算信息款赋值
        /// </summary>
        /// <param name="jo"></param>
        public void setSettlementsBy6301Rtn(JObject jo)
        {
            // Maps a 6301 SETLINFO block, which uses the center's snake_case keys. It replaces
            // both the settlement amounts and the patient demographics before updateSettlement
            // sends them. MSettl.payOrdId is left untouched, so the update still targets the order
            // given in the request.
            this.MSettl.settlID = JsonHelper.getDestValue(jo, "setl_id");
            this.MPat.psn_no = JsonHelper.getDestValue(jo, "psn_no");
            this.MPat.naty = JsonHelper.getDestValue(jo, "naty");
            this.MPat.age = JsonHelper.getDestValue(jo, "age");
            this.MPat.gend = JsonHelper.getDestValue(jo, "gend");
            this.MPat.certNO = JsonHelper.getDestValue(jo, "certno");
            this.MPat.brdy = JsonHelper.getDestValue(jo, "brdy");
            this.MPat.insuType = JsonHelper.getDestValue(jo, "insutype");
            this.MPat.psn_type = JsonHelper.getDestValue(jo, "psn_type");
            this.MPat.mdtrtcertType = JsonHelper.getDestValue(jo, "mdtrt_cert_type");
            this.MPat.medType = JsonHelper.getDestValue(jo, "med_type");
            this.MSettl.ordStas = JsonHelper.getDestValue(jo, "ordStas");
            this.MSettl.sumamt = getDecimalFee(jo, "medfee_sumamt");
            this.MSettl.personCashPay = getDecimalFee(jo, "psn_cash_pay");
            this.MSettl.accountPaySumamt = getDecimalFee(jo, "acct_pay");
            this.MSettl.fundPaySumamt = getDecimalFee(jo, "fund_pay_sumamt");
            this.MSettl.clearingOrgan = JsonHelper.getDestValue(jo, "clr_optins");
            this.MSettl.clearingType = JsonHelper.getDestValue(jo, "clr_type");
            this.MSettl.clearingWay = JsonHelper.getDestValue(jo, "clr_way");
            this.MSettl.civilserviceAllowancePay = getDecimalFee(jo, "cvlserv_pay");
            this.MSettl.ownPayAmount = getDecimalFee(jo, "fulamt_ownpay_amt");
            this.MSettl.overLimitAmountmt = getDecimalFee(jo, "overlmt_selfpay");
            this.MSettl.preSelfPayAmount = getDecimalFee(jo, "preselfpay_amt");
            this.MSettl.inPolicyRangeAmount = getDecimalFee(jo, "inscp_scp_amt");
            this.MSettl.actualPayDeductible = getDecimalFee(jo, "act_pay_dedc");
            this.MSettl.healthInsurancePay = getDecimalFee(jo, "hifp_pay");
            this.MSettl.healthInsuranceRatio = getDecimalFee(jo, "pool_prop_selfpay");
            this.MSettl.enterpriseSupplementPay = getDecimalFee(jo, "hifes_pay");
            this.MSettl.seriousIllnessPay = getDecimalFee(jo, "hifmi_pay");
            this.MSettl.largeExpensesSupplementPay = getDecimalFee(jo, "hifob_pay");
            this.MSettl.medicalAssistPay = getDecimalFee(jo, "maf_pay");
            this.MSettl.hospitalPartAmount = getDecimalFee(jo, "hosp_part_amt");
            this.MSettl.otherPay = getDecimalFee(jo, "oth_pay");
            this.MSettl.personPaySumamt = getDecimalFee(jo, "psn_part_amt");
            this.MSettl.balance = getDecimalFee(jo, "balc");
            this.MSettl.accountMutualAidAmount = getDecimalFee(jo, "acct_mulaid_pay");
        }

        /// <summary>
        /// 结算时把后台的参数赋给settlements
        /// </summary>
        public void setSettlementsByInPar()
        {
            // Seeds the settlement identity from the request before any trade runs. In the pay
            // flow, 6202 replaces these values; in confirmation they stay and identify the record
            // to update.
            this.MSettl.clearingWay = JsonHelper.getDestValue(joInsuAdmObj, "psnSetlway");
            this.MSettl.settlID = JsonHelper.getDestValue(joInsuAdmObj, "payOrdId");
            this.MSettl.payOrdId = JsonHelper.getDestValue(joInsuAdmObj, "payOrdId");
        }

        #endregion
        /// <summary>
        /// 获取his的基本信息(界面显示需要)
        /// </summary>
        /// <param name="outparam"></param>
        /// <returns></returns>
        public int GetPatientInfo(out string outparam)
        {
            // Loads HIS base info into MPat and builds the center patient-info request around the
            // HIS credential number. The out string holds the request JSON on success or the error
            // text on failure, and the finally block logs whichever it holds.
            string errMsg = "";
            outparam = "";
            try
            {
                JObject jo = new JObject();
                //基本信息获取
                if (hIS.GetHisPatBaseInfo(out errMsg) != 0)
                {
                    outparam = errMsg;
                    return -1;
                }
                JObject joOutPatInfo = JObject.Parse(errMsg);
                setPatientByHisBaseInfo(joOutPatInfo);

                //第一步医疗保障信息查询（获取险种）
                jo.Add("mdtrt_cert_type", "02");
                // Both mdtrt_cert_no and certno carry the HIS credential number, so this request
                // depends on setPatientByHisBaseInfo having just run.
                jo.Add("mdtrt_cert_no", MPat.certNO);
                jo.Add("card_sn", "");
                // begntime is the local time at which the request is built.
                jo.Add("begntime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                jo.Add("psn_cert_type", "01");
                jo.Add("certno", MPat.certNO);
                jo.Add("psn_name", MPat.name);
                JObject joData = new JObject();
                joData.Add("data", jo);
                outparam = joData.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                outparam = "GetPatientInfo:" + ex.Message;
                return -1;
            }
            finally
            {
                Global.writeLog("GetPatientInfo", "", outparam);
            }
        }
        /// <summary>
        /// 6201入参组装
        /// </summary>
        /// <param name="outparam"></param>
        /// <returns></returns>
        public int Get6201Inpar(out string outparam)
        {
            // Assembles the 6201 order request from a fresh HIS base-info read, the HIS diagnoses,
            // the HIS fees converted to insurance codes, insuAdmObj and the MPat values set by the
            // patient-info query. It has side effects the flow relies on: it refreshes MPat, fills
            // jaFee through GetFee and sets MSettl.settlTime.
            string errMsg = "";
            outparam = "";
            try
            {
                JObject jo = new JObject();
                //基本信息获取
                if (hIS.GetHisPatBaseInfo(out errMsg) != 0)
                {
                    outparam = errMsg;
                    return -1;
                }
                JObject joOutPatRtn = JObject.Parse(errMsg);
                setPatientByHisBaseInfo(joOutPatRtn);
                // The result block is parsed again on its own, so credNo, patName and credCode can
                // be read without the result prefix.
                JObject joOutPatInfo = JObject.Parse(JsonHelper.getDestValue(JObject.Parse(errMsg), "result"));
                //获取诊断信息
                if (getDiagnoses(out errMsg) != 0)
                {
                    outparam = errMsg;
                    return -1;
                }
                JObject joDiag = JObject.Parse(errMsg);
                // getDiagnoses has already reshaped the diagnoses into the camelCase diseinfoList,
                // which is sent unchanged below.
                JArray jaDiaginfo = JArray.Parse(JsonHelper.getDestValue(joDiag, "diseinfoList"));
                JObject joMdtrtinfo = JObject.Parse(JsonHelper.getDestValue(joDiag, "mdtrtinfo"));
                setPatientByDiagnoseInfo(joMdtrtinfo);
                //获取his费用信息
                if (GetFee(out errMsg) != 0)
                {
                    outparam = errMsg;
                    return -1;
                }
                // GetFee returns medfeeSumamt, chrgBchno and feedetailList; the rows are trimmed
                // in the loop below before sending.
                JObject joFeeRtn = JObject.Parse(errMsg);
                JArray jaFeedetail = JArray.Parse(JsonHelper.getDestValue(joFeeRtn, "feedetailList"));
                //收费项目最原始数据反馈到医保中心，方便查询
                for (int i = 0; i < jaFeedetail.Count; i++)
                {
                    //医保数据标准程序中处理
                    JObject joExpContent = new JObject();
                    // expContent captures the price and the single-dose text before sinDosDscr is
                    // removed, so these two lines must stay ahead of the Remove calls.
                    joExpContent.Add("act_purc_pric", jaFeedetail[i]["pric"]);
                    joExpContent.Add("sin_dos", jaFeedetail[i]["sinDosDscr"]);
                    ((JObject)jaFeedetail[i]).Remove("rxno");
                    ((JObject)jaFeedetail[i]).Remove("sinDosDscr");
                    ((JObject)jaFeedetail[i]).Remove("usedFrquDscr");
                    ((JObject)jaFeedetail[i]).Remove("prdDays");
                    ((JObject)jaFeedetail[i]).Remove("medcWayDscr");
                    ((JObject)jaFeedetail[i]).Remove("acordDeptCodg");
                    ((JObject)jaFeedetail[i]).Remove("acordDeptName");
                    ((JObject)jaFeedetail[i]).Remove("ordersDrCode");
                    ((JObject)jaFeedetail[i]).Remove("ordersDrName");
                    ((JObject)jaFeedetail[i]).Remove("tcmdrugUsedWay");
                    ((JObject)jaFeedetail[i]).Remove("etipFlag");
                    ((JObject)jaFeedetail[i]).Remove("etipHospCode");
                    ((JObject)jaFeedetail[i]).Remove("dscgTkdrugFlag");
                    ((JObject)jaFeedetail[i]).Remove("matnFeeFlag");
                    ((JObject)jaFeedetail[i]).Remove("initFeedetlSn");
                    ((JObject)jaFeedetail[i]).Remove("medType");
                    ((JObject)jaFeedetail[i]).Remove("memo");
                    ((JObject)jaFeedetail[i]).Remove("combNo");

                    // Stored as a JSON string rather than a nested object. It replaces the
                    // expContent that GetFee copied from the converted fee row.
                    jaFeedetail[i]["expContent"] = joExpContent.ToString();
                    // Every row's medType is replaced by the request's medType. psnNo comes from
                    // the patient-info query, so that query must run first.
                    jaFeedetail[i]["medType"] = JsonHelper.getDestValue(joInsuAdmObj, "medType");
                    jaFeedetail[i]["psnNo"] = MPat.psn_no;
                }

                jo.Add("orgCodg", Global.inf.hospitalNO);
                jo.Add("psnNo", MPat.psn_no);
                jo.Add("insutype", MPat.insuType);
                jo.Add("medOrgOrd", MPat.recordID);
                jo.Add("initRxOrd", JsonHelper.getDestValue(joInsuAdmObj, "initRxOrd"));
                jo.Add("rxCircFlag", JsonHelper.getDestValue(joInsuAdmObj, "rxCircFlag"));

                // Convert.ToDateTime throws on an empty or malformed begntime, which ends in the
                // catch. A begntime later than now is clamped to the current time. For example, a
                // registration time five minutes ahead of this machine's clock is sent as now.
                MSettl.settlTime = Convert.ToDateTime(JsonHelper.getDestValue(joMdtrtinfo, "begntime"));
                if (MSettl.settlTime.CompareTo(DateTime.Now) > 0) MSettl.settlTime = DateTime.Now;
                jo.Add("begntime", MSettl.settlTime.ToString("yyyy-MM-dd HH:mm:ss"));
                jo.Add("idNo", JsonHelper.getDestValue(joOutPatInfo, "credNo"));
                jo.Add("userName", JsonHelper.getDestValue(joOutPatInfo, "patName"));
                jo.Add("idType", JsonHelper.getDestValue(joOutPatInfo, "credCode"));
                jo.Add("ecToken", JsonHelper.getDestValue(joInsuAdmObj, "ecToken"));
                jo.Add("insuCode", Global.inf.areaCode);
                jo.Add("iptOtpNo", JsonHelper.getDestValue(joMdtrtinfo, "ipt_no"));
                jo.Add("atddrNo", JsonHelper.getDestValue(joMdtrtinfo, "atddr_no"));
                jo.Add("drName", JsonHelper.getDestValue(joMdtrtinfo, "chfpdr_name"));
                jo.Add("deptCode", JsonHelper.getDestValue(joMdtrtinfo, "adm_dept_codg"));
                jo.Add("deptName", JsonHelper.getDestValue(joMdtrtinfo, "adm_dept_name"));
                jo.Add("caty", "A10");//门诊医保，险种治疗一定是门诊，一级类型固定填A10级联
                jo.Add("medType", MPat.medType); //19）年的数据标准二级类型，上层已经做好转换
                jo.Add("feeType", JsonHelper.getDestValue(joInsuAdmObj, "feeType"));
                // medfeeSumamt is the total GetFee summed from det_item_fee_sumamt, passed on as
                // text.
                jo.Add("medfeeSumamt", JsonHelper.getDestValue(joFeeRtn, "medfeeSumamt"));
                jo.Add("acctUsedFlag", JsonHelper.getDestValue(joInsuAdmObj, "acctUsedFlag"));
                jo.Add("mainCondDscr", JsonHelper.getDestValue(joMdtrtinfo, "mainCondDscr"));
                jo.Add("diseCodg", JsonHelper.getDestValue(joMdtrtinfo, "diseCodg"));
                jo.Add("diseName", JsonHelper.getDestValue(joMdtrtinfo, "diseName"));
                jo.Add("psnSetlway", JsonHelper.getDestValue(joInsuAdmObj, "psnSetlway"));
                jo.Add("chrgBchno", JsonHelper.getDestValue(joFeeRtn, "chrgBchno"));
                jo.Add("gesoVal", JsonHelper.getDestValue(joMdtrtinfo, "gesoVal"));
                jo.Add("fetts", JsonHelper.getDestValue(joMdtrtinfo, "fetts"));
                jo.Add("fetusCnt", JsonHelper.getDestValue(joMdtrtinfo, "fetusCnt"));
                jo.Add("matnType", JsonHelper.getDestValue(joMdtrtinfo, "matnType"));
                jo.Add("expContent", JsonHelper.getDestValue(joInsuAdmObj, "expContent"));
                jo.Add("diseinfoList", jaDiaginfo);
                jo.Add("feedetailList", jaFeedetail);
                jo.Add("payAuthNo", JsonHelper.getDestValue(joInsuAdmObj, "payAuthNo"));
                jo.Add("uldLatlnt", JsonHelper.getDestValue(joInsuAdmObj, "uldLatlnt"));
                jo.Add("mdtrtCertType", JsonHelper.getDestValue(joInsuAdmObj, "mdtrtCertType"));
                jo.Add("insuplcAdmdvs", MPat.insuplc_admdvs);
                outparam = jo.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                outparam = "Get6201Inpar:" + ex.Message;
                return -1;
            }
            finally
            {
                // Logged in finally, so a success logs the request and a failure logs the error
                // text.
                Global.writeLog("Get6201Inpar", "", outparam);
            }
        }
        /// <summary>
        /// 6202入参组装
        /// </summary>
        /// <param name="joM6201Inpar"></param>
        /// <param name="outparam"></param>
        /// <returns></returns>
        public int Get6202Inpar(JObject joM6201Inpar, out string outparam)
        {
            // Builds the 6202 settlement request from the order identity MPat received from 6201,
            // plus chrgBchno copied from the 6201 request. chrgBchno is the only value read from
            // joM6201Inpar.
            outparam = "";
            try
            {
                JObject jo = new JObject();
                //key为6201出参，value为6202对应入参。
                jo.Add("payAuthNo", MPat.payAuthNo);
                jo.Add("payOrdId", MPat.payOrdId);
                jo.Add("payToken", MPat.payToken);
                jo.Add("orgCodg", Global.inf.hospitalNO);
                // orgBizSer is the local time to a ten-thousandth of a second: 14 date-time digits
                // plus 4 fraction digits, 18 characters in all. Two calls within the same tick of
                // that precision would produce the same value.
                jo.Add("orgBizSer", DateTime.Now.ToString("yyyyMMddHHmmssffff"));
                jo.Add("chrgBchno", JsonHelper.getDestValue(joM6201Inpar, "chrgBchno"));

                outparam = jo.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                outparam = "Get6202Inpar:" + ex.Message;
                return -1;
            }
            finally
            {
                Global.writeLog("Get6202Inpar", "", outparam);
            }
        }

        /// <summary>
        /// 6203入参组装
        /// </summary>
        /// <param name="outparam"></param>
        /// <returns></returns>
        public int Get6203Inpar(out string outparam)
        {
            // Builds the 6203 refund request from the stored settlement record found by visit and
            // pay order id. The refund amounts are that record's totals, and refdType is fixed to
            // ALL.
            string errMsg = "";
            outparam = "";
            try
            {
                JObject jo = new JObject();

                //查找his医保结算表
                if (QuerySettleInfo(out errMsg) != 0)
                {
                    outparam = errMsg;
                    return -1;
                }
                JObject joSettleRtn = JObject.Parse(errMsg);
                // Only the first matching row is used. With no row, the method fails with a fixed
                // message instead of letting Parse throw.
                string record = JsonHelper.getDestValue(joSettleRtn, "result.data[0]");
                if (string.IsNullOrEmpty(record))
                {
                    outparam = "没有查询到结算信息，请检查参数";
                    return -1;
                }
                JObject joRecord = JObject.Parse(record);

                // Side effect: cancleSettlement reads this value as the original settlement id.
                MPat.settlID = JsonHelper.getDestValue(joRecord, "SettlementID");

                //key为6203出参，value为6203对应入参。
                jo.Add("payOrdId", JsonHelper.getDestValue(joRecord, "PayOrdID"));
                jo.Add("appRefdSn", Utils.GetTradeNo());
                // A non-empty appRefdTime from the request is used as is. When it is empty,
                // Utils.GetDateTimeNow supplies the time.
                string appRefdTime = JsonHelper.getDestValue(joInsuAdmObj, "appRefdTime");
                if (string.IsNullOrEmpty(appRefdTime)) appRefdTime = Utils.GetDateTimeNow();
                jo.Add("appRefdTime", appRefdTime);
                // The amounts are copied as text from Sumamt, AccountPaySumamt, FundPaySumamt and
                // PersonCashPay. Nothing here checks that the parts add up to the total.
                jo.Add("totlRefdAmt", JsonHelper.getDestValue(joRecord, "Sumamt"));
                jo.Add("psnAcctRefdAmt", JsonHelper.getDestValue(joRecord, "AccountPaySumamt"));
                jo.Add("fundRefdAmt", JsonHelper.getDestValue(joRecord, "FundPaySumamt"));
                jo.Add("cashRefdAmt", JsonHelper.getDestValue(joRecord, "PersonCashPay"));
                jo.Add("ecToken", MPat.token);
                jo.Add("refdType", "ALL");
                jo.Add("expData", "");
                jo.Add("payAuthNo", MPat.payAuthNo);

                outparam = jo.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                outparam = "Get6203Inpar:" + ex.Message;
                return -1;
            }
            finally
            {
                Global.writeLog("Get6203Inpar", "", outparam);
            }
        }

        /// <summary>
        /// Loads the stored registration into MPat and builds the 6301 query from payOrdId,
        /// payToken and identity fields. idType is fixed to 01, while idNo comes from the
        /// registration's CertificateNO.
        /// </summary>
        public int Get6301Inpar(out string outparam)
        {
            outparam = "";
            try
            {
                //从HIS查询数据库取挂号信息
                string errMsg;
                if (mIS.queryRegisterInfo(4, out errMsg) != 0)
                {
                    outparam = errMsg;
                    return -1;
                }
                JObject joRegInfo = JObject.Parse(errMsg);
                setPatientByMiRegInfo(joRegInfo);

                // setPatientByMiRegInfo does not set payOrdId, so the payOrdId sent below is still
                // the one from the request.
                JObject jo = new JObject();
                //key为6301出参，value为6301对应入参。
                //查询医保退标业务入参示例
                jo.Add("payOrdId", MPat.payOrdId);
                jo.Add("payToken", MPat.payToken);
                jo.Add("orgCodg", Global.inf.hospitalNO);
                jo.Add("idNo", MPat.IDNO);
                jo.Add("userName", MPat.name);
                jo.Add("idType", "01");
                jo.Add("expData", "");

                outparam = jo.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                outparam = "Get6301Inpar:" + ex.Message;
                return -1;
            }
            finally
            {
                Global.writeLog("Get6301Inpar", "", outparam);
            }
        }


        /// <summary>
        /// Builds a refund-shaped request with the same keys as Get6203Inpar. It reads the
        /// settlement record from the reply's data element, fills payOrdId from SettlementID and
        /// takes cashRefdAmt from insuAdmObj's PersonCashPay.
        /// </summary>
        public int Get6401Inpar(out string outparam)
        {
            string errMsg = "";
            outparam = "";
            try
            {
                JObject jo = new JObject();

                //查找his医保结算表
                if (QuerySettleInfo(out errMsg) != 0)
                {
                    outparam = errMsg;
                    return -1;
                }
                JObject joSettleRtn = JObject.Parse(errMsg);
                JObject joRecord = JObject.Parse(JsonHelper.getDestValue(joSettleRtn, "data"));


                //key为6203出参，value为6203对应入参。
                jo.Add("payOrdId", JsonHelper.getDestValue(joRecord, "SettlementID"));
                jo.Add("appRefdSn", JsonHelper.getDestValue(joRecord, ""));
                jo.Add("appRefdTime", JsonHelper.getDestValue(joRecord, ""));
                jo.Add("totlRefdAmt", JsonHelper.getDestValue(joRecord, "Sumamt"));
                jo.Add("psnAcctRefdAmt", JsonHelper.getDestValue(joRecord, "AccountPaySumamt"));
                jo.Add("fundRefdAmt", JsonHelper.getDestValue(joRecord, "FundPaySumamt"));
                jo.Add("cashRefdAmt", JsonHelper.getDestValue(joInsuAdmObj, "PersonCashPay"));
                jo.Add("ecToken", MPat.token);
                jo.Add("refdType", "ALL");
                jo.Add("expData", "");
                jo.Add("payAuthNo", MPat.payAuthNo);

                outparam = jo.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                outparam = "Get6203Inpar:" + ex.Message;
                return -1;
            }
            finally
            {
                Global.writeLog("Get6203Inpar", "", outparam);
            }
        }

        /// <summary>
        /// Fetches the HIS diagnoses for MPat and reshapes them for 6201. Each diseinfo row becomes
        /// a camelCase entry with valiFlag 1, and mdtrtinfo passes through unchanged. The result
        /// JSON is returned through errMsg, the same slot that carries failure text.
        /// </summary>
        public int getDiagnoses(out string errMsg)
        {
            errMsg = "";
            try
            {
                string outPar = "";
                if (hIS.getPatDiagnoses(MPat, out outPar) != 0) return -1;
                JObject joReturn = JObject.Parse(outPar);
                JObject joMdtrtinfo = JObject.Parse(JsonHelper.getDestValue(joReturn, "mdtrtinfo"));
                JArray jaHisDiseinfo = JArray.Parse(JsonHelper.getDestValue(joReturn, "diseinfo"));
                JArray jaDiseinfo = new JArray();
                // An empty diseinfo array yields an empty diseinfoList. A missing one makes
                // JArray.Parse throw, which ends in the catch.
                for (int i = 0; i < jaHisDiseinfo.Count; i++)
                {
                    JObject jo = new JObject();
                    jo.Add("diagType", jaHisDiseinfo[i]["diag_type"]);
                    jo.Add("diagSrtNo", jaHisDiseinfo[i]["diag_srt_no"]);
                    jo.Add("diagCode", jaHisDiseinfo[i]["diag_code"]);
                    jo.Add("diagName", jaHisDiseinfo[i]["diag_name"]);
                    jo.Add("diagDept", jaHisDiseinfo[i]["diag_dept"]);
                    jo.Add("diseDorNo", jaHisDiseinfo[i]["dise_dor_no"]);
                    jo.Add("diseDorName", jaHisDiseinfo[i]["dise_dor_name"]);
                    jo.Add("diagTime", jaHisDiseinfo[i]["diag_time"]);
                    jo.Add("valiFlag", "1");
                    jaDiseinfo.Add(jo);
                }
                JObject joDiagnoses = new JObject();
                joDiagnoses.Add("diseinfoList", jaDiseinfo);
                joDiagnoses.Add("mdtrtinfo", joMdtrtinfo);
                outPar = joDiagnoses.ToString();
                errMsg = outPar;
                return 0;
            }
            catch (Exception ex)
            {
                errMsg = "getDiagnoses:" + ex.Message;
                return -1;
            }
        }
        /// <summary>
        /// Reads the HIS fees for MPat, converts them to insurance codes and builds the camelCase
        /// fee list for 6201 with a recomputed total. The converted rows are also cloned into jaFee
        /// before the loop, so the reshaping below never reaches that copy.
        /// </summary>
        private int GetFee(out string outparam)
        {
            string errMsg;
            string chrgBchno = "";
            JObject joFee = new JObject();
            JObject joFeeRtn = new JObject();
            JArray jaFeeList = new JArray();
            try
            {
                if (hIS.getHisFee(MPat, out errMsg) != 0)
                {
                    outparam = errMsg;
                    return -1;
                }
                joFeeRtn = JObject.Parse(errMsg);
                JObject joRecipeRtn = JObject.Parse(errMsg);
                // On failure the conversion's own message is already in outparam.
                if (mIS.convertHisFeeWithInsuCodeOfMobilePay(MPat, joRecipeRtn, out outparam) != 0)
                {
                    return -1;
                }
                JArray jaFeeInfo = JArray.Parse(JsonHelper.getDestValue(JObject.Parse(outparam), "data"));
                this.jaFee = (JArray)jaFeeInfo.DeepClone();
                // The total is the sum of det_item_fee_sumamt, not cnt times pric. For example,
                // rows of 12.50 and 7.30 give a medfeeSumamt of 19.80, whatever their counts and
                // prices.
                Decimal sum = 0;
                for (int i = 0; i < jaFeeInfo.Count; i++)
                {
                    // A row missing cnt, pric or det_item_fee_sumamt throws here, so one bad row
                    // fails the whole fee read.
                    Decimal cnt = Decimal.Parse(jaFeeInfo[i]["cnt"].ToString());
                    Decimal pric = Decimal.Parse(jaFeeInfo[i]["pric"].ToString());
                    Decimal feeSum = Decimal.Parse(jaFeeInfo[i]["det_item_fee_sumamt"].ToString());
                    sum = sum + feeSum;
                    JObject joFeeDetail = new JObject();
                    joFeeDetail.Add("feedetlSn", jaFeeInfo[i]["feedetl_sn"]);
                    // chrgBchno is overwritten on each row, so the value returned is the last
                    // row's. With no rows it stays empty and the total is 0.00.
                    chrgBchno = jaFeeInfo[i]["chrg_bchno"].ToString();
                    joFeeDetail.Add("chrgBchno", jaFeeInfo[i]["chrg_bchno"]);
                    joFeeDetail.Add("diseCodg", "");
                    joFeeDetail.Add("rxno", jaFeeInfo[i]["rxno"]);
                    joFeeDetail.Add("rxCircFlag", jaFeeInfo[i]["rx_circ_flag"]);
                    joFeeDetail.Add("feeOcurTime", jaFeeInfo[i]["fee_ocur_time"]);
                    joFeeDetail.Add("medListCodg", jaFeeInfo[i]["med_list_codg"]);
                    joFeeDetail.Add("medinsListCodg", jaFeeInfo[i]["medins_list_codg"]);
                    // Fixed formats: a fee of 12.5 becomes 12.50, a count of 2 becomes 2.0000, and
                    // a price of 6.25 becomes 6.250000.
                    joFeeDetail.Add("detItemFeeSumamt", feeSum.ToString("#0.00"));
                    joFeeDetail.Add("cnt", cnt.ToString("#0.0000"));
                    joFeeDetail.Add("pric", pric.ToString("#0.000000"));
                    joFeeDetail.Add("sinDosDscr", jaFeeInfo[i]["sin_dos_dscr"]);
                    joFeeDetail.Add("usedFrquDscr", jaFeeInfo[i]["used_frqu_dscr"]);
                    joFeeDetail.Add("prdDays", jaFeeInfo[i]["prd_days"]);
                    joFeeDetail.Add("medcWayDscr", jaFeeInfo[i]["medc_way_dscr"]);
                    joFeeDetail.Add("bilgDeptCodg", jaFeeInfo[i]["bilg_dept_codg"]);
                    joFeeDetail.Add("bilgDeptName", jaFeeInfo[i]["bilg_dept_name"]);
                    joFeeDetail.Add("bilgDrCodg", jaFeeInfo[i]["bilg_dr_codg"]);
                    joFeeDetail.Add("bilgDrName", jaFeeInfo[i]["bilg_dr_name"]);
                    joFeeDetail.Add("acordDeptCodg", jaFeeInfo[i]["acord_dept_codg"]);//医嘱项执行科室编码
                    joFeeDetail.Add("acordDeptName", jaFeeInfo[i]["acord_dept_name"]);//医嘱项执行科室名称
                    joFeeDetail.Add("ordersDrCode", jaFeeInfo[i]["orders_dr_code"]);//开单医生代码
                    joFeeDetail.Add("ordersDrName", jaFeeInfo[i]["orders_dr_name"]);//开单医生姓名
                    joFeeDetail.Add("hospApprFlag", jaFeeInfo[i]["hosp_appr_flag"]);//医院审批标志
                    joFeeDetail.Add("tcmdrugUsedWay", jaFeeInfo[i]["tcmdrug_used_way"]);//中药使用方式（1 煎服2 外用3 其它）
                    joFeeDetail.Add("etipFlag", jaFeeInfo[i]["etip_flag"]);//外检标志（1 是 0 否）
                    joFeeDetail.Add("etipHospCode", jaFeeInfo[i]["etip_hosp_code"]);//外检医院编码
                    joFeeDetail.Add("dscgTkdrugFlag", jaFeeInfo[i]["dscg_tkdrug_flag"]);//出院带药标志（1 是 0 否）
                    joFeeDetail.Add("matnFeeFlag", jaFeeInfo[i]["matn_fee_flag"]);//生育费用标志（1 是 0 否）
                    joFeeDetail.Add("initFeedetlSn", jaFeeInfo[i]["init_feedetl_sn"]);//原费用序号
                    joFeeDetail.Add("drordNo", jaFeeInfo[i]["drord_no"]);//医嘱号
                    joFeeDetail.Add("medType", jaFeeInfo[i]["med_type"]);//医疗类别
                    joFeeDetail.Add("memo", "");//备注
                    joFeeDetail.Add("expContent", jaFeeInfo[i]["expContent"]);
                    joFeeDetail.Add("medListName", jaFeeInfo[i]["medins_list_name"]);
                    joFeeDetail.Add("medListSpc", jaFeeInfo[i]["med_list_spc"]);
                    joFeeDetail.Add("combNo", jaFeeInfo[i]["comb_no"]);//组合号
                    jaFeeList.Add(joFeeDetail);
                }
                joFee.Add("medfeeSumamt", sum.ToString("#0.00"));
                joFee.Add("chrgBchno", chrgBchno);
                joFee.Add("feedetailList", jaFeeList);
                outparam = joFee.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                outparam = "获取费用异常：" + ex.Message;
                // joFee is filled only after the loop, so when the failure happens inside the
                // loop, the log shows an empty object.
                Global.writeLog("GetFee", joFee.ToString(), "获取费用异常：" + ex.Message);
                return -1;
            }
        }


        /// <summary>
        /// Checks that the fund, personal account, personal cash and hospital parts in MSettl add
        /// up exactly to the total, and returns the five amounts as JSON. The values come from
        /// MSettl as set by the 6202 reply, not from jo.
        /// </summary>
        public int sumInsuRtnSettlInfo(JObject jo, out JObject joSumFee, out string errMsg)
        {
            joSumFee = new JObject();
            errMsg = "";
            try
            {
                Decimal fundPaySumamt = 0, accountPaySumamt = 0, personCashpay = 0, HospitalPartAmount = 0, sumamt = 0;//新增机构补助
                fundPaySumamt = this.MSettl.fundPaySumamt;
                accountPaySumamt = this.MSettl.accountPaySumamt;
                personCashpay = this.MSettl.personCashPay;
                HospitalPartAmount = this.MSettl.hospitalPartAmount;
                sumamt = this.MSettl.sumamt;
                joSumFee.Add("sumamt", sumamt);
                joSumFee.Add("ybAmt", fundPaySumamt);
                joSumFee.Add("psnAcctAmt", accountPaySumamt);
                joSumFee.Add("hospAmt", HospitalPartAmount);
                joSumFee.Add("psnCashAmt", personCashpay);
                // Uses exact decimal equality. A total of 100.00 with 60.00 + 10.00 + 30.00 + 0
                // passes. With 60.00 + 10.00 + 29.99 + 0 it fails, and the message lists each
                // part. Missing amounts have already become 0 in getDecimalFee.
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
                // An exception returns 1 rather than -1. Callers test for nonzero, so both count
                // as failure.
                return 1;
            }
        }

        /// <summary>
        /// Reads a decimal at a JSON path and never throws. "" gives 0 and "12.5" gives 12.5.
        /// Unparsable text such as "abc" is logged and also gives 0, so downstream a bad amount
        /// looks the same as a zero.
        /// </summary>
        private Decimal getDecimalFee(JObject jo, string path)
        {
            try
            {
                string val = JsonHelper.getDestValue(jo, path);
                if (val == "") return Decimal.Zero;
                return Decimal.Parse(val);
            }
            catch (Exception ex)
            {
                Global.writeLog("getFee异常：" + ex.Message);
                return Decimal.Zero;
            }

        }

        /// <summary>
        /// 将医保返回值返回给iris
        /// </summary>
        /// <param name="joReg"></param>
        /// <param name="joSettl"></param>
        /// <param name="outParam"></param>
        /// <returns></returns>
        public int returnMPSettlementInfo(JObject joReg, JObject joSettl, out string outParam)
        {
            // Reports the settlement to HIS and builds the caller's final output. The sum check
            // runs first, so an unbalanced settlement is not sent to HIS, although saveSettlement
            // has already stored it.
            try
            {
                string errMsg;
                JObject joIrisOut = new JObject();
                JObject joSumSetlInfo = new JObject();
                if(this.sumInsuRtnSettlInfo(joSettl,out joSumSetlInfo,out errMsg)!=0)
                {
                    outParam = "返回结算结果给HIS失败，请联系管理员！" + errMsg;
                    return -1;
                }
                //传入给poc的医保入参，用于接收出参
                joIrisOut.Add("settleInfo", joSettl);
                joIrisOut.Add("updateUserID", Global.user.ID);
                joIrisOut.Add("regInfo", joReg);
                joIrisOut.Add("middleSettleFlag", "");
                //院外登记时用得到此参数
                joIrisOut.Add("interfaceDr", Global.inf.interfaceDr); //医保接口服务dr
                // This local joParam hides the field of the same name. It carries only admID,
                // billID and recordID from MPat.
                JObject joParam = new JObject();
                joParam.Add("admID", MPat.adm_Dr); //就诊dr
                joParam.Add("billID", MPat.billID); //计费标记ID
                joParam.Add("recordID", MPat.recordID);//医保流水号

                joIrisOut.Add("hisInfo", joParam);
                joIrisOut.Add("psn_type", MPat.psn_type);
                joIrisOut.Add("mobilePayFlag", "Y");
                joIrisOut.Add("sumFeeObj", joSumSetlInfo);//iris版本升级添加
                joIrisOut.Add("mdtrtinfo", this.MPat.mdtrtID);

                // setIrisInpar wraps the report with its interface code, and parseIrisRtnValue
                // decides whether HIS accepted it.
                JObject joOutput = invoker.invokeHISService(JsonHelper.setIrisInpar("05110018", joIrisOut).ToString(), "返回移动支付结算结果给HIS");
                //返回 His数据
                if (JsonHelper.parseIrisRtnValue(joOutput, out errMsg) != 0)
                {
                    outParam = "返回移动支付结算结果给HIS失败，请联系管理员！" + errMsg;
                    return -1;
                }
                // After HIS accepts, the summed amounts are extended with payAuthNo, payOrdId,
                // uldLatlnt, the hospital number, recordID and mdtrtId. They then replace the
                // reply's result, which becomes outParam.
                joSumSetlInfo.Add("payAuthNo", this.MPat.payAuthNo);
                joSumSetlInfo.Add("payOrdId", this.MPat.payOrdId);
                joSumSetlInfo.Add("setlLatlnt", this.MPat.uldLatlnt);
                joSumSetlInfo.Add("org_no", Global.inf.hospitalNO);
                joSumSetlInfo.Add("medOrgOrd", this.MPat.recordID);
                joSumSetlInfo.Add("mdtrtId", this.MPat.mdtrtID);
                // gmt_out_create is the visit start time chosen in Get6201Inpar, clamped to now;
                // it is not the time of settlement.
                joSumSetlInfo.Add("gmt_out_create", this.MSettl.settlTime.ToString("yyyy-MM-dd HH:mm:ss"));
                joOutput["result"] = joSumSetlInfo;

                outParam = joOutput.ToString();
                return 0;
            }
            catch (Exception ex)
            {

                outParam = "返回移动支付结算结果给HIS出现异常：！" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Finds the stored settlements for this hospital, admission type 3, visit and pay order id
        /// by sending a SQL string to DynamicQuerySettlInfo. On success errMsg holds the full
        /// reply, whose rows Get6203Inpar reads at result.data[0].
        /// </summary>
        public int QuerySettleInfo(out string errMsg)
        {
            errMsg = "";
            try
            {

                string sqlStr = "SELECT * FROM BS_MedInsuSettlement WHERE Hospital_Dr=  " + Global.inf.hospitalDr.ToString();
                // The numeric ids go in as numbers. The pay order id is quoted with any single
                // quotes doubled, so a'b becomes 'a''b', and a null id becomes an empty string.
                sqlStr = sqlStr + " and AdmType = 3 and Adm_Dr= " + MPat.adm_Dr.ToString() + " and PayOrdID= '" + (MPat.payOrdId ?? "").Replace("'", "''") + "'";
                JObject param = new JObject();
                param.Add("sqlStr", sqlStr);
                JObject joOutput = mIS.DynamicQuerySettlInfo(param);
                if (JsonHelper.parseIrisRtnValue(joOutput, out errMsg) != 0)
                {
                    return -1;
                }
                errMsg = joOutput.ToString();
                return 0;

            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return -1;
            }

        }
        /// <summary>
        /// 插入患者该次就诊参保信息
        /// </summary>
        /// <param name="outParam"></param>
        /// <returns></returns>
        private int insertPatCurInsuInfo(out string outParam)
        {
            // Stores this visit's insurance identity on the insurance platform, keyed by hospital,
            // interface, admission and mdtrt id. Several fields are sent empty, and only those
            // MPat holds are filled.
            JObject joPar = new JObject();
            string errMsg = "";
            try
            {

                joPar.Add("HospitalDr", Global.inf.hospitalDr);
                joPar.Add("InterfaceDr", Global.inf.interfaceDr);
                joPar.Add("AdmID", MPat.adm_Dr); //医保登记返回值
                joPar.Add("PatientName", MPat.name);
                joPar.Add("PersonalNO", MPat.psn_no);
                joPar.Add("MdtrtID", MPat.mdtrtID);
                joPar.Add("PsnCertType", "");
                joPar.Add("PsnCertNO", MPat.certNO);
                joPar.Add("Gend", MPat.gend);
                joPar.Add("Naty", "");
                joPar.Add("Brdy", MPat.brdy);
                joPar.Add("Age", MPat.age);
                joPar.Add("Balc", MPat.balc);//选填
                joPar.Add("Insutype", MPat.insuType);
                joPar.Add("PsnType", MPat.psn_type);
                joPar.Add("PsnInsuStas", ""); 
                joPar.Add("PsnInsuDate", "");
                joPar.Add("PausInsuDate", "");
                joPar.Add("Cvlservflag", "");
                joPar.Add("insuplcAdmdvs", MPat.insuplc_admdvs);
                joPar.Add("EmpName", MPat.emp_name);//选填
                joPar.Add("PsnIdettype", "");
                joPar.Add("PsnTypeLv", ""); //选填
                joPar.Add("IdetBegntime", "");//选填
                joPar.Add("IdetEndtime", "");//选填
                // An empty user id is replaced by "0" in Global.user itself, so later requests
                // that read Global.user.ID also send 0.
                if (string.IsNullOrEmpty(Global.user.ID))
                    Global.user.ID = "0";
                joPar.Add("updateUserID", Global.user.ID);
                string interfaceId = "09010070";
                string inPar = JsonHelper.setIrisInpar(interfaceId, joPar).ToString();
                JObject joOutPat = invoker.invokeInsuService(inPar, "插入患者该次就诊参保信息");
                if (JsonHelper.parseIrisRtnValue(joOutPat, out errMsg) != 0)
                {
                    outParam = errMsg;
                    return -1;
                }
                outParam = joOutPat.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                outParam = "医保平台插入患者该次就诊参保信息：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 保存登记信息
        /// </summary>
        /// <param name="outParam"></param>
        /// <returns></returns>
        private int saveRegisterInfo(out string outParam)
        {
            // Stores the registration for this visit with payOrdId and payToken.
            // setPatientByMiRegInfo reads registration fields with these same names: PersonalNO,
            // CertificateNO, payToken and InsuranceAreaCode.
            JObject joPar = new JObject();
            string errMsg = "";
            try
            {

                joPar.Add("HospitalDr", Global.inf.hospitalDr);
                joPar.Add("InterfaceDr", Global.inf.interfaceDr);
                joPar.Add("AdmDr", MPat.adm_Dr); //医保登记返回值
                joPar.Add("PatientName", MPat.name);
                joPar.Add("PersonalNO", MPat.psn_no);
                joPar.Add("InsuRegID", MPat.mdtrtID);
                // RegDate and OccurTime are the local time at which the request is built.
                joPar.Add("RegDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                joPar.Add("InsuType", MPat.insuType);
                joPar.Add("CertificateType", MPat.certType);
                joPar.Add("CertificateNO", MPat.certNO);
                joPar.Add("MedicalType", MPat.medType);
                joPar.Add("AttendDoctorNO", MPat.admAttendDoctorNO); //医师编码RenCode
                joPar.Add("ChiefPhyDocName", ""); //主任医师编码NextRenCode
                joPar.Add("AdmInDiagDesc", ""); //入院诊断疾病名称
                joPar.Add("AdmInDepCode", MPat.AdmInDepCode); //就诊科室编码DepCode
                joPar.Add("AdmInDepName", ""); //就诊科室名称
                joPar.Add("AdmBed", "");
                joPar.Add("MainDiagCode", MPat.admDiagCode);
                joPar.Add("MainDiagName", MPat.admDiagName);
                joPar.Add("MainConditionDesc", "");
                joPar.Add("DiseasecCode", ""); //病种code
                joPar.Add("DiseasecName", ""); //病种名称
                joPar.Add("OperationCode", ""); //手术代码
                joPar.Add("OperationName", ""); //手术名称
                joPar.Add("DiseasecTypeCode", ""); //病种类型编码
                joPar.Add("InsuranceAreaCode", MPat.insuplc_admdvs);
                joPar.Add("TreatmentAreaCode", Global.inf.areaCode);
                joPar.Add("payOrdId", MPat.payOrdId);
                joPar.Add("payToken", MPat.payToken);
                joPar.Add("RegState", "1");
                joPar.Add("ValidFlag", "1");//选填
                joPar.Add("Type", "4");
                joPar.Add("updateUserID", Global.user.ID);
                joPar.Add("msgid", Global.curEvt.msgid);
                joPar.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                string interfaceId = "09010044";
                string inPar = JsonHelper.setIrisInpar(interfaceId, joPar).ToString();
                JObject joOutPat = invoker.invokeInsuService(inPar, "新增门诊登记信息");
                if (JsonHelper.parseIrisRtnValue(joOutPat, out errMsg) != 0)
                {
                    // On failure the whole reply is returned, not the parsed message.
                    outParam = joOutPat.ToString();
                    return -1;
                }
                outParam = joOutPat.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                outParam = "保存门诊登记信息异常：" + ex.Message;
                return -1;
            }
        }
        /// <summary>
        /// 插入结算信息
        /// </summary>
        /// <param name="outParam"></param>
        /// <returns></returns>
        public int saveSettlement(out string outParam)
        {
            // Inserts the settlement held in MSettl and MPat on the insurance platform. On success
            // outParam is the request that was sent, not the reply.
            JObject joPar = new JObject();
            string errMsg = "";
            try
            {
                JObject joInpar = new JObject();
                joInpar.Add("HospitalDr", Global.inf.hospitalDr);
                joInpar.Add("admID", MPat.adm_Dr); //医保登记返回值
                joInpar.Add("mdtrt_id", MPat.mdtrtID);
                // After setSettlementsBy6202Rtn, setl_id and pay_ord_id both carry the pay order
                // id.
                joInpar.Add("setl_id", MSettl.settlID);
                joInpar.Add("pay_ord_id", MSettl.payOrdId);
                joInpar.Add("psn_no", MPat.psn_no);
                joInpar.Add("psn_name", MPat.name);
                joInpar.Add("certno", MPat.certNO);
                joInpar.Add("gend", MPat.gend);
                joInpar.Add("naty", MPat.naty);
                joInpar.Add("brdy", MPat.brdy);
                joInpar.Add("age", MPat.age);
                joInpar.Add("insutype", MPat.insuType);
                joInpar.Add("psn_type", MPat.psn_type);
                joInpar.Add("cvlserv_flag", "");
                // setl_time is the time of saving, which is separate from MSettl.settlTime.
                joInpar.Add("setl_time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                joInpar.Add("mdtrt_cert_type", MPat.mdtrtcertType);
                joInpar.Add("med_type", MPat.medType);
                joInpar.Add("medfee_sumamt", MSettl.sumamt);
                joInpar.Add("fulamt_ownpay_amt", MSettl.ownPayAmount);
                joInpar.Add("overlmt_selfpay", MSettl.overLimitAmountmt);
                joInpar.Add("preselfpay_amt", MSettl.preSelfPayAmount);
                joInpar.Add("inscp_scp_amt", MSettl.inPolicyRangeAmount);
                joInpar.Add("act_pay_dedc", MSettl.actualPayDeductible);
                joInpar.Add("hifp_pay", MSettl.healthInsurancePay);
                joInpar.Add("pool_prop_selfpay", MSettl.healthInsuranceRatio);
                joInpar.Add("cvlserv_pay", MSettl.civilserviceAllowancePay);
                joInpar.Add("hifes_pay", MSettl.enterpriseSupplementPay);
                joInpar.Add("hifmi_pay", MSettl.seriousIllnessPay);
                joInpar.Add("hifob_pay", MSettl.largeExpensesSupplementPay);
                joInpar.Add("maf_pay", MSettl.medicalAssistPay);
                joInpar.Add("hosp_part_amt", MSettl.hospitalPartAmount);
                joInpar.Add("oth_pay", MSettl.otherPay);
                joInpar.Add("fund_pay_sumamt", MSettl.fundPaySumamt);
                joInpar.Add("psn_part_amt", MSettl.personPaySumamt);
                joInpar.Add("acct_pay", MSettl.accountPaySumamt);
                joInpar.Add("psn_cash_pay", MSettl.personCashPay);
                joInpar.Add("balc", MSettl.balance);//选填
                joInpar.Add("acct_mulaid_pay", MSettl.accountMutualAidAmount);//选填
                joInpar.Add("medins_setl_id", "");
                joInpar.Add("clr_optins", MSettl.clearingOrgan);
                joInpar.Add("clr_way", MSettl.clearingWay);
                joInpar.Add("clr_type", MSettl.clearingType);
                joInpar.Add("ValidFlag", 1);
                joInpar.Add("BillType", 1);
                joInpar.Add("msgid", Global.curEvt.msgid);
                joInpar.Add("admType", "3"); //选填
                joInpar.Add("billID", MPat.billID);//选填
                joInpar.Add("recordID", MPat.recordID);//选填
                joInpar.Add("interfaceDr", Global.inf.interfaceDr);
                joInpar.Add("insuplc_admdvs", MPat.insuplc_admdvs);
                joInpar.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));//选填
                joInpar.Add("HospitalizationsDays", MSettl.hospitalizationsDays);
                joInpar.Add("HospitalizationsTimes", MSettl.hospitalizationsTimes);
                joInpar.Add("HISAdmTime", MSettl.hisAdmTime);
                joInpar.Add("HISDischargeTime", MSettl.hisDischargeTime);
                joInpar.Add("updateUserID", Global.user.ID);
                joInpar.Add("ConfirmFlag", MSettl.confirmFlag);//中心是否已确认结算标志 

                string interfaceId = "09010051";
                string inPar = JsonHelper.setIrisInpar(interfaceId, joInpar).ToString();
                JObject joOutPat = invoker.invokeInsuService(inPar, "插入结算信息");
                if (JsonHelper.parseIrisRtnValue(joOutPat, out errMsg) != 0)
                {
                    outParam = errMsg;
                    return -1;
                }
                outParam = joInpar.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                outParam = "插入结算信息：" + ex.Message;
                return -1;
            }
        }


        /// <summary>
        /// 更新结算信息
        /// </summary>
        /// <param name="outParam"></param>
        /// <returns></returns>
        public int updateSettlement(out string outParam)
        {
            // Rewrites the stored settlement with the current MSettl and MPat values, using
            // PascalCase keys. The request is labelled as an update by order number, and PayOrdID
            // is taken from MSettl.payOrdId.
            JObject joPar = new JObject();
            string errMsg = "";
            try
            {
                JObject joInpar = new JObject();
                joInpar.Add("HospitalDr", Global.inf.hospitalDr);
                joInpar.Add("AdmDr", MPat.adm_Dr); //医保登记返回值
                joInpar.Add("MdtrtID", MPat.mdtrtID);
                joInpar.Add("SettlementID", MSettl.settlID);
                joInpar.Add("PayOrdID", MSettl.payOrdId); 
                joInpar.Add("PersonnelNO", MPat.psn_no);
                joInpar.Add("PatientName", MPat.name);
                joInpar.Add("CertificateNO", MPat.certNO);
                joInpar.Add("Gender", MPat.gend);
                joInpar.Add("Nation", MPat.naty);
                joInpar.Add("BirthDay", MPat.brdy);
                joInpar.Add("Age", MPat.age);
                joInpar.Add("InsuranceType", MPat.insuType);
                joInpar.Add("PersonType", MPat.psn_type);
                joInpar.Add("CivilserviceFlag", "");
                joInpar.Add("SettlementDateTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                joInpar.Add("MdtrtCertType", MPat.mdtrtcertType);
                joInpar.Add("MedicalType", MPat.medType);
                joInpar.Add("Sumamt", MSettl.sumamt);
                joInpar.Add("OwnPayAmount", MSettl.ownPayAmount);
                joInpar.Add("OverLimitAmount", MSettl.overLimitAmountmt);
                joInpar.Add("PreSelfPayAmount", MSettl.preSelfPayAmount);
                joInpar.Add("InPolicyRangeAmount", MSettl.inPolicyRangeAmount);
                joInpar.Add("ActualPayDeductible", MSettl.actualPayDeductible);
                joInpar.Add("HealthInsurancePay", MSettl.healthInsurancePay);
                joInpar.Add("HealthInsuranceRatio", MSettl.healthInsuranceRatio);
                joInpar.Add("CivilserviceAllowancePay", MSettl.civilserviceAllowancePay);
                joInpar.Add("EnterpriseSupplementPay", MSettl.enterpriseSupplementPay);
                joInpar.Add("SeriousIllnessPay", MSettl.seriousIllnessPay);
                joInpar.Add("LargeExpensesSupplementPay", MSettl.largeExpensesSupplementPay);
                joInpar.Add("MedicalAssistPay", MSettl.medicalAssistPay);
                joInpar.Add("HospitalPartAmount", MSettl.hospitalPartAmount);
                joInpar.Add("OtherPay", MSettl.otherPay);
                joInpar.Add("FundPaySumamt", MSettl.fundPaySumamt);
                joInpar.Add("PersonPaySumamt", MSettl.personPaySumamt);
                joInpar.Add("AccountPaySumamt", MSettl.accountPaySumamt);
                joInpar.Add("PersonCashPay", MSettl.personCashPay);
                joInpar.Add("Balance", MSettl.balance);//选填
                joInpar.Add("AccountMutualAidAmount", MSettl.accountMutualAidAmount);//选填
                joInpar.Add("OrganSettlementID", "");
                joInpar.Add("ClearingOrgan", MSettl.clearingOrgan);
                joInpar.Add("ClearingWay", MSettl.clearingWay);
                joInpar.Add("ClearingType", MSettl.clearingType);
                joInpar.Add("ValidFlag", 1);
                joInpar.Add("BillType", 1);
                joInpar.Add("ConfirmFlag", MSettl.confirmFlag);//中心是否已确认结算标志 
                joInpar.Add("MSGID", Global.curEvt.msgid);
                joInpar.Add("AdmType", "3"); //选填
                joInpar.Add("BillID", MPat.billID);//选填
                joInpar.Add("RecordID", MPat.recordID);//选填
                joInpar.Add("InterfaceDr", Global.inf.interfaceDr);
                joInpar.Add("InsuranceAreaCode", MPat.insuplc_admdvs);
                joInpar.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));//选填
                joInpar.Add("HospitalizationsDays", MSettl.hospitalizationsDays);
                joInpar.Add("HospitalizationsTimes", MSettl.hospitalizationsTimes);
                joInpar.Add("HISAdmTime", MSettl.hisAdmTime);
                joInpar.Add("HISDischargeTime", MSettl.hisDischargeTime);
                joInpar.Add("updateUserID", Global.user.ID);


                string interfaceId = "09010089";
                string inPar = JsonHelper.setIrisInpar(interfaceId, joInpar).ToString();
                JObject joOutPat = invoker.invokeInsuService(inPar, "通过订单号更新结算信息");
                if (JsonHelper.parseIrisRtnValue(joOutPat, out errMsg) != 0)
                {
                    outParam = errMsg;
                    return -1;
                }
                outParam = joInpar.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                outParam = "插入结算信息：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 取消结算信息
        /// </summary>
        /// <param name="newSettlID"></param>
        /// <param name="outParam"></param>
        /// <returns></returns>
        public int cancleSettlement(string newSettlID,out string outParam)
        {
            // Marks the stored settlement as cancelled. It links the original setl_id,
            // MPat.settlID as set by Get6203Inpar, to the refund's new setl_id. Success returns a
            // fixed code-0 message.
            JObject joPar = new JObject();
            string errMsg = "";
            try
            {
                joPar.Add("HospitalDr", Global.inf.hospitalDr);
                joPar.Add("InterfaceDr", Global.inf.interfaceDr);
                joPar.Add("admID", MPat.adm_Dr); //医保登记返回值
                joPar.Add("mdtrt_id", MPat.mdtrtID);
                joPar.Add("setl_id", MPat.settlID);
                // newSettlID is sent as given and is empty if the 6203 reply lacks
                // extData.setlInfo.setl_id.
                joPar.Add("new_setl_id",newSettlID);
                joPar.Add("updateUserID", Global.user.ID);
                joPar.Add("msgid", Global.curEvt.msgid);
                joPar.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                string interfaceId = "09010052";
                string inPar = JsonHelper.setIrisInpar(interfaceId, joPar).ToString();
                JObject joOutPat = invoker.invokeInsuService(inPar, "取消结算信息");
                if (JsonHelper.parseIrisRtnValue(joOutPat, out errMsg) != 0)
                {
                    outParam = errMsg;
                    return -1;
                }
                outParam = JsonHelper.setExceptionJson(0, "云医保平台", "取消结算成功").ToString() ;
                return 0;
            }
            catch (Exception ex)
            {
                outParam = "取消结算信息：" + ex.Message;
                return -1;
            }
        }



        /// <summary>
        /// 插入结算费用明细
        /// </summary>
        /// <param name="jaFeeDetail"></param>
        /// <param name="outParam"></param>
        /// <returns></returns>
        public int insertFee(JArray jaFeeDetail, out string outParam)
        {
            // Stores the fee rows on the insurance platform. The interface code is added directly
            // to the request instead of through setIrisInpar, and the rows go under params.
            string errMsg = "";
            try
            {
                outParam = "";
                //插入医保专用的费用数据，存储本次费用信息，供医保平台使用，再传递个中心
                JObject joInpar = new JObject();
                joInpar.Add("code", "09010046");
                joInpar.Add("HospitalDr", Global.inf.hospitalDr);
                joInpar.Add("admID", MPat.adm_Dr);
                joInpar.Add("mdtrt_id", MPat.mdtrtID);
                joInpar.Add("updateUserID", Global.user.ID);
                // The rows are sent exactly as given, so saveToMi must tag them with mdtrt_id and
                // psn_no first.
                joInpar.Add("params", jaFeeDetail);

                JObject joOutput = invoker.invokeInsuService(joInpar.ToString(), "插入2301明细");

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
                outParam = "insertFee 异常：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 保存4个表数据到Mi
        /// </summary>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        private int saveToMi(out string errMsg)
        {
            // Stores the insurance info, the registration and the fee rows, in that order, after
            // 6201, since all three need MPat.mdtrtID. The first failure stops the rest and
            // returns its message.
            errMsg = "";
            try
            {
                //更新挂号成功的医保号 
                if (insertPatCurInsuInfo(out errMsg) != 0)
                {
                    return -1;
                }
                //保存挂号信息
                if (saveRegisterInfo(out errMsg) != 0)
                {
                    return -1;
                }
                // jaFee is null unless GetFee ran on this instance; in that case this loop throws
                // and the method returns through the catch. Rows are tagged in place, so the tags
                // stay on jaFee.
                foreach (JToken jtoken in jaFee)
                {
                    jtoken["mdtrt_id"] = this.MPat.mdtrtID;
                    jtoken["psn_no"] = this.MPat.psn_no;
                }
                if (insertFee(jaFee, out errMsg) != 0)
                {
                    return -1;
                }
                return 0;
            }
            catch (Exception ex)
            {
                errMsg = "saveToMi:" + ex.Message;
                return -1;
            }
        }
        #endregion
    }
}
