/*
 * Supplies fixed code-to-label choices for drop-down lists, plus an item type that pairs display
 * text with a value. Each method builds a new dictionary on every call, keyed by the code to
 * submit, with the label to show as its value.
 */
using System.Collections.Generic;

namespace DordaVik.Helper
{
    /// <summary>
    /// 下拉列表
    /// </summary>
    class DropHelper
    {
        /// <summary>
        /// A ComboBox without a DisplayMember shows Text, because ToString returns it; Value
        /// carries the code. An item with no Text shows nothing.
        /// </summary>
        public class ComboBoxItem
        {
            public string Text
            {
                get { return _text; }
                set { this._text = value; }
            }

            public object Value
            {
                get { return _value; }
                set { this._value = value; }
            }

            public override string ToString()
            {
                return this._text;
            }

            private string _text = null;
            private object _value = null;
        }



        /// <summary>
        /// 证件类型
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> CredentialType()
        {
            // Codes are kept as strings, so leading zeros survive. Dictionary.Add throws on a
            // duplicate key, so each code may appear only once in each list.
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("02", "居民身份证");
            dict.Add("03", "社保卡");
            return dict;
        }

        /// <summary>
        /// 慢特病种
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> DiseName()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("M07000", "痛风");
            dict.Add("M07807", "慢性肾脏病");
            dict.Add("M01703", "甲状腺毒性心脏病");
            dict.Add("M07200", "强直性脊柱炎");
            return dict;
        }

        /// <summary>
        /// 业务类型
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> BizType()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("1", "一类门特");
            dict.Add("2", "二类门特");
            return dict;
        }

        /// <summary>
        /// 二级机构
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> Medinsinfo()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("2399001000058", "示例医疗机构甲");
            dict.Add("3100001000345", "示例医疗机构乙");
            return dict;
        }
    }
}
