/*
 * Builds JSON request bodies for a central insurance service and hands them to an InvokeHelper,
 * returning either the reply JObject or an int status with an out message. Most methods nest their
 * payload under a "data" key, while signIn, SaveFile and the MedicalOrgination branch use other
 * keys. Patient, user, hospital and device values are read from the static Global object rather
 * than parameters, so Global.pat, Global.user, Global.inf and Global.curEvt must be filled before
 * these calls. signIn also writes the sign number back into Global.curEvt. Every method except
 * DealFor2001 catches exceptions and turns them into error JSON or a negative status.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Common;
using DordaVik.Helper;
using DordaVik.Variables;
using System;
using System.Windows.Forms;

namespace DordaVik.Business
{
    internal class CenterBusiness
    {
        /// <summary>
        /// One helper instance serves every call made through this object; DealFor2001 creates its
        /// own instead.
        /// </summary>
        private InvokeHelper invoker = new InvokeHelper();
        /// <summary>
        /// Wraps the caller's JObject under "data" and sends it as the DictionaryDownload trade.
        /// Any exception becomes error JSON with code -1 and a method-name prefix instead of being
        /// thrown.
        /// </summary>
        public JObject DownDictionay(JObject joData)
        {
            try
            {
                dynamic joInput = new JObject();
                joInput.data = joData;
                return invoker.invokeCenterService(TradeEnum.DictionaryDownload, joInput);
            }
            catch (Exception ex)
            {
                return JsonHelper.setExceptionJson(-1, "DownDictionay:", ex.Message);
            }
        }

        /// <summary>
        ///  下载目录列表
        /// </summary>
        /// <param name="trade"></param>
        /// <param name="ver"></param>
        /// <returns></returns>
        public JObject DownDirecotry(TradeEnum trade, string ver)
        {
            try
            {
                // The version string is the only payload field, so ver "V1" gives
                // {"data":{"ver":"V1"}}. The trade comes from the caller, so one method serves
                // several directory downloads.
                dynamic joData = new JObject();
                joData.ver = ver;
                JObject joInput = new JObject();
                joInput.Add("data", joData);
                return invoker.invokeCenterService(trade, joInput);
            }
            catch (Exception ex)
            {
                return JsonHelper.setExceptionJson(-1, "DownDirecotry:", ex.Message);
            }
        }
        /// <summary>
        /// 保存文件
        /// </summary>
        /// <param name="jo"></param>
        /// <param name="ver"></param>
        /// <returns></returns>
        public JObject SaveFile(JObject jo, string ver)
        {
            try
            {
                // Values are read from the incoming JObject by dotted paths under "output", so jo
                // must have that shape.
                var filename = jo.getDestValue("output.filename");
                var file_qury_no = jo.getDestValue("output.file_qury_no");
                var data_cnt = jo.getDestValue("output.data_cnt");
                dynamic joInput = new JObject();
                dynamic joFileInfo = new JObject();
                joFileInfo.filename = filename;
                joFileInfo.file_qury_no = file_qury_no;
                // The hospital number is taken from Global.inf, not from jo.
                joFileInfo.fixmedins_code = Global.inf.hospitalNO;
                joInput.fsDownloadIn = joFileInfo;
                // This call differs from the others: it builds its input with setCenterInpar and
                // the literal trade code "9102", puts it under fsDownloadIn, and goes through
                // DownloadCenterFile rather than invokeCenterService.
                return invoker.DownloadCenterFile(JsonHelper.setCenterInpar("9102", joInput));
            }
            catch (Exception ex)
            {
                return JsonHelper.setExceptionJson(-1, "9102保存文件", ex.Message);
            }
        }

        /// <summary>
        /// 医疗保险查询
        /// </summary>
        /// <param name="trade"></param>
        /// <param name="joInData"></param>
        /// <returns></returns>
        public JObject InvokeMedicalInsuranceInquiry(TradeEnum trade, JObject joInData)
        {
            try
            {
                JObject joInput = new JObject();
                // Only the MedicalOrgination trade nests its input under "medinsinfo"; every other
                // trade passed here uses "data".
                if (trade == TradeEnum.MedicalOrgination)
                {
                    joInput.Add("medinsinfo",joInData);
                }
                else
                {
                    joInput.Add("data",joInData);
                }

                return invoker.invokeCenterService(trade, joInput);
            }
            catch (Exception ex)
            {
                return JsonHelper.setExceptionJson(-1, "InvokeMedicalInsuranceInquiry:", ex.Message);
            }
        }

        /// <summary>
        /// 医保签到
        /// </summary>
        /// <param name="joRtn"></param>
        /// <returns>0:签到成功，-1：签到失败，-2：签到异常</returns>
        public int signIn(out JObject joRtn)
        {
            // Declared outside the try so that the catch can report whatever raw reply text
            // arrived before a parse or lookup failed.
            string RespMsg = "";
            try
            {
                // Operator ID, MAC and IP all come from Global, and the payload key is signIn
                // rather than data.
                dynamic joSignIn = new JObject();
                joSignIn.opter_no = Global.user.ID;
                joSignIn.mac = Global.curEvt.mac;
                joSignIn.ip = Global.curEvt.ip;

                dynamic joInput = new JObject();
                joInput.signIn = joSignIn;

                // The reply is serialized and parsed again, so joRtn is a separate object from the
                // one invokeCenterService returned.
                RespMsg = invoker.invokeCenterService(TradeEnum.SignIn, joInput).ToString();
                joRtn = JObject.Parse(RespMsg);

                // An infcode of "0" means success, and only then is sign_no read from
                // output.signinoutb into Global.curEvt.signno. Any other code clears signno and
                // returns -1.
                if (joRtn["infcode"].ToString() == "0")
                {
                    Global.curEvt.signno = joRtn["output"]["signinoutb"]["sign_no"].ToString();
                    return 0;
                }
                else
                {
                    Global.curEvt.signno = "";
                    return -1;
                }
            }
            catch (Exception ex)
            {
                // A missing infcode or output path also lands here. The fresh joRtn carries
                // infcode -1 and an err_msg that joins the raw reply (empty if the call itself
                // threw) with the exception text. Returning -2 keeps this case apart from a
                // rejected sign-in.
                joRtn = new JObject();
                joRtn.Add("infcode", -1);
                joRtn.Add("err_msg", RespMsg + ex.Message);

                return -2;
            }
        }

        /// <summary>
        /// 医保认证
        /// </summary>
        /// <param name="outPar">出参</param>
        /// <returns>-1失败，0成功</returns>
        public int Authenticate(out string outPar)
        {
            // The out parameter is assigned first so that every return path leaves it set.
            outPar = "";
            string cardtype = "";
            string operatorid = Global.user.ID;
            string operatorname = Global.user.name;
            string officeid = "A10";
            string officename = "眼科";

            try
            {
                // Certificate type "01" maps to cardtype "1"; any other type, "03" included, maps
                // to "0".
                if (Global.pat.mdtrtcertType == "01")
                {
                    cardtype = "1";
                }
                else
                {
                    cardtype = "0";
                }

                JObject jo = new JObject();
                jo.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
                jo.Add("cardtype ", cardtype);
                jo.Add("businesstype", Global.businessType);//业务类型
                jo.Add("operatorid", operatorid);
                jo.Add("operatorname", operatorname);
                jo.Add("officeid", officeid);
                jo.Add("officename", officename);

                JObject data=new JObject();
                data.Add("data", jo);

                JObject retObj = invoker.invokeCenterService(TradeEnum.Authenticate, data);

                string errMsg = "";
                // A nonzero result from parseCenterRtnValue means the center rejected the request.
                // Its message goes to outPar and -1 is returned. On success, outPar holds the
                // whole reply JSON.
                if (retObj.parseCenterRtnValue(out errMsg) != 0)
                {
                    outPar = errMsg;
                    return -1;
                }

                outPar = retObj.ToString();

                // Only for certificate type "03" is the card token read from
                // output.cardinfo.cardtoken and stored on Global.pat.card. The token is read by
                // parsing outPar, the reply string just produced.
                if (Global.pat.mdtrtcertType == "03")
                    Global.pat.card.Cardtoken = JObject.Parse(outPar).getDestValue("output.cardinfo.cardtoken");

                return 0;
            }
            catch (Exception ex)
            {
                outPar = "医保认证异常：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 住院登记
        /// </summary>
        /// <param name="inParam"></param>
        /// <param name="outparam"></param>
        /// <returns></returns>
        public int inPatReg(string inParam, out string outparam)
        {
            outparam = "";
            try
            {
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public int cancleRegister(TradeEnum trade, out string outparam)
        {
            outparam = "";
            try
            {
                // The visit is identified by mdtrt ID and person number, with adm_Dr converted to
                // a string and sent as ipt_otp_no.
                dynamic joData = new JObject();
                joData.mdtrt_id = Global.pat.mdtrtID;
                joData.psn_no = Global.pat.psn_no;
                joData.ipt_otp_no = Global.pat.adm_Dr.ToString();
                JObject joInput = new JObject();
                joInput.Add("data", joData);
                JObject retObj = invoker.invokeCenterService(trade, joInput);
                string errMsg;
                int result;
                // On failure outparam gets the center's message; on success it gets the full reply
                // JSON.
                if (retObj.parseCenterRtnValue(out errMsg) != 0)
                {
                    outparam = errMsg;
                    result = -1;
                }
                else
                {
                    outparam = retObj.ToString();
                    result = 0;
                }
                return result;
            }
            catch (Exception ex)
            {
                // The trade code from GetCode is included in the message, so the caller can tell
                // which cancel trade failed.
                outparam = "取消登记异常" + trade.GetCode() + ":" + ex.Message;
                return -1;
            }
        }

        public int cancleFeeUpload(TradeEnum trade, out string errMsg)
        {
            errMsg = "";
            try
            {
                dynamic joData = new JObject();
                joData.mdtrt_id = Global.pat.mdtrtID;
                joData.adm_Dr = Global.pat.adm_Dr.ToString();
                joData.psn_no = Global.pat.psn_no;
                JObject joInput;
                // OutpatientFeeCancel sends a single object, {"data":{...,"chrg_bchno":"0000"}}.
                // Every other trade sends a one-element array,
                // {"data":[{...,"feedetl_sn":"0000"}]}.
                if (trade == TradeEnum.OutpatientFeeCancel)
                {
                    joData.chrg_bchno = "0000";
                    joInput = new JObject();
                    joInput.Add("data", joData);
                }
                else
                {
                    joData.feedetl_sn = "0000";
                    var jaData = new JArray();
                    jaData.Add(joData);
                    joInput = new JObject();
                    joInput.Add("data", jaData);
                }
                JObject retObj = invoker.invokeCenterService(trade, joInput);
                int result;
                // errMsg is assigned by parseCenterRtnValue on every path that reaches here, so
                // the empty value set at the start lasts only until this call.
                if (retObj.parseCenterRtnValue(out errMsg) != 0)
                {
                    result = -1;
                }
                else
                {
                    result = 0;
                }
                return result;
            }
            catch (Exception ex)
            {
                errMsg = "cancleFeeUpload异常：" + ex.Message;
                return -1;
            }
        }
        /// <summary>
        /// 取消结算
        /// </summary>
        /// <param name="trade"></param>
        /// <param name="outparam"></param>
        /// <returns></returns>
        public int cancleSettlement(TradeEnum trade, out string outparam)
        {
            outparam = "";
            try
            {
                // Settlement is identified by the visit, the person and Global.pat.settlID, and
                // exp_content is sent empty.
                dynamic joData = new JObject();
                joData.mdtrt_id = Global.pat.mdtrtID;
                joData.psn_no = Global.pat.psn_no;
                joData.setl_id = Global.pat.settlID;
                joData.exp_content = "";
                JObject joInput = new JObject();
                joInput.Add("data", joData);
                JObject retObj = invoker.invokeCenterService(trade, joInput);
                string errMsg;
                int result;
                if (retObj.parseCenterRtnValue(out errMsg) != 0)
                {
                    outparam = errMsg;
                    result = -1;
                }
                else
                {
                    outparam = retObj.ToString();
                    result = 0;
                }
                return result;
            }
            catch (Exception ex)
            {
                // Like cancleRegister, the message carries the trade code and the return is -1.
                outparam = "取消结算异常" + trade.GetCode() + ":" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 人员待遇享受检查2001
        /// </summary>
        /// <returns></returns>
        public int DealFor2001(string funNO, out string errMsg)
        {
            //送联调中心的参数
            JObject joData = new JObject();
            // Every field comes from Global.pat or Global.inf except begntime, which is the
            // current local time formatted as yyyy-MM-dd HH:mm:ss.
            joData.Add("psn_no", Global.pat.psn_no);
            joData.Add("insutype", Global.pat.insuType);
            joData.Add("fixmedins_code", Global.inf.hospitalNO);
            joData.Add("med_type", Global.pat.medType);
            joData.Add("begntime", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            // The end time, operation, maternity and birth-control fields are sent as empty
            // strings.
            joData.Add("endtime", "");
            joData.Add("dise_codg", Global.pat.disCode);
            joData.Add("dise_name", Global.pat.disName);
            joData.Add("oprn_oprt_code", "");
            joData.Add("oprn_oprt_name", "");
            joData.Add("matn_type", "");//生育类别
            joData.Add("birctrl_type", "");//计划生育手术或生育医学证明类别

            JObject inParam = new JObject();
            inParam.Add("data", joData);

            InvokeHelper ih = new InvokeHelper();

            // There is no try block in this method, so any exception from building or sending the
            // request goes to the caller.
            JObject funOutParam = ih.invokeCenterService(TradeEnum.BenefitCheck, inParam);

            // On failure the center's message is prefixed with a Chinese description and -1 is
            // returned. On success the method returns 0, with errMsg as set by
            // parseCenterRtnValue.
            if (funOutParam.parseCenterRtnValue(out errMsg) != 0)
            {
                errMsg = "人员待遇享受检查调用失败，中心返回错误信息：" + errMsg;
                return -1;
            }

            return 0;
        }
    }
}
