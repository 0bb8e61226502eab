/*
 * Signs, encrypts, verifies and decrypts center messages with the SM-family routines in
 * GMCrypto.Lib, using one set of credentials held in four fields. The credentials come either from
 * the constructor arguments or from Global.inf, with the field defaults kept when Global.inf.appId
 * is null or empty. Every method catches its own exceptions. Signing, encryption and decryption
 * return the exception message in place of their normal result, and verify returns false.
 */
using GMCrypto.Lib;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DordaVik.Common;
using DordaVik.Variables;
using System;

namespace DordaVik.Helper
{
    class EncryptHelper
    {
        private string appId = "YOUR_APP_ID";
        private string appSecret = "YOUR_APP_SECRET";
        private string privateKey = "YOUR_PRIVATE_KEY";
        private string publicKey = "YOUR_PUBLIC_KEY";
        
        /// <summary>
        /// Only appId is tested: when it is set, the secret and both keys are copied from
        /// Global.inf even if they are empty. The effective appId is logged either way.
        /// </summary>
        public EncryptHelper()
        {
           
            if (!string.IsNullOrEmpty(Global.inf.appId))
            {
                appId = Global.inf.appId;
                appSecret = Global.inf.secretKey;
                privateKey = Global.inf.privateKey;
                publicKey = Global.inf.publicKey;
            }
            Global.writeLog("appid:" + appId);
        }
        public EncryptHelper(string appId, string appSecret, string publicKey, string privateKey)
        {
            this.appId = appId;
            this.appSecret = appSecret;
            this.publicKey = publicKey;
            this.privateKey = privateKey;
        }
        /// <summary>
        /// Parsing and reserializing with Formatting.None compacts the JSON, so the encrypted text
        /// is single-line whatever the caller's layout. Input that is not a JSON object throws, and
        /// the parse error's message becomes the return value. signText receives the signature from
        /// SignUtils.encryptMsg.
        /// </summary>
        public string encrypt(string data, ref string signText) 
        {
            
            string enc = "";
            try
            {
                JObject jo = JObject.Parse(data);
                data = JsonConvert.SerializeObject(jo, Formatting.None);
                enc = SignUtils.encryptMsg(appId, appSecret, privateKey, data, ref signText);//指定参数加密
            
            }
            catch (Exception ex)
            {
                enc = ex.Message;
            }
            return enc;
        }
        public string sign(string data)
        {
            string enc = "";
            try
            {
                enc = SignUtils.signSm3WithSm2(appSecret, privateKey, data);

            }
            catch (Exception ex)
            {
                enc = ex.Message;
            }
            return enc;
        }
        /// <summary>
        /// Checks signData against signDto with appSecret and the public key.
        /// </summary>
        public bool verify(JObject signDto, string signData)
        {
            string enc = "";
            try
            {
                return GMCrypto.Lib.SMUtil.verify(signDto, appSecret, publicKey, signData);

            }
            catch (Exception ex)
            {
                enc = ex.Message;
                return false;
            }
        }
        public string decrypt(string encryptData)
        {
            string enc = "";
            try
            {
                enc = GMCrypto.Lib.SMUtil.decrypt(encryptData, appId, appSecret);
            }
            catch(Exception ex)
            {
                enc = ex.Message;
            }
            return enc;
        }
    }
}
