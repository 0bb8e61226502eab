/*
 * Declares a card data class whose Json.NET attributes map lowercase JSON keys onto camel-case
 * members. Also declares an attribute class that tags a target with a code, a name and a mode.
 */
using Newtonsoft.Json;

namespace DordaVik.Entity
{
    public class PersonCardInfo
    {
        /// <summary>
        /// Public field with no JsonProperty attribute, so Json.NET matches it by its own name.
        /// </summary>
        public string platformOrderNo;
        [JsonProperty("baseinfo")]
        public BaseInfo baseInfo { get; set; }
        [JsonProperty("insuinfo")]
        public InsuInfo[] insuInfo { get; set; }
        [JsonProperty("idetinfo")]
        public IdetInfo[] idetInfo { get; set; }
        [JsonProperty("cardecinfo")]
        public CardInfo cardInfo { get; set; }
    }
    public class TradeAttribute : System.Attribute
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public ModeEnum Mode { get; set; }
        public TradeAttribute(string code, string name, ModeEnum mode)
        {
            Code = code;
            Name = name;
            Mode = mode;
        }
        /// <summary>
        /// The two-argument form always sets Mode to ModeEnum.REST.
        /// </summary>
        public TradeAttribute(string code, string name)
        {
            Code = code;
            Name = name;
            Mode = ModeEnum.REST;
        }
    }
}
