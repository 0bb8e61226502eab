using System;
using System.Linq;
using System.Text;
using SunnyUI.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DordaVik.Helper
{
    class JsonHelper
    {
        #region 和中心交易配置接口用到的方法

        public static string getDestValue(JObject jo,string destPath)
        {
          
            JToken tok = jo.SelectToken("$."+destPath);
            if (tok != null)
                return tok.ToString();
            else
            { 
                Variables.Global.writeLog(destPath+ "的JToken属性值为空");
                return "";
            }
            
        }
    
        public static string getDestProperty(JObject jo,string propertyName)
        {
          
            JProperty pro = jo.Property(propertyName);
            if (pro != null) {
                string proValue = pro.ToString();
                string proObject = "{ " + proValue + "}";
                return proObject;
            }
            
            else
            {
                Variables.Global.writeLog(propertyName + "的JProperty属性值为空"); 
                return ""; 
            }
            

        }
       
        /// <summary>
        /// 压缩JSON，去掉空格和换行符
        /// </summary>
        public static string Compress(string json)
        {
            StringBuilder stringBuilder = new StringBuilder();
            using (System.IO.StringReader reader = new System.IO.StringReader(json))
            {
                Int32 reading = -1;
                Int32 previous = -1;
                Boolean open = false;
                while ((reading = reader.Read()) > -1)
                {
                    if (previous != '\\' && (UInt16)reading == '\"')
                    {
                        if (!open)
                        {
                            open = true;
                        }
                        else
                        {
                            open = false;
                        }
                    }
                    if (Char.IsWhiteSpace((Char)reading) && !open)
                    {

                    }
                    else
                    {
                        stringBuilder.Append((Char)reading);
                    }
                    previous = reading;
                }
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// 压缩JSON
        /// </summary>
        public static string Compress(JObject jsonObj)
        {
            return JsonConvert.SerializeObject(jsonObj);
        }
        public static JObject setExceptionJson(int errorCode, string eventName, string errorMessage)
        {
          
            dynamic dyRtn = new JObject();
            dyRtn.errorCode = errorCode;
            dyRtn.errorMessage = eventName + "提示：" + errorMessage;
            return dyRtn;
        }

        public static string setCenterInpar(string infno,string input)
        {
            dynamic jo = new JObject();

            jo.infno = infno;
            Variables.Global.curEvt.msgid = Variables.Global.inf.hospitalNO + DateTime.Now.ToString("yyyyMMddHHmmssffff");
            jo.msgid = Variables.Global.curEvt.msgid;
            jo.mdtrtarea_admvs = Variables.Global.inf.areaCode;
            jo.insuplc_admdvs= Variables.Global.pat.insuplc_admdvs;
            jo.recer_sys_code = Variables.Global.inf.recivedSystem;
            jo.dev_safe_info = Variables.Global.inf.dev_safe_info;
            jo.cainfo = Variables.Global.inf.cainfo;
            jo.signtype = Variables.Global.inf.signatureType;
            jo.infver = Variables.Global.inf.version;
            jo.opter_type = Variables.Global.user.type;
            jo.opter = Variables.Global.user.ID;
            jo.opter_name = Variables.Global.user.name;
            jo.inf_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            jo.fixmedins_code = Variables.Global.inf.hospitalNO;
            jo.fixmedins_name = Variables.Global.inf.hospitalName;
            jo.sign_no = Variables.Global.curEvt.signno;
            //组合input

            JObject joInput = (JObject)JsonConvert.DeserializeObject(input);
            jo.Add("input", JObject.FromObject(joInput));

            return jo.ToString();

        }

        public static string setCenterInpar(string infno, JObject joInput)
        {
            dynamic jo = new JObject();

            jo.infno = infno;
            Variables.Global.curEvt.msgid = Variables.Global.inf.hospitalNO + DateTime.Now.ToString("yyyyMMddHHmmssffff");
            jo.msgid = Variables.Global.curEvt.msgid;
            jo.mdtrtarea_admvs = Variables.Global.inf.areaCode;
            jo.insuplc_admdvs = Variables.Global.pat.insuplc_admdvs;
            jo.recer_sys_code = Variables.Global.inf.recivedSystem;
            jo.dev_no = Variables.Global.inf.dev_no;
            jo.dev_safe_info = Variables.Global.inf.dev_safe_info;
            jo.cainfo = Variables.Global.inf.cainfo;
            jo.signtype = Variables.Global.inf.signatureType;
            jo.infver = Variables.Global.inf.version;
            jo.opter_type = Variables.Global.user.type;
            jo.opter = Variables.Global.user.ID;
            jo.opter_name = Variables.Global.user.name;
            jo.inf_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            jo.fixmedins_code = Variables.Global.inf.hospitalNO;
            jo.fixmedins_name = Variables.Global.inf.hospitalName;
            jo.sign_no = Variables.Global.curEvt.signno;

            //==============组合input=============//
            jo.Add("input", joInput);

            return jo.ToString();

        }

        #endregion

        #region 和Iris交易配置接口用到的方法
        //组合Iris入参
        public static JObject setIrisInpar(string code, JObject joParam)
        {
            try
            {
                dynamic jo = new JObject();
                jo.code = code;

                JArray jaParams = new JArray();
                jaParams.Add(joParam);
                jo.Add("params", JArray.FromObject(jaParams));
                jo.Add("session", Variables.Global.curEvt.jaSession);
                return jo;
            }
            catch (Exception ex)
            {
                return setExceptionJson(-1, "setIrisInpar:", ex.Message);
            }
        }
        public static JObject setIrisInpar(string code, JArray jaParams)
        {
            try
            {
                dynamic jo = new JObject();
                jo.code = code;

                jo.Add("params", jaParams);
                jo.Add("session", Variables.Global.curEvt.jaSession);
                return jo;
            }
            catch (Exception ex)
            {
                return setExceptionJson(-1, "setIrisInpar:", ex.Message);
            }
        }
        //解析中心出参
        public static int parseCenterRtnValue(JObject joRtn, out string errorMsg)
        {
           
            try
            {
                errorMsg = getDestValue(joRtn, "err_msg");
                return Int32.Parse(getDestValue(joRtn, "infcode"));
            }
            catch (Exception ex)
            {
                errorMsg = "解析中心返参发生异常：" + ex.Message;
                return -1;
            }
        }
        //将返回值转为JSON对象
        public static JObject setIrisReturnValue(int errorCode, string errorMessage, JObject joResult)
        {
           
            dynamic jo = new JObject();
            try
            {
                jo.errorCode = errorCode;
                jo.errorMessage = errorMessage;
                jo.Add("result", joResult);
                return jo;
            }
            catch (Exception ex)
            {
                return setExceptionJson(-1, "setIrisReturnValue:", ex.Message);
            }
        }
        //解析Iris返参
        public static int parseIrisRtnValue(JObject joRtn, out string errorMsg)
        {
          
            try
            {
                errorMsg = getDestValue(joRtn, "errorMessage");
                return Int32.Parse(getDestValue(joRtn, "errorCode"));
            }
            catch (Exception ex)
            {
                errorMsg = "解析Iris返参发生异常：" + ex.Message;
                return -1;
            }
        }

        #endregion

    }
}
