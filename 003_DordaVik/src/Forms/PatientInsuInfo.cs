/*
 * Dialog built from a person-info `JObject`. It shows the basic details in a label and fills two
 * grids from the "insuinfo" and "idetinfo" arrays. OK can come from the button, the Enter key, or
 * a double-click on the insurance grid. It stores each grid's chosen array position in
 * `insuInfoIndex` and `idInfoIndex` for the caller.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using DordaVik.Helper;

namespace DordaVik.Forms
{
    /// <summary>
    /// 参保信息选择：列出人员信息转换结果(09010054)的参保信息与身份信息，返回选中的行号
    /// </summary>
    public class PatientInsuInfo : Form
    {
        /// <summary>
        /// Both indexes stay 0 on cancel, and when a grid has no current row.
        /// </summary>
        public int insuInfoIndex = 0;
        public int idInfoIndex = 0;

        public PatientInsuInfo(JObject joPatInfo)
        {
            InitializeComponent();
            StartPosition = FormStartPosition.CenterParent;
            string baseInfo = JsonHelper.getDestValue(joPatInfo, "baseinfo");
            // When "baseinfo" is missing, the label stays blank.
            if (baseInfo != "")
            {
                JObject joBase = JObject.Parse(baseInfo);
                lblBaseInfo.Text = "姓名：" + JsonHelper.getDestValue(joBase, "psn_name") + "    人员编号：" + JsonHelper.getDestValue(joBase, "psn_no")
                    + "    证件号码：" + JsonHelper.getDestValue(joBase, "certno");
            }
            dgvInsuInfo.DataSource = toTable(JsonHelper.getDestValue(joPatInfo, "insuinfo"));
            dgvIdInfo.DataSource = toTable(JsonHelper.getDestValue(joPatInfo, "idetinfo"));
        }

        private DataTable toTable(string array)
        {
            // Each array element becomes one row, with columns taken from its property names. An
            // empty string gives a null source and an empty grid, so that grid has no current row.
            return array == "" ? null : (DataTable)JArray.Parse(array).ToObject(typeof(DataTable));
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // the table rows stand in the order of the arrays, so a sorted grid still gives the chosen record
            insuInfoIndex = dgvInsuInfo.CurrentRow == null ? 0 : ((DataTable)dgvInsuInfo.DataSource).Rows.IndexOf(((DataRowView)dgvInsuInfo.CurrentRow.DataBoundItem).Row);
            idInfoIndex = dgvIdInfo.CurrentRow == null ? 0 : ((DataTable)dgvIdInfo.DataSource).Rows.IndexOf(((DataRowView)dgvIdInfo.CurrentRow.DataBoundItem).Row);
            DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            lblBaseInfo = new Label();
            label1 = new Label();
            label2 = new Label();
            dgvInsuInfo = new DataGridView();
            dgvIdInfo = new DataGridView();
            btnOK = new Button();
            btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)dgvInsuInfo).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dgvIdInfo).BeginInit();
            SuspendLayout();
            lblBaseInfo.Location = new System.Drawing.Point(12, 10);
            lblBaseInfo.Size = new System.Drawing.Size(760, 22);
            label1.Location = new System.Drawing.Point(12, 38);
            label1.Size = new System.Drawing.Size(200, 20);
            label1.Text = "参保信息（选择一行）";
            dgvInsuInfo.AllowUserToAddRows = false;
            dgvInsuInfo.Location = new System.Drawing.Point(12, 60);
            dgvInsuInfo.ReadOnly = true;
            dgvInsuInfo.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvInsuInfo.MultiSelect = false;
            dgvInsuInfo.Size = new System.Drawing.Size(760, 160);
            dgvInsuInfo.CellDoubleClick += new DataGridViewCellEventHandler((s, e) => btnOK_Click(s, e));
            label2.Location = new System.Drawing.Point(12, 228);
            label2.Size = new System.Drawing.Size(200, 20);
            label2.Text = "身份信息";
            dgvIdInfo.AllowUserToAddRows = false;
            dgvIdInfo.Location = new System.Drawing.Point(12, 250);
            dgvIdInfo.ReadOnly = true;
            dgvIdInfo.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvIdInfo.MultiSelect = false;
            dgvIdInfo.Size = new System.Drawing.Size(760, 110);
            btnOK.Location = new System.Drawing.Point(560, 372);
            btnOK.Size = new System.Drawing.Size(95, 30);
            btnOK.Text = "确 定";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(677, 372);
            btnCancel.Size = new System.Drawing.Size(95, 30);
            btnCancel.Text = "取 消";
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(784, 414);
            Controls.AddRange(new Control[] { lblBaseInfo, label1, dgvInsuInfo, label2, dgvIdInfo, btnOK, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Text = "患者参保信息";
            ((System.ComponentModel.ISupportInitialize)dgvInsuInfo).EndInit();
            ((System.ComponentModel.ISupportInitialize)dgvIdInfo).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private Label lblBaseInfo;
        private Label label1;
        private Label label2;
        private DataGridView dgvInsuInfo;
        private DataGridView dgvIdInfo;
        private Button btnOK;
        private Button btnCancel;
    }
}
