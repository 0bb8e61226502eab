/*
 * Tests that call HisIrisServices over HTTP with the shared static Global settings, which the
 * constructor rewrites before each test. xUnit makes a new instance per test, so each test gets
 * its own random id. The shared collection keeps these tests from running in parallel with each
 * other while they rewrite that shared state.
 */
using System;
using System.IO;
using DordaVik.Business;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Enterprise.Tests
{
    // The round trips under DordaVik's jobs, through HisIrisServices and MIIrisServices against the Iris stand-in on
    // 127.0.0.1:18080, on the seed's outpatient visit 1003 (李四).
    [Collection("DordaVik")]
    public class IrisServicesTests
    {
        private readonly HisIrisServices his = new HisIrisServices();
        private readonly MIIrisServices mis = new MIIrisServices();
        /// <summary>
        /// The first 12 hex characters of a GUID make the machine tag, mdtrtID and setl_id differ
        /// on every run.
        /// </summary>
        private readonly string id = Guid.NewGuid().ToString("N").Substring(0, 12);
        /// <summary>
        /// Receives each call's out response text and is reused across calls.
        /// </summary>
        private string s;

        public IrisServicesTests()
        {
            // Both configurations use one host, and only the url paths set below tell them apart.
            Global.hisConfig.ip = Global.insuConfig.ip = "http://127.0.0.1:18080";
            Global.hisConfig.url = "his";
            Global.insuConfig.url = "insu";
            Global.curEvt.path = Path.GetTempPath();
            Global.curEvt.mac = "T-" + id;
            Global.inf.hospitalDr = Global.inf.hisHospitalDr = 50;
            Global.inf.interfaceDr = 1;
            Global.user.ID = "7";
            Global.pat = new Patients { adm_Dr = 1003, name = "李四", mdtrtID = "MD" + id, psn_no = "P1003", medType = "11", insuplc_admdvs = "110100" };
        }

        [Fact]
        public void HisVisitGivesPatientAndDiagnoses()
        {
            Assert.Equal(0, his.GetHisPatBaseInfo(out s));
            Assert.Equal("李四", (string)JObject.Parse(s)["result"]["patName"]);
            Assert.Equal(0, his.getPatDiagnoses(Global.pat, out s));
            JObject diag = JObject.Parse(s);
            Assert.Equal("OPD", (string)diag["diseinfo"][0]["diaTypeCode"]);
            Assert.Equal("S60.000", (string)diag["mdtrtinfo"]["dscg_maindiag_code"]);
        }

        [Fact]
        public void SettlementWrittenBackToHisMustBalance()
        {
            // 8 + 3 + 1 = 12, which is not 13.00, so the write-back is expected to fail and name
            // the fee.
            var setl = new JObject { ["setl_id"] = "ST" + id, ["medfee_sumamt"] = "13.00", ["fund_pay_sumamt"] = "8", ["acct_pay"] = "3", ["psn_cash_pay"] = "1" };
            Assert.NotEqual(0, his.returnOutpatSettlementInfo(new JObject(), setl, out s));
            Assert.Contains("!=medFee(13.00)", s);

            // 8 + 3 + 2 = 13, which matches medfee_sumamt, so the write-back should now succeed.
            setl["psn_cash_pay"] = "2";
            Assert.Equal(0, his.returnOutpatSettlementInfo(new JObject(), setl, out s));
            JObject result = (JObject)JObject.Parse(s)["result"];
            Assert.Equal(13m, (decimal)result["sumamt"]);
            // The result carries sumamt but not setl_id.
            Assert.Null(result["setl_id"]);
            Assert.Equal(0, his.cancleSettlementInfo(null, out s));
        }
    }
}
