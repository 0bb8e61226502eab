/*
 * Cancels an outpatient settlement at the insurance centre and then on the platform, prompting the
 * operator when the centre refuses. If the centre reports the visit as invalid, the step checks
 * whether a refund row already exists and returns without touching the platform. For any other
 * refusal, the operator can force the platform cancel.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;
using System;
using System.Windows.Forms;

namespace DordaVik.Business
{
    internal class OPSettlementCancelProcess : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            string setlId = "";
            string exception = "";
            CallResult rtn = new CallResult(0, "", exception);
            // On success, the out text holds the centre's JSON reply, which is parsed below for
            // setl_id; on failure, it holds the error message.
            if (cBus.cancleSettlement(TradeEnum.OutpatientSettlementCancel, out exception) != 0)
            {
                //"获取到的就诊信息为无效状态，不能办理结算撤销业务"                                
                int pos = exception.IndexOf("获取到的就诊信息为无效状态，不能办理结算撤销业务");
                if (pos < 0)    //强制退费
                {
                    if (DialogResult.Yes != MessageBox.Show("医保中心提示：" + exception + "，是否强制撤销HIS结算信息？", "提示", MessageBoxButtons.YesNo))
                    {
                        return Error(-1, "中心取消结算失败，");
                    }
                    // No centre settlement ID is available here, so the literal "YC" is passed to
                    // the platform cancel instead.
                    setlId = "YC";
                }
                else    //该患者在医保已退费成功，但是在HIS里未退费成功时提示强制退费 
                {
                    
                    rtn = new CallResult(-1, "取消中心结算", exception);
                    // An already recorded refund shows up as a row with ValidFlag 0 and BillType
                    // -1 for this settlement ID.
                    String sql = " SELECT * FROM  BS_MedInsuSettlement WHERE  ValidFlag = 0 AND BillType = -1 ";
                    sql += " AND Hospital_Dr=" + Global.inf.hospitalDr.ToString() + " AND Interface_Dr=" + Global.inf.interfaceDr.ToString();
                    sql += " AND SettlementID ='" + Global.pat.settlID?.Replace("'", "''") + "'";
                    JObject param = new JObject();
                    param.Add("sqlStr", sql);
                    JObject joQueryRtn = mIS.QuerySettlementInfo(param);
                    JArray jaRow = JArray.Parse(JsonHelper.getDestValue(joQueryRtn, "result.data"));
                    // Only exactly one matching row lets the operator force the HIS refund; if
                    // they answer No, the -1 result set above is returned.
                    if (jaRow.Count == 1)
                    {
                        if (DialogResult.Yes == MessageBox.Show("中心提示：" + exception, " 该费用在医保中心已成功退费但在HIS未成功退费，是否强制退HIS费用？ ", MessageBoxButtons.YesNo))
                        {
                            rtn = Exception(0, "该费用在医保中心已成功退费但在HIS未成功退费，收款员选择强制退HIS费用！", exception);
                        }
                    }
                    else    //医保中心没退费，或未查询到退费记录
                    {
                        rtn = Exception(-1, "取消中心结算(云医保平台未退费或未查询到退费记录)", exception);
                    }
                    return rtn;
                }
            }
            else
            {
                setlId = JsonHelper.getDestValue(JObject.Parse(exception), "output.setlinfo.setl_id");
            }
            if (mIS.cancleSettlement(setlId, out exception) != 0)
            {
                return Error(-1, "取消平台结算信息");
            }
            return  Success();  
        }
    }
}
