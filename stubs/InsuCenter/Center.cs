// Stand-in for the national insurance centre: its trades, and what it issues (visits, fees, settlements, files),
// kept for the life of the process. Settlement is one plain rule, not a policy engine: class 01 items are
// fully in scope, class 02 items carry 10% own share, other or unknown items are paid by the patient; the fund pays
// settings.fundRatio of the in-scope amount, the personal account (if asked) the rest up to its balance, cash the remainder.
using System.IO.Compression;
using System.Text;
using System.Text.Json.Nodes;

namespace InsuCenter;

class Visit
{
    public string Id, Infno, PsnNo, Insutype, MedType, Begntime, SetlId;
    public bool Cancelled, Exited;
    public JsonObject Info;
    public List<JsonObject> Fees = new();
}

class Center
{
    public static readonly HashSet<string> MobilePay = new() { "6201", "6202", "6203", "6301" };
    // Column of each field in a catalogue text line, as DataImoport reads it:
    // count, code, name, valid flag, start date, end date, record id, version, version name (-1: not read).
    static readonly Dictionary<string, int[]> Layouts = new()
    {
        ["1301"] = [85, 0, 7, -1, 37, 38, 79, 83, 84],
        ["1305"] = [16, 0, 9, 6, 11, 12, 13, 14, 15],
        ["1306"] = [71, 0, 5, 67, 46, 47, 68, 69, 70],
        ["1307"] = [24, 10, 11, 18, -1, -1, 19, 22, 23],
        ["1309"] = [16, 0, 1, 5, -1, -1, 6, 9, 11],
        ["1310"] = [13, 1, 2, 5, -1, -1, 6, 9, 12],
        ["1311"] = [11, 1, 2, 3, -1, -1, 4, 7, 10],
        ["other"] = [8, 0, 1, 2, 3, 4, 5, 6, 7],
    };
    readonly JsonObject seed;
    readonly decimal ratio;
    readonly Dictionary<string, JsonObject> items = new();
    readonly Dictionary<string, Visit> visits = new();
    readonly Dictionary<string, (Visit v, JsonObject setl, bool cancelled)> setls = new();
    readonly Dictionary<string, (string name, List<string> rows)> files = new();
    readonly Dictionary<string, (string infno, Action undo)> done = new();
    readonly Dictionary<string, JsonObject> maps = new();
    readonly Dictionary<string, (Visit v, string token, bool acct)> orders = new();
    Action undo;
    int serial;

    public Center(JsonObject seed)
    {
        this.seed = seed;
        ratio = (decimal)seed["settings"]["fundRatio"];
        foreach (var (_, list) in seed["catalogue"].AsObject())
            foreach (var i in list.AsArray()) items.TryAdd(S(i, "code"), i.AsObject());
    }

    public JsonObject Trade(string infno, JsonObject input, JsonObject env)
    {
        undo = null;
        JsonObject output = infno switch
        {
            "9001" => SignIn(Need(input["signIn"], "signIn", "opter_no")),
            "1101" => PatientInfo(D(input)),
            "1201" => Orgs(Need(input["medinsinfo"], "medinsinfo")),
            "1901" => Dict(Need(D(input), "data", "type")),
            "2001" => Benefit(Need(D(input), "data", "psn_no")),
            "2201" => Register("2201", Need(D(input), "data", "psn_no", "insutype", "begntime", "mdtrt_cert_type")),
            "2401" => Register("2401", Need(input["mdtrtinfo"], "mdtrtinfo", "psn_no", "insutype", "begntime", "med_type")),
            "2202" or "2404" => CancelVisit(D(input)),
            "2203" => AdmUpload(Need(input["mdtrtinfo"], "mdtrtinfo", "mdtrt_id")),
            "2204" or "2301" => FeeUpload(input["feedetail"] as JsonArray),
            "2205" => FeeCancel(D(input), "chrg_bchno"),
            "2302" => FeeCancel(input["data"], "feedetl_sn"),
            "2206" or "2303" => Pre(Compute(Open(D(input), false), S(input, "data.acct_used_flag") == "1")),
            "2207" or "2304" => Settle(Open(D(input), false), S(input, "data.acct_used_flag") == "1"),
            "2208" or "2305" => CancelSettle(Need(D(input), "data", "setl_id", "mdtrt_id")),
            "2402" => Exit(Need(input["dscginfo"], "dscginfo", "mdtrt_id", "endtime"), true),
            "2405" => Exit(Need(D(input), "data", "mdtrt_id"), false),
            "2601" => Reverse(Need(D(input), "data", "omsgid")),
            "3101" or "3102" => Analyse(D(input)),
            "3301" => MapUpload(input["data"] as JsonArray ?? throw new TradeError("input.data不能为空")),
            "3302" => MapCancel(Need(D(input), "data", "fixmedins_hilist_id", "list_type", "med_list_codg")),
            "5280" => History(Need(input, "input", "certno")),
            _ when infno.Length == 4 && string.CompareOrdinal(infno, "1301") >= 0 && string.CompareOrdinal(infno, "1321") <= 0 => Catalogue(infno, D(input)),
            _ => throw new TradeError($"交易{infno}不存在")
        };
        if (undo != null && S(env, "msgid") != "")
            done[S(env, "msgid")] = (infno, undo);
        return output;
    }

    public JsonObject MobilePayTrade(string infno, JsonObject m)
    {
        switch (infno)
        {
            case "6201":
            {
                Need(m, "input", "psnNo", "insutype", "medType", "begntime");
                var p = Person(S(m, "psnNo"));
                Insu(p, S(m, "insutype"));
                var v = NewVisit("6201", S(m, "psnNo"), S(m, "insutype"), S(m, "medType"), S(m, "begntime"));
                foreach (var r in m["feedetailList"] as JsonArray ?? throw new TradeError("feedetailList不能为空"))
                    v.Fees.Add(Fee(r.AsObject(), v, out _));
                string ord = Id(), token = Guid.NewGuid().ToString("N");
                orders[ord] = (v, token, S(m, "acctUsedFlag") == "1");
                return new JsonObject { ["payOrdId"] = ord, ["payToken"] = token, ["extData"] = new JsonObject { ["mdtrtId"] = v.Id, ["psnNo"] = v.PsnNo } };
            }
            case "6202":
            {
                var o = Order(Need(m, "input", "payOrdId", "payToken"));
                if (S(m, "payToken") != o.token) throw new TradeError("payToken与订单不符");
                var s = Compute(o.v, o.acct);
                s.Remove("setl_id"); // the pre-settlement carries no settlement id
                return MpReply(S(m, "payOrdId"), "1", s, "preSetl");
            }
            case "6301":
            {
                var o = Order(Need(m, "input", "payOrdId"));
                if (o.v.SetlId == null) Settle(o.v, o.acct);
                var s = setls[o.v.SetlId].setl.DeepClone().AsObject();
                s["ordStas"] = "6";
                return MpReply(S(m, "payOrdId"), "6", s, "SETLINFO");
            }
            default:
            {
                var o = Order(Need(m, "input", "payOrdId"));
                if (o.v.SetlId == null) throw new TradeError("订单未结算，不能退款");
                var back = CancelSettle(new JsonObject { ["setl_id"] = o.v.SetlId, ["mdtrt_id"] = o.v.Id });
                return MpReply(S(m, "payOrdId"), "7", back["setlinfo"].AsObject(), "setlInfo");
            }
        }
    }

    public byte[] FileDownload(JsonObject input)
    {
        var f = Need(input["fsDownloadIn"], "fsDownloadIn", "filename", "file_qury_no");
        if (!files.TryGetValue(S(f, "file_qury_no"), out var file) || file.name != S(f, "filename"))
            throw new TradeError($"文件{S(f, "filename")}({S(f, "file_qury_no")})不存在");
        var ms = new MemoryStream();
        using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
        using (var w = new StreamWriter(zip.CreateEntry(file.name.Substring(0, file.name.Length - 4)).Open(), new UTF8Encoding(false)))
            foreach (var row in file.rows) w.Write(row + "\n");
        return ms.ToArray();
    }

    JsonObject SignIn(JsonObject s) =>
        new() { ["signinoutb"] = new JsonObject { ["sign_time"] = Now(), ["sign_no"] = Id() } };

    JsonObject PatientInfo(JsonObject d)
    {
        Need(d, "data", "mdtrt_cert_type");
        var p = Find(S(d, "mdtrt_cert_no")) ?? Find(S(d, "certno")) ?? throw new TradeError("未查询到人员参保信息");
        var b = new JsonObject();
        foreach (var k in new[] { "psn_no", "psn_cert_type", "certno", "psn_name", "gend", "naty", "brdy" }) b[k] = S(p, k);
        b["age"] = Age(S(p, "brdy"));
        return new JsonObject { ["baseinfo"] = b, ["insuinfo"] = p["insuinfo"].DeepClone(), ["idetinfo"] = p["idetinfo"]?.DeepClone() ?? new JsonArray() };
    }

    JsonObject Orgs(JsonObject m) => new()
    {
        ["medinsinfo"] = new JsonArray(seed["orgs"].AsArray().Where(o => (S(m, "fixmedins_code") == "" || S(o, "fixmedins_code") == S(m, "fixmedins_code"))
            && S(o, "fixmedins_name").Contains(S(m, "fixmedins_name"))).Select(o => o.DeepClone()).ToArray())
    };

    JsonObject Dict(JsonObject d)
    {
        var list = seed["dictionary"].AsArray().Where(x => S(x, "type") == S(d, "type") && (S(d, "parentValue") == "" || S(x, "parent_value") == S(d, "parentValue")))
            .Select(x => x.DeepClone()).ToArray();
        if (list.Length == 0) throw new TradeError($"字典类型{S(d, "type")}不存在");
        return new JsonObject { ["list"] = new JsonArray(list) };
    }

    JsonObject Benefit(JsonObject d)
    {
        var p = Person(S(d, "psn_no"));
        var rows = p["insuinfo"].AsArray().Where(i => S(d, "insutype") == "" || S(i, "insutype") == S(d, "insutype")).Select(i => (JsonNode)new JsonObject
        {
            ["psn_no"] = S(p, "psn_no"), ["insutype"] = S(i, "insutype"), ["fund_pay_type"] = "310100", ["begndate"] = S(i, "psn_insu_date"), ["enddate"] = "",
            ["trt_enjymnt_flag"] = S(i, "psn_insu_stas") == "1" ? "1" : "0", ["trt_chk_rslt"] = S(i, "psn_insu_stas") == "1" ? "享受待遇" : "参保暂停，不享受待遇",
        }).ToArray();
        if (rows.Length == 0) throw new TradeError($"人员无险种{S(d, "insutype")}的参保信息");
        return new JsonObject { ["trtinfo"] = new JsonArray(rows) };
    }

    JsonObject Register(string infno, JsonObject d)
    {
        Insu(Person(S(d, "psn_no")), S(d, "insutype"));
        var v = NewVisit(infno, S(d, "psn_no"), S(d, "insutype"), S(d, "med_type"), S(d, "begntime"));
        v.Info = d;
        var r = new JsonObject { ["mdtrt_id"] = v.Id, ["psn_no"] = v.PsnNo, ["ipt_otp_no"] = S(d, infno == "2201" ? "ipt_otp_no" : "ipt_no") };
        undo = () => v.Cancelled = true;
        return new JsonObject { [infno == "2201" ? "data" : "result"] = r };
    }

    JsonObject CancelVisit(JsonObject d)
    {
        var v = Open(Need(d, "data", "mdtrt_id"), true);
        v.Cancelled = true;
        return new JsonObject();
    }

    JsonObject AdmUpload(JsonObject m)
    {
        var v = Open(m, true);
        if (S(m, "med_type") != "") v.MedType = S(m, "med_type");
        return new JsonObject();
    }

    JsonObject FeeUpload(JsonArray rows)
    {
        if (rows == null || rows.Count == 0) throw new TradeError("feedetail不能为空");
        var result = new JsonArray();
        var added = new List<(Visit, JsonObject)>();
        foreach (var r in rows)
        {
            var v = Open(Need(r, "feedetail", "mdtrt_id"), true);
            var f = Fee(r.AsObject(), v, out var reply);
            added.Add((v, f));
            result.Add(reply);
        }
        foreach (var (v, f) in added) v.Fees.Add(f);
        undo = () => { foreach (var (v, f) in added) v.Fees.Remove(f); };
        return new JsonObject { ["result"] = result };
    }

    JsonObject FeeCancel(JsonNode data, string key)
    {
        foreach (var d in data is JsonArray a ? a.ToList() : new List<JsonNode> { data ?? throw new TradeError("input.data不能为空") })
        {
            var v = Open(Need(d, "data", "mdtrt_id"), true);
            string sel = S(d, key);
            if (v.Fees.RemoveAll(f => sel == "" || sel == "0000" || S(f, key) == sel) == 0 && sel != "" && sel != "0000")
                throw new TradeError($"就诊{v.Id}没有{key}为{sel}的费用明细");
        }
        return new JsonObject();
    }

    JsonObject Settle(Visit v, bool acct)
    {
        if (v.SetlId != null) throw new TradeError($"就诊{v.Id}已结算");
        var s = Compute(v, acct);
        string id = Id();
        s["setl_id"] = id;
        v.SetlId = id;
        setls[id] = (v, s, false);
        var insu = Insu(Person(v.PsnNo), v.Insutype);
        insu["balc"] = M(insu["balc"]) - M(s["acct_pay"]);
        undo = () => CancelSettle(new JsonObject { ["setl_id"] = id, ["mdtrt_id"] = v.Id });
        return Pre(s);
    }

    JsonObject CancelSettle(JsonObject d)
    {
        if (!setls.TryGetValue(S(d, "setl_id"), out var st) || st.cancelled) throw new TradeError($"结算ID{S(d, "setl_id")}不存在或已撤销");
        if (st.v.Id != S(d, "mdtrt_id")) throw new TradeError($"结算ID{S(d, "setl_id")}不属于就诊{S(d, "mdtrt_id")}");
        if (st.v.Cancelled) throw new TradeError("获取到的就诊信息为无效状态，不能办理结算撤销业务");
        setls[S(d, "setl_id")] = (st.v, st.setl, true);
        st.v.SetlId = null;
        var insu = Insu(Person(st.v.PsnNo), st.v.Insutype);
        insu["balc"] = M(insu["balc"]) + M(st.setl["acct_pay"]);
        var back = st.setl.DeepClone().AsObject();
        foreach (var (k, val) in st.setl)
            if (val is JsonValue jv && jv.TryGetValue(out decimal n) && k != "balc") back[k] = -n;
        back["setl_id"] = Id();
        back["init_setl_id"] = S(d, "setl_id");
        back["balc"] = insu["balc"].DeepClone();
        return Pre(back);
    }

    JsonObject Exit(JsonObject d, bool exit)
    {
        var v = Open(d, true);
        if (v.Infno != "2401") throw new TradeError($"就诊{v.Id}不是住院登记");
        if (v.Exited == exit) throw new TradeError(exit ? "该患者已出院" : "该患者未办理出院");
        v.Exited = exit;
        if (exit) undo = () => v.Exited = false;
        return new JsonObject();
    }

    JsonObject Reverse(JsonObject d)
    {
        if (!done.TryGetValue(S(d, "omsgid"), out var t)) throw new TradeError($"原交易报文{S(d, "omsgid")}不存在或已冲正");
        if (S(d, "oinfno") != "" && S(d, "oinfno") != t.infno) throw new TradeError($"原交易报文{S(d, "omsgid")}的交易编号是{t.infno}");
        t.undo();
        done.Remove(S(d, "omsgid"));
        return new JsonObject();
    }

    // Pre- and in-process analysis: an ordered item that is not in the centre catalogue is flagged.
    JsonObject Analyse(JsonObject d)
    {
        var result = new JsonArray();
        foreach (var p in d["patient_dtos"] as JsonArray ?? throw new TradeError("patient_dtos不能为空"))
            foreach (var e in p["fsi_encounter_dtos"] as JsonArray ?? new JsonArray())
                foreach (var o in e["fsi_order_dtos"] as JsonArray ?? new JsonArray())
                    if (!items.ContainsKey(S(o, "hilist_code")))
                        result.Add(new JsonObject
                        {
                            ["jr_id"] = Id(), ["rule_id"] = "R001", ["rule_name"] = "目录外项目", ["patn_id"] = S(p, "patn_id"), ["mdtrt_id"] = S(e, "mdtrt_id"),
                            ["vola_cont"] = $"{S(o, "hilist_code")} {S(o, "hilist_name")} 不在医保目录内", ["vola_bhvr_type"] = "1", ["vola_amt"] = S(o, "sumamt"),
                            ["judge_result_detail_dtos"] = new JsonArray(),
                        });
        return new JsonObject { ["result"] = result };
    }

    JsonObject MapUpload(JsonArray rows)
    {
        foreach (var r in rows)
        {
            Need(r, "data", "fixmedins_hilist_id", "list_type", "med_list_codg");
            if (!items.ContainsKey(S(r, "med_list_codg"))) throw new TradeError($"医保目录编码{S(r, "med_list_codg")}不存在");
        }
        foreach (var r in rows) maps[S(r, "fixmedins_hilist_id") + "|" + S(r, "list_type")] = r.AsObject();
        return new JsonObject();
    }

    JsonObject MapCancel(JsonObject d)
    {
        string key = S(d, "fixmedins_hilist_id") + "|" + S(d, "list_type");
        if (!maps.TryGetValue(key, out var m) || S(m, "med_list_codg") != S(d, "med_list_codg"))
            throw new TradeError($"对照关系{S(d, "fixmedins_hilist_id")}-{S(d, "med_list_codg")}不存在");
        maps.Remove(key);
        return new JsonObject();
    }

    JsonObject History(JsonObject d)
    {
        var p = Find(S(d, "certno")) ?? throw new TradeError("未查询到人员参保信息");
        return new JsonObject
        {
            ["mdtrtinfo"] = new JsonArray(visits.Values.Where(v => v.PsnNo == S(p, "psn_no") && !v.Cancelled).Select(v => (JsonNode)new JsonObject
            {
                ["mdtrt_id"] = v.Id, ["psn_no"] = v.PsnNo, ["psn_name"] = S(p, "psn_name"), ["begntime"] = v.Begntime, ["med_type"] = v.MedType,
                ["medfee_sumamt"] = v.Fees.Sum(f => M(f["det_item_fee_sumamt"])), ["feedetail"] = new JsonArray(v.Fees.Select(f => f.DeepClone()).ToArray()),
            }).ToArray())
        };
    }

    // 13xx: with "ver" the next version's file; with page_num a page of the catalogue.
    JsonObject Catalogue(string infno, JsonObject d)
    {
        if (!d.ContainsKey("page_num") && d.ContainsKey("ver"))
        {
            var cat = seed["catalogue"][infno]?.AsArray() ?? new JsonArray();
            string ver = S(d, "ver");
            string next = cat.Select(i => S(i, "ver")).Where(x => string.CompareOrdinal(x, ver) > 0).OrderBy(x => x, StringComparer.Ordinal).FirstOrDefault()
                ?? throw new TradeError($"目录{infno}没有比版本{ver}更新的版本");
            var rows = cat.Where(i => S(i, "ver") == next).Select(i => Line(infno, i)).ToList();
            string no = Guid.NewGuid().ToString("N"), name = $"{infno}_{next}.txt.zip";
            files[no] = (name, rows);
            return new JsonObject { ["file_qury_no"] = no, ["filename"] = name, ["data_cnt"] = rows.Count };
        }
        int page = Math.Max(1, int.TryParse(S(d, "page_num"), out var pn) ? pn : 1), size = Math.Max(1, int.TryParse(S(d, "page_size"), out var ps) ? ps : 50);
        string code = S(d, "hilist_code") + S(d, "med_list_codg"), name2 = S(d, "hilist_name") + S(d, "drug_prodname");
        var hits = items.Values.Where(i => (code == "" || S(i, "code") == code) && S(i, "name").Contains(name2)).ToList();
        return new JsonObject
        {
            ["data"] = new JsonArray(hits.Skip((page - 1) * size).Take(size).Select(i => (JsonNode)new JsonObject
            {
                ["hilist_code"] = S(i, "code"), ["hilist_name"] = S(i, "name"), ["med_list_codg"] = S(i, "code"), ["chrgitm_lv"] = S(i, "chrgitm_lv"),
                ["pric"] = M(i["pric"]), ["vali_flag"] = "1", ["ver"] = S(i, "ver"), ["begndate"] = "2024-01-01", ["enddate"] = "",
            }).ToArray()),
            ["pageNum"] = page, ["pageSize"] = size, ["recordCounts"] = hits.Count, ["pages"] = (hits.Count + size - 1) / size,
        };
    }

    static string Line(string infno, JsonNode i)
    {
        string key = infno switch { "1302" or "1303" or "1304" => "1301", "1308" => "1307", _ => Layouts.ContainsKey(infno) ? infno : "other" };
        var c = Layouts[key];
        var cols = new string[c[0]];
        Array.Fill(cols, "");
        string[] vals = [S(i, "code"), S(i, "name"), "1", "2024-01-01", "", $"{infno}{S(i, "ver")}{S(i, "code")}", S(i, "ver"), "V" + S(i, "ver")];
        for (int k = 0; k < vals.Length; k++)
            if (c[k + 1] >= 0) cols[c[k + 1]] = vals[k];
        return string.Join("\t", cols);
    }

    // One uploaded fee row, priced by the plain rule; reply is the row as 2204/2301 answer it.
    JsonObject Fee(JsonObject r, Visit v, out JsonObject reply)
    {
        string sn = F(r, "feedetl_sn", "feedetlSn"), code = F(r, "med_list_codg", "medListCodg"), sum = F(r, "det_item_fee_sumamt", "detItemFeeSumamt");
        if (sn == "") throw new TradeError("feedetl_sn不能为空");
        if (v.Fees.Any(f => S(f, "feedetl_sn") == sn)) throw new TradeError($"费用明细流水号{sn}已上传");
        decimal cnt = M(r["cnt"]), pric = M(r["pric"]), amt = sum != "" ? decimal.Parse(sum) : Math.Round(cnt * pric, 2);
        string lv = items.TryGetValue(code, out var item) ? S(item, "chrgitm_lv") : "03";
        decimal prop = lv == "01" ? 0m : lv == "02" ? 0.1m : 1m, own = prop == 1m ? amt : 0m, pre = prop < 1m ? Math.Round(amt * prop, 2) : 0m;
        reply = new JsonObject
        {
            ["feedetl_sn"] = sn, ["det_item_fee_sumamt"] = amt, ["cnt"] = cnt, ["pric"] = pric, ["pric_uplmt_amt"] = pric, ["selfpay_prop"] = prop,
            ["fulamt_ownpay_amt"] = own, ["overlmt_amt"] = 0m, ["preselfpay_amt"] = pre, ["inscp_scp_amt"] = amt - own - pre, ["chrgitm_lv"] = lv,
            ["med_chrgitm_type"] = S(item, "med_chrgitm_type"), ["bas_medn_flag"] = "0", ["hi_nego_drug_flag"] = "0", ["chld_medc_flag"] = "0",
            ["list_sp_item_flag"] = "0", ["lmt_used_flag"] = "0", ["drt_reim_flag"] = "0", ["memo"] = "",
        };
        var kept = reply.DeepClone().AsObject();
        kept["mdtrt_id"] = v.Id;
        kept["med_list_codg"] = code;
        kept["chrg_bchno"] = F(r, "chrg_bchno", "chrgBchno");
        return kept;
    }

    JsonObject Compute(Visit v, bool acct)
    {
        if (v.Fees.Count == 0) throw new TradeError($"就诊{v.Id}没有上传费用明细");
        var p = Person(v.PsnNo);
        var insu = Insu(p, v.Insutype);
        decimal sum = v.Fees.Sum(f => M(f["det_item_fee_sumamt"])), own = v.Fees.Sum(f => M(f["fulamt_ownpay_amt"])),
            pre = v.Fees.Sum(f => M(f["preselfpay_amt"])), inscp = v.Fees.Sum(f => M(f["inscp_scp_amt"]));
        decimal fund = Math.Round(inscp * ratio, 2), part = sum - fund, balc = M(insu["balc"]), acctPay = acct ? Math.Min(balc, part) : 0m;
        var s = new JsonObject { ["mdtrt_id"] = v.Id, ["setl_id"] = "" };
        foreach (var k in new[] { "psn_no", "psn_name", "psn_cert_type", "certno", "gend", "naty", "brdy" }) s[k] = S(p, k);
        s["age"] = Age(S(p, "brdy"));
        foreach (var k in new[] { "insutype", "psn_type", "cvlserv_flag" }) s[k] = S(insu, k);
        s["setl_time"] = Now();
        s["med_type"] = v.MedType;
        s["mdtrt_cert_type"] = S(v.Info, "mdtrt_cert_type");
        decimal[] money = [sum, own, 0, pre, inscp, 0, fund, inscp - fund, 0, 0, 0, 0, 0, 0, fund, part, acctPay, part - acctPay, 0, balc - acctPay, 0];
        string[] names = ["medfee_sumamt", "fulamt_ownpay_amt", "overlmt_selfpay", "preselfpay_amt", "inscp_scp_amt", "act_pay_dedc", "hifp_pay",
            "pool_prop_selfpay", "cvlserv_pay", "hifes_pay", "hifmi_pay", "hifob_pay", "maf_pay", "oth_pay", "fund_pay_sumamt", "psn_part_amt",
            "acct_pay", "psn_cash_pay", "hosp_part_amt", "balc", "acct_mulaid_pay"];
        for (int k = 0; k < names.Length; k++) s[names[k]] = money[k];
        s["clr_optins"] = S(insu, "insuplc_admdvs");
        s["clr_way"] = "1";
        s["clr_type"] = v.Infno == "2401" ? "21" : "11";
        return s;
    }

    static JsonObject Pre(JsonObject s) => new() { ["setlinfo"] = s, ["setldetail"] = Detail(s) };

    /// <summary>
    /// In this stub setldetail is always a single row of fund type 310100, named the employee basic
    /// pool fund whatever the insutype, and it carries only hifp_pay. The real centre lists each
    /// fund that took part in the settlement.
    /// </summary>
    static JsonArray Detail(JsonNode s) => new(new JsonObject
    {
        ["fund_pay_type"] = "310100", ["fund_pay_type_name"] = "职工基本医疗保险统筹基金", ["inscp_scp_amt"] = M(s["inscp_scp_amt"]),
        ["crt_payb_lmt_amt"] = 0m, ["fund_payamt"] = M(s["hifp_pay"]), ["setl_proc_info"] = "",
    });

    static JsonObject MpReply(string ord, string stas, JsonObject s, string key) => new()
    {
        ["payOrdId"] = ord, ["ordStas"] = stas, ["feeSumamt"] = M(s["medfee_sumamt"]), ["ownPayAmt"] = M(s["psn_cash_pay"]),
        ["psnAcctPay"] = M(s["acct_pay"]), ["fundPay"] = M(s["fund_pay_sumamt"]), ["deposit"] = 0m, ["extData"] = new JsonObject { [key] = s.DeepClone() },
    };

    Visit NewVisit(string infno, string psn, string insutype, string medType, string begn)
    {
        var v = new Visit { Id = Id(), Infno = infno, PsnNo = psn, Insutype = insutype, MedType = medType, Begntime = begn };
        visits[v.Id] = v;
        return v;
    }

    // The visit named by d.mdtrt_id, still valid; change: it must not be settled either.
    Visit Open(JsonObject d, bool change)
    {
        Need(d, "data", "mdtrt_id");
        if (!visits.TryGetValue(S(d, "mdtrt_id"), out var v)) throw new TradeError($"就诊ID{S(d, "mdtrt_id")}不存在");
        if (v.Cancelled) throw new TradeError($"获取到的就诊信息为无效状态，就诊ID{v.Id}已撤销");
        if (S(d, "psn_no") != "" && S(d, "psn_no") != v.PsnNo) throw new TradeError($"人员编号{S(d, "psn_no")}与就诊{v.Id}不符");
        if (change && v.SetlId != null) throw new TradeError($"就诊{v.Id}已结算，请先撤销结算");
        return v;
    }

    (Visit v, string token, bool acct) Order(JsonObject m) =>
        orders.TryGetValue(S(m, "payOrdId"), out var o) ? o : throw new TradeError($"支付订单{S(m, "payOrdId")}不存在");

    JsonObject Find(string id) => id == "" ? null
        : seed["persons"].AsArray().FirstOrDefault(p => S(p, "certno") == id || S(p, "cardno") == id || S(p, "psn_no") == id || S(p, "ec_token") == id)?.AsObject();

    JsonObject Person(string psn) => Find(psn) ?? throw new TradeError($"人员编号{psn}不存在");

    static JsonObject Insu(JsonObject p, string insutype) =>
        p["insuinfo"].AsArray().FirstOrDefault(i => insutype == "" || S(i, "insutype") == insutype)?.AsObject()
        ?? throw new TradeError($"人员{S(p, "psn_no")}无险种{insutype}的参保信息");

    static JsonObject D(JsonObject input) => input["data"] as JsonObject ?? throw new TradeError("input.data不能为空");

    static JsonObject Need(JsonNode o, string what, params string[] keys)
    {
        if (o is not JsonObject jo) throw new TradeError($"{what}不能为空");
        foreach (var k in keys)
            if (S(jo, k) == "") throw new TradeError($"{what}.{k}不能为空");
        return jo;
    }

    // Value at a dotted path (a[0].b), as text; "" when absent.
    static string S(JsonNode n, string path)
    {
        foreach (var part in path.Split('.'))
        {
            int br = part.IndexOf('[');
            n = n is JsonObject o ? o[br < 0 ? part : part.Substring(0, br)] : null;
            if (br >= 0) n = n is JsonArray a && int.Parse(part[(br + 1)..^1]) < a.Count ? a[int.Parse(part[(br + 1)..^1])] : null;
        }
        return n switch { null => "", JsonValue v when v.TryGetValue(out string s) => s, _ => n.ToJsonString() };
    }

    static string F(JsonObject r, params string[] keys) => keys.Select(k => S(r, k)).FirstOrDefault(x => x != "") ?? "";

    static decimal M(JsonNode n) =>
        n is JsonValue v && (v.TryGetValue(out decimal d) || v.TryGetValue(out string s) && decimal.TryParse(s, out d)) ? d : 0m;

    static int Age(string brdy) => DateTime.TryParse(brdy, out var b) ? DateTime.Today.Year - b.Year - (DateTime.Today.DayOfYear < b.DayOfYear ? 1 : 0) : 0;

    static string Now() => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

    string Id() => DateTime.Now.ToString("yyyyMMddHHmmss") + (++serial).ToString("D6");
}
