/*
 * Builds and sends directory download requests through a business DLL call. Each method fills a
 * "hospital" object from GlobalVariables and the caller's arguments, and wraps it as the single
 * element of a params array. It then adds interface info looked up by GlobalVariables.interfaceDr
 * and a fixed session array, and passes the serialized JSON to InvokeHelper.businessDLLInvoke
 * under "Download". Any exception is returned as error JSON from JsonHelper.getIrisExceptionJson
 * with code -1 rather than thrown.
 */
using DirectoryDownload.Helper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace DirectoryDownload.Business
{
    /// <summary>
    /// Holds no state: every value it sends comes from GlobalVariables, the method arguments or
    /// literals.
    /// </summary>
    class CenterBusiness
    {
        /// <summary>
        /// 下载(数据字典版)目录
        /// </summary>
        /// <param name="funNO">run接口id</param>
        /// <param name="ver">功能目录版本号</param>
        /// <returns></returns>
        public JObject DownDirecotry(string funNO,string ver)
        {
            // Failures anywhere in the request, including the interface lookup and the DLL invoke,
            // end up in the catch and come back as a JObject.
            try
            {
                dynamic joData = new JObject();
                joData.ver = ver;
                dynamic hospital = new JObject();
                hospital.hospitalDr = GlobalVariables.hospitalDr;
                hospital.hospitalName = GlobalVariables.hospitalName;
                // The request body carries interfaceDr_Download, while the interface info below is
                // looked up with interfaceDr, so the two ids can differ.
                hospital.InterfaceDr = GlobalVariables.interfaceDr_Download;
                hospital.InterfaceID = GlobalVariables.InterfaceID;
                hospital.businessType = "DirectoryDownload";
                hospital.funNO = funNO;
                hospital.operatorNO = GlobalVariables.operatorNO;
                hospital.operatorName = GlobalVariables.operatorName;
                hospital.data = joData;

                //获取需要下载的目录及文件接口
                IrisInterfaceService interfaceService = new IrisInterfaceService();
                JObject joInterface = interfaceService.getInterface(GlobalVariables.interfaceDr.ToString());
                // The backend receives params as an array even though only this one hospital
                // object is sent.
                JArray jaParam = new JArray();
                jaParam.Add(hospital);

                dynamic joParam = new JObject();
                joParam.businessType = "DirectoryDownload";
                joParam.hospitalDr = GlobalVariables.hospitalDr;
                joParam.InterfaceDr = GlobalVariables.interfaceDr;
                joParam.interfaceinfo = joInterface;
                joParam.code = ""; //安装前不需校验权限

                joParam.Add("params", JArray.FromObject(jaParam));
                // The session is a fixed literal array, not taken from any logged-in state.
                joParam.Add("session", JArray.Parse("[{\"userID\":\"555\",\"userCode\":\"200006\",\"userName\":\"测试用户\",\"locID\":\"292\",\"locDesc\":\"住院收费处\",\"groupID\":\"315\",\"groupDesc\":\"住院收费\",\"hospID\":\"63\",\"hospCode\":\"H20\",\"hospDesc\":\"示例机构\",\"langID\":\"1\",\"langDesc\":\"简体中文\",\"changeFlag\":\"N\",\"changeDesc\":\"\",\"lastLoginDate\":\"2022-04-25\",\"lastLoginTime\":\"16:37:46\",\"directorAuth\":\"N\",\"defaultMenuType\":\"1\",\"titleDesc\":\"\",\"path\":\"\",\"sessionID\":\"SESSION_ID\",\"language\":\"CN\",\"messageTime\":1}]"));

                InvokeHelper invokeHelper = new InvokeHelper();
                // The DLL result is returned unchanged; success or failure is read from that
                // JObject by the caller.
                return invokeHelper.businessDLLInvoke("Download", joParam.ToString());
            }
            catch (Exception ex)
            {
                // The message is prefixed with the method name so the error JSON shows which
                // download failed.
                return JsonHelper.getIrisExceptionJson(-1, "DownDirecotry:", ex.Message);
            }
        }

        /// <summary>
        /// 下载(数据字典版)目录
        /// </summary>
        /// <param name="joData"></param>
        /// <returns></returns>
        public JObject DownDictionay(JObject joData)
        {
            // Filled from either the success path or the catch path so the finally block can log
            // whichever result was produced.
            string hisResultJson = "";

            try
            {
                dynamic hospital = new JObject();
                hospital.hospitalDr = GlobalVariables.hospitalDr;
                hospital.hospitalName = GlobalVariables.hospitalName;
                hospital.InterfaceDr = GlobalVariables.interfaceDr_Download;
                GlobalVariables.writeLog("GlobalVariables.interfaceDr_Download:"+ GlobalVariables.interfaceDr_Download.ToString());

                hospital.InterfaceID = GlobalVariables.InterfaceID;
                hospital.businessType = "DictionayDownload";
                hospital.operatorNO = GlobalVariables.operatorNO;
                hospital.operatorName = GlobalVariables.operatorName;
                hospital.data = joData;


                JArray ja = new JArray();
                ja.Add(hospital);

                dynamic joParam = new JObject();
                // Assigned before the params array is built from ja below, so the request still
                // carries funNO "1901".
                hospital.funNO = "1901";
                joParam.code = "";


                IrisInterfaceService interfaceService = new IrisInterfaceService();
                // Uses interfaceDr, as DownDirecotry does, not the download-specific id logged
                // above.
                JObject joInterface = interfaceService.getInterface(GlobalVariables.interfaceDr.ToString());

                GlobalVariables.writeLog("joInterface:" + joInterface);

                // The session literal here is not the same one DownDirecotry sends.
                JArray jaSession = JArray.Parse("[{\"userID\":\"555\",\"userCode\":\"200006\",\"userName\":\"测试用户\",\"locID\":\"291\",\"locDesc\":\"门诊收费处\",\"groupID\":\"308\",\"groupDesc\":\"门诊收费\",\"hospID\":\"63\",\"hospCode\":\"H20\",\"hospDesc\":\"示例机构\",\"langID\":\"1\",\"langDesc\":\"简体中文\",\"changeFlag\":\"N\",\"changeDesc\":\"\",\"lastLoginDate\":\"2022-05-12\",\"lastLoginTime\":\"08:52:48\",\"directorAuth\":\"N\",\"defaultMenuType\":\"1\",\"titleDesc\":\"\",\"path\":\"/05100010\",\"sessionID\":\"SESSION_ID\",\"language\":\"CN\",\"messageTime\":1}]");
                joParam.Add("params", JArray.FromObject(ja));
                joParam.Add("interfaceinfo", joInterface);
                joParam.Add("session", jaSession);
                joParam.Add("businessType", "DictionayDownload");
                // This method sends the hospital id under "hospID", whereas DownDirecotry uses
                // "hospitalDr".
                joParam.Add("hospID", GlobalVariables.hospitalDr); 

                GlobalVariables.writeLog("jaSession:" + jaSession);
   

                InvokeHelper invokeHelper = new InvokeHelper();
                JObject result=  invokeHelper.businessDLLInvoke("Download", joParam.ToString());
                // Kept as a string only for the log in the finally block.
                hisResultJson= result.ToString();

                return result;
            }
            catch (Exception ex)
            {
                // The exception JSON is also serialized so the finally log records what the caller
                // received.
                JObject result = JsonHelper.getIrisExceptionJson(-1, "DownDictionay:", ex.Message);
                hisResultJson = result.ToString();

                return result;
            }
            finally
            {
                // Runs on both paths and logs the input joData beside the returned JSON.
                GlobalVariables.writeLog("DownDictionay1", joData.ToString(), hisResultJson);

            }

        }

    }
}
