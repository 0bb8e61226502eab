using System;
using System.IO;
using System.Linq;
using DordaVik;
using DordaVik.Business;
using DordaVik.Helper;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Enterprise.Tests
{
    // DordaVik's centre trades through its own InvokeHelper and business classes against the insurance-centre
    // stand-in on 127.0.0.1:18081, signed with the keys that HisMainBusiness.setGlobalInterface gives.
    [Collection("DordaVik")]
    public class InsuCenterTests
    {
        private readonly InvokeHelper invoker = new InvokeHelper();
        private string msg;

        public InsuCenterTests()
        {
            Global.curEvt.path = Path.GetTempPath();
            Global.curEvt.mac = "00FFF254308F";
            var record = new JObject
            {
                ["HospitalDr"] = "50", ["hisHospitalDr"] = "50", ["HospitalName"] = "示例医院", ["ID"] = "1", ["InterfaceID"] = "YB01",
                ["CenterURL"] = "http://127.0.0.1:18081", ["CenterURL2"] = "http://127.0.0.1:18081", ["AreaCode"] = "110100", ["HospitalNO"] = "H11010000001"
            };
            new HisMainBusiness().setGlobalInterface(record, out Global.inf);
            Global.user.ID = "7";
            Global.user.type = "1";
            Global.pat = new Patients { insuplc_admdvs = "110100" };
        }

        private JObject Call(TradeEnum trade, JObject input)
        {
            JObject rtn = invoker.invokeCenterService(trade, input);
            Assert.True(rtn.parseCenterRtnValue(out msg) == 0, msg);
            return rtn;
        }

        [Fact]
        public void SignInIsAcceptedAndAWrongSignatureRefused()
        {
            Global.curEvt.signno = "";
            Assert.Equal(0, new CenterBusiness().signIn(out JObject rtn));
            Assert.Equal((string)rtn.SelectToken("output.signinoutb.sign_no"), Global.curEvt.signno);
            Assert.NotEmpty(Global.curEvt.signno);

            Global.inf.SK = "WRONG_SECRET";
            JObject refused = invoker.invokeCenterService(TradeEnum.SignIn, new JObject { ["signIn"] = new JObject { ["opter_no"] = "7" } });
            Assert.NotEqual(0, refused.parseCenterRtnValue(out msg));
            Assert.Contains("签名校验失败", msg);
        }

        [Fact]
        public void PatientInfoOfTheCardIsParsedAndAnUnknownPersonRefused()
        {
            Global.pat.mdtrtcertType = "03";
            Global.pat.mdtrtcertNO = "A12345678";
            Assert.Equal(0, new ReadCardProcess().trade1101(out msg));
            Assert.Equal("110101199001011234", Global.pat.certNO);
            Assert.Equal("110100", Global.pat.insuplc_admdvs);
            Assert.Equal("张三", (string)JObject.Parse(msg).SelectToken("output.baseinfo.psn_name"));

            Global.pat.mdtrtcertNO = "Z99999999";
            Global.pat.certNO = "";
            Assert.Equal(-1, new ReadCardProcess().trade1101(out msg));
            Assert.Contains("未查询到人员参保信息", msg);
        }

        [Fact]
        public void OutpatientSettlementIsComputedFromTheUploadedFees()
        {
            const string psn = "11000000000000000001";
            JObject reg = Call(TradeEnum.OutpatientRegistration, new JObject { ["data"] = new JObject
            {
                ["psn_no"] = psn, ["insutype"] = "310", ["begntime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), ["mdtrt_cert_type"] = "02",
                ["mdtrt_cert_no"] = "110101199001011234", ["ipt_otp_no"] = "1001", ["med_type"] = "11"
            } });
            string mdtrtId = JsonHelper.getDestValue(reg, "output.data.mdtrt_id");
            Assert.NotEmpty(mdtrtId);

            // class 01 drug 25.00, class 02 drug 18.00 (10% own share), an item outside the catalogue 7.00
            var fees = new JArray(
                Row(mdtrtId, "1", "XJ01CAA040A001010104457", 2, 12.5m), Row(mdtrtId, "2", "XN02BEA099A001010101234", 1, 18m), Row(mdtrtId, "3", "H0000001", 1, 7m));
            JArray result = JArray.Parse(JsonHelper.getDestValue(Call(TradeEnum.OutpatientFeeUpload, new JObject { ["feedetail"] = fees }), "output.result"));
            Assert.Equal(new[] { "01", "02", "03" }, result.Select(r => (string)r["chrgitm_lv"]));

            var settlement = new JObject { ["data"] = new JObject { ["psn_no"] = psn, ["mdtrt_id"] = mdtrtId, ["medfee_sumamt"] = "50.00", ["acct_used_flag"] = "1", ["insutype"] = "310" } };
            JObject pre = Call(TradeEnum.OutpatientPreSettlement, settlement);
            JObject setl = Call(TradeEnum.OutpatientSettlement, settlement);
            foreach (JObject reply in new[] { pre, setl })
            {
                Assert.Equal(50m, (decimal)reply.SelectToken("output.setlinfo.medfee_sumamt"));
                Assert.Equal(7m, (decimal)reply.SelectToken("output.setlinfo.fulamt_ownpay_amt"));
                Assert.Equal(1.8m, (decimal)reply.SelectToken("output.setlinfo.preselfpay_amt"));
                Assert.Equal(28.84m, (decimal)reply.SelectToken("output.setlinfo.fund_pay_sumamt"));
                Assert.Equal(21.16m, (decimal)reply.SelectToken("output.setlinfo.acct_pay"));
                Assert.Equal(0m, (decimal)reply.SelectToken("output.setlinfo.psn_cash_pay"));
            }
            string setlId = JsonHelper.getDestValue(setl, "output.setlinfo.setl_id");
            Assert.NotEmpty(setlId);
            Assert.NotEqual(0, invoker.invokeCenterService(TradeEnum.OutpatientSettlement, settlement).parseCenterRtnValue(out msg));

            var cancel = new JObject { ["data"] = new JObject { ["mdtrt_id"] = mdtrtId, ["psn_no"] = psn, ["setl_id"] = setlId, ["exp_content"] = "" } };
            Assert.NotEqual(setlId, JsonHelper.getDestValue(Call(TradeEnum.OutpatientSettlementCancel, cancel), "output.setlinfo.setl_id"));
            Assert.NotEqual(0, invoker.invokeCenterService(TradeEnum.OutpatientSettlementCancel, cancel).parseCenterRtnValue(out msg));
        }

        private static JObject Row(string mdtrtId, string sn, string code, decimal cnt, decimal pric) => new JObject
        {
            ["feedetl_sn"] = sn, ["mdtrt_id"] = mdtrtId, ["psn_no"] = "11000000000000000001", ["med_list_codg"] = code, ["cnt"] = cnt, ["pric"] = pric,
            ["det_item_fee_sumamt"] = cnt * pric, ["chrg_bchno"] = "1001", ["med_type"] = "11"
        };

        [Fact]
        public void CatalogueVersionIsDownloadedUnzippedAndTheLastHasNoNewer()
        {
            foreach (string dir in new[] { "YBDLOAD", "Download" })
            {
                string path = Path.Combine(Environment.CurrentDirectory, dir);
                if (Directory.Exists(path)) Directory.Delete(path, true);
            }
            JObject first = new HisMainBusiness().DownloadDirectory(TradeEnum.CMDirectory, "0");
            Assert.True(JsonHelper.parseIrisRtnValue(first, out msg) == 0, msg);
            string[] lines = File.ReadAllLines((string)first["filePath"]);
            Assert.Equal(2, lines.Length);
            string[] cols = lines[0].Split('\t');
            Assert.Equal(85, cols.Length);
            Assert.Equal(new[] { "XJ01CAA040A001010104457", "阿莫西林胶囊", "20240101001" }, new[] { cols[0], cols[7], cols[83] });

            Assert.NotEqual(0, JsonHelper.parseIrisRtnValue(new HisMainBusiness().DownloadDirectory(TradeEnum.CMDirectory, "20240201001"), out msg));
            Assert.Contains("没有比版本20240201001更新的版本", msg);
        }
    }
}
