/*
 * Base class for the business steps: each subclass implements Process for one interface call,
 * calls the service helpers created here, and ends by returning a CallResult built by one of the
 * methods below. The protected outParam string is shared state between these steps. Subclasses
 * write service output into it, and Success and Error(string) return it unchanged, while Exception
 * and IrisReturn replace it with newly built JSON first. A subclass must therefore leave outParam
 * holding the text it wants returned before it calls Success.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using System;

namespace DordaVik.Business
{
    /// <summary>
    /// 流水处理的抽象类。接口，业务点对点调用入口
    /// </summary>
    internal abstract class AbstractProcess
    {
        /// <summary>
        /// 传入实参
        /// </summary>
        public JObject OrginalInput { get; set; }
        /// <summary>
        /// 如果OutParam为空使用Orginal作为入参传到下层业务逻辑，Origin传到下游，只有被命名为Orgin的参数
        /// </summary>
        public bool UseOrginal { get; set; }
        /// <summary>
        /// 接口调用点对点
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public abstract CallResult Process(JObject input);

        /// <summary>
        /// Every process instance creates its own service and invoker objects when it is
        /// constructed.
        /// </summary>
        protected CenterBusiness cBus = new CenterBusiness();
        protected HisMainBusiness hBus = new HisMainBusiness();
        protected HisIrisServices hIS = new HisIrisServices();
        protected MIIrisServices mIS = new MIIrisServices();
        protected InvokeHelper invoker = new InvokeHelper();
        /// <summary>
        /// 流程输出的参数
        /// </summary>
        protected string outParam = "";

        #region 成功
        /// <summary>
        /// 返回包含“成功”提示的CallResult，code为0,message是成功,outParam为流程完成后输出的实参dataJson
        /// </summary>
        /// <returns></returns>
        protected CallResult Success()
        {
            return Success("成功");
        }
        /// <summary>
        /// 返回包含提示的CallResult，code为0,outParam为流程完成后输出的实参dataJson，message传入的参数msg决定
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        protected CallResult Success(string msg)
        {
            // Code 0 means success; outParam is passed through as it stands, so it holds whatever
            // the last step stored there, or "" if nothing did.
            return new CallResult(0, msg, outParam);
        }
        #endregion
        #region 失败
        protected CallResult Error(int code, string errMsg)
        {
            // The current outParam becomes the param, so the text a failed service call left there
            // is embedded in the exception JSON, which then replaces outParam.
            return Exception(code, errMsg, outParam);
        }
        /// <summary>
        /// 返回包含异常的CallResult对象，主要用于调用程序在try-catch中抛出的异常信息
        /// </summary>
        /// <param name="code"></param>
        /// <param name="errMsg"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        protected CallResult Exception(int code, string errMsg, string param)
        {
            // Overwrites outParam, so a later Success or Error call on the same instance returns
            // this exception JSON.
            outParam = JsonHelper.setExceptionJson(code, errMsg, param).ToString();
            return new CallResult(code, errMsg, outParam, param);
        }
        /// <summary>
        /// 返回异常信息，Code默认=-1
        /// </summary>
        /// <param name="errMsg"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        protected CallResult Exception(string errMsg, string param)
        {
            return Exception(-1, errMsg, param);
        }

        protected CallResult IrisReturn(string msg, JObject obj = null)
        {
            // The code is fixed at 0 whatever the message, and outParam is replaced with the
            // IRIS-format return value.
            outParam = JsonHelper.setIrisReturnValue(0, msg, obj).ToString();
            return new CallResult(0, msg, outParam, obj);
        }



        /// <summary>
        /// 返回一个只包含错误消息的CallResult,CallResult的Code为-1
        /// </summary>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        protected CallResult Error(string errMsg)
        {
            // Unlike Error(int, string), this builds no exception JSON and leaves outParam
            // unchanged.
            return new CallResult(-1, errMsg, outParam);
        }
        #endregion
    }
}
