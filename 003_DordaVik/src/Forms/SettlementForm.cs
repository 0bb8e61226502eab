/*
 * Shows a pre-settlement reply in a fixed-size dialog. The setlinfo object becomes a two-column
 * table of labelled amounts, and the setldetail array fills a second grid as it is. Both parts are
 * looked up at the top level of the passed object first and then under output, so either form of
 * the reply works. The dialog decides nothing itself: each button only closes it with
 * DialogResult.OK or Cancel, and the caller acts on that result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace DordaVik.Forms
{
    /// <summary>
    /// 预结算信息展示：setlinfo 各项金额与 setldetail 基金分项，确定即按此结算
    /// </summary>
    public class SettlementForm : Form
    {
        /// <summary>
        /// Works as both a whitelist and a label table for setlinfo fields. A field missing from
        /// here is left out of the grid. Rows follow the reply's property order, not the order of
        /// this list.
        /// </summary>
        private static readonly Dictionary<string, string> names = new Dictionary<string, string>
        {
            { "psn_name", "姓名" }, { "psn_no", "人员编号" }, { "insutype", "险种类型" }, { "med_type", "医疗类别" },
            { "medfee_sumamt", "医疗费总额" }, { "fulamt_ownpay_amt", "全自费金额" }, { "overlmt_selfpay", "超限价自费金额" },
            { "preselfpay_amt", "先行自付金额" }, { "inscp_scp_amt", "符合政策范围金额" }, { "hifp_pay", "统筹基金支出" },
            { "cvlserv_pay", "公务员医疗补助" }, { "hifmi_pay", "大病补充医疗保险" }, { "hifob_pay", "大额医疗补助" },
            { "maf_pay", "医疗救助基金" }, { "oth_pay", "其他支出" }, { "fund_pay_sumamt", "基金支付总额" },
            { "psn_part_amt", "个人负担总金额" }, { "acct_pay", "个人账户支出" }, { "psn_cash_pay", "个人现金支出" },
            { "acct_mulaid_pay", "共济账户支付" }, { "balc", "余额" }
        };

        public SettlementForm(JObject joSettlement)
        {
            InitializeComponent();
            StartPosition = FormStartPosition.CenterParent;
            DataTable dtInfo = new DataTable();
            dtInfo.Columns.Add("项目");
            dtInfo.Columns.Add("金额");
            // The as cast turns a missing or non-object value into null, and that leaves the
            // amount grid with columns but no rows.
            JObject joSetlinfo = (joSettlement["setlinfo"] ?? joSettlement.SelectToken("output.setlinfo")) as JObject;
            if (joSetlinfo != null)
            {
                foreach (JProperty property in joSetlinfo.Properties())
                {
                    if (names.ContainsKey(property.Name))
                    {
                        // Each value is shown as its JSON text with no currency formatting, so the
                        // number 123.45 shows as "123.45".
                        dtInfo.Rows.Add(names[property.Name], property.Value.ToString());
                    }
                }
            }
            dgvSetlinfo.DataSource = dtInfo;
            JArray jaDetail = (joSettlement["setldetail"] ?? joSettlement.SelectToken("output.setldetail")) as JArray;
            // When the detail array is missing or empty, the second grid gets no data source and
            // stays blank.
            if (jaDetail != null && jaDetail.Count > 0)
            {
                dgvSetldetail.DataSource = jaDetail.ToObject(typeof(DataTable));
            }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            dgvSetlinfo = new DataGridView();
            dgvSetldetail = new DataGridView();
            btnOK = new Button();
            btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)dgvSetlinfo).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dgvSetldetail).BeginInit();
            SuspendLayout();
            dgvSetlinfo.AllowUserToAddRows = false;
            dgvSetlinfo.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvSetlinfo.Location = new System.Drawing.Point(12, 12);
            dgvSetlinfo.ReadOnly = true;
            dgvSetlinfo.RowHeadersVisible = false;
            dgvSetlinfo.Size = new System.Drawing.Size(330, 400);
            dgvSetldetail.AllowUserToAddRows = false;
            dgvSetldetail.Location = new System.Drawing.Point(354, 12);
            dgvSetldetail.ReadOnly = true;
            dgvSetldetail.RowHeadersVisible = false;
            dgvSetldetail.Size = new System.Drawing.Size(418, 400);
            btnOK.Location = new System.Drawing.Point(560, 424);
            btnOK.Size = new System.Drawing.Size(95, 30);
            btnOK.Text = "确定结算";
            btnOK.DialogResult = DialogResult.OK;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(677, 424);
            btnCancel.Size = new System.Drawing.Size(95, 30);
            btnCancel.Text = "取 消";
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(784, 466);
            Controls.AddRange(new Control[] { dgvSetlinfo, dgvSetldetail, btnOK, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Text = "医保预结算信息";
            ((System.ComponentModel.ISupportInitialize)dgvSetlinfo).EndInit();
            ((System.ComponentModel.ISupportInitialize)dgvSetldetail).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private DataGridView dgvSetlinfo;
        private DataGridView dgvSetldetail;
        private Button btnOK;
        private Button btnCancel;
    }
}
