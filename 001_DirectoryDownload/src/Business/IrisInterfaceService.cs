/*
 * Builds JSON requests for a remote hospital service and returns its replies as JObject. Each
 * method fills a dynamic JObject with identifiers, mostly from GlobalVariables, then sends it
 * through IrisServices or InvokeHelper. Most requests are wrapped with a service code by
 * JsonHelper.getIrisServiceInparamBaseJson, while the pagination query builds its own code, params
 * and pagination body. The version lookup and the pagination query catch exceptions and return an
 * error object with code -1, and the other three methods have no catch of their own.
 */
using DirectoryDownload.Helper;
using Newtonsoft.Json.Linq;
using System;
using System.Security.Principal;
using System.Windows.Forms;

namespace DirectoryDownload.Business
{
    class IrisInterfaceService
    {
        /// <summary>
        /// 获取最大目录版本号
        /// </summary>
        /// <param name="directoryType">目录类型</param>
        /// <returns></returns>
        public JObject getDirectoryMaxVersionNO(int directoryType)
        {
            try
            {
                dynamic paramJson = new JObject();
                paramJson.HospitalDr = GlobalVariables.hospitalDr;
                paramJson.InterfaceDr = GlobalVariables.interfaceDr_Download;
                // HisType is shifted up by one, so directoryType 0 is sent as 1, whereas
                // getDirectoryByPagination sends hisType unshifted.
                paramJson.HisType = directoryType + 1;
                JObject requestParam = JsonHelper.getIrisServiceInparamBaseJson("09010037", paramJson);
                IrisServices irisServices = new IrisServices();
                string result = irisServices.Invoke(requestParam.ToString());
                // A reply that is not valid JSON makes Parse throw, and the catch below turns that
                // into the -1 error object.
                return JObject.Parse(result);
            }
            catch (Exception ex)
            {
                return JsonHelper.getIrisExceptionJson(-1, "获取版本号异常：", ex.Message);
            }
        }

        /// <summary>
        /// 获取目录分页数据
        /// </summary>
        public JObject getDirectoryByPagination(int currentPage, int pageSize, string serviceCode, int directoryType, string directoryCode, string directoryName, int interfaceDr)
        {
            try
            {
                InvokeHelper invokeHelper = new InvokeHelper();
                //服务编码
                dynamic request = new JObject();
                // This body is assembled by hand: code holds the caller's service code, params
                // holds a one-element array of filter fields, and pagination holds a one-element
                // array of paging fields.
                request.code = serviceCode;
                //输入参数
                dynamic paramJson = new JObject();
                JArray paramList = new JArray();
                paramJson.HospitalDr = GlobalVariables.hospitalDr;
                paramJson.InterfaceDr = interfaceDr;
                paramJson.Code = directoryCode;
                paramJson.Name = directoryName;
                paramList.Add(paramJson);

                request.Add("params", JArray.FromObject(paramList));

                JArray pagination = new JArray();
                // paramJson is pointed at a fresh object so the paging fields below are kept out
                // of the filter object already placed in paramList.
                paramJson = new JObject();
                paramJson.pageSize = pageSize;
                paramJson.currentPage = currentPage;
                paramJson.sortColumn = "";
                paramJson.sortOrder = "";
                // The paging block also carries the directory type, unshifted here.
                paramJson.hisType = directoryType;
                pagination.Add(paramJson);

                request.Add("pagination", JArray.FromObject(pagination));
                return invokeHelper.invokeInsuService(request.ToString(), "getDirectoryByPagination");
            }
            catch (Exception ex)
            {
                return JsonHelper.getIrisExceptionJson(-1, "getDirectoryByPagination", ex.Message);
            }
        }
        
        /// <summary>
        /// 获取医院列表
        /// </summary>
        /// <returns></returns>
        public JObject getHospital()
        {
            dynamic paramJson = new JObject();
            paramJson.hospID = "";
            paramJson.logonHospID = "";
            // This and both getInterface overloads have no local catch, so any exception thrown
            // while building or sending the request reaches the caller.
            JObject requestParam = JsonHelper.getIrisServiceInparamBaseJson("05111001", paramJson);
            InvokeHelper invokeHelper = new InvokeHelper();
            return invokeHelper.invokeHISService(requestParam.ToString(), "获取医院列表");
        }

        /// <summary>
        /// 获取接口类型列表
        /// </summary>
        /// <returns></returns>
        public JObject getInterface()
        {
            dynamic paramJson = new JObject();
            paramJson.HospitalDr = GlobalVariables.hospitalDr;
            paramJson.InterfaceID = "";
            // This uses the same service code as the overload below and differs only in sending an
            // empty InterfaceID.
            JObject requestParam = JsonHelper.getIrisServiceInparamBaseJson("09010003", paramJson);
            InvokeHelper invokeHelper = new InvokeHelper();
            return invokeHelper.invokeInsuService(requestParam.ToString(), "获取接口信息");
        }

        /// <summary>
        /// 获取指定医院的接口信息
        /// </summary>
        /// <param name="interfaceID"></param>
        /// <returns></returns>
        public JObject getInterface(string interfaceID)
        {
            dynamic paramJson = new JObject();
            paramJson.HospitalDr = GlobalVariables.hospitalDr;
            paramJson.InterfaceID = interfaceID;
            JObject requestParam = JsonHelper.getIrisServiceInparamBaseJson("09010003", paramJson);
            InvokeHelper invokeHelper = new InvokeHelper();
            JObject json = invokeHelper.invokeInsuService(requestParam.ToString(), "获取接口信息");

            // The first entry of result.data is fetched as a string and parsed again, and a value
            // that is not a JSON object makes Parse throw out of this method.
            JObject interfaceInfo = JObject.Parse(JsonHelper.getJsonValue(json, "result.data[0]"));
            // Fixed operator fields are appended, and JObject.Add throws if the returned data
            // already has either key.
            interfaceInfo.Add("operatorNO", "0");
            interfaceInfo.Add("operatorName", "管理员");
            return interfaceInfo;
        }
    }
}
