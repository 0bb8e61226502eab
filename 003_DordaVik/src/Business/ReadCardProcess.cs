/*
 * Reads a patient's identity from one of three card types picked in a dialog, then fills the
 * shared global patient record. Each path sets the medical certificate type, gets an identity by
 * e-voucher query, ID card read or social security card read, and then calls trade1101. trade1101
 * sends the patient fields to the center and hands the reply to parsePatient, which copies card,
 * insurance and base data back into the global patient. The outParam field carries either the
 * error text or the reply JSON back to Process.
 */
namespace DordaVik.Business
{
    using Helper;
    using Newtonsoft.Json.Linq;
    using DordaVik.Forms;
    using System;

    class ReadCardProcess : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            ChooseCard form = new ChooseCard();
            try
            {
                if (DordaVik.Common.tools.ShowAppDialog(form) == System.Windows.Forms.DialogResult.OK)
                {
                    // Reset each time the dialog is confirmed. certType "01" is only a default:
                    // tradeEcToken and parsePatient overwrite it from their replies.
                    DordaVik.Variables.Global.businessType = "";
                    DordaVik.Variables.Global.pat.certType = "01";
                    if (form.cardType == "01")
                    {
                        DordaVik.Variables.Global.pat.mdtrtcertType = "01";
                        // The business type picked in the dialog is stored only on this path.
                        DordaVik.Variables.Global.businessType = form.businessType;
                        // E-voucher path: a token query or patient lookup failure stops here.
                        if (tradeEcToken(out outParam) != 0 || trade1101(out outParam) != 0)
                        {
                            return Error(outParam);
                        }
                        return Success();

                    }
                    else if (form.cardType == "02")
                    {
                        DordaVik.Variables.Global.pat.mdtrtcertType = "02";

                        // The ID card reader is built with the hospital number, while the social
                        // security reader below is built with the area code.
                        DordaVik.Common.CardReader cardReader = new DordaVik.Common.CardReader(DordaVik.Variables.Global.inf.cardURL, DordaVik.Variables.Global.inf.hospitalNO);


                        if (cardReader.Init() != 0)
                        {
                            outParam = "读身份证，读卡初始化失败！";
                            return Error("读身份证");
                        }

                        // If the ID card read fails, no patient lookup runs and the read fails.
                        int nRet = cardReader.ReadSFZ(out outParam);
                        if (nRet == 0)
                        {
                            nRet = trade1101(out outParam);
                        }
                        return nRet == 0 ? Success() : Error(outParam);

                    }
                    else if (form.cardType == "03")
                    {
                        DordaVik.Variables.Global.pat.mdtrtcertType = "03";
                        int result = 0;
                        // In debug mode no card is read; result stays 0, so trade1101 runs on
                        // whatever the global patient already holds.
                        if (!DordaVik.Variables.Global.curEvt.enabledDebug)
                        {
                            DordaVik.Common.CardReader cardReader = new DordaVik.Common.CardReader(DordaVik.Variables.Global.inf.cardURL, DordaVik.Variables.Global.inf.areaCode);
                            if (cardReader.Init() != 0)
                            {
                                outParam = "读社保卡，初始化失败！";
                                return Error("读社保卡");
                            }

                            result = cardReader.ReadCardBas(out outParam);
                        }

                        if (result == 0 && trade1101(out outParam) == 0)
                        {
                            return Success();
                        }
                        else
                        {
                            // This path and dialog cancellation report through Exception with code
                            // -1, while the other paths use Error.
                            return Exception(-1, "读卡", outParam);
                        }
                    }

                    
                }
                else
                {
                    return Exception(-1, "读卡", "取消读卡");
                }
                // Reached only when the dialog is confirmed with a card type other than 01, 02 or
                // 03, so nothing is read.
                return Success();

            }
            catch (Exception ex)
            {
                // Exceptions from the dialog, the readers, JSON parsing or parsePatient all end
                // here as an error result.
                return Error("异常：" + ex.Message);
            }
        }
        //1101 获取病人信息
        public int trade1101(out string outParam)
        {
            outParam = "";
            string errMsg = "";
            // Every value sent comes from the global patient, so the card step must fill it first.
            // The method returns 0 with the reply JSON in outParam, or -1 with the center's error
            // text.
            JObject joInput = new JObject();
            JObject joData = new JObject();
            joData.Add("mdtrt_cert_type", DordaVik.Variables.Global.pat.mdtrtcertType);
            joData.Add("mdtrt_cert_no", DordaVik.Common.Utils.ConvertMdtrtcertNo(true));
            joData.Add("card_sn", DordaVik.Variables.Global.pat.card.SN);
            joData.Add("begntime", DordaVik.Common.Utils.GetShortDateTimeNow());
            joData.Add("psn_cert_type", DordaVik.Variables.Global.pat.certType);
            joData.Add("certno", DordaVik.Variables.Global.pat.certNO);
            joData.Add("psn_name", DordaVik.Variables.Global.pat.name);
            joInput.Add("data", joData);

            // This uses its own InvokeHelper, not the inherited invoker that trade1161 uses.
            InvokeHelper ih = new InvokeHelper();
            JObject joRtn = ih.invokeCenterService(TradeEnum.PatientInfo, joInput);
            if (JsonHelper.parseCenterRtnValue(joRtn, out errMsg) != 0)
            {
                outParam = "获取病人信息失败：" + errMsg;
                return -1;
            }
            else
            {
                // outParam is set before parsePatient runs, so if parsing throws, Process reports
                // the exception instead.
                outParam = joRtn.ToString();

                parsePatient(joRtn);
                return 0;
            }
        }
        //1161 cardServer 读卡获取病人信息
        public int trade1161(out string outParam)  
        {
            outParam = "";
            string errMsg = "";
            JObject joInput = new JObject();
            // Only the current time is sent; unlike trade1101, the reply alone fills the global
            // patient.
            joInput.Add("begntime", DordaVik.Common.Utils.GetShortDateTimeNow());

            JObject joRtn = invoker.invokeCenterService(TradeEnum.ReadCardInfo, joInput);


            if (JsonHelper.parseCenterRtnValue(joRtn, out errMsg) != 0)
            {
                outParam = "读卡失败：" + errMsg;
                return -1;
            }
            else
            {
                parsePatient(joRtn);
                outParam = joRtn.ToString();
                
                return 0;
            }
        }

        /// <summary>
        /// Card fields are copied only when cardInfo is present, and insurance fields only from the
        /// first insuInfo entry. certNO and certType are always overwritten, and become null when
        /// baseInfo is missing.
        /// </summary>
        public void parsePatient(JObject joRtn)
        {
            DordaVik.Entity.PersonCardInfo personInfo = Helper.JsonHelper.getOutput<DordaVik.Entity.PersonCardInfo>(joRtn);
            if (personInfo.cardInfo != null)
            {
                DordaVik.Variables.Global.pat.card.NO = personInfo.cardInfo.cardno;
                DordaVik.Variables.Global.pat.card.SN = personInfo.cardInfo.card_sn;
                DordaVik.Variables.Global.pat.card.Cardtoken = personInfo.cardInfo.ecToken;
                DordaVik.Variables.Global.pat.ecToken = personInfo.cardInfo.ecToken;
            }
            if (personInfo.insuInfo != null && personInfo.insuInfo.Length != 0)
            {
                DordaVik.Variables.Global.pat.insuplc_admdvs = personInfo.insuInfo[0].insuplc_admdvs;
                DordaVik.Variables.Global.pat.insuplc_name = personInfo.insuInfo[0].insuplc_name;
                DordaVik.Variables.Global.pat.medType = personInfo.insuInfo[0].med_type ?? "C";
            }
            DordaVik.Variables.Global.pat.certNO = personInfo.baseInfo?.certno;
            DordaVik.Variables.Global.pat.certType = personInfo.baseInfo?.psn_cert_type;
            // Defaults to "03" only when no read path has already set it.
            if (string.IsNullOrEmpty(DordaVik.Variables.Global.pat.mdtrtcertType))
            {
                DordaVik.Variables.Global.pat.mdtrtcertType = "03";
            }
            // Precedence for the medical certificate number is the card number, then any existing
            // value, then the personal certificate number. For example, an e-voucher reply without
            // a card number keeps the ecToken stored by tradeEcToken.
            if (!string.IsNullOrEmpty(DordaVik.Variables.Global.pat.card.NO))
            {
                DordaVik.Variables.Global.pat.mdtrtcertNO = DordaVik.Variables.Global.pat.card.NO;
            }
            if (string.IsNullOrEmpty(DordaVik.Variables.Global.pat.mdtrtcertNO))
            {
                DordaVik.Variables.Global.pat.mdtrtcertNO = DordaVik.Variables.Global.pat.certNO;
            }
            DordaVik.Variables.Global.pat.payOrdId = personInfo.platformOrderNo;
        }

        public int tradeEcToken(out string outParam)
        {
            outParam = "";
            // A reader failure or a reply whose code is not "0" fails the read; else the e-voucher's person is taken.
            int nCode = DordaVik.Common.ECTokenReader.ECQuery("1",out outParam);
            if (nCode != 0) return nCode;
            JObject joRtn = JObject.Parse(outParam);
            if (JsonHelper.getDestValue(joRtn, "code") != "0")
            {
                outParam = JsonHelper.getDestValue(joRtn, "message");
                return -1;
            }
            // The e-voucher token becomes the medical certificate number, and the reply's name and
            // ID replace the values set in Process before trade1101 sends them.
            DordaVik.Variables.Global.pat.mdtrtcertNO = JsonHelper.getDestValue(joRtn, "data.ecToken");
            DordaVik.Variables.Global.pat.name = JsonHelper.getDestValue(joRtn, "data.userName");
            DordaVik.Variables.Global.pat.certType = JsonHelper.getDestValue(joRtn, "data.idType");
            DordaVik.Variables.Global.pat.certNO = JsonHelper.getDestValue(joRtn, "data.idNo");
            return nCode;
        }
    }
}
