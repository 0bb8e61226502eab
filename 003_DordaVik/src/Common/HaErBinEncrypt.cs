/*
 * Wraps the native library HaErBinEncrypt.dll, which performs SM2 signing, SM4 encryption and
 * decryption, and SM3 hashing (the Chinese national cryptographic algorithms). The public methods
 * encode their strings as UTF-8, pass the class's constant SM2 or SM4 key to the matching native
 * entry point, and read the returned pointer back as an ANSI string. Errors come back as text
 * rather than exceptions: any exception in the call is caught and returned as a Chinese prefix
 * plus its message. Callers therefore cannot tell a failure from a result by its type.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace DordaVik.Common
{
    class HaErBinEncrypt
    {
        private const string sm2key = "<SM2_KEY>";
        private const string sm4key = "<SM4_KEY>";

        /// <summary>
        /// 签名
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="sm2key"></param>
        /// <param name="sm4key"></param>
        /// <param name="plain"></param>
        /// <param name="type"></param>
        /// <param name="pSignature"></param>
        /// <param name="pCipher"></param>
        /// <returns></returns>
        [DllImport("HaErBinEncrypt.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int Signature(byte[] userid,
                                            byte[] sm2key,
                                            byte[] sm4key,
                                            byte[] plain,
                                            byte[] type,
                                            ref IntPtr  pSignature,
                                            ref IntPtr  pCipher);

        /// <summary>
        /// EncryptBySM4
        /// </summary>
        [DllImport("HaErBinEncrypt.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr EncryptBySM4(byte[] sm4key, byte[] plain);

        /// <summary>
        /// DecryptBySM4
        /// </summary>
        [DllImport("HaErBinEncrypt.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr DecryptBySM4_ECB(byte[] sm4key, byte[] pCipher);


        /// <summary>
        /// EncryptBySM3HASH
        /// </summary>
        [DllImport("HaErBinEncrypt.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr EncryptBySM3HASH(byte[] plain);

        /// <summary>
        /// 签名
        /// </summary>
        /// <returns></returns>
        public string Signature(string plain, ref string cipher)
        {
            byte[] userid = Encoding.UTF8.GetBytes(""/*UserId*/);
            byte[] sm2pri = Encoding.UTF8.GetBytes(sm2key/*Sm2key*/);
            // The class name is needed here because the local being declared is also called
            // sm4key. Without it, the name would refer to that local.
            byte[] sm4key = Encoding.UTF8.GetBytes(HaErBinEncrypt.sm4key/*Sm4key*/);
            byte[] plainBytes = Encoding.UTF8.GetBytes(plain/*明文加密*/);
            byte[] type = Encoding.UTF8.GetBytes("asn1"/*类型，无*/);
            byte[] strRe = new byte[10240];
            try
            {
                // Both pointers start as zero, so if the native call leaves one untouched,
                // PtrToStringAnsi reads it as null.
                IntPtr pSignature = IntPtr.Zero;
                IntPtr pCipher = IntPtr.Zero;
                int iRe = Signature(userid, sm2pri, sm4key, plainBytes, type, ref pSignature, ref pCipher);
                // The cipher text goes back through the ref parameter, and the signature is the
                // return value.
                cipher = Marshal.PtrToStringAnsi(pCipher);
                return Marshal.PtrToStringAnsi(pSignature);
            }
            catch (Exception ex)
            {
                return "签名异常：" + ex.Message;
            }
        }

        
        /// <summary>
        /// Uses the same sm4key constant as Signature and Decrypt. The native routine returns a
        /// pointer that is read back as an ANSI string.
        /// </summary>
        public string Encrypt(string plain)
        {
            byte[] key = Encoding.UTF8.GetBytes(sm4key);
            byte[] plainBytes = Encoding.UTF8.GetBytes(plain/*明文加密*/);
            IntPtr pCipher = IntPtr.Zero;
            try
            {
                pCipher = EncryptBySM4(key, plainBytes);
                return Marshal.PtrToStringAnsi(pCipher);
            }
            catch (Exception ex)
            {
                return "解密异常：" + ex.Message;
            }
           
        }

        public string Decrypt(string cipher)
        {
            byte[] key = Encoding.UTF8.GetBytes(sm4key);
            byte[] cipherBytes = Encoding.UTF8.GetBytes(cipher);
           
            IntPtr plain = IntPtr.Zero;
            try
            {
                // The cipher string is passed to the native ECB routine as its UTF-8 bytes, with
                // the same constant SM4 key used by Encrypt.
                plain = DecryptBySM4_ECB(key, cipherBytes);
                return Marshal.PtrToStringAnsi(plain);
            }
            catch (Exception ex)
            {
                return "解密异常：" + ex.Message;
            }

        }

        /// <summary>
        /// Unkeyed, and static because it touches neither key constant.
        /// </summary>
        public static string EncryptBySM3HASH(string plain)
        {
            byte[] plainBytes = Encoding.UTF8.GetBytes(plain/*明文*/);
            IntPtr pHash = IntPtr.Zero;
            try
            {
                // The byte[] argument selects the extern EncryptBySM3HASH rather than this string
                // overload, so this line is a native call and not recursion.
                pHash = EncryptBySM3HASH(plainBytes);
                return Marshal.PtrToStringAnsi(pHash);
            }
            catch (Exception ex)
            {
                return "解密异常：" + ex.Message;
            }

        }



    }
}
