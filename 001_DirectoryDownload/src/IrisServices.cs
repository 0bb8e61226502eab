/*
 * Posts a request body to a service address built from GlobalVariables settings and returns the
 * response text, logging both. Network and HTTP errors are not caught here and reach the caller.
 */
using System.Text;
using System.IO;
using System.Net;

namespace DirectoryDownload
{
    class IrisServices
    {
        /// <summary>
        /// 调用服务
        /// </summary>
        /// <param name="data">请求XML</param>
        /// <returns></returns>
        public string Invoke(string data)
        {
            GlobalVariables.writeLog("入参：" + data);
            string IrisURL = string.Format("{0}/{1}", GlobalVariables.irisServiceIP, GlobalVariables.irisServiceURL);
            //TLS 1.2
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(IrisURL);
            byte[] bytes = Encoding.GetEncoding("UTF-8").GetBytes(data);
            httpWebRequest.Method = "POST";
            // The length is the UTF-8 byte count, not the character count; a Chinese character
            // takes three bytes. It must be set before the request stream is opened.
            httpWebRequest.ContentLength = bytes.Length;
            httpWebRequest.ContentType = "application/json";
            httpWebRequest.Headers.Add("Authorization", GlobalVariables.irisServiceAuthorization);
            httpWebRequest.MaximumAutomaticRedirections = 1;
            httpWebRequest.AllowAutoRedirect = true;
            using (Stream requestStream = httpWebRequest.GetRequestStream())
                requestStream.Write(bytes, 0, bytes.Length);
            string strRes;
            using (HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
            using (StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.UTF8))
                strRes = streamReader.ReadToEnd();
            GlobalVariables.writeLog("出参:" + strRes);
            return strRes;
        }
    }
}
