/*
 * Ignores its input and returns success carrying outParam, which is still empty.
 */
using Newtonsoft.Json.Linq;

namespace DordaVik.Business
{
    internal class IdentityVerifyProcess : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            return Success();
        }
    }
}
