/*
 * Holds value functions that turn an object into a formatted string, plus a lookup that returns
 * either a value saved by SaveToExpand or the value at a field path walked from Global. Saved
 * values live in one static dictionary shared by every caller, so a key saved earlier is seen by
 * each later lookup.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using DordaVik.Variables;

namespace DordaVik.Common
{
    /// <summary>
    /// JsonMapper按名称反射调用的取值表达式
    /// </summary>
    public static class ExpressionEvaluator
    {
        /// <summary>
        /// A key saved here takes precedence over a Global field path with the same name in
        /// GlobaVariables.
        /// </summary>
        private static readonly Dictionary<string, object> expand = new Dictionary<string, object>();

        public static string ShortDate(object value)
        {
            // Throws if value is null or if its text does not parse as a date.
            return Convert.ToDateTime(value.ToString()).ToString("yyyy-MM-dd");
        }

        public static string NoSplitDate(object value)
        {
            return Convert.ToDateTime(value.ToString()).ToString("yyyyMMdd");
        }

        public static string ConvertToString(object value)
        {
            return value?.ToString();
        }

        /// <summary>
        /// 全局变量：SaveToExpand保存的键，或Global的字段路径，如 pat.name、inf.hospitalNO
        /// </summary>
        public static string GlobaVariables(object name)
        {
            string key = name?.ToString() ?? "";
            if (expand.TryGetValue(key, out object saved)) return saved?.ToString();
            object current = null;
            Type type = typeof(Global);
            foreach (string part in key.Split('.'))
            {
                FieldInfo field = type.GetField(part, BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance);
                if (field == null) return null;
                current = field.GetValue(current);
                if (current == null) return null;
                type = current.GetType();
            }
            return current?.ToString();
        }

        public static void SaveToExpand(string key, object value)
        {
            expand[key] = value;
        }
    }
}
