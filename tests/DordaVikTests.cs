/*
 * Checks DordaVik's centre request envelope and reply-code rules through JsonHelper and the static
 * Global state. It also checks that a refused centre file download leaves no open handle on its
 * file. Because Global is shared, the class joins the DordaVik collection and runs one at a time
 * with the forms tests.
 */
using System;
using System.IO;
using DordaVik;
using DordaVik.Business;
using DordaVik.Helper;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Enterprise.Tests
{
    // DordaVik's centre envelope and reply rules, through its own JsonHelper and Global state; the centre's file
    // download, after the host's Init, against the centre stand-in on 127.0.0.1:18081.
    [Collection("DordaVik")]
    public class DordaVikTests
    {
        [Fact]
        public void CentreEnvelopeCarriesSessionAndReplyCodesAreRead()
        {
            Global.inf.hospitalNO = "H0001";
            Global.inf.hospitalName = "示例医院";
            Global.inf.areaCode = "369900";
            Global.user.ID = "u01";
            Global.user.type = "1";
            Global.curEvt.signno = "S123";
            Global.pat.insuplc_admdvs = "360100";
            Global.pat.cardSN = "CARD01";

            // card_sn is read from Global.pat.card.SN. The assertion below shows that the value
            // set through cardSN reaches it.
            JObject env = JObject.Parse(JsonHelper.setCenterInpar("2401", new JObject { ["mdtrtinfo"] = new JObject { ["card_sn"] = Global.pat.card.SN } }));

            Assert.Equal("2401", (string)env["infno"]);
            // msgid is also kept in Global.curEvt.msgid. It is the hospital number followed by 18
            // more characters.
            Assert.Equal(Global.curEvt.msgid, (string)env["msgid"]);
            Assert.StartsWith("H0001", (string)env["msgid"]);
            Assert.Equal("H0001".Length + 18, ((string)env["msgid"]).Length);
            Assert.Equal("369900", (string)env["mdtrtarea_admvs"]);
            Assert.Equal("360100", (string)env["insuplc_admdvs"]);
            Assert.Equal("u01", (string)env["opter"]);
            Assert.Equal("S123", (string)env["sign_no"]);
            Assert.Equal("CARD01", (string)env.SelectToken("input.mdtrtinfo.card_sn"));

            // infcode 0 gives 0 and infcode -1 gives -1 with err_msg. A non-zero errcode gives -1
            // with errmsg even when infcode is 0. errorCode/errorMessage gives -2.
            Assert.Equal(0, JObject.Parse("{\"infcode\":\"0\",\"err_msg\":\"\",\"output\":{\"result\":{\"mdtrt_id\":\"M1\"}}}").parseCenterRtnValue(out string msg));
            Assert.Equal(-1, JObject.Parse("{\"infcode\":\"-1\",\"err_msg\":\"参保人不存在\"}").parseCenterRtnValue(out msg));
            Assert.Equal("参保人不存在", msg);
            Assert.Equal(-1, JObject.Parse("{\"errcode\":1,\"errmsg\":\"目录对照重复\",\"infcode\":\"0\"}").parseCenterRtnValue(out msg));
            Assert.Equal("目录对照重复", msg);
            Assert.Equal(-2, JObject.Parse("{\"errorCode\":\"500\",\"errorMessage\":\"网关异常\"}").parseCenterRtnValue(out msg));
            Assert.Equal("网关异常", msg);
        }

        [Fact]
        public void RefusedCentreFileDownloadLeavesTheFileClosed()
        {
            string dir = Path.GetDirectoryName(typeof(InsuBusiness).Assembly.Location);
            // The working directory is set to the assembly folder so Init and the download resolve
            // their relative paths there.
            Environment.CurrentDirectory = dir;
            new InsuBusiness().Init(File.ReadAllText(Path.Combine(dir, "../../../../examples/HisCaller/samples/Init.json")));
            JObject rtn = new CenterBusiness().SaveFile(JObject.Parse("{output:{filename:'refused.zip',file_qury_no:'none'}}"), "");
            Assert.Equal(-100, (int)rtn["errorCode"]);
            // Opening with FileShare.None throws if any handle on the file is still open. A
            // successful open therefore shows the refused download closed it.
            using (new FileStream(Path.Combine(dir, "Download", "refused.zip"), FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
            File.Delete(Path.Combine(dir, "Download", "refused.zip"));
        }
    }
}
