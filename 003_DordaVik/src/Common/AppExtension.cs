/*
 * Reads the TradeAttribute metadata attached to TradeEnum members by reflection, and adds small
 * helpers for Newtonsoft JToken and JObject values. GetCode, GetName and GetMode each look up the
 * enum member's field by its name and pass it to getAttribute, which returns the attribute only
 * when exactly one is present. GetByCode works the other way, from a code string back to a member.
 * The JSON helpers turn null tokens into empty or zero values, wrap raw reply text in a return
 * object, and add keys without overwriting existing ones.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Entity;
using DordaVik.Helper;
using System;
using System.Linq;
using System.Reflection;

namespace DordaVik.Common
{
    public static class AppExtension
    {
        /// <summary>
        /// 业务类型取Code值
        /// </summary>
        /// <param name="tradeEnum"></param>
        /// <returns></returns>
        public static string GetCode(this TradeEnum tradeEnum)
        {
            System.Type type = tradeEnum.GetType();
            // tradeEnum.ToString() gives a field name only for a defined single value. For any
            // other value GetField finds nothing, and the null field makes the result null.
            System.Reflection.FieldInfo field = type.GetField(tradeEnum.ToString());
            return getFieldCode(field);
        }


        /// <summary>
        /// 取业务类型名称（TradeAttribute中）
        /// </summary>
        /// <param name="tradeEnum"></param>
        /// <returns></returns>
        public static string GetName(this TradeEnum tradeEnum)
        {
            System.Type type = tradeEnum.GetType();
            System.Reflection.FieldInfo field = type.GetField(tradeEnum.ToString());
            return getFieldName(field);
        }

        /// <summary>
        /// 获取业务调用模式（自配置属性中）
        /// </summary>
        /// <param name="tradeEnum"></param>
        /// <returns></returns>
        public static ModeEnum GetMode(this TradeEnum tradeEnum)
        {
            System.Type type = tradeEnum.GetType();
            System.Reflection.FieldInfo field = type.GetField(tradeEnum.ToString());
            TradeAttribute ta = getAttribute(field);
            // Members without exactly one TradeAttribute fall back to REST.
            if (ta != null) return ta.Mode;
            return ModeEnum.REST;
        }

        /// <summary>
        /// 通过字段属性中的Code取对应字段
        /// </summary>
        /// <param name="tradeEnum"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        public static TradeEnum GetByCode(this TradeEnum tradeEnum, string code)
        {
            System.Type type = tradeEnum.GetType();
            // Fields without a TradeAttribute give a null Code, which never equals the code, so
            // they are skipped.
            FieldInfo[] fis = type.GetFields();
            foreach (FieldInfo fi in fis)
            {
                TradeAttribute ta = getAttribute(fi);
                // code must not be null, because Equals is called on it. The first field that
                // GetFields lists with a matching Code wins, so a duplicated Code always resolves
                // to that field.
                if (code.Equals(ta?.Code))
                {
                    // Enum members are static fields, so GetValue ignores the instance passed to
                    // it; tradeEnum only supplies the type.
                    return (TradeEnum)fi.GetValue(tradeEnum);
                }
            }
            return TradeEnum.DEFAULT;
        }

        /// <summary>
        /// 获取字段的TradeAttribute属性
        /// </summary>
        /// <param name="fd">字段</param>
        /// <returns></returns>
        private static TradeAttribute getAttribute(FieldInfo fd)
        {
            TradeAttribute ta = null;
            if (fd == null)
            {
                return ta;
            }
            object[] objArr = fd.GetCustomAttributes(typeof(TradeAttribute), false);
            // Returns null both when the attribute is missing and when more than one is attached.
            if (objArr != null && objArr.Length == 1)
            {
                ta = objArr.Single() as TradeAttribute;
                return ta;
            }
            return ta;
        }


        public static string Text(this JToken jtoken)
        {
            if (null == jtoken) return string.Empty;
            return jtoken.ToString();
        }

        /// <summary>
        /// Text that does not start with "{", including null or empty text, is handed to
        /// JsonHelper.setIrisReturnValue with -1 and the raw text. JSON that already has an
        /// errorCode key is returned unchanged, and any other object is wrapped with 0 and an empty
        /// message. For example, "timeout" goes out under -1, while {"a":1} is wrapped under 0.
        /// </summary>
        public static string ParseReturnObject(this string text)
        {
            if (string.IsNullOrEmpty(text) || !text.StartsWith("{"))
            {

                return JsonHelper.setIrisReturnValue(-1, text, null).ToString();
            }
            else
            {
                // Text that starts with "{" but is not valid JSON makes JObject.Parse throw out of
                // this method.
                var obj = JObject.Parse(text);
                if (obj.ContainsKey("errorCode")) return text;
                return JsonHelper.setIrisReturnValue(0, "", obj).ToString();
            }
        }

        public static int Int(this JToken jtoken)
        {
            // A null token reads as 0. A token whose text is not an integer makes int.Parse throw.
            if (null == jtoken) return 0;
            else return int.Parse(jtoken.ToString());
        }

        private static string getFieldCode(FieldInfo fd)
        {
            TradeAttribute ta = getAttribute(fd);
            return ta?.Code;
        }

        private static string getFieldName(FieldInfo fd)
        {
            TradeAttribute ta = getAttribute(fd);
            return ta?.Name;
        }

        public static JObject Extend(this JObject jObject, string key, object value)
        {
            // An existing key keeps its value, so the first Extend for a key wins. A null object
            // is returned as null.
            if (jObject != null && !jObject.ContainsKey(key))
            {
                jObject.Add(key, new JValue(value));
            }
            return jObject;
        }

    }
}
