/*
 * Sends JSON requests by HTTP POST to a HIS service, a medical insurance service and a center
 * service, and returns each reply as a JObject, turning failures into error objects rather than
 * throwing. invokeHISService and invokeInsuService first copy their target URL and authorization
 * from Global configuration into the serviceURL and authorization fields, and only then call
 * invokeIrisService, which reads those fields. The center calls build Global.curEvt.URL from
 * Global.inf.centerURL and a function number, and sign each request with headers whose signature
 * is an HMAC over the access key, API name and timestamp. They then write a log and call
 * saveCenterLog, which posts the exchange on through invokeInsuService. DownloadCenterFile signs
 * its request the same way, then streams the reply body for function 9102 into a file under the
 * Download folder.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net.Sockets;
using System.Net.Security;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DordaVik.Common;
using DordaVik.Variables;

namespace DordaVik.Helper
{
    partial class InvokeHelper //调用服务类
    {
        /// <summary>
        /// Instance state shared between methods: set by invokeHISService or invokeInsuService,
        /// then read by invokeIrisService and by their finally logging, so the last value set is
        /// the one used.
        /// </summary>
        private string serviceURL;//服务URL(完整)
        private string authorization;
        /// <summary>
        /// Accepts the server certificate only when SSL policy checking reported no errors at all.
        /// </summary>
        private static bool CheckValidationResult(object sender,X509Certificate cert,X509Chain chain,SslPolicyErrors errors)
        {
            return errors == SslPolicyErrors.None;
        }
        public JObject invokeIrisService(string data, string serviceDesc)//调用Iris服务-通用
        {
            string jsonString = "";
            string url = "";
            JObject json = new JObject();
            try
            {
                url = serviceURL;//设置服务URL
                // ServicePointManager settings are process-wide, so this callback and protocol set
                // also apply to every later HttpWebRequest, including the center calls.
                ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(CheckValidationResult); //验证服务器证书回调
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                // ContentLength must be the UTF-8 byte count, not the character count; a Chinese
                // character takes 3 bytes, so "医保" gives a length of 6.
                byte[] bs = Encoding.GetEncoding("UTF-8").GetBytes(data);
                request.Method = "POST";
                request.ContentLength = bs.Length;
                request.ContentType = "application/json";
                request.Headers.Add("Authorization", authorization);
                // Together with AllowAutoRedirect, at most one redirect is followed.
                request.MaximumAutomaticRedirections = 1;
                request.AllowAutoRedirect = true;
                Stream reqStream = request.GetRequestStream();
                reqStream.Write(bs, 0, bs.Length);
                reqStream.Close();
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                jsonString = reader.ReadToEnd();
                reader.Close();
                response.Close();
                // Parse throws if the body is not a JSON object (an array or an empty body, for
                // example), which lands in the catch below.
                json = JObject.Parse(jsonString);
                return json;
            }
            catch (Exception ex)//处理异常
            {
                // Network errors, error statuses (GetResponse throws WebException for these) and
                // parse failures all become an exception object with code -1 that is returned to
                // the caller.
                json = JsonHelper.setExceptionJson(-1, serviceDesc, ex.Message);
                jsonString = JsonConvert.SerializeObject(json);
                return json;
            }
        }
        public JObject invokeHISService(string data, string serviceDesc)//调用HIS服务
        {
            JObject hisJson = new JObject();
            try
            {
                serviceURL = string.Format("{0}/{1}", Global.hisConfig.ip, Global.hisConfig.url);
                authorization = Global.hisConfig.authorization;
                hisJson = invokeIrisService(data, serviceDesc);
                return hisJson;
            }
            catch (Exception ex)
            {
                hisJson = JsonHelper.setExceptionJson(-1, serviceDesc, ex.Message);
                return hisJson;
            }
            finally
            {
                // Runs on both paths: hisJson holds either the service reply or the error object,
                // and is logged compressed together with the compressed request.
                Global.writeLog_Iris(serviceDesc + "(" + serviceURL + ")", JsonHelper.Compress(data), JsonHelper.Compress(hisJson));
            }
        }
        public JObject invokeInsuService(string data, string serviceDesc)//调用医保服务
        {
            string insJsonString = "";
            JObject insJson = new JObject();
            try
            {
                serviceURL = string.Format("{0}/{1}", Global.insuConfig.ip, Global.insuConfig.url);
                authorization = Global.insuConfig.authorization;
                insJson = invokeIrisService(data, serviceDesc);
                // Serialized here because the finally block logs this string as it is, not
                // compressed, unlike the HIS log.
                insJsonString = JsonConvert.SerializeObject(insJson);
                return insJson;
            }
            catch (Exception ex)
            {
                insJson = JsonHelper.setExceptionJson(-1, serviceDesc, ex.Message);
                insJsonString = JsonConvert.SerializeObject(insJson);
                return insJson;
            }
            finally
            {
                Global.writeLog_Iris(serviceDesc + "(" + serviceURL + ")", JsonHelper.Compress(data), insJsonString);
            }
        }
        /// <summary>
        /// Posts to whatever Global.curEvt.URL holds, so callers must set that URL before calling.
        /// </summary>
        private JObject invokeCenterService(string data)//invokeCenterService调用中心数据
        {
            string jsonString = "";
            JObject json = new JObject();
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Global.curEvt.URL);
                request.Method = "POST";
                request.ContentType = "application/json";
                string timestamp = TimeStamp.get13().ToString();
                // API name is the text after the last slash; centerURL + "/hsa-fsi-1101" gives
                // "hsa-fsi-1101".
                string apiname = Global.curEvt.URL.Substring(Global.curEvt.URL.LastIndexOf("/") + 1);
                // Fixed key order with version 1.0.0; the same access key, name, timestamp and
                // version are also sent as headers below, so the signed values match the sent
                // ones.
                string paramData = "_api_access_key=" + Global.inf.AK + "&_api_name=" + apiname + "&_api_timestamp=" + timestamp + "&_api_version=1.0.0";
                string signature = Encrypt.ToBase64hmac(paramData, Global.inf.SK);
                request.Headers.Add("_api_version", "1.0.0");
                request.Headers.Add("_api_timestamp", timestamp);
                request.Headers.Add("_api_name", apiname);
                request.Headers.Add("_api_signature", signature);
                request.Headers.Add("_api_access_key", Global.inf.AK);
                byte[] indata = System.Text.Encoding.UTF8.GetBytes(data);
                request.ContentLength = indata.Length;
                Stream newStream = request.GetRequestStream();
                newStream.Write(indata, 0, indata.Length);
                newStream.Close();
                HttpWebResponse response;
                try
                {
                    response = (HttpWebResponse)request.GetResponse();
                }
                catch (WebException webEx)
                {
                    // An error status arrives as a WebException; its response, if any, is closed
                    // and a -99 error object is returned without reading the body.
                    response = webEx.Response as HttpWebResponse;
                    response?.Close();
                    return JsonHelper.setExceptionJson(-99, "centerServeiceInvok中获得响应流异常", webEx.Message);
                }
                Stream instream = response.GetResponseStream();
                StreamReader sr = new StreamReader(instream);
                jsonString = sr.ReadToEnd();
                sr.Close();
                json = JObject.Parse(jsonString);
                return json;
            }
            catch (Exception ex)
            {
                jsonString = "调用中心服务异常" + ex.Message;
                // Built by hand with infcode -1; the "(1)" tag in err_msg tells this overload's
                // failure apart from the "(2)" and "(3)" ones.
                json.Add("infcode", -1);
                json.Add("err_msg", "invokeCenterService(1):" + ex.Message);
                return json;
            }
        }
        /// <summary>
        /// Public overload for a JObject body; data.ToString() sends the indented JSON text.
        /// </summary>
        public JObject invokeCenterService(string funNO, JObject data)//invokeCenterService调用中心服务
        {
            JObject cenJson = new JObject();
            string compressedCenJson = "";
            try
            {
                // Function number goes after "/hsa-fsi-"; funNO "2201" gives centerURL +
                // "/hsa-fsi-2201", which the private overload reads.
                Global.curEvt.URL = Global.inf.centerURL + "/hsa-fsi-" + funNO;
                cenJson = invokeCenterService(data.ToString());
                compressedCenJson = JsonHelper.Compress(cenJson);
                return cenJson;
            }
            catch (Exception ex)
            {
                cenJson.Add("infcode", -1);
                cenJson.Add("err_msg", "invokeCenterService(2):" + ex.Message);
                compressedCenJson = JsonHelper.Compress(cenJson);
                return cenJson;
            }
            finally
            {
                // The file log gets the reply uncompressed via cenJson.ToString(), while the
                // database log below gets the compressed text.
                Global.writeLog(funNO + "(" + Global.curEvt.URL + ")", JsonHelper.Compress(data), cenJson.ToString());//记录日志(压缩)
                // saveCenterLog makes a second HTTP call through invokeInsuService, which
                // overwrites serviceURL and authorization.
                saveCenterLog(JsonHelper.Compress(data), compressedCenJson);//保存日志到数据库
            }
        }
        /// <summary>
        /// String overload with the same flow; it logs the compressed reply and passes the raw data
        /// string on to saveCenterLog.
        /// </summary>
        public JObject invokeCenterService(string funNO, string data)//invokeCenterService调用中心服务
        {
            JObject cenJson = new JObject();
            string compressedCenJson = "";
            try
            {
                Global.curEvt.URL = Global.inf.centerURL + "/hsa-fsi-" + funNO;
                cenJson = invokeCenterService(data);
                compressedCenJson = JsonHelper.Compress(cenJson);
                return cenJson;
            }
            catch (Exception ex)
            {
                cenJson.Add("infcode", -1);
                cenJson.Add("err_msg", "invokeCenterService(3):" + ex.Message);
                compressedCenJson = JsonHelper.Compress(cenJson);
                return cenJson;
            }
            finally
            {
                Global.writeLog(funNO + "(" + Global.curEvt.URL + ")", JsonHelper.Compress(data), compressedCenJson);//记录日志(压缩)
                saveCenterLog(data, compressedCenJson);//保存日志到数据库
            }
        }
        /// <summary>
        /// 下载中心文件
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public JObject DownloadCenterFile(string data)
        {
            // On success the result carries status 0 and an empty message.
            string msg = string.Empty;
            int status = 0;
            string cenInf = "";
            FileStream fs = null;
            try
            {
                JObject jsonObj = JObject.Parse(data);
                // The name comes from input.fsDownloadIn.filename; if a node is missing, indexing
                // null throws, which the catch turns into a -100 result.
                string fileName = (string)jsonObj["input"]["fsDownloadIn"]["filename"];
                string path = Environment.CurrentDirectory + "\\Download\\" + fileName;
                // GetFullPath collapses ".." before the prefix test, and the single trailing
                // separator keeps a sibling folder such as "Download2" from matching; "..\\x.txt"
                // resolves outside the folder and is rejected.
                string downloadDir = Path.GetFullPath(Environment.CurrentDirectory + "\\Download").TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                if (string.IsNullOrEmpty(fileName) || !Path.GetFullPath(path).StartsWith(downloadDir, StringComparison.OrdinalIgnoreCase))
                {
                    throw new Exception("文件名无效:" + fileName);
                }
                if (!Directory.Exists(Environment.CurrentDirectory + "\\Download"))
                {

                    Directory.CreateDirectory(Environment.CurrentDirectory + "\\Download");
                }
                // An existing file is deleted so that opening it in Append mode starts from an
                // empty file.
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                // Opened before the request so the finally block can close it on every path.
                fs = new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                Global.curEvt.URL = Global.inf.centerURL + "/hsa-fsi-9102";
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Global.curEvt.URL);
                request.Method = "POST";
                request.ContentType = "application/json";
                string timestamp = TimeStamp.get13().ToString();
                string apiname = Global.curEvt.URL.Substring(Global.curEvt.URL.LastIndexOf("/") + 1);
                string paramData = "_api_access_key=" + Global.inf.AK + "&_api_name=" + apiname + "&_api_timestamp=" + timestamp + "&_api_version=1.0.0";
                string signature = Encrypt.ToBase64hmac(paramData, Global.inf.SK);
                request.Headers.Add("_api_version", "1.0.0");
                request.Headers.Add("_api_timestamp", timestamp);
                request.Headers.Add("_api_name", apiname);
                request.Headers.Add("_api_signature", signature);
                request.Headers.Add("_api_access_key", Global.inf.AK);
                // The whole data string is posted, including its input wrapper, exactly as
                // received.
                byte[] bs = UTF8Encoding.UTF8.GetBytes(data);
                request.ContentLength = bs.Length;
                Stream reqStream;
                try
                {
                    reqStream = request.GetRequestStream();
                }
                catch (Exception ex)
                {
                    reqStream = null;
                    status = -100;
                    msg = "连接服务器失败!";
                }
                // A connection failure closes the file and throws; the catch then reports -100
                // with this message.
                if (reqStream == null)
                {
                    fs.Close();
                    throw new Exception(msg);
                }
                reqStream.Write(bs, 0, bs.Length);
                reqStream.Close();
                HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                Stream stream = response.GetResponseStream();//获取字节流
                // Copies the body in 1024-byte chunks until Read returns 0; a 2500-byte body is
                // read as 1024, 1024 and 452 bytes, giving totalLen 2500.
                byte[] bytes = new byte[1024];//创建数据缓存
                int totalLen = 0;//记录长度
                int len = stream.Read(bytes, 0, bytes.Length);    //每次读字节(读到字节尾等于1024就不再读)
                while (len > 0)//读到字节尾
                {
                    totalLen += len;//读取长度
                    fs.Write(bytes, 0, len);//将读取内容写入文件里
                    len = stream.Read(bytes, 0, bytes.Length);//长度叠加,直到字节尾
                }
                fs.Close();
                stream.Close();
                // The dynamic JObject turns each assigned member into a JSON property; only the
                // success result includes filePath.
                dynamic json = new JObject();
                json.errorCode = status;
                json.error = msg;
                json.filePath = path;
                cenInf = json.ToString();
                return json;
            }
            catch (Exception ex)
            {
                // An error response is closed here and the file in finally, so it is not left locked.
                (ex as WebException)?.Response?.Close();
                // Any failure, including an error status from GetResponse, gives errorCode -100
                // with the exception message and no filePath.
                status = -100;
                msg = ex.Message;
                dynamic json = new JObject();
                json.errorCode = status;
                json.error = msg;
                cenInf = json.ToString();
                return json;
            }
            finally
            {
                // The file may already be closed on the success path; closing a FileStream again
                // has no effect.
                fs?.Close();
                // Logs the raw request and cenInf, which both the success and failure paths set
                // before returning.
                Global.writeLog("DownloadCenterFile(" + Global.curEvt.URL + ")", data, cenInf);
            }
        }
        /// <summary>
        /// 保持中心日志
        /// </summary>
        /// <param name="inParam"></param>
        /// <param name="outParam"></param>
        private void saveCenterLog(string inParam, string outParam)//保存中心日志
        {
            // Builds a request with code "09010021" whose params array holds one object: the
            // request, the reply, and the hospital, interface, user and patient values from
            // Global.
            dynamic log = new JObject();
            string ret = "";
            try
            {
                // Both strings must parse as JSON objects; if either does not, the catch records
                // an error, and no exception reaches the center call.
                JObject inData = new JObject(JObject.Parse(inParam));
                JObject outData = new JObject(JObject.Parse(outParam));
                JArray headParams = new JArray();
                JObject headParam = new JObject();
                headParam.Add("inParam", JObject.FromObject(inData));
                headParam.Add("outParam", JObject.FromObject(outData));
                headParam.Add("HospitalDr", Global.inf.hospitalDr);
                headParam.Add("InterfaceDr", Global.inf.interfaceDr);
                headParam.Add("updateUserID", Global.user.ID);
                headParam.Add("psn_no", Global.pat.psn_no);
                headParams.Add(headParam);
                log.code = "09010021";
                log.Add("params", headParams);
                // Goes through invokeInsuService, so this save also rewrites serviceURL and
                // authorization and writes its own Iris log entry.
                ret = invokeInsuService(log.ToString(), "保存日志到数据库").ToString();//调用Iris服务
            }
            catch (Exception ex)
            {
                // The error text is kept only in the local ret; the method returns nothing either
                // way.
                ret = JsonHelper.setExceptionJson(-100, "保存日志异常", ex.Message).ToString();
            }
        }
    }
}
