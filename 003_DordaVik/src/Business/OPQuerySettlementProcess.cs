/*
 * Looks up the still-valid charge record (billType 1, ValidFlag 1) for the current hospital,
 * interface and settlement ID, and keeps its insured-area code in Global.pat for the later cancel
 * steps.
 */
using System;
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;

namespace DordaVik.Business
{
    class OPQuerySettlementProcess : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            // 注意：如果是将以前的交易取消，则这条查询的sql语句中情况查询条件validflag=1；如果是根据中心结算的结果取消，则需将该条件清空。
            //validflag=1表示该收费单据有效可用，一旦该结算信息退费，该字段置为0，避免多次退款（假设医保中心未真正退款，保证医保与HIS金额平衡）
            String cmd = "SELECT * FROM  BS_MedInsuSettlement WHERE billType = 1 and ValidFlag = 1 ";
            cmd += " AND Hospital_Dr=" + Global.inf.hospitalDr.ToString() + " AND Interface_Dr=" + Global.inf.interfaceDr.ToString();
            // Single quotes are doubled inside the SQL literal, so an ID of A'1 becomes 'A''1'; a
            // null settlID gives an empty literal.
            cmd += " AND SettlementID ='" + Global.pat.settlID?.Replace("'", "''") + "'";
            JObject param = new JObject();
            param.Add("sqlStr", cmd);
            JObject joQueryRtn = mIS.QuerySettlementInfo(param);
            Global.pat.insuplc_admdvs = JsonHelper.getDestValue(joQueryRtn, "result.data[0].insuplc_admdvs");
            outParam = JsonHelper.toJsonString(joQueryRtn);
            return Success();
        }

    }
}
