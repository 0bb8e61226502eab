/*
 * Backs a maintenance form for medical-insurance transactions, with four jobs. It lists active
 * settlements and cancels the selected one, either through MobilePay or through a three-step
 * center, platform and discharge cancellation chain. It also lists transaction-log rows and sends
 * a reversal for the chosen row, sends hand-edited JSON to the center, and lists outpatient
 * registrations. Before a call goes out, the chosen record's identifiers are written into
 * Global.pat. Each query binds its DataTable to a grid, and the action handlers read that same
 * table back through the current row.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Business;
using DordaVik.Helper;
using DordaVik.Variables;
using System;
using System.Data;
using System.Windows.Forms;

namespace DordaVik.Forms
{
    public partial class HandleException : Form
    {
        #region 交易撤销
        /// <summary>
        /// Loading the form fills the settlement grid, so the cancel button has a bound DataTable
        /// to read.
        /// </summary>
        private void HandleException_Load(object sender, EventArgs e)
        {
            querySettlement();
        }

        /// <summary>
        /// 可撤销的结算记录：住院(AdmType 2)及移动支付(AdmType 3)的有效结算
        /// </summary>
        private void querySettlement()
        {
            JObject joSql = new JObject();
            // Here hospitalDr travels as the named parameter $hospitalDr in sqlParams rather than
            // being spliced into the text. The AdmID and SettlementTime aliases supply the column
            // names that the cancel handler reads, and rows come newest first.
            joSql.Add("sqlStr", "SELECT *, Adm_Dr AS AdmID, SettlementDateTime AS SettlementTime FROM BS_MedInsuSettlement WHERE Hospital_Dr = $hospitalDr AND AdmType IN (2, 3) AND ValidFlag = 1 AND BillType = 1 ORDER BY ID DESC");
            joSql.Add("sqlParams", new JObject { { "$hospitalDr", Global.inf.hospitalDr } });
            JObject joRtn = mIS.QuerySettlementInfo(joSql);
            string errMsg;
            // A non-zero return means failure: the message is shown and the grid keeps whatever it
            // was bound to before.
            if (JsonHelper.parseIrisRtnValue(joRtn, out errMsg) != 0)
            {
                MessageBox.Show("查询结算记录失败：" + errMsg);
                return;
            }
            // The result.data array is converted to a DataTable, and btCancleSettl_Click later
            // casts it back from DataSource.
            dgvSettlRecord.DataSource = joRtn["result"]["data"].ToObject(typeof(DataTable));
        }

        private void btCancleSettl_Click(object sender, EventArgs e)
        {
            string rtnMsg;
            DataTable table = (DataTable)dgvSettlRecord.DataSource;
            if (this.dgvSettlRecord.CurrentRow == null)
            {
                MessageBox.Show("请选择要撤销的结算记录！");
                return;
            }
            // The bound row is read, so a grid sorted by a column header still cancels the chosen settlement.
            int rowIndex = table.Rows.IndexOf(((DataRowView)this.dgvSettlRecord.CurrentRow.DataBoundItem).Row);
            // These Global.pat fields are shared by the cancellation calls below. int.Parse throws
            // if AdmID is empty or not an integer.
            Global.pat.insuplc_admdvs = table.Rows[rowIndex]["insuplc_admdvs"].ToString();
            Global.pat.mdtrtID = table.Rows[rowIndex]["MdtrtID"].ToString();
            Global.pat.psn_no = table.Rows[rowIndex]["PersonnelNO"].ToString();
            Global.pat.settlID = table.Rows[rowIndex]["SettlementID"].ToString();
            Global.pat.adm_Dr = int.Parse(table.Rows[rowIndex]["AdmID"].ToString());

            string admType = table.Rows[rowIndex]["AdmType"].ToString();
            // AdmType 3 takes the mobile-payment path. Every other value, which the query limits
            // to 2, takes the inpatient chain.
            if ("3".Equals(admType))//门诊交易，调用移动支付医保结算撤销接口
            {
                
                // The serialized input looks like
                // {"params":[{"admID":..}],"insuAdmObj":{"payOrdId":..,"mdtrt_id":..}} and goes to
                // the MobilePay constructor as a string.
                dynamic payInput = new JObject();
                dynamic admParam = new JObject(), insuAdmObj = new JObject();
                admParam.admID = Global.pat.adm_Dr;
                insuAdmObj.payOrdId = table.Rows[rowIndex]["PayOrdID"].ToString();
                insuAdmObj.mdtrt_id = Global.pat.mdtrtID;
                payInput["params"] = new JArray();
                payInput["params"].Add(admParam);
                payInput["insuAdmObj"] = insuAdmObj;

                string errMsg = "";
               
                MobilePay mp = new MobilePay(payInput.ToString(), out errMsg);
                // A constructor error comes back through errMsg. Because || short-circuits, a
                // non-empty errMsg skips the cancel call. A non-zero cancel result also shows the
                // message, with errMsg overwritten by the cancel step.
                if (errMsg != "" || mp.MobilePayCancelSettlement(out errMsg) != 0)
                {
                    MessageBox.Show("移动支付结算撤销失败！" + errMsg);
                }
            }
            else
            {
                
                // Each step runs only when the previous one returned 0: center settlement, then
                // settlement record by settlID, then discharge registration. Steps that already
                // succeeded are not undone, and the message names the stage that failed.
                if (this.cBus.cancleSettlement(TradeEnum.InpatientSettlementCancel, out rtnMsg) == 0)
                {
                    if (mIS.cancleSettlement(Global.pat.settlID, out rtnMsg) == 0)
                    {
                        if (cBus.cancleRegister(TradeEnum.InpatientExitCancel, out rtnMsg) != 0)
                        {
                            // A fully successful chain shows no message; only a failed discharge
                            // cancellation is reported here.
                            MessageBox.Show("中心，医保平台及HIS结算信息取消成功，取消出院登记失败！请手工取消出院登记！" + rtnMsg);
                        }
                    }
                    else
                    {
                        MessageBox.Show("中心结算取消成功，医保平台结算信息取消失败！" + rtnMsg);
                    }
                }
                else
                {
                    MessageBox.Show("取消中心结算信息失败！" + rtnMsg);
                }
            }
            // The grid is re-queried on every path, success or failure, so it shows the table as
            // it stands after the attempt.
            querySettlement();
        }
        #endregion
        #region 根据日志冲正
        /// <summary>
        /// Both date bounds are inclusive and formatted yyyy-MM-dd, and person number and
        /// transaction number are added only when filled in.
        /// </summary>
        private void btnQueryLog_Click(object sender, EventArgs e)
        {
            string sql = "SELECT * FROM  BS_MedInsuTransactionLog WHERE Hospital_Dr=" + Global.inf.hospitalDr.ToString();
            sql = sql + " and InfDate>='" + dpST_Log.Value.ToString("yyyy-MM-dd") + "'";
            sql = sql + " and InfDate<='" + dpED_Log.Value.ToString("yyyy-MM-dd") + "'";
            // Single quotes are doubled so the typed text stays inside the SQL literal.
            if (this.tbPsnNO.Text != ""){ sql = sql + " and PSNNO='" + this.tbPsnNO.Text.Replace("'", "''") + "'"; }
            if (this.tbTransNO.Text != "") { sql = sql + " and Infno='" + this.tbTransNO.Text.Replace("'", "''") + "'"; }
            JObject jsonMis = new JObject();
            jsonMis.Add("sqlStr", sql);
            // The return code is not checked here. A missing result or data node, or a failed
            // conversion, lands in the catch and is shown as a message.
            JObject jsonRtn = this.mIS.QueryTransactionLog(jsonMis);
            try
            {
                DataTable dt;
                dt = (DataTable)jsonRtn["result"]["data"].ToObject(typeof(DataTable));
                this.dgvLog.DataSource = dt;
            }
            catch (Exception oe) { MessageBox.Show(oe.Message); }

        }

        private void btnReverseByLog_Click(object sender, EventArgs e)
        {
            InvokeHelper invoker = new InvokeHelper();
            DataTable dt = (DataTable)dgvLog.DataSource;
            JObject jsonData = new JObject();
            JObject jsonCenter= new JObject();
            // The index comes from the bound row, so a sorted grid still reverses the row the
            // operator picked.
            int index = dt.Rows.IndexOf(((DataRowView)this.dgvLog.CurrentRow.DataBoundItem).Row);
            // A non-empty tbCBD_Log value overrides the insuplc_admdvs stored in the log row.
            if (tbCBD_Log.Text != "")
            {
                Global.pat.insuplc_admdvs = tbCBD_Log.Text;
            }
            else
                Global.pat.insuplc_admdvs = dt.Rows[index]["insuplc_admdvs"].ToString();
            // The original msgid and infno are sent as omsgid and oinfno under "data", telling the
            // center which transaction to reverse.
            jsonCenter.Add("omsgid", dt.Rows[index]["msgid"].ToString());
            jsonCenter.Add("psn_no", dt.Rows[index]["psn_no"].ToString());
            jsonCenter.Add("oinfno", dt.Rows[index]["infno"].ToString());
            jsonData.Add("data", jsonCenter);
            JObject centerReply;
            centerReply = invoker.invokeCenterService(TradeEnum.ReverseTransaction, jsonData);
            string err = "";
            int result = JsonHelper.parseCenterRtnValue(centerReply, out err);
            if (result != 0) { MessageBox.Show("冲正失败" + err); }

            else
            {
                MessageBox.Show("冲正成功");
            }
        }
        #endregion
        #region 人工交易调用
        private void btPatInfo_ex_Click(object sender, EventArgs e)
        {
            // Parsing and calling ToString re-indents the template so it is readable for editing.
            rtbInparam.Text = "{\"data\":{\"omsgid\":\"H00000000000202201010000000001\",\"psn_no\":\"1000000001\",\"oinfno\":\"2201\"}}";

            JObject js = JObject.Parse(rtbInparam.Text);
            rtbInparam.Text = js.ToString();
        }
        private void btnPatInfoShow_Click(object sender, EventArgs e)
        {
            string rtnMsg = "";
            JObject centerReply = new JObject();
            // This value is assigned even when the text box is empty.
            Global.pat.insuplc_admdvs = this.tbCBD_Hand.Text;

            // When checked, the typed code in tb_DealNo picks the transaction through the form's
            // invoker field. Otherwise the JSON is sent as a ReverseTransaction. JObject.Parse
            // throws on text that is not valid JSON.
            if (Chk_DealNo.Checked)
            {
                centerReply = invoker.invokeCenterAgentService(this.tb_DealNo.Text, JObject.Parse(rtbInparam.Text));
            }
            else
            {
                centerReply = invoker.invokeCenterService(TradeEnum.ReverseTransaction, JObject.Parse(rtbInparam.Text));
            }
            if (JsonHelper.parseCenterRtnValue(centerReply, out rtnMsg) != 0)
            {
                MessageBox.Show("调用失败：" + rtnMsg);
            }
            else
            {
                MessageBox.Show("调用成功！：");
            }
        }
        #endregion

        #region 门诊挂号查询
        private void btnQueryOutPatReg_Click(object sender, EventArgs e)
        {

            // Type=3 limits the rows to outpatient registrations. Both OccurTime bounds are
            // exclusive and use the pickers' displayed Text, not a fixed format.
            string sql = "SELECT * FROM  BS_MedInsuRegisterInfo WHERE Type=3 and Hospital_Dr=" + Global.inf.hospitalDr.ToString();
            sql = sql + " and OccurTime>'" + this.dpST_OutPatReg.Text + "'";
            sql = sql + " and OccurTime<'" + this.dpED_OutPatReg.Text + "'";
            if (this.tbOutPatName.Text != "") { sql = sql + " and Pat_Name='" + this.tbOutPatName.Text.Replace("'", "''") + "'"; }
            if (this.tbOutPatRegID.Text != "") { sql = sql + " and InsuRegID='" + this.tbOutPatRegID.Text.Replace("'", "''") + "'"; }
            if (this.tbOutPatPsnNO.Text != "") { sql = sql + " and PersonalNO='" + this.tbOutPatPsnNO.Text.Replace("'", "''") + "'"; }
            JObject sqlParam = new JObject();
            sqlParam.Add("sqlStr", sql);
            JArray ja = new JArray();
            // The query is wrapped as {"params":[{"sqlStr":..}],"code":"09010062"} and sent
            // through invokeInsuService with a label.
            ja.Add(sqlParam);
            JObject queryInput = new JObject();
            queryInput.Add("params", ja);
            queryInput.Add("code", "09010062");
            InvokeHelper invoker = new InvokeHelper();
            JObject jsonRtn = invoker.invokeInsuService(queryInput.ToString(), "查询门诊挂号");
            // As with the log query, any missing node or conversion error is shown instead of
            // bound.
            try
            {
                DataTable dt;
                dt = (DataTable)jsonRtn["result"]["data"].ToObject(typeof(DataTable));
                this.dgvOutPatReg.DataSource = dt;
            }
            catch (Exception oe) { MessageBox.Show(oe.Message); }
        }
        #endregion
    }
}
