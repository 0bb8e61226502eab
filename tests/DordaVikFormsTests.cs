using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DordaVik.Business;
using DordaVik.Forms;
using DordaVik.Helper;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using NPOI.HSSF.UserModel;
using Xunit;

namespace Enterprise.Tests
{
    // DordaVik's dialogs as their callers open them: a timer answers the modal dialog the way an operator would.
    [Collection("DordaVik")]
    public class DordaVikFormsTests
    {
        public DordaVikFormsTests()
        {
            Global.hisConfig.ip = Global.insuConfig.ip = "http://127.0.0.1:18080";
            Global.hisConfig.url = "his";
            Global.insuConfig.url = "insu";
            Global.curEvt.path = Path.GetTempPath();
            Global.inf.hospitalDr = 50;
            Global.inf.interfaceDr = 1;
        }

        private static T Field<T>(object form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);

        // Runs answer on the first shown form that matches, from inside the caller's modal loop.
        private static void Answer(Func<Form, bool> match, Action<Form> answer)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                if (form == null) return;
                timer.Stop();
                answer(form);
            };
            timer.Start();
        }

        [Fact]
        public void ChooseCardIdCardGivesTheTypedCertificateAndBusinessType()
        {
            Global.pat = new Patients();
            Answer(f => f is ChooseCard, f =>
            {
                Field<RadioButton>(f, "rbIDCard").Checked = true;
                Field<ComboBox>(f, "cbBusinessType").SelectedIndex = 2;
                Field<TextBox>(f, "tbID").Text = "110101199001011234";
                ((Button)f.AcceptButton).PerformClick();
            });
            new HisMainBusiness().IdentityVerify("2304", out string outParam);
            Assert.Equal("01301", Global.businessType);
            Assert.Equal("02", Global.pat.mdtrtcertType);
            Assert.Equal("110101199001011234", Global.pat.certNO);
        }

        [Fact]
        public void PatientInsuInfoReturnsTheChosenInsuranceRecord()
        {
            var frm = new PatientInsuInfo(JObject.Parse("{\"baseinfo\":{\"psn_name\":\"张三\"},\"insuinfo\":[{\"insutype\":\"310\"},{\"insutype\":\"390\"}],\"idetinfo\":[]}"));
            Answer(f => f == frm, f =>
            {
                DataGridView dgv = Field<DataGridView>(f, "dgvInsuInfo");
                dgv.CurrentCell = dgv.Rows[1].Cells[0];
                ((Button)f.AcceptButton).PerformClick();
            });
            Assert.Equal(DialogResult.OK, frm.ShowDialog());
            Assert.Equal(1, frm.insuInfoIndex);
            Assert.Equal(0, frm.idInfoIndex);
        }

        [Fact]
        public void SettlementFormCancelStopsTheSettlement()
        {
            JObject setl = JObject.Parse("{\"setlinfo\":{\"medfee_sumamt\":\"320.00\",\"psn_cash_pay\":\"20.00\"}}");
            DataTable shown = null;
            Answer(f => f is SettlementForm, f =>
            {
                shown = (DataTable)Field<DataGridView>(f, "dgvSetlinfo").DataSource;
                ((Button)f.CancelButton).PerformClick();
            });
            Assert.Equal(-1, new HisMainBusiness().showSettlementForm(setl, out string outParam));
            Assert.Equal("收款员取消", outParam);
            Assert.Equal("医疗费总额", shown.Rows[0]["项目"]);
            Assert.Equal("20.00", shown.Rows[1]["金额"]);
        }

        [Fact]
        public void PrintOfAVisitWithOneSettlementPreviewsItsBill()
        {
            int admID = new Random().Next(100000, 999999);
            Global.curEvt.jaSession = JArray.Parse("[{\"userID\":\"555\",\"groupID\":\"315\"}]");
            JObject save = JObject.Parse("{\"code\":\"09010051\",\"params\":[{\"HospitalDr\":50,\"InterfaceDr\":1,\"admID\":" + admID
                + ",\"mdtrt_id\":\"MD" + admID + "\",\"setl_id\":\"ST" + admID + "\",\"psn_name\":\"李四\",\"medfee_sumamt\":120.5}]}");
            Assert.Equal(0, JsonHelper.parseIrisRtnValue(new InvokeHelper().invokeInsuService(save.ToString(), "保存结算"), out string err));
            string preview = null;
            Answer(f => f.Text.StartsWith("打印预览"), f => { preview = f.Text; f.Close(); });
            JObject input = new JObject { ["insuAdmObj"] = new JObject { ["admID"] = admID.ToString() } };
            Assert.Equal(0, new SettleBillPrintProcess().Process(input).Code);
            Assert.Equal("打印预览 - 医保结算单", preview);
        }

        [Fact]
        public void PrescriptionListShowsOneRowPerVisitWithItsDetailAsText()
        {
            var frm = new PrescriptionForm();
            frm.initList(JArray.Parse("[{\"mdtrt_id\":\"M1\",\"drug\":[{\"name\":\"阿莫西林\"}]},{\"mdtrt_id\":\"M2\",\"rx_no\":\"R2\"}]"));
            DataTable dt = (DataTable)Field<DataGridView>(frm, "dgvPrescription").DataSource;
            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal("[{\"name\":\"阿莫西林\"}]", dt.Rows[0]["drug"]);
            Assert.Equal("R2", dt.Rows[1]["rx_no"]);
        }

        [Fact]
        public void AnalysisRulesAreShownAndCancelRefusesToGoOn()
        {
            var frm = new PreAndInProcessAnalysisForm(JObject.Parse("{\"output\":{\"result\":[{\"rule_name\":\"超量开药\",\"vola_cont\":\"超过30天\"}]}}"));
            Answer(f => f == frm, f => ((Button)f.CancelButton).PerformClick());
            Assert.Equal(DialogResult.Cancel, frm.ShowDialog());
            Assert.Equal("超量开药", ((DataTable)Field<DataGridView>(frm, "dgvResult").DataSource).Rows[0]["rule_name"]);
        }

        [Fact]
        public void EditedDirectoryEntryKeepsItsIdAndType()
        {
            var dt = new DataTable();
            dt.Columns.Add("ID");
            dt.Columns.Add("Code");
            dt.Columns.Add("Name");
            dt.Rows.Add("7", "X001", "阿莫西林胶囊");
            var frm = new AddSingleDirectory(1, dt.Rows[0]);
            Answer(f => f == frm, f =>
            {
                Field<TextBox[]>(f, "textBoxes")[1].Text = "阿莫西林胶囊(0.25g)";
                ((Button)f.AcceptButton).PerformClick();
            });
            Assert.Equal(DialogResult.OK, frm.ShowDialog());
            Assert.Equal("7", (string)frm.joPamam["ID"]);
            Assert.Equal("X001", (string)frm.joPamam["Code"]);
            Assert.Equal("阿莫西林胶囊(0.25g)", (string)frm.joPamam["Name"]);
            Assert.Equal(2, (int)frm.joPamam["HisType"]);
        }

        [Fact]
        public void ExportWritesHeaderAndRowsToXls()
        {
            var dt = new DataTable();
            dt.Columns.Add("itemCode");
            dt.Columns.Add("itemDesc");
            dt.Rows.Add("A01", "阿莫西林");
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xls");
            Assert.Equal(file, ExportToExcel.DataTabletoExcel(dt, file));
            using (var fs = File.OpenRead(file))
            {
                var sheet = new HSSFWorkbook(fs).GetSheetAt(0);
                Assert.Equal("itemCode", sheet.GetRow(0).GetCell(0).StringCellValue);
                Assert.Equal("阿莫西林", sheet.GetRow(1).GetCell(1).StringCellValue);
            }
            File.Delete(file);
            Assert.Equal("", ExportToExcel.DataTabletoExcel(dt, Path.Combine(file, "missing", "x.xls")));
        }
    }
}
