/*
 * Builds and reads the JSON objects exchanged with the service layer. Requests take the shape
 * {"code": ..., "params": [...]}, and replies carry errorCode, errorMessage and result. The
 * builders return an error object in place of throwing. The parsers turn a reply's status fields
 * into an int code plus an out message, with -1 on any parse failure. getJsonValue reads a dotted
 * path from a reply as a string.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Windows.Forms;

namespace DirectoryDownload.Helper
{
    class JsonHelper
    {
        #region 创建装载服务入参的基本json

        /// <summary>
        /// 创建装载服务入参的基本json
        /// </summary>
        /// <param name="code">调用的内部方法</param>
        /// <param name="joParam">入参json</param>
        /// <returns>拼接好的入参</returns>
        public static JObject getIrisServiceInparamBaseJson(string code, JObject joParam)
        {
            try
            {
                // Assigning through dynamic adds a code property to the JObject.
                dynamic request = new JObject();
                request.code = code;

                JArray jaParam = new JArray();
                // A single parameter object is wrapped in a one-element array to fill the params
                // field.
                jaParam.Add(joParam);
                request.Add("params", JArray.FromObject(jaParam));

                return request;
            }
            catch (Exception exception)
            {
                // A failure comes back as an error object holding errorCode and errorMessage, so
                // callers must check the returned object instead of catching an exception.
                return getIrisExceptionJson(-1, "getIrisServiceInparamBaseJson:", exception.Message);
            }
        }

        /// <summary>
        /// 创建装载服务入参的基本json
        /// </summary>
        /// <param name="code">调用的内部方法</param>
        /// <param name="jaParams">入参json数组</param>
        /// <returns>拼接好的入参</returns>
        public static JObject getIrisServiceInparamBaseJson(string code, JArray jaParams)
        {
            try
            {
                dynamic request = new JObject();
                request.code = code;

                // The caller's array becomes the params value, letting several parameter objects
                // go out in one request.
                request.Add("params", JArray.FromObject(jaParams));

                return request;
            }
            catch (Exception exception)
            {
                return getIrisExceptionJson(-1, "getIrisServiceInparamBaseJson:", exception.Message);
            }
        }
        #endregion

        #region 创建服务异常 Json 串
        /// <summary>
        /// 创建服务异常 Json 串
        /// </summary>
        /// <param name="errorCode">错误代码</param>
        /// <param name="eventName">事件名称</param>
        /// <param name="errorMessage">错误信息</param>
        /// <returns>异常json</returns>
        public static JObject getIrisExceptionJson(int errorCode, string eventName, string errorMessage)
        {
            dynamic jo = new JObject();
            jo.errorCode = -1;
            // The message joins event name and text; for example eventName "getInterface:" and
            // message "timeout" give "getInterface:提示：timeout".
            jo.errorMessage = eventName + "提示：" + errorMessage;

            return jo;
        }
        #endregion

        #region 统一解析出接口返回的错误信息

        /// <summary>
        /// 统一解析出接口返回的错误信息
        /// </summary>
        /// <param name="json">接口返回的json</param>
        /// <param name="errorMsg">错误信息</param>
        /// <returns>错误代码</returns>
        public static int parseBusinessJson(JObject json, out string errorMsg)
        {
            try
            {
                int errorCode;

                errorMsg = "";
                // errorMessage is optional and leaves errorMsg empty when absent. errorCode is
                // required: if it is missing or not an integer, the catch returns -1 with the
                // exception text as errorMsg.
                if (json.Property("errorMessage") != null)
                {
                    errorMsg = (json["errorMessage"]).ToString();
                }

                errorCode = int.Parse((json["errorCode"]).ToString());

                return errorCode;
            }
            catch (Exception exception)
            {
                errorMsg = exception.Message;
                return -1;
            }
        }

        /// <summary>
        /// 统一解析出接口返回的错误信息
        /// </summary>
        /// <param name="json">中心返回的json</param>
        /// <param name="errorMsg">错误信息</param>
        /// <returns>infcode</returns>
        public static int parseCenterJson(JObject json, out string errorMsg)
        {
            try
            {
                errorMsg = "";
                // An infcode of 0 returns 0 with an empty errorMsg; only a nonzero infcode reads
                // err_msg.
                if (int.Parse((json["infcode"]).ToString()) != 0)
                {
                    errorMsg = (json["err_msg"]).ToString();
                }
                return int.Parse((json["infcode"]).ToString());
            }
            catch (Exception exception)
            {
                errorMsg = exception.Message;
                return -1;
            }
        }

        #endregion

        #region 创建接口返回数据Json串
        /// <summary>
        ///创建接口返回数据Json串
        /// </summary>
        /// <param name="errorCode">错误代码</param>
        /// <param name="errorMessage">错误信息</param>
        /// <param name="joResult">返回结果</param>
        /// <returns>返回数据json</returns>
        public static JObject getIrisReturnJson(int errorCode, string errorMessage, JObject joResult)
        {

            try
            {
                dynamic jo = new JObject();
                jo.errorCode = errorCode;
                jo.errorMessage = errorMessage;
                // The result is nested under result, so getJsonValue(jo, "result.data") reaches
                // the data inside it.
                jo.Add("result", JObject.FromObject(joResult));
                return jo;
            }
            catch (Exception exception)
            {
                return JsonHelper.getIrisExceptionJson(-1, "getIrisServiceInparamBaseJson:", exception.Message);
            }
        }
        #endregion

        #region 获取返回结果集指定属性值
        public static string getJsonValue(JObject jo, string jsonPath)
        {
            // The "$." prefix lets a dotted path such as "result.data" select
            // jo["result"]["data"].
            if (jo.SelectToken("$." + jsonPath) != null)
            {
                return (jo.SelectToken("$." + jsonPath)).ToString();
            }

            // A missing token is logged and returned as an empty string rather than null.
            GlobalVariables.writeLog(jsonPath + "属性值为空");
            return "";
        }
        #endregion
    }
}
