/*
 * Holds a reply as an errorCode string together with a result of any type.
 */
namespace DordaVik.Helper
{
    public static partial class JsonHelper
    {
        /// <summary>
        /// Iris返回值：errorCode与result
        /// </summary>
        public class Response
        {
            public string errorCode { get; set; }
            public object result { get; set; }
        }
    }
}
