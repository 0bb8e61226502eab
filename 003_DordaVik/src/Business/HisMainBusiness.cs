/*
 * Connects the hospital's information system (HIS) front end to the medical insurance center. It
 * loads INSUConfigure.ini, builds the global interface and operator state from the caller's JSON,
 * and verifies the patient's identity by card or certificate. It then shows the admission,
 * outpatient, discharge and settlement dialogs and returns their results as request JSON. It also
 * uploads fee details in batches, downloads catalogue files, runs pre- and in-process analysis,
 * and fills Patients structures from request JSON according to a business type code. The methods
 * share their state through the static Global object (curEvt, inf, user, pat, Set).
 * initEnvironment has to run first, and the dialog methods read Global.pat fields that
 * IdentityVerify, setGlobalPatAfaterShowPatInfo or the Get*Info methods filled in earlier. Most
 * public int methods return 0 on success and -1 on failure, with a message or JSON in an out
 * string.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Common;
using DordaVik.Forms;
using DordaVik.Helper;
using DordaVik.Variables;
using System;
using System.Data;
using System.Windows.Forms;

namespace DordaVik.Business
{
    partial class HisMainBusiness
    {
        /// <summary>
        /// Shared helper for calls to the center made by uploadFeeToCenter, PreAnalysis and
        /// InProcessAnalysis. IdentityVerify, convertPatientInfo and others create their own local
        /// InvokeHelper instead.
        /// </summary>
        DordaVik.Helper.InvokeHelper invoker = new DordaVik.Helper.InvokeHelper();
        /// <summary>
        /// HIS-side service. Used here to fetch diagnoses, fees, patient base info and pre-analysis
        /// data, each returned as a JSON string through an out parameter.
        /// </summary>
        HisIrisServices hIS = new HisIrisServices();
        /// <summary>
        /// Service used here to convert HIS fees to insurance codes, store uploaded fee batches,
        /// apply the center's per-row fee results and save the per-visit insurance info.
        /// </summary>
        MIIrisServices mIS = new MIIrisServices();
        /// <summary>
        /// Used for card authentication in IdentityVerify and for the download-and-save steps of
        /// DownloadDirectory.
        /// </summary>
        CenterBusiness cBus = new CenterBusiness();
        /// <summary>
        /// 获取His配置信息
        /// </summary>
        /// <param name="con"></param>
        public void getHisConfingue(out IrisConfigue con)
        {
            // The INI file sits in the directory held in Global.curEvt.path. This method,
            // getInsuConfingue, getLocalConfingue and both setGlobalInterface variants each open
            // the same file and read their own section.
            IniFile inFile = new IniFile( DordaVik.Variables.Global.curEvt.path+"\\INSUConfigure.ini");
            // con is an out parameter that is filled field by field rather than constructed. Any
            // field added to IrisConfigue therefore needs a matching assignment here, or the
            // method no longer compiles.
            con.ip = inFile.ReadValue("HIS", "ip");
            con.url = inFile.ReadValue("HIS", "url");
            con.authorization = inFile.ReadValue("HIS", "authorization"); 
        }

        /// <summary>
        /// 获取社保机构接口配置信息
        /// </summary>
        /// <param name="con"></param>
        public void getInsuConfingue(out IrisConfigue con)
        {
            IniFile inFile = new IniFile(DordaVik.Variables.Global.curEvt.path + "\\INSUConfigure.ini");
            // Same three keys as getHisConfingue, read from the INSU section instead of HIS, so
            // the two configurations can point at different hosts.
            con.ip = inFile.ReadValue("INSU", "ip");
            con.url = inFile.ReadValue("INSU", "url");
            con.authorization = inFile.ReadValue("INSU", "authorization");
        }
        /// <summary>
        /// 读取本地配置
        /// </summary>
        public void getLocalConfingue()
        {
            // The local flags land on Global.curEvt and Global.curEvt.ext, where later calls read
            // them.
            IniFile inFile = new IniFile(DordaVik.Variables.Global.curEvt.path + "\\INSUConfigure.ini");
            //是否开启
            Global.curEvt.ext.isOpenAnalysis = "1".Equals(inFile.ReadValue("PreAndInProcessAnalysis", "isOpenAnalysis"));
            // The mode value is stored as the raw string. Each boolean flag below is true only
            // when its key reads exactly "1", so a missing key, "0", "true" or " 1" all give
            // false.
            Global.curEvt.ext.centerMode = inFile.ReadValue("YB", "mode");
            Global.curEvt.ext.BaseLineMode = "1".Equals(inFile.ReadValue("YB", "base"));
            Global.curEvt.enabledDebug = "1".Equals(inFile.ReadValue("YB", "debug"));
            // showJson is driven by the key named "mock" in the YB section, not by a key of its
            // own name.
            Global.curEvt.showJson = "1".Equals(inFile.ReadValue("YB", "mock"));
            Global.curEvt.testMode = "1".Equals(inFile.ReadValue("YB", "test"));
        }
        /// <summary>
        /// 获取Session中医保操作员信息
        /// </summary>
        /// <param name="joSession"></param>
        public void getSessionInfo(JObject joSession)
        {
            // An operator ID that is already set is kept, and userCode from the session only fills
            // an empty ID. A later call with another session therefore keeps the first ID but
            // overwrites the name.
            if (string.IsNullOrEmpty(Global.user.ID))
            {
                Global.user.ID = DordaVik.Helper.JsonHelper.getDestValue(joSession, "userCode");
            }
            Global.user.name = DordaVik.Helper.JsonHelper.getDestValue(joSession, "userName");
            Global.user.type = "1"; //用户类型，默认为医生
        }

        /// <summary>
        /// 将医院信息 依赖接口信息赋值给 全局接口信息结构体
        /// </summary>
        public void setGlobalInterface(JObject joInpar,out InterfaceInfo inf)
        {
            // inf is built new, so any InterfaceInfo field not assigned below keeps its default
            // value.
            inf = new InterfaceInfo();
            // The three int.Parse calls throw on any value that is not an integer string. During
            // initEnvironment, that exception reaches its catch, which returns -1 with the
            // message.
            inf.hospitalDr= int.Parse(DordaVik.Helper.JsonHelper.getDestValue(joInpar, "HospitalDr")); 
            // hisHospitalDr is not part of the caller's interfaceinfo. initEnvironment adds it
            // from the session's hospID before calling this method.
            inf.hisHospitalDr = int.Parse(DordaVik.Helper.JsonHelper.getDestValue(joInpar, "hisHospitalDr")); 
            inf.hospitalName= DordaVik.Helper.JsonHelper.getDestValue(joInpar, "HospitalName");
            inf.interfaceDr= int.Parse(DordaVik.Helper.JsonHelper.getDestValue(joInpar, "ID"));
            inf.interfaceID= DordaVik.Helper.JsonHelper.getDestValue(joInpar, "InterfaceID");
            inf.centerURL= DordaVik.Helper.JsonHelper.getDestValue(joInpar, "CenterURL");
            inf.areaCode= DordaVik.Helper.JsonHelper.getDestValue(joInpar, "AreaCode");
            inf.dllName= DordaVik.Helper.JsonHelper.getDestValue(joInpar, "DLLName");
            inf.hospitalNO= DordaVik.Helper.JsonHelper.getDestValue(joInpar, "HospitalNO");
            // Protocol constants that both setGlobalInterface variants set identically, whatever
            // the input JSON holds.
            inf.version = "v1.0";
            inf.signatureType = "SM2";
            inf.recivedSystem = "YBXT"; //平台
            inf.AK = "YOUR_ACCESS_KEY"; //平台
            inf.SK = "YOUR_SECRET_KEY"; //平台
            inf.dev_safe_info = "";
            // The device number is the value already held in Global.curEvt.mac; nothing in this
            // file sets it.
            inf.dev_no = Global.curEvt.mac;
            inf.cardURL = "http://203.0.113.10/1.0.0/agent-card-init"; //eCard为客户提供签名服务器接口地址 
            // The second center URL is read from the CenterURL2 key, which both variants use under
            // the same name.
            inf.ecURL = DordaVik.Helper.JsonHelper.getDestValue(joInpar, "CenterURL2");

            IniFile inFile = new IniFile(DordaVik.Variables.Global.curEvt.path + "\\INSUConfigure.ini");
            // The fixed-point type is read from the FixedPointInfo section and written straight to
            // Global.inf rather than to the local inf.
            DordaVik.Variables.Global.inf.fixedPointType  = inFile.ReadValue("FixedPointInfo", "TYPE");
            inf.cainfo = ""; 
        }
        /// <summary>
        /// Same as setGlobalInterface, but reads the platform's key names (hospitalID,
        /// medInsuInterfaceID, interfaceNO and lower-case variants). hisHospitalDr and CenterURL2
        /// keep the same names. initEnvironment picks this variant when Global.businessType is
        /// "P1".
        /// </summary>
        public void setGlobalInterface_Plat(JObject joInpar, out InterfaceInfo inf)
        {
            inf = new InterfaceInfo();
            inf.hospitalDr = int.Parse(DordaVik.Helper.JsonHelper.getDestValue(joInpar, "hospitalID"));
            inf.hisHospitalDr = int.Parse(DordaVik.Helper.JsonHelper.getDestValue(joInpar, "hisHospitalDr"));
            inf.hospitalName = DordaVik.Helper.JsonHelper.getDestValue(joInpar, "hospitalName");
            inf.interfaceDr = int.Parse(DordaVik.Helper.JsonHelper.getDestValue(joInpar, "medInsuInterfaceID"));
            inf.interfaceID = DordaVik.Helper.JsonHelper.getDestValue(joInpar, "interfaceNO");
            inf.centerURL = DordaVik.Helper.JsonHelper.getDestValue(joInpar, "centerURL");
            inf.areaCode = DordaVik.Helper.JsonHelper.getDestValue(joInpar, "areaCode");
            inf.dllName = DordaVik.Helper.JsonHelper.getDestValue(joInpar, "dLLName");
            inf.hospitalNO = DordaVik.Helper.JsonHelper.getDestValue(joInpar, "hospitalNO");
            inf.version = "v1.0";
            inf.signatureType = "SM2";
            inf.recivedSystem = "YBXT"; //平台
            inf.AK = "YOUR_ACCESS_KEY"; //平台
            inf.SK = "YOUR_SECRET_KEY"; //平台
            inf.dev_safe_info = "";
            inf.dev_no = Global.curEvt.mac;
            inf.cardURL = "http://203.0.113.10/1.0.0/agent-card-init"; //eCard为客户提供签名服务器接口地址 
            inf.ecURL = DordaVik.Helper.JsonHelper.getDestValue(joInpar, "CenterURL2");

            IniFile inFile = new IniFile(DordaVik.Variables.Global.curEvt.path + "\\INSUConfigure.ini");
            DordaVik.Variables.Global.inf.fixedPointType = inFile.ReadValue("FixedPointInfo", "TYPE");
            inf.cainfo = "";
        }


        /// <summary>
        /// 初始化/设置通用环境信息
        /// </summary>
        /// <returns></returns>
        public int initEnvironment(string inParam,out string error)
        {
            // error stays empty on success. Every failure path below sets it and returns -1.
            error = string.Empty;
            try
            {
                // The configuration is read before inParam is parsed. Even when inParam is
                // malformed, Global.hisConfig, Global.insuConfig and the local flags are already
                // filled by the time the parse throws.
                getHisConfingue(out Global.hisConfig); //获取Iris配置信息
                getInsuConfingue(out Global.insuConfig);
                getLocalConfingue(); //读取本地配置
                // inParam is expected to hold a session array and an interfaceinfo value.
                // getDestValue returns strings, so the first session entry and interfaceinfo are
                // each parsed again into JObjects.
                JObject joInpar = JObject.Parse(inParam);
                JObject joSessions = JObject.Parse(DordaVik.Helper.JsonHelper.getDestValue(joInpar, "session[0]"));

                // The session's hospID becomes hisHospitalDr in the interface info built below.
                string hisHospitalDr = DordaVik.Helper.JsonHelper.getDestValue(joSessions, "hospID");

                string interfaceinfo = DordaVik.Helper.JsonHelper.getDestValue(joInpar, "interfaceinfo");
                JObject joInterFaceInfo = null;
                // An empty or missing interfaceinfo leaves joInterFaceInfo null, which leads to
                // the "interfaceinfo" failure message and -1.
                if (!string.IsNullOrEmpty(interfaceinfo))
                {
                    joInterFaceInfo = JObject.Parse(interfaceinfo);
                    // JObject.Add throws if interfaceinfo already contains a hisHospitalDr key.
                    // The catch then turns that into -1.
                    joInterFaceInfo.Add("hisHospitalDr", hisHospitalDr);//将HIS医院ID 存入
                }

                if (joInterFaceInfo != null)
                {
                    // Only businessType "P1" selects the platform key naming; any other value,
                    // including empty, uses the standard keys.
                    if (Global.businessType == "P1")
                    {
                        setGlobalInterface_Plat(joInterFaceInfo, out Global.inf); //设置医院信息以及接口信息
                    }
                    else
                    {
                        setGlobalInterface(joInterFaceInfo, out Global.inf); //设置医院信息以及接口信息
                    }
                     
                    // The first session entry is parsed again here to fill the operator info in
                    // Global.user. A session that is not valid JSON throws and ends in the catch.
                    JObject joSession = JObject.Parse(DordaVik.Helper.JsonHelper.getDestValue(joInpar, "session[0]"));
                    if (joSession != null)
                    {
                        getSessionInfo(joSession);//设置Session中医保操作员信息

                        return 0;
                    }
                    else
                    {
                        error = "初始化环境失败：session获取失败！";
                        return -1;
                    }
                }
                else
                {
                    error = "初始化环境失败：interfaceinfo获取失败！";
                    return -1;
                }
            }
            catch (Exception err)
            {
                // Every exception, whether from JSON parsing, int.Parse or the INI reads, is
                // reduced to -1 with the exception message appended.
                error = "初始化环境失败：" + err.Message;
                return -1;
            }
        } 
         

        /// <summary>
        /// 身份验证,2207个人账户支付患者免登记！
        /// </summary>
        /// <returns></returns>
        public int IdentityVerify(string funNo, out string outParam)
        {
            // On success, outParam carries the raw JSON response of the last center call made. On
            // failure it carries a message.
            outParam = "";
            string strMsg = "";
            // The card dialog is created up front but only shown when funNo is "2304".
            ChooseCard frm = new ChooseCard();
            try
            {
                //2207个人账户支付患者免登记！
                if (funNo == "2207" && Global.pat.mdtrtcertType == "02")
                {
                    return 0;
                }
                // Only 2304 opens the card dialog. Any other funNo goes straight to the identity
                // verification call below, using whatever Global.pat already holds.
                if (funNo == "2304")
                {
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        // The dialog's choice of business type becomes global, so later
                        // initEnvironment calls pick their setGlobalInterface variant from it.
                        Global.businessType = frm.businessType;
                        if (frm.cardType == "01")
                        {
                           
                        }

                        // Card type "02": when no ID is entered, only the certificate types are
                        // set. Otherwise the entered ID is used as both the treatment certificate
                        // number and the personal certificate number.
                        if (frm.cardType == "02")
                        {
                            if (frm.ID == "")
                            {
                                Global.pat.certType = "01";
                                Global.pat.mdtrtcertType = "02";
                            }
                            else
                            {
                                Global.pat.mdtrtcertType = "02";
                                Global.pat.mdtrtcertNO = frm.ID;
                                Global.pat.certType = "01";
                                Global.pat.certNO = frm.ID;
                                Global.pat.name = frm.Name;
                            }
                            Global.pat.name = "";
                            Global.pat.card.SN = "";

                        }

                        if (frm.cardType == "03")
                        {
                            Global.pat.mdtrtcertType = "03";
                            // The level code is "0" followed by the 1-based combo index. Index 0
                            // gives "01" and index 2 gives "03", but index 9 would give "010" and
                            // no selection (-1) gives "00".
                            Global.pat.card.level = "0"+(frm.cbCardLevel.SelectedIndex+1).ToString();
                            Global.pat.certType = "01";
                        }
                    }
                    else
                    {
                        outParam = "收款员取消读卡！";
                        return -1;
                    }

                    // Card types "01" and "03" go through cBus.Authenticate, whose strMsg is JSON
                    // read field by field below. Card type "02" instead queries patient info from
                    // the center and returns from inside that branch.
                    if (frm.cardType != "02")
                    {
                        if (cBus.Authenticate(out strMsg) != 0)
                        {
                            outParam = "身份认证失败：" + strMsg;
                            return -1;
                        }

                        // For card type "01", identity comes from output.ecinfo. The ectoken also
                        // serves as the treatment certificate number.
                        if (frm.cardType == "01")
                        {
                            // strMsg is parsed again for every field. If Authenticate returned 0
                            // with text that is not JSON, the first parse throws and the method
                            // returns -1.
                            Global.pat.IDNO = DordaVik.Helper.JsonHelper.getDestValue(JObject.Parse(strMsg), "output.ecinfo.idno");
                            Global.pat.insuplc_admdvs = DordaVik.Helper.JsonHelper.getDestValue(JObject.Parse(strMsg), "output.ecinfo.insuorg");
                            Global.pat.name = DordaVik.Helper.JsonHelper.getDestValue(JObject.Parse(strMsg), "output.ecinfo.username");
                            Global.pat.certNO = Global.pat.IDNO;
                            Global.pat.certType = DordaVik.Helper.JsonHelper.getDestValue(JObject.Parse(strMsg), "output.ecinfo.psn_cert_type");
                            Global.pat.ecToken= DordaVik.Helper.JsonHelper.getDestValue(JObject.Parse(strMsg), "output.ecinfo.ectoken");
                            Global.pat.mdtrtcertNO = Global.pat.ecToken;
                        }
                        else
                        {
                           
                            // The card's insured-place code is used only when Global.pat has none
                            // yet, so a value set earlier takes precedence.
                            if(Global.pat.insuplc_admdvs=="")
                                Global.pat.insuplc_admdvs = DordaVik.Helper.JsonHelper.getDestValue(JObject.Parse(strMsg), "output.cardinfo.insuplc_admdvs");
                            Global.pat.name = DordaVik.Helper.JsonHelper.getDestValue(JObject.Parse(strMsg), "output.cardinfo.psn_name");
                            Global.pat.card.SN= DordaVik.Helper.JsonHelper.getDestValue(JObject.Parse(strMsg), "output.cardinfo.card_sn");
                            Global.pat.card.Cardtoken  = DordaVik.Helper.JsonHelper.getDestValue(JObject.Parse(strMsg), "output.cardinfo.cardtoken");
                            Global.pat.certNO= DordaVik.Helper.JsonHelper.getDestValue(JObject.Parse(strMsg), "output.cardinfo.certno");
                            Global.pat.certType  =  DordaVik.Helper.JsonHelper.getDestValue(JObject.Parse(strMsg), "output.cardinfo.psn_cert_type");
                            Global.pat.mdtrtcertNO = DordaVik.Helper.JsonHelper.getDestValue(JObject.Parse(strMsg), "output.cardinfo.ssn_code");
                            Global.pat.card.NO = DordaVik.Helper.JsonHelper.getDestValue(JObject.Parse(strMsg), "output.cardinfo.cardno");
                            // For card type "03", the treatment certificate number becomes the
                            // card number instead of the ssn_code read on the line above.
                            if (frm.cardType == "03")
                                Global.pat.mdtrtcertNO = Global.pat.card.NO;
                        }
                    }
                    else
                    {
                         
                        // Card type "02": a PatientInfo request is built from the certificate
                        // fields set above. Its response is returned to the caller, and the
                        // IdentityVerify call below is not made.
                        JObject inPar = new JObject();
                        inPar.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
                        inPar.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);
                        inPar.Add("card_sn", Global.pat.card.SN);
                        inPar.Add("psn_cert_type", Global.pat.certType);
                        inPar.Add("certno", Global.pat.certNO);
                        inPar.Add("psn_name", Global.pat.name);
                        JObject param = new JObject();
                        param.Add("data", inPar);

                        DordaVik.Helper.InvokeHelper ih = new DordaVik.Helper.InvokeHelper();
                        JObject rtn = ih.invokeCenterService(TradeEnum.PatientInfo, param);
                        if (DordaVik.Helper.JsonHelper.parseCenterRtnValue(rtn, out strMsg) != 0)
                        {
                            outParam = "读卡失败：" + strMsg;

                            return -1;
                        }

                        // The insured place is taken from the first entry of output.insuinfo. If
                        // several insurance records come back, only index 0 is used here.
                        Global.pat.insuplc_admdvs = DordaVik.Helper.JsonHelper.getDestValue(rtn, "output.insuinfo[0].insuplc_admdvs");
                        outParam = rtn.ToString();

                        return 0;
                    }
                }

                // The card type flag is "1" only for certificate type "01"; every other type,
                // including empty, gives "0".
                if (Global.pat.mdtrtcertType == "01")
                    Global.pat.card.type = "1";
                else   
                    Global.pat.card.type = "0";

                // The request carries funNo as infno, and every other field is read from
                // Global.pat. This includes values left from an earlier patient when the dialog
                // was not shown.
                JObject data = new JObject();
                data.Add("infno", funNo);
                data.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);
                data.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
                data.Add("cardtype", Global.pat.card.type);
                data.Add("psn_cert_type", Global.pat.certType);
                data.Add("psn_name", Global.pat.name);
                data.Add("certno", Global.pat.certNO);
                data.Add("cardtoken", Global.pat.card.Cardtoken);

                JObject inInfo = new JObject();
                inInfo.Add("data", data);
                DordaVik.Helper.InvokeHelper ih2 = new DordaVik.Helper.InvokeHelper();
                // A non-zero result from parseCenterRtnValue means the center rejected the
                // request. strMsg then holds the reason, which is prefixed in outParam.
                JObject outInfo = ih2.invokeCenterService(TradeEnum.IdentityVerify, inInfo); 
                if (DordaVik.Helper.JsonHelper.parseCenterRtnValue(outInfo, out strMsg) != 0)
                {
                    outParam = "1192身份核验失败：" + strMsg;
                    
                    return -1;
                }

                
                outParam = outInfo.ToString();

                return 0;
            }
            catch (Exception err)
            {
                // Exceptions from the dialog, JSON parsing or the center call all end here as -1
                // with the message.
                outParam = "异常："+err.Message;
                
                return -1;
            }
        }

         
        /// <summary>
        /// 将身份核验信息保存到 Global.pat 结构体
        /// </summary>
        /// <param name="patInfo"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public void convertPatientInfo(string patInfo,out string outparam)
        {
            outparam = "";
             

            // patInfo must contain output.baseinfo and output.insuinfo. getDestValue returns them
            // as strings, so they are parsed and written back as real JSON nodes before the
            // request is built.
            JObject joOutput = JObject.Parse(patInfo);
            JObject joRtnOutput = JObject.Parse(DordaVik.Helper.JsonHelper.getDestValue(joOutput, "output"));

            JObject joBaseInfo = JObject.Parse(DordaVik.Helper.JsonHelper.getDestValue(joRtnOutput, "baseinfo"));
            JArray jaInsuInfo = JArray.Parse(DordaVik.Helper.JsonHelper.getDestValue(joRtnOutput, "insuinfo"));

            joRtnOutput["baseinfo"] = joBaseInfo;
            joRtnOutput["insuinfo"] = jaInsuInfo;
            joOutput["output"] = joRtnOutput;

            // An empty idetinfo array is added when the response has none, so the conversion
            // request always carries that key.
            if (joRtnOutput["idetinfo"] == null)
            {
                joRtnOutput["idetinfo"] = new JArray();
            }
            // The conversion request is an array holding one object with the hospital and
            // interface IDs from Global.inf and the whole output block.
            JArray eligibilityRequest = new JArray();

            JObject eligibilityRequestObj = new JObject();
            eligibilityRequestObj.Add("hospitalDr", Global.inf.hospitalDr);
            eligibilityRequestObj.Add("interfaceDr", Global.inf.interfaceDr);
            eligibilityRequestObj.Add("output", joRtnOutput);

            eligibilityRequest.Add(eligibilityRequestObj);

            JObject joData = new JObject();
            // The insurance-side service is selected by this code, and params carries the
            // one-element array built above.
            joData.Add("code", "09010054");
            joData.Add("params", eligibilityRequest);

            DordaVik.Helper.InvokeHelper iH = new InvokeHelper();
            // serRtn is expected to carry baseinfo and idetinfo at its top level. This method has
            // no try/catch, so a missing or non-JSON value throws to the caller.
            JObject serRtn = iH.invokeInsuService(joData.ToString(), "患者信息编码转换");

            // insuinfo is read back as a string and parsed again, so jaOutputInsuInfo is a copy
            // and not the array held inside joRtnOutput.
            JArray jaOutputInsuInfo = JArray.Parse(DordaVik.Helper.JsonHelper.getDestValue(joRtnOutput, "insuinfo"));
            JArray jaSerRtnIdetinfo = JArray.Parse(DordaVik.Helper.JsonHelper.getDestValue(serRtn, "idetinfo"));

            JObject joSerRtnBaseinfo = JObject.Parse(DordaVik.Helper.JsonHelper.getDestValue(serRtn, "baseinfo"));
            // Only baseinfo is replaced with the service's converted version; insuinfo in the
            // output keeps the original records.
            joRtnOutput["baseinfo"] = joSerRtnBaseinfo;


            // The dialog lets the operator pick one insurance record. frm.insuInfoIndex must be a
            // valid index into jaOutputInsuInfo, or the cast line throws.
            PatientInsuInfo frm = new PatientInsuInfo(serRtn);
            if (DordaVik.Common.tools.ShowAppDialog(frm) == DialogResult.OK)
            {
                JObject joInsuInfo = (JObject)jaOutputInsuInfo[frm.insuInfoIndex];



                if (joInsuInfo != null)
                {


                    // The chosen certificate type and number are stored on the selected record.
                    // JObject.Add throws if the record already has either key.
                    joInsuInfo.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
                    joInsuInfo.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);

                    // selectedInsuInfo and selectedIdInfo are both set to the same chosen record.
                    // When new, they are inserted before the output property, so they appear ahead
                    // of it in the serialized JSON.
                    if (joOutput["selectedInsuInfo"] != null)
                    {
                        joOutput["selectedInsuInfo"] = joInsuInfo;
                    }
                    else
                    {
                        joOutput.Property("output").AddBeforeSelf(new JProperty("selectedInsuInfo", joInsuInfo));
                    }

                    //选中的信息(身份信息+医保信息)
                    if (joOutput["selectedIdInfo"] != null)
                    {
                        joOutput["selectedIdInfo"] = joInsuInfo;
                    }
                    else
                    {
                        joOutput.Property("output").AddBeforeSelf(new JProperty("selectedIdInfo", joInsuInfo));
                    }
                }
            }

            // When the dialog is cancelled, outparam still carries the JSON with converted
            // baseinfo but without the two selected keys. insertPatCurInsuInfo then fails when it
            // tries to parse selectedInsuInfo.
            outparam = joOutput.ToString();
        }
        /// <summary>
        /// 设置医保信息结构体
        /// </summary>
        /// <param name="patInfo"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public int setGlobalPatAfaterShowPatInfo (string patInfo,out string errMsg)
        {
            // Expects the JSON produced by convertPatientInfo: personal fields come from
            // output.baseinfo, insurance fields from selectedInsuInfo.
            errMsg = "";
            try
            {
                JObject joOutput = JObject.Parse(patInfo);

                Global.pat.certNO = DordaVik.Helper.JsonHelper.getDestValue(joOutput, "output.baseinfo.certno");
                Global.pat.psn_no = DordaVik.Helper.JsonHelper.getDestValue(joOutput, "output.baseinfo.psn_no");
                Global.pat.gend = DordaVik.Helper.JsonHelper.getDestValue(joOutput, "output.baseinfo.gend");
                Global.pat.brdy = DordaVik.Helper.JsonHelper.getDestValue(joOutput, "output.baseinfo.brdy");
                Global.pat.naty  = DordaVik.Helper.JsonHelper.getDestValue(joOutput, "output.baseinfo.naty");
                Global.pat.age = DordaVik.Helper.JsonHelper.getDestValue(joOutput, "output.baseinfo.age");
                Global.pat.certType = DordaVik.Helper.JsonHelper.getDestValue(joOutput, "output.baseinfo.psn_cert_type");
                Global.pat.name = DordaVik.Helper.JsonHelper.getDestValue(joOutput, "output.baseinfo.psn_name");

                string insuplc_admdvs = DordaVik.Helper.JsonHelper.getDestValue(joOutput, "selectedInsuInfo.insuplc_admdvs");
                // When the selected record has no insuplc_admdvs, insu_orgCode is used as the
                // insured place instead.
                if (string.IsNullOrEmpty(insuplc_admdvs))
                {
                    insuplc_admdvs = DordaVik.Helper.JsonHelper.getDestValue(joOutput, "selectedInsuInfo.insu_orgCode");
                }
                Global.pat.insuplc_admdvs = insuplc_admdvs;

                Global.pat.psn_insu_date = DordaVik.Helper.JsonHelper.getDestValue(joOutput, "selectedInsuInfo.psn_insu_date");
                Global.pat.cvlserv_flag  = DordaVik.Helper.JsonHelper.getDestValue(joOutput, "selectedInsuInfo.cvlserv_flag"); 
                Global.pat.balc  = DordaVik.Helper.JsonHelper.getDestValue(joOutput, "selectedInsuInfo.balc");
                Global.pat.emp_name  = DordaVik.Helper.JsonHelper.getDestValue(joOutput, "selectedInsuInfo.emp_name");
                Global.pat.psn_type = DordaVik.Helper.JsonHelper.getDestValue(joOutput, "selectedInsuInfo.psn_type");
                Global.pat.psn_insu_stas = DordaVik.Helper.JsonHelper.getDestValue(joOutput, "selectedInsuInfo.psn_insu_stas");

                Global.pat.insuType = DordaVik.Helper.JsonHelper.getDestValue(joOutput, "selectedInsuInfo.insutype");
                Global.pat.medType = DordaVik.Helper.JsonHelper.getDestValue(joOutput, "selectedInsuInfo.med_type");
                Global.pat.paus_insu_date = DordaVik.Helper.JsonHelper.getDestValue(joOutput, "selectedInsuInfo.paus_insu_date");

                // Any field missing from the JSON is stored as whatever getDestValue returns for
                // it; only exceptions produce -1.
                return 0;
            }
            catch (Exception err)
            {
                errMsg = "获取患者信息发生异常：" + err.Message;

                return -1;
            }
        }
        /// <summary>
        /// 按姓名验证
        /// </summary>
        /// <param name="insuName"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public int checkName(string insuName,out string errMsg)
        {
            try
            {
                errMsg = "";
                string outParam = "";
                // On success, GetHisPatBaseInfo returns JSON in outParam; on failure, the same
                // variable holds the error text that is passed back.
                if (hIS.GetHisPatBaseInfo(out outParam) != 0)
                {
                    errMsg = outParam;
                    return -1;
                }
                string patName = DordaVik.Helper.JsonHelper.getDestValue(JObject.Parse(outParam), "result.patName");
                // The comparison is exact and ordinal, so any difference, including extra spaces
                // or full-width characters, returns -1 with both names in the message.
                if (!patName.Equals(insuName))
                {
                    errMsg = "患者姓名(" + patName + ")与参保人姓名(" + insuName + ")不一致，请检查！";

                    return -1;
                }
                return 0;
            }
            catch (Exception err)
            {
                errMsg = "核对HIS与医保平台姓名一致性发生异常：" + err.Message;

                return -1;
            }
        }
        /// <summary>
        /// 登记界面显示
        /// </summary>
        public int showInPatRegisterForm(string patInfo, out JObject regInfo)
        {
            string error;
            // On success, getPatDiagnoses returns its JSON through the error variable, which is
            // then parsed as the HIS result. This call and the parse sit outside the try, so a
            // parse failure throws to the caller.
            if (hIS.getPatDiagnoses(Global.pat, out error) != 0)
            {
                regInfo = DordaVik.Helper.JsonHelper.setExceptionJson(-1, "getPatDiagnoses", error);
                return -1;
            }

            JObject joHisRtnInfo = JObject.Parse(error);
            string outParam = "";
            DordaVik.Common.Utils.GetInsuCode();


            // joRegInfo is filled only on the OK path, and regInfo receives a deep copy of it.
            JObject joRegInfo = new JObject();   
            try
            {
                JArray jaDiagInfo = JArray.Parse(DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "diseinfo"));
                string diseName = "";
                string diseCode = "";

                JArray jaInDiagInfo = new JArray();//添加诊断信息
                JArray jaADD = new JArray();//主要诊断
                JArray jaOPD = new JArray();//门诊诊断

                for (int i = 0; i < jaDiagInfo.Count; i++)
                {
                    // diag_type "1" to "4" gets a display name for the grid; any other value gets
                    // no diag_type_name.
                    string diagType = DordaVik.Helper.JsonHelper.getDestValue((JObject)jaDiagInfo[i], "diag_type");
                    switch (diagType)
                    {
                        case "1":
                            jaDiagInfo[i]["diag_type_name"] = new JObject();
                            jaDiagInfo[i]["diag_type_name"] = "西医主要诊断";
                            break;
                        case "2":
                            jaDiagInfo[i]["diag_type_name"] = new JObject();
                            jaDiagInfo[i]["diag_type_name"] = "西医其他诊断";
                            break;
                        case "3":
                            jaDiagInfo[i]["diag_type_name"] = new JObject();
                            jaDiagInfo[i]["diag_type_name"] = "中医主病诊断";
                            break;
                        case "4":
                            jaDiagInfo[i]["diag_type_name"] = new JObject();
                            jaDiagInfo[i]["diag_type_name"] = "中医主证诊断";
                            break;
                    }

                    // Each row is routed by diaTypeCode: "ADD" rows go to one list, while "OPD"
                    // and "PRE" rows both go to the other. A row without diaTypeCode throws, and
                    // the catch returns -1.
                    if(jaDiagInfo[i]["diaTypeCode"].ToString() == "ADD")
                    {

                        jaADD.Add(jaDiagInfo[i]);
                    }
                    if (jaDiagInfo[i]["diaTypeCode"].ToString() == "OPD")
                    {
                        jaOPD.Add(jaDiagInfo[i]);
                    }
                    if (jaDiagInfo[i]["diaTypeCode"].ToString() == "PRE")
                    {
                        jaOPD.Add(jaDiagInfo[i]);

                    }
                }
                // When any ADD diagnosis exists, only those are used; otherwise the OPD and PRE
                // ones are. For example, the input [OPD, ADD, PRE] keeps just the ADD row,
                // numbered 1.
                if (jaADD.Count > 0)
                {
                    // DeepClone means the renumbering below changes only jaInDiagInfo, not the
                    // lists it was taken from.
                    jaInDiagInfo = (JArray)jaADD.DeepClone();
                }
                else
                {
                    jaInDiagInfo = (JArray)jaOPD.DeepClone();
                }


                for (int i = 0; i < jaInDiagInfo.Count; i++)
                {
                    // diag_srt_no is 1-based in kept order. The last row with maindiag_flag "1"
                    // supplies diseCode and diseName, and a row without maindiag_flag throws.
                    jaInDiagInfo[i]["diag_srt_no"] = i + 1;

                    if (jaInDiagInfo[i]["maindiag_flag"].ToString() == "1") //主诊断
                    {
                        diseCode = jaInDiagInfo[i]["diag_code"].ToString();
                        diseName = jaInDiagInfo[i]["diag_name"].ToString();
                    }
                }

                //显示登记界面
                InpatientRegistration frm = new InpatientRegistration();
                // Base patient details are shown only when patInfo is not empty; the rest of the
                // form is filled regardless.
                if (!string.IsNullOrEmpty(patInfo))
                    frm.initBaseInfo(JObject.Parse(patInfo));

                // Each combo is preselected with the row whose Code matches, stopping at the first
                // match. If no row matches, both the combo text and the form field stay at their
                // defaults.
                DataTable dt = (DataTable)frm.dblkcbxInsuranceType.DataSource;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["Code"].ToString() == Global.pat.insuType)
                    {
                        frm.dblkcbxInsuranceType.Text = dt.Rows[i]["Name"].ToString();
                        frm.insuType = dt.Rows[i]["Code"].ToString();
                        break;
                    }
                }

                // 结算方式
                dt = (DataTable)(frm.dblkcbxSettelmentWay.DataSource);
                // The settlement way is always preset to code "01" for a new admission.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["Code"].ToString() == "01")
                    {
                        frm.dblkcbxSettelmentWay.Text = dt.Rows[i]["Name"].ToString();
                        frm.psn_setlway = dt.Rows[i]["Code"].ToString();
                        break;
                    }
                }

                // 离院方式
                dt = (DataTable)(frm.dblkcbxExitway.DataSource);
                // Code "1" is preselected in the exit-way combo, and its code is stored as
                // iptTypeCode, which later becomes ipt_type.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["Code"].ToString() == "1")
                    {
                        frm.dblkcbxExitway.Text = dt.Rows[i]["Name"].ToString();
                        frm.iptTypeCode = dt.Rows[i]["Code"].ToString();
                        break;
                    }
                }

                // 医疗类别
                dt = (DataTable)(frm.dblkcbxMedicalType.DataSource);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["Code"].ToString() == Global.pat.medType)
                    {
                        frm.dblkcbxMedicalType.Text = dt.Rows[i]["Name"].ToString();
                        frm.med_type = dt.Rows[i]["Code"].ToString();
                        break;
                    } 
                }

                // The chosen diagnoses are handed to the form's grid as a DataTable converted from
                // the JSON array.
                frm.DtDiagnose = (DataTable)jaInDiagInfo.ToObject(typeof(DataTable));
                if (tools.ShowAppDialog(frm) == DialogResult.OK)
                {
                    string tmp_diseCodg = "";
                    string tmp_diseName = "";
                    // Null values from the form become empty strings here, so dise_codg and
                    // dise_name are never JSON null.
                    tmp_diseCodg = frm.diseCodg ?? "";
                    tmp_diseName = frm.diseName ?? "";

                    JObject joExpContentInputParam = new JObject();//诊断信息
                    joExpContentInputParam.Add("local_dise", frm.local_dise_code);
                    joExpContentInputParam.Add("sin_dise_codg", "");//单病种编码
                    joExpContentInputParam.Add("cla_trt_flag", frm.claTrtFlag);
                    joExpContentInputParam.Add("unif_pay_std_typ", frm.unifPayStdType);
                    joExpContentInputParam.Add("bydise_setl_disediag_codg", ""); //按病种结算病种
                    joExpContentInputParam.Add("bydise_setl_oprn_oprt_code", "");//按病种结算手术

                    joExpContentInputParam.Add("trum_flag", frm.traumaFlag);

                    joExpContentInputParam.Add("medcasno", "");//病案号

                    joExpContentInputParam.Add("ipt_type", frm.iptTypeCode); //离院方式
                    joExpContentInputParam.Add("rel_ttp_flag", frm.relTtpFlag);
                    joExpContentInputParam.Add("mdtrt_grp_type", frm.mdtrtGrpType);
                    joExpContentInputParam.Add("iden_crit_falg", frm.dangerFlag);
                    joExpContentInputParam.Add("setl_way", frm.psn_setlway);

                    // Extension values saved earlier are merged over the form's values.
                    // JObject.Merge replaces a key present in both with the saved, non-null value,
                    // so a saved setl_way "02" wins over a form value "01".
                    if (!string.IsNullOrEmpty(Global.pat.ExpContent)) //扩展字段参数
                    {
                        try
                        {
                            JObject exp_content = JObject.Parse(Global.pat.ExpContent);
                            joExpContentInputParam.Merge(exp_content, new JsonMergeSettings
                            {
                                MergeArrayHandling = MergeArrayHandling.Union
                            });
                        }
                        catch
                        {
                            // Saved content that is not JSON is only logged, and the form values
                            // are used on their own.
                            Global.writeLog("转换失败:ExpContent内容不是JSON格式:" + Global.pat.ExpContent);
                        }

                    }
                    // The merged extension object is saved back. showDischargeRegisterForm reads
                    // it again when RYorCY is "2".
                    Global.pat.ExpContent = joExpContentInputParam.ToString();

                    JObject joMdtrtinfoInputParam = new JObject();//就诊信息
                    joMdtrtinfoInputParam.Add("psn_no", Global.pat.psn_no);
                    joMdtrtinfoInputParam.Add("insutype", Global.pat.insuType);
                    // Contact, time, department and maternity fields are copied from mdtrtinfo in
                    // the HIS diagnoses response.
                    joMdtrtinfoInputParam.Add("coner_name", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.coner_name"));
                    joMdtrtinfoInputParam.Add("tel", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.tel"));
                    joMdtrtinfoInputParam.Add("begntime", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.begntime"));
                    joMdtrtinfoInputParam.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
                    joMdtrtinfoInputParam.Add("mdtrt_cert_no", Utils.ConvertMdtrtcertNo(true));
                    joMdtrtinfoInputParam.Add("med_type", frm.med_type);


                    string tmpAdmNo = Utils.convertAdmDr(DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.ipt_no"));
                    // ipt_no is the HIS admission ID held in Global.pat.adm_Dr, sent as text.
                    joMdtrtinfoInputParam.Add("ipt_no", Global.pat.adm_Dr.ToString());
                    joMdtrtinfoInputParam.Add("medrcdno", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.medrcdno"));
                    joMdtrtinfoInputParam.Add("atddr_no", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.atddr_no"));
                    joMdtrtinfoInputParam.Add("chfpdr_name", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.chfpdr_name"));

                    string dscgMaindiagName = DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.dscg_maindiag_name");
                    string admDiagDscr = DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_diag_dscr");

                    // When HIS gives no admission diagnosis description, the discharge main
                    // diagnosis name is used in its place.
                    if (string.IsNullOrEmpty(admDiagDscr))
                    {
                        admDiagDscr = dscgMaindiagName;
                    }

                    joMdtrtinfoInputParam.Add("adm_diag_dscr", admDiagDscr);
                    joMdtrtinfoInputParam.Add("adm_dept_codg", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_dept_codg"));
                    joMdtrtinfoInputParam.Add("adm_dept_name", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_dept_name"));
                    joMdtrtinfoInputParam.Add("adm_bed", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_bed"));
                    joMdtrtinfoInputParam.Add("dscg_maindiag_code", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.dscg_maindiag_code"));
                    joMdtrtinfoInputParam.Add("dscg_maindiag_name", dscgMaindiagName);
                    joMdtrtinfoInputParam.Add("main_cond_dscr", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.main_cond_dscr"));
                    joMdtrtinfoInputParam.Add("dise_codg", tmp_diseCodg);
                    joMdtrtinfoInputParam.Add("dise_name", tmp_diseName);
                    joMdtrtinfoInputParam.Add("oprn_oprt_code", frm.oprn_oprt_code ?? "");
                    joMdtrtinfoInputParam.Add("oprn_oprt_name", frm.oprn_oprt_name ?? "");
                    joMdtrtinfoInputParam.Add("fpsc_no", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.fpsc_no"));
                    joMdtrtinfoInputParam.Add("matn_type", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.matn_type"));
                    joMdtrtinfoInputParam.Add("birctrl_type", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.birctrl_type"));
                    joMdtrtinfoInputParam.Add("latechb_flag", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.latechb_flag"));
                    joMdtrtinfoInputParam.Add("geso_val", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.geso_val"));
                    joMdtrtinfoInputParam.Add("fetts", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.fetts"));
                    joMdtrtinfoInputParam.Add("fetus_cnt", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.fetus_cnt"));
                    joMdtrtinfoInputParam.Add("pret_flag", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.pret_flag"));
                    joMdtrtinfoInputParam.Add("birctrl_matn_date", "");
                    joMdtrtinfoInputParam.Add("dise_type_code", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.dise_type_code"));
                    // exp_content is the same merged object that was just serialized into
                    // Global.pat.ExpContent.
                    joMdtrtinfoInputParam.Add("exp_content", joExpContentInputParam);
                    joMdtrtinfoInputParam.Add("insuplc_admdvs", Global.pat.insuplc_admdvs);
                    joMdtrtinfoInputParam.Add("mdtrtarea_admvs", Global.inf.areaCode);
                    joMdtrtinfoInputParam.Add("card_sn", Global.pat.card.SN);
                    joMdtrtinfoInputParam.Add("psn_cert_type", Global.pat.certType);
                    joMdtrtinfoInputParam.Add("certno", Global.pat.certNO);
                    joMdtrtinfoInputParam.Add("psn_type", Global.pat.psn_type);
                    joMdtrtinfoInputParam.Add("psn_name", Global.pat.name);

                    // The admission request has two parts: mdtrtinfo and the numbered diseinfo
                    // list.
                    joRegInfo.Add("mdtrtinfo", joMdtrtinfoInputParam);
                    joRegInfo.Add("diseinfo", jaInDiagInfo);

                    // Global.pat is updated with the chosen disease and medical type only when the
                    // operator confirms; a cancel leaves it unchanged.
                    Global.pat.disCode = tmp_diseCodg;
                    Global.pat.disName = tmp_diseName;
                    Global.pat.medType = frm.med_type;

                    regInfo = (JObject)joRegInfo.DeepClone();
                    return 0;
                }
                else
                {
                    // On cancel or exception, regInfo holds an exception-format JSON object with
                    // code -1 rather than plain text.
                    regInfo = DordaVik.Helper.JsonHelper.setExceptionJson(-1, "showInPatRegisterForm", "收费员取消操作！");
                    return -1;
                }

            }
            catch (Exception err)
            {
                regInfo = DordaVik.Helper.JsonHelper.setExceptionJson(-1, "showInPatRegisterForm", "登记界面显示异常！" + err.Message);
                return -1;
            }
        }

        /// <summary>
        /// 出院登记界面
        /// </summary>
        public int showDischargeRegisterForm(TradeEnum trade, JObject joSumFee, JObject joHisRtnInfo, out string outParam)
        {
            outParam = "";
            try
            {
                // joHisRtnInfo comes from the caller and needs the same diseinfo and mdtrtinfo
                // shape that getPatDiagnoses returns.
                DordaVik.Common.Utils.GetInsuCode();

                JArray jaInDiagInfo = JArray.Parse(DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "diseinfo"));
                InpatientRegistration frm = new InpatientRegistration();
                frm.dblkcbxInsuranceType.Enabled = true;

                // 结算方式 
                string psn_setlway = "01";
                // The settlement way defaults to "01" and local_diseIn to empty, unless
                // admission-time extension content is restored below.
                string local_diseIn = "";
                // Values saved at admission are restored into the form only when ExpContent is not
                // empty and RYorCY is "2". An empty saved setl_way falls back to "01".
                if (Global.pat.ExpContent != "" && Global.pat.RYorCY == "2")
                {
                    JObject joExpContent = JObject.Parse(Global.pat.ExpContent);
                    frm.claTrtFlag = DordaVik.Helper.JsonHelper.getDestValue(joExpContent, "cla_trt_flag");
                    frm.traumaFlag = DordaVik.Helper.JsonHelper.getDestValue(joExpContent, "trum_flag");
                    frm.iptTypeCode = DordaVik.Helper.JsonHelper.getDestValue(joExpContent, "ipt_type");
                    frm.relTtpFlag = DordaVik.Helper.JsonHelper.getDestValue(joExpContent, "rel_ttp_flag");
                    frm.mdtrtGrpType = DordaVik.Helper.JsonHelper.getDestValue(joExpContent, "mdtrt_grp_type");
                    psn_setlway = DordaVik.Helper.JsonHelper.getDestValue(joExpContent, "setl_way");
                    psn_setlway = string.IsNullOrEmpty(psn_setlway) == true ? "01" : psn_setlway;
                    local_diseIn = DordaVik.Helper.JsonHelper.getDestValue(joExpContent, "local_dise");


                    // The checkboxes are ticked only for the flag value "1"; any other value
                    // leaves them as the form sets them.
                    if (frm.traumaFlag == "1") frm.Chk_TraumaFlag.Checked= true;
                    if (frm.relTtpFlag == "1") frm.Chk_RelTtpFlag.Checked = true;

                }
                DataTable dt = (DataTable)frm.dblkcbxInsuranceType.DataSource;
                int flagInsu = 0;
                // These loops have no break, so when several rows share a Code, the last matching
                // row decides the combo text.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["Code"].ToString() == Global.pat.insuType)
                    {
                        flagInsu = i;
                        frm.dblkcbxInsuranceType.Text = dt.Rows[i]["Name"].ToString();
                        frm.insuType = dt.Rows[i]["Code"].ToString();
                    }

                }
                dt = (DataTable)frm.dblkcbxMedicalType.DataSource;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["Code"].ToString() == Global.pat.medType)
                    {
                        frm.dblkcbxMedicalType.Text = dt.Rows[i]["Name"].ToString();
                        frm.med_type = dt.Rows[i]["Code"].ToString();
                    }
                }


                dt = (DataTable)frm.dblkcbxSettelmentWay.DataSource;

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["Code"].ToString() == psn_setlway)
                    {
                        frm.dblkcbxSettelmentWay.Text = dt.Rows[i]["Name"].ToString();
                        frm.psn_setlway = dt.Rows[i]["Code"].ToString();
                    }
                }


              

                // 病种数据源
                dt = (DataTable)frm.dblkcbxDisease.DataSource;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // The disease combo is preselected from Global.pat.DiseasecCode, which also
                    // sets frm.diseCodg when a row matches.
                    if (dt.Rows[i]["Code"].ToString() == Global.pat.DiseasecCode)
                    {
                        frm.dblkcbxDisease.Text = dt.Rows[i]["Name"].ToString();
                        frm.diseCodg = dt.Rows[i]["Code"].ToString();
                       
                    }
                }

                
               
                // A combo is locked once a value was preselected into it, so insurance type and
                // medical type can only be chosen when no match was found.
                if(frm.dblkcbxInsuranceType.Text != "") frm.dblkcbxInsuranceType.Enabled = false;
                if (frm.dblkcbxMedicalType.Text != "") frm.dblkcbxMedicalType.Enabled = false;
                JArray jaDIS = new JArray();//添加诊断信息
                string diseName = "";
                string diseCode = "";

                // Only diagnoses whose diaTypeCode is "DIS" are sent for discharge. They are
                // numbered from 1 in input order, and each is tagged with the current mdtrt_id.
                for (int i = 0; i < jaInDiagInfo.Count; i++)
                {
                    string diagType = DordaVik.Helper.JsonHelper.getDestValue((JObject)jaInDiagInfo[i], "diag_type");
                    switch (diagType)
                    {
                        case "1":
                            jaInDiagInfo[i]["diag_type_name"] = new JObject();
                            jaInDiagInfo[i]["diag_type_name"] = "西医主要诊断";
                            break;
                        case "2":
                            jaInDiagInfo[i]["diag_type_name"] = new JObject();
                            jaInDiagInfo[i]["diag_type_name"] = "西医其他诊断";
                            break;
                        case "3":
                            jaInDiagInfo[i]["diag_type_name"] = new JObject();
                            jaInDiagInfo[i]["diag_type_name"] = "中医主病诊断";
                            break;
                        case "4":
                            jaInDiagInfo[i]["diag_type_name"] = new JObject();
                            jaInDiagInfo[i]["diag_type_name"] = "中医主证诊断";
                            break;
                    }

                    if (jaInDiagInfo[i]["diaTypeCode"].ToString() == "DIS")
                    {
                        jaDIS.Add(jaInDiagInfo[i]);
                        
                    }
                   
                }

                for (int i = 0; i < jaDIS.Count; i++)
                {
                    jaDIS[i]["diag_srt_no"] = i + 1;

                    if (jaDIS[i]["maindiag_flag"].ToString() == "1") //主诊断
                    {
                        diseCode = jaDIS[i]["diag_code"].ToString();
                        diseName = jaDIS[i]["diag_name"].ToString();
                    }
                    jaDIS[i]["mdtrt_id"] = new JObject();
                    jaDIS[i]["mdtrt_id"] = Global.pat.mdtrtID;
                }

                frm.DtDiagnose = (DataTable)jaDIS.ToObject(typeof(DataTable));
                // hideBaseInfo is called before the dialog is shown, so the patient detail area
                // used at admission is not displayed here.
                frm.hideBaseInfo();

                if (tools.ShowAppDialog(frm) == DialogResult.OK)
                {

                    string tmp_diseCodg = "";
                    string tmp_diseName = "";
                    // Unlike admission, null form values are not replaced with empty strings, so
                    // dise_codg and dise_name can be JSON null.
                    tmp_diseCodg = frm.diseCodg;
                    tmp_diseName = frm.diseName; 

                    Global.pat.discDiagCode = tmp_diseCodg;
                    Global.pat.discDiagName = tmp_diseName;

                    // insutype sent below is always Global.pat.insuType, whatever the insurance
                    // combo shows when the dialog closes.
                    frm.insuType = Global.pat.insuType;
                    // The chosen settlement way is kept in Global.Set for later steps.
                    Global.Set.settlementWay = frm.psn_setlway;
                    local_diseIn = frm.local_dise_code;


                    // Discharge extension content carries only the local disease code and an empty
                    // old_mdtrt_id.
                    JObject joDscgExpContent = new JObject();//诊断信息
                    joDscgExpContent.Add("local_dise", local_diseIn);
                    joDscgExpContent.Add("old_mdtrt_id", "");

                    JObject joDscginfoInputParam = new JObject();//诊断信息
                    joDscginfoInputParam.Add("mdtrt_id", Global.pat.mdtrtID);
                    joDscginfoInputParam.Add("psn_no", Global.pat.psn_no); 
                    joDscginfoInputParam.Add("insutype", frm.insuType);
                    joDscginfoInputParam.Add("endtime", Global.pat.hisDischargeTime);
                    joDscginfoInputParam.Add("dise_codg", tmp_diseCodg);
                    joDscginfoInputParam.Add("dise_name", tmp_diseName);
                    joDscginfoInputParam.Add("oprn_oprt_code", frm.oprn_oprt_code);
                    joDscginfoInputParam.Add("oprn_oprt_name", frm.oprn_oprt_name);
                    joDscginfoInputParam.Add("fpsc_no", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.fpsc_no"));
                    joDscginfoInputParam.Add("matn_type", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.matn_type"));
                    joDscginfoInputParam.Add("birctrl_type", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.birctrl_type"));
                    joDscginfoInputParam.Add("latechb_flag", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.latechb_flag"));
                    joDscginfoInputParam.Add("pret_flag", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.pret_flag"));
                    // cop_flag is taken from dise_type_code, and the discharge department and bed
                    // reuse the admission fields from HIS.
                    joDscginfoInputParam.Add("cop_flag", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.dise_type_code"));
                    joDscginfoInputParam.Add("dscg_dept_codg", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_dept_codg"));
                    joDscginfoInputParam.Add("dscg_dept_name", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_dept_name"));
                    joDscginfoInputParam.Add("dscg_bed", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_bed"));
                    // The discharge way is always sent as "1".
                    joDscginfoInputParam.Add("dscg_way", "1");
                    joDscginfoInputParam.Add("exp_content", joDscgExpContent);
                    joDscginfoInputParam.Add("insuplc_admdvs", Global.pat.insuplc_admdvs);
                    joDscginfoInputParam.Add("mdtrtarea_admvs", Global.inf.areaCode);



                    JObject joDischargeInfoInputParam = new JObject();//出院登记信息
                    joDischargeInfoInputParam.Add("dscginfo", joDscginfoInputParam);
                    joDischargeInfoInputParam.Add("diseinfo", jaDIS);

                    // The settlement part takes its amounts from joSumFee's data fields.
                    // chrg_bchno is the admission ID, and the certificate number is converted with
                    // ConvertMdtrtcertNo(false), whereas the admission and outpatient requests use
                    // true.
                    JObject joSettlementInputParam = new JObject();//窗口界面结算信息
                    joSettlementInputParam.Add("psn_no", Global.pat.psn_no);
                    joSettlementInputParam.Add("chrg_bchno", Global.pat.adm_Dr.ToString());
                    joSettlementInputParam.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
                    joSettlementInputParam.Add("mdtrt_cert_no", Utils.ConvertMdtrtcertNo(false));//医保业务标识
                    joSettlementInputParam.Add("med_type", Global.pat.medType);
                    joSettlementInputParam.Add("medfee_sumamt", DordaVik.Helper.JsonHelper.getDestValue(joSumFee, "data.Sumamt"));
                    joSettlementInputParam.Add("psn_setlway", frm.psn_setlway);
                    joSettlementInputParam.Add("mdtrt_id", Global.pat.mdtrtID);
                    joSettlementInputParam.Add("acct_used_flag", frm.personAccountUsedFlag);
                    joSettlementInputParam.Add("insutype", frm.insuType);
                    joSettlementInputParam.Add("insuplc_admdvs", Global.pat.insuplc_admdvs);
                    joSettlementInputParam.Add("mdtrtarea_admvs", Global.inf.areaCode);
                    joSettlementInputParam.Add("invono", "");
                    joSettlementInputParam.Add("mid_setl_flag", "0");
                    joSettlementInputParam.Add("fulamt_ownpay_amt", DordaVik.Helper.JsonHelper.getDestValue(joSumFee, "data.FullOwnPayAmount"));
                    joSettlementInputParam.Add("overlmt_selfpay", DordaVik.Helper.JsonHelper.getDestValue(joSumFee, "data.OverLimitAmount"));
                    joSettlementInputParam.Add("preselfpay_amt", DordaVik.Helper.JsonHelper.getDestValue(joSumFee, "data.PreSelfPayAmount"));
                    // The discharge time sent with the settlement is the local clock at
                    // confirmation, formatted as "yyyy-MM-dd HH:mm:ss".
                    joSettlementInputParam.Add("dscgTime", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                    JObject exp_content = new JObject();
                    joSettlementInputParam.Add("exp_content", exp_content);

                    joSettlementInputParam.Add("card_sn", Global.pat.card.SN);
                    joSettlementInputParam.Add("psn_cert_type", Global.pat.certType);
                    joSettlementInputParam.Add("certno", Global.pat.certNO);
                    joSettlementInputParam.Add("psn_type", Global.pat.psn_type);
                    joSettlementInputParam.Add("psn_name", Global.pat.name);

                    // On success, the result combines the discharge registration, the settlement
                    // parameters and errorCode 0 in one object.
                    JObject joOutputToHis = new JObject();
                    joOutputToHis.Add("DischargeRegister", joDischargeInfoInputParam);
                    joOutputToHis.Add("Settlement", joSettlementInputParam);
                    joOutputToHis.Add("errorCode", 0);
                    outParam = joOutputToHis.ToString();
                    return 0;
                }
                else
                {
                    // On cancel or exception, outParam is plain text rather than JSON.
                    outParam = "收款员取消结算";
                    return -1;
                }

            }
            catch (Exception err)
            {
                outParam = "showDischargeRegisterForm 异常："+ err.Message;
                return -1;
            } 
        }




        //2703门诊结算显示
        /// <summary>
        /// 门诊登记界面显示
        /// </summary>
        public int showOutPatRegisterForm(string patInfo, out string regInfo)
        {
            string error;
            if (hIS.getPatDiagnoses(Global.pat, out error) != 0)
            {
                // The diagnoses failure path returns exception-format JSON as a string, while
                // cancel and exceptions below return plain text. Callers have to handle both
                // shapes.
                regInfo = DordaVik.Helper.JsonHelper.setExceptionJson(-1, "getPatDiagnoses", error).ToString();
                return -1;
            }

            JObject joHisRtnInfo = JObject.Parse(error);
            Common.Utils.GetInsuCode();

            JObject joRegInfo = new JObject();
            try
            {
                JArray jaDiagInfo = JArray.Parse(DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "diseinfo"));

                //显示登记界面
                OutpatientRegistration frm = new OutpatientRegistration();
                  
                // Unlike the inpatient form, patInfo is parsed unconditionally here, so an empty
                // or invalid patInfo throws into the catch and returns -1.
                frm.initBaseInfo(JObject.Parse(patInfo));

                DataTable dt = (DataTable)frm.dblkcbxInsuranceType.DataSource;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["Code"].ToString() == Global.pat.insuType)
                    {
                        frm.dblkcbxInsuranceType.Text = dt.Rows[i]["Name"].ToString();
                        frm.insuType = dt.Rows[i]["Code"].ToString();
                    }

                } 

                dt = (DataTable)frm.dblkcbxMedicalType.DataSource;
                // When Global.pat.medType is empty, the medical type combo is preselected with
                // code "11".
                string medType = string.IsNullOrEmpty(Global.pat.medType)? "11":Global.pat.medType;

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["Code"].ToString() == medType)
                    {
                        frm.dblkcbxMedicalType.Text = dt.Rows[i]["Name"].ToString();
                        frm.med_type = dt.Rows[i]["Code"].ToString();
                    }

                }

                // 结算方式
                dt = (DataTable)frm.dblkcbxSettelmentWay.DataSource;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["Code"].ToString() == "01")
                    {
                        frm.dblkcbxSettelmentWay.Text = dt.Rows[i]["Name"].ToString();
                        frm.psn_setlway = dt.Rows[i]["Code"].ToString();
                    }
                }

             

                // All diagnoses are kept for outpatient use. They only get display names here and
                // are not filtered or numbered.
                for (int i = 0; i < jaDiagInfo.Count; i++)
                {
                    string diagType = DordaVik.Helper.JsonHelper.getDestValue((JObject)jaDiagInfo[i], "diag_type");
                    switch (diagType)
                    {
                        case "1":
                            jaDiagInfo[i]["diag_type_name"] = new JObject();
                            jaDiagInfo[i]["diag_type_name"] = "西医主要诊断";
                            break;
                        case "2":
                            jaDiagInfo[i]["diag_type_name"] = new JObject();
                            jaDiagInfo[i]["diag_type_name"] = "西医其他诊断";
                            break;
                        case "3":
                            jaDiagInfo[i]["diag_type_name"] = new JObject();
                            jaDiagInfo[i]["diag_type_name"] = "中医主病诊断";
                            break;
                        case "4":
                            jaDiagInfo[i]["diag_type_name"] = new JObject();
                            jaDiagInfo[i]["diag_type_name"] = "中医主证诊断";
                            break;
                    }
                }


                frm.DtDiagnose = (DataTable)jaDiagInfo.ToObject(typeof(DataTable));
                if (tools.ShowAppDialog(frm) == DialogResult.OK)
                {
                    string tmp_diseCodg = frm.diseCodg;
                    string tmp_diseName = frm.diseName;


                    // When the form returns no disease, the code and name fall back to the HIS
                    // discharge main diagnosis.
                    if (string.IsNullOrEmpty(tmp_diseCodg))
                    {
                        tmp_diseCodg = DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.dscg_maindiag_code");
                    }

                    if (string.IsNullOrEmpty(tmp_diseName))
                    {
                        tmp_diseName = DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.dscg_maindiag_name");
                    }
                    
                    //入院登记参数封装
                    JObject joRegDataInputParam = new JObject();//诊断信息
                    string tmp_begntime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    joRegDataInputParam.Add("psn_no", Global.pat.psn_no);
                    joRegDataInputParam.Add("insutype", frm.insuType);
                    // Global.pat.insuType takes the form's choice here, before the rest of the
                    // request is built.
                    Global.pat.insuType = frm.insuType;
                    joRegDataInputParam.Add("begntime", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.begntime"));
                    joRegDataInputParam.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
                    joRegDataInputParam.Add("mdtrt_cert_no", Utils.ConvertMdtrtcertNo(true));

                    // ipt_otp_no is the admission ID passed through Utils.convertAdmDr, whereas
                    // chrg_bchno below uses the unconverted ID.
                    string tmpAdmNo = Utils.convertAdmDr(Global.pat.adm_Dr.ToString());
                    joRegDataInputParam.Add("ipt_otp_no", tmpAdmNo);
                    joRegDataInputParam.Add("atddr_no", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.atddr_no"));
                    joRegDataInputParam.Add("dr_name", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.chfpdr_name"));
                    joRegDataInputParam.Add("dept_code", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_dept_codg"));
                    joRegDataInputParam.Add("dept_name", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_dept_name"));
                    joRegDataInputParam.Add("exp_content", "");
                    // The department category is always sent as "A10".
                    joRegDataInputParam.Add("caty", "A10");
                    joRegDataInputParam.Add("card_sn", Global.pat.card.SN);
                    joRegDataInputParam.Add("psn_cert_type", Global.pat.certType);
                    joRegDataInputParam.Add("certno", Global.pat.certNO);
                    joRegDataInputParam.Add("psn_type", Global.pat.psn_type);
                    joRegDataInputParam.Add("psn_name", Global.pat.name);
                    joRegDataInputParam.Add("insuplc_admdvs", Global.pat.insuplc_admdvs);
                    joRegDataInputParam.Add("mdtrtarea_admvs", Global.inf.areaCode);

                    JObject joMdtrtinfoInputParam = new JObject();

                    // Every diagnosis row is marked with vali_flag "1" before it is sent.
                    for (int i = 0; i < jaDiagInfo.Count; i++)
                    {
                        jaDiagInfo[i]["vali_flag"] = new JObject();
                        jaDiagInfo[i]["vali_flag"] = "1";
                    }


                    joMdtrtinfoInputParam.Add("mdtrt_id", Global.pat.mdtrtID);
                    joMdtrtinfoInputParam.Add("psn_no", Global.pat.psn_no);
                    // medType is updated from the form before the settlement block, so the
                    // settlement's med_type matches the chosen medical type.
                    Global.pat.medType = frm.med_type;
                    joMdtrtinfoInputParam.Add("med_type", frm.med_type);
                    joMdtrtinfoInputParam.Add("begntime", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.begntime"));
                    joMdtrtinfoInputParam.Add("main_cond_dscr", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.main_cond_dscr"));
                    joMdtrtinfoInputParam.Add("dise_codg", tmp_diseCodg);
                    joMdtrtinfoInputParam.Add("dise_name", tmp_diseName);
                    joMdtrtinfoInputParam.Add("birctrl_type", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.birctrl_type"));
                    joMdtrtinfoInputParam.Add("matn_type", DordaVik.Helper.JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.matn_type"));
                    // The extension object sends every key empty except the trauma and
                    // related-childbirth flags taken from the form.
                    JObject tmp_exp_content = new JObject();    //扩展字段JSON
                    tmp_exp_content.Add("dise_reim_mon", "");  //慢特病报销月数
                    tmp_exp_content.Add("deve_flag", "");
                    tmp_exp_content.Add("otp_reim_flag", "");
                    tmp_exp_content.Add("local_dise", "");
                    tmp_exp_content.Add("ifen_flag", "");
                    tmp_exp_content.Add("trum_flag", frm.traumaFlag);//创伤标识
                    tmp_exp_content.Add("rel_ttp_flag", frm.relTtpFlag);//关联生育
                    tmp_exp_content.Add("mdtrt_grp_type", "");
                    tmp_exp_content.Add("elec_bill_code", "");
                    tmp_exp_content.Add("elec billno_code", "");
                    tmp_exp_content.Add("otp_er_refl_flag", "");
                    joMdtrtinfoInputParam.Add("exp_content", tmp_exp_content);

                    //窗口结算界面所需信息封装
                    JObject joSettlementInputParam = new JObject();//窗口界面结算信息
                    joSettlementInputParam.Add("psn_no", Global.pat.psn_no);
                    joSettlementInputParam.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
                    joSettlementInputParam.Add("mdtrt_cert_no", Utils.ConvertMdtrtcertNo(true));
                    joSettlementInputParam.Add("med_type", Global.pat.medType);
                    joSettlementInputParam.Add("medfee_sumamt", "");
                    joSettlementInputParam.Add("psn_setlway", frm.psn_setlway);
                    joSettlementInputParam.Add("mdtrt_id", Global.pat.mdtrtID);
                    joSettlementInputParam.Add("chrg_bchno", Global.pat.adm_Dr.ToString());
                    joSettlementInputParam.Add("acct_used_flag", frm.personAccountUsedFlag);
                    joSettlementInputParam.Add("insutype", frm.insuType);
                    joSettlementInputParam.Add("pub_hosp_rfom_flag", ""); //公立医院改革标识
                    joSettlementInputParam.Add("exp_content", "");
                    joSettlementInputParam.Add("card_sn", Global.pat.card.SN);
                    joSettlementInputParam.Add("psn_cert_type", Global.pat.certType);
                    joSettlementInputParam.Add("certno", Global.pat.certNO);
                    joSettlementInputParam.Add("psn_type", Global.pat.psn_type);
                    joSettlementInputParam.Add("psn_name", Global.pat.name);

                    // regInfo is built from four parts: registration data, visit info, the
                    // diagnosis list and the settlement parameters for the window.
                    joRegInfo.Add("data", joRegDataInputParam);
                    joRegInfo.Add("mdtrtinfo", joMdtrtinfoInputParam);
                    joRegInfo.Add("diseinfo", jaDiagInfo);
                    joRegInfo.Add("settlement", joSettlementInputParam);

                    regInfo = joRegInfo.ToString();

                    return 0;
                }
                else
                {
                    regInfo = "收费员取消操作！";
                    return -1;
                }

            }
            catch (Exception err)
            {
                regInfo = "登记界面显示异常：" + err.Message;
                return -1;
            }



        }


        /// <summary>
        /// getFeeDetail
        /// </summary>
        /// <returns></returns>
        public CallResult getFeeDetail()
        {
            // Works in two stages: HIS fees are fetched for Global.pat and then converted to
            // insurance codes. Code -1 marks a fetch failure and -2 a conversion failure, each
            // carrying the service's own output.
            string outparam = "";

            //从His获取费用
            if (hIS.getHisFee(Global.pat, out outparam) != 0)
            {
                return new CallResult(-1, "获取His费用失败！", outparam);
            }

            JObject joFeeDetail = JObject.Parse(outparam);
            if (mIS.convertHisFeeWithInsuCode(joFeeDetail, out outparam) != 0)
            {
                return new CallResult(-2, "转换社保费用失败", outparam);
            }
            // On success, only the data field of the converted result is returned, as a JSON
            // string.
            outparam = DordaVik.Helper.JsonHelper.getDestValue(JObject.Parse(outparam), "data");
            return new CallResult(0, "成功", outparam);
        }

        /// <summary>
        /// 费用上传
        /// </summary>
        /// <param name="singleCount">面向医院HIS数量</param>
        /// <param name="jaFeeDetail"></param>
        /// <param name="outParam"></param>
        /// <returns></returns>
        public int uploadFeeToCenter(TradeEnum trade, int singleCount, JArray jaFeeDetail, out string outParam)
        {
            // outParam stays empty when every batch succeeds.
            outParam = "";
            try
            { 
                string strMsg = "";

                JArray jaBatch = new JArray();

                for (int i = 0; i < jaFeeDetail.Count; i++)
                {
                    // Every row is stamped with the admission ID and medical type before
                    // filtering, so rows skipped as "N" are also changed in the caller's array.
                    jaFeeDetail[i]["chrg_bchno"] = Global.pat.adm_Dr.ToString();
                    jaFeeDetail[i]["med_type"] =  Global.pat.medType;

                    // Rows with validFlag "N" are not sent. A missing validFlag throws and
                    // returns -1.
                    if (jaFeeDetail[i]["validFlag"].ToString() != "N")
                        jaBatch.Add(jaFeeDetail[i]);

                    // A batch is sent when the row count reaches a multiple of singleCount or the
                    // last row, and only if the batch is not empty. With 5 rows, singleCount 2 and
                    // row 3 marked "N", batches go out as {1,2}, {4} and {5}. A singleCount of 0
                    // divides by zero and ends in the catch.
                    if (((i + 1) % singleCount == 0 || i + 1 == jaFeeDetail.Count) && jaBatch.Count > 0)
                    {
                        JObject inFeeDetail = new JObject();
                        inFeeDetail.Add("feedetail", jaBatch);
                        // Each batch is sent as a feedetail array. Batches sent before a failing
                        // one stay uploaded and stored, because this method undoes nothing.
                        JObject rtn = invoker.invokeCenterService(trade, inFeeDetail);

                        if (JsonHelper.parseCenterRtnValue(rtn, out strMsg) != 0)
                        {
                            outParam = strMsg;
                            
                            return -1;
                        }

                        // Rows are stored locally only after the center accepted the batch. The
                        // center's output.result, if present, is then applied with updateFee.
                        if (mIS.insertFee(jaBatch, out strMsg) != 0)
                        {
                            outParam += strMsg;
                            return -1;
                        }

                        string feedetail = JsonHelper.getDestValue(rtn, "output.result");
                        if (!string.IsNullOrEmpty(feedetail))
                        {
                            if (mIS.updateFee(JArray.Parse(feedetail), out strMsg) != 0)
                            {
                                outParam += strMsg;
                                return -1;
                            }
                        }
                        // A new array is started rather than clearing the old one, so the batch
                        // object already handed to the center request and insertFee is left as it
                        // was.
                        jaBatch = new JArray();
                    }
                }

                return 0;
            }
            catch(Exception err)
            {
                outParam = "uploadFee 异常："+err.Message;
                
                return -1;
            }
        }
        //设置结构体
        public void GetRegPatInfo(string businessType, JObject joInparam, out Patients pat)
        {
            // Returns a new Patients holding only the fields for the given business type; nothing
            // is copied into Global.pat here. M2, M2C, Z0 and unknown types return it empty.
            pat = new Patients();
            try
            {
                // Exceptions are only logged. pat keeps whatever fields were set before the
                // failing read and no error reaches the caller.
                switch (businessType)
                {
                    case "M2"://住院登记
                        break;
                    case "M2C":
                        break;
                    case "Z0"://住院登记
                        break;
                    case "Z2"://住院登记
                        // Z2 reads params[0].patientInfo, which has the shape convertPatientInfo
                        // produces: output.baseinfo plus selectedInsuInfo and output.cardecinfo.
                        pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "params[0].admID"));
                        pat.psn_no = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.output.baseinfo.psn_no");
                        pat.insuType = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.selectedInsuInfo.insutype");
                        pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.selectedInsuInfo.insuplc_admdvs");
                        pat.insuplc_name = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.selectedInsuInfo.insuplc_name");
                        // When the selected record has no insuplc_admdvs, insu_orgCode is used as
                        // the insured place instead.
                        if (string.IsNullOrEmpty(pat.insuplc_admdvs))
                        {
                            pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.selectedInsuInfo.insu_orgCode");
                        }
                        pat.mdtrtcertType = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.selectedInsuInfo.mdtrt_cert_type");
                        pat.mdtrtcertNO = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.selectedInsuInfo.mdtrt_cert_no");
                        pat.name = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.output.baseinfo.psn_name");
                        string gend = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.output.baseinfo.gend");
                        // Gender becomes "1" only when the text is exactly "男"; any other value,
                        // including empty, becomes "2".
                        pat.gend = "男".Equals(gend) ? "1" : "2"; //性别代码
                        pat.medType = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.selectedInsuInfo.med_type");
                        pat.psn_type = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.selectedInsuInfo.psn_type");
                        pat.certType = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.output.baseinfo.psn_cert_type");
                        pat.certNO = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.output.baseinfo.certno");
                        pat.billID=  DordaVik.Helper.JsonHelper.getDestValue(joInparam, "params[0].billID");
                      
                        
                        pat.card.SN =  JsonHelper.getDestValue(joInparam, "params[0].patientInfo.output.cardecinfo.card_sn");
                        pat.ecCardNo = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.output.cardecinfo.ecCardNo");

                        break;
                    case "Z2C":
                        // Z2C prefers params[0].insuplc_admdvs and falls back to insuAdmObj when
                        // it is empty.
                        pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "params[0].admID"));
                        pat.psn_no = JsonHelper.getDestValue(joInparam, "params[0].psn_no");
                        pat.mdtrtID = JsonHelper.getDestValue(joInparam, "params[0].mdtrt_id");
                        pat.insuplc_admdvs= JsonHelper.getDestValue(joInparam, "params[0].insuplc_admdvs");
                        if (string.IsNullOrEmpty(pat.insuplc_admdvs))
                        {
                            pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                        }

                        break;
                    case "Z6"://出院登记
                        // Z6 sets only the discharge time, reformatted to "yyyy-MM-dd HH:mm:ss". A
                        // value Convert.ToDateTime cannot read throws and is only logged.
                        pat.hisDischargeTime = Convert.ToDateTime( JsonHelper.getDestValue(joInparam, "insuAdmObj.disDateTime")).ToString("yyyy-MM-dd HH:mm:ss");
                        break;
                    case "Z6C":
                        pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "params[0].admID"));
                        pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                        pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                        pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");

                        break;
                }

            }
            catch(Exception err)
            {
                Global.writeLog("GetRegPatInfo(" + businessType + ")", JsonHelper.Compress(joInparam), "PAT结构体设置异常：" + err.Message);
            }
        }


        //设置结构体
        public void GetFeeHisInfo(string businessType, JObject joInparam, out Patients pat)
        {
            // Like GetRegPatInfo, this returns a new Patients holding only the fields for the
            // given type; M3, M3C and unknown types leave it empty.
            pat = new Patients();
            try
            {
                switch (businessType)
                {
                    case "M3":
                        break;
                    case "M3C":
                        break;
                    case "Z3":
                        // Z3 reads the visit identifiers from insuAdmObj and the bill from
                        // params[0], and sets recordID to an empty string.
                        pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "insuAdmObj.admID"));
                        pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                        pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                        pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                        pat.name = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_name");
                        pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                        pat.recordID = "";
                            break;
                    case "Z3C":
                        pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "insuAdmObj.admID"));
                        pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                        pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                        pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                        break;
                }

            }
            catch (Exception err)
            {
                // Parse errors such as a non-integer admID are logged here, and the partly filled
                // pat is still returned.
                Global.writeLog("GetFeeHisInfo("+businessType+")", JsonHelper.Compress(joInparam), "PAT结构体设置异常："+err.Message);
            }
        }
        //设置结构体
        public void GetSettlementHisInfo(string businessType, JObject joInparam, out Patients pat)
        {
            pat = new Patients();
            // Unlike the two methods above, this switch has no try/catch, so a failing int.Parse
            // or Convert.ToDateTime throws to the caller.
            switch (businessType)
            {
                case "M4":
                    break;
                case "M4C":
                    break;
                case "M5":
                    pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "params[0].admID"));
                    pat.recordID = JsonHelper.getDestValue(joInparam, "params[0].recordID");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    // M5 clears the insured place on Global.pat itself, not on the pat being
                    // returned.
                    Global.pat.insuplc_admdvs = "";
                    break;
                case "M5C":
                    // M5C and Z4C read setl_id along with the visit identifiers, and take the
                    // admission, record and bill IDs from params[0].
                    pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                    pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                    pat.settlID = JsonHelper.getDestValue(joInparam, "insuAdmObj.setl_id");
                    pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");

                    pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "params[0].admID"));
                    pat.recordID = JsonHelper.getDestValue(joInparam, "params[0].recordID");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    break;
                case "Z4":
                    pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "insuAdmObj.admID"));
                    pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                    pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                    pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                    pat.name = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_name");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    // The discharge time is reformatted to "yyyy-MM-dd HH:mm:ss", so the value
                    // must be one Convert.ToDateTime can read.
                    pat.hisDischargeTime = Convert.ToDateTime( JsonHelper.getDestValue(joInparam, "insuAdmObj.disDateTime")).ToString("yyyy-MM-dd HH:mm:ss");
                    break;
                case "Z4C":
                    pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                    pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                    pat.settlID = JsonHelper.getDestValue(joInparam, "insuAdmObj.setl_id");
                    pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");

                    pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "params[0].admID"));
                    pat.recordID = JsonHelper.getDestValue(joInparam, "params[0].recordID");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    break;
                case "Z5":
                    //住院
                    pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "insuAdmObj.admID"));
                    pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                    pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                    pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                    pat.name = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_name");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    pat.hisDischargeTime = Convert.ToDateTime(JsonHelper.getDestValue(joInparam, "insuAdmObj.disDateTime")).ToString("yyyy-MM-dd HH:mm:ss");
                    // Z5 also fills Global.Set: empty inDays or inTimes become 0, and an empty
                    // admDateTime becomes "". Non-empty values must parse as an integer or a date.
                    if (string.IsNullOrEmpty(JsonHelper.getDestValue(joInparam, "insuAdmObj.inDays")))
                    {
                        Global.Set.hospitalizationsDays = 0;
                    }
                    else
                    {
                        Global.Set.hospitalizationsDays = int.Parse(JsonHelper.getDestValue(joInparam, "insuAdmObj.inDays"));
                    }
                    if (string.IsNullOrEmpty(JsonHelper.getDestValue(joInparam, "insuAdmObj.inTimes")))
                    {
                        Global.Set.hospitalizationsTimes = 0;
                    }
                    else
                    {
                        Global.Set.hospitalizationsTimes = int.Parse(JsonHelper.getDestValue(joInparam, "insuAdmObj.inTimes"));
                    }
                    if (string.IsNullOrEmpty(JsonHelper.getDestValue(joInparam, "insuAdmObj.admDateTime")))
                    {
                        Global.Set.hisAdmTime = "";
                    }
                    else
                    {
                        Global.Set.hisAdmTime = Convert.ToDateTime(JsonHelper.getDestValue(joInparam, "insuAdmObj.admDateTime")).ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    // The discharge time parsed above is copied into Global.Set as well.
                    if (string.IsNullOrEmpty(pat.hisDischargeTime))
                    {
                        Global.Set.hisDischargeTime = "";
                    }
                    else
                    {
                        Global.Set.hisDischargeTime = pat.hisDischargeTime;
                    }
                    break;
                case "Z5C":
                    pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "insuAdmObj.admID"));
                    pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                    pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                    pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                    pat.name = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_name");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    pat.settlID =  JsonHelper.getDestValue(joInparam, "insuAdmObj.setl_id");
                    // The settlement ID is copied into SettID_HISJSB too, so both fields hold the
                    // same value.
                    pat.SettID_HISJSB = pat.settlID;
                   
                    break;
            }
        }

        /// <summary>
        /// 下载中心平台目录
        /// </summary>
        public JObject DownloadDirectory(TradeEnum trade, string inParam)
        {
            string strMsg = "";
            string filePath = "";
            JObject rtn = new JObject();
            try
            {
                // Works in three steps: download from the center, save the file, then extract it.
                // Each failure returns exception JSON with code -100 and a label naming the step.
                JObject joCenterRtn = cBus.DownDirecotry(trade, inParam);
                if (JsonHelper.parseCenterRtnValue(joCenterRtn, out strMsg) != 0)
                {
                    rtn = JsonHelper.setExceptionJson(-100, "下载异常", strMsg);
                    return rtn;
                }
                string filename = JsonHelper.getDestValue(joCenterRtn, "output.filename");
                JObject joSaveRtn = cBus.SaveFile(joCenterRtn, inParam);//保存文件
 
                // The save result is checked with parseIrisRtnValue rather than the center parser,
                // because it comes from the save step and not from the center.
                if (JsonHelper.parseIrisRtnValue(joSaveRtn,out strMsg) != 0)
                {
                    rtn = JsonHelper.setExceptionJson(-100, "保存文件异常", strMsg);
                    return rtn;
                }
                   
                filePath = joSaveRtn["filePath"].ToString();   
                // The extraction directory depends on the process's current directory, not on
                // Global.curEvt.path.
                string path = Environment.CurrentDirectory + "\\YBDLOAD";  
                // The extracted file path drops the last four characters of the center's filename,
                // so "abc.zip" becomes "abc". A filename shorter than four characters makes
                // Substring throw.
                string destfile = path + "\\" + filename.Substring(0,filename.Length - 4);
                //解压 
                if (tools.ExtractFile(filePath, path,out strMsg) != 0)
                {
                    rtn = JsonHelper.setExceptionJson(-100, "提取文件", strMsg);
                    return rtn;
                }

                // The return value is a copy of the save result with filePath changed to the
                // extracted file.
                rtn = (JObject)joSaveRtn.DeepClone();
                rtn["filePath"] = destfile; //重新复制文件路径为解压后文件
                return rtn;
            }
            catch (System.Exception err)
            {
                rtn = JsonHelper.setExceptionJson(-100, "下载中心目录", strMsg);
                return rtn;
            }
            finally
            {
                // Every outcome, success or failure, is logged with the input and the final rtn.
                Global.writeLog("HisMainBusiness.DownloadDirectory", inParam, rtn.ToString());
            }

        }

        /// <summary>
        /// 费用结算收费窗口
        /// </summary>
        /// <param name="joSettlement"></param>
        /// <param name="outParam"></param>
        /// <returns></returns>
        public int showSettlementForm(JObject joSettlement, out string outParam)
        {
            outParam = "";

            try
            {

                // The form is always given a setldetail array, empty when the center returned
                // none.
                if (joSettlement["setldetail"] == null)
                {
                    joSettlement["setldetail"] = new JArray();
                }

                SettlementForm frm = new SettlementForm(joSettlement);
                if (tools.ShowAppDialog(frm) == DialogResult.OK)
                {
                    // Confirming returns 0 with an empty outParam; cancelling returns -1 with a
                    // message.
                    return 0;
                }
                else
                {
                    outParam = "收款员取消";
                    return -1;
                }

            }
            catch (Exception err)
            {
                outParam = "showSettlementForm 异常："+err.Message;
                return -1;
            }
        }

        public int returnToFrontEndAfterSettlement(JObject joCenterRtn, JObject joHisServieRtn, out string outParam)
        {
            outParam = "";
            try
            {
                // The HIS service's result field must be a JSON object string. Add throws if it
                // already has setl_id, and the catch returns -1.
                JObject joHisResult = JObject.Parse(JsonHelper.getDestValue(joHisServieRtn, "result"));
                joHisResult.Add("setl_id", JsonHelper.getDestValue(joCenterRtn, "output.setlinfo.setl_id"));

                // The center response is deep-copied, so the caller's object stays unchanged while
                // the HIS result is attached as hisInsuInfo.
                JObject joOutParam = (JObject)joCenterRtn.DeepClone();
                joOutParam.Add("hisInsuInfo", joHisResult);

                outParam = joOutParam.ToString();

                return 0;

            }
            catch (Exception err)
            {
                outParam = "returnToFrontEndAfterSettlement："+err.Message;

                return -1;
            }



        }


        /// <summary>
        /// 插入参保人该次就诊参保信息
        /// </summary>
        /// <param name="patInfo"></param>
        /// <param name="outparam"></param>
        /// <returns></returns>
        public int insertPatCurInsuInfo(string patInfo, out string outparam)
        {
            // The raw patient JSON is logged before parsing, so the input is recorded even when
            // parsing fails.
            Global.writeLog(" " + patInfo);
            outparam = "";
            
            try
            {
                JObject joOutput = JObject.Parse(patInfo);
                // All three parts are required. If the selection dialog in convertPatientInfo was
                // cancelled, selectedInsuInfo is missing, the parse throws, and -1 is returned.
                JObject joBaseInfo = JObject.Parse(DordaVik.Helper.JsonHelper.getDestValue(joOutput, "output.baseinfo"));
                JObject joInsuInfo= JObject.Parse(DordaVik.Helper.JsonHelper.getDestValue(joOutput, "selectedInsuInfo"));
                JObject joIdInfo = JObject.Parse(DordaVik.Helper.JsonHelper.getDestValue(joOutput, "selectedIdInfo"));


                // On failure, outparam holds the text from mIS.insertPatCurInsuInfo unchanged.
                if (mIS.insertPatCurInsuInfo(joBaseInfo, joInsuInfo,joIdInfo, out outparam) != 0)
                {
                    return -1;
                }

                return 0;

            }
            catch (Exception err)
            {
                outparam = "插入患者该次就诊参保信息失败：" + err.Message;

                return -1;
            }
        }

        public int PreAnalysis(string trig_scen, string inparam, out string outparam)
        {
            outparam = "";
            try
            {
                // Trigger scene "5" uses the caller's inparam as the HIS base info; every other
                // scene fetches it from HIS.
                if (trig_scen == "5")
                {
                    outparam = inparam;
                }
                else
                {
                    if (hIS.PreAnalysis(out outparam) != 0)
                    {
                        return -1;
                    }
                }
                PreAndInProcessAnalysis analysis = new PreAndInProcessAnalysis(outparam);
                // The analysis object loads patient data from the HIS info before Global.pat is
                // passed to Get3101Inpar.
                if(analysis.setPatientByHisBaseInfo(out outparam)!= 0)
                {
                    return -1;
                }

                //通过his基础信息
                JObject joInpar = analysis.Get3101Inpar(trig_scen, Variables.Global.pat);
                JObject joCenterRtn = invoker.invokeCenterService(TradeEnum.PreAnalysis, joInpar);

                if (JsonHelper.parseCenterRtnValue(joCenterRtn, out outparam) != 0)
                {
                    return -1;
                }
                // output.result holds the rule hits. An empty array returns 0 at once; a non-empty
                // one needs the operator to confirm in the review dialog.
                JArray jaRtnInfo = JArray.Parse(JsonHelper.getDestValue(joCenterRtn, "output.result")); //返回规则明细

                if (jaRtnInfo.HasValues)
                {

                    PreAndInProcessAnalysisForm frm = new PreAndInProcessAnalysisForm(joCenterRtn);
                    // This dialog is opened with ShowDialog directly rather than through
                    // tools.ShowAppDialog as the other forms are.
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        return 0;
                    }
                    else
                    {
                        outparam = "事前事中审核不通过，操作员取消!";
                        return -1;
                    }
                }
                return 0;
 
            }catch(Exception err)
            {
                outparam = err.Message;
                return -1;
            }
        }

        public int InProcessAnalysis( out string outparam)
        {
            outparam = "";

            try
            {

                // Always fetches HIS data and always uses scene "5". No dialog is shown; the
                // parsed center result code is returned as is.
                if (hIS.PreAnalysis(out outparam) != 0)
                {
                    return -1;
                }

                PreAndInProcessAnalysis analysis = new PreAndInProcessAnalysis(outparam); 

              

                if (analysis.setPatientByHisBaseInfo(out outparam) != 0)
                {
                    return -1;
                }
                 
                //通过his基础信息
                JObject joInpar = analysis.Get3101Inpar("5",Variables.Global.pat);
                JObject joCenterRtn = invoker.invokeCenterService(TradeEnum.InProcessAnalysis, joInpar); 

                return JsonHelper.parseCenterRtnValue(joCenterRtn,out outparam);
            }
            catch(Exception err)
            {
                outparam = err.Message;
                return -1;
            }
            finally
            {
                // The final outparam is logged whether the call succeeded, failed or threw.
                Global.writeLog("InProcessAnalysis", "", outparam); 
            }

        }

        /// <summary>
        /// 智能审核设置结构体
        /// </summary>
        /// <param name="businessType"></param>
        /// <param name="joInparam"></param>
        /// <param name="pat"></param>
        public void GetAgentFunHisInfo(string businessType, JObject joInparam, out Patients pat)
        {
            // Returns a new Patients for the analysis functions. Unknown types return it empty,
            // and there is no try/catch, so parse errors throw.
            pat = new Patients();
            switch (businessType)
            {
                case "PreAndInProcessAnalysis":
                    //住院
                    pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "insuAdmObj.admID"));
                    pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                    pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                    pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                    pat.name = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_name");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    // The insurance type goes straight into Global.pat, not into the pat being
                    // returned.
                    Global.pat.insuType = JsonHelper.getDestValue(joInparam, "insuAdmObj.insutype");

                    break;
                case "HistoryPrescription":
                    // HistoryPrescription fills only the certificate number and name; every other
                    // field keeps its default.
                    pat.certNO= JsonHelper.getDestValue(joInparam, "insuAdmObj.certno");
                    pat.name = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_name");
                    break;
            }
        }


    }
}
