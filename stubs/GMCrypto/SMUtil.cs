// Stand-in for GMCrypto.Lib.SMUtil (GMCrypto is not served): checks the signature and decrypts the
// encData of an envelope made as SignUtils.encryptMsg makes it.
using System;
using System.Text;
using Newtonsoft.Json.Linq;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Utilities.Encoders;

namespace GMCrypto.Lib
{
    public static class SMUtil
    {
        /// <summary>True when sign is the SM3withSM2 signature of signDto (without signData) under publicKey.</summary>
        public static bool verify(JObject signDto, string appSecret, string publicKey, string sign)
        {
            JObject dto = (JObject)signDto.DeepClone();
            dto.Remove("signData");
            SM2Signer signer = new SM2Signer(new SM3Digest());
            ECPublicKeyParameters key = new ECPublicKeyParameters(SignUtils.Curve.Curve.DecodePoint(Hex.Decode(publicKey)), SignUtils.Domain);
            signer.Init(false, new ParametersWithID(key, Encoding.UTF8.GetBytes(appSecret)));
            byte[] bytes = Encoding.UTF8.GetBytes(SignUtil.SortInput(dto));
            signer.BlockUpdate(bytes, 0, bytes.Length);
            return signer.VerifySignature(Convert.FromBase64String(sign));
        }

        /// <summary>The plain text of a hex SM4 encData.</summary>
        public static string decrypt(string encData, string appId, string appSecret)
        {
            return Encoding.UTF8.GetString(SignUtils.Sm4(false, appId, appSecret, Hex.Decode(encData)));
        }
    }
}
