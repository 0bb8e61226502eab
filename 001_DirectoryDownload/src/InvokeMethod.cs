/*
 * Sends JSON bodies by HTTP POST and handles the reply in one of two ways. Post returns the
 * response text and passes the request and response text to IrisServices.Invoke as a JSON record.
 * Download streams the response bytes into a file in the current working directory, named by
 * input.fsDownloadIn.filename in the same JSON. Both write progress lines through
 * GlobalVariables.writeLog. Post lets connection failures propagate, while Download turns every
 * exception into a false result.
 */
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace DirectoryDownload
{
    class InvokeMethod
    {
        public String Post(string Url, string jsonParas)
        {           
            //写执行日志
            GlobalVariables.writeLog("URL:"+Url);
            GlobalVariables.writeLog("jsonParas:" + jsonParas);

            //创建一个HTTP请求  
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
            //Post请求方式
            request.Method = "POST";
            request.ContentType = "application/json";
            // ContentLength must be the UTF-8 byte count, not the character count: "中" is one
            // character but three bytes.
            byte[] payload = System.Text.Encoding.UTF8.GetBytes(jsonParas);
            request.ContentLength = payload.Length;
            //发送请求
            Stream writer;
            try
            {
                writer = request.GetRequestStream();
            }
            catch (Exception)
            {
                writer = null;
                GlobalVariables.writeLog("连接服务器失败!");
                // Rethrows after logging, so the caller gets the original exception.
                throw;
            }

            writer.Write(payload, 0, payload.Length);
            writer.Close();
            // 要求服务器端响应。  
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex)
            {
                // Error statuses such as 404 or 500 arrive as a WebException that carries a
                // response, and that body is read like a success; only failures with no response
                // are rethrown.
                response = ex.Response as System.Net.HttpWebResponse;
                if (response == null) throw;
            }
            // 要求接受的流数据
            Stream s = response.GetResponseStream();
            // 编码为UTF8的正文字符数据
            StreamReader sRead = new StreamReader(s);

            string postContent = sRead.ReadToEnd();
            sRead.Close();

            //日志记录
            IrisServices iris = new IrisServices();
            // Declared dynamic so that requestlog.code can be assigned; on a JObject this adds a
            // "code" property.
            dynamic requestlog = new JObject();
            JObject inlog = new JObject();
            inlog.Add("In", jsonParas);
            inlog.Add("out", postContent);

            requestlog.code = "09010021";
            // The record sent is {"code":..., "params":{"In":..., "out":...}}, and both values are
            // plain strings.
            requestlog.Add("params", JObject.FromObject(inlog));
            // Runs before the return, so if Invoke throws, Post throws instead of returning the
            // body.
            iris.Invoke(requestlog.ToString());

            return postContent;
        }
        //下载文件
        public bool Download(string url, string strParams)
        {
            FileStream objFileStream = null;
            try
            {
                //写执行日志
                GlobalVariables.writeLog("strParams" + strParams);

                // A missing input or fsDownloadIn key raises an exception here, which the catch
                // below turns into false.
                JObject joParams = JObject.Parse(strParams);
                string filename = (string)joParams["input"]["fsDownloadIn"]["filename"];
                //写执行日志
                GlobalVariables.writeLog("filename" + filename);
                //临时路径
                string baseDir = Path.GetFullPath(Environment.CurrentDirectory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                string tempPath = Path.GetFullPath(Environment.CurrentDirectory + "\\" + filename);
                // Accepts the name only if the normalized path stays inside the current directory
                // and is longer than it. With current directory C:\app, "a.txt" gives C:\app\a.txt
                // (accepted), "..\x.txt" gives C:\x.txt (rejected), and an empty name gives C:\app
                // (rejected by length). The trailing separator on baseDir stops C:\app2 from
                // matching.
                if (!tempPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase) || tempPath.Length <= baseDir.Length)
                {
                    GlobalVariables.writeLog("filename" + filename);
                    return false;
                }

                //如果临时文件已经存在了，就删除掉
                if (File.Exists(tempPath))
                {
                    // Deleting first means the Append mode below starts from an empty file.
                    File.Delete(tempPath);
                }
                objFileStream = new FileStream(tempPath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                //构造设置HttpWebRequest
                HttpWebRequest myHttpRequest = (HttpWebRequest)WebRequest.Create(url);
                myHttpRequest.Method = "POST";
                myHttpRequest.ContentType = "application/json";
                // The whole strParams, including the filename, is sent as the request body.
                Byte[] buf = Encoding.UTF8.GetBytes(strParams);
                myHttpRequest.ContentLength = buf.Length;
                Stream newStream;
                try
                {
                    newStream = myHttpRequest.GetRequestStream();
                }
                catch (Exception)
                {
                    newStream = null;
                    Console.Write("连接服务器失败!");
                }
                newStream.Write(buf, 0, buf.Length);
                newStream.Close();
                HttpWebResponse responseHttp = myHttpRequest.GetResponse() as HttpWebResponse;
                Stream objStream = responseHttp.GetResponseStream();

                //创建字节容器
                byte[] objBytes = new byte[1024];
                int begin = 0;
                int length;
                length = objStream.Read(objBytes, 0, objBytes.Length);

                // Read returns 0 at end of stream. A 2500-byte body is written as chunks of 1024,
                // 1024 and 452 bytes.
                while (length > 0)
                {
                    begin += length;
                    objFileStream.Write(objBytes, 0, length);
                    length = objStream.Read(objBytes, 0, objBytes.Length);
                }

                // Closing here flushes the file before returning true. The second Close in finally
                // then does nothing.
                objFileStream.Close();
                objStream.Close();
             
                return true;
            }
            catch (Exception e)
            {
                // Any exception, including an HTTP error status raised by GetResponse, gives
                // false. A partly written file may remain.
                return false;
            }
            finally
            {
                // Releases the file handle on paths that left the try early.
                objFileStream?.Close();
            }
        }
    }
}
