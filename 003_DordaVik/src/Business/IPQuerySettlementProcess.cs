/*
 * Looks up this patient's newest inpatient settlement row on the platform, filtered by hospital,
 * admission and visit ID. Its insurance area and settlement ID are copied into Global.pat.
 */
using DordaVik.Helper;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using System;
using System.Windows.Forms;
using Newtonsoft.Json;
using DordaVik.Common;

namespace DordaVik.Business
{
    /// <summary>
    /// 根据患者ADM从中心上传结算列表中读取该患者的话最后SettlementID为门特确认备案使用
    /// </summary>
    class IPQuerySettlementProcess : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            //查询医保平台结算数据表
            String strQuerySql = "SELECT * FROM  BS_MedInsuSettlement WHERE billType = 1 and Hospital_Dr=" + Global.inf.hospitalDr.ToString() + " and Adm_Dr='" + Global.pat.adm_Dr.ToString().Replace("'", "''") +"' and MdtrtID='"+("" + Global.pat.mdtrtID).Replace("'", "''")+"' Order By ID DESC " ;
            JObject queryJO = new JObject();
            queryJO.Add("sqlStr", strQuerySql);
            JObject queryrtn = mIS.QuerySettlementInfo(queryJO);
            Global.pat.insuplc_admdvs = JsonHelper.getDestValue(queryrtn, "result.data[0].insuplc_admdvs");
            Global.pat.SettID_YBJSB = JsonHelper.getDestValue(queryrtn, "result.data[0].SettlementID");
            // settlID is replaced only when a settlement ID was found, and Success is returned
            // either way.
            if (!string.IsNullOrEmpty(Global.pat.SettID_YBJSB))
            {
                Global.pat.settlID = Global.pat.SettID_YBJSB;
            }
            return Success();

        }
    }
}
