using System;

namespace DordaVik.Common
{
    class Encrypt
    {
        /// <summary>
        /// HMAC-SHA1加密并Base64转码
        /// </summary>
        /// <param name="strText">原始字符串</param>
        /// <param name="strKey">加密key</param>
        /// <returns>Base64编码的HMAC-SHA1值</returns>
        public static string ToBase64hmac(string strText, string strKey)
        {
            System.Security.Cryptography.HMACSHA1 myHMACSHA1 = new System.Security.Cryptography.HMACSHA1(System.Text.Encoding.UTF8.GetBytes(strKey));
            byte[] byteText = myHMACSHA1.ComputeHash(System.Text.Encoding.UTF8.GetBytes(strText));
            return Convert.ToBase64String(byteText);

        }

        public static string HMACSHA1Text(string EncryptText, string EncryptKey)
        {
            string input = EncryptText;
            string key = EncryptKey;
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
            byte[] keyByte = encoding.GetBytes(key);
            System.Security.Cryptography.HMACSHA1 hmacsha1 = new System.Security.Cryptography.HMACSHA1(keyByte);
            byte[] inputBytes = encoding.GetBytes(input);
            byte[] hashbytes = hmacsha1.ComputeHash(inputBytes);
            string base64 = Convert.ToBase64String(hashbytes);
            return base64;
        }

        public static string HMACSHA1Text2(string EncryptText, string EncryptKey)
        {
            System.Security.Cryptography.HMACSHA1 mac = new System.Security.Cryptography.HMACSHA1();
            mac.Key = System.Text.Encoding.UTF8.GetBytes(EncryptKey);
            byte[] data = System.Text.Encoding.UTF8.GetBytes(EncryptText);
            byte[] result = mac.ComputeHash(data);
            return Convert.ToBase64String(result);
        }
    }
}
