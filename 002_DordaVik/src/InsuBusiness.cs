/*
 * Serves as the insurance front end: each public entry point takes a JSON request string and
 * returns a JSON string result. Most entry points first run parseInparam, which stores the
 * session, the first params object and the business type in instance fields and on Global. They
 * then call init, which wraps Init to prepare the environment and sign in to the centre if no
 * sign-in is recorded. Next they load patient data into Global.pat through HisMainBusiness and
 * switch on the business type, either to a ProcessManager pipeline, a settlement service or a
 * modal form. Most outcomes, including exceptions, are logged through Global.writeLog in a finally
 * block.
 */
using System;
using System.Data;
using System.Reflection;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

using Newtonsoft.Json.Linq;
using DordaVik;
using DordaVik.Variables;
using DordaVik.Helper;
using DordaVik.Common;
using DordaVik.Business;
using DordaVik.Forms;

namespace DordaVik
{
    public class InsuBusiness : IInsuBusiness
    {

        /// <summary>
        /// Supplies the centre sign-in used by Init when no sign-in is found.
        /// </summary>
        private CenterBusiness cBus = new CenterBusiness();

        /// <summary>
        /// Prepares the environment, reads cards and loads HIS patient data into Global.pat before
        /// each dispatch.
        /// </summary>
        private HisMainBusiness hBus = new HisMainBusiness();
        private HisIrisServices hIS = new HisIrisServices();
        /// <summary>
        /// Checks for and records the sign number so Init can skip a repeated centre sign-in.
        /// </summary>
        private MIIrisServices mIS = new MIIrisServices();

        private InvokeHelper invoker = new InvokeHelper();




        Patients patient;
        Fees fee;
        Settlements settlement;

        /// <summary>
        /// Request state written by parseInparam and read by the switch in the same call; each call
        /// on this instance overwrites it.
        /// </summary>
        JObject joInParam;
        JArray jaSession;
        JArray jaParams;
        JObject joParam;
        JObject joInterface;
        string businessType;

        /// <summary>
        /// Fills the machine details on Global.curEvt once per instance and resets the patient's
        /// insurance area to an empty string.
        /// </summary>
        public InsuBusiness()
        {
            // Directory of the running assembly, not the process working directory.
            Global.curEvt.path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);       
            ComputerInfo info = new ComputerInfo();
            Global.curEvt.mac = info.GetMAC();
            Global.curEvt.ip = info.GetIP();
            Global.pat.insuplc_admdvs = "";
        }


        /// <summary>
        /// Returns 0 and fills the request fields, or -1 with errMsg if any part fails to parse,
        /// including an empty params array, where jaParams[0] throws.
        /// </summary>
        private int parseInparam(string inParam, out string errMsg)
        {
            errMsg = "";
            try
            {
                joInParam = JObject.Parse(inParam);
                // The session value must itself be JSON array text, since the helper returns it as
                // a string that is parsed again.
                jaSession = JArray.Parse(JsonHelper.getDestValue(joInParam, "session"));
                // Published globally so later code, such as the Print branch of AgentFun, can read
                // the session without the request.
                Global.curEvt.jaSession = jaSession;
                jaParams = JArray.Parse(JsonHelper.getDestValue(joInParam, "params"));
                // Only the first params element is used; for params [{"a":1},{"b":2}] joParam
                // becomes {"a":1} and the second object is ignored.
                joParam = JObject.FromObject(jaParams[0]);
                joInterface = JObject.Parse(JsonHelper.getDestValue(joInParam, "interfaceinfo"));
                businessType = JsonHelper.getDestValue(joInParam, "businessType");
                Global.businessType = businessType;

                return 0;
            }
            catch (Exception e)
            {
                errMsg = "parseInparam 解析入参异常：" + e.Message;
                return -1;
            }
        }
        /// <summary>
        /// Result codes: -100 on environment failure or exception, -1 on a failed centre sign-in,
        /// otherwise 0 in the IRIS return format.
        /// </summary>
        public string Init(string InParam)
        {
            string errMsg;
            string retStr = "";
            JObject retJoSigninInfo = new JObject();
            try
            {
                if (hBus.initEnvironment(InParam, out errMsg) != 0)
                {
                    return JsonHelper.setExceptionJson(-100,"initEnvironment 失败",errMsg).ToString();
                }
                // signno is passed by ref so the check can set the current sign number; a centre
                // sign-in happens only when this returns false.
                if (!mIS.isSigned(ref Global.curEvt.signno))
                {

                    if (cBus.signIn(out retJoSigninInfo) != 0)
                    {
                        retStr = JsonHelper.setExceptionJson(-1, "签到异常", (string)retJoSigninInfo["err_msg"]).ToString();
                        return retStr;
                    }
                    else
                    {
                        // Reads the sign number from the nested output.signinoutb object of the
                        // sign-in reply.
                        Global.curEvt.signno = JsonHelper.getDestValue(retJoSigninInfo, "output.signinoutb.sign_no");
                        if (mIS.saveSignRecord(Global.curEvt.signno,out errMsg) != 0)
                        {
                            // Still code 0, so callers treat the session as usable even though the
                            // local sign record was not saved.
                            retStr = JsonHelper.setIrisReturnValue(0, "中心签到成功但插入签到表失败:" + errMsg,null).ToString();
                        }
                        else
                        {
                            retStr = JsonHelper.setIrisReturnValue(0, "签到成功", retJoSigninInfo).ToString();
                        }
                    }

                }
                else
                {
                    retStr = JsonHelper.setIrisReturnValue(0, "初始化成功！", null).ToString();
                }
                return retStr;
            }
            catch (Exception e)
            {
                retStr = JsonHelper.setExceptionJson(-100,"Init 异常",e.Message).ToString();
                return retStr;
            }
            finally
            {
                // Runs on every exit from the try block, so the result of each sign-in attempt is
                // logged.
                Global.writeLog("初始化结果：" + retStr);
            }
        }

        #region GetPatInfo

        /// <summary>
        /// Calls the public Init and turns any non-success reply into the error JSON that the
        /// calling entry point returns directly; outParam stays empty on success.
        /// </summary>
        private int init(string inParam, out string outParam)
        {

            outParam = "";
            try
            {
                string errMsg;
                // Init answers with a JSON string, so its code is read back by parsing that
                // string.
                JObject joRetValue = JObject.Parse(Init(inParam));
                if(JsonHelper.parseIrisRtnValue(joRetValue,out errMsg) != 0) 
                {
                    outParam = JsonHelper.setExceptionJson(-100,"GetPatientInfo(读卡)","初始化失败："+errMsg).ToString();
                    return -1;
                }
                return 0;
            }
            catch (Exception e)
            {
                outParam = JsonHelper.setExceptionJson(-100,"GetPatientInfo(读卡)","初始化异常："+e.Message).ToString();
                return -1;
            }
        }
        /// <summary>
        /// Unlike the other entry points, this one does not call parseInparam, so the request
        /// fields and Global.businessType are left unchanged.
        /// </summary>
        public string GetPatientInfo(string InParam)
        {
            Global.writeLog("GetPatientInfo入参:" + JsonHelper.Compress(InParam));

            string outParam = "";

            // init runs outside the try block, so an init failure returns without the output log
            // in finally.
            if (init(InParam, out outParam) != 0)
            {
                return outParam;
            }
            // This local shadows the field of the same name.
            JObject joInParam = JObject.Parse(InParam);
            string sBusinessType = JsonHelper.getDestValue(joInParam, "businessType");

            try
            {
                // Any business type other than M1 or Z1 matches no case and returns the empty
                // string left by init.
                switch (sBusinessType)
                {
                    case "M1":
                        if(hBus.readCard(out outParam) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-100, "读卡失败！", outParam).ToString();
                            return outParam;
                        }

                        // The card data read above is passed in and replaced in place by the
                        // display result; its return code is not checked, so M1 returns that text
                        // as it is.
                        hBus.showPatInfo(outParam,out outParam);

                        break;
                    case "Z1":
                        if(hBus.readCard(out outParam) != 0)
                        {
                            outParam = JsonHelper.setExceptionJson(-100, "读卡失败！", outParam).ToString();
                            return outParam;
                        }

                        // Only a successful display result is wrapped in the IRIS return format;
                        // otherwise the raw text from showPatInfo is returned.
                        if (hBus.showPatInfo(outParam, out outParam) == 0)
                        {
                            outParam = JsonHelper.setIrisReturnValue(0, "", JObject.Parse(outParam)).ToString();
                        }
                         
                        
                        break;
                }
                return outParam;
            }
            catch (Exception e)
            {
                outParam = JsonHelper.setIrisReturnValue(-1, "GetPatientInfo发生异常;" + e.Message, null).ToString();
                return outParam;
            }
            finally
            {
                Global.writeLog("GetPatientInfo出参:" + JsonHelper.Compress(outParam));
            }
        }
        #endregion

        #region Register

        /// <summary>
        /// Order matters: parseInparam must run before the switch so businessType and joParam
        /// reflect this request.
        /// </summary>
        public string Register(string InParam)
        {
            Global.writeLog("Register 入参:" + JsonHelper.Compress(InParam));

            string errMsg;
            string outParam = "";

            try
            {
                if (parseInparam(InParam, out errMsg) != 0)
                {
                    outParam = JsonHelper.setExceptionJson(-1, "", errMsg).ToString();
                    return outParam;
                }

                if (init(InParam, out outParam) != 0)
                {
                    return outParam;
                }

                // Replaces Global.pat with the registration data for this business type before any
                // process reads it.
                hBus.GetRegPatInfo(businessType,joInParam,out Global.pat);

                switch (businessType)
                {

                    // These business types pass without work and return the empty outParam left by
                    // a successful init.
                    case "M2":
                        break;
                    case "M2C":
                        break;
                    case "Z0":
                        break;
                    case "Z2":
                        // Builds a one-step pipeline and runs it with the first params object; the
                        // result string is returned unchanged.
                        outParam = new ProcessManager().Add(new InpatientRegistionProcess()).Run(joParam);
                        break;

                    case "Z2C":
                        outParam = new ProcessManager().Add(new InpatientRegCancelProcess()).Run(joParam);
                        break;
                    case "Z6":
                        
                        break;
                    case "Z6C":
                        outParam = new ProcessManager().Add(new InpatientExitCancelProcess()).Run(joParam);
                        break;
                    default:
                        outParam = JsonHelper.setExceptionJson(-1, "Register 交易", "传入的业务编码不对！").ToString();
                        return outParam;
                }
                return outParam;
            }
            catch (Exception e)
            {
                outParam = JsonHelper.setIrisReturnValue(-1, "Register 发生异常;" + e.Message, null).ToString();
                return outParam;
            }
            finally
            {
                Global.writeLog("Register 出参:" + JsonHelper.Compress(outParam));
            }
        }

        #endregion

        #region FeeUPLoad

        /// <summary>
        /// Same sequence as Register, but loads fee data into Global.pat, and exceptions are
        /// reported with setExceptionJson at code -1.
        /// </summary>
        public string FeeUpload(string InParam)
        {
            Global.writeLog("FeeUpload 入参:" + JsonHelper.Compress(InParam));

            string errMsg;
            string outParam = "";
            try
            {
                if (parseInparam(InParam, out errMsg) != 0)
                {
                    outParam = JsonHelper.setExceptionJson(-1, "", errMsg).ToString();
                    return outParam;
                }

                if (init(InParam, out outParam) != 0)
                {
                    return outParam;
                }
                hBus.GetFeeHisInfo(businessType, joInParam, out Global.pat);

                switch (businessType)
                {
                    // The empty M3 label falls through to M3C, so both return the empty outParam
                    // at once without uploading.
                    case "M3":

                    case "M3C":
                        return outParam;
                    case "Z3":
                        outParam = new ProcessManager().Add(new InpatientFeeUploadProcess()).Run(joParam);
                        break;
                    case "Z3C":
                        outParam = new ProcessManager().Add(new InpatientFeeUploadCancelProcess()).Run(joParam);
                        break;
                    default:
                        outParam = JsonHelper.setExceptionJson(-1, "FeeUpload 交易", "传入的业务编码不对！").ToString();
                        return outParam;
                }
                return outParam;
            }
            catch (Exception e)
            {
                outParam = JsonHelper.setExceptionJson(-1, "FeeUpload 交易", e.Message).ToString();
                return outParam;
            }
            finally
            {
                Global.writeLog("FeeUpload 出参：" + JsonHelper.Compress(outParam));
            }
        }

        #endregion

        #region SettLement

        /// <summary>
        /// Settlement data is loaded into Global.pat before dispatch; outpatient cases use
        /// OPSettlementService, inpatient cases use processes or IPSettlementService.
        /// </summary>
        public string Settlement(string InParam)
        {
            Global.writeLog("Settlement 入参:" + JsonHelper.Compress(InParam));

            string errMsg;
            string outParam = "";

            try
            {
                if (parseInparam(InParam, out errMsg) != 0)
                {
                    outParam = JsonHelper.setExceptionJson(-1, "", errMsg).ToString();
                    return outParam;
                }

                if (init(InParam, out outParam) != 0)
                {
                    return outParam;
                }
                hBus.GetSettlementHisInfo(businessType,joInParam, out Global.pat);

                switch (businessType)
                {
                    case "M4":
                        OutpatientRegistration op = new OutpatientRegistration();
                        // Blocks until the form closes; outParam is set only when the dialog
                        // returns OK, otherwise it stays empty.
                        if (op.ShowDialog() == DialogResult.OK)
                        {
                            outParam = "调用结束";
                        }
                        break;
                    case "M4C":
                        break;

                    case "M5":
                        // Charge receives the business type as well as the parameters, while
                        // DisCharge receives only the parameters.
                        outParam = new OPSettlementService().Charge(businessType, joParam);
                        return outParam;

                    case "M5C"://门特解除结算
                        outParam = new OPSettlementService().DisCharge(joParam);
                        return outParam;
                    case "Z4":
                        outParam = new ProcessManager().Add(new IPPreSettlementProcess()).Run(joParam);
                        return outParam;

                    case "Z4C":
                        // Cancelling a pre-settlement is refused with a fixed -100 error instead
                        // of being dispatched.
                        outParam = JsonHelper.setExceptionJson(-100, "该接口不支持预结算取消！", null).ToString();
                        return outParam;


                    case "Z5":
                        outParam = new IPSettlementService().Charge(businessType, joParam);
                        return outParam;

                    case "Z5C":
                        outParam = new IPSettlementService().DisCharge(joParam);
                        return outParam;
                    default:
                        outParam = JsonHelper.setExceptionJson(-1, "Settlement 交易", "传入的业务编码不对！").ToString();
                        return outParam;
                }
                return outParam;
            }
            catch (Exception e)
            {
                outParam = JsonHelper.setExceptionJson(-1, "Settlement 交易", e.Message).ToString();
                return outParam;
            }
            finally
            {
                Global.writeLog("Settlement 出参：" + JsonHelper.Compress(outParam));
            }
        }

        #endregion

        #region AgentFun

        /// <summary>
        /// Utility functions: no HIS patient data is loaded here, and the branches mostly open
        /// forms or message boxes, leaving outParam empty.
        /// </summary>
        public string AgentFun(string InParam)
        {
            Global.writeLog("AgentFun 入参:" + JsonHelper.Compress(InParam));

            string errMsg;
            string outParam = "";

            try
            {
                if (parseInparam(InParam, out errMsg) != 0)
                {
                    outParam = JsonHelper.setExceptionJson(-1, "", errMsg).ToString();
                    return outParam;
                }

                if (init(InParam, out outParam) != 0)
                {
                    return outParam;
                }
                switch (businessType)
                {
                    case "BasicData":
                        new BasicData().ShowDialog();
                        break;
                    case "Exception":

                        // The dialog result is tested, but no action follows either way.
                        HandleException he = new HandleException();
                        if (he.ShowDialog() == DialogResult.OK)
                        {
                        }
                        break;
                    case "CheckAndClearing":
                        MessageBox.Show(businessType);
                        break;
                    case "Print":
                        SettlementChecklist sc;
                        // An empty value means no settlement record was passed, so the full
                        // checklist form is opened for the user to choose.
                        string strPrintData = JsonHelper.getDestValue(joInParam, "insuAdmObj");
                        if (strPrintData == "")//如果为空则走list界面
                        {
                            sc = new SettlementChecklist();
                            sc.ShowDialog();
                        }
                        else
                        {
                            JObject pData = JObject.Parse(strPrintData);      //transform the string into a jObject
                            sc = new SettlementChecklist(pData);
                            string strWinName = JsonHelper.getDestValue((JObject)Global.curEvt.jaSession[0], "groupID");//窗口名称：患者姓名groupID
                            // The row count of the form's bound DataTable decides the path; if the
                            // source is not a DataTable or is null, the exception is caught below
                            // and returned as an error.
                            DataTable dtRecord = (DataTable)sc.dgvSettlRecord.DataSource;
                            if (dtRecord.Rows.Count == 1)
                            {
                                // With exactly one matching record the print handler is invoked
                                // directly, with null sender and arguments, and the form is never
                                // shown.
                                sc.btnPrint_Click(null, null);
                            }
                            else
                            {
                                sc.ShowDialog();
                            }
                        }
                        // Print always reports success once the form work finishes, whichever path
                        // was taken.
                        return JsonHelper.setIrisReturnValue(0, "",null).ToString();

                    case "Log":

                        MessageBox.Show(businessType);
                        break;
                    case "RecordUpload":
                        MessageBox.Show(businessType);
                        break;
                    case "HospitalRegister":
                        MessageBox.Show(businessType);
                        break;
                    default:
                        outParam = JsonHelper.setExceptionJson(-1, "AgentFun 交易", "传入的业务编码不对！").ToString();
                        return outParam;


                }

                return outParam;
            }
            catch (Exception e)
            {
                outParam = JsonHelper.setExceptionJson(-1, "AgentFun 交易", e.Message).ToString();
                return outParam;
            }
            finally
            {
                Global.writeLog("AgentFun 出参：" + JsonHelper.Compress(outParam));
            }
        }

        #endregion

        #region Download

        /// <summary>
        /// Unlike the other entry points, an unknown business type here returns the empty outParam
        /// instead of an error, and the output is logged without compression.
        /// </summary>
        public string Download(string InParam)
        {

            Global.writeLog("Download 入参:" + JsonHelper.Compress(InParam));

            string errMsg;
            string outParam = "";

            try
            {
                if (parseInparam(InParam, out errMsg) != 0)
                {
                    outParam = JsonHelper.setExceptionJson(-1, "", errMsg).ToString();
                    return outParam;
                }

                if (init(InParam, out outParam) != 0)
                {
                    return outParam;
                }

                // Declared dynamic so the data member can be assigned as a property; the wrapper
                // carries only the data part of the parameters to the centre request.
                dynamic jo = new JObject();
                jo.data = joParam["data"];
                string funNO = (string)joParam["funNO"];
                string strInpar;
                switch (businessType)
                {
                    case "DirectoryDownload":
                        // Both download types build the same centre request from funNO and the
                        // data wrapper and differ only in the HisMainBusiness method that sends
                        // it.
                        strInpar = JsonHelper.setCenterInpar(funNO, jo.ToString());
                        outParam = hBus.Download(funNO, strInpar);
                        break;
                    // The case label must match the incoming business type exactly as written,
                    // spelling included.
                    case "DictionayDownload":
                        strInpar = JsonHelper.setCenterInpar(funNO, jo.ToString());
                        outParam = hBus.downDictionary(strInpar);
                        break;
                    default:

                        break;
                }

                return outParam;
            }
            catch (Exception e)
            {
                outParam = JsonHelper.setExceptionJson(-100, "Download", e.Message).ToString();
                return outParam;
            }
            finally
            {
                Global.writeLog("Download 出参：" + outParam);
            }
        }

        #endregion



    }
}
