/*
 * On Load, runs two center queries for `CenterCode`, 1318 for price limits and 1319 for the prepay
 * percentage. It binds each reply's `output.data` array to its own grid. `CenterCode` must be set
 * before the form is shown, since Load reads it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using DordaVik.Business;
using DordaVik.Common;
using DordaVik.Helper;

namespace DordaVik.Forms
{
    /// <summary>
    /// 医保目录限价(1318)与先自付比例(1319)：按中心目录编码查询展示
    /// </summary>
    public class SelfpayPercentForm : Form
    {
        private CenterBusiness cBus = new CenterBusiness();
        public string CenterCode { get; set; }

        public SelfpayPercentForm()
        {
            InitializeComponent();
            StartPosition = FormStartPosition.CenterParent;
        }

        private void SelfpayPercentForm_Load(object sender, EventArgs e)
        {
            Text = "医保目录限价与先自付比例：" + CenterCode;
            query(TradeEnum.InsuPriceLimitDirectory, dgvLimitPrice);
            query(TradeEnum.PrepayPercentDirectory, dgvSelfpayPercent);
        }

        /// <summary>
        /// A failed query shows a message and leaves its grid unchanged. The other query still
        /// runs, because `query` returns instead of throwing.
        /// </summary>
        private void query(TradeEnum trade, DataGridView dgv)
        {
            JObject joData = new JObject();
            joData.Add("hilist_code", CenterCode);
            joData.Add("updt_time", "2019-01-01");
            // Only the first page of at most 50 entries is requested; further entries are never
            // fetched.
            joData.Add("page_num", 1);
            joData.Add("page_size", 50);
            JObject joRtn = cBus.InvokeMedicalInsuranceInquiry(trade, joData);
            string errMsg;
            if (JsonHelper.parseCenterRtnValue(joRtn, out errMsg) != 0)
            {
                MessageBox.Show(trade.GetCode() + "查询失败：" + errMsg);
                return;
            }
            string data = JsonHelper.getDestValue(joRtn, "output.data");
            // An empty `output.data` clears the grid with a null source.
            dgv.DataSource = data == "" ? null : JArray.Parse(data).ToObject(typeof(DataTable));
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            label1 = new Label();
            label2 = new Label();
            dgvLimitPrice = new DataGridView();
            dgvSelfpayPercent = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)dgvLimitPrice).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dgvSelfpayPercent).BeginInit();
            SuspendLayout();
            label1.Location = new System.Drawing.Point(12, 8);
            label1.Size = new System.Drawing.Size(200, 20);
            label1.Text = "限价信息";
            dgvLimitPrice.AllowUserToAddRows = false;
            dgvLimitPrice.Location = new System.Drawing.Point(12, 30);
            dgvLimitPrice.ReadOnly = true;
            dgvLimitPrice.Size = new System.Drawing.Size(760, 170);
            label2.Location = new System.Drawing.Point(12, 210);
            label2.Size = new System.Drawing.Size(200, 20);
            label2.Text = "先自付比例信息";
            dgvSelfpayPercent.AllowUserToAddRows = false;
            dgvSelfpayPercent.Location = new System.Drawing.Point(12, 232);
            dgvSelfpayPercent.ReadOnly = true;
            dgvSelfpayPercent.Size = new System.Drawing.Size(760, 170);
            ClientSize = new System.Drawing.Size(784, 414);
            Controls.AddRange(new Control[] { label1, dgvLimitPrice, label2, dgvSelfpayPercent });
            Load += new EventHandler(SelfpayPercentForm_Load);
            ((System.ComponentModel.ISupportInitialize)dgvLimitPrice).EndInit();
            ((System.ComponentModel.ISupportInitialize)dgvSelfpayPercent).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private Label label1;
        private Label label2;
        private DataGridView dgvLimitPrice;
        private DataGridView dgvSelfpayPercent;
    }
}
