// Stand-in for GMCrypto.Lib.SignUtil (GMCrypto is not served): the key-sorted text of a JSON message.
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GMCrypto.Lib
{
    public static class SignUtil
    {
        /// <summary>Compact JSON with every object's keys in ordinal order (arrays keep their order).</summary>
        public static string SortInput(JObject input)
        {
            return Sort(input).ToString(Formatting.None);
        }

        static JToken Sort(JToken token)
        {
            if (token is JObject jo)
                return new JObject(jo.Properties().OrderBy(p => p.Name, StringComparer.Ordinal).Select(p => new JProperty(p.Name, Sort(p.Value))));
            if (token is JArray ja)
                return new JArray(ja.Select(Sort));
            return token.DeepClone();
        }
    }
}
