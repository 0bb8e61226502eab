/*
 * Builds settlement process chains and runs them on the given JSON. Charge marks the global
 * patient record and then chains pre-settlement, exit and settlement steps. DisCharge chains a
 * settlement query and a cancellation.
 */
namespace DordaVik.Business
{
    using Helper;
    using Newtonsoft.Json.Linq;

    class IPSettlementService : IChargeService
    {
        #region IPSettlementService
        public string Charge(string operationType, JObject joInput)
        {
            // Both values are written to the shared global patient before any step is added;
            // DisCharge leaves them untouched.
            DordaVik.Variables.Global.pat.admType = 2;
            DordaVik.Variables.Global.pat.RYorCY = "2";

            ProcessManager pm = new ProcessManager()
                .Add(new IPPreSettlementProcess())   //1、预结算交易
                .Add(new IPExitProcess())
                .Add(new IPSettlementProcess(joInput));           //3、结算交易

            return pm.Run(joInput);
        }

        public string DisCharge(JObject joParam)
        {
            ProcessManager pm = new ProcessManager()
                .Add(new IPQuerySettlementProcess())    //1、查询结算交易
                .Add(new IPSettlementCancelProcess(joParam))  //2、结算撤销交易
            ;
            return pm.Run(joParam);
        }
        #endregion
    }
}
