/*
 * Lists the rule hits from the center's 3101 reply. Each object in `output.result` becomes a row
 * in a `DataTable` whose columns grow as new property names appear. "继续" closes with OK and "取消"
 * with Cancel; the dialog takes no other action.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DordaVik.Forms
{
    /// <summary>
    /// 事前事中分析(3101)：列出中心返回的违规规则，继续即忽略提示
    /// </summary>
    public class PreAndInProcessAnalysisForm : Form
    {
        public PreAndInProcessAnalysisForm(JObject joCenterRtn)
        {
            InitializeComponent();
            StartPosition = FormStartPosition.CenterParent;
            DataTable dt = new DataTable();
            // A missing or non-array `output.result` gives an empty table, and the tip then
            // reports 0 rules.
            JArray jaResult = joCenterRtn.SelectToken("output.result") as JArray ?? new JArray();
            foreach (JObject jo in jaResult.OfType<JObject>())
            {
                DataRow row = dt.NewRow();
                foreach (JProperty property in jo.Properties())
                {
                    // Rows added before a column existed hold `DBNull` in it and show blank.
                    if (!dt.Columns.Contains(property.Name))
                    {
                        dt.Columns.Add(property.Name);
                    }
                    // Nested values become compact JSON, so an array of 1 and 2 shows as "[1,2]".
                    // Scalar strings show without quotes.
                    row[property.Name] = property.Value.Type == JTokenType.Array || property.Value.Type == JTokenType.Object
                        ? property.Value.ToString(Formatting.None) : property.Value.ToString();
                }
                dt.Rows.Add(row);
            }
            dgvResult.DataSource = dt;
            lblTip.Text = "医保事前事中审核提示 " + dt.Rows.Count + " 条规则，继续办理请点击“继续”，否则“取消”。";
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            lblTip = new Label();
            dgvResult = new DataGridView();
            panel1 = new Panel();
            btnOK = new Button();
            btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)dgvResult).BeginInit();
            panel1.SuspendLayout();
            SuspendLayout();
            lblTip.Dock = DockStyle.Top;
            lblTip.Height = 30;
            lblTip.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            dgvResult.AllowUserToAddRows = false;
            dgvResult.Dock = DockStyle.Fill;
            dgvResult.ReadOnly = true;
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new System.Drawing.Point(660, 8);
            btnOK.Size = new System.Drawing.Size(95, 30);
            btnOK.Text = "继 续";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(775, 8);
            btnCancel.Size = new System.Drawing.Size(95, 30);
            btnCancel.Text = "取 消";
            panel1.Controls.AddRange(new Control[] { btnOK, btnCancel });
            panel1.Dock = DockStyle.Bottom;
            panel1.Height = 46;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(884, 420);
            Controls.Add(dgvResult);
            Controls.Add(lblTip);
            Controls.Add(panel1);
            Text = "事前事中分析";
            ((System.ComponentModel.ISupportInitialize)dgvResult).EndInit();
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private Label lblTip;
        private DataGridView dgvResult;
        private Panel panel1;
        private Button btnOK;
        private Button btnCancel;
    }
}
