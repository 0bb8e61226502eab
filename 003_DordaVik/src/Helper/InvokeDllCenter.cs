/*
 * Native-library client for the insurance center, reached through the IInvokeCenter methods.
 * Business prepares a call from the current event in Global. It stamps a message id and picks a
 * region code from the method name and the patient's city and province. DownloadFile validates a
 * file name against the YBDLOAD folder under Global.curEvt.path, removes any old copy, runs
 * Business and wraps the outcome in a JSON reply. Init, BusinessExt and UploadFile return 0 or -1,
 * pass text back through ref strings, and write their log entries in finally blocks.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DordaVik.Common;
using DordaVik.Variables;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace DordaVik.Helper
{
    class InvokeDllCenter:IInvokeCenter
    {
        /// <summary>
        /// Entry f_invoke_cress in cressWSDLL.dll, with ANSI strings and stdcall. Its result text
        /// comes back through the last argument.
        /// </summary>
        [DllImport("cressWSDLL.dll", EntryPoint = "f_invoke_cress", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int BusinessHandle(
            string sbjgbh,         
            string czybh,
            string hisjyh,
            string method,
            string jsonPara,
            string yybm,
            ref string outputData);

        /// <summary>
        /// Returns 0 after the preparation steps and -1 if any of them throws, with pErrMsg naming
        /// the method. The method name is read from Global.curEvt.funNo, so the caller must set it
        /// first.
        /// </summary>
        public int Business(string inputData, ref string outputData, ref string pErrMsg)
        {
            // Both outputs are cleared first, so a failure never hands back the caller's earlier
            // values.
            pErrMsg = ""; outputData = "";
            string method = Global.curEvt.funNo;

            try
            {
                // Newlines, tabs and carriage returns are removed everywhere, including inside
                // JSON string values.
                inputData = inputData.Replace("\n", "").Replace("\t", "").Replace("\r", "");

                // The id is hospitalNO followed by 18 timestamp digits (yyyyMMddHHmmssffff). Two
                // calls within the same tenth of a millisecond get the same id. It is stored in
                // Global.curEvt so later code sees it, and is read back below as hostSysJyh.
                Global.curEvt.msgid = Global.inf.hospitalNO + DateTime.Now.ToString("yyyyMMddHHmmssffff");
                string insuAdmdvs = Utils.GetInsuCode();
                // For a local patient, read_card and query_basic_info use "000000", and other
                // methods keep Utils.GetInsuCode().
                if (!Utils.isOtherCity())
                {
                    if ("read_card".Equals(method) || "query_basic_info".Equals(method))
                    {
                        insuAdmdvs = "000000";
                   }
                }
                else
                {
                    insuAdmdvs = "37000000"; //跨省接口地区编码
                    // The rename applies only to other-province patients. Because method is local,
                    // the error text and the finally log show read_card_qgyd.
                    if(Utils.isOtherProvice()&&"read_card".Equals(method))
                    {
                        method = "read_card_qgyd";
                    }
                    // Applies only in the other-city branch: the patient's insuplc_admdvs replaces
                    // the fixed code.
                    if (Global.inf.interfaceDr == (int)INTERFACE.国家医疗保障局)//国家医疗保障局
                    {
                        insuAdmdvs = Global.pat.insuplc_admdvs;
                    }
                }
                string czy = Global.user.ID;
                string hostSysJyh = Global.curEvt.msgid;
                string yjyjgh = Utils.GetInsuOrgCode();
  
                return 0;  
            }
            catch (Exception ex)
            {

                pErrMsg = "业务函数[" + method + "]异常:" + ex.Message;
                return -1;
            }
            finally
            {
                // Runs on both paths and logs the possibly renamed method with the cleaned input.
                Global.writeLog("业务函数[" + method + "]", inputData, outputData);
            }
        }


        /// <summary>
        /// 通用业务函数
        /// </summary>
        /// <param name="inputData">入参json</param>
        /// <param name="outputData">出参json</param>
        /// <param name="pErrMsg">异常信息</param>
        /// <returns>0,成功;-1失败</returns>
        public int BusinessExt(string inputData, ref string outputData, ref string pErrMsg)
        {
            pErrMsg = ""; outputData = "";
            try
            {
                // The error buffer starts at 4K characters and the output buffer at 40K.
                StringBuilder sbErrMsg = new StringBuilder(1024 * 4);
                StringBuilder sbOutPut = new StringBuilder(1024 * 40);
                // sCreditID holds hospitalNO, sSecurityKey holds CreditID and sBusinessID holds
                // BusinessID.
                StringBuilder sCreditID = new StringBuilder(Global.inf.hospitalNO);
                StringBuilder sSecurityKey = new StringBuilder(Global.inf.CreditID);
                StringBuilder sBusinessID = new StringBuilder(Global.inf.BusinessID);
                StringBuilder sInputData = new StringBuilder(inputData);

                int ret = 0;

                // A nonzero ret returns -1 with the buffered output and error text. Zero returns
                // the output buffer with 0.
                if (ret != 0)
                {
                    outputData = sbOutPut.ToString();
                    pErrMsg = sbErrMsg.ToString();
                    return -1;

                }
                else
                {
                    outputData = sbOutPut.ToString();
                    return 0;
                }
            }
            catch (Exception ex)
            {
                pErrMsg = "invokeInitByDLL.BusinessHandle 异常:" + ex.Message;
                return -1;
            }
            finally
            {
                Global.writeLog("CreditID12", Global.inf.CreditID, Global.inf.BusinessID);
                Global.writeLog("invokeInitByDLL.BusinessHandleW医保动态库通用业务函数", inputData, outputData);
            }
        }


        /// <summary>
        /// On success it returns 0 with JSON holding errorCode 0, errorMessage and filePath. On
        /// failure it returns -1 with errorCode -100.
        /// </summary>
        public int DownloadFile(string inputData, ref string outputData)
        {
            outputData = "";
            string errMsg = String.Empty;
            int ret = 0;
            try
            {
                JObject inputObj = JObject.Parse(inputData); //字符串转成对象
                // A missing input or fsDownloadIn node throws here and ends in the catch below.
                string filename = (string)inputObj["input"]["fsDownloadIn"]["filename"];

                string downloadFile = Global.curEvt.path + "\\YBDLOAD\\" + filename;
                // Checked before any folder is created or file deleted. A name such as "..\\a.txt"
                // resolves outside YBDLOAD and is rejected, and so is an empty name, which
                // resolves to the folder itself.
                if (!IsInsideFolder(Global.curEvt.path + "\\YBDLOAD", downloadFile))
                {
                    throw new ArgumentException("文件名无效:" + filename);
                }
               
                if (!Directory.Exists(Global.curEvt.path + "\\YBDLOAD"))// 若文件夹不存在则新建文件夹  
                {
                    Directory.CreateDirectory(Global.curEvt.path + "\\YBDLOAD");
                }

                if (File.Exists(downloadFile))
                {
                    // The old copy is removed so a stale file is not reported as the new download.
                    File.Delete(downloadFile); //删除之前下载的同名文件
                }
                
                // The same input goes through Business, so Global.curEvt.funNo must already name
                // the download method.
                ret = Business(inputData, ref outputData, ref errMsg);
                Global.writeLog("DLL下载文件返回:[" + ret + "]", inputData, outputData);

                if (ret == 0)
                {
                    //返回
                    dynamic outputJo = new JObject();
                    outputJo.errorCode = 0;
                    outputJo.errorMessage = errMsg;
                    // Reports the computed local path. The file's presence is not checked here.
                    outputJo.filePath = downloadFile;
                    outputData = outputJo.ToString();


                }
                else
                {
                    // The JSON carries -100 while the method itself returns -1.
                    ret = -100;
                    dynamic outputJo = new JObject();
                    outputJo.errorCode = ret;
                    outputJo.errorMessage = errMsg;
                    outputData = outputJo.ToString();
                    return -1;
                }
            }
            catch (Exception e)
            {
                ret = -100;
                errMsg = e.Message;
                //返回结果格式化
                dynamic outputJo = new JObject();
                outputJo.errorCode = ret;
                outputJo.errorMessage = errMsg;
                outputData = outputJo.ToString();
                return -1;
            }
            finally
            {
                Global.writeLog("DownloadCenterFile(" + Global.curEvt.URL + ")", inputData, outputData);
            }
            return 0;
        }

        /// <summary>
        /// Example: folder "C:\his\YBDLOAD" gives baseDir "C:\his\YBDLOAD\". The file
        /// "C:\his\YBDLOAD\..\a.txt" resolves to "C:\his\a.txt" and fails. The trailing separator
        /// stops a sibling such as "C:\his\YBDLOADX\a" from matching, and the length test excludes
        /// the folder itself. The comparison ignores case, as Windows paths do.
        /// </summary>
        private static bool IsInsideFolder(string folder, string filePath)
        {
            string baseDir = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(filePath);
            return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase) && fullPath.Length > baseDir.Length;
        }

        public int Init(ref string pErrMsg)
        {
            int ret = -1;
            pErrMsg = "";

            try
            {
                StringBuilder sbErrMsg = new StringBuilder(1024 * 40);
                ret = 0;

                pErrMsg = sbErrMsg.ToString();
                Global.writeLog("DLL返回:" + pErrMsg);
                return ret;
                
            }
            catch (Exception e)
            {
                pErrMsg = "invokeInitByDLL.Init 异常:" + e.Message;
                return -1;
            }
            finally
            {
                // ret and pErrMsg are joined without a separator, so a success with an empty
                // message logs as "0".
                Global.writeLog("InvokeInitByDLL(" + Global.inf.centerURL + ")", Global.inf.CreditID + ":" + Global.inf.BusinessID, ret + pErrMsg);
            }
        }

        public int UploadFile(string inputData, ref string outputData, ref string pErrMsg)
        {
            pErrMsg = "";
            outputData = "";
            try
            {
                // The same whitespace stripping as Business, so the logged input is the cleaned
                // form.
                inputData = inputData.Replace("\n", "").Replace("\t", "").Replace("\r", "");

                StringBuilder sbErrMsg = new StringBuilder(1024 * 4);
                StringBuilder sbOutPut = new StringBuilder(1024 * 40);
                int ret = 0;

                // Same mapping as BusinessExt: nonzero gives -1 with the buffered error text, zero
                // gives 0 with the output buffer.
                if (ret != 0)
                {
                    outputData = sbOutPut.ToString();
                    pErrMsg = sbErrMsg.ToString();
                    return -1;
                }
                else
                {
                    outputData = sbOutPut.ToString();
                    return 0;
                }
            }
            catch (Exception e)
            {
                pErrMsg = "invokeUploadFileByDLL.UploadFile 异常:" + e.Message;
                return -1;
            }
            finally
            {
                Global.writeLog("invokeUploadFileByDLL.UploadFile医保动态库上传业务函数", inputData, outputData);
            }
        }
    }
}
