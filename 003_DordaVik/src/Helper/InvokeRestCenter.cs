/*
 * Calls a central HTTP service by POSTing JSON and signing each request with headers built from
 * Global.inf.AK and an HMAC keyed by Global.inf.SK. Business posts to Global.curEvt.URL and
 * returns the reply, reduced to its body object when one is present. BusinessExt delegates to
 * Business. DownloadFile first rewrites Global.curEvt.URL to a fixed download endpoint, then posts
 * and streams the reply into a file under the Download folder of Global.curEvt.path. It reports
 * the saved path or an error as JSON. Global.curEvt is read on every call, so it must be populated
 * beforehand.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DordaVik.Common;
using DordaVik.Variables;

namespace DordaVik.Helper
{
    internal class InvokeRestCenter : IInvokeCenter
    {

        public int Business(string inputData, ref string outputData, ref string pErrMsg)
        {

            // inputData入参
            outputData = "";
            pErrMsg = "";
            JObject poutObject = new JObject();
            try
            {
                Global.writeLog(string.Format("调用中心{0}接口入参:{1}", Global.curEvt.URL, inputData));
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Global.curEvt.URL);
                request.Method = "POST";
                request.ContentType = "application/json";
                // The same timestamp string goes into both the signed text and the _api_timestamp
                // header.
                string _api_timestamp = TimeStamp.get13().ToString();
                // The API name is the last path segment of the URL; for example, a/b/c gives c. A
                // URL with no slash yields the whole string, because LastIndexOf returns -1 and
                // adding 1 gives 0.
                string apiName = Global.curEvt.URL.Substring((Global.curEvt.URL.LastIndexOf("/") + 1));
                Global.writeLog(apiName);
                // Keys are joined with & in alphabetical order, and the version 1.0.0 is the same
                // value that is sent in the _api_version header.
                string preSignatureString = "_api_access_key=" + Global.inf.AK + "&_api_name=" + apiName + "&_api_timestamp=" + _api_timestamp + "" +
                                           "&_api_version=1.0.0";
                string _api_signature = Encrypt.ToBase64hmac(preSignatureString, Global.inf.SK);
                request.Headers.Add("_api_version", "1.0.0");
                request.Headers.Add("_api_timestamp", _api_timestamp);
                request.Headers.Add("_api_name", apiName);
                request.Headers.Add("_api_signature", _api_signature);
                request.Headers.Add("_api_access_key", Global.inf.AK);
                Global.writeLog("call api (ak):" + Global.inf.AK);


                // ContentLength comes from the UTF-8 byte count rather than the character count,
                // so a Chinese character counts as 3 bytes.
                byte[] byteArray = Encoding.UTF8.GetBytes(inputData);

                request.ContentLength = byteArray.Length;
                Stream dataStream = request.GetRequestStream();
                dataStream.Write(byteArray, 0, byteArray.Length);
                dataStream.Close();

                HttpWebResponse response = null;
                // A non-success status makes GetResponse throw WebException. The inner catch then
                // reads the server's error body and wraps it in JSON with code -99.
                try {
                    response = (HttpWebResponse)request.GetResponse();
                }
                catch (WebException e)
                {
                    HttpWebResponse errorResponse = (HttpWebResponse)e.Response;
                    Stream stream = errorResponse.GetResponseStream();
                    StreamReader reader = new StreamReader(stream, Encoding.UTF8);
                    string responseContent = reader.ReadToEnd();
                    reader.Close();
                    errorResponse.Close();
                    // This path returns -1 with the server text inside outputData, while pErrMsg
                    // stays empty.
                    outputData = JsonHelper.setExceptionJson(-99, "异常返回", responseContent).ToString();
                    return -1;
                }
                
                
                outputData = getResponseData(response);
                Global.writeLog("原始数据返回："+ outputData);
                poutObject = JObject.Parse(outputData);
                // When the reply has a top-level body property, outputData is replaced by just
                // that object; otherwise the raw text is returned as is. If body is not an object,
                // the cast throws and the outer catch returns -1.
                if (poutObject.ContainsKey("body"))
                {
                    poutObject = (JObject)poutObject.GetValue("body");
                    outputData = JsonHelper.toJsonString(poutObject);
                }
                return 0;
            }
            catch (Exception ex)
            {
                
                // Failures are reported inside outputData as JSON with infcode -1 and err_msg, not
                // through pErrMsg.
                poutObject.Add("infcode", -1);
                poutObject.Add("err_msg", "调用中心服务异常invokeCenterService(1):" + ex.Message);
                outputData = JsonHelper.toJsonString(poutObject);
                return -1;
            }
        }

        public int BusinessExt(string inputData, ref string outputData, ref string pErrMsg)
        {
            return this.Business(inputData, ref outputData, ref pErrMsg);
        }

        public int DownloadFile(string inputData, ref string outputData)
        {
            outputData = "";
            string err_msg = string.Empty;
            int errorcode = 0;
            dynamic odata = new JObject();
            System.IO.FileStream fs = null;
            try
            {
                // The same inputJson object that Utils.removeWrapper receives is later serialised
                // as the request body, after the filename is read from
                // input.fsDownloadIn.filename.
                JObject inputJson = JObject.Parse(inputData);
                Utils.removeWrapper(inputJson);
                string fileName = (string)inputJson["input"]["fsDownloadIn"]["filename"];
                string fileNameWithPath = Global.curEvt.path + "\\Download" + "\\" + fileName;
                // Both paths are resolved before comparison, so a name such as ..\x.txt points
                // outside Download and throws before any folder or file is touched.
                if (!IsInsideFolder(Global.curEvt.path + "\\Download", fileNameWithPath))
                {
                    throw new Exception("文件名无效:" + fileName);
                }
                if (!System.IO.Directory.Exists(Global.curEvt.path + "\\Download"))
                {
                    System.IO.Directory.CreateDirectory(Global.curEvt.path + "\\Download");
                }
                // Any existing file is deleted first, so Append mode below starts writing into an
                // empty file.
                if (System.IO.File.Exists(fileNameWithPath))
                {
                    System.IO.File.Delete(fileNameWithPath);
                }
                fs = new System.IO.FileStream(fileNameWithPath,
                System.IO.FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite);

                // This overwrites the shared Global.curEvt.URL, and the log in finally reports
                // this endpoint.
                Global.curEvt.URL = Global.inf.centerURL + "/" + "hsa-fsi-9102";
                
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Global.curEvt.URL);
                request.Method = "POST";
                string _api_timestamp = TimeStamp.get13().ToString();
                // hsa-fsi-9102 is exactly 12 characters, so the last 12 characters of the URL are
                // that name.
                string apiName = Global.curEvt.URL.Substring(Global.curEvt.URL.Length - 12);
                string preSignatureString = "_api_access_key=" + Global.inf.AK + "&_api_name=" + apiName + "&_api_timestamp=" + _api_timestamp + "" +
                                           "&_api_version=1.0.0";
                string _api_signature = Encrypt.ToBase64hmac(preSignatureString, Global.inf.SK);
                request.ContentType = "application/json";
                request.Headers.Add("_api_version", "1.0.0");
                request.Headers.Add("_api_timestamp", _api_timestamp);
                request.Headers.Add("_api_name", apiName);
                request.Headers.Add("_api_signature", _api_signature);
                request.Headers.Add("_api_access_key", Global.inf.AK);


                string strPostData = JsonHelper.toJsonString(inputJson);
                byte[] byteArray = Encoding.UTF8.GetBytes(strPostData);

                request.ContentLength = byteArray.Length;
                Stream dataStream;
                // If the request stream cannot be opened, the failure becomes a connection error:
                // the file is closed and an exception carrying that text is thrown to the outer
                // catch.
                try
                {
                    dataStream = request.GetRequestStream();
                }
                catch (Exception)
                {
                    dataStream = null;
                    errorcode = -100;
                    err_msg = "连接服务器失败!";
                }
                if (dataStream == null)
                {
                    fs.Close();
                    throw new Exception(err_msg);
                }
                dataStream.Write(byteArray, 0, byteArray.Length);
                dataStream.Close();

                HttpWebResponse myResponse = request.GetResponse() as HttpWebResponse;
                Stream ReceiveStream = myResponse.GetResponseStream();
                // The response is copied in 1 KB chunks until Read returns 0.
                byte[] buffer = new byte[1024];
                long totalBytesRead = 0;
                int readCount = ReceiveStream.Read(buffer, 0, buffer.Length);
                while (readCount > 0)
                {
                    totalBytesRead += readCount;
                    fs.Write(buffer, 0, readCount);
                    readCount = ReceiveStream.Read(buffer, 0, buffer.Length);
                }
                fs.Close();
                ReceiveStream.Close();
                // On success, errorCode is 0, errorMessage is empty and filePath gives the saved
                // location.
                odata.errorCode = errorcode;
                odata.errorMessage = err_msg;
                odata.filePath = fileNameWithPath;
                outputData = odata.ToString();
                
            }
            catch (Exception ex)
            {
                // An error response is closed here and the file in finally, so it is not left locked.
                (ex as WebException)?.Response?.Close();
                // Every failure ends here, including the invalid-name and connection exceptions
                // thrown above, with errorCode -100 and the exception message.
                errorcode = -100;
                err_msg = ex.Message;
                dynamic errorJson = new JObject();
                errorJson.errorCode = errorcode;
                errorJson.errorMessage = err_msg;
                outputData = errorJson.ToString();
                return -1;
            }
            finally
            {
                // Closing an already closed FileStream does nothing, so this call is harmless
                // after the explicit closes above.
                fs?.Close();
                Global.writeLog("DownloadCenterFile(" + Global.curEvt.URL + ")", inputData, outputData);
            }
            // This is reached only when no exception occurred.
            return 0;
        }

        public int Init(ref string pErrMsg)
        {

            // No setup is done here, and the method always reports success.
            return 0;
        }

        public int UploadFile(string inputData, ref string outputData, ref string pErrMsg)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Normalises both paths with GetFullPath and compares them ordinally, ignoring case. The
        /// separator appended to the folder stops a sibling such as Download2\a from matching
        /// Download.
        /// </summary>
        private static bool IsInsideFolder(string folder, string filePath)
        {
            string fullFolder = System.IO.Path.GetFullPath(folder).TrimEnd('\\', '/') + "\\";
            string fullFile = System.IO.Path.GetFullPath(filePath);
            return fullFile.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Reads the whole body as UTF-8, then closes the reader and the response. A null response
        /// gives an empty string.
        /// </summary>
        private string getResponseData(HttpWebResponse response)
        {
            string result = "";

            if (response != null)
            {
                Stream stream = response.GetResponseStream();
                StreamReader reader = new StreamReader(stream, Encoding.GetEncoding("UTF-8"));
                result = reader.ReadToEnd();

                reader.Close();
                response.Close();
            }

            return result;
        }
    }
}
