/*
 * Runs an OPSettlementProcess on the given input, discards its result, then logs the input.
 */
namespace DordaVik.Business
{
    using Newtonsoft.Json.Linq;

    public class TestProcess
    {
        public void test(JObject joInput)
        {
            OPSettlementProcess process = new OPSettlementProcess();
            process.Process(joInput);

            DordaVik.Variables.Global.writeLog(joInput.ToString());
        }
    }
}
