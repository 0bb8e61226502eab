using System;
using System.IO;
using DordaVik.Common;
using DordaVik.Helper;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Enterprise.Tests
{
    // The three card reads as ReadCardProcess makes them, through CardReader and the SSCard/NationECCode stand-ins.
    [Collection("DordaVik")]
    public class CardReaderTests
    {
        static string Present(string card)
        {
            string file = Path.Combine(Path.GetTempPath(), "card-" + Guid.NewGuid().ToString("N") + ".txt");
            if (card != null)
            {
                File.WriteAllText(file, card);
            }
            Environment.SetEnvironmentVariable("CARD_FILE", file);
            Global.curEvt.path = Path.GetTempPath();
            Global.inf.cardURL = "http://127.0.0.1/1.0.0/agent-card-init";
            Global.inf.ecURL = "http://127.0.0.1:18081";
            Global.inf.hospitalNO = "H0001";
            Global.inf.areaCode = "369900";
            Global.pat = new Patients();
            return file;
        }

        static int Read(string cardType, out string outParam)
        {
            outParam = "";
            if (cardType == "01")
            {
                return ECTokenReader.ECQuery("1", out outParam);
            }
            CardReader reader = new CardReader(Global.inf.cardURL, cardType == "02" ? Global.inf.hospitalNO : Global.inf.areaCode);
            Assert.Equal(0, reader.Init());
            return cardType == "02" ? reader.ReadSFZ(out outParam) : reader.ReadCardBas(out outParam);
        }

        [Theory]
        [InlineData("01")]
        [InlineData("02")]
        [InlineData("03")]
        public void ReadGivesThePresentedPerson(string cardType)
        {
            string file = Present("name=王芳\ncertno=360102198805061526\nadmdvs=360100\ncard_no=K7654321\ncard_sn=360100D15600000500A1B2C3\nec_token=360100ec9Qz\n");
            try
            {
                Assert.Equal(0, Read(cardType, out string outParam));
                if (cardType == "01")
                {
                    JObject reply = JObject.Parse(outParam);
                    Assert.Equal("0", reply.getDestValue("code"));
                    Assert.Equal("王芳", reply.getDestValue("data.userName"));
                    Assert.Equal("360102198805061526", reply.getDestValue("data.idNo"));
                    Assert.Equal("360100ec9Qz", reply.getDestValue("data.ecToken"));
                    return;
                }
                Assert.Equal("王芳", Global.pat.name);
                Assert.Equal("360102198805061526", Global.pat.certNO);
                Assert.Equal(cardType, Global.pat.mdtrtcertType);
                Assert.Equal(cardType == "02" ? "360102198805061526" : "K7654321", Global.pat.mdtrtcertNO);
                if (cardType == "03")
                {
                    Assert.Equal("360100", Global.pat.insuplc_admdvs);
                    Assert.Equal("360100D15600000500A1B2C3", Global.pat.cardSN);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Theory]
        [InlineData("01", "未扫描到医保电子凭证")]
        [InlineData("02", "未检测到身份证")]
        [InlineData("03", "未检测到社保卡")]
        public void NoCardFailsTheRead(string cardType, string message)
        {
            Present(null);
            Assert.NotEqual(0, Read(cardType, out string outParam));
            Assert.Equal(message, outParam);
            Assert.Null(Global.pat.name);
        }
    }
}
