using Newtonsoft.Json.Linq;
using DirectoryDownload.Helper;
using Sunny.UI;
using System;

namespace DirectoryDownload.Business
{
    class HisBusiness
    {
        public int SingleDownload(string ver, int directoryType, UIProcessBar uiProcessBar, out string errorMessage)
        {
            String filePath = String.Empty;
            errorMessage = "";
            int result = -1;
            string directoryCode="";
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
                JObject _joData = business.DownDirecotry(directoryCode, ver);
                if (JsonHelper.parseBusinessJson(_joData, out errorMessage) == 0)
                { 
                    filePath = _joData["filePath"].ToString();
                    DataImoport dataImoport = new DataImoport();
                    JObject _joResult = dataImoport.importDataToIrisByTxt(filePath, 50, directoryType+1,uiProcessBar);
                    if (JsonHelper.parseBusinessJson(_joResult, out errorMessage) == 0)
                    {
                        result = 0;
                    }
                    else
                    {
                        GlobalVariables.writeLog(_joResult.ToString());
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

        public int downloadDicionary(JObject joData, UIProcessBar uiProcessBar, out string errorMessage)
        {
            errorMessage = "";
            int result = -1;
            try
            { 
                CenterBusiness business = new CenterBusiness();
                JObject _joData = business.DownDictionay(joData);
                if (JsonHelper.parseCenterJson(_joData, out errorMessage) == 0)
                {
                    DataImoport dataImoport = new DataImoport();
                    JArray ja = JArray.Parse(JsonHelper.getJsonValue(_joData, "output.list"));
                    JObject _joResult = dataImoport.importDictinary(uiProcessBar, ja);
                    if (JsonHelper.parseBusinessJson(_joResult, out errorMessage) == 0)
                    {
                        result = 0;
                    }
                    else
                    {
                        GlobalVariables.writeLog(_joResult.ToString());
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
                    JObject _joResult = service.getDirectoryMaxVersionNO(directoryType);
                    string ver = _joResult["result"]["MaxVersionNO"].ToString();
                    result = JsonHelper.parseBusinessJson(_joResult, out errorMessage);
                    if (result != 0 || ver == lastVer) return result;
                    lastVer = ver;
                    result = SingleDownload(ver, directoryType, uiProcessBar, out errorMessage);   
                }             
                return result;
            }


            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return -1;
            }
        }
    }
}
