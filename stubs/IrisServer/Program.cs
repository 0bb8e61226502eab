// Stand-in for the Iris HIS and insurance-platform services ([HIS] and [INSU] of INSUConfigure.ini).
// POST {code, params, session, pagination} to any path -> {errorCode, errorMessage, result}; records kept in SQLite,
// loaded at start from seed.sql beside the program. Port: first argument (default 18080).
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.Data.Sqlite;

static partial class Iris
{
    static SqliteConnection db;

    static void Main(string[] args)
    {
        string port = args.Length > 0 ? args[0] : "18080";
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        string file = Path.Combine(Path.GetTempPath(), "iris-" + port + ".db");
        File.Delete(file);
        db = new SqliteConnection("Data Source=" + file + ";Pooling=False");
        db.Open();
        Exec(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.sql")));
        InitVisit();
        InitBasicData();
        Console.WriteLine("Iris stand-in on http://127.0.0.1:" + port + "/");
        while (true)
        {
            var ctx = listener.GetContext();
            var reply = new JsonObject { ["errorCode"] = 0, ["errorMessage"] = "", ["result"] = null };
            string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
            try
            {
                var req = JsonNode.Parse(body).AsObject();
                string code = (string)req["code"];
                if (!Codes.TryGetValue(code ?? "", out var handler)) throw new Exception("unknown code " + code);
                reply["result"] = handler(req);
                // the person-info conversion answers at the top level, where DordaVik reads it
                if (code == "09010054") foreach (var (k, v) in reply["result"].AsObject()) reply[k] = v?.DeepClone();
            }
            catch (Exception ex)
            {
                reply["errorCode"] = -1;
                reply["errorMessage"] = ex.Message;
            }
            Console.WriteLine(ctx.Request.Url.AbsolutePath + " " + body.Length + "B -> " + reply["errorCode"] + " " + reply["errorMessage"]);
            byte[] bytes = Encoding.UTF8.GetBytes(reply.ToJsonString(Json));
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.OutputStream.Write(bytes);
            ctx.Response.Close();
        }
    }

    static readonly JsonSerializerOptions Json = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    // service code -> handler returning the reply's result
    static readonly Dictionary<string, Func<JsonObject, JsonNode>> Codes = new()
    {
        ["05111001"] = r => new JsonObject { ["data"] = Rows("SELECT id, descripts FROM hospital ORDER BY id") },
        ["09010003"] = r => new JsonObject
        {
            ["data"] = Rows("SELECT * FROM interface WHERE ($h = 0 OR HospitalDr = $h) AND ($i = '' OR ID = $i) ORDER BY ID",
                ("$h", Val(P(r)["HospitalDr"]) ?? 0L), ("$i", Str(P(r)["InterfaceID"])))
        },
        ["09010005"] = r => Each(r, p => Save("interface", p, "ID")),
        ["09010006"] = r => Each(r, p => Exec("DELETE FROM interface WHERE ID = $id", ("$id", Str(p["ID"])))),
        ["09010034"] = r => CentreDirectory(r),
        ["09010042"] = r => CentreDirectory(r),
        ["09010043"] = r => Page("SELECT ID, Type, Code, Name, PinyinSearchCode, Type AS insuCode, Name AS descripts FROM insu_dict WHERE HospitalDr = $h AND InterfaceDr = $i"
            + " AND Code LIKE $c AND Name LIKE $n", "Type, Code", r, Filters(r)),
        ["09010035"] = r => Each(r, p => Save("insu_dir", p, "HospitalDr", "InterfaceDr", "HisType", "Code")),
        ["09010011"] = r => Each(r, p => Save("insu_dict", p, "HospitalDr", "InterfaceDr", "Type", "Code")),
        ["09010037"] = r => new JsonObject
        {
            ["MaxVersionNO"] = (string)Scalar("SELECT IFNULL(MAX(VersionNO), '0') FROM insu_dir WHERE HospitalDr = $h AND InterfaceDr = $i"
                + " AND HisType = $t", ("$h", Val(P(r)["HospitalDr"])), ("$i", Val(P(r)["InterfaceDr"])), ("$t", Val(P(r)["HisType"])))
        },
        ["09010040"] = r => Each(r, p =>
        {
            if (Scalar("SELECT COUNT(*) FROM insu_dir WHERE ID = $d", ("$d", Val(p["DiretoryDr"]))) is 0L)
                throw new Exception("centre item " + p["DiretoryDr"] + " not found");
            p.Remove("ID");
            Save("dir_map", p, "HospitalDr", "InterfaceDr", "HISCode");
        }),
        ["09010041"] = r => Each(r, p =>
        {
            if (Exec("DELETE FROM dir_map WHERE HospitalDr = $h AND InterfaceDr = $i AND HISCode = $c", ("$h", Val(p["HospitalDr"])),
                ("$i", Val(p["InterfaceDr"])), ("$c", Str(p["HISCode"]))) == 0)
                throw new Exception("no mapping for " + p["HISCode"]);
        }),
        ["09010057"] = r => new JsonObject
        {
            ["TotalCount"] = P(r)["TotalCount"]?.DeepClone(),
            ["Data"] = WithMapping(P(r)["Data"].AsArray(), Val(P(r)["HospitalDr"]), Val(P(r)["InterfaceDr"]))
        },
        ["09010058"] = r => Page("SELECT ID, HISCode AS HisCode, HISName AS HisName, InsuCode, InsuName, ChargeItemDr, DiretoryDr, HisType"
            + " FROM dir_map WHERE HospitalDr = $h AND InterfaceDr = $i AND HisType = $t AND (HISCode LIKE $a OR HISName LIKE $a)",
            "HISCode", r, ("$h", Val(P(r)["HospitalDr"])), ("$i", Val(P(r)["InterfaceDr"])),
            ("$t", HisTypes.IndexOf(Str(P(r)["hisType"])) + 1), ("$a", "%" + Str(P(r)["alias"]) + "%")),
        ["05111002"] = r => HisDirectory(r),
    };

    static readonly List<string> HisTypes = ["drugs", "diagnosi", "consumables"];
    const string HisCols = "SELECT ID, itemCode, itemDesc, spec, itemUnitDesc, pprovalNo, manfDesc, itemPrice FROM his_item";

    // 09010042 / 09010034: centre catalogue of one type, filtered by Code and Name
    static JsonNode CentreDirectory(JsonObject r) => Page("SELECT ID, ID AS medInsuDirectoryID, Code, Name, ApprovalNO, DosageFormCode, DosageFormName, Specification,"
        + " UnitOfPackag, UnitOfValuation, ValidFlag, UseFlag, SpecialFlag, LimitFlag, LimitRange, VersionNO FROM insu_dir"
        + " WHERE HospitalDr = $h AND InterfaceDr = $i AND HisType = $t AND Code LIKE $c AND Name LIKE $n", "Code", r,
        [.. Filters(r), ("$t", Val(Pg(r)["hisType"]))]);

    static (string, object)[] Filters(JsonObject r) => [("$h", Val(P(r)["HospitalDr"])), ("$i", Val(P(r)["InterfaceDr"])),
        ("$c", "%" + Str(P(r)["Code"]) + "%"), ("$n", "%" + Str(P(r)["Name"]) + "%")];

    // 05111002: HIS catalogue; flag All or NoMaped pages his_item, Maped returns the items of compareArr with their mapping
    static JsonNode HisDirectory(JsonObject r)
    {
        var p = P(r);
        string flag = Str(p["flag"]);
        if (flag == "Maped")
        {
            var rows = new JsonArray();
            foreach (var m in p["compareArr"]?.AsArray() ?? [])
                foreach (var row in Rows("SELECT *, itemCode AS HisCode FROM (" + HisCols + " WHERE hospID = $h AND itemCode = $c)", ("$h", Val(p["hospID"])), ("$c", Str(m["HisCode"]))))
                    rows.Add(row.DeepClone());
            return new JsonObject { ["TotalCount"] = p["TotalCount"]?.DeepClone(), ["Data"] = WithMapping(rows, Val(p["HospitalDr"] ?? p["hospID"]), Val(p["InterfaceDr"] ?? p["interfaceDr"])) };
        }
        string sql = HisCols + " WHERE hospID = $h AND type = $t AND (itemCode LIKE $a OR itemDesc LIKE $a OR alias LIKE $a)";
        if (flag == "NoMaped")
            sql += " AND itemCode NOT IN (SELECT HISCode FROM dir_map WHERE HospitalDr = $h AND InterfaceDr = $i)";
        else if (flag != "All") throw new Exception("unknown flag " + flag);
        return Page(sql, "itemCode", r, ("$h", Val(p["hospID"])), ("$t", Str(p["type"])), ("$a", "%" + Str(p["alias"]) + "%"),
            ("$i", Val(p["interfaceDr"])));
    }

    // adds the mapping page's columns (tind, insuCode, insuName, flag, MapID) to HIS rows
    static JsonArray WithMapping(JsonArray rows, object hospitalDr, object interfaceDr)
    {
        var result = new JsonArray();
        foreach (var row in rows)
        {
            var o = row.DeepClone().AsObject();
            var map = Rows("SELECT ID, InsuCode, InsuName FROM dir_map WHERE HospitalDr = $h AND InterfaceDr = $i AND HISCode = $c",
                ("$h", hospitalDr), ("$i", interfaceDr), ("$c", Str(o["itemCode"]))).FirstOrDefault();
            o["tind"] = result.Count + 1;
            o["insuCode"] = (string)map?["InsuCode"] ?? "";
            o["insuName"] = (string)map?["InsuName"] ?? "";
            o["flag"] = map == null ? "未对照" : "已对照";
            o["MapID"] = map == null ? "" : map["ID"].ToString();
            result.Add(o);
        }
        return result;
    }

    // paged query: pagination[0] pageSize/currentPage (1-based) -> {TotalCount, Data}
    static JsonObject Page(string sql, string order, JsonObject r, params (string, object)[] args)
    {
        int size = Math.Max(1, Convert.ToInt32(Val(Pg(r)?["pageSize"]) ?? 50L)), page = Math.Max(1, Convert.ToInt32(Val(Pg(r)?["currentPage"]) ?? 1L));
        return new JsonObject
        {
            ["TotalCount"] = (long)Scalar("SELECT COUNT(*) FROM (" + sql + ")", args),
            ["Data"] = Rows(sql + " ORDER BY " + order + " LIMIT " + size + " OFFSET " + (page - 1) * size, args)
        };
    }

    // insert or update one record: keys name the columns that find an existing row; unknown fields and empty numbers are left out
    static void Save(string table, JsonObject rec, params string[] keys)
    {
        var cols = Rows("SELECT name, type FROM pragma_table_info($t)", ("$t", table)).ToDictionary(c => (string)c["name"], c => (string)c["type"]);
        var fields = rec.Where(f => cols.ContainsKey(f.Key) && f.Key != "ID").Select(f => (f.Key, Val(f.Value)))
            .Where(f => !(cols[f.Key] == "INTEGER" && f.Item2 is "")).ToList();
        object id = keys.SequenceEqual(["ID"]) ? (Str(rec["ID"]) is var s && s != "" ? s : null)
            : Scalar("SELECT ID FROM " + table + " WHERE " + string.Join(" AND ", keys.Select(k => k + " = $" + k)),
                keys.Select(k => ("$" + k, Val(rec[k]))).ToArray());
        var args = fields.Select(f => ("$" + f.Key, f.Item2)).Append(("$ID", id)).ToArray();
        Exec(id == null
            ? "INSERT INTO " + table + " (" + string.Join(", ", fields.Select(f => f.Key)) + ") VALUES (" + string.Join(", ", fields.Select(f => "$" + f.Key)) + ")"
            : "UPDATE " + table + " SET " + string.Join(", ", fields.Select(f => f.Key + " = $" + f.Key)) + " WHERE ID = $ID", args);
    }

    static JsonNode Each(JsonObject r, Action<JsonObject> action)
    {
        using var tx = db.BeginTransaction();
        foreach (var p in r["params"].AsArray()) action(p.AsObject());
        tx.Commit();
        return new JsonObject();
    }

    static JsonObject P(JsonObject r) => r["params"]?[0]?.AsObject() ?? new JsonObject();
    // values that a sqlStr names as $parameters
    static (string, object)[] SqlParams(JsonObject p) => p["sqlParams"]?.AsObject().Select(kv => (kv.Key, Val(kv.Value))).ToArray() ?? [];
    static JsonObject Pg(JsonObject r) => r["pagination"]?[0]?.AsObject();
    static string Str(JsonNode n) => n == null ? "" : n is JsonValue v && v.TryGetValue(out string s) ? s : n.ToJsonString();

    // JSON value -> SQLite value (bools and "True"/"False" as 1/0, nested values as JSON text)
    static object Val(JsonNode n) => n switch
    {
        null => null,
        JsonValue v when v.TryGetValue(out long l) => l,
        JsonValue v when v.TryGetValue(out double d) => d,
        JsonValue v when v.TryGetValue(out bool b) => b ? 1L : 0L,
        JsonValue v when v.TryGetValue(out string s) => s is "True" or "False" ? (s == "True" ? 1L : 0L) : s,
        _ => n.ToJsonString()
    };

    static SqliteCommand Cmd(string sql, (string, object)[] args)
    {
        var cmd = db.CreateCommand();
        cmd.CommandText = sql;
        foreach (var (k, v) in args) cmd.Parameters.AddWithValue(k, v ?? DBNull.Value);
        return cmd;
    }

    static int Exec(string sql, params (string, object)[] args) => Cmd(sql, args).ExecuteNonQuery();
    static object Scalar(string sql, params (string, object)[] args) => Cmd(sql, args).ExecuteScalar();

    // rows as flat JSON objects; UseFlag columns come back as booleans
    static JsonArray Rows(string sql, params (string, object)[] args)
    {
        var rows = new JsonArray();
        using var rd = Cmd(sql, args).ExecuteReader();
        while (rd.Read())
        {
            var o = new JsonObject();
            for (int i = 0; i < rd.FieldCount; i++)
                o[rd.GetName(i)] = rd.GetValue(i) switch
                {
                    DBNull => "",
                    long l when rd.GetName(i) == "UseFlag" => l != 0,
                    long l => l,
                    double d => d,
                    var x => x.ToString()
                };
            rows.Add(o);
        }
        return rows;
    }
}
