/*
 * Runs outpatient insurance charge and refund flows as chains of process steps, and reads the
 * patient card for the HIS side. OPSettlementService first sets the shared Global.operationType,
 * then passes the caller's JSON to a ProcessManager. For a charge, that manager holds
 * read-patient, registration, admission upload, fee upload, pre-settlement and settlement steps.
 * DisCharge chains the reverse path, from the settlement query to the HIS cancellation.
 * PatientService reads the card, converts the record through HisMainBusiness, fills the global
 * patient state and checks the name, returning 0 on success and -1 otherwise.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Business;
using DordaVik.Helper;
using DordaVik.Variables;
using System;

namespace DordaVik.Business
{
    partial class MIIrisServices
    {

    }

    class OPSettlementService : IChargeService
    {
        public string Charge(string operationType, JObject joInput)
        {
            // Stored in shared static state before Run, so the steps can read which operation
            // started the chain.
            Variables.Global.operationType = operationType;
            ProcessManager pm = new ProcessManager()
                .Add(new ReadPatientProcess())
                .Add(new OPRegProcess())
                .Add(new OPAdmUploadProcess())
                .Add(new OPFeeUploadProcess())
                .Add(new OPPreSettlementProcess())
                .Add(new OPSettlementProcess());
            return pm.Run(joInput);
        }

        public string DisCharge(JObject joParam)
        {
            ProcessManager pm = new ProcessManager()
                   .Add(new OPQuerySettlementProcess())//查询结算结果
                   .Add(new OPSettlementCancelProcess())//取消结算中心平台
                   .Add(new OPFeeUploadCancelProcess())//中心取消费用上传
                   .Add(new OPRegCancelProcess())//挂号撤销
                   .Add(new OPSettlementCancelHisProcess(true));//取消HIS的结算信息
            return pm.Run(joParam);
        }
    }



    class PatientService
    {
        protected HisMainBusiness hBus = new HisMainBusiness();
        protected InvokeHelper invoker = new InvokeHelper();
        /// <summary>
        /// Returns the card step's code unchanged; outParam is null when the step returns no data.
        /// </summary>
        public int readCard(out String outParam)
        {
            CallResult rtn = new ReadCardProcess().Process(null);
            outParam = rtn.PureData?.ToString();
            return rtn.Code;
        }


        public int readPatientInfo(out String outParam)
        {
            String patient = "";
            if (readCard(out outParam) != 0) { return -1; }
            patient = outParam;
            //插入一桩HIS患者信息到病人就诊信息表,并返回患者信息
            hBus.convertPatientInfo(patient, out outParam);
            String strMsg = "";
            if (hBus.setGlobalPatAfaterShowPatInfo(outParam, out strMsg) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "setGlobalPatAfaterShowPatInfo", strMsg).ToString();
                return -1;
            }
            //校验HIS与医保姓名是否一致
            if (hBus.checkName(Global.pat.name, out strMsg) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "校验HIS与医保姓名是否一致", strMsg).ToString();
                return -1;
            }
            return 0;
        }

    }
}
