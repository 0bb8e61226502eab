/*
 * Sends trades to the insurance centre. Each public method builds the request text with a
 * JsonHelper envelope builder and passes it to invokeCenterByMode. That method records the trade
 * number and URL on Global.curEvt, runs the sender that the factory returns for the mode, parses
 * the reply and logs both sides. A failed send or an unparsable reply comes back as an object with
 * infcode -1 and err_msg, not as an exception. Mobile-pay replies may also carry encData, and its
 * decrypted JSON is merged into the reply.
 */
using System;
using Newtonsoft.Json.Linq;
using DordaVik.Common;
using DordaVik.Variables;

namespace DordaVik.Helper
{
    partial class InvokeHelper
    {
        /// <summary>
        /// 调用中心交易：入参按交易编号组装中心信封，按交易的调用模式发送
        /// </summary>
        public JObject invokeCenterService(TradeEnum trade, JObject data)
        {
            string funNO = trade.GetCode();
            return invokeCenterByMode(funNO, trade.GetMode(), JsonHelper.setCenterInpar(funNO, data));
        }

        /// <summary>
        /// 手工交易：按输入的交易编号调用中心
        /// </summary>
        public JObject invokeCenterAgentService(string funNO, JObject data)
        {
            // A manual trade has no TradeEnum to supply a mode, so it always goes by REST.
            return invokeCenterByMode(funNO, ModeEnum.REST, JsonHelper.setCenterInpar(funNO, data));
        }

        /// <summary>
        /// 移动支付交易：入参加密发送，返回的encData解密后并入返回值
        /// </summary>
        public JObject invokeMPService(string funNO, string data)
        {
            JObject cenJson = invokeCenterByMode(funNO, ModeEnum.REST, JsonHelper.setMPCenterInpar(funNO, data));
            string encData = cenJson.getDestValue("encData");
            // Merge writes the decrypted fields onto the reply, and a field present in both takes
            // the decrypted value. When the plain text is not JSON, only message is set and the
            // reply is otherwise returned unchanged.
            if (!string.IsNullOrEmpty(encData))
            {
                string plain = new EncryptHelper().decrypt(encData);
                try
                {
                    cenJson.Merge(JObject.Parse(plain));
                }
                catch (Exception ex)
                {
                    cenJson["message"] = "解密返回数据失败：" + ex.Message;
                }
            }
            return cenJson;
        }

        private JObject invokeCenterByMode(string funNO, ModeEnum mode, string inParam)
        {
            JObject cenJson;
            string outParam = "", errMsg = "";
            Global.curEvt.funNo = funNO;
            // For trade 1101 the URL becomes centerURL followed by /hsa-fsi-1101.
            Global.curEvt.URL = Global.inf.centerURL + "/hsa-fsi-" + funNO;
            try
            {
                new InvokeCenterFactory().create(mode).Business(inParam, ref outParam, ref errMsg);
                cenJson = JObject.Parse(outParam);
            }
            catch (Exception ex)
            {
                cenJson = new JObject();
                cenJson.Add("infcode", -1);
                // When the sender filled errMsg through its ref parameter, that text is used in
                // place of the exception message.
                cenJson.Add("err_msg", "invokeCenterService(" + funNO + "):" + (errMsg != "" ? errMsg : ex.Message));
            }
            // This runs on both the success and the failure path, so every call is logged,
            // including the synthetic infcode -1 reply.
            Global.writeLog(funNO + "(" + Global.curEvt.URL + ")", JsonHelper.Compress(inParam), cenJson.ToString());
            saveCenterLog(inParam, JsonHelper.Compress(cenJson));
            return cenJson;
        }
    }
}
