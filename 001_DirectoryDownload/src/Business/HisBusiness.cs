/*
 * Downloads catalogue data from a central service and imports it through DataImoport, showing
 * progress on a Sunny.UI progress bar. Each public method returns 0 on success and -1 otherwise,
 * with the reason in errorMessage. When a JSON check fails, its message is passed through. Failed
 * imports are logged and given a fixed message, and exceptions are caught and turned into -1.
 * AutoDownload calls SingleDownload repeatedly, asking for the current maximum version before each
 * round, and downloadDicionary follows the same download-then-import path for dictionary data.
 */
using Newtonsoft.Json.Linq;
using DirectoryDownload.Helper;
using Sunny.UI;
using System;

namespace DirectoryDownload.Business
{
    class HisBusiness
    {
        /// <summary>
        /// Maps directoryType to a directory code, downloads that code's file for version ver, and
        /// imports the file; the result stays -1 unless both JSON checks return 0.
        /// </summary>
        public int SingleDownload(string ver, int directoryType, UIProcessBar uiProcessBar, out string errorMessage)
        {
            String filePath = String.Empty;
            errorMessage = "";
            int result = -1;
            string directoryCode="";
            // Only types 0 to 7 map to a code; any other value leaves directoryCode as
            // initialised.
            switch (directoryType)           
            {
                case 0:
                    directoryCode = "1301";
                    break;
                case 1:
                    directoryCode = "1305";
                    break;
                case 2:
                    directoryCode = "1306";
                    break;
                case 3:
                    directoryCode = "1307";
                    break;
                case 4:
                    directoryCode = "1308";
                    break;
                case 5:
                    directoryCode = "1309";
                    break;
                case 6:
                    directoryCode = "1310";
                    break;
                case 7:
                    directoryCode = "1311";
                    break;
            }
            try
            {
                CenterBusiness business = new CenterBusiness();
                JObject downloadResult = business.DownDirecotry(directoryCode, ver);
                // If this check fails, the method returns -1 with the checker's message and skips
                // the import.
                if (JsonHelper.parseBusinessJson(downloadResult, out errorMessage) == 0)
                { 
                    filePath = downloadResult["filePath"].ToString();
                    DataImoport dataImoport = new DataImoport();
                    // The import takes a 1-based type, so directoryType 0 is passed as 1; the 50
                    // and the progress bar are passed through unchanged.
                    JObject importResult = dataImoport.importDataToIrisByTxt(filePath, 50, directoryType+1,uiProcessBar);
                    if (JsonHelper.parseBusinessJson(importResult, out errorMessage) == 0)
                    {
                        result = 0;
                    }
                    else
                    {
                        // The full import result goes to the log because errorMessage is
                        // overwritten with a generic text below.
                        GlobalVariables.writeLog(importResult.ToString());
                        errorMessage = "导入数据出现错误，请查看日志！";
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                errorMessage = "SingleDownload提示:" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// joData is forwarded unchanged as the request; the reply is checked with parseCenterJson,
        /// unlike the business-level check used on the import result.
        /// </summary>
        public int downloadDicionary(JObject joData, UIProcessBar uiProcessBar, out string errorMessage)
        {
            errorMessage = "";
            int result = -1;
            try
            { 
                CenterBusiness business = new CenterBusiness();
                JObject downloadResult = business.DownDictionay(joData);
                if (JsonHelper.parseCenterJson(downloadResult, out errorMessage) == 0)
                {
                    DataImoport dataImoport = new DataImoport();
                    // The records to import are read from the reply's output.list path and parsed
                    // as a JSON array.
                    JArray ja = JArray.Parse(JsonHelper.getJsonValue(downloadResult, "output.list"));
                    JObject importResult = dataImoport.importDictinary(uiProcessBar, ja);
                    if (JsonHelper.parseBusinessJson(importResult, out errorMessage) == 0)
                    {
                        result = 0;
                    }
                    else
                    {
                        GlobalVariables.writeLog(importResult.ToString());
                        errorMessage = "导入数据出现错误，请查看日志！";
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                errorMessage = "downloadDicionary提示:" + ex.Message;
                return -1;
            }
        }
        /// <summary>
        /// Keeps downloading until the reported maximum version stops changing, so versions
        /// published during a run are also fetched.
        /// </summary>
        public int AutoDownload(int directoryType, UIProcessBar uiProcessBar, out string errorMessage)
        {
            int result = 0;
            errorMessage = "";
            try
            {
                // ends with 0 once a round leaves the version where it was, else on the first failure
                string lastVer = null;
                while (result == 0)
                {
                    IrisInterfaceService service = new IrisInterfaceService();
                    JObject versionResult = service.getDirectoryMaxVersionNO(directoryType);
                    // ver is read before the reply is checked, so a reply without
                    // result.MaxVersionNO throws and ends in -1 through the catch.
                    string ver = versionResult["result"]["MaxVersionNO"].ToString();
                    result = JsonHelper.parseBusinessJson(versionResult, out errorMessage);
                    // Example: round one gets "5" (lastVer is null) and downloads it; if the next
                    // query again reports "5", the loop returns 0; if it reports "6", that version
                    // is downloaded too.
                    if (result != 0 || ver == lastVer) return result;
                    lastVer = ver;
                    result = SingleDownload(ver, directoryType, uiProcessBar, out errorMessage);   
                }             
                return result;
            }


            catch (Exception ex)
            {
                // Unlike the other methods, this message carries no method-name prefix.
                errorMessage = ex.Message;
                return -1;
            }
        }
    }
}
