/*
 * Runs each InsuBusiness job end to end from JSON sample files, then checks the JSON it returns
 * and the rows it leaves in the store that Sql queries. The constructor sets the working folder,
 * writes a card file and runs Init once, so every test starts from an initialised instance. Tests
 * that need a visit copy a seed visit under a random admID with NewVisit, then chain Register,
 * Fees and Settle in that order. Each step hands the mdtrt_id or setl_id that the next sample
 * needs. Jobs that open dialogs go through Call, whose timer clicks them through.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DordaVik;
using DordaVik.Business;
using DordaVik.Helper;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Enterprise.Tests
{
    // Each job through InsuBusiness as examples/HisCaller joins it, on the samples of examples/HisCaller/samples, against
    // the Iris stand-in (127.0.0.1:18080) and the centre stand-in (127.0.0.1:18081). Every test works on a fresh copy
    // of a seed visit; the dialogs DordaVik opens are answered by a timer.
    [Collection("DordaVik")]
    public class InsuBusinessTests
    {
        /// <summary>
        /// The samples path climbs four folders up from the assembly folder, so it depends on the
        /// build output staying at that depth.
        /// </summary>
        private static readonly string Dir = Path.GetDirectoryName(typeof(InsuBusiness).Assembly.Location);
        private static readonly string Samples = Path.Combine(Dir, "../../../../examples/HisCaller/samples");
        /// <summary>
        /// xUnit builds a new instance for each test, so each test draws its own admID.
        /// Next(900000) gives 0 to 899999, so adm falls in 20000 to 919999, which stays clear of
        /// the seed IDs 1001 to 1003.
        /// </summary>
        private readonly int adm = 20000 + new Random().Next(900000);
        private readonly InsuBusiness ib;

        public InsuBusinessTests()
        {
            // Makes relative paths resolve against the test assembly's folder rather than the
            // folder the runner started in.
            Environment.CurrentDirectory = Dir;
            string card = Path.Combine(Path.GetTempPath(), "insubusiness-card.txt");
            // The file is rewritten for every test, so the edits two tests make to it later do not
            // carry over into the next test.
            File.WriteAllText(card, "name=张三\ncertno=110101199001011234\ngender=1\nbirthday=1990-01-01\nnationality=01\nadmdvs=110100\n"
                + "card_no=A12345678\ncard_sn=110100D156000005000123456789ABCD\nec_token=110100ecJ3kQ7mP2xW9vT4nB8\n");
            Environment.SetEnvironmentVariable("CARD_FILE", card);
            ib = new InsuBusiness();
            // Runs Init with the plain Init sample so each test's InsuBusiness is initialised
            // before any job is called.
            ib.Init(Sample("Init").ToString());
        }

        // sample file with the test's visit in place of the seed visit
        private JObject Sample(string name) => JObject.Parse(File.ReadAllText(Path.Combine(Samples, name + ".json"))
            .Replace("1002", adm.ToString()).Replace("1001", adm.ToString()));

        // a copy of seed visit `from` (patient, diagnoses, fees) under this test's admID
        private void NewVisit(int from)
        {
            string sql = "";
            // For each table, the seed rows are copied into a temp table t, given the new admID
            // and put back, and t is dropped so the next table can reuse the name. his_adm gets
            // billID 'B' plus adm, and the others get ID cleared. For his_fee, substr(feedetl_sn,
            // 5) keeps the serial from its fifth character on, so with adm 345678 a serial 1002001
            // becomes 345678001.
            foreach (var t in new[] { "his_adm", "his_diag", "his_fee" })
                sql += $"CREATE TEMP TABLE t AS SELECT * FROM {t} WHERE admID = $v; UPDATE t SET admID = $adm"
                    + (t == "his_adm" ? ", billID = 'B' || $adm" : ", ID = NULL") + (t == "his_fee" ? ", feedetl_sn = $adm || substr(feedetl_sn, 5)" : "")
                    + $"; INSERT INTO {t} SELECT * FROM t; DROP TABLE t; ";
            // All the statements go in one call, with the seed admID bound as $v. $adm and $v are
            // placeholders bound through sqlParams, not C# interpolation.
            Sql(sql, from);
        }

        // runs sql on the Iris stand-in's store, $adm standing for this test's admID and $v for value
        private JArray Sql(string sql, object value = null) => (JArray)new InvokeHelper().invokeInsuService(new JObject
        {
            ["code"] = "09010099",
            ["params"] = new JArray(new JObject { ["sqlStr"] = sql, ["sqlParams"] = new JObject { ["$adm"] = adm, ["$v"] = new JValue(value) } })
        }.ToString(), "test")["result"]["data"];

        // calls the job while a timer answers each dialog: `pick` may set the dialog up, then its OK / Yes is pressed
        private static JObject Call(Func<string, string> job, JObject input, Action<Form> pick = null)
        {
            // A WinForms timer ticks on the UI thread, so it fires while a job's modal dialog is
            // pumping messages.
            var timer = new Timer { Interval = 200 };
            // n counts button presses across every dialog in one call. Once it reaches 40, dialogs
            // are cancelled instead of confirmed, so a job that keeps reopening dialogs still
            // ends.
            int n = 0;
            timer.Tick += (s, e) =>
            {
                // OpenForms is in opening order, so the last visible form is the most recently
                // shown dialog.
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible);
                if (f == null) return;
                // pick runs on every tick, before the press, so it can run more than once on the
                // same dialog.
                pick?.Invoke(f);
                // The AcceptButton is preferred. Otherwise every nested button is searched, with
                // spaces removed, so a label written with spaces between its characters still
                // matches.
                var ok = f.AcceptButton as Button ?? Controls(f).OfType<Button>().FirstOrDefault(b =>
                    new[] { "确定", "OK", "Yes" }.Any(t => b.Text.Replace(" ", "").Contains(t)));
                // The && skips ++n when no button is found, so a dialog without one is closed with
                // Yes and is not counted. On the 40th press, ++n gives 40 and the dialog gets
                // Cancel.
                if (ok != null && ++n < 40) ok.PerformClick();
                else f.DialogResult = n < 40 ? DialogResult.Yes : DialogResult.Cancel;
            };
            timer.Start();
            try
            {
                string rtn = job(input.ToString());
                // An empty reply becomes an empty object because JObject.Parse throws on an empty
                // string.
                return rtn == "" ? new JObject() : JObject.Parse(rtn);
            }
            finally
            {
                // Disposing stops the timer, so it cannot press buttons in dialogs from later
                // calls.
                timer.Dispose();
            }
        }

        /// <summary>
        /// Flattens the control tree depth first, listing each control before its children.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Control> Controls(Control c) =>
            c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Controls(x)));

        private static Action<Form> Card(string type) => f =>
        {
            // "01" maps to rbEC, "02" to rbIDCard, and any other code to rbSSCard. The radio
            // buttons are private fields, so they are reached by reflection.
            var rb = f.GetType().GetField(type == "01" ? "rbEC" : type == "02" ? "rbIDCard" : "rbSSCard", BindingFlags.NonPublic | BindingFlags.Instance);
            // A dialog without that field, such as a message box, is left alone, so the same pick
            // can run on every dialog.
            if (rb != null) ((RadioButton)rb.GetValue(f)).Checked = true;
        };

        [Fact]
        public void InitSignsInThenFindsTheSignRecord()
        {
            JObject input = Sample("Init");
            // A fresh userCode and mac keep this Init from matching the state the constructor's
            // Init left.
            input["session"][0]["userCode"] = "T" + adm;
            Global.curEvt.mac = "M" + adm;
            JObject first = JObject.Parse(ib.Init(input.ToString()));
            Assert.Equal("签到成功", (string)first["errorMessage"]);
            string signNo = (string)first["result"]["output"]["signinoutb"]["sign_no"];
            Assert.Single(Sql("SELECT * FROM BS_MedInsuSignRecord WHERE SignNO = $v", signNo));
            // A second Init with the same user and mac must report plain initialisation rather
            // than a second sign-in.
            Assert.Equal("初始化成功！", (string)JObject.Parse(ib.Init(input.ToString()))["errorMessage"]);
        }

        [Theory]
        [InlineData("M1", "01")]
        [InlineData("M1", "02")]
        [InlineData("Z1", "03")]
        public void GetPatientInfoReadsTheCardAndTheChosenInsurance(string type, string card)
        {
            JObject rtn = Call(ib.GetPatientInfo, Sample("GetPatientInfo-" + type), Card(card));
            // The Z1 reply nests the patient under result, while M1 returns it at the top level.
            JObject pat = type == "Z1" ? (JObject)rtn["result"] : rtn;
            Assert.Equal("110101199001011234", (string)pat["output"]["baseinfo"]["certno"]);
            Assert.Equal("110100", (string)pat["selectedInsuInfo"]["insuplc_admdvs"]);
            Assert.Equal(card, (string)pat["selectedInsuInfo"]["mdtrt_cert_type"]);
        }

        // the test's inpatient visit registered through Register Z2; returns the mdtrt_id the centre gave
        private string Register()
        {
            // Seed visit 1002 is the inpatient seed copied for every registration.
            NewVisit(1002);
            JObject rtn = Call(ib.Register, Sample("Register-Z2"));
            Assert.True((int)rtn["errorCode"] == 0, rtn.ToString());
            // [0] throws if no his_adm row was marked RegState = 1, so a registration that leaves
            // no mark fails here.
            return (string)Sql("SELECT mdtrt_id FROM his_adm WHERE admID = $adm AND RegState = 1")[0]["mdtrt_id"];
        }

        [Fact]
        public void RegisterZ2RegistersTheInpatientVisit()
        {
            string mdtrtId = Register();
            Assert.Single(Sql("SELECT * FROM BS_MedInsuRegisterInfo WHERE Adm_Dr = $adm AND InsuRegID = $v AND ValidFlag = 1", mdtrtId));
        }

        // a sample for the test's registered visit
        private JObject Sample(string name, string mdtrtId, string setlId = "") =>
            JObject.Parse(Sample(name).ToString().Replace("MDTRT_ID", mdtrtId).Replace("SETL_ID", setlId));

        private static void Ok(JObject rtn, string msg)
        {
            // The whole reply is the failure message, so a failed job shows the centre's answer.
            Assert.True((int)rtn["errorCode"] == 0, rtn.ToString());
            Assert.Equal(msg, (string)rtn["errorMessage"]);
        }

        private string Fees(string mdtrtId)
        {
            // Returns its argument so calls chain as Settle(Fees(Register())).
            Ok(Call(ib.FeeUpload, Sample("FeeUpload-Z3", mdtrtId)), "住院费用上传成功");
            return mdtrtId;
        }

        // the inpatient visit registered, its fees uploaded and settled by Settlement Z5; returns its setl_id
        private string Settle(string mdtrtId)
        {
            Ok(Call(ib.Settlement, Sample("Settlement-Z5", Fees(mdtrtId))), "结算成功");
            // ValidFlag = 1 and BillType = 1 pick the settlement row that the job wrote.
            return (string)Sql("SELECT SettlementID FROM BS_MedInsuSettlement WHERE Adm_Dr = $adm AND ValidFlag = 1 AND BillType = 1")[0]["SettlementID"];
        }

        [Fact]
        public void RegisterZ2CCancelsTheRegistration()
        {
            // Register() runs while building the sample, so the visit is registered before the
            // cancel call.
            Ok(Call(ib.Register, Sample("Register-Z2C", Register())), "取消医保登记成功");
            Assert.Empty(Sql("SELECT * FROM his_adm WHERE admID = $adm AND RegState = 1"));
            Assert.Empty(Sql("SELECT * FROM BS_MedInsuRegisterInfo WHERE Adm_Dr = $adm AND ValidFlag = 1"));
        }

        [Fact]
        public void RegisterZ6CCancelsTheDischarge()
        {
            string mdtrtId = Register();
            // The discharge is sent straight to the centre, bypassing InsuBusiness, so Z6C has a
            // discharge to cancel. JObject.Parse accepts the single quotes and unquoted names.
            JObject exit = new InvokeHelper().invokeCenterService(TradeEnum.InpatientExit, JObject.Parse(
                "{dscginfo:{mdtrt_id:'" + mdtrtId + "',psn_no:'11000000000000000001',endtime:'2026-12-18 10:00:00'},diseinfo:[]}"));
            Assert.Equal("0", (string)exit["infcode"]);
            Ok(Call(ib.Register, Sample("Register-Z6C", mdtrtId)), "取消出院登记成功");
            // Cancelling again must fail because the discharge is already cancelled.
            Assert.NotEqual(0, (int)Call(ib.Register, Sample("Register-Z6C", mdtrtId))["errorCode"]);
        }

        [Fact]
        public void FeeUploadZ3UploadsTheVisitsFees()
        {
            Fees(Register());
            // Expects the three fee rows of the copied visit.
            Assert.Equal(3, Sql("SELECT * FROM BS_MedInsuFee WHERE Adm_Dr = $adm").Count);
        }

        [Fact]
        public void FeeUploadZ3CCancelsTheFees()
        {
            Ok(Call(ib.FeeUpload, Sample("FeeUpload-Z3C", Fees(Register()))), "住院费用明细取消成功");
            Assert.Empty(Sql("SELECT * FROM BS_MedInsuFee WHERE Adm_Dr = $adm"));
        }

        [Fact]
        public void SettlementZ4PreSettlesAndWritesItToTheHis()
        {
            JObject rtn = Call(ib.Settlement, Sample("Settlement-Z4", Fees(Register())));
            Assert.True((int)rtn["errorCode"] == 0, rtn.ToString());
            Assert.Equal("J18.900", (string)rtn["DischargeRegister"]["diseinfo"].Single()["diag_code"]);
            // Z4 must leave a non-empty preSettleInfo on the visit.
            Assert.NotEqual("", (string)Sql("SELECT preSettleInfo FROM his_adm WHERE admID = $adm")[0]["preSettleInfo"]);
        }

        [Fact]
        public void SettlementZ5SettlesTheInpatientVisit()
        {
            string setlId = Settle(Register());
            Assert.Single(Sql("SELECT * FROM his_settle WHERE admID = $adm AND ValidFlag = 1"));
            Assert.NotEmpty(Sql("SELECT * FROM BS_MedInsuSettlementDetail WHERE SettlementID = $v", setlId));
        }

        [Fact]
        public void SettlementZ5CCancelsTheSettlement()
        {
            string mdtrtId = Register();
            // Settle(mdtrtId) runs while the arguments are built, so a settlement exists and its
            // setl_id fills SETL_ID.
            Ok(Call(ib.Settlement, Sample("Settlement-Z5C", mdtrtId, Settle(mdtrtId))), "取消结算成功");
            Assert.Empty(Sql("SELECT * FROM BS_MedInsuSettlement WHERE Adm_Dr = $adm AND ValidFlag = 1"));
            Assert.Empty(Sql("SELECT * FROM his_settle WHERE admID = $adm AND ValidFlag = 1"));
        }

        // the outpatient visit (a copy of seed visit `from`) charged by Settlement M5: card, registration, fees,
        // pre-settlement, settlement
        private JObject Charge(int from = 1001, string card = "03")
        {
            NewVisit(from);
            // card "03" selects rbSSCard through Card.
            JObject rtn = Call(ib.Settlement, Sample("Settlement-M5"), Card(card));
            Ok(rtn, "结算成功");
            return rtn;
        }

        [Theory]
        [InlineData(1001, "03", "张三")]
        [InlineData(1003, "01", "李四")]
        public void SettlementM5ChargesTheOutpatientVisit(int from, string card, string person)
        {
            if (from == 1003) // 李四 shows his e-voucher
                File.WriteAllText(Environment.GetEnvironmentVariable("CARD_FILE"), "name=李四\ncertno=110101198505052345\nid_type=01\nec_token=110100ecL4\n");
            Charge(from, card);
            JObject setl = (JObject)Assert.Single(Sql("SELECT * FROM BS_MedInsuSettlement WHERE Adm_Dr = $adm AND ValidFlag = 1 AND BillType = 1"));
            Assert.Equal(person, (string)setl["PatientName"]);
            Assert.Equal(card, (string)setl["MdtrtCertType"]);
            Assert.Single(Sql("SELECT * FROM his_settle WHERE admID = $adm AND ValidFlag = 1"));
        }

        // a card or e-voucher of a person the centre does not know, or no ID card on the reader: the charge stops at the card read with the reader's or the centre's message and settles nothing
        [Theory]
        [InlineData("01")]
        [InlineData("02")]
        [InlineData("03")]
        public void SettlementM5FailsWhereTheCardCannotBeReadOrThePersonIsUnknown(string card)
        {
            NewVisit(1001);
            // This card file carries no name or certno, so all three card types are expected to
            // stop at the card read.
            File.WriteAllText(Environment.GetEnvironmentVariable("CARD_FILE"), "admdvs=110100\ncard_no=A00000000\n"
                + "card_sn=110100D156000005000000000000000\nec_token=110100ecUnknown\n");
            JObject rtn = Call(ib.Settlement, Sample("Settlement-M5"), Card(card));
            Assert.StartsWith("获取基本信息提示：", (string)rtn["errorMessage"]);
            // Nothing may be settled when the card read fails.
            Assert.Empty(Sql("SELECT * FROM BS_MedInsuSettlement WHERE Adm_Dr = $adm AND ValidFlag = 1"));
        }

        [Fact]
        public void SettlementM5CCancelsTheOutpatientCharge()
        {
            Charge();
            // Takes MdtrtID and SettlementID from the row Charge left to fill both placeholders of
            // the cancel sample.
            JObject setl = (JObject)Sql("SELECT * FROM BS_MedInsuSettlement WHERE Adm_Dr = $adm AND BillType = 1")[0];
            Ok(Call(ib.Settlement, Sample("Settlement-M5C", (string)setl["MdtrtID"], (string)setl["SettlementID"])), "取消成功!");
            Assert.Empty(Sql("SELECT * FROM BS_MedInsuSettlement WHERE Adm_Dr = $adm AND ValidFlag = 1"));
            Assert.Empty(Sql("SELECT * FROM his_settle WHERE admID = $adm AND ValidFlag = 1"));
        }

        [Fact]
        public void AgentFunPrintPrintsTheVisitsBill()
        {
            Settle(Register());
            var shown = new System.Collections.Generic.List<string>();
            // pick records each dialog's title on every tick, so titles repeat. Contains only
            // needs the preview to appear once.
            Ok(Call(ib.AgentFun, Sample("AgentFun-Print"), f => shown.Add(f.Text)), "");
            Assert.Contains("打印预览 - 医保结算单", shown);
        }

        [Fact]
        public void DownloadDirectoryDownloadUnzipsTheCatalogueFile()
        {
            // Download is called directly, not through Call, so it must run without any dialog.
            JObject rtn = JObject.Parse(ib.Download(Sample("Download-DirectoryDownload").ToString()));
            Assert.True((int)rtn["errorCode"] == 0, rtn.ToString());
            // filePath may name either a folder or a file.
            Assert.True(Directory.Exists((string)rtn["filePath"]) || File.Exists((string)rtn["filePath"]), rtn.ToString());
        }

        [Fact]
        public void DownloadDictionayDownloadGivesTheDictionary()
        {
            JObject rtn = JObject.Parse(ib.Download(Sample("Download-DictionayDownload").ToString()));
            Assert.Equal("0", (string)rtn["infcode"]);
            Assert.Contains("310", rtn["output"].ToString());
        }

        [Fact]
        public void UnknownBusinessTypeIsRefused()
        {
            JObject input = Sample("Settlement-M5");
            // The sample's businessType is replaced by Z9. The reply is checked as raw text,
            // without parsing.
            input["businessType"] = "Z9";
            Assert.Contains("传入的业务编码不对", ib.Settlement(input.ToString()));
        }

        [Fact]
        public void MalformedInParamGivesTheParserMessage()
        {
            // The input is cut off after "session", so the JSON parser's message is expected in
            // errorMessage.
            JObject rtn = JObject.Parse(ib.Register("{\"session\":"));
            Assert.Equal(-1, (int)rtn["errorCode"]);
            Assert.Contains("Unexpected end", (string)rtn["errorMessage"]);
        }

        [Fact]
        public void CentreErrorIsReturnedAndNothingIsCancelled()
        {
            Register();
            JObject rtn = Call(ib.Register, Sample("Register-Z2C", "NO-SUCH-VISIT"));
            Assert.Equal(-1, (int)rtn["errorCode"]);
            Assert.Contains("NO-SUCH-VISIT", rtn.ToString());
            // The failed cancel must leave the real visit still registered.
            Assert.Single(Sql("SELECT * FROM his_adm WHERE admID = $adm AND RegState = 1"));
        }

        [Fact]
        public void CancelOfAMissingSettlementFails()
        {
            string mdtrtId = Register();
            // Only the registration exists here, so the cancel names a settlement that was never
            // made.
            JObject rtn = Call(ib.Settlement, Sample("Settlement-Z5C", mdtrtId, "NO-SUCH-SETTLEMENT"));
            Assert.Equal(-1, (int)rtn["errorCode"]);
            Assert.Single(Sql("SELECT * FROM his_adm WHERE admID = $adm AND RegState = 1"));
        }
    }
}
