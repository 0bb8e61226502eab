/*
 * Cancels an inpatient settlement at the center, then on the platform, then in HIS, and afterwards
 * withdraws the discharge registration and the fee upload without checking their results. When the
 * center refuses, the platform is searched for a refund record of this settlement. If exactly one
 * is found, the cashier may accept the refund on HIS alone, which returns code 0; every other case
 * is reported with -1.
 */
using DordaVik.Common;
using DordaVik.Helper;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using System;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace DordaVik.Business
{
    /// <summary>
    /// 住院结算取消
    /// </summary>
    class IPSettlementCancelProcess : AbstractProcess
    {
        public IPSettlementCancelProcess():base() { }
        /// <summary>
        /// The input stored here is what the HIS cancel below receives; the parameterless
        /// constructor leaves it as the base class holds it.
        /// </summary>
        public IPSettlementCancelProcess(JObject orginal) : base() { OrginalInput = orginal; }
        public override CallResult Process(JObject input)
        {
            //取消中心结算信息
            if (cBus.cancleSettlement(TradeEnum.InpatientSettlementCancel,out outParam) != 0)
            {
                String sqlSettlmentInfo_query = " SELECT * FROM  BS_MedInsuSettlement WHERE  ValidFlag = 0 AND BillType = -1 ";
                sqlSettlmentInfo_query += " AND Hospital_Dr=" + Global.inf.hospitalDr.ToString() + " AND Interface_Dr=" + Global.inf.interfaceDr.ToString();
                sqlSettlmentInfo_query += " AND SettlementID ='" + ("" + Global.pat.settlID).Replace("'", "''") + "'" ;
                JObject queryJO = new JObject();
                queryJO.Add("sqlStr", sqlSettlmentInfo_query);
                JObject queryrtn = mIS.QuerySettlementInfo(queryJO);
                JArray resultArray = JArray.Parse(JsonHelper.getDestValue(queryrtn, "result.data"));                
                // Exactly one valid refund row (BillType -1) for settlID is taken to mean the
                // center has already refunded; zero or several rows end with -1. If the cashier
                // answers No, the method still fails with -1.
                if (resultArray.Count == 1)
                    {                        
                        if (MessageBox.Show("中心提示：" + outParam, " 该费用在医保中心已成功退费但在HIS未成功退费，是否强制退HIS费用？ ", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            return Exception(0, "该费用在医保中心已成功退费但在HIS未成功退费，收款员选择强制退HIS费用！", outParam);
                        }
                }                                  
                else
                {
                    return Exception(-1, "取消中心结算(云医保平台未退费或未查询到退费记录)", outParam);
                }
                return Exception(-1, "取消中心结算信息失败！", outParam);
            }
            //从中心返回中取取结算信息
            JObject outputSettlement = JObject.Parse(outParam);
            // The platform cancel is keyed by the setl_id in the center's cancel reply, not by
            // Global.pat.settlID.
            string settlID = JsonHelper.getDestValue(outputSettlement, "output.setlinfo.setl_id");
            if (mIS.cancleSettlement(settlID, out outParam) != 0)
            {
                return Exception(-1, "中心结算取消成功，医保平台结算信息取消失败！", outParam);
            }

            if (hIS.cancleSettlementInfo(OrginalInput, out outParam) != 0)
            {
                return Exception(-1, "中心跟医保平台结算取消成功， 取消HIS结算信息失败！", outParam);
            }

            // the below are cancle relative
            new InpatientExitCancelProcess().Process(input);
            new InpatientFeeUploadCancelProcess().Process(input);

            return IrisReturn("取消结算成功");
        }
    }
}
