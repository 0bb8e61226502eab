using System;
using System.IO;
using System.Reflection;
using DordaVik.Business;
using DordaVik.Helper;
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
        private readonly string id = Guid.NewGuid().ToString("N").Substring(0, 12);
        private string s;

        public IrisServicesTests()
        {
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

        private static JArray Rows(JObject reply) => (JArray)reply["result"]["data"];

        [Fact]
        public void SignRecordIsFoundAgainTheSameDay()
        {
            Assert.Equal(0, mis.saveSignRecord("SG" + id, out s));
            string signNo = "";
            Assert.True(mis.isSigned(ref signNo));
            Assert.Equal("SG" + id, signNo);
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
        public void RegistrationIsSavedQueriedWrittenBackAndCancelled()
        {
            var env = new JObject
            {
                ["msgid"] = "MSG" + id,
                ["input"] = new JObject
                {
                    ["mdtrtinfo"] = new JObject { ["psn_no"] = "P1003", ["insutype"] = "310", ["med_type"] = "21", ["mdtrt_cert_type"] = "02",
                        ["mdtrt_cert_no"] = "110101198505052345", ["begntime"] = "2026-12-18 09:10:00" },
                    ["diseinfo"] = new JArray(new JObject { ["diag_code"] = "S60.000", ["diag_name"] = "手指挫伤" })
                }
            };
            var reply = new JObject { ["output"] = new JObject { ["result"] = new JObject { ["mdtrt_id"] = Global.pat.mdtrtID } },
                ["validflag"] = 1, ["regstate"] = 1, ["type"] = 1, ["ExpContent"] = "" };
            Assert.Equal(0, mis.saveInpatRegisterInfo(env, reply, out s));
            Assert.Equal(0, mis.queryRegisterInfo(1, out s));
            JObject reg = (JObject)JObject.Parse(s)["data"];
            Assert.Equal("21", (string)reg["MedicalType"]);
            Assert.Equal("110101198505052345", (string)reg["CertificateNO"]);
            Assert.Equal("110100", (string)reg["InsuranceAreaCode"]);

            Assert.Equal(0, his.returnRegisterInfo(env, reply, out s));
            Assert.Equal(0, his.cancleRegister(out s));
            Assert.NotEqual(0, his.cancleRegister(out s));

            Assert.Equal(0, mis.cancleRegister(1, out s));
            Assert.NotEqual(0, mis.queryRegisterInfo(1, out s));
        }

        [Fact]
        public void FeesAreConvertedStoredUpdatedSummedAndDeleted()
        {
            mis.deleteFee(out s);
            Assert.Equal(0, his.getHisFee(Global.pat, out s));
            Assert.Equal(0, mis.convertHisFeeWithInsuCode(JObject.Parse(s), out s));
            JArray rows = (JArray)JObject.Parse(s)["data"];
            Assert.Equal("XA00000003", (string)rows[0]["med_list_codg"]);
            Assert.Equal("Y", (string)rows[0]["validFlag"]);

            Assert.Equal(0, mis.insertFee(rows, out s));
            var centre = new JArray(new JObject { ["feedetl_sn"] = rows[0]["feedetl_sn"], ["fulamt_ownpay_amt"] = 3, ["overlmt_amt"] = 1 });
            Assert.Equal(0, mis.updateFee(centre, out s));
            Assert.Equal(0, mis.getSumFee(out s));
            JObject sum = (JObject)JObject.Parse(s)["data"];
            Assert.Equal("13.00", (string)sum["Sumamt"]);
            Assert.Equal("3.00", (string)sum["FullOwnPayAmount"]);
            Assert.Equal("1.00", (string)sum["OverLimitAmount"]);

            Assert.Equal(0, mis.deleteFee(out s));
            Assert.Equal(0, mis.getSumFee(out s));
            Assert.Equal("0", (string)JObject.Parse(s)["data"]["Sumamt"]);
        }

        [Fact]
        public void SettlementIsSavedQueriedAndCancelledLeavingOneReversal()
        {
            string setlId = "ST" + id;
            var reply = new JObject
            {
                ["output"] = new JObject
                {
                    ["setlinfo"] = new JObject { ["setl_id"] = setlId, ["mdtrt_id"] = Global.pat.mdtrtID, ["psn_no"] = "P1003", ["med_type"] = "11",
                        ["medfee_sumamt"] = 13, ["fund_pay_sumamt"] = 8, ["acct_pay"] = 3, ["psn_cash_pay"] = 2, ["hosp_part_amt"] = 0 },
                    ["setldetail"] = new JArray(new JObject { ["fund_pay_type"] = "310100", ["fund_payamt"] = 8 })
                }
            };
            Global.pat.admType = 1;
            Assert.Equal(0, mis.saveSettlement(reply, out s));
            Assert.Equal(0, mis.saveSettlementDetail(reply, out s));
            Assert.Equal(0, mis.convertSettlementWithInsuCode(reply, out s));
            Assert.Equal("职工基本医疗保险统筹基金", (string)JObject.Parse(s)["setldetail"][0]["fund_pay_type_name"]);

            // the queries of OPQuerySettlementProcess and of the cancel steps
            string valid = "SELECT * FROM  BS_MedInsuSettlement WHERE billType = 1 and ValidFlag = 1  AND Hospital_Dr=50 AND Interface_Dr=1"
                + " AND SettlementID ='" + setlId + "'";
            string reversal = " SELECT * FROM  BS_MedInsuSettlement WHERE  ValidFlag = 0 AND BillType = -1  AND Hospital_Dr=50 AND Interface_Dr=1"
                + " AND SettlementID ='" + setlId + "'";
            JArray rows = Rows(mis.QuerySettlementInfo(new JObject { ["sqlStr"] = valid }));
            Assert.Single(rows);
            Assert.Equal("110100", (string)rows[0]["insuplc_admdvs"]);

            Global.pat.settlID = setlId;
            Assert.Equal(0, mis.cancleSettlement("NEW" + id, out s));
            Assert.Empty(Rows(mis.QuerySettlementInfo(new JObject { ["sqlStr"] = valid })));
            rows = Rows(mis.QuerySettlementInfo(new JObject { ["sqlStr"] = reversal }));
            Assert.Single(rows);
            Assert.Equal(-13, (double)rows[0]["Sumamt"]);
            Assert.NotEqual(0, mis.cancleSettlement("NEW" + id, out s));
        }

        [Fact]
        public void SettlementWrittenBackToHisMustBalance()
        {
            var setl = new JObject { ["setl_id"] = "ST" + id, ["medfee_sumamt"] = "13.00", ["fund_pay_sumamt"] = "8", ["acct_pay"] = "3", ["psn_cash_pay"] = "1" };
            Assert.NotEqual(0, his.returnOutpatSettlementInfo(new JObject(), setl, out s));
            Assert.Contains("!=medFee(13.00)", s);

            setl["psn_cash_pay"] = "2";
            Assert.Equal(0, his.returnOutpatSettlementInfo(new JObject(), setl, out s));
            JObject result = (JObject)JObject.Parse(s)["result"];
            Assert.Equal(13m, (decimal)result["sumamt"]);
            Assert.Null(result["setl_id"]);
            Assert.Equal(0, his.cancleSettlementInfo(null, out s));
        }

        [Fact]
        public void CentreLogIsFoundByTheExceptionScreensQuery()
        {
            var inParam = new JObject { ["infno"] = "2201", ["msgid"] = "MSG" + id, ["insuplc_admdvs"] = "110100",
                ["inf_time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
            typeof(InvokeHelper).GetMethod("saveCenterLog", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(new InvokeHelper(), new object[] { inParam.ToString(), "{\"infcode\":0}" });
            string sql = "SELECT * FROM  BS_MedInsuTransactionLog WHERE Hospital_Dr=50 and InfDate>='" + DateTime.Now.ToString("yyyy-MM-dd")
                + "' and InfDate<='" + DateTime.Now.AddDays(1).ToString("yyyy-MM-dd") + "' and PSNNO='P1003' and Infno='2201'";
            JArray rows = Rows(mis.QueryTransactionLog(new JObject { ["sqlStr"] = sql }));
            JToken row = rows.Last;
            Assert.Equal("MSG" + id, (string)row["msgid"]);
            Assert.Equal("110100", (string)row["insuplc_admdvs"]);
        }
    }
}
