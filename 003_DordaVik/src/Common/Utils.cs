/*
 * Gathers static helpers that read the current patient and institution from Global: region codes
 * and the local-or-remote checks built on them, the visit certificate number, timestamps and trade
 * numbers, a Yes/No prompt, sample envelopes for mapping setup, and response conversion with
 * optional decryption. Wrapper and removeWrapper return their argument unchanged, so wrapping and
 * unwrapping have no effect.
 */
using System;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;

namespace DordaVik.Common
{
    /// <summary>
    /// 公共方法：参保地判断、证件号、时间与流水号、入参包裹
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// 参保地区划(未取到参保地时为就医地)
        /// </summary>
        public static string GetInsuCode()
        {
            // Falls back to the institution's area code when the patient's insured region is null
            // or empty, so the prefix checks below then compare the area code with itself.
            return string.IsNullOrEmpty(Global.pat.insuplc_admdvs) ? Global.inf.areaCode : Global.pat.insuplc_admdvs;
        }

        /// <summary>
        /// 定点医药机构编号
        /// </summary>
        public static string GetInsuOrgCode()
        {
            return Global.inf.hospitalNO;
        }

        /// <summary>
        /// 异地(参保地与就医地前4位不同)
        /// </summary>
        public static bool isOtherCity()
        {
            return !SamePrefix(4);
        }

        /// <summary>
        /// 跨省(参保地与就医地前2位不同)
        /// </summary>
        public static bool isOtherProvice()
        {
            return !SamePrefix(2);
        }

        private static bool SamePrefix(int len)
        {
            string insu = GetInsuCode() ?? "", area = Global.inf.areaCode ?? "";
            // Both codes need at least len characters, or the result is false and the caller
            // reports a different region; e.g. 440300 against 440100 matches on 2 characters but
            // not on 4, so isOtherCity is true and isOtherProvice is false.
            return insu.Length >= len && area.Length >= len && insu.Substring(0, len) == area.Substring(0, len);
        }

        /// <summary>
        /// 就诊凭证编号：身份证号末位x统一为大写(true)或原样(false)
        /// </summary>
        public static string ConvertMdtrtcertNo(bool upper)
        {
            string no = Global.pat.mdtrtcertNO ?? "";
            return upper ? no.ToUpper() : no;
        }

        /// <summary>
        /// 住院号(HIS就诊Dr去空格)
        /// </summary>
        public static string convertAdmDr(string admDr)
        {
            return (admDr ?? "").Trim();
        }

        public static string GetShortDateTimeNow()
        {
            return DateTime.Now.ToString("yyyy-MM-dd");
        }

        public static string GetDateTimeNow()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 交易流水号：机构编号+时间(yyyyMMddHHmmssffff)
        /// </summary>
        public static string GetTradeNo()
        {
            // The time part adds 18 digits after the institution number, ending in four digits of
            // fractional seconds.
            return Global.inf.hospitalNO + DateTime.Now.ToString("yyyyMMddHHmmssffff");
        }

        public static bool Confirm(string message)
        {
            return MessageBox.Show(message, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        /// <summary>
        /// 映射配置的样例数据：入参取该交易的中心入参信封，出参取中心返回结构
        /// </summary>
        public static string MockData(bool inputFlag, string tradeName)
        {
            JObject data = new JObject { ["data"] = new JObject() };
            if (inputFlag)
                return JObject.Parse(JsonHelper.setCenterInpar(tradeName, data)).ToString();
            return new JObject { ["infcode"] = "0", ["err_msg"] = "", ["output"] = data }.ToString();
        }

        /// <summary>
        /// 入参包裹(中心入参原样发送)
        /// </summary>
        public static JObject Wrapper(JObject data)
        {
            return data;
        }

        /// <summary>
        /// 去除包裹(与Wrapper对应，原样返回)
        /// </summary>
        public static JObject removeWrapper(JObject data)
        {
            return data;
        }

        /// <summary>
        /// 转换返回值：result为密文时先解密再转为T
        /// </summary>
        public static T ConvertResponse<T>(TradeEnum trade, JObject joRtn, bool decrypt)
        {
            // Works on a deep copy so joRtn keeps its ciphertext; only a string-typed result is
            // decrypted, and the plaintext must be valid JSON or JToken.Parse throws.
            JObject jo = (JObject)joRtn.DeepClone();
            if (decrypt && jo["result"] != null && jo["result"].Type == JTokenType.String)
            {
                string plain = new EncryptHelper().decrypt(jo["result"].ToString());
                Global.writeLog(trade.GetCode() + "【解密返回】:\r\n" + plain);
                jo["result"] = JToken.Parse(plain);
            }
            return jo.ToObject<T>();
        }
    }
}
