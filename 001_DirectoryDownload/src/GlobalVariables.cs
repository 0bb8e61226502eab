/*
 * Holds process-wide settings and session values as static fields that any caller can read or
 * change. Init fills some of them from INSUConfigure.ini in the working directory and from a JSON
 * string; the others keep their initial values until assigned. SetJsonParam then copies these
 * fields into a request envelope around a business input, and SetReturnStr builds the reply shape.
 * The two writeLog overloads append timestamped entries to a daily file under a Log folder. Init
 * has to run before SetJsonParam, or the hospital and operator fields in the envelope stay empty
 * or zero.
 */
using System;
using System.Windows.Forms;
using System.IO;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using System.Management;

namespace DirectoryDownload
{
    public static class GlobalVariables
    {
        /// <summary>
        /// Read once, when the class's static fields are initialized; later changes to the process
        /// working directory do not move the INI file or the Log folder.
        /// </summary>
        public static string currentDirectory = Environment.CurrentDirectory;

        #region 公共变量

        public static string hospitalID = "";//医院ID
        public static string hospitalName = "";//院区名称
        public static int hospitalDr = 0;//院区ID
        public static int interfaceDr = 0;//接口ID
        public static string interfaceNO = "";//接口编号
        public static string InterfaceID = "";//报文编号
        public static string signno = "";  // 唯一序列号,方便日志查看
        public static string centerURL = "";//国家医保平台服务地址
        public static string ecURL = "";//国家医保平台电子凭证接口地址
        public static string hospitalNO = "";//医院注册码
        public static string hospitalMedInsuAreaCode = "";//医院医保机构号
        public static string patientMedInsuAreaCode = "";//参保人医保机构号
        public static string recivedSystemCode = "";//接收方系统编码
        public static string certificationAuthorityInfo = "";//电子签名服务提供商信息--后期版本使用
        public static string signatureType = "";//签名方式--后期版本使用
        public static string interfaceVersion = "";//接口版本
        public static string deviceSafetyInfo = "";//设备安全信息--局端生成的设备识别码
        public static string businessDllName = "";///业务组件名称
        public static string businessDllNameSpace = "";//业务组件命名空间
        public static string irisServiceIP = "";//Iris组件部署的服务器ip
        public static string irisServiceURL = "";//Iris组件的服务地址
        public static string irisServiceAuthorization = "";//Iris组件的授权码

        public static string insuIrisServiceIP = "";// 医保前置的 iris 访问的ip
        public static string insuIrisServiceURL = "";// 医保前置的 iris 访问地址
        public static string insuIrisServiceAuthorization = "";// 医保前置的 iris 访问相关的授权码

        public static string hisIrisServiceIP = "";// HIS 的 iris 访问的ip
        public static string hisIrisServiceURL = "";// HIS 的 iris 访问地址
        public static string hisIrisServiceAuthorization = "";// HIS 的 iris 访问相关的授权码

        public static string operatoType = "";//操作员类型，人员类型
        public static string operatorNO = "";//操作员工号
        public static string operatorName = "";//操作员姓名
        public static string insuplc_admdvs = "";//就诊医保区划
        public static string mdtrt_cert_type = "";//就诊凭证类型
        public static string mdtrt_cert_no = "";//就诊凭证编号
        public static string psn_cert_type = "";//人员证件类型
        public static string certno = "";//证件号码
        public static string psn_name = "";//人员姓名
        public static string card_sn = "";//卡识别码
        public static string psn_no = "";//人员编号
        public static string card_token = "";
        public static int interfaceDr_Download = 0;  //目录下载，接口id
        #endregion

        //初始化公共变量
        public static void Init(string interfaceInfo)
        {
            // The path is joined with a backslash, so it assumes Windows paths. Values come from
            // the HIS, INTERFACEINFO and INSU sections.
            IniFile iniFile = new IniFile(currentDirectory + "\\INSUConfigure.ini");
            irisServiceIP = iniFile.ReadValue("HIS", "ip");
            irisServiceURL = iniFile.ReadValue("HIS", "url");
            irisServiceAuthorization = iniFile.ReadValue("HIS", "authorization");
            businessDllName = iniFile.ReadValue("INTERFACEINFO", "businessDllName");
            businessDllNameSpace = iniFile.ReadValue("INTERFACEINFO", "businessDllNameSpace");
          

            // These read the same HIS keys as the irisService fields above, so after Init both
            // groups hold identical values.
            hisIrisServiceIP = iniFile.ReadValue("HIS", "ip");
            hisIrisServiceURL = iniFile.ReadValue("HIS", "url");
            hisIrisServiceAuthorization = iniFile.ReadValue("HIS", "authorization");

            insuIrisServiceIP = iniFile.ReadValue("INSU", "ip");
            insuIrisServiceURL = iniFile.ReadValue("INSU", "url");
            insuIrisServiceAuthorization = iniFile.ReadValue("INSU", "authorization");

            // JObject.Parse throws on malformed JSON. The string casts give null for absent keys,
            // but the int casts on HospitalDr and ID throw if those keys are absent or null.
            JObject interfaceInfoJO = JObject.Parse(interfaceInfo);
            hospitalNO = (string)interfaceInfoJO["HospitalNO"];
            hospitalDr = (int)interfaceInfoJO["HospitalDr"];
            hospitalName = (string)interfaceInfoJO["HospitalName"];
            centerURL = (string)interfaceInfoJO["CenterURL"]; 
            operatoType = (string)interfaceInfoJO["operatoType"];
            operatorNO = (string)interfaceInfoJO["operatorNO"];
            operatorName = (string)interfaceInfoJO["operatorName"];
            hospitalMedInsuAreaCode = (string)interfaceInfoJO["hospitalMedInsuAreaCode"];
            // The JSON key InterfaceNO is stored in InterfaceID; the interfaceNO field is not set
            // here.
            InterfaceID = (string)interfaceInfoJO["InterfaceNO"];
            interfaceDr = (int)interfaceInfoJO["ID"];
         }


        //输出到日志文件   一份
        public static void writeLog(string content)
        {
            //创建log文件目录
            string filepathStr = GlobalVariables.currentDirectory + "\\Log";
            // The file name comes from the local date, so entries roll into a new file each day,
            // and both overloads write to the same file.
            string filenameStr = System.DateTime.Now.ToString("yyyy-MM-dd") + "_Demo.Log";
            if (!Directory.Exists(filepathStr))
            {
                Directory.CreateDirectory(filepathStr);
            }
            if (!File.Exists(filepathStr + "\\" + filenameStr))
            {
                FileStream fileStream = File.Create(filepathStr + "\\" + filenameStr);
                fileStream.Close();
            }
            FileStream fs = new FileStream(filepathStr + "\\" + filenameStr, FileMode.Append, FileAccess.Write);
            StreamWriter sw = new StreamWriter(fs);
            // WriteLine appends a newline after content, so each entry is a star header, the
            // content, and a line break.
            string line = "**********" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ffff") + "***********\r\n";
            sw.WriteLine(line + content);
            sw.Close();
            fs.Close();
        }

        //输出到日志文件
        public static void writeLog(string tradeName, string inParam, string outParam)
        {
            //创建log文件目录
            string filepathStr = GlobalVariables.currentDirectory + "\\Log";
            string filenameStr = System.DateTime.Now.ToString("yyyy-MM-dd") + "_Demo.Log";
            // The time is captured once so the header shows a single instant, while the file name
            // is computed separately just before.
            string curTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ffff");
            if (!Directory.Exists(filepathStr))
            {
                Directory.CreateDirectory(filepathStr);
            }
            if (!File.Exists(filepathStr + "\\" + filenameStr))
            {
                FileStream fileStream = File.Create(filepathStr + "\\" + filenameStr);
                fileStream.Close();
            }
            FileStream fs = new FileStream(filepathStr + "\\" + filenameStr, FileMode.Append, FileAccess.Write);
            StreamWriter sw = new StreamWriter(fs);
            string line = "****************************交易开始(" + curTime + ")****************************\r\n";
            line += "交易名称：" + tradeName + "\r\n";
            line += "交易入参：" + inParam + "\r\n";
            line += "交易出参：" + outParam + "\r\n";
            // The last line already ends in a line break and WriteLine adds another, which leaves
            // a blank line between transactions.
            sw.WriteLine(line);
            sw.Close();
            fs.Close();
        }

        //设置《业务方法》处理前的入参JSON
        public static string SetJsonParam(string infno, string input)
        {
            // Through dynamic, each assignment below adds a property to the JObject, and the
            // properties keep that order in the output.
            dynamic content = new JObject();
            content.infno = infno;
            // The timestamp part always has 18 digits: 8 for the date, 6 for hours, minutes and
            // seconds, and 4 for ten-thousandths of a second. Two calls within the same tenth of a
            // millisecond therefore get the same msgid.
            content.msgid = hospitalNO + System.DateTime.Now.ToString("yyyyMMddHHmmssffff");    //通讯报文id，自行生成，和交易流水一致即可
            content.mdtrtarea_admvs = hospitalMedInsuAreaCode;    //就诊地医疗保障区划  默认医院医保机构号
            content.insuplc_admdvs = patientMedInsuAreaCode;    //参保地医保区划
            content.recer_sys_code = recivedSystemCode;     //接收方系统编码
            //设备信息
            Common com = new Common();
            // The device number is whatever Common.GetMAC returns; it is looked up again on every
            // call.
            content.dev_no = com.GetMAC();
            content.dev_safe_info = deviceSafetyInfo;
            content.cainfo = certificationAuthorityInfo;
            content.signtype = signatureType;
            content.infver = interfaceVersion;
            //人员信息
            content.opter_type = operatoType;
            content.opter = operatorNO;
            content.opter_name = operatorName;
            content.inf_time = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            content.fixmedins_code = hospitalNO;  //（定点医药机构编号）医院注册码
            content.fixmedins_name = hospitalName;
            content.sign_no = signno;//唯一序列号,方便日志查看
            // The input has to be a JSON object. A top-level array deserializes to a JArray, and
            // this cast then throws. The business data is added last, under the key input, after
            // all the header fields.
            JObject jobj = (JObject)JsonConvert.DeserializeObject(input);
            content.Add("input", JObject.FromObject(jobj));
            // JToken.ToString uses indented formatting, so the returned string spans several
            // lines.
            return content.ToString();
        }

        //设置返回时的json格式
        public static string SetReturnStr(int errorCode, string errorMessage, JObject result)
        {
            // Every reply has the same three keys: errorCode, errorMessage and result, where
            // result holds whatever JObject the caller passed.
            dynamic content = new JObject();
            content.errorCode = errorCode;
            content.errorMessage = errorMessage;
            content.result = result;
            return content.ToString();
        }
    }
}
