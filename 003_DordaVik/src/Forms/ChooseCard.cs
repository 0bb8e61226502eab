/*
 * Dialog that collects how the card is read, which business it is for, and the ID number and name
 * typed in. `btnOK_Click` copies these choices into the public string fields and closes with OK,
 * so the caller reads them only after `ShowDialog` returns OK.
 */
using System;
using System.Windows.Forms;

namespace DordaVik.Forms
{
    /// <summary>
    /// 读卡方式选择：01 医保电子凭证，02 身份证，03 社保卡
    /// </summary>
    public class ChooseCard : Form
    {
        /// <summary>
        /// Holds "01", "02" or "03" as in the summary, and stays empty when the dialog is
        /// cancelled.
        /// </summary>
        public string cardType = "";
        public string businessType = "";
        public string ID = "";
        public new string Name = "";

        public ChooseCard()
        {
            InitializeComponent();
            StartPosition = FormStartPosition.CenterParent;
            // Index 0 makes sure `cbBusinessType.Text` is never empty, so the split in
            // `btnOK_Click` always yields a code.
            cbBusinessType.SelectedIndex = 0;
            cbCardLevel.SelectedIndex = 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // If neither of the first two buttons is checked, the result is "03", which matches
            // `rbSSCard` being the one checked by default.
            cardType = rbEC.Checked ? "01" : rbIDCard.Checked ? "02" : "03";
            // Keeps only the code before the first space, so "01103 入院登记" gives "01103".
            businessType = cbBusinessType.Text.Split(' ')[0];
            ID = tbID.Text.Trim();
            Name = tbName.Text.Trim();
            DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            rbEC = new RadioButton();
            rbIDCard = new RadioButton();
            rbSSCard = new RadioButton();
            cbBusinessType = new ComboBox();
            cbCardLevel = new ComboBox();
            tbID = new TextBox();
            tbName = new TextBox();
            label1 = new Label();
            label2 = new Label();
            label3 = new Label();
            label4 = new Label();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            rbEC.Location = new System.Drawing.Point(20, 15);
            rbEC.Size = new System.Drawing.Size(110, 24);
            rbEC.Text = "医保电子凭证";
            rbIDCard.Location = new System.Drawing.Point(140, 15);
            rbIDCard.Size = new System.Drawing.Size(80, 24);
            rbIDCard.Text = "身份证";
            rbSSCard.Checked = true;
            rbSSCard.Location = new System.Drawing.Point(230, 15);
            rbSSCard.Size = new System.Drawing.Size(80, 24);
            rbSSCard.Text = "社保卡";
            label1.Location = new System.Drawing.Point(20, 52);
            label1.Size = new System.Drawing.Size(70, 20);
            label1.Text = "业务类型";
            cbBusinessType.DropDownStyle = ComboBoxStyle.DropDownList;
            cbBusinessType.Items.AddRange(new object[] { "01101 门诊挂号", "01103 入院登记", "01301 门诊结算" });
            cbBusinessType.Location = new System.Drawing.Point(95, 50);
            cbBusinessType.Size = new System.Drawing.Size(215, 24);
            label2.Location = new System.Drawing.Point(20, 84);
            label2.Size = new System.Drawing.Size(70, 20);
            label2.Text = "卡级别";
            cbCardLevel.DropDownStyle = ComboBoxStyle.DropDownList;
            cbCardLevel.Items.AddRange(new object[] { "一级卡", "二级卡", "三级卡" });
            cbCardLevel.Location = new System.Drawing.Point(95, 82);
            cbCardLevel.Size = new System.Drawing.Size(215, 24);
            label3.Location = new System.Drawing.Point(20, 116);
            label3.Size = new System.Drawing.Size(70, 20);
            label3.Text = "证件号码";
            tbID.Location = new System.Drawing.Point(95, 114);
            tbID.Size = new System.Drawing.Size(215, 24);
            label4.Location = new System.Drawing.Point(20, 148);
            label4.Size = new System.Drawing.Size(70, 20);
            label4.Text = "姓名";
            tbName.Location = new System.Drawing.Point(95, 146);
            tbName.Size = new System.Drawing.Size(215, 24);
            btnOK.Location = new System.Drawing.Point(95, 185);
            btnOK.Size = new System.Drawing.Size(90, 30);
            btnOK.Text = "读 卡";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(220, 185);
            btnCancel.Size = new System.Drawing.Size(90, 30);
            btnCancel.Text = "取 消";
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(335, 230);
            Controls.AddRange(new Control[] { rbEC, rbIDCard, rbSSCard, label1, cbBusinessType, label2, cbCardLevel, label3, tbID, label4, tbName, btnOK, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Text = "选择读卡方式";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private RadioButton rbEC;
        private RadioButton rbIDCard;
        private RadioButton rbSSCard;
        private ComboBox cbBusinessType;
        /// <summary>
        /// `btnOK_Click` copies no card level into a field, so the level can only be read from this
        /// public control.
        /// </summary>
        public ComboBox cbCardLevel;
        private TextBox tbID;
        private TextBox tbName;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Button btnOK;
        private Button btnCancel;
    }
}
