/*
 * Dialog that adds or edits one catalogue entry. Six text boxes are laid out from the fields and
 * captions arrays, and the edit constructor fills them from a DataRow. OK builds joPamam from the
 * boxes and shared session values, then sets DialogResult so the caller can read it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using DordaVik.Variables;

namespace DordaVik.Forms
{
    /// <summary>
    /// 新增/修改一条医保目录：确定后 joPamam 为保存目录的入参
    /// </summary>
    public class AddSingleDirectory : Form
    {
        /// <summary>
        /// fields and captions are parallel arrays: index i gives both the JSON key and the label
        /// of text box i.
        /// </summary>
        private static readonly string[] fields = { "Code", "Name", "Specification", "DosageFormName", "ApprovalNO", "Manufacturers" };
        private static readonly string[] captions = { "目录编码", "目录名称", "规格", "剂型", "批准文号", "生产厂家" };
        private int directoryType;
        private string id = "";
        public JObject joPamam;

        public AddSingleDirectory(int type)
        {
            InitializeComponent();
            StartPosition = FormStartPosition.CenterParent;
            directoryType = type;
        }

        /// <summary>
        /// Chaining to the first constructor runs InitializeComponent before textBoxes is used.
        /// Columns missing from the row leave their box empty, and a missing ID column leaves id
        /// empty.
        /// </summary>
        public AddSingleDirectory(int type, DataRow row) : this(type)
        {
            Text = "修改医保目录";
            for (int i = 0; i < fields.Length; i++)
            {
                if (row.Table.Columns.Contains(fields[i]))
                {
                    textBoxes[i].Text = row[fields[i]].ToString();
                }
            }
            if (row.Table.Columns.Contains("ID"))
            {
                id = row["ID"].ToString();
            }
            textBoxes[0].ReadOnly = true;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (textBoxes[0].Text.Trim() == "" || textBoxes[1].Text.Trim() == "")
            {
                MessageBox.Show("请输入目录编码和名称！");
                return;
            }
            joPamam = new JObject();
            joPamam.Add("ID", id);
            joPamam.Add("HospitalDr", Global.inf.hospitalDr);
            joPamam.Add("InterfaceDr", Global.inf.interfaceDr);
            // HisType is the given type plus one, so type 0 is sent as 1.
            joPamam.Add("HisType", directoryType + 1);
            for (int i = 0; i < fields.Length; i++)
            {
                joPamam.Add(fields[i], textBoxes[i].Text.Trim());
            }
            joPamam.Add("updateUserID", Global.user.ID);
            DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            textBoxes = new TextBox[fields.Length];
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            for (int i = 0; i < fields.Length; i++)
            {
                Label label = new Label();
                label.Location = new System.Drawing.Point(20, 18 + i * 34);
                label.Size = new System.Drawing.Size(80, 20);
                label.Text = captions[i];
                textBoxes[i] = new TextBox();
                textBoxes[i].Location = new System.Drawing.Point(105, 15 + i * 34);
                textBoxes[i].Name = "tb" + fields[i];
                textBoxes[i].Size = new System.Drawing.Size(260, 24);
                Controls.Add(label);
                Controls.Add(textBoxes[i]);
            }
            btnOK.Location = new System.Drawing.Point(150, 225);
            btnOK.Size = new System.Drawing.Size(95, 30);
            btnOK.Text = "确 定";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(270, 225);
            btnCancel.Size = new System.Drawing.Size(95, 30);
            btnCancel.Text = "取 消";
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(390, 270);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Text = "新增医保目录";
            ResumeLayout(false);
        }

        #endregion

        private TextBox[] textBoxes;
        private Button btnOK;
        private Button btnCancel;
    }
}
