/*
 * Computes keyed and plain message digests and returns them as text. The three HMAC-SHA1 variants
 * give Base64 and SHA256EncryptStr gives lowercase hex. The methods share no state and can be
 * called in any order.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace DordaVik.Common
{
    class Encrypt
    {

        /// <summary>
        /// HMAC_SHA1加密
        /// </summary>
        /// <param name="strText">内容</param>
        /// <param name="strKey">密钥</param>
        /// <returns></returns>
        public static string ToBase64hmac(string strText, string strKey)
        {
            // Key and text are both UTF-8 here, so this method and HMACSHA1Text2 give the same
            // Base64 for the same inputs. The 20-byte SHA-1 digest always encodes to 28 Base64
            // characters ending in one '='.
            HMACSHA1 hmac = new HMACSHA1(Encoding.UTF8.GetBytes(strKey));
            byte[] rs = hmac.ComputeHash(Encoding.UTF8.GetBytes(strText));
            return Convert.ToBase64String(rs);
        }

        /// <summary>
        /// hmac_sha1加密
        /// </summary>
        /// <param name="EncryptText"></param>
        /// <param name="EncryptKey"></param>
        /// <returns></returns>
        public static string HMACSHA1Text(string EncryptText, string EncryptKey) //加密
        {
            string strText = EncryptText; //要加密的明文
            string strEncrKey = EncryptKey; //密钥
            // ASCII encoding turns every non-ASCII character into '?'. Text or keys with such
            // characters, Chinese for example, therefore give a different result from the UTF-8
            // variants, while pure ASCII input gives the same result.
            ASCIIEncoding aSCII = new ASCIIEncoding();
            byte[] byteKey = aSCII.GetBytes(strEncrKey);
            HMACSHA1 myHMACSHA1 = new HMACSHA1(byteKey);
            byte[] byteEncrypt = aSCII.GetBytes(strText);
            byte[] byteCrypt = myHMACSHA1.ComputeHash(byteEncrypt);
            return Convert.ToBase64String(byteCrypt);
        }

        /// <summary>
        /// hmac_sha1加密
        /// </summary>
        /// <param name="EncryptText"></param>
        /// <param name="EncryptKey"></param>
        /// <returns></returns>
        public static string HMACSHA1Text2(string EncryptText, string EncryptKey)
        {
          
            // Setting Key after construction replaces the random key that the parameterless
            // constructor creates, so the result depends only on EncryptKey.
            HMACSHA1 hmac = new HMACSHA1();

           
            hmac.Key = Encoding.UTF8.GetBytes(EncryptKey);

          
            byte[] bt = Encoding.UTF8.GetBytes(EncryptText);

            byte[] hash = hmac.ComputeHash(bt);

            return Convert.ToBase64String(hash);
        }

        /// <summary>
        /// SHA256加密
        /// </summary>
        /// <param name="data">字符串</param>
        /// <returns></returns>
        public static string SHA256EncryptStr(string data)
        {
            byte[] dataBytes = Encoding.UTF8.GetBytes(data);
            byte[] hash = SHA256.Create().ComputeHash(dataBytes);
            //hex String  
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                // "x2" writes each byte as two lowercase hex digits, so the 32-byte hash becomes a
                // 64-character string.
                sb.Append(hash[i].ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
