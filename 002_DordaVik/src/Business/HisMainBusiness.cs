/*
 * Runs the insurance steps at the counter: reading a patient's card or code, showing the insurance
 * and registration dialogs, uploading fee details in batches, downloading catalog files and
 * pre-settling. Most methods write patient data into Global.pat in one step and read it back in a
 * later one. So readCard has to run before the registration forms, and preSettlement refreshes
 * Global.pat from a registration query before it opens the discharge form. Requests are JObjects
 * built from Global values and dialog choices and sent through InvokeHelper with a function code,
 * and replies are checked with JsonHelper.parseCenterRtnValue. The public int methods return 0 on
 * success and a negative value otherwise, with the message or JSON result in the out string.
 */
using System;
using System.Linq;
using System.Data;
using DordaVik.Common;
using DordaVik.Helper;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using System.Windows.Forms;
using DordaVik.Forms;
using System.IO.Compression;

namespace DordaVik.Business
{
    partial class HisMainBusiness
    {

        #region 业务公共方法

        /// <summary>
        /// 读卡
        /// 弹出界面，选择读卡方式
        /// </summary>
        /// <param name="outParam"></param>
        /// <returns></returns>
        public int readCard(out string outParam)
        {
            // outParam is cleared first so every exit path has a defined value; each failure below
            // puts its message here and returns a non-zero code.
            outParam = "";
            string error = "";
            // joCardInfo is only filled in the type "03" branch, but it is attached under
            // "cardinfo" to every successful result, so for types "01" and "02" the caller gets an
            // empty object there.
            JObject joCardInfo = new JObject();     //返回卡信息
            // The card-type dialog is created before the try block, so an exception from its
            // constructor is not turned into a -1 result by the handler below.
            ChooseCard frm = new ChooseCard();
            try
            {
                // Only an OK dialog result leads to a card read; any other result returns -1 with
                // the cancel message from the else branch.
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The three card-type checks are separate ifs. A cardType other than "01",
                    // "02" or "03" matches none of them and goes straight to the 1101 query with
                    // whatever Global.pat already holds.
                    if (frm.cardType == "01")
                    {
                        //扫医保电子凭证码
                        JObject joEC = new JObject();

                        // The query body carries the operator and office from Global.user, the
                        // hospital number as orgId and the business type picked in the dialog;
                        // deviceType is sent as an empty string.
                        joEC.Add("operatorId", Global.user.ID);
                        joEC.Add("operatorName", Global.user.name);
                        joEC.Add("officeId", Global.user.officeID);
                        joEC.Add("officeName", Global.user.officeName);
                        joEC.Add("orgId", Global.inf.hospitalNO);
                        joEC.Add("businessType", frm.businessType);
                        joEC.Add("deviceType", "");

                        // The outer envelope repeats orgId, names the transaction "ec.query" and
                        // nests the body built above under "data".
                        JObject joEcInpar = new JObject();

                        joEcInpar.Add("orgId", Global.inf.hospitalNO);
                        joEcInpar.Add("transType", "ec.query");
                        joEcInpar.Add("data", joEC);

                        CardReader cr = new CardReader();
                        string ecOutData = "";
                        string inpar = joEcInpar.ToString();
                        // NationEcTrans returns a status string. Only "0000" means the call went
                        // through, and only then is ecOutData parsed as the response; any other
                        // status returns ecOutData itself as the error text.
                        string retVal = cr.NationEcTrans(Global.inf.ecURL, inpar, out ecOutData);

                        if (retVal == "0000")
                        {
                            JObject joRtn = JObject.Parse(ecOutData);

                            // Even when the call went through, the response's own "code" must be
                            // "0"; otherwise its "message" is passed back with -1 and Global.pat
                            // is left untouched.
                            if (JsonHelper.getDestValue(joRtn, "code") != "0")
                            {
                                outParam = JsonHelper.getDestValue(joRtn, "message");
                                return -1;
                            }

                            // The credential number comes from data.ecToken, and name and
                            // certificate come from data.userName, data.idType and data.idNo, so
                            // these four fields are all this branch changes on Global.pat.
                            Global.pat.mdtrtcertType = "01";        //就诊凭证类型
                            Global.pat.mdtrtcertNO = JsonHelper.getDestValue(joRtn, "data.ecToken");        //就诊凭证编号
                            Global.pat.name = JsonHelper.getDestValue(joRtn, "data.userName");
                            Global.pat.certType = JsonHelper.getDestValue(joRtn, "data.idType");        //人员证件类型
                            Global.pat.certNO = JsonHelper.getDestValue(joRtn, "data.idNo");        //证件号码
                        }
                        else
                        {
                            outParam = ecOutData;
                            return -1;
                        }
                    }

                    if (frm.cardType == "02")
                    {
                        // An empty frm.ID means nothing was typed in the dialog, so the ID card
                        // reader is used. Otherwise the typed number is taken as both credential
                        // and certificate number, with no device read.
                        if (frm.ID == "")   //读身份证
                        {
                            // This reader is built with the hospital number, while the type "03"
                            // branch passes the area code. Init is called before reading in both
                            // cases.
                            CardReader cr = new CardReader(Global.inf.cardURL, Global.inf.hospitalNO);
                            cr.Init();
                            string strMsg = "";
                            string signBuff = "";
                            // A non-zero result from ReadSFZ is returned unchanged as this
                            // method's own return value, with strMsg as the message, so callers
                            // can see values other than -1.
                            int retVal = cr.ReadSFZ(out strMsg, out signBuff);
                            if (retVal != 0)
                            {
                                outParam = strMsg;
                                return retVal;
                            }

                            Global.pat.mdtrtcertType = "02";        //就诊凭证类型
                            // strMsg is split on "^". The field at position 1 is used as both
                            // credential number and certificate number, and the field at position
                            // 2 as the patient name.
                            Global.pat.mdtrtcertNO = tools.getDestPosStrBySpliter(strMsg, 1, "^");
                            // The certificate type is fixed to "01" in both identity-card paths,
                            // whatever the reader returned.
                            Global.pat.certType = "01";
                            Global.pat.certNO = tools.getDestPosStrBySpliter(strMsg, 1, "^");
                            Global.pat.name = tools.getDestPosStrBySpliter(strMsg, 2, "^");
                        }

                        else
                        {
                            Global.pat.mdtrtcertType = "02";        //就诊凭证类型
                            // In the typed-number path Global.pat.name is not assigned, so it
                            // keeps the value from before this call.
                            Global.pat.mdtrtcertNO = frm.ID;
                            Global.pat.certType = "01";
                            Global.pat.certNO = frm.ID;
                        }
                    }
                    if (frm.cardType == "03")
                    {
                        CardReader cr = new CardReader(Global.inf.cardURL, Global.inf.areaCode);
                        cr.Init();
                        string strMsg = "";
                        string regInfo = "";
                        // A non-zero return from ReadCardBas is passed through as it is, with
                        // strMsg as the message.
                        int retVal = cr.ReadCardBas(out strMsg, out regInfo);
                        if (retVal != 0)
                        {
                            outParam = strMsg;
                            return retVal;
                        }

                        // The reader output is split on "|". Position 1 is the insured area, 2 the
                        // certificate number, 3 the credential number, 4 the card serial and 5 the
                        // name.
                        Global.pat.insuplc_admdvs = tools.getDestPosStrBySpliter(strMsg, 1, "|");
                        Global.pat.mdtrtcertType = "03";        //就诊凭证类型
                        Global.pat.mdtrtcertNO = tools.getDestPosStrBySpliter(strMsg, 3, "|");
                        Global.pat.cardSN = tools.getDestPosStrBySpliter(strMsg, 4, "|");
                        Global.pat.certType = "01";
                        Global.pat.certNO = tools.getDestPosStrBySpliter(strMsg, 2, "|");
                        Global.pat.name = tools.getDestPosStrBySpliter(strMsg, 5, "|");
                        // The card serial is also copied into joCardInfo so the caller gets it in
                        // the result next to the 1101 reply.
                        joCardInfo.Add("card_sn", Global.pat.cardSN);       //读卡信息里的卡识别码，前端获取之后需从患者信息传给医保服务，医保服务要检验卡识别吗
                    }
                }
                else
                {
                    outParam = "收款员取消读卡！";
                    return -1;
                }

                // The 1101 request is built only from Global.pat. Fields that the chosen branch
                // did not set, such as card_sn for types "01" and "02", carry whatever Global.pat
                // held before.
                JObject joInpar = new JObject();
                joInpar.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);       //就诊凭证类型
                joInpar.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);           //就诊凭证编号
                joInpar.Add("card_sn", Global.pat.cardSN);                      //社会保障卡识别码
                // begntime is sent empty.
                joInpar.Add("begntime", "");                                    //开始时间
                joInpar.Add("psn_cert_type", Global.pat.certType);              //人员证件类型
                joInpar.Add("certno", Global.pat.certNO);                       //证件号码
                joInpar.Add("psn_name", Global.pat.name);                       //姓名

                JObject joData = new JObject();
                joData.Add("data", joInpar);

                InvokeHelper invoker = new InvokeHelper();
                // setCenterInpar wraps joData for function "1101", and parseCenterRtnValue below
                // returns non-zero with the text in error when the center rejects the request.
                JObject joOutpar = invoker.invokeCenterService("1101", JsonHelper.setCenterInpar("1101", joData));

                if (JsonHelper.parseCenterRtnValue(joOutpar, out error) != 0)
                {
                    outParam = "读卡失败：" + error;
                    return -1;
                }

                // On success the caller receives the full center reply plus the "cardinfo" object,
                // serialized as one JSON string.
                joOutpar.Add("cardinfo", joCardInfo);
                outParam = joOutpar.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                // Any exception in the try block, including a failed JObject.Parse of the
                // e-voucher response, becomes -1 with the exception message after the "异常："
                // prefix.
                outParam = "异常：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 展示患者参保信息界面
        /// 并从HIS获取参保信息
        /// </summary>
        /// <param name="patInfo"></param>
        /// <param name="outparam"></param>
        /// <returns></returns>
        public int showPatInfo(string patInfo, out string outparam)
        {
            // patInfo must be JSON whose "output" property holds an object. Both parses run before
            // the try block, so malformed input throws to the caller instead of returning -1.
            outparam = "";
            JObject joPatInput = JObject.Parse(patInfo);
            JObject joOutput = JObject.Parse(JsonHelper.getDestValue(joPatInput, "output"));
            JArray jaParams = new JArray();
            JObject joInparams = new JObject();
            // The conversion request holds one params entry with the hospital and interface
            // identifiers and the raw output object, sent under code "09010054".
            joInparams.Add("hospitalDr", Global.inf.hospitalDr);
            joInparams.Add("interfaceDr", Global.inf.interfaceDr);
            joInparams.Add("output", joOutput);
            jaParams.Add(joInparams);

            JObject joInPar = new JObject();
            joInPar.Add("code", "09010054");
            joInPar.Add("params", jaParams);
            //用参保信息进入显示-视图里组合参保、人员类别等信息
            InvokeHelper invoker = new InvokeHelper();
            // The converted reply only feeds the PatientInsuInfo dialog. The entries picked below
            // are taken from the raw joOutput, not from this reply.
            JObject joRet = invoker.invokeInsuService(joInPar.ToString(), "患者信息编码转换");
            PatientInsuInfo frm = new PatientInsuInfo(joRet);

            try
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // insuinfo and idetinfo are re-read from the raw output and indexed by the
                    // rows picked in the dialog, so the dialog's row order must match the order of
                    // these arrays.
                    JArray jaInsu = JArray.Parse(JsonHelper.getDestValue(joOutput, "insuinfo"));
                    JArray jaId = JArray.Parse(JsonHelper.getDestValue(joOutput, "idetinfo"));
                    // insuinfo is indexed without a count check, so an empty array, or an index
                    // outside it, throws and ends in the catch with a -1 result.
                    JObject joInsu = (JObject)jaInsu[frm.insuInfoIndex];        //获取选择的参保信息

                    //判空
                    JObject joId;        //获取选择的身份信息
                    // idetinfo may be empty; in that case an empty object is inserted as
                    // selectedIdInfo instead of indexing the array.
                    if (jaId.Count != 0)
                    {
                        joId = (JObject)jaId[frm.idInfoIndex];
                    }
                    else
                    {
                        joId = new JObject();
                    }

                    // The chosen insurance entry gets the current credential type and number from
                    // Global.pat. JObject.Add throws if the entry already has either key, which
                    // also lands in the catch.
                    joInsu.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
                    joInsu.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);
                    // Both selections are inserted just before "output" in the original input, so
                    // the caller gets its own JSON back with selectedInsuInfo and selectedIdInfo
                    // added and nothing removed.
                    joPatInput.Property("output").AddBeforeSelf(new JProperty("selectedInsuInfo", joInsu));
                    joPatInput.Property("output").AddBeforeSelf(new JProperty("selectedIdInfo", joId));
                    outparam = joPatInput.ToString();



                    return 0;
                }
                else
                {


                    // Unlike readCard, a cancel here returns exception JSON from setExceptionJson
                    // rather than plain text.
                    outparam = JsonHelper.setExceptionJson(-1, "门诊读卡", "收款员取消读卡").ToString();
                    return -1;
                }
            }
            catch (Exception ex)
            {
                outparam = JsonHelper.setExceptionJson(-1, "患者参保信息展示", ex.Message).ToString();
                return -1;
            }
        }

        #endregion

        #region 入院登记
        /// <summary>
        /// 入院登记
        /// </summary>
        /// <param name="regInfo"></param>
        /// <returns></returns>
        public int showInPatRegisterForm(out string regInfo)
        {
            // Diagnoses for Global.pat are loaded before any dialog; a failure is wrapped as
            // exception JSON. The parse on the following lines runs outside the try block, so bad
            // JSON from this call throws to the caller.
            string outparam = "";
            if (hIS.getPatDiagnoses(Global.pat, out outparam) != 0)
            {
                regInfo = JsonHelper.setExceptionJson(-1, "getPatDiagnoses", outparam).ToString();
                return -1;
            }
            JObject joRetDiag = JObject.Parse(outparam);
            JObject joMainInfo = new JObject();
            //拿到患者诊断信息，插入登记界面的Datagiridview并展示界面
            try
            {
                // diseinfo must be a JSON array; getDestValue gives its text, which is parsed
                // again here.
                JArray jaDiag = JArray.Parse(JsonHelper.getDestValue(joRetDiag, "diseinfo"));
                // Each diagnosis gets a readable diag_type_name for diag_type "1" to "4". Any
                // other value leaves the entry without that key, so the grid shows nothing for it.
                for (int i = 0; i < jaDiag.Count; i++)
                {
                    string diagType = JsonHelper.getDestValue((JObject)jaDiag[i], "diag_type");
                    switch (diagType)
                    {
                        case "1":
                            // The key is first set to an empty object and then replaced by the
                            // string, so only the string remains in the entry.
                            jaDiag[i]["diag_type_name"] = new JObject();
                            jaDiag[i]["diag_type_name"] = "西医主要诊断";
                            break;
                        case "2":
                            jaDiag[i]["diag_type_name"] = new JObject();
                            jaDiag[i]["diag_type_name"] = "西医其他诊断";
                            break;
                        case "3":
                            jaDiag[i]["diag_type_name"] = new JObject();
                            jaDiag[i]["diag_type_name"] = "中医主病诊断";
                            break;
                        case "4":
                            jaDiag[i]["diag_type_name"] = new JObject();
                            jaDiag[i]["diag_type_name"] = "中医主证诊断";
                            break;
                        default:

                            break;

                    }
                }

                //展示入院登记界面
                OutpatientRegistration frm = new OutpatientRegistration();

                // The settlement-way box is disabled here because the admission payload built
                // below carries no settlement way.
                frm.dblkcbxSettelmentWay.Enabled = false;
                DataTable dtInsutype = (DataTable)frm.dblkcbxInsuranceType.DataSource;
                int insuTypeIndex = 0;
                // Every row whose Code equals Global.pat.insuType sets the shown name and
                // frm.insuType, so the last match wins. With no match, the form keeps its own
                // default and frm.insuType is not assigned here.
                for (int k = 0; k < dtInsutype.Rows.Count; k++)
                {
                    if (dtInsutype.Rows[k]["Code"].ToString() == Global.pat.insuType)
                    {
                        insuTypeIndex = k;
                        frm.dblkcbxInsuranceType.Text = dtInsutype.Rows[k]["Name"].ToString();
                        frm.insuType = dtInsutype.Rows[k]["Code"].ToString();
                    }
                }
                DataTable dtMedcinetype = (DataTable)frm.dblkcbxMedicalType.DataSource;
                for (int k = 0; k < dtMedcinetype.Rows.Count; k++)
                {
                    // The medical type is preset to code "21" for admission, and frm.med_type is
                    // sent as med_type below.
                    if (dtMedcinetype.Rows[k]["Code"].ToString() == "21")
                    {
                        frm.dblkcbxMedicalType.Text = dtMedcinetype.Rows[k]["Name"].ToString();
                        frm.med_type = dtMedcinetype.Rows[k]["Code"].ToString();
                    }
                }

                // The diagnosis array, with the added names, is turned into a DataTable for the
                // form's grid; the rows the user leaves there become diseCodg, diseName and the
                // operation fields read below.
                frm.DtDiagnose = (DataTable)jaDiag.ToObject(typeof(DataTable));

                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // After OK, mdtrtinfo combines the credentials and person fields from
                    // Global.pat, the choices made in the dialog, and the remaining admission
                    // fields copied as text from the HIS mdtrtinfo object.
                    JObject joMdtrtinfo = new JObject();
                    joMdtrtinfo.Add("psn_no", Global.pat.psn_no);               //个人编号
                    joMdtrtinfo.Add("insutype", frm.insuType);       //险种类型
                    joMdtrtinfo.Add("coner_name", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.coner_name"));     //联系人姓名
                    joMdtrtinfo.Add("tel", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.tel"));           //联系人电话
                    joMdtrtinfo.Add("begntime", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.begntime"));   //住院日期
                    joMdtrtinfo.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);    //就诊凭证类型
                    joMdtrtinfo.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);        //就诊凭证编号
                    joMdtrtinfo.Add("med_type", frm.med_type);              //医疗类别
                    joMdtrtinfo.Add("ipt_no", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.ipt_no"));          //住院号
                    joMdtrtinfo.Add("medrcdno", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.medrcdno"));        //病历号
                    joMdtrtinfo.Add("atddr_no", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.atddr_no"));        //医生编码
                    joMdtrtinfo.Add("chfpdr_name", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.chfpdr_name"));    //医师姓名
                    joMdtrtinfo.Add("adm_diag_dscr", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.adm_diag_dscr"));   //入院诊断
                    joMdtrtinfo.Add("adm_dept_codg", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.adm_dept_codg"));   //入院科室
                    joMdtrtinfo.Add("adm_dept_name", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.adm_dept_name"));   //入院科室名称
                    joMdtrtinfo.Add("adm_bed", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.adm_bed"));        //入院床位
                    joMdtrtinfo.Add("dscg_maindiag_code", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.dscg_maindiag_code"));  //出院主要诊断编码
                    joMdtrtinfo.Add("dscg_maindiag_name", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.dscg_maindiag_name"));  //出院主要诊断名称
                    joMdtrtinfo.Add("main_cond_dscr", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.main_cond_dscr"));    //主要病情描述
                    joMdtrtinfo.Add("dise_codg", frm.diseCodg);              //疾病编码
                    joMdtrtinfo.Add("dise_name", frm.diseName);              //疾病名称
                    joMdtrtinfo.Add("oprn_oprt_code", frm.oprn_oprt_code);        //手术编码
                    joMdtrtinfo.Add("oprn_oprt_name", frm.oprn_oprt_name);        //手术名称名称
                    joMdtrtinfo.Add("fpsc_no", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.fpsc_no"));        //计划生育服务证号
                    joMdtrtinfo.Add("matn_type", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.matn_type"));      //生育类别
                    joMdtrtinfo.Add("birctrl_type", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.birctrl_type"));   //计划生育手术类别
                    joMdtrtinfo.Add("latechb_flag", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.latechb_flag"));   //晚育标志
                    joMdtrtinfo.Add("geso_val", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.geso_val"));       //孕周数
                    joMdtrtinfo.Add("fetts", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.fetts"));           //胎次
                    joMdtrtinfo.Add("fetus_cnt", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.fetus_cnt"));      //胎儿数
                    joMdtrtinfo.Add("pret_flag", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.pret_flag"));      //早产标志
                    joMdtrtinfo.Add("birctrl_matn_date", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.birctrl_matn_date"));//计划生育手术或生育日期
                    joMdtrtinfo.Add("dise_type_code", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.dise_type_code"));   //随诊标志
                    // expContent is always sent empty.
                    joMdtrtinfo.Add("expContent", "");                       //备用字段
                    joMdtrtinfo.Add("insuplc_admdvs", Global.pat.insuplc_admdvs);      //参保地行政区划
                    // The treatment area comes from the configured area code, while the insured
                    // area is the one stored on Global.pat by readCard for card type "03".
                    joMdtrtinfo.Add("mdtrtarea_admvs", Global.inf.areaCode);        //就诊地行政区划
                    joMdtrtinfo.Add("card_sn", Global.pat.cardSN);                 //卡识别码
                    joMdtrtinfo.Add("psn_cert_type", Global.pat.certType);           //人员证件类型
                    joMdtrtinfo.Add("certno", Global.pat.certNO);                  //证件号码
                    joMdtrtinfo.Add("psn_type", Global.pat.psn_type);              //人员类别
                    joMdtrtinfo.Add("psn_name", Global.pat.name);                 //姓名

                    //传出参保信息
                    joMainInfo.Add("mdtrtinfo", joMdtrtinfo);
                    // diseinfo goes out as the same array shown in the grid, including the
                    // diag_type_name key added above.
                    joMainInfo.Add("diseinfo", jaDiag);

                    regInfo = joMainInfo.ToString();
                    return 0;
                }
                else
                {
                    // A cancel returns plain text rather than JSON, so callers must check the
                    // return code before parsing regInfo.
                    regInfo = "收费员取消操作！";
                    return -1;
                }
            }
            catch (Exception ex)
            {
                regInfo = "登记界面显示异常：" + ex.Message;
                return -1;
            }

        }
        #endregion

        /// <summary>
        /// 出院登记
        /// </summary>
        /// <param name="funNO"></param>
        /// <param name="joSumFee"></param>
        /// <param name="joHisRtnInfo"></param>
        /// <param name="outParam"></param>
        /// <returns></returns>
        public int showDischargeRegisterForm(string funNO ,JObject joSumFee, JObject joHisRtnInfo, out string outParam)
        {
            // Unlike the other forms, this one gets its diagnoses and fee totals from the caller,
            // so it makes no HIS or center call of its own before the dialog.
            outParam = "";
            try
            {
                //出院登记，传参：医师编号等

                JArray jaDiag = JArray.Parse(JsonHelper.getDestValue(joHisRtnInfo, "diseinfo"));
                // The same registration form is reused for discharge; the insurance box is enabled
                // first and only locked further down once a value has been matched.
                OutpatientRegistration frm = new OutpatientRegistration();
                // Leaving it enabled means the user can still choose an insurance type when
                // Global.pat.insuType matches no row of the table.
                frm.dblkcbxInsuranceType.Enabled = true;
                DataTable dtInsutype = (DataTable)frm.dblkcbxInsuranceType.DataSource;
                int insuTypeIndex = 0;
                for (int k = 0; k < dtInsutype.Rows.Count; k++)
                {
                    if (dtInsutype.Rows[k]["Code"].ToString() == Global.pat.insuType)
                    {
                        insuTypeIndex = k;
                        frm.dblkcbxInsuranceType.Text = dtInsutype.Rows[k]["Name"].ToString();
                        frm.insuType = dtInsutype.Rows[k]["Code"].ToString();
                    }
                }
                DataTable dtMedcinetype = (DataTable)frm.dblkcbxMedicalType.DataSource;
                for (int k = 0; k < dtMedcinetype.Rows.Count; k++)
                {
                    // The medical type is first matched against Global.pat.medType, which
                    // preSettlement sets from the registration query.
                    if (dtMedcinetype.Rows[k]["Code"].ToString() == Global.pat.medType)
                    {
                        frm.dblkcbxMedicalType.Text = dtMedcinetype.Rows[k]["Name"].ToString();
                        frm.med_type = dtMedcinetype.Rows[k]["Code"].ToString();
                    }
                }
                // This second pass picks code "21" only when the first pass left frm.med_type
                // empty. For example, with medType "" nothing matches above and "21" is chosen
                // here.
                for (int k = 0; k < dtMedcinetype.Rows.Count; k++)
                {
                    if (string.IsNullOrEmpty(frm.med_type) && dtMedcinetype.Rows[k]["Code"].ToString() == "21")
                    {
                        frm.dblkcbxMedicalType.Text = dtMedcinetype.Rows[k]["Name"].ToString();
                        frm.med_type = dtMedcinetype.Rows[k]["Code"].ToString();
                    }
                }
                
                // The settlement way is preset to code "01", and frm.psn_setlway from the dialog
                // goes into the settlement parameters.
                DataTable dtSettlement= (DataTable)frm.dblkcbxSettelmentWay.DataSource;
                for (int k = 0; k < dtSettlement.Rows.Count; k++)
                {
                    if (dtSettlement.Rows[k]["Code"].ToString() == "01")
                    {
                        frm.dblkcbxSettelmentWay.Text = dtSettlement.Rows[k]["Name"].ToString();
                        frm.psn_setlway = dtSettlement.Rows[k]["Code"].ToString();
                    }
                }
                // The type boxes are locked only when a matching name was filled in, so the user
                // can still pick a value when nothing matched.
                if(frm.dblkcbxInsuranceType.Text !="")
                    frm.dblkcbxInsuranceType.Enabled = false;
                if (frm.dblkcbxMedicalType.Text != "")
                    frm.dblkcbxMedicalType.Enabled = false;

                // Same diag_type naming as in the admission form, so the grid shows readable
                // diagnosis types.
                for (int i = 0; i < jaDiag.Count; i++)
                {
                    string diagType = JsonHelper.getDestValue((JObject)jaDiag[i], "diag_type");
                    switch (diagType)
                    {
                        case "1":
                            jaDiag[i]["diag_type_name"] = new JObject();
                            jaDiag[i]["diag_type_name"] = "西医主要诊断";
                            break;
                        case "2":
                            jaDiag[i]["diag_type_name"] = new JObject();
                            jaDiag[i]["diag_type_name"] = "西医其他诊断";
                            break;
                        case "3":
                            jaDiag[i]["diag_type_name"] = new JObject();
                            jaDiag[i]["diag_type_name"] = "中医主病诊断";
                            break;
                        case "4":
                            jaDiag[i]["diag_type_name"] = new JObject();
                            jaDiag[i]["diag_type_name"] = "中医主证诊断";
                            break;
                        default:

                            break;

                    }
                }

                // After OK, the rows left in the grid supply diseCodg, diseName and the operation
                // fields used below.
                frm.DtDiagnose = (DataTable)jaDiag.ToObject(typeof(DataTable));
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    JObject joMdtrtinfo = new JObject();
                    // dscginfo is keyed by the visit ID held on Global.pat from registration.
                    joMdtrtinfo.Add("mdtrt_id",Global.pat.mdtrtID);               //就诊ID
                    joMdtrtinfo.Add("psn_no", Global.pat.psn_no);               //个人编号
                    joMdtrtinfo.Add("insutype", frm.insuType);       //险种类型
                    // The discharge time is the moment the dialog was confirmed, not a value from
                    // HIS.
                    joMdtrtinfo.Add("endtime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));                  //出院时间
                    joMdtrtinfo.Add("dise_codg", frm.diseCodg);              //疾病编码
                    joMdtrtinfo.Add("dise_name", frm.diseName);              //疾病名称
                    joMdtrtinfo.Add("oprn_oprt_code", frm.oprn_oprt_code);        //手术编码
                    joMdtrtinfo.Add("oprn_oprt_name", frm.oprn_oprt_name);        //手术名称名称
                    joMdtrtinfo.Add("fpsc_no", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.fpsc_no"));        //计划生育服务证号
                    joMdtrtinfo.Add("matn_type", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.matn_type"));      //生育类别
                    joMdtrtinfo.Add("birctrl_type", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.birctrl_type"));   //计划生育手术类别
                    joMdtrtinfo.Add("latechb_flag", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.latechb_flag"));   //晚育标志
                    joMdtrtinfo.Add("geso_val", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.geso_val"));       //孕周数
                    joMdtrtinfo.Add("fetts", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.fetts"));           //胎次
                    joMdtrtinfo.Add("fetus_cnt", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.fetus_cnt"));      //胎儿数
                    joMdtrtinfo.Add("pret_flag", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.pret_flag"));      //早产标志
                    joMdtrtinfo.Add("birctrl_matn_date", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.birctrl_matn_date"));//计划生育手术或生育日期
                    // cop_flag takes the HIS dise_type_code, and the discharge department and bed
                    // reuse the admission department and bed fields from HIS.
                    joMdtrtinfo.Add("cop_flag", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.dise_type_code"));  //伴有标志
                    joMdtrtinfo.Add("dscg_dept_codg", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_dept_codg"));  //出院科室编码
                    joMdtrtinfo.Add("dscg_dept_name", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_dept_name"));  //出院科室名称
                    joMdtrtinfo.Add("dscg_bed", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_bed"));  //出院床位
                    // The leaving method is fixed to "1" and the death date is sent empty.
                    joMdtrtinfo.Add("dscg_way", "1");                  //离院方式
                    joMdtrtinfo.Add("die_date", "");                  //死亡日期
                    joMdtrtinfo.Add("expContent", "");                       //备用字段
                    joMdtrtinfo.Add("insuplc_admdvs", Global.pat.insuplc_admdvs);      //参保地行政区划
                    joMdtrtinfo.Add("mdtrtarea_admvs", Global.inf.areaCode);        //就诊地行政区划


                    JObject joDischargeRegister = new JObject();
                    joDischargeRegister.Add("dscginfo", joMdtrtinfo);
                    // Each diagnosis gets the visit ID so the discharge payload links every entry
                    // to the registration.
                    for (int i = 0; i < jaDiag.Count; i++)
                    {
                        jaDiag[i]["mdtrt_id"] = new JObject();
                        jaDiag[i]["mdtrt_id"] = Global.pat.mdtrtID;
                    }
                    joDischargeRegister.Add("diseinfo", jaDiag);

                    //预结算需要的住院登记返回参数
                    JObject joSettlelment = new JObject();
                    // These fields are the pre-settlement request; preSettlement sends this
                    // object, not dscginfo, to the center.
                    joSettlelment.Add("psn_no", Global.pat.psn_no);      // 个人编号
                    // The charge batch number is the patient's adm_Dr as text; uploadFeeToCenter
                    // stamps the same value on every fee row, which ties the fees to this
                    // settlement.
                    joSettlelment.Add("chrg_bchno", Global.pat.adm_Dr.ToString());    // 收费批次号
                    joSettlelment.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);        // 就诊凭证类型
                    joSettlelment.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);          // 就诊凭证编号
                    joSettlelment.Add("med_type", Global.pat.medType);              // 医疗类别
                    // The total and the three amount fields are copied as text from the data
                    // object of joSumFee, as returned by getSumFee.
                    joSettlelment.Add("medfee_sumamt", JsonHelper.getDestValue(joSumFee, "data.Sumamt")); // 医疗费总额
                    joSettlelment.Add("psn_setlway", frm.psn_setlway);       // 个人结算方式
                    joSettlelment.Add("mdtrt_id", Global.pat.mdtrtID);           // 登记序号
                    joSettlelment.Add("acct_used_flag", frm.personAccountUsedFlag);      // 个人账户使用标志
                    joSettlelment.Add("insutype", frm.insuType);       // 险种类型
                    joSettlelment.Add("insuplc_admdvs", Global.pat.insuplc_admdvs);   // 参保地行政区划
                    joSettlelment.Add("mdtrtarea_admvs", Global.inf.areaCode);     // 就诊地行政区划
                    joSettlelment.Add("invono", "");                   // 发票号
                    // The mid-settlement flag is fixed to "0".
                    joSettlelment.Add("mid_setl_flag", "0");   // 中途结算标志
                    joSettlelment.Add("fulamt_ownpay_amt", JsonHelper.getDestValue(joSumFee, "data.FullOwnPayAmount"));  // 全自费金额
                    joSettlelment.Add("overlmt_selfpay", JsonHelper.getDestValue(joSumFee, "data.OverLimitAmount"));       // 超限差及先自付
                    joSettlelment.Add("preselfpay_amt", JsonHelper.getDestValue(joSumFee, "data.PreSelfPayAmount"));        // 先行自付金额
                    joSettlelment.Add("dscgTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));     // 出院时间
                    joSettlelment.Add("expContent", "");    // 备用字段
                    joSettlelment.Add("card_sn", Global.pat.cardSN);     // 卡识别码
                    joSettlelment.Add("psn_cert_type", Global.pat.certType);           //人员证件类型
                    joSettlelment.Add("certno", Global.pat.certNO);                  //证件号码
                    joSettlelment.Add("psn_type", Global.pat.psn_type);              //人员类别
                    joSettlelment.Add("psn_name", Global.pat.name);                 //姓名
                    //返回的信息
                    JObject joResult = new JObject();
                    // The result has DischargeRegister, Settlement and errorCode 0; preSettlement
                    // reads the first two keys by name.
                    joResult.Add("DischargeRegister", joDischargeRegister);
                    joResult.Add("Settlement", joSettlelment);
                    joResult.Add("errorCode", 0);
                    outParam = joResult.ToString();
                    return 0;
                }
                else
                {
                    // A cancel returns plain text with -1, which preSettlement wraps in exception
                    // JSON.
                    outParam = "收款员取消结算";
                    return -1;
                }
            }
            catch (Exception ex)
            {
                outParam = "showDischargeRegisterForm 异常：" + ex.Message;
                return -1;
            }

        }

        #region 门诊登记
        
        /// <summary>
        /// /展示门诊登记界面
        /// </summary>
        /// <param name="regInfo"></param>
        /// <returns></returns>
        public int showOutPatRegisterForm(out string regInfo)
        {
            string outparam = "";
            // Diagnoses are loaded first; on failure the HIS text is wrapped as exception JSON,
            // and the parse below runs outside the try block.
            if(hIS.getPatDiagnoses(Global.pat, out outparam) != 0)
            {
                regInfo = JsonHelper.setExceptionJson(-1, "getPatDiagnoses", outparam).ToString();
                return -1;
            }
            JObject joRetDiag = JObject.Parse(outparam);
            JObject joMainInfo = new JObject();
            try
            {  //展示门诊登记界面
                JArray jaDiag = JArray.Parse(JsonHelper.getDestValue(joRetDiag, "diseinfo"));
                OutpatientRegistration frm = new OutpatientRegistration();
                // No insurance-type index is kept here; a matching row just sets the shown name
                // and frm.insuType, the last match winning.
                DataTable dtInsutype = (DataTable)frm.dblkcbxInsuranceType.DataSource;
                for (int k = 0; k < dtInsutype.Rows.Count; k++)
                {
                    if (dtInsutype.Rows[k]["Code"].ToString() == Global.pat.insuType)
                    {
                        frm.dblkcbxInsuranceType.Text = dtInsutype.Rows[k]["Name"].ToString();
                        frm.insuType = dtInsutype.Rows[k]["Code"].ToString();
                    }
                }
                DataTable dtMedcinetype = (DataTable)frm.dblkcbxMedicalType.DataSource;
                for (int k = 0; k < dtMedcinetype.Rows.Count; k++)
                {
                    // The outpatient medical type is preset to code "11".
                    if (dtMedcinetype.Rows[k]["Code"].ToString() == "11")     //一般为普通门诊，需要从HIS传过来
                    {
                        frm.dblkcbxMedicalType.Text = dtMedcinetype.Rows[k]["Name"].ToString();
                        frm.med_type = dtMedcinetype.Rows[k]["Code"].ToString();
                    }
                }

                // The settlement way is preset to code "01", as in the discharge form.
                DataTable dtSettlement = (DataTable)frm.dblkcbxSettelmentWay.DataSource;
                for (int k = 0; k < dtSettlement.Rows.Count; k++)
                {
                    if (dtSettlement.Rows[k]["Code"].ToString() == "01")
                    {
                        frm.dblkcbxSettelmentWay.Text = dtSettlement.Rows[k]["Name"].ToString();
                        frm.psn_setlway = dtSettlement.Rows[k]["Code"].ToString();
                    }
                }

                // Same diag_type naming as in the other two forms.
                for (int i = 0; i < jaDiag.Count; i++)
                {
                    string diagType = JsonHelper.getDestValue((JObject)jaDiag[i], "diag_type");
                    switch (diagType)
                    {
                        case "1":
                            jaDiag[i]["diag_type_name"] = new JObject();
                            jaDiag[i]["diag_type_name"] = "西医主要诊断";
                            break;
                        case "2":
                            jaDiag[i]["diag_type_name"] = new JObject();
                            jaDiag[i]["diag_type_name"] = "西医其他诊断";
                            break;
                        case "3":
                            jaDiag[i]["diag_type_name"] = new JObject();
                            jaDiag[i]["diag_type_name"] = "中医主病诊断";
                            break;
                        case "4":
                            jaDiag[i]["diag_type_name"] = new JObject();
                            jaDiag[i]["diag_type_name"] = "中医主证诊断";
                            break;
                        default:

                            break;
                    }
                }
                // After OK, the grid's remaining rows supply diseCodg and diseName for the
                // mdtrtinfo object below.
                frm.DtDiagnose = (DataTable)jaDiag.ToObject(typeof(DataTable));
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    JObject joMdtrtinfo = new JObject();
                    string dateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    joMdtrtinfo.Add("psn_no", Global.pat.psn_no);               //个人编号
                    joMdtrtinfo.Add("insutype", frm.insuType);       //险种类型
                    // begntime is the time the dialog was confirmed, taken from DateTime.Now.
                    joMdtrtinfo.Add("begntime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));   //开始时间
                    joMdtrtinfo.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);    //就诊凭证类型
                    joMdtrtinfo.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);        //就诊凭证编号
                    // The outpatient number is the patient's adm_Dr, the same value sent below as
                    // chrg_bchno.
                    joMdtrtinfo.Add("ipt_otp_no", Global.pat.adm_Dr);                //门慢门特病历号
                   //医师编码,从HIS传过来
                    joMdtrtinfo.Add("atddr_no", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.atddr_no"));        //医生编码
                    // Doctor and department come from HIS mdtrtinfo, where the department is
                    // stored under the admission department keys.
                    joMdtrtinfo.Add("dr_name", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.chfpdr_name"));    //医师姓名
                    joMdtrtinfo.Add("dept_code", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.adm_dept_codg"));   //科室编码
                    joMdtrtinfo.Add("dept_name", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.adm_dept_name"));   //科室名称
                    joMdtrtinfo.Add("expContent", "");                       //备用字段
                    // The department category is fixed to "72" for every outpatient registration.
                    joMdtrtinfo.Add("caty", "72");       //科室专业类别
                    joMdtrtinfo.Add("card_sn", Global.pat.cardSN);                 //卡识别码
                    joMdtrtinfo.Add("psn_cert_type", Global.pat.certType);           //人员证件类型
                    joMdtrtinfo.Add("certno", Global.pat.certNO);                  //证件号码
                    joMdtrtinfo.Add("psn_type", Global.pat.psn_type);              //人员类别
                    joMdtrtinfo.Add("psn_name", Global.pat.name);                 //姓名
                    joMdtrtinfo.Add("insuplc_admdvs", Global.pat.insuplc_admdvs);      //参保地行政区划
                    joMdtrtinfo.Add("mdtrtarea_admvs", Global.inf.areaCode);        //就诊地行政区划
                    // "data" holds the registration request itself; mdtrtinfo, diseinfo and
                    // settlement are added as siblings further down.
                    joMainInfo.Add("data", joMdtrtinfo);

                    JObject joMdtrtinfoMain = new JObject();

                    // Every diagnosis is marked with vali_flag "1" before it is returned.
                    for (int i = 0; i < jaDiag.Count; i++)
                    {
                        jaDiag[i]["vali_flag"] = new JObject();
                        jaDiag[i]["vali_flag"] = "1";
                    }

                    joMdtrtinfoMain.Add("mdtrt_id", Global.pat.mdtrtID);
                    joMdtrtinfoMain.Add("psn_no", Global.pat.psn_no);
                    // Global.pat.medType is overwritten with the dialog's choice before the
                    // settlement object reads it, so settlement and the later fee upload use the
                    // type the user confirmed.
                    Global.pat.medType = frm.med_type;
                    joMdtrtinfoMain.Add("med_type", frm.med_type);
                    joMdtrtinfoMain.Add("begntime", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.begntime"));
                    joMdtrtinfoMain.Add("main_cond_dscr", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.main_cond_dscr"));    //主要病情描述
                    joMdtrtinfoMain.Add("dise_codg", frm.diseCodg);              //疾病编码
                    joMdtrtinfoMain.Add("dise_name", frm.diseName);              //疾病名称
                    joMdtrtinfoMain.Add("birctrl_type", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.birctrl_type"));   //计划生育手术类别
                    joMdtrtinfoMain.Add("birctrl_matn_date", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.birctrl_matn_date"));//计划生育手术或生育日期
                    joMdtrtinfoMain.Add("matn_type", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.matn_type"));      //生育类别
                    joMdtrtinfoMain.Add("geso_val", JsonHelper.getDestValue(joRetDiag, "mdtrtinfo.geso_val"));       //孕周数
                    joMdtrtinfoMain.Add("expContent", "");

                    //结算信息
                    JObject joSettlelment = new JObject();
                    joSettlelment.Add("psn_no", Global.pat.psn_no);      // 个人编号
                    joSettlelment.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);        // 就诊凭证类型
                    joSettlelment.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);          // 就诊凭证编号
                    joSettlelment.Add("med_type", Global.pat.medType);              // 医疗类别
                    // The fee total is left empty here; the registration result does not carry fee
                    // amounts.
                    joSettlelment.Add("medfee_sumamt", "");  // 医疗费总额
                    joSettlelment.Add("psn_setlway", frm.psn_setlway);       // 个人结算方式
                    joSettlelment.Add("mdtrt_id", Global.pat.mdtrtID);           // 登记序号
                    joSettlelment.Add("chrg_bchno", Global.pat.adm_Dr.ToString());    // 收费批次号
                    joSettlelment.Add("acct_used_flag", frm.personAccountUsedFlag);      // 个人账户使用标志
                    joSettlelment.Add("insutype", frm.insuType);       // 险种类型
                    joSettlelment.Add("pub_hosp_rfom_flag", "");// 公立医院改革标志
                    joSettlelment.Add("expContent", "");    // 备用字段
                    joSettlelment.Add("card_sn", Global.pat.cardSN);     // 卡识别码
                    joSettlelment.Add("psn_cert_type", Global.pat.certType);           //人员证件类型
                    joSettlelment.Add("certno", Global.pat.certNO);                  //证件号码
                    joSettlelment.Add("psn_type", Global.pat.psn_type);              //人员类别
                    joSettlelment.Add("psn_name", Global.pat.name);                 //姓名
                    //传出参保信息
                    joMainInfo.Add("mdtrtinfo", joMdtrtinfoMain);
                    // The caller receives four parts: data, mdtrtinfo, diseinfo and settlement.
                    joMainInfo.Add("diseinfo", jaDiag);
                    joMainInfo.Add("settlement", joSettlelment);
                    regInfo = joMainInfo.ToString();
                    return 0;
                }
                else
                {
                    // Cancel returns plain text with -1, as in the admission form.
                    regInfo = "收费员取消操作！";
                    return -1;
                }
            }
            catch (Exception ex)
            {
                regInfo = "登记界面显示异常：" + ex.Message;
                return -1;
            }
        }
        #endregion

        #region 医保费用明细上传

        /// <summary>
        /// 上传费用明细总入口
        /// </summary>
        /// <param name="funNO"></param>
        /// <param name="singleCount"></param>
        /// <param name="outParam"></param>
        /// <returns></returns>
        public int uploadFee(string funNO, int singleCount, out string outParam)
        {
            // Three steps run in order: fetch HIS fees, convert them with the insurance codes,
            // then upload. The return value -1, -2 or -3 shows which step failed, and outParam
            // keeps that step's message.
            outParam = "";

            //获取患者费用明细
            if (hIS.getHisFee(Global.pat, out outParam) != 0)
            {
                return -1;
            }

            // The HIS fee JSON is parsed without a try block, so invalid text throws to the
            // caller.
            JObject joHisFee = JObject.Parse(outParam);

            //费用明细转换
            if (mIS.convertHisFeeWithInsuCode(joHisFee, out outParam) != 0)
            {
                return -2;
            }

            //费用明细上传
            JArray jaFeeDetail = JArray.Parse(JsonHelper.getDestValue(JObject.Parse(outParam), "data"));
            // The converted rows are read from the "data" array of the conversion result and
            // uploaded in batches of singleCount.
            if (uploadFeeToCenter(funNO, singleCount, jaFeeDetail, out outParam) != 0)
            {
                return -3;
            }

            // On success outParam is replaced by the text "成功", so none of the step results are
            // returned.
            outParam = "成功";
            return 0;
        }

        /// <summary>
        /// 分批次上传明细
        /// </summary>
        /// <param name="funNO"></param>
        /// <param name="singleCount"></param>
        /// <param name="jaFeeDetail"></param>
        /// <param name="outParam"></param>
        /// <returns></returns>
        public int uploadFeeToCenter(string funNO, int singleCount, JArray jaFeeDetail, out string outParam)
        {
            // Rows are sent in batches; each batch is posted to the center, then inserted into and
            // updated in local storage before the next batch starts. A failure stops the loop,
            // while batches already sent stay sent.
            outParam = "";
            try
            {
                string error;

                // jaTemp collects the valid rows of the current batch only.
                JArray jaTemp = new JArray();       //需要传入医保服务的明细

                for (int i = 0; i < jaFeeDetail.Count; i++)
                {
                    // Every row, valid or not, gets the charge batch number and medical type
                    // written into the caller's array.
                    jaFeeDetail[i]["chrg_bchno"] = Global.pat.adm_Dr.ToString();  //收费批次号
                    jaFeeDetail[i]["med_type"] = Global.pat.medType;

                    //判断明细是否有效，优惠处理后的明细确认为无效，医保内部进入当天明细表，为了和HIS内部匹配
                    if (jaFeeDetail[i]["validFlag"].ToString() != "N")
                    {
                        // Only rows whose validFlag is not "N" join the batch. A row with no
                        // validFlag makes the check above throw, which ends in the catch.
                        jaTemp.Add(jaFeeDetail[i]);
                    }

                    // A batch is sent when the row count reaches a multiple of singleCount or the
                    // last row is reached, and only if it holds any rows. For example, with
                    // singleCount 3 and 7 rows where the second is "N", batches of 2, 3 and 1 rows
                    // go out. A singleCount of 0 throws on the modulo and lands in the catch.
                    if ((((i + 1) % singleCount == 0) || (i + 1) == jaFeeDetail.Count) && jaTemp.Count > 0)
                    {
                        JObject joFeedetail = new JObject();
                        joFeedetail.Add("feedetail", jaTemp);
                        // The batch is sent as {"feedetail": [...]} serialized as text under
                        // funNO.
                        JObject joCenterOutpar = invoker.invokeCenterService(funNO, JsonHelper.setCenterInpar(funNO, joFeedetail.ToString()));

                        if (JsonHelper.parseCenterRtnValue(joCenterOutpar, out error) != 0)
                        {
                            // The center's error text is returned and later batches are not sent.
                            outParam = error;
                            return -1;
                        }

                        //插入三大目录数据表
                        if (mIS.insertFee(jaTemp, out error) != 0)
                        {
                            // outParam is still empty at this point, so the result is just the
                            // error from insertFee.
                            outParam = outParam + error;
                            return -1;
                        }

                        //更新三大目录数据表
                        if (mIS.updateFee(JArray.Parse(JsonHelper.getDestValue(joCenterOutpar, "output.result")), out error) != 0)
                        {
                            // The center's output.result array is used to update the rows just
                            // inserted, so insert must come before update.
                            outParam = outParam + error;
                            return -1;
                        }

                        // A new array starts the next batch; the previous one stays attached to
                        // the request object already sent.
                        jaTemp = new JArray();      //重新初始化明细参数
                    }

                }
                // Reaching the end with no rows sent, such as an empty array or all rows flagged
                // "N", still returns 0.
                return 0;
            }
            catch (Exception ex)
            {
                outParam = "uploadFee 异常：" + ex.Message;
                return -1;
            }
        }
        #endregion


       
        #region 医疗目录下载

        /// <summary>
        /// Returns a JSON string on every path instead of a status code. The finally block logs the
        /// input together with outParam as it stands when the method leaves.
        /// </summary>
        public string Download(string funNO, string inParam)
        {
            string error = "";
            string outParam = "";
            try
            {
                // infcode must be "0"; otherwise the whole reply is returned inside exception JSON
                // with code -100. A reply with no infcode throws here and is caught below.
                JObject joCenterRtn = invoker.invokeCenterService(funNO, inParam);
                if (joCenterRtn["infcode"].ToString() != "0")
                {
                    error = "下载异常：" + joCenterRtn["err_msg"].ToString();
                    return JsonHelper.setExceptionJson(-100, error, joCenterRtn.ToString()).ToString();
                }

                // The reply's filename and query number identify the file to fetch in the second
                // request.
                string strFileName = JsonHelper.getDestValue(joCenterRtn, "output.filename");
                string strFileQuryNo = JsonHelper.getDestValue(joCenterRtn, "output.file_qury_no");
                string strDataCnt = JsonHelper.getDestValue(joCenterRtn, "output.data_cnt");
                dynamic joParamFileInfo = new JObject();
                dynamic joFileInfo = new JObject();
                joFileInfo.filename = strFileName;
                joFileInfo.file_qury_no = strFileQuryNo;
                joFileInfo.fixmedins_code = Global.inf.hospitalNO;
                joParamFileInfo.fsDownloadIn = joFileInfo;
                JObject joRtn = invoker.DownloadCenterFile(JsonHelper.setCenterInpar("9102", joParamFileInfo.ToString()));
                // The file download must report errorCode "0"; otherwise its "error" text is
                // returned inside exception JSON with -1.
                if (JsonHelper.getDestValue(joRtn, "errorCode") != "0")
                {
                    MessageBox.Show("1");
                    outParam = JsonHelper.getDestValue(joRtn, "error");
                    JObject joErrInfo = JsonHelper.setExceptionJson(-1, "文件下载", outParam);
                    outParam = joErrInfo.ToString();
                    return outParam;
                }
                // filePath in the reply is the downloaded archive.
                string zipPath = joRtn["filePath"].ToString();
                string downloadPath = System.Environment.CurrentDirectory + "\\Download";
                // The extracted file's name is the download name minus its last four characters,
                // so "abc.zip" gives "abc". A name shorter than four characters makes Substring
                // throw.
                string txtPath = downloadPath + "\\" + strFileName.Substring(0, strFileName.Length - 4);
                // An older extracted file of the same name is deleted first, because
                // ZipFile.ExtractToDirectory throws when a file it would write already exists.
                if (System.IO.File.Exists(txtPath))
                {
                    System.IO.File.Delete(txtPath);
                }
                System.IO.Compression.ZipFile.ExtractToDirectory(zipPath, downloadPath);
                // A deep copy keeps joRtn unchanged while the returned copy's filePath points to
                // the extracted file instead of the archive.
                JObject joRtnDown = (JObject)joRtn.DeepClone();
                joRtnDown["filePath"] = txtPath;
                outParam = joRtnDown.ToString();
                return outParam;
            }
            catch (Exception ex)
            {
                // Exceptions are returned as JSON with errorCode -1 and the exception message
                // under errorMessage.
                JObject jo = new JObject();
                jo["errorCode"] = -1;
                jo["errorMessage"] = ex.Message;
                outParam = jo.ToString();
                return outParam;
            }
            finally
            {
                // The log line is written whether the method returned normally or through the
                // catch.
                Global.writeLog("SubBusiness.Download", inParam, outParam);
            }
        }

        #endregion

        #region 医疗目录查询
        public string downDictionary(string inParam)
        {
            // inParam is sent to "1901" unchanged and the reply text is returned without any error
            // check or try block, so callers must inspect it themselves.
            JObject joFun1901Rtn = invoker.invokeCenterService("1901", inParam);
            return joFun1901Rtn.ToString();
        }
        #endregion

        #region 费用预结算

        /// <summary>
        /// 门诊预结算（仅门诊挂号冲正调用）
        /// </summary>
        /// <param name="joSettlement"></param>
        /// <param name="outParam"></param>
        /// <returns></returns>
        public int preSettlement_OutPat(JObject joSettlement, out string outParam)
        {
            // Takes a settlement object that is already built and runs only the center call, the
            // conversion and the display, with no form or HIS call beforehand.
            outParam = "";
            JObject joData = new JObject();
            joData.Add("data", joSettlement);
            // The settlement object is sent under "data" with function "2206".
            JObject joCenterRtn = invoker.invokeCenterService("2206", JsonHelper.setCenterInpar("2206", joData));

            // A center error is wrapped as exception JSON with -1.
            if (JsonHelper.parseCenterRtnValue(joCenterRtn, out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "出院预结算", outParam).ToString();
                return -1;
            }

            //结算信息转换
            if (mIS.convertSettlementWithInsuCode(joCenterRtn, out outParam) != 0)
            {
                // A conversion failure is wrapped the same way, and the settlement form is then
                // not shown.
                outParam = JsonHelper.setExceptionJson(-1, "结算信息转换", outParam).ToString();
                return -1;
            }
            // The converted result is what the settlement form shows; on success no settlement
            // data is returned to the caller.
            JObject joSettlementConvert = JObject.Parse(outParam);

            //结算信息展示界面
            if (showSettlementForm(joSettlementConvert, out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "结算信息展示", outParam).ToString();
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// 预结算
        /// </summary>
        /// <param name="funNO"></param>
        /// <param name="joSettlement"></param>
        /// <param name="outParam"></param>
        /// <returns></returns>
        public int preSettlement(string funNO, out JObject joSettlement, out string outParam)
        {
            // joSettlement stays an empty object on every failure path and is only replaced on
            // success.
            joSettlement = new JObject();
            outParam = "";

            //获取医保费用各项汇总金额
            string strSumFee = "";
            // strSumFee holds the fee totals JSON on success and the error text on failure; the
            // totals are passed on to the discharge form.
            if (mIS.getSumFee(out strSumFee) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "获取医保费用各项汇总金额", strSumFee).ToString();
                return -1;
            }
            JObject joSumFee = JObject.Parse(strSumFee);

            //查询登记信息（mdtrtinfo  insuinfo）
            int regType;
            // Function "2206" queries registration type 3, and any other function queries type 1.
            if (funNO == "2206")
            {
                regType = 3;
            }
            else
            {
                regType = 1;
            }

            if (mIS.queryRegisterInfo(regType, out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "查询患者云平台登记信息", outParam).ToString();
                return -1;
            }
            JObject joQueryRegInfo = JObject.Parse(outParam);
            // Global.pat is refreshed from the registration query before the form is shown.
            // Certificate type and number are copied from the same CertificateType and
            // CertificateNO fields as the credential, and psn_type is set equal to insuType.
            Global.pat.medType = JsonHelper.getDestValue(joQueryRegInfo, "data.MedicalType");
            Global.pat.insuType = JsonHelper.getDestValue(joQueryRegInfo, "data.InsuType");
            Global.pat.mdtrtcertType = JsonHelper.getDestValue(joQueryRegInfo, "data.CertificateType");
            Global.pat.mdtrtcertNO = JsonHelper.getDestValue(joQueryRegInfo, "data.CertificateNO");
            Global.pat.certType = JsonHelper.getDestValue(joQueryRegInfo, "data.CertificateType");
            Global.pat.certNO = JsonHelper.getDestValue(joQueryRegInfo, "data.CertificateNO");
            Global.pat.psn_type = Global.pat.insuType;

            //获取诊断信息
            string strQueryDiag;
            // Diagnoses are fetched after the refresh above, so getPatDiagnoses sees the updated
            // Global.pat.
            if (hIS.getPatDiagnoses(Global.pat, out strQueryDiag) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "getPatDiagnoses", strQueryDiag).ToString();
                return -1;
            }

            //显示登记界面
            JObject joRetDiag = JObject.Parse(strQueryDiag);
            // The discharge form reads Global.pat.medType and insuType set above to preset its
            // boxes, so this call must come after the refresh.
            if (showDischargeRegisterForm(funNO, joSumFee, joRetDiag, out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "展示出院预结算界面", outParam).ToString();
                return -1;
            }
            // The form result is split into its Settlement and DischargeRegister parts;
            // getDestValue returns text, which is parsed again.
            JObject joSettInfo = JObject.Parse(outParam);
            JObject joSettlementInpar = JObject.Parse(JsonHelper.getDestValue(joSettInfo, "Settlement"));
            JObject joDischargeRegis = JObject.Parse(JsonHelper.getDestValue(joSettInfo, "DischargeRegister"));

            //出院预结算
            JObject joData = new JObject();
            joData.Add("data", joSettlementInpar);
            // Only the Settlement part is sent under funNO; the DischargeRegister part is parsed
            // but not sent here.
            JObject joCenterRtn = invoker.invokeCenterService(funNO, JsonHelper.setCenterInpar(funNO, joData));

            // A rejected pre-settlement is wrapped as exception JSON with -1.
            if (JsonHelper.parseCenterRtnValue(joCenterRtn, out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "出院预结算", outParam).ToString();
                return -1;
            }

            //入库预结算信息
            if (funNO == "2303")
            {
                // Only for function "2303" is the reply's output.setlinfo stored in HIS, together
                // with the admission, record and bill IDs from Global.pat.
                JObject joSettlementInfo = JObject.Parse(JsonHelper.getDestValue(joCenterRtn, "output.setlinfo"));
                JObject joHisInfo = new JObject();
                joHisInfo.Add("admID", Global.pat.adm_Dr);
                joHisInfo.Add("recordID", Global.pat.recordID);
                joHisInfo.Add("billID", Global.pat.billID);
                if (hIS.preSettlementInfo(joHisInfo, joSettlementInfo, out outParam) != 0)
                {
                    outParam = JsonHelper.setExceptionJson(-1, "出院预结算", outParam).ToString();
                    return -1;
                }
            }

            //结算信息转换
            if (mIS.convertSettlementWithInsuCode(joCenterRtn, out outParam) != 0)
            {
                // As in preSettlement_OutPat, a conversion failure stops before the settlement
                // form is shown.
                outParam = JsonHelper.setExceptionJson(-1, "结算信息转换", outParam).ToString();
                return -1;
            }
            // The converted result is shown to the user in the settlement form.
            JObject joSettlementConvert = JObject.Parse(outParam);

            //结算信息展示界面
            if (showSettlementForm(joSettlementConvert, out outParam) != 0)
            {
                // A failure or refusal in the settlement form wraps its message as exception JSON
                // with -1.
                outParam = JsonHelper.setExceptionJson(-1, "结算信息展示", outParam).ToString();
                return -1;
            }

            // The caller receives a deep copy of the whole form result, with DischargeRegister,
            // Settlement and errorCode, not the center's reply.
            joSettlement = (JObject)joSettInfo.DeepClone();     //最后出院预结算信息显示给用户了，返回给调用方的数据需与提示信息一致，上传前端数据有优惠信息改变
            return 0;
        }



        #endregion


        
    }
}
