/*
 * Routes calls to business DLLs and JSON services over HTTP, returning their results as strings or
 * JObject values and logging each call. The two businessDLLInvoke overloads and invokeShellDll
 * build a DLL path under GlobalVariables.currentDirectory and pass the method name and a
 * one-element string argument array to DllInvoke.ManagedInvoke on the InsuBusiness class. The
 * three HTTP methods POST a JSON body to a URL and header taken from GlobalVariables, then parse
 * the reply. Failures become error JObjects from JsonHelper.getIrisExceptionJson or a -1 code.
 * Every method logs in a finally block, using either the private writeLog or
 * GlobalVariables.writeLog.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace DirectoryDownload.Helper
{
    class InvokeHelper
    {
        #region 调用DLL方法

        /// <summary>
        /// 调用杭州医保业务DLL方法
        /// </summary>
        /// <param name="methodName">方法名</param>
        /// <param name="inParam">入参</param>
        /// <param name="outParam">出参</param>
        /// <param name="ErrorMessage">异常信息</param>
        /// <returns>0成功；-1失败</returns>
        public int businessDLLInvoke(string methodName, string inParam, ref string outParam, ref string ErrorMessage) {
            try {
                // The path is joined with a backslash, so GlobalVariables.currentDirectory is
                // expected to have no trailing separator.
                var dllName = GlobalVariables.currentDirectory + "\\" + GlobalVariables.businessDllName;
                var result = DllInvoke.ManagedInvoke(dllName, GlobalVariables.businessDllNameSpace, "InsuBusiness", methodName, new string[] { inParam });
                // A null result makes ToString throw, which lands in the catch and returns -1 with
                // the exception text rather than the empty-data message.
                if (result.ToString() == "") {
                    ErrorMessage = "返回数据为空";
                    return -1;
                }
                var joResult = JObject.Parse(result.ToString());
                // The reply must be a JSON object with an errorCode field: {"errorCode":"0"}
                // passes, {"errorCode":"5","errorMessage":"x"} returns -1 with ErrorMessage "x",
                // and a missing errorCode makes ToString throw into the catch.
                if (joResult["errorCode"].ToString() != "0") {
                    ErrorMessage = joResult["errorMessage"].ToString();
                    return -1;
                }
                // outParam is assigned only on success, so on every failure path it keeps whatever
                // value the caller passed in.
                outParam = result.ToString();
                return 0;
            }
            catch (Exception ex) {
                ErrorMessage = "调用异常：" + ex.ToString();
                return -1;
            }
            finally {
                // Runs on every return path, so failed calls are logged too, with the caller's
                // original outParam as the output.
                writeLog(methodName, inParam, outParam);
            }
        }

        /// <summary>
        /// 调用杭州医保业务DLL方法
        /// </summary>
        /// <param name="methodName">方法名</param>
        /// <param name="inParam">入参</param>
        /// <returns></returns>
        public JObject businessDLLInvoke(string methodName, string inParam) {
            // Unlike the ref overload, this one reports failure through the returned JObject
            // instead of an int code, and does not check errorCode.
            var outString = string.Empty;
            // Initialised before the try so the finally block can log it even if building the path
            // throws.
            string dllName = "";
            try {
                dllName = GlobalVariables.currentDirectory + "\\" + GlobalVariables.businessDllName;
                outString = DllInvoke.ManagedInvoke(dllName, GlobalVariables.businessDllNameSpace, "InsuBusiness", methodName, new string[] { inParam }).ToString();
                return JObject.Parse(outString);
            }
            catch (Exception ex) {
                // If ManagedInvoke itself threw, outString is still empty here; if parsing failed,
                // it holds the raw reply, which is kept in the error message.
                outString = "businessDLLInvoke：原出参(" + outString + ")" + Environment.NewLine + " ,异常：" + ex.Message;
                return JsonHelper.getIrisExceptionJson(-1, "businessDLLInvoke:", outString);
            }
            finally {
                writeLog(methodName + "(" + dllName + ")", inParam, outString);
            }
        }

        /// <summary>
        /// 调用DLL方法
        /// </summary>
        /// <param name="methodName">方法名</param>
        /// <param name="inParam">入参</param>
        /// <returns></returns>
        public JObject invokeShellDll(string methodName, string inParam) {
            var outString = string.Empty;
            string dllName = "";
            try {
                // The DLL file name and namespace are fixed here instead of coming from
                // GlobalVariables.
                dllName = GlobalVariables.currentDirectory + "\\PTMedInsuInterface.dll";
                outString = DllInvoke.ManagedInvoke(dllName, "PTMedInsuInterface", "InsuBusiness", methodName, new string[] { inParam }).ToString();
                return JObject.Parse(outString);
            }
            catch (Exception ex) {
                outString = "invokeShellDll：原出参(" + outString + ")" + Environment.NewLine + " ,异常：" + ex.Message;
                return JsonHelper.getIrisExceptionJson(-1, "invokeShellDll:", outString);
            }
            finally {
                writeLog(methodName + "(" + dllName + ")", inParam, outString);
            }
        }

        #endregion

        #region 医保Iris服务调用

        /// <summary>
        /// 调用医院Iris业务接口
        /// </summary>
        /// <param name="data">入参</param>
        /// <param name="serviceName">业务名称</param>
        /// <returns></returns>
        public JObject irisServiceInvoke(string data, string serviceName) {
            // res, path and resObj start out empty so the catch and finally blocks can use them
            // whichever step fails.
            string res = "";
            string path = "";
            JObject resObj = new JObject();
            try {
                path = string.Format("{0}/{1}", GlobalVariables.irisServiceIP, GlobalVariables.irisServiceURL);
                // ServicePointManager is static, so this setting applies to every later request in
                // the process, not just this one.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(path);
                // ContentLength must be the UTF-8 byte count, not the character count: a body
                // containing one Chinese character plus "{}" is 3 characters but 5 bytes.
                byte[] postBytes = Encoding.GetEncoding("UTF-8").GetBytes(data);
                webRequest.Method = "POST";
                webRequest.ContentLength = postBytes.Length;
                webRequest.ContentType = "application/json";
                webRequest.Headers.Add("Authorization", GlobalVariables.irisServiceAuthorization);
                // At most one redirect is followed; a second one makes GetResponse throw.
                webRequest.MaximumAutomaticRedirections = 1;
                webRequest.AllowAutoRedirect = true;
                // The body has to be written and the request stream closed before GetResponse
                // sends the request.
                Stream outstream = webRequest.GetRequestStream();
                outstream.Write(postBytes, 0, postBytes.Length);
                outstream.Close();
                // HttpWebRequest throws a WebException for error status codes, so those replies
                // reach the catch with res still empty.
                HttpWebResponse response = (HttpWebResponse)webRequest.GetResponse();
                StreamReader responseStream = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                res = responseStream.ReadToEnd();
                responseStream.Close();
                response.Close();
                // A reply that is not a JSON object throws here after res already holds the raw
                // text, so the catch can include it.
                resObj = JObject.Parse(res);
                return resObj;

            }
            catch (Exception ex) {
                // Replaces res with the error JSON, so the log records that object instead of the
                // raw reply.
                resObj = JsonHelper.getIrisExceptionJson(-1, serviceName, res + "\r\n" + ex.Message);
                res = resObj.ToString();
                return resObj;
            }
            finally {
                // serviceName and path are concatenated without a separator in the log entry's
                // name.
                writeLog(serviceName + path, data, res);
            }
        }

        #endregion


        #region 商用接口
        /// <summary>
        /// 调用医院Iris服务业务(商用)
        /// </summary>
        /// <param name="data">入参</param>
        /// <param name="serviceDesc">描述</param>
        /// <returns></returns>
        public JObject invokeHISService(string data, string serviceDesc) {
            // Follows the same request steps as irisServiceInvoke but uses the hisIrisService
            // settings and logs through GlobalVariables.writeLog.
            string outInfo = "";
            string path = "";
            JObject resObj = new JObject();
            try {
                path = string.Format("{0}/{1}", GlobalVariables.hisIrisServiceIP, GlobalVariables.hisIrisServiceURL);
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(path);
                byte[] postBytes = Encoding.GetEncoding("UTF-8").GetBytes(data);
                webRequest.Method = "POST";
                webRequest.ContentLength = postBytes.Length;
                webRequest.ContentType = "application/json";
                webRequest.Headers.Add("Authorization", GlobalVariables.hisIrisServiceAuthorization);
                webRequest.MaximumAutomaticRedirections = 1;
                webRequest.AllowAutoRedirect = true;
                Stream outstream = webRequest.GetRequestStream();
                outstream.Write(postBytes, 0, postBytes.Length);
                outstream.Close();
                HttpWebResponse response = (HttpWebResponse)webRequest.GetResponse();
                StreamReader responseStream = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                outInfo = responseStream.ReadToEnd();
                responseStream.Close();
                response.Close();
                resObj = JObject.Parse(outInfo);
                return resObj;

            }
            catch (Exception ex) {
                // Only the exception message goes into the error object; any raw reply text
                // already read is dropped.
                resObj = JsonHelper.getIrisExceptionJson(-1, serviceDesc, ex.Message);
                // Overwrites outInfo with the serialized error object, so the log shows that
                // object rather than the reply.
                outInfo = Newtonsoft.Json.JsonConvert.SerializeObject(resObj);
                return resObj;
            }
            finally {
                GlobalVariables.writeLog(serviceDesc + "(" + path + ")", data, outInfo);
            }
        }
        #endregion

        #region 互联互通接口
        /// <summary>
        /// 调用医保Iris服务业务(互联互通)
        /// </summary>
        /// <param name="data">入参</param>
        /// <param name="serviceDesc">描述</param>
        /// <returns></returns>
        public JObject invokeInsuService(string data, string serviceDesc) {
            // Same request steps as invokeHISService, using the insuIrisService address, URL and
            // authorization header instead.
            string outInfo = "";
            string path = "";
            JObject resObj = new JObject();
            try {
                path = string.Format("{0}/{1}", GlobalVariables.insuIrisServiceIP, GlobalVariables.insuIrisServiceURL);
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(path);
                byte[] postBytes = Encoding.GetEncoding("UTF-8").GetBytes(data);
                webRequest.Method = "POST";
                webRequest.ContentLength = postBytes.Length;
                webRequest.ContentType = "application/json";
                webRequest.Headers.Add("Authorization", GlobalVariables.insuIrisServiceAuthorization);
                webRequest.MaximumAutomaticRedirections = 1;
                webRequest.AllowAutoRedirect = true;
                Stream outstream = webRequest.GetRequestStream();
                outstream.Write(postBytes, 0, postBytes.Length);
                outstream.Close();
                HttpWebResponse response = (HttpWebResponse)webRequest.GetResponse();
                StreamReader responseStream = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                outInfo = responseStream.ReadToEnd();
                responseStream.Close();
                response.Close();
                resObj = JObject.Parse(outInfo);
                return resObj;

            }
            catch (Exception ex) {
                resObj = JsonHelper.getIrisExceptionJson(-1, serviceDesc, ex.Message);
                outInfo = Newtonsoft.Json.JsonConvert.SerializeObject(resObj);
                return resObj;
            }
            finally {
                GlobalVariables.writeLog(serviceDesc + "(" + path + ")", data, outInfo);
            }
        }
        #endregion
        #region 记录日志

        /// <summary>
        /// 日志文件
        /// </summary>
        /// <param name="tradeName">交易名称</param>
        /// <param name="inParam">交易入参</param>
        /// <param name="outParam">交易出参</param>
        private void writeLog(string tradeName, string inParam, string outParam) {
            // Writes one block per call to a daily file named yyyy-MM-dd_Demo.Log in a Log folder
            // under the current directory.
            string path = GlobalVariables.currentDirectory + "\\Log";
            string file = DateTime.Now.ToString("yyyy-MM-dd") + "_Demo.Log";
            // Taken when the log is written, not when the call began, so the start and end stamps
            // in a block differ only by the time spent building it; ffff gives ten-thousandths of
            // a second.
            string beginTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ffff");
            // The directory and file are created on first use each day, so the first call of a new
            // date starts a new file.
            if (!Directory.Exists(path)) {
                // Try to create the directory.
                Directory.CreateDirectory(path);
            }

            if (!File.Exists(path + "\\" + file)) {
                FileStream f = File.Create(path + "\\" + file);
                f.Close();
            }
            // Any IO exception from here on is thrown out of the caller's finally block, so the
            // caller gets that exception instead of its return value.
            FileStream fs = new FileStream(path + "\\" + file, FileMode.Append, FileAccess.Write);
            StreamWriter sw = new StreamWriter(fs);
            //开始写入
            string logString = "****************************交易开始(" + beginTime + ")****************************" + "\r\n";
            logString += "交易名称：" + tradeName + "\r\n";
            logString += "交易入参：" + inParam + "\r\n";
            logString += "交易出参：" + outParam + "\r\n";
            logString += "****************************交易结束(" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ffff") + ")****************************" + "\r\n";
            // logString already ends in a line break and WriteLine adds another, which leaves a
            // blank line between blocks.
            sw.WriteLine(logString);
            //关闭流
            sw.Close();
            // Closing the writer first flushes the buffered text into fs before the stream itself
            // is closed.
            fs.Close();
        }
        #endregion
    }
}
