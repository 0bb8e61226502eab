/*
 * Sends electronic credential (电子凭证) requests for the current operator and hospital. ECQuery and
 * faceAuth each fill an ECTokenData. callECQuery wraps it in an ECTokenInput with a transaction
 * type, serializes it and passes it to CardReader.ReadECToken at the URL in Global.inf.ecURL.
 * call1162 instead sends the wrapped data to the central service under TradeEnum.ReadECToken.
 * Results use 0 for success and -1 for failure, with the reply or error text in an out string, and
 * failures are logged through Global.writeLog.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Entity;
using DordaVik.Helper;
using DordaVik.Variables;
using System;

namespace DordaVik.Common
{
    class ECTokenReader
    {
        public static int ECQuery(string EcCertDecodeType,out string sOutPar)
        {
            Random rd = new Random();
            int randomkey = rd.Next();
            string outBizNo = DateTime.Now.ToString("yyyyMMddHHmmsss")
                                    + Global.inf.hospitalNO
                                    + randomkey.ToString().Substring(0, 5);

            // Operator, office and business type are read from the shared Global state, so that
            // state must be filled in before the query is made.
            var eCToken = new DordaVik.Common.ECTokenData
            {
                orgId = Global.inf.hospitalNO,
                operatorId = Global.user.ID,
                operatorName = Global.user.name,
                officeId = Global.user.officeID,
                officeName = Global.user.officeName,
                businessType = Global.businessType,
            };
            sOutPar = "";
            // Returns whatever callECQuery returns: the card reader's own status, or -1 when the
            // call throws.
            return callECQuery(eCToken, "ec.query", out sOutPar);
        }


        public static void faceAuth(out string outParam, string bizNo)
        {
            // Only outBizNo and an empty extData are set. orgId stays null here, so the wrapper
            // built in callECQuery also carries a null orgId.
            var eCToken = new DordaVik.Common.ECTokenData
            {
                outBizNo = bizNo,
                extData = ""
            };
            // The status code is dropped. Callers see only outParam, which holds either the reply
            // or the exception message.
            callECQuery(eCToken, "cn.nhsa.ec.auth", out outParam);
        }


        private static JObject getECTokenInput(ECTokenData eCToken)
        {
            ECTokenInput EInput = new ECTokenInput();
            EInput.data= eCToken;
          // Only data is set on the wrapper. Serializing and then reparsing turns the typed object
          // into the JObject that invokeCenterService takes.
          return   JObject.Parse(JsonHelper.toJsonString(EInput));
        }


        private static int call1162(ECTokenData eCToken,out string sOutPar)
        {
           
            InvokeHelper helper = new InvokeHelper();
            JObject EInput=getECTokenInput(eCToken);
            var outjson = helper.invokeCenterService(TradeEnum.ReadECToken, EInput);
            var outerrmsg = "";
            sOutPar = "";
            // A nonzero result from parseCenterRtnValue is logged with its message and reported as
            // -1 with an empty sOutPar. On success the whole reply JSON is returned as text.
            if (JsonHelper.parseCenterRtnValue(outjson, out outerrmsg) != 0)
            {
                Global.writeLog("获取电子凭证信息失败：" + outerrmsg);
                return -1;
            }
            sOutPar =outjson.ToString();
            return 0;
        }


        private static int callECQuery(ECTokenData eCToken, string transType, out string sOutPar)
        {
            // orgId is copied up from the data, so it appears both on the wrapper and inside data.
            var tmpInput = new ECTokenInput
            {
                orgId = eCToken.orgId,
                transType = transType,
                data = eCToken,
                extra = ""
            };

            sOutPar = "";
            try
            {
                CardReader cardReader = new CardReader();
                return cardReader.ReadECToken(Global.inf.ecURL, JsonHelper.toJsonString(tmpInput), out sOutPar);
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown while creating the reader, becomes -1 with
                // its message in sOutPar and a log entry naming the URL.
                sOutPar = ex.Message;
                DordaVik.Variables.Global.writeLog("调用电子凭证【" + DordaVik.Variables.Global.inf.ecURL + "】异常:" + ex.Message);
            }
            return -1;
        }

      
    }

    class ECTokenInput
    {
        /// <summary>
        /// 医药机构编号
        /// </summary>
        public string orgId { get; set; }
        /// <summary>
        /// 交易类型
        ///query（二维码展示）
        ///ec.query（电子凭证所有二维码消息服务）
        ///cn.nhsa.ec.auth（获取人脸核身信息）
        ///cn.nhsa.ec.person.info.get（可通过电子凭证获取的个人信息）
        /// </summary>
        public string transType { get; set; }
        /// <summary>
        /// 操作参数
        /// </summary>
        public ECTokenData data { get; set; }
        /// <summary>
        /// 附加数据
        /// </summary>
        public string extra { get; set; }
    }

    class ECTokenData
    {
        /// <summary>
        /// 医药机构编号
        /// </summary>
        public string orgId { get; set; }
        /// <summary>
        /// 业务类型
        /// </summary>
        public string businessType { get; set; }
        /// <summary>
        /// 操作员编号
        /// </summary>
        public object operatorId { get; set; }
        /// <summary>
        /// 操作员名称
        /// </summary>
        public string operatorName { get; set; }
        /// <summary>
        /// 科室编码
        /// </summary>
        public string officeId { get; set; }
        /// <summary>
        /// 科室名称
        /// </summary>
        public string officeName { get; set; }
        /// <summary>
        /// 交易流水号
        /// </summary>
        public string outBizNo { get; set; }
        /// <summary>
        /// 人脸核身流水号
        /// </summary>
        public string authNo { get; set; }
        /// <summary>
        /// 设备类型
        /// 0：自助查询终端
        /// 1：自助挂号终端
        /// 2：智慧门诊服务终端
        /// 3：定点医药机构PC端
        /// </summary>
        public string deviceType { get; set; }
        /// <summary>
        /// 附加数据 
        /// </summary>
        public string extData { get; set; }

        

    }

    
}
