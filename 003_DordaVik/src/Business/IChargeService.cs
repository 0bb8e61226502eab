/*
 * Declares two calls that take JSON input and return string results.
 */
using Newtonsoft.Json.Linq;

namespace DordaVik.Business
{
    public interface IChargeService
    {
        string Charge(string operationType, JObject joInput);
        string DisCharge(JObject joParam);
    }
}
