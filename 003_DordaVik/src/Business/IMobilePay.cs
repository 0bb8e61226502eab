/*
 * Declares seven operations, each taking one string and returning a JObject; with no access
 * modifier, the interface is visible only inside this assembly.
 */
using Newtonsoft.Json.Linq;

namespace DordaVik.Business
{
    interface IMobilePay
    {
        JObject parseEcCode(string inParam);
        JObject uploadFeeDetails(string inParam);
        JObject payOrder(string inParam);
        JObject cancelPay(string inParam);
        JObject orderNotify(string inParam);
        JObject orderQuery(string inParam);
        JObject payNotify(string inParam);
    }
}
