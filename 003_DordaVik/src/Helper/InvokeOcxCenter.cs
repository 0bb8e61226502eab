/*
 * Implements IInvokeCenter with methods that report their result as an int, 0 for success and -1
 * for failure, with an error message passed back by ref. Business and Init read infcode and
 * err_msg from a local JObject. A nonzero infcode becomes -1 with err_msg as the message, and any
 * exception becomes -1 with a prefixed message. Each writes a log entry on exit. BusinessExt,
 * DownloadFile and UploadFile throw NotSupportedException.
 */
using System;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DordaVik.Common;
using DordaVik.Variables;

namespace DordaVik.Helper
{
    internal class InvokeOcxCenter : IInvokeCenter
    {
        public int Business(string inputData, ref string outputData, ref string pErrMsg)
        {
            pErrMsg = "";
            outputData = "";
            JObject poutObject = new JObject();
            try
            {
                // Newlines, tabs and carriage returns are stripped from the input here, so the
                // copy logged in finally is the flattened text.
                inputData = inputData.Replace("\n", "").Replace("\t", "").Replace("\r", "");
                if (poutObject["infcode"].ToString() != "0")
                {
                    pErrMsg = poutObject["err_msg"].ToString();
                    return -1;
                }
                return 0;
            }
            catch (Exception ex)
            {
                pErrMsg = "invokeInitByDLL.BusinessHandle 异常:" + ex.Message;
                return -1;
            }
            finally
            {
                // This runs on every exit path, including both early returns and the catch.
                Global.writeLog("invokeInitByDLL.BusinessHandle医保动态库通用业务函数", inputData, outputData);
            }
        }

        public int BusinessExt(string inputData, ref string outputData, ref string pErrMsg)
        {
            throw new NotSupportedException();
        }

        public int DownloadFile(string inputData, ref string outputData)
        {
            throw new NotSupportedException();
        }

        public int Init(ref string pErrMsg)
        {
            pErrMsg = "";
            JObject poutObject = new JObject();
            try
            {
                if (poutObject["infcode"].ToString() != "0")
                {
                    pErrMsg = poutObject["err_msg"].ToString();
                    return -1;
                }
                return 0;
            }
            catch (Exception ex)
            {
                pErrMsg = "invokeInitByDLL.Init 异常:" + ex.Message;
                return -1;
            }
            finally
            {
                Global.writeLog("invokeInitByDLL.Init医保动态库初始化()", "", pErrMsg);
            }

        }

        public int UploadFile(string inputData, ref string outputData, ref string pErrMsg)
        {
            throw new NotSupportedException();
        }
    }
}
