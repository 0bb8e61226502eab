/*
 * Wraps a native card-reader library and a separate e-voucher library in instance methods. Each
 * method allocates fixed 1024-character buffers, calls the native function, copies the buffers
 * back into strings and returns the native status code. The URL and User fields feed only Init and
 * the log labels. Higher-level overloads read an ID card or a social security card and copy the
 * split fields into the shared Global.pat record. ReadECToken reduces the e-voucher string result
 * to 0 or -1. Init, ReadCardBas and NationEcTrans log every call from a finally block, so
 * successes and exceptions are both recorded.
 */
using DordaVik.Variables;
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace DordaVik.Common
{
    class CardReader
    {
        private const string DllPath = @"D:\CardDLL\SSCard.dll";
        /// <summary>
        /// Set only by the two-argument constructor. With the parameterless one they stay null;
        /// Init then passes empty buffers, because a StringBuilder built from null is empty.
        /// </summary>
        string URL, User;
        /// <summary>
        /// 各中心动态库调用
        /// </summary>
        #region 函数声明
        [DllImport("SSCard.dll")]
        private static extern int Init(StringBuilder pURL, StringBuilder pUser);
        /// <summary>
        /// Each import shares its name with a public wrapper below. Overload resolution picks the
        /// import because only it takes StringBuilder buffers and lengths, so changing either
        /// parameter list can change which one a call binds to.
        /// </summary>
        [DllImport("SSCard.dll")]
        private static extern int ReadCardBas(StringBuilder pOutBuff, int nOutBuffLen, StringBuilder pSignBuff, int nSignBuffLen);
        /// <summary>
        /// VerifyPIN
        /// </summary>
        /// <param name="pOutBuff"></param>
        /// <param name="nOutBuffLen"></param>
        /// <returns></returns>
        [DllImport("SSCard.dll")]
        private static extern int VerifyPIN(StringBuilder pOutBuff, int nOutBuffLen);

        /// <summary>
        /// ChangePIN
        /// </summary>
        /// <param name="pOutBuff"></param>
        /// <param name="nOutBuffLen"></param>
        /// <returns></returns>
        [DllImport("SSCard.dll")]
        private static extern int ChangePIN(StringBuilder pOutBuff, int nOutBuffLen);

        /// <summary>
        /// 读身份证
        /// </summary>
        /// <param name="pOutBuff"></param>
        /// <param name="nOutBuffLen"></param>
        /// <param name="pSignBuff"></param>
        /// <param name="nSignBuffLen"></param>
        /// <returns></returns>
        [DllImport("SSCard.dll")]
        private static extern int ReadSFZ(StringBuilder pOutBuff, int nOutBuffLen, StringBuilder pSignBuff, int nSignBuffLen);

        /// <summary>
        /// GetQRBase
        /// </summary>
        /// <param name="nTimeout"></param>
        /// <param name="pOutBuff"></param>
        /// <param name="nOutBuffLen"></param>
        /// <param name="pSignBuff"></param>
        /// <param name="nSignBuffLen"></param>
        /// <returns></returns>
        [DllImport("SSCard.dll")]
        private static extern int GetQRBase(int nTimeout, StringBuilder pOutBuff, int nOutBuffLen, StringBuilder pSignBuff, int nSignBuffLen);

        /// <summary>
        /// NationEcTrans,走国家医疗保障平台的API通道
        /// </summary>
        /// <param name="strUrl"></param>
        /// <param name="InData"></param>
        /// <param name="OutData"></param>
        /// <returns></returns>
        [DllImport("NationECCode.dll")]
        private static extern IntPtr NationEcTrans(StringBuilder strUrl, StringBuilder InData, StringBuilder OutData);
        #endregion
        public CardReader() { }
        public CardReader(string URL, string User)
        {
            this.URL = URL;
            this.User = User;
        }
        /// <summary>
        /// 读卡器初始化
        /// 0 - 成功
        /// -1 - 用户已登录
        /// 其他错误码 - 失败
        /// </summary>
        /// <returns></returns>
        public int Init()
        {
            string msg = "";
            // In this method retCode never reaches the finally block as -1: it is either the
            // native code or -100 from the catch.
            int retCode = -1;
            try
            {
                StringBuilder urlBuff = new StringBuilder(URL);
                StringBuilder userBuff = new StringBuilder(User);
                retCode = Init(urlBuff, userBuff);
                return retCode;
            }
            catch (System.Exception ex)
            {
                // Any managed exception, such as a missing or unloadable DLL, becomes -100 with
                // its message logged. This keeps it apart from the library's own -1, which means
                // the user is already logged in.
                msg = ex.Message;
                retCode = -100;
                return retCode;
            }
            finally
            {
                // Runs after the return value is fixed on both paths. It logs "URL:User" as input
                // and "code:message" as output, e.g. "0:" on success.
                Global.writeLog("初始化", URL + ":" + User, retCode.ToString() + ":" + msg);
            }
        }
        /// <summary>
        /// 读卡器读卡
        /// 0 - 成功
        /// 其他错误码 - 失败
        /// </summary>
        /// <param name="basInfo"></param>
        /// <param name="regInfo"></param>
        /// <returns></returns>
        public int ReadCardBas(out string basInfo, out string regInfo)
        {
            basInfo = "";
            regInfo = "";
            int retCode = -1;
            try
            {
                StringBuilder outBuff = new StringBuilder(1024);
                StringBuilder signBuff = new StringBuilder(1024);
                // The same 1024 is passed as each buffer's length, so the library is told exactly
                // how much room it has. Longer card data cannot come back through these buffers.
                retCode = ReadCardBas(outBuff, 1024, signBuff, 1024);
                basInfo = outBuff.ToString();
                regInfo = signBuff.ToString();                
                return retCode;
            }
            catch (System.Exception ex)
            {
                // retCode keeps what it held, which is -1 when the native call itself threw.
                // Callers therefore see -1, with the exception text in basInfo instead of card
                // data.
                basInfo = "ReadCardBas异常:" + ex.Message;
                return retCode;
            }
            finally
            {
                // Logs the sign output and the card data or error text under the constructor URL,
                // whatever the result.
                Global.writeLog("读社保卡(" + URL + ")", regInfo, basInfo);
            }
        }

        /// <summary>
        /// VerifyPIN，个人身份校验
        /// </summary>
        /// <param name="outBuff"></param>
        /// <returns></returns>
        public int VerifyPIN(out string outBuff)
        {
            outBuff = "";
            int retCode = -1;
            try
            {
                StringBuilder outBuffs = new StringBuilder(1024);
                // Unlike Init and ReadCardBas, this wrapper writes no log, and neither do
                // ChangePIN, ReadSFZ and GetQRBase. Their outcome exists only in the return code
                // and the out strings.
                retCode = VerifyPIN(outBuffs, 1024);
                outBuff = outBuffs.ToString();
                return retCode;
            }
            catch (System.Exception ex)
            {
                // On failure the return value is -1 and the message is prefixed with the method
                // name so the caller can tell which call failed.
                outBuff = "VerifyPIN:" + ex.Message;
                return retCode;
            }
        }

        /// <summary>
        /// ChangePIN，变更个人密码
        /// </summary>
        /// <param name="outBuff"></param>
        /// <returns></returns>
        public int ChangePIN(out string outBuff)
        {
            outBuff = "";
            int retCode = -1;
            try
            {
                StringBuilder outBuffs = new StringBuilder(1024);
                retCode = ChangePIN(outBuffs, 1024);
                outBuff = outBuffs.ToString();
                return retCode;
            }
            catch (System.Exception ex)
            {
                outBuff = "ChangePIN:" + ex.Message;
                return retCode;
            }
        }
        /// <summary>
        /// 读身份证
        /// 0 - 成功
        /// 其他错误码 - 失败
        /// </summary>
        /// <param name="OutBuff"></param>
        /// <param name="SignBuff"></param>
        /// <returns></returns>
        public int ReadSFZ(out string OutBuff, out string SignBuff)
        {
            OutBuff = "";
            SignBuff = "";
            int retCode = -1;
            try
            {
                StringBuilder outBuff = new StringBuilder(1024);
                StringBuilder signBuff = new StringBuilder(1024);
                retCode = ReadSFZ(outBuff, 1024, signBuff, 1024);
                OutBuff = outBuff.ToString();
                SignBuff = signBuff.ToString();
                return retCode;
            }
            catch (System.Exception ex)
            {
                // SignBuff stays empty on failure; only OutBuff carries the error text.
                OutBuff = "ReadSFZ 异常:" + ex.Message;
                return retCode;
            }
        }
        /// <summary>
        /// 生成二维码
        /// 0 - 成功
        /// 其他错误码 - 失败
        /// </summary>
        /// <param name="timeout"></param>
        /// <param name="OutBuff"></param>
        /// <param name="SignBuff"></param>
        /// <returns></returns>
        public int GetQRBase(int timeout, out string OutBuff, out string SignBuff)
        {
            OutBuff = "";
            SignBuff = "";
            int retCode = -1;
            try
            {
                StringBuilder outBuff = new StringBuilder(1024);
                StringBuilder signBuff = new StringBuilder(1024);
                // timeout is handed to the native call unchanged; this wrapper applies no limit or
                // unit of its own.
                retCode = GetQRBase(timeout, outBuff, 1024, signBuff, 1024);
                OutBuff = outBuff.ToString();
                SignBuff = signBuff.ToString();
                return retCode;
            }
            catch (System.Exception ex)
            {
                OutBuff = "GetQRBase 异常:" + ex.Message;
                return retCode;
            }
        }
        /// <summary>
        /// 3.6 医疗保障电子凭证服务
        /// 0 - 成功
        /// 其他错误码 - 失败
        /// </summary>
        /// <param name="URL"></param>
        /// <param name="InData"></param>
        /// <param name="OutData"></param>
        /// <returns></returns>
        public string NationEcTrans(string URL, string InData, out string OutData)
        {
            OutData = "";
            try
            {
                StringBuilder strUrl = new StringBuilder(URL);
                StringBuilder inData = new StringBuilder(InData);
                // Only the output gets a fixed 1024-character buffer. The URL and input buffers
                // are sized to their own text.
                StringBuilder outData = new StringBuilder(1024);
                // The native function returns a pointer to an ANSI string, which is read
                // separately from OutData.
                IntPtr resultPtr = NationEcTrans(strUrl, inData, outData);
                OutData = outData.ToString();
                // Marshal.PtrToStringAnsi returns null for a zero pointer. ReadECToken then treats
                // that as failure, because null is not "0000".
                string result = Marshal.PtrToStringAnsi(resultPtr);
                return result;
            }
            catch (System.Exception ex)
            {
                OutData = "NationEcTrans 异常:" + ex.Message;
                // Returns "-1" as text so that callers comparing with "0000" count the exception
                // as failure.
                return "-1";
            }finally
            {
                // URL here is the parameter, which hides the field. The log label therefore shows
                // the URL passed to this call, not the constructor's.
                Global.writeLog("电子凭证(" + URL + ")", InData, OutData);
            }
        }

        /// <summary>
        /// 读身份证并填入患者信息(证件号^姓名^…)
        /// </summary>
        public int ReadSFZ(out string outParam)
        {
            string signBuff = "";
            // Discards the sign buffer. On failure outParam holds the native output or the
            // exception text, and Global.pat is left untouched.
            int retCode = ReadSFZ(out outParam, out signBuff);
            if (retCode == 0)
            {
                // Takes fields 1 and 2 of the caret-separated output. Field 1 fills both
                // mdtrtcertNO and certNO, with the fixed type codes "02" and "01".
                Global.pat.mdtrtcertType = "02";
                Global.pat.mdtrtcertNO = tools.getDestPosStrBySpliter(outParam, 1, "^");
                Global.pat.certType = "01";
                Global.pat.certNO = Global.pat.mdtrtcertNO;
                Global.pat.name = tools.getDestPosStrBySpliter(outParam, 2, "^");
            }
            return retCode;
        }

        /// <summary>
        /// 读社保卡并填入患者信息(参保地|证件号|社保卡号|卡识别码|姓名|…)
        /// </summary>
        public int ReadCardBas(out string outParam)
        {
            string regInfo = "";
            // As in the ReadSFZ overload, Global.pat changes only when the native code is 0.
            int retCode = ReadCardBas(out outParam, out regInfo);
            if (retCode == 0)
            {
                // Unlike ReadSFZ, the pipe-separated fields land in different places: 1 goes to
                // insuplc_admdvs, 2 to certNO, 3 to mdtrtcertNO, 4 to cardSN and 5 to name.
                Global.pat.insuplc_admdvs = tools.getDestPosStrBySpliter(outParam, 1, "|");
                Global.pat.mdtrtcertType = "03";
                Global.pat.mdtrtcertNO = tools.getDestPosStrBySpliter(outParam, 3, "|");
                Global.pat.cardSN = tools.getDestPosStrBySpliter(outParam, 4, "|");
                Global.pat.certType = "01";
                Global.pat.certNO = tools.getDestPosStrBySpliter(outParam, 2, "|");
                Global.pat.name = tools.getDestPosStrBySpliter(outParam, 5, "|");
            }
            return retCode;
        }

        /// <summary>
        /// 电子凭证交易，"0000"为成功(返回0)
        /// </summary>
        public int ReadECToken(string URL, string InData, out string OutData)
        {
            // Any result other than exactly "0000" yields -1, including the "-1" from an exception
            // and a null result. OutData is passed through unchanged.
            return NationEcTrans(URL, InData, out OutData) == "0000" ? 0 : -1;
        }
    }
}
