// Stand-in for the national insurance centre: POST /hsa-fsi-INFNO on 127.0.0.1, signed with the _api_* headers,
// answering {infcode, err_msg, output}. Seed data (settings, persons, catalogue, dictionary) is in seed.json.
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;

namespace InsuCenter;

/// <summary>
/// Serves local HTTP requests one at a time: Main loads seed.json and loops on HttpListener, and
/// Serve accepts only POSTs to a path ending in hsa-fsi-{infno}. Serve then checks the HMAC-SHA1
/// _api_* headers and parses the body as JSON. Mobile-pay numbers have their SM4 encData decrypted
/// before Center handles them, 9102 answers with raw file bytes, and other numbers are wrapped as
/// {infcode, err_msg, output}. A TradeError becomes an infcode -1 reply, and any other exception
/// becomes an HTTP 500.
/// </summary>
class TradeError(string msg) : Exception(msg);

static class Program
{
    static void Main(string[] args)
    {
        var seed = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json"))).AsObject();
        var set = seed["settings"];
        string port = args.Length > 0 ? args[0] : set["port"].ToString();
        var center = new Center(seed);
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        Console.WriteLine($"InsuCenter listening on http://127.0.0.1:{port}/");
        while (true)
        {
            var ctx = listener.GetContext();
            try { Serve(ctx, center, set); }
            catch (Exception ex) { Console.WriteLine(ex); try { Reply(ctx, 500, Fail("中心处理异常:" + ex.Message)); } catch (Exception) { } }
            finally { ctx.Response.Close(); }
        }
    }

    static void Serve(HttpListenerContext ctx, Center center, JsonNode set)
    {
        var req = ctx.Request;
        string seg = req.Url.AbsolutePath.TrimEnd('/');
        seg = seg.Substring(seg.LastIndexOf('/') + 1);
        if (req.HttpMethod != "POST" || !seg.StartsWith("hsa-fsi-"))
        {
            Reply(ctx, 404, Fail("未知的服务地址:" + req.Url.AbsolutePath));
            return;
        }
        string infno = seg.Substring(8);
        string why = CheckHeaders(req.Headers, seg, (string)set["accessKey"], (string)set["secretKey"]);
        if (why != null)
        {
            Reply(ctx, 401, Fail(why));
            return;
        }
        string text = new StreamReader(req.InputStream, Encoding.UTF8).ReadToEnd();
        JsonObject body;
        try { body = JsonNode.Parse(text).AsObject(); }
        catch (Exception) { Reply(ctx, 200, Fail("报文不是合法的JSON")); return; }
        Console.WriteLine($"{DateTime.Now:HH:mm:ss} {infno} {text.Length}B");

        if (Center.MobilePay.Contains(infno))
        {
            JsonObject mp;
            try { mp = center.MobilePayTrade(infno, Plain(body, (string)set["mpAppId"], (string)set["mpAppSecret"])); mp["success"] = true; mp["message"] = ""; }
            catch (TradeError e) { mp = new JsonObject { ["success"] = false, ["message"] = e.Message }; }
            Reply(ctx, 200, mp);
            return;
        }
        try
        {
            if ((string)body["infno"] != infno)
                throw new TradeError($"报文infno({body["infno"]})与交易地址({infno})不一致");
            var input = body["input"] as JsonObject ?? throw new TradeError("input不能为空");
            if (infno == "9102")
            {
                byte[] zip = center.FileDownload(input);
                ctx.Response.ContentType = "application/octet-stream";
                ctx.Response.OutputStream.Write(zip);
                return;
            }
            var output = center.Trade(infno, input, body);
            var reply = new JsonObject { ["infcode"] = 0, ["err_msg"] = "", ["inf_refmsgid"] = (string)body["msgid"], ["output"] = output };
            if (output["mdtrtinfo"] != null) reply["mdtrtinfo"] = output["mdtrtinfo"].DeepClone(); // 5280 is read at the top level
            Reply(ctx, 200, reply);
        }
        catch (TradeError e)
        {
            // A failed 9102 must not reach the client as file bytes, so it comes back as an HTTP error.
            Reply(ctx, infno == "9102" ? 404 : 200, Fail(e.Message));
        }
    }

    /// <summary>Null when the headers carry the access key and a valid HMAC-SHA1 signature; else the reason.</summary>
    static string CheckHeaders(System.Collections.Specialized.NameValueCollection h, string name, string ak, string sk)
    {
        if (h["_api_version"] != "1.0.0") return "_api_version无效";
        if (h["_api_access_key"] != ak) return "_api_access_key无效";
        if (h["_api_name"] != name) return $"_api_name({h["_api_name"]})与服务地址({name})不一致";
        if (!long.TryParse(h["_api_timestamp"], out long ts) || Math.Abs(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - ts) > 600000)
            return "_api_timestamp无效或已过期";
        string plain = $"_api_access_key={ak}&_api_name={name}&_api_timestamp={ts}&_api_version=1.0.0";
        string sign = Convert.ToBase64String(HMACSHA1.HashData(Encoding.UTF8.GetBytes(sk), Encoding.UTF8.GetBytes(plain)));
        return h["_api_signature"] == sign ? null : "_api_signature签名校验失败";
    }

    // A mobile-pay request is {appId, encType "SM4", encData (hex), …}: encData is SM4/ECB/PKCS7 under the first
    // 16 bytes of SM3(appId + appSecret).
    static JsonObject Plain(JsonObject body, string appId, string secret)
    {
        if (body["encData"] == null) return body;
        if ((string)body["appId"] != appId) throw new TradeError($"appId({body["appId"]})无效");
        var sm3 = new SM3Digest();
        byte[] seed = Encoding.UTF8.GetBytes(appId + secret), hash = new byte[32];
        sm3.BlockUpdate(seed, 0, seed.Length);
        sm3.DoFinal(hash, 0);
        var sm4 = CipherUtilities.GetCipher("SM4/ECB/PKCS7Padding");
        sm4.Init(false, new KeyParameter(hash, 0, 16));
        try { return JsonNode.Parse(Encoding.UTF8.GetString(sm4.DoFinal(Convert.FromHexString((string)body["encData"])))).AsObject(); }
        catch (Exception) { throw new TradeError("encData解密失败"); }
    }

    static JsonObject Fail(string msg) => new() { ["infcode"] = -1, ["err_msg"] = msg };

    static void Reply(HttpListenerContext ctx, int status, JsonObject json)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(json.ToJsonString(new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
        ctx.Response.StatusCode = status;
        ctx.Response.ContentType = "application/json; charset=utf-8";
        ctx.Response.OutputStream.Write(bytes);
    }
}
