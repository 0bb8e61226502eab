// Stand-in for GMCrypto.Lib.SignUtils (GMCrypto is not served): SM4 encryption of a message and its
// SM3withSM2 signature, done with BouncyCastle. The SM4 key is the first 16 bytes of SM3(appId + appSecret);
// appSecret is the SM2 signer's user id; keys are hex (private: the scalar d, public: the 04|x|y point).
using System;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Org.BouncyCastle.Asn1.GM;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Encoders;

namespace GMCrypto.Lib
{
    public static class SignUtils
    {
        internal static readonly X9ECParameters Curve = GMNamedCurves.GetByName("SM2P256V1");
        internal static readonly ECDomainParameters Domain = new ECDomainParameters(Curve);

        /// <summary>Encrypts data into an envelope {appId, encType, signType, timestamp, version, encData, signData}; sign gets signData.</summary>
        public static string encryptMsg(string appId, string appSecret, string privateKey, string data, ref string sign)
        {
            JObject msg = new JObject
            {
                ["appId"] = appId,
                ["encType"] = "SM4",
                ["signType"] = "SM2",
                ["timestamp"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString(),
                ["version"] = "2.0.1",
                ["encData"] = Hex.ToHexString(Sm4(true, appId, appSecret, Encoding.UTF8.GetBytes(data))).ToUpperInvariant()
            };
            sign = signSm3WithSm2(appSecret, privateKey, SignUtil.SortInput(msg));
            msg["signData"] = sign;
            return msg.ToString(Formatting.None);
        }

        /// <summary>Base64 of the DER SM3withSM2 signature of data.</summary>
        public static string signSm3WithSm2(string appSecret, string privateKey, string data)
        {
            SM2Signer signer = new SM2Signer(new SM3Digest());
            ECPrivateKeyParameters key = new ECPrivateKeyParameters(new BigInteger(privateKey, 16), Domain);
            signer.Init(true, new ParametersWithID(new ParametersWithRandom(key, new SecureRandom()), Encoding.UTF8.GetBytes(appSecret)));
            byte[] bytes = Encoding.UTF8.GetBytes(data);
            signer.BlockUpdate(bytes, 0, bytes.Length);
            return Convert.ToBase64String(signer.GenerateSignature());
        }

        internal static byte[] Sm4(bool encrypt, string appId, string appSecret, byte[] input)
        {
            SM3Digest sm3 = new SM3Digest();
            byte[] seed = Encoding.UTF8.GetBytes(appId + appSecret), hash = new byte[32], key = new byte[16];
            sm3.BlockUpdate(seed, 0, seed.Length);
            sm3.DoFinal(hash, 0);
            Array.Copy(hash, key, 16);
            IBufferedCipher cipher = CipherUtilities.GetCipher("SM4/ECB/PKCS7Padding");
            cipher.Init(encrypt, new KeyParameter(key));
            return cipher.DoFinal(input);
        }
    }
}
