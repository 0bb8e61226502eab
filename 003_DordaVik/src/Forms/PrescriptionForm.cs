/*
 * Read-only grid of prescription records. The constructor only builds the form; `initList` must be
 * called to fill it. Each JSON object becomes a row, and nested values are shown as JSON text.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DordaVik.Forms
{
    /// <summary>
    /// 历史处方(5280)：列出中心返回的就诊处方信息
    /// </summary>
    public class PrescriptionForm : Form
    {
        public PrescriptionForm()
        {
            InitializeComponent();
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// 每条记录一行；嵌套的明细以 JSON 文本显示
        /// </summary>
        public void initList(JArray jaInfo)
        {
            DataTable dt = new DataTable();
            // Array elements that are not objects are skipped, and a null `jaInfo` throws.
            foreach (JObject jo in jaInfo.OfType<JObject>())
            {
                DataRow row = dt.NewRow();
                foreach (JProperty property in jo.Properties())
                {
                    // Columns follow first appearance: records with keys a,b then b,c give columns
                    // a,b,c, and the first row's c is blank.
                    if (!dt.Columns.Contains(property.Name))
                    {
                        dt.Columns.Add(property.Name);
                    }
                    row[property.Name] = property.Value.Type == JTokenType.Array || property.Value.Type == JTokenType.Object
                        ? property.Value.ToString(Formatting.None) : property.Value.ToString();
                }
                dt.Rows.Add(row);
            }
            dgvPrescription.DataSource = dt;
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            dgvPrescription = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)dgvPrescription).BeginInit();
            SuspendLayout();
            dgvPrescription.AllowUserToAddRows = false;
            dgvPrescription.Dock = DockStyle.Fill;
            dgvPrescription.ReadOnly = true;
            ClientSize = new System.Drawing.Size(900, 450);
            Controls.Add(dgvPrescription);
            Text = "历史处方";
            ((System.ComponentModel.ISupportInitialize)dgvPrescription).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private DataGridView dgvPrescription;
    }
}
