/*
 * Builds and parses the JSON messages exchanged with a center service and a hospital-side caller,
 * using Newtonsoft.Json. Outgoing requests are built in three ways: setCenterInpar fills a plain
 * envelope from Global state; setMPCenterInpar and setCenterInparPresCirNew log a key-sorted
 * plaintext and then encrypt through EncryptHelper; setIrisInpar combines a code, a params array
 * and the session. Replies are reduced by the parse methods to an integer code plus an error
 * message, read through getDestValue, with -1 and a message when parsing throws. setCenterInpar
 * writes Global.curEvt.msgid and Global.pat.mdtrtarea_admvs as side effects, so later readers of
 * those fields see the latest request's values.
 */
using GMCrypto.Lib;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DordaVik.Common;
using System;
using System.IO;
using System.Linq;
using System.Text;
using DordaVik.Variables;

namespace DordaVik.Helper
{
    public static partial class JsonHelper
    {
        /// <summary>
        /// 转换成json字符串
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string toJsonString(object obj,bool missingNull)
        {
            // Default settings keep null-valued properties as explicit nulls; only missingNull
            // switches to dropping them.
            JsonSerializerSettings jss = new JsonSerializerSettings();
            if (missingNull)
            {
                jss.NullValueHandling = NullValueHandling.Ignore; //按照中心的要求json入参为null的字段直接剔除
            }
            // Output is indented, so the text spans several lines; Compress(string) can strip that
            // whitespace afterwards.
            return JsonConvert.SerializeObject(obj, Formatting.Indented, jss);
        }
        public static string toJsonString(object obj)
        {
            // The one-argument form always drops null properties, and toJObject, setCenterInpar
            // and setCenterInparPresCirNew all inherit that behaviour.
            return toJsonString(obj, true);
        }

        /// <summary>
        /// object转JObject
        /// </summary>
        public static JObject toJObject(object obj)
        {
            // Round-tripping through text means null properties of obj are absent from the
            // resulting JObject, and JObject.Parse throws if obj serializes to an array or a plain
            // value instead of an object.
            string jsonStr = toJsonString(obj, true);
            return JObject.Parse(jsonStr);
        }

        /// <summary>
        /// JOject、JArray,JProperty转换成Object
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static object toObject(string json)
        {
            // Without a target type the result is a JObject, JArray or primitive value depending
            // on the JSON, so callers must cast it.
            return JsonConvert.DeserializeObject(json);
        }

        public static T toObject<T>(JObject joObject)
        {
            return joObject.ToObject<T>();
        }

        /// <summary>
        /// 获取中心返回值中的output
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="response"></param>
        /// <returns></returns>
        public static T getOutput<T>(JObject response)
        {
            // When the reply wraps its payload in an "output" property, that payload is converted;
            // otherwise the whole reply is treated as the payload.
            if (response.ContainsKey("output"))
            {
                return response["output"].ToObject<T>();
            }
            else
                return response.ToObject<T>();

        }

        /// <summary>
        /// 获取出参
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="response"></param>
        /// <returns></returns>
        public static T getResult<T>(JObject response)
        {
            // The reply is mapped onto Response so errorCode and result can be checked; any
            // errorCode other than the string "0" yields default(T).
            Response ret = response.ToObject<Response>();

            if (ret.errorCode == "0")
            {
                // GetType comparisons match only the exact JObject and JArray types, so a null or
                // primitive result falls through to default(T).
                if (ret.result?.GetType() == typeof(JObject))
                {
                    JObject jo = (JObject)ret.result;
                    // A "rows" array, even an empty one, is what gets converted, so T must be a
                    // collection type in that case. A missing "rows" converts the whole result
                    // object instead.
                    JArray ja = jo.Value<JArray>("rows");
                    if (ja != null)
                    {
                        return ja.ToObject<T>();
                    }
                    else
                        return jo.ToObject<T>();
                }
                else if (ret.result?.GetType() == typeof(JArray))
                {
                    JArray ja = (JArray)ret.result;
                    // For an array result only the first element is converted: [{"a":1},{"a":2}]
                    // yields a T built from {"a":1}, and an empty array yields default(T).
                    if (ja?.Count > 0)
                    {
                        return ja[0].ToObject<T>();
                    }
                    else
                    {
                        return default(T);
                    }
                }
            }
            return default(T);
        }

        /// <summary>
        /// 获取JObject指定属性值，返回string
        /// </summary>
        /// <param name="jo"></param>
        /// <param name="destPath"></param>
        /// <returns></returns>
        public static string getDestValue(this JObject jo, string destPath)
        {
            // destPath is appended to "$." so it acts as a JSONPath from the root; for example
            // "output.infcode" selects jo["output"]["infcode"], and SelectToken returns null when
            // nothing matches.
            JToken jToken = jo.SelectToken("$." + destPath);
            if (jToken != null)
            {
                // A string token returns its raw text, an object or array returns indented JSON, a
                // JSON null returns an empty string, and a boolean true returns "True".
                return jToken.ToString();
            }
            else
            {
                // A missing path is logged and reported as an empty string, which the parse
                // methods below treat as "field absent".
                Global.writeLog($"{destPath}的JToken属性值为空");
                return "";
            }
        }

        public static T parseObject<T>(JObject jo, string destPath)
        {
            JToken jToken = jo.SelectToken("$." + destPath);
            if (jToken != null)
            {
                // Only a missing path is handled here; conversion errors from ToObject, such as
                // non-numeric text with T = int, propagate to the caller.
                return jToken.ToObject<T>();
            }
            else
            {
                Global.writeLog($"{destPath}的JToken属性值为空");
                return default(T);
            }
        }

        /// <summary>
        /// 获取JObject指定属性值（以json形式返回）
        /// </summary>
        /// <param name="jo"></param>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public static string getDestProperty(JObject jo, string propertyName)
        {
            JProperty jProperty = jo.Property(propertyName);
            if (jProperty != null)
            {
                // The property renders as "name": value, and the braces turn it into a standalone
                // JSON object holding only that property.
                string result = "{ " + jProperty.ToString() + "}";
                return result;
            }
            else
            {
                Global.writeLog($"{propertyName}的JProperty属性值为空");
                return "";
            }
        }

        /// <summary>
        /// 压缩json字符串：去掉空格和换行符，缩小传输数据
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static string Compress(string json)
        {
            StringBuilder builder = new StringBuilder();
            using (StringReader reader = new StringReader(json))
            {
                int c = -1;
                bool isEscaped = false;
                bool isInConst = false;
                // Reads one character at a time until Read returns -1 at the end of input.
                while ((c = reader.Read()) > -1)
                {
                    // An unescaped double quote toggles whether the scanner is inside a string
                    // literal.
                    if (!isEscaped && ((char)c == '\"'))
                    {
                        if (isInConst == false)
                        {
                            isInConst = true;
                        }
                        else
                        {
                            isInConst = false;
                        }
                    }
                    // Whitespace is dropped only outside string literals, so { "a b" : 1 } becomes
                    // {"a b":1}.
                    if (!Char.IsWhiteSpace((char)c) || isInConst == true)
                    {
                        builder.Append((char)c);
                    }
                    // A backslash inside a literal marks the next character as escaped, so \" does
                    // not end the string; a second backslash clears the flag, so a quote after \\
                    // does end it.
                    isEscaped = isInConst && !isEscaped && (char)c == '\\';
                }
            }
            return builder.ToString();
        }

        public static string Compress(JObject jsonObj)
        {
            // With no formatting argument, serialization yields compact JSON without indentation.
            return JsonConvert.SerializeObject(jsonObj);
        }

        /// <summary>
        /// 设置异常信息，并返回Json
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="eventName"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public static JObject setExceptionJson(int errorCode, string eventName, string errorMessage)
        {
            // Dynamic member assignments add JObject properties by name, so errorCode becomes an
            // integer token and errorMessage a string token.
            dynamic resultJson = new JObject();

            resultJson.errorCode = errorCode;
            resultJson.errorMessage = eventName + "提示：" + errorMessage;

            return resultJson;
        }

        /// <summary>
        ///  中心入参(新中心平台提供的接口统一用该入参接口，区别于以往文档的infno入参,)
        /// </summary>
        /// <returns></returns>
        public static string setCenterInpar_plain(string infno, string input)
        {
            // input must be JSON object text; after parsing, it is handled exactly like the
            // JObject overload.
            return setCenterInpar_plain(infno, JsonConvert.DeserializeObject<JObject>(input));
        }
        /// <summary>
        ///  中心入参(新中心平台提供的接口统一用该入参接口，区别于以往文档的infno入参,)
        /// </summary>
        /// <returns></returns>
        public static string setCenterInpar_plain(string infno, JObject joInput)
        {
            // Delegates unchanged, so the result is the same envelope that setCenterInpar builds.
            return setCenterInpar(infno, joInput);
        }

        public static string setMPCenterInpar(string infno, JObject joInput)
        {
            // The JObject is rendered to text, and the string overload then reparses it.
            return setMPCenterInpar(infno, joInput.ToString());
        }
        public static string setMPCenterInpar(string infno, string txtData)
        {
            EncryptHelper encrypt = new EncryptHelper();
            // Only the log receives the key-sorted plaintext; txtData as passed in is what gets
            // encrypted.
            string plaintext = SignUtil.SortInput(JObject.Parse(txtData));
            Global.writeLog(infno + "【明文入参】:\r\n" + plaintext);
            string requestTM = string.Empty;
            // A fresh EncryptHelper built with no arguments does the encryption, and its return
            // value is what this method returns.
            string cipherText = encrypt.encrypt(txtData, ref requestTM);
            Global.writeLog(infno + "【密文入参】:\r\n" + cipherText);
            return cipherText;
        }

        /// <summary>
        /// 中心入参(以往文档中涉及infno参数的，按照当前方法组装入参，其他的直接调用setCenterInpar_plain方法）
        /// </summary>
        /// <returns></returns>
        public static string setCenterInpar(string infno, JObject joInput)
        {
            dynamic data = new JObject();

            data.infno = infno;//医保的接口编号
            // The message id is the hospital number followed by an 18-digit timestamp down to
            // ten-thousandths of a second; for a hospitalNO of "H1" it is "H1" plus 18 digits. It
            // is kept on Global.curEvt so it can be read after the call.
            Global.curEvt.msgid = Global.inf.hospitalNO + DateTime.Now.ToString("yyyyMMddHHmmssffff");//每次请求的ID
            data.msgid = Global.curEvt.msgid;
            // On every call, the patient's mdtrtarea_admvs is overwritten with the configured area
            // code before it is copied into the envelope.
            Global.pat.mdtrtarea_admvs = Global.inf.areaCode;//此接口是统筹区供方医保中心接口

            // A null insuplc_admdvs is replaced by an empty string, so this field always carries a
            // string value.
            data.insuplc_admdvs = Global.pat.insuplc_admdvs ?? "";
            data.mdtrtarea_admvs = Global.pat.mdtrtarea_admvs;
            data.recer_sys_code = "SY";
            data.dev_no = "00FFF254308F";//macaddr;
            data.dev_safe_info = "";
            data.signtype = "SM3";
            data.infver = "v1.0";


            //操作员信息
            data.opter_type = Global.user.type;//操作员类型：1 医生；2 护士；3 药剂师；4 患者；9 其他
            data.opter = Global.user.ID;//操作员ID
            data.opter_name = Global.user.name;//操作员姓名
            data.inf_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");//接口调用时间yyyy-MM-dd HH:mm:ss

            data.fixmedins_code = Global.inf.hospitalNO;//机构编号
            data.fixmedins_name = Global.inf.hospitalName;//机构名称

            // sign_no takes whatever Global.curEvt.signno holds at this moment, so a sign-in step
            // must have set it earlier for the value to be meaningful.
            data.sign_no = Global.curEvt.signno;//交易签到流水号
            data.cainfo = "";

            // A null joInput still produces an "input" property, holding an empty string instead
            // of an object.
            if (joInput != null)
                data.Add("input", joInput);
            else
                data.Add("input", "");

            // The envelope passes through Utils.Wrapper before indented, null-stripping
            // serialization.
            return toJsonString(Utils.Wrapper(data));
        }

        /// <summary>
        /// 医院端入参（iris一体化部分接口）
        /// </summary>
        /// <param name="code">接口编号</param>
        /// <param name="joParam">参数JObject形式</param>
        /// <returns></returns>
        public static JObject setIrisInpar(string code, JObject joParam)
        {
            try
            {
                dynamic data = new JObject();

                data.code = code;
                JArray jaParams = new JArray();
                // In this overload the params array always holds exactly one element, the
                // removeWrapper result for joParam.
                JObject jo = Utils.removeWrapper(joParam);//去除包裹
                jaParams.Add(jo);

                data.@params = JArray.FromObject(jaParams);
                data.session = Global.curEvt.jaSession;
                return JObject.FromObject(data);//整体formatting.none 才会去除双引号的转义
            }
            catch (Exception ex)
            {
                // Failures while building the message come back as a JObject with errorCode -1
                // instead of an exception, so callers must inspect errorCode.
                return setExceptionJson(-1, "setIrisInpar:", ex.Message);
            }
        }
        /// <summary>
        /// 医院端入参（iris一体化部分接口）
        /// </summary>
        /// <param name="code">接口编号</param>
        /// <param name="jaParams">参数JArray形式</param>
        /// <returns></returns>
        public static JObject setIrisInpar(string code, JArray jaParams)
        {
            try
            {
                dynamic data = new JObject();

                data.code = code;

                // The caller's array becomes the params value directly, without the removeWrapper
                // step the JObject overload applies.
                data.@params = jaParams;
                data.session = Global.curEvt.jaSession;
                return JObject.FromObject(data);//整体formatting.none 才会去除双引号的转义
            }
            catch (Exception ex)
            {
                return setExceptionJson(-1, "setIrisInpar:", ex.Message);
            }
        }

        /// <summary>
        /// 解析中心返回值
        /// </summary>
        /// <param name="joRtn">floweridcode+central接口返回的值(医保中心的返回值是大写字母开头)</param>
        /// <returns></returns>
        public static int parseCenterRtnValue(this JObject joRtn, out string errorMsg)
        {
            try
            {
                //[{ "errcode":1,"errorCode":"","resultcode":"","errmsg":"查询医保目录对照有多条数据，请联系维护人员"}]
                string errcode = getDestValue(joRtn, "errcode");
                string errorCode = getDestValue(joRtn, "errorCode");
                string resultcode = getDestValue(joRtn, "resultcode");

                // Checks run in a fixed order and the first non-empty field wins: errcode gives -1
                // with errmsg, errorCode gives -2 with errorMessage, resultcode gives -3 with
                // resulttext. Any non-empty text counts, so {"errorCode":"0"} returns -2.
                if (!string.IsNullOrEmpty(errcode))
                {
                    errorMsg = getDestValue(joRtn, "errmsg");
                    return -1;
                }
                else if (!string.IsNullOrEmpty(errorCode))
                {
                    errorMsg = getDestValue(joRtn, "errorMessage");
                    return -2;
                }
                else if (!string.IsNullOrEmpty(resultcode))
                {
                    errorMsg = getDestValue(joRtn, "resulttext");
                    return -3;
                }
                else
                {
                    // When none of those fields is present, the reply is read in the standard
                    // form: {"infcode":0,"err_msg":""} returns 0 with an empty message.
                    errorMsg = getDestValue(joRtn, "err_msg");
                    // A missing infcode makes int.Parse throw on the empty string, and the catch
                    // turns that into -1.
                    return int.Parse(getDestValue(joRtn, "infcode"));
                }
            }
            catch (Exception ex)
            {
                // Exceptions return -1, the same code as an errcode reply, so callers can tell the
                // two apart only by the message.
                errorMsg = "解析中心返参发生异常：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 解析mp返参
        /// </summary>
        public static int parseMPRtnValue(JObject joRtn, out string errorMsg)
        {
            try
            {
                string success = getDestValue(joRtn, "success");
                string message = getDestValue(joRtn, "message");
                string encData = getDestValue(joRtn, "encData");
                // An empty or missing message falls back to errorMessage.
                if (string.IsNullOrEmpty(message))
                {
                    message = getDestValue(joRtn, "errorMessage");
                }
                // getDestValue renders a JSON true as "True", so this matches a boolean true; a
                // JSON string "true" would not match.
                if (success == "True")
                {
                    // On success, errorMsg carries the whole reply as JSON text instead of an
                    // error message.
                    errorMsg = joRtn.ToString();
                    return 0;
                }
                else
                {
                    errorMsg = message;
                    return -1;
                }
            }
            catch (Exception ex)
            {
                errorMsg = "解析中心返参发生异常：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 医院端返参（iris一体化部分接口）
        /// </summary>
        /// <param name="errorCode">返回码</param>
        /// <param name="errorMessage">错误信息</param>
        /// <param name="joResult">返回值</param>
        /// <returns></returns>
        public static JObject setIrisReturnValue(int errorCode, string errorMessage, JObject joResult = null)
        {
            try
            {
                dynamic data = new JObject();

                data.errorCode = errorCode;
                data.errorMessage = errorMessage;
                data.result = joResult;

                return JObject.FromObject(data);//整体formatting.none 才会去除双引号的转义
            }
            catch (Exception ex)
            {
                return setExceptionJson(-1, "setIrisReturnValue:", ex.Message);
            }
        }

        /// <summary>
        /// 解析Iris返回值
        /// </summary>
        /// <param name="joRtn">Iris接口返回的值</param>
        /// <returns></returns>
        public static int parseIrisRtnValue(JObject joRtn, out string errorMsg)
        {
            try
            {
                //[{ "errorCode":0,"errorMessage":"","result":{*}},{"output":{"infcode":0,"inf_refmsgid":"2100000120240103172503161","respond":{"OUTDATASET":{"INF601001_LIST":[]}},"warn_msg":"","err_msg":""},"successed":true}

                errorMsg = getDestValue(joRtn, "errorMessage");
                // A missing or non-numeric errorCode throws here, and the catch reports it as -1.
                return int.Parse(getDestValue(joRtn, "errorCode"));
            }
            catch (Exception ex)
            {
                errorMsg = "解析Iris返参发生异常：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 解析中心返回Json，并把包含错误信息的返回Json返回给Iris客户端
        /// </summary>
        /// <param name="json"></param>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        public static int parseCenterReturnJson(JObject json, out string errorMsg)
        {
            try
            {
                errorMsg = "";
                // Indexing a missing infcode gives null, so ToString throws and the catch returns
                // -1; when infcode is non-zero, err_msg must also be present or the same happens.
                if (int.Parse(json["infcode"].ToString()) != 0)
                {
                    errorMsg = json["err_msg"].ToString();
                }
                return int.Parse(json["infcode"].ToString());
            }
            catch (Exception ex)
            {
                errorMsg = "parseCenterReturnJson" + ex.Message;
                return -1;
            }
        }

        private static EncryptHelper encrypt = new EncryptHelper();
        /// <summary>
        ///  中心入参(处方，电子申领)
        /// </summary>
        /// <returns></returns>
        public static string setCenterInparPresCirNew(JObject data)
        {
            // This local EncryptHelper is built from the configured appId and keys, so changes to
            // Global.inf take effect on the next call.
            EncryptHelper encrypt = new EncryptHelper(Global.inf.appId, Global.inf.secretKey, Global.inf.publicKey, Global.inf.privateKey);

            // plainJson, which keeps nulls stripped, is what gets encrypted. The key-sorted
            // plaintext is written to the log only.
            string plainJson = Helper.JsonHelper.toJsonString(data);
            string plaintext = SignUtil.SortInput(data);
            Global.writeLog("【明文入参】:\r\n" + plaintext);
            string requestTM = string.Empty;
            string cipherText = encrypt.encrypt(plainJson, ref requestTM);
            Global.writeLog("【密文入参】:\r\n" + cipherText);
            return cipherText;

        }


        /// <summary>
        /// 解析中心返回值
        /// </summary>
        /// <param name="joRtn">floweridcode+central接口返回的值(医保中心的返回值是大写字母开头)</param>
        /// <returns></returns>
        public static int parseEPCenterRtnValue(JObject joRtn, out string errorMsg)
        {
            try
            {
                //[{ "errcode":1,"errorCode":"","resultcode":"","errmsg":"查询医保目录对照有多条数据，请联系维护人员"}]
                string errcode = getDestValue(joRtn, "errcode");
                string errorCode = getDestValue(joRtn, "errorCode");

                // Precedence is the same as in parseCenterRtnValue but without resultcode:
                // non-empty errcode yields -1 and non-empty errorCode yields -2; otherwise code
                // becomes the return value and message the text.
                if (!string.IsNullOrEmpty(errcode))
                {
                    errorMsg = getDestValue(joRtn, "message");
                    return -1;
                }
                else if (!string.IsNullOrEmpty(errorCode))
                {
                    errorMsg = getDestValue(joRtn, "errorMessage");
                    return -2;
                }
                else
                {
                    errorMsg = getDestValue(joRtn, "message");
                    // A missing or non-numeric code makes int.Parse throw, and the catch returns
                    // -1.
                    return int.Parse(getDestValue(joRtn, "code"));
                }
            }
            catch (Exception ex)
            {
                errorMsg = "解析中心返参发生异常：" + ex.Message;
                return -1;
            }
        }
    }
}
