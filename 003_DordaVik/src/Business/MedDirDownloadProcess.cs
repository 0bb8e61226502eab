using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;
using Sunny.UI;
using System;

namespace DordaVik.Business
{
    /// <summary>
    /// Downloads insurance directories by type from the insurance centre and imports them into the
    /// hospital data; the public entry points are AutoDownload and SingleDownload.
    /// </summary>
    internal class MedDirDownloadProcess : AbstractProcess
    {
        public event EventHandler<string> VerChangeEvent;

        public override CallResult Process(JObject input)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Returns 0 on success, the version query's error code when that query fails, and -1 on a
        /// failed round or any exception; errorMessage always holds the text of the last step that ran.
        /// </summary>
        public int AutoDownload(int directoryType, UIProcessBar uiProcessBar, out string errorMessage)
        {
            int iret = 0;
            errorMessage = "";

            #region 自动下载字典
            try
            {
                #region 保持循环
                // Keeps downloading while each round returns 0 and moves the version on; the loop
                // ends with 0 once a round leaves the version where it was, or when a version
                // query, download or import fails or an exception is thrown.
                string lastVer = null;
                while (iret == 0)
                {
                    //1.获取产品库最新字典数据
                    JObject joVerNo = mIS.getDirectoryMaxVersionNO(directoryType);
                    // Throws if "result" or "MaxVersionNO" is missing; the catch below then turns
                    // that into -1.
                    string ver = joVerNo["result"]["MaxVersionNO"].ToString();

                    //1.1、将版本号显示
                    if (!string.IsNullOrEmpty(ver) && VerChangeEvent != null)
                        VerChangeEvent(this, ver);

                    //2、解析返回值
                    iret = JsonHelper.parseIrisRtnValue(joVerNo, out errorMessage);
                    if (iret != 0 || ver == lastVer)
                        break;
                    lastVer = ver;

                    //3、下载一个支持的最大字典
                    iret = SingleDownload(ver, directoryType, uiProcessBar, out errorMessage);
                }
                return iret;
                #endregion
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return -1;
            }
            #endregion

        }

        /// <summary>
        /// 下载一个字典，成功返回0
        /// </summary>
        /// <param name="ver"></param>
        /// <param name="directoryType"></param>
        /// <param name="uiProcessBar"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public int SingleDownload(string ver, int directoryType, UIProcessBar uiProcessBar, out string errorMessage)
        {
            #region 下载一个字典
            string filePath = string.Empty;
            errorMessage = "";
            int iret = -1;
            // DictionaryDownload stays the trade for type 8 and for any type not listed below.
            TradeEnum enumCenterInvoke = TradeEnum.DictionaryDownload;
            //获取医院维护的最大医保版本数据
            switch (directoryType)
            {
                case 0:
                    enumCenterInvoke = TradeEnum.CMDirectory;
                    break;
                case 1:
                    enumCenterInvoke = TradeEnum.MedicalServiceDirectory;
                    break;
                case 2:
                    enumCenterInvoke = TradeEnum.MaterialDirectory;
                    break;
                case 3:
                    enumCenterInvoke = TradeEnum.DiseaseDiagDirectory;
                    break;
                case 4:
                    enumCenterInvoke = TradeEnum.OperationDirectory;
                    break;
                case 5:
                    enumCenterInvoke = TradeEnum.OPSDiseaseDirectory;
                    break;
                case 6:
                    enumCenterInvoke = TradeEnum.DRGDiseaseDirectory;
                    break;
                case 7://日间手术病种
                    enumCenterInvoke = TradeEnum.DayOperationDiseaseDirectory;
                    break;
                case 8://重症监护
                    break;
                case 9://中药饮片
                    enumCenterInvoke = TradeEnum.CMPiecesDirectory;
                    break;
                case 10://医药机构自建药品
                    enumCenterInvoke = TradeEnum.MedOrgSelfDrug;
                    break;

            }
            try
            {
                //提交中心获取最新的医保字典数据
                JObject joCenter = hBus.DownloadDirectory(enumCenterInvoke, ver);
                if (JsonHelper.parseIrisRtnValue(joCenter, out errorMessage) == 0)
                {
                    filePath = joCenter["filePath"].ToString();
                    //4、导入医保字典数据
                    /*
                     **0	医保字典
                    1	医疗服务项目
                    2	医用耗材
                    3	疾病诊断
                    4	手术操作
                    5	门诊慢特病疾病
                    6	DRG
                    7	日间手术病种
                     */
                    DataImoport di = new DataImoport();
                    // The import side counts types one higher than directoryType, so type 0 is
                    // imported as 1; 30 is passed through unchanged.
                    JObject joImportCenter = di.importDataToIrisByTxt(filePath, 30, directoryType + 1, uiProcessBar);//字典类型，差一
                    if (JsonHelper.parseIrisRtnValue(joImportCenter, out errorMessage) == 0)
                    {
                        iret = 0;
                    }
                    else
                    {
                        Global.writeLog(joImportCenter.ToString());
                        errorMessage = "导入数据出现错误，请查看日志！";
                    }
                }
                // Stays -1 when the centre call fails, and errorMessage then holds the centre's
                // parse message.
                return iret;
            }
            catch (Exception ex)
            {
                errorMessage = "SingleDownload提示:" + ex.Message;
                return -1;
            }
            #endregion
        }
    }
}
