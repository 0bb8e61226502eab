// Stand-in for the visit side of the Iris services that DordaVik calls through HisIrisServices and MIIrisServices:
// the HIS (0511xxxx: patient, diagnoses, fees, registration and settlement written back) and the insurance platform
// (0901xxxx: sign records, registrations, fees, settlements, the centre log). Tables and seed data: visit.sql.
using System.Text.Json.Nodes;

static partial class Iris
{
    static void InitVisit()
    {
        Exec(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "visit.sql")));
        foreach (var (code, handler) in VisitCodes) Codes.Add(code, handler);
    }

    static readonly Dictionary<string, Func<JsonObject, JsonNode>> VisitCodes = new()
    {
        // HIS
        ["05110010"] = r => Adm(r).DeepClone(),
        ["05110011"] = r => Diagnoses(Adm(r)),
        ["05110012"] = r => new JsonObject
        {
            ["admID"] = Adm(r)["admID"]?.DeepClone(),
            ["fee"] = Rows("SELECT *, ROUND(cnt * pric, 2) AS amount FROM his_fee WHERE admID = $a ORDER BY ID", ("$a", Val(P(r)["admID"])))
        },
        ["05110013"] = r => PreAnalysisData(Adm(r)),
        ["05110014"] = r => new JsonObject { ["updated"] = UpdateAdm(P(r), "preSettleInfo = $v", ("$v", P(r).ToJsonString())) },
        ["05110015"] = r => new JsonObject
        {
            ["updated"] = UpdateAdm(P(r), "mdtrt_id = $m, insuplc_admdvs = $d, RegState = 1, regInfo = $v", ("$m", Str(P(r)["mdtrt_id"])),
                ("$d", Str(P(r)["insuplc_admdvs"])), ("$v", Str(P(r)["regInfo"])))
        },
        ["05110016"] = r => new JsonObject { ["updated"] = UpdateAdm(P(r), "RegState = 0, mdtrt_id = ''", "RegState = 1") },
        ["05110017"] = r => new JsonObject
        {
            ["cancelled"] = Must(Exec("UPDATE his_settle SET ValidFlag = 0 WHERE admID = $a AND ValidFlag = 1", ("$a", Val(P(r)["hisInfo"]?["admID"] ?? P(r)["admID"]))),
                "no HIS settlement to cancel")
        },
        ["05110018"] = r => ReturnSettlement(P(r)),
        // insurance platform
        ["09010090"] = r => Insert("BS_MedInsuSignRecord", Renamed(P(r), Dr, ("SignDate", Now()))),
        ["09010091"] = r => Rows("SELECT SignNO FROM BS_MedInsuSignRecord WHERE Hospital_Dr = $h AND Interface_Dr = $i AND mac = $m"
            + " AND date(SignDate) = date('now', 'localtime') ORDER BY ID DESC LIMIT 1", ("$h", Val(P(r)["HospitalDr"])),
            ("$i", Val(P(r)["InterfaceDr"])), ("$m", Str(P(r)["mac"]))).FirstOrDefault()?.DeepClone() ?? new JsonObject(),
        ["09010070"] = r => Each(r, p => Save("BS_MedInsuPatInsuInfo", p, "HospitalDr", "InterfaceDr", "AdmID", "MdtrtID")),
        ["09010044"] = r => Each(r, p => Save("BS_MedInsuRegisterInfo", Renamed(p, Reg), "Hospital_Dr", "Interface_Dr", "InsuRegID", "Type")),
        ["09010092"] = r => new JsonObject
        {
            ["data"] = Rows("SELECT *, Pat_Name AS PatientName FROM BS_MedInsuRegisterInfo WHERE Hospital_Dr = $h AND Adm_Dr = $a AND Type = $t"
                + " AND ValidFlag = 1 ORDER BY ID DESC LIMIT 1", ("$h", Val(P(r)["HospitalDr"])), ("$a", Val(P(r)["AdmDr"])),
                ("$t", Val(P(r)["Type"]))).FirstOrDefault()?.DeepClone() ?? throw new Exception("no registration of type " + P(r)["Type"] + " for visit " + P(r)["AdmDr"])
        },
        ["09010093"] = r => new JsonObject
        {
            ["cancelled"] = Must(Exec("UPDATE BS_MedInsuRegisterInfo SET ValidFlag = 0, RegState = 0, CancelTime = $t, updateUserID = $u"
                + " WHERE Hospital_Dr = $h AND Adm_Dr = $a AND Type = $y AND ValidFlag = 1 AND ($r = '' OR InsuRegID = $r)", ("$t", Now()),
                ("$u", Str(P(r)["updateUserID"])), ("$h", Val(P(r)["HospitalDr"])), ("$a", Val(P(r)["AdmDr"])), ("$y", Val(P(r)["Type"])),
                ("$r", Str(P(r)["InsuRegID"]))), "no valid registration to cancel")
        },
        ["09010062"] = r => new JsonObject { ["data"] = Rows(Str(P(r)["sqlStr"])) },
        // the registration forms' lookup lists: the rows themselves, over the dictionary views of visit.sql
        ["09010014"] = r => Rows(Str(P(r)["sqlStr"])),
        // 09010054: the centre's person info (1101 output) with the dictionary names of its insurance records
        ["09010054"] = r =>
        {
            var o = P(r)["output"]?.DeepClone().AsObject() ?? throw new Exception("no output");
            foreach (var i in o["insuinfo"]?.AsArray() ?? [])
                foreach (var k in new[] { "insutype", "psn_type" })
                    i[k + "_name"] = DictName(Renamed(P(r), [("hospitalDr", "HospitalDr"), ("interfaceDr", "InterfaceDr")]), k, Str(i[k])) ?? "";
            o["idetinfo"] ??= new JsonArray();
            return o;
        },
        ["09010094"] = r => new JsonObject { ["data"] = ConvertFee(P(r)) },
        ["09010046"] = r => Each(r, p => Save("BS_MedInsuFee", Fee(r, p), "HospitalDr", "Adm_Dr", "feedetl_sn")),
        ["09010095"] = r => Each(r, p =>
        {
            var fee = Fee(r, p);
            if (Scalar("SELECT COUNT(*) FROM BS_MedInsuFee WHERE HospitalDr = $h AND Adm_Dr = $a AND feedetl_sn = $s", ("$h", Val(fee["HospitalDr"])),
                ("$a", Val(fee["Adm_Dr"])), ("$s", Str(fee["feedetl_sn"]))) is 0L)
                throw new Exception("fee " + fee["feedetl_sn"] + " not uploaded");
            fee.Remove("mdtrt_id");
            Save("BS_MedInsuFee", fee, "HospitalDr", "Adm_Dr", "feedetl_sn");
        }),
        ["09010096"] = r => new JsonObject
        {
            ["deleted"] = Exec("DELETE FROM BS_MedInsuFee WHERE HospitalDr = $h AND Adm_Dr = $a", ("$h", Val(P(r)["HospitalDr"])), ("$a", Val(P(r)["admID"])))
        },
        ["09010097"] = r => new JsonObject
        {
            ["data"] = Rows("SELECT CASE WHEN COUNT(*) = 0 THEN '0' ELSE printf('%.2f', SUM(det_item_fee_sumamt)) END AS Sumamt,"
                + " printf('%.2f', TOTAL(fulamt_ownpay_amt)) AS FullOwnPayAmount, printf('%.2f', TOTAL(overlmt_amt)) AS OverLimitAmount,"
                + " printf('%.2f', TOTAL(preselfpay_amt)) AS PreSelfPayAmount FROM BS_MedInsuFee WHERE HospitalDr = $h AND Adm_Dr = $a",
                ("$h", Val(P(r)["HospitalDr"])), ("$a", Val(P(r)["admID"])))[0].DeepClone()
        },
        ["09010051"] = r => Each(r, p => Save("BS_MedInsuSettlement", Renamed(p, Setl), "Hospital_Dr", "SettlementID", "BillType")),
        ["09010089"] = r => Each(r, p =>
        {
            var s = Renamed(p, Setl);
            if (Scalar("SELECT COUNT(*) FROM BS_MedInsuSettlement WHERE Hospital_Dr = $h AND PayOrdID = $o AND BillType = 1",
                ("$h", Val(s["Hospital_Dr"])), ("$o", Str(s["PayOrdID"]))) is 0L)
                throw new Exception("no settlement with order " + s["PayOrdID"]);
            Save("BS_MedInsuSettlement", s, "Hospital_Dr", "PayOrdID", "BillType");
        }),
        ["09010098"] = r => Each(r, p =>
        {
            foreach (var d in p["setldetail"]?.AsArray() ?? [])
                Insert("BS_MedInsuSettlementDetail", Renamed(d.AsObject(), [], ("Hospital_Dr", Val(p["HospitalDr"])), ("Adm_Dr", Val(p["admID"])),
                    ("MdtrtID", Str(p["mdtrt_id"])), ("SettlementID", Str(p["setl_id"]))));
        }),
        ["09010052"] = r => CancelSettlement(P(r)),
        ["09010099"] = r => new JsonObject { ["data"] = Rows(Str(P(r)["sqlStr"]), SqlParams(P(r))) },
        ["09010100"] = r => new JsonObject { ["data"] = Rows(Str(P(r)["sqlStr"])) },
        ["09010101"] = r => ConvertSettlement(P(r)),
        ["09010102"] = r => new JsonObject { ["data"] = ConvertOrders(P(r)) },
        ["09010021"] = r =>
        {
            using var tx = db.BeginTransaction();
            foreach (var p in r["params"] is JsonArray a ? a : new JsonArray(r["params"]?.DeepClone()))
            {
                var inPar = Obj(p["inParam"] ?? p["In"]);
                Insert("BS_MedInsuTransactionLog", Renamed(new JsonObject(), [], ("Hospital_Dr", Val(p["HospitalDr"])), ("Interface_Dr", Val(p["InterfaceDr"])),
                    ("InfDate", Str(inPar["inf_time"]) is var t && t != "" ? t : Now()), ("infno", Str(inPar["infno"])), ("msgid", Str(inPar["msgid"])),
                    ("PSNNO", Str(p["psn_no"])), ("psn_no", Str(p["psn_no"])), ("insuplc_admdvs", Str(inPar["insuplc_admdvs"])),
                    ("inParam", Str(p["inParam"] ?? p["In"])), ("outParam", Str(p["outParam"] ?? p["out"])), ("updateUserID", Str(p["updateUserID"]))));
            }
            tx.Commit();
            return new JsonObject();
        },
        ["09010036"] = r => Each(r, p => Save("insu_dir", p, "HospitalDr", "InterfaceDr", "HisType", "Code")),
        ["09010059"] = r => new JsonObject
        {
            ["TotalCount"] = P(r)["TotalCount"]?.DeepClone(),
            ["Data"] = new JsonArray(WithMapping(P(r)["Data"].AsArray(), Val(P(r)["HospitalDr"]), Val(P(r)["InterfaceDr"]))
                .Where(o => (string)o["flag"] == "未对照").Select(o => o.DeepClone()).ToArray())
        },
    };

    static readonly (string, string)[] Dr = [("HospitalDr", "Hospital_Dr"), ("InterfaceDr", "Interface_Dr")];
    static readonly (string, string)[] Reg = [.. Dr, ("AdmDr", "Adm_Dr"), ("PatientName", "Pat_Name")];
    // centre (09010051) and platform (09010089) names of the settlement columns
    static readonly (string, string)[] Setl = [.. Dr, ("interfaceDr", "Interface_Dr"), ("admID", "Adm_Dr"), ("AdmDr", "Adm_Dr"),
        ("mdtrt_id", "MdtrtID"), ("setl_id", "SettlementID"), ("pay_ord_id", "PayOrdID"), ("psn_no", "PersonnelNO"),
        ("psn_name", "PatientName"), ("certno", "CertificateNO"), ("gend", "Gender"), ("naty", "Nation"), ("brdy", "BirthDay"),
        ("age", "Age"), ("insutype", "InsuranceType"), ("psn_type", "PersonType"), ("cvlserv_flag", "CivilserviceFlag"),
        ("setl_time", "SettlementDateTime"), ("mdtrt_cert_type", "MdtrtCertType"), ("med_type", "MedicalType"),
        ("medfee_sumamt", "Sumamt"), ("fulamt_ownpay_amt", "OwnPayAmount"), ("overlmt_selfpay", "OverLimitAmount"),
        ("preselfpay_amt", "PreSelfPayAmount"), ("inscp_scp_amt", "InPolicyRangeAmount"), ("act_pay_dedc", "ActualPayDeductible"),
        ("hifp_pay", "HealthInsurancePay"), ("pool_prop_selfpay", "HealthInsuranceRatio"), ("cvlserv_pay", "CivilserviceAllowancePay"),
        ("hifes_pay", "EnterpriseSupplementPay"), ("hifmi_pay", "SeriousIllnessPay"), ("hifob_pay", "LargeExpensesSupplementPay"),
        ("maf_pay", "MedicalAssistPay"), ("hosp_part_amt", "HospitalPartAmount"), ("oth_pay", "OtherPay"),
        ("fund_pay_sumamt", "FundPaySumamt"), ("psn_part_amt", "PersonPaySumamt"), ("acct_pay", "AccountPaySumamt"),
        ("psn_cash_pay", "PersonCashPay"), ("balc", "Balance"), ("acct_mulaid_pay", "AccountMutualAidAmount"),
        ("medins_setl_id", "OrganSettlementID"), ("clr_optins", "ClearingOrgan"), ("clr_way", "ClearingWay"),
        ("clr_type", "ClearingType"), ("msgid", "MSGID"), ("admType", "AdmType"), ("billID", "BillID"), ("recordID", "RecordID"),
        ("InsuranceAreaCode", "insuplc_admdvs")];

    static string Now() => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    static int Must(int n, string message) => n > 0 ? n : throw new Exception(message);
    static JsonObject Obj(JsonNode n) => n is JsonObject o ? o : n is JsonValue v && v.TryGetValue(out string s) && s.StartsWith('{') ? JsonNode.Parse(s).AsObject() : new JsonObject();

    // copy of rec with fields renamed by map, then the extra fields set
    static JsonObject Renamed(JsonObject rec, (string, string)[] map, params (string, object)[] extra)
    {
        var o = new JsonObject();
        foreach (var (k, v) in rec) o[map.FirstOrDefault(m => m.Item1 == k).Item2 ?? k] = v?.DeepClone();
        foreach (var (k, v) in extra) o[k] = JsonValue.Create(v);
        return o;
    }

    static JsonNode Insert(string table, JsonObject rec)
    {
        rec.Remove("ID");
        Save(table, rec, "ID");
        return new JsonObject { ["ID"] = (long)Scalar("SELECT last_insert_rowid()") };
    }

    // the HIS visit named by admID (or hisInfo.admID)
    static JsonObject Adm(JsonObject r)
    {
        var p = r["params"] == null ? r : P(r);
        object adm = Val(p["admID"] ?? p["hisInfo"]?["admID"]);
        return Rows("SELECT * FROM his_adm WHERE admID = $a", ("$a", adm)).FirstOrDefault()?.AsObject()
            ?? throw new Exception("HIS visit " + adm + " not found");
    }

    static long UpdateAdm(JsonObject p, string set, params (string, object)[] args) => UpdateAdm(p, set, "1 = 1", args);

    static long UpdateAdm(JsonObject p, string set, string where, params (string, object)[] args)
    {
        object adm = Val(p["admID"] ?? p["hisInfo"]?["admID"]);
        return Must(Exec("UPDATE his_adm SET " + set + " WHERE admID = $a AND " + where, [.. args, ("$a", adm)]),
            "HIS visit " + adm + " not found or not registered");
    }

    static JsonObject Diagnoses(JsonObject adm)
    {
        var dise = Rows("SELECT diag_type, diag_srt_no, diag_code, diag_name, diag_dept, dise_dor_no, dise_dor_name, diag_time,"
            + " diaTypeCode, maindiag_flag FROM his_diag WHERE admID = $a ORDER BY ID", ("$a", adm["admID"].GetValue<long>()));
        var main = dise.FirstOrDefault(d => (string)d["maindiag_flag"] == "1");
        string code = (string)main?["diag_code"] ?? "", name = (string)main?["diag_name"] ?? "";
        var m = new JsonObject();
        foreach (var k in new[] { "begntime", "atddr_no", "chfpdr_name", "adm_dept_codg", "adm_dept_name", "adm_bed", "ipt_no", "medrcdno",
            "main_cond_dscr", "coner_name", "tel", "med_type", "insutype" })
            m[k] = adm[k]?.DeepClone();
        m["adm_diag_dscr"] = name;
        m["dscg_maindiag_code"] = code;
        m["dscg_maindiag_name"] = name;
        m["dise_codg"] = code;
        m["diseCodg"] = code;
        m["dise_name"] = name;
        m["diseName"] = name;
        m["mainCondDscr"] = adm["main_cond_dscr"]?.DeepClone();
        foreach (var k in new[] { "fpsc_no", "matn_type", "birctrl_type", "birctrl_matn_date", "dise_type_code", "matnType" }) m[k] = "";
        foreach (var k in new[] { "latechb_flag", "pret_flag", "geso_val", "fetts", "fetus_cnt", "gesoVal", "fetusCnt" }) m[k] = "0";
        return new JsonObject { ["mdtrtinfo"] = m, ["diseinfo"] = dise };
    }

    // the HIS data of the pre- and in-process analysis (3101/3102): one patient, one encounter
    static JsonObject PreAnalysisData(JsonObject adm)
    {
        var d = Diagnoses(adm);
        var fees = Rows("SELECT * FROM his_fee WHERE admID = $a ORDER BY ID", ("$a", adm["admID"].GetValue<long>()));
        var orders = new JsonArray();
        foreach (var f in fees)
            orders.Add(new JsonObject
            {
                ["rx_id"] = f["feedetl_sn"]?.DeepClone(), ["rxno"] = f["rxno"]?.DeepClone(), ["grpno"] = "", ["long_drord_flag"] = "0",
                ["hilist_type"] = "", ["chrg_type"] = "", ["drord_bhvr"] = "0", ["hilist_code"] = "", ["hilist_name"] = "",
                ["hosplist_code"] = f["itemCode"]?.DeepClone(), ["hosplist_name"] = f["itemDesc"]?.DeepClone(), ["cnt"] = f["cnt"]?.DeepClone(),
                ["pric"] = f["pric"]?.DeepClone(), ["sumamt"] = Math.Round(f["cnt"].GetValue<double>() * f["pric"].GetValue<double>(), 2),
                ["spec"] = f["spec"]?.DeepClone(), ["drord_begn_date"] = f["fee_ocur_time"]?.DeepClone(),
                ["drord_dept_codg"] = f["bilg_dept_codg"]?.DeepClone(), ["drord_dept_name"] = f["bilg_dept_name"]?.DeepClone(),
                ["drord_dr_codg"] = f["bilg_dr_codg"]?.DeepClone(), ["drord_dr_name"] = f["bilg_dr_name"]?.DeepClone()
            });
        var diags = new JsonArray();
        foreach (var x in d["diseinfo"].AsArray())
            diags.Add(new JsonObject
            {
                ["dise_id"] = x["diag_srt_no"]?.DeepClone(), ["inout_dise_type"] = (string)adm["admType"] == "I" ? "2" : "1",
                ["maindise_flag"] = x["maindiag_flag"]?.DeepClone(), ["dias_srt_no"] = x["diag_srt_no"]?.DeepClone(),
                ["dise_codg"] = x["diag_code"]?.DeepClone(), ["dise_name"] = x["diag_name"]?.DeepClone(), ["dise_date"] = x["diag_time"]?.DeepClone()
            });
        var m = d["mdtrtinfo"];
        var encounter = new JsonObject
        {
            ["mdtrt_id"] = adm["mdtrt_id"]?.DeepClone(), ["adm_date"] = adm["begntime"]?.DeepClone(), ["dscg_date"] = "",
            ["dr_codg"] = adm["atddr_no"]?.DeepClone(), ["adm_dept_codg"] = adm["adm_dept_codg"]?.DeepClone(),
            ["adm_dept_name"] = adm["adm_dept_name"]?.DeepClone(), ["dscg_dept_codg"] = adm["adm_dept_codg"]?.DeepClone(),
            ["dscg_dept_name"] = adm["adm_dept_name"]?.DeepClone(), ["wardarea_codg"] = adm["adm_dept_codg"]?.DeepClone(), ["wardno"] = "",
            ["bedno"] = adm["adm_bed"]?.DeepClone(), ["med_mdtrt_type"] = (string)adm["admType"] == "I" ? "2" : "1",
            ["med_type"] = adm["med_type"]?.DeepClone(), ["matn_stas"] = "0", ["insutype"] = adm["insutype"]?.DeepClone(),
            ["dscg_main_dise_codg"] = m["dscg_maindiag_code"]?.DeepClone(), ["dscg_main_dise_name"] = m["dscg_maindiag_name"]?.DeepClone(),
            ["medfee_sumamt"] = Math.Round(orders.Sum(o => o["sumamt"].GetValue<double>()), 2), ["ownpay_amt"] = 0, ["selfpay_amt"] = 0,
            ["acct_payamt"] = 0, ["ma_amt"] = 0, ["hifp_payamt"] = 0, ["setl_totlnum"] = 0, ["reim_flag"] = "0", ["out_setl_flag"] = "0",
            ["fsi_diagnose_dtos"] = diags, ["fsi_order_dtos"] = orders, ["fsi_operation_dtos"] = new JsonArray()
        };
        var result = adm.DeepClone().AsObject();
        result["patient_dtos"] = new JsonArray(new JsonObject
        {
            ["patn_id"] = adm["credNo"]?.DeepClone(), ["patn_name"] = adm["patName"]?.DeepClone(), ["gend"] = adm["patSex"]?.DeepClone(),
            ["brdy"] = adm["patBirthdate"]?.DeepClone(), ["fsi_encounter_dtos"] = new JsonArray(encounter)
        });
        return result;
    }

    // 05110018: the settlement written back to the HIS visit; the reply carries the HIS side of the bill
    static JsonObject ReturnSettlement(JsonObject p)
    {
        var adm = Adm(p);
        var sum = p["sumFeeObj"] ?? new JsonObject();
        var setl = Obj(p["settleInfo"]);
        var id = Insert("his_settle", Renamed(new JsonObject(), [], ("admID", Val(adm["admID"])), ("billID", Str(adm["billID"])),
            ("recordID", Str(adm["recordID"])), ("setl_id", Str(setl["setl_id"])), ("mdtrt_id", Str(p["mdtrtinfo"])),
            ("sumamt", Val(sum["sumamt"])), ("ybAmt", Val(sum["ybAmt"])), ("psnAcctAmt", Val(sum["psnAcctAmt"])), ("hospAmt", Val(sum["hospAmt"])),
            ("psnCashAmt", Val(sum["psnCashAmt"])), ("mobilePayFlag", Str(p["mobilePayFlag"])), ("settleInfo", setl.ToJsonString()),
            ("updateUserID", Str(p["updateUserID"])), ("OccurTime", Now())));
        return new JsonObject
        {
            ["hisSettleID"] = id["ID"]?.DeepClone(), ["admID"] = adm["admID"]?.DeepClone(), ["billID"] = adm["billID"]?.DeepClone(),
            ["recordID"] = adm["recordID"]?.DeepClone(), ["sumamt"] = sum["sumamt"]?.DeepClone(), ["ybAmt"] = sum["ybAmt"]?.DeepClone(),
            ["psnAcctAmt"] = sum["psnAcctAmt"]?.DeepClone(), ["hospAmt"] = sum["hospAmt"]?.DeepClone(), ["psnCashAmt"] = sum["psnCashAmt"]?.DeepClone()
        };
    }

    // 09010094: HIS fee rows of the visit as centre fee rows (2204/2301), each item through its mapping
    static JsonArray ConvertFee(JsonObject p)
    {
        var rows = new JsonArray();
        foreach (var f in p["hisFee"]?["fee"]?.AsArray() ?? [])
        {
            var map = Rows("SELECT InsuCode, InsuName FROM dir_map WHERE HospitalDr = $h AND InterfaceDr = $i AND HISCode = $c",
                ("$h", Val(p["HospitalDr"])), ("$i", Val(p["InterfaceDr"])), ("$c", Str(f["itemCode"]))).FirstOrDefault()
                ?? throw new Exception("HIS item " + f["itemCode"] + " has no mapping");
            rows.Add(new JsonObject
            {
                ["feedetl_sn"] = f["feedetl_sn"]?.DeepClone(), ["init_feedetl_sn"] = "", ["mdtrt_id"] = p["mdtrt_id"]?.DeepClone(),
                ["drord_no"] = f["rxno"]?.DeepClone(), ["psn_no"] = p["psn_no"]?.DeepClone(), ["med_type"] = p["med_type"]?.DeepClone(),
                ["fee_ocur_time"] = f["fee_ocur_time"]?.DeepClone(), ["med_list_codg"] = map["InsuCode"]?.DeepClone(),
                ["medins_list_codg"] = f["itemCode"]?.DeepClone(), ["medins_list_name"] = f["itemDesc"]?.DeepClone(),
                ["med_list_spc"] = f["spec"]?.DeepClone(), ["det_item_fee_sumamt"] = f["amount"]?.DeepClone(), ["cnt"] = f["cnt"]?.DeepClone(),
                ["pric"] = f["pric"]?.DeepClone(), ["sin_dos_dscr"] = "", ["used_frqu_dscr"] = "", ["prd_days"] = "", ["medc_way_dscr"] = "",
                ["bilg_dept_codg"] = f["bilg_dept_codg"]?.DeepClone(), ["bilg_dept_name"] = f["bilg_dept_name"]?.DeepClone(),
                ["bilg_dr_codg"] = f["bilg_dr_codg"]?.DeepClone(), ["bilg_dr_name"] = f["bilg_dr_name"]?.DeepClone(),
                ["acord_dept_codg"] = f["bilg_dept_codg"]?.DeepClone(), ["acord_dept_name"] = f["bilg_dept_name"]?.DeepClone(),
                ["orders_dr_code"] = f["bilg_dr_codg"]?.DeepClone(), ["orders_dr_name"] = f["bilg_dr_name"]?.DeepClone(),
                ["hosp_appr_flag"] = "1", ["tcmdrug_used_way"] = "", ["etip_flag"] = "0", ["etip_hosp_code"] = "", ["dscg_tkdrug_flag"] = "0",
                ["matn_fee_flag"] = "0", ["rxno"] = f["rxno"]?.DeepClone(), ["rx_circ_flag"] = "0", ["chrg_bchno"] = p["admID"]?.ToJsonString(),
                ["comb_no"] = "", ["expContent"] = "", ["validFlag"] = "Y"
            });
        }
        return rows;
    }

    // fee row stored under the visit of the request (flat request of 09010046/09010095)
    static JsonObject Fee(JsonObject r, JsonObject p) => Renamed(p, [], ("HospitalDr", Val(r["HospitalDr"])), ("Adm_Dr", Val(r["admID"])),
        ("mdtrt_id", Str(p["mdtrt_id"]) is var m && m != "" ? m : Str(r["mdtrt_id"])), ("updateUserID", Str(r["updateUserID"])));

    // 09010052: the settlement made invalid, and a reversal row (BillType -1, amounts negated) left for the same SettlementID
    static JsonObject CancelSettlement(JsonObject p)
    {
        var orig = Rows("SELECT * FROM BS_MedInsuSettlement WHERE Hospital_Dr = $h AND BillType = 1 AND ValidFlag = 1 AND"
            + " (SettlementID = $s OR ($s = '' AND Adm_Dr = $a AND MdtrtID = $m)) ORDER BY ID DESC LIMIT 1", ("$h", Val(p["HospitalDr"])),
            ("$s", Str(p["setl_id"])), ("$a", Val(p["admID"])), ("$m", Str(p["mdtrt_id"]))).FirstOrDefault()?.AsObject()
            ?? throw new Exception("no valid settlement " + p["setl_id"]);
        using var tx = db.BeginTransaction();
        Exec("UPDATE BS_MedInsuSettlement SET ValidFlag = 0, CancelSettlementID = $n WHERE ID = $id", ("$n", Str(p["new_setl_id"])), ("$id", Val(orig["ID"])));
        Exec("UPDATE BS_MedInsuSettlementDetail SET ValidFlag = 0 WHERE Hospital_Dr = $h AND SettlementID = $s", ("$h", Val(orig["Hospital_Dr"])),
            ("$s", Str(orig["SettlementID"])));
        var rev = orig.DeepClone().AsObject();
        foreach (var c in Rows("SELECT name FROM pragma_table_info('BS_MedInsuSettlement') WHERE type = 'REAL'"))
            if (Val(orig[(string)c["name"]]) is long or double) rev[(string)c["name"]] = -Convert.ToDouble(Val(orig[(string)c["name"]]));
        foreach (var (k, v) in new (string, object)[] { ("ValidFlag", 0L), ("BillType", -1L), ("CancelSettlementID", Str(p["new_setl_id"])),
            ("MSGID", Str(p["msgid"])), ("OccurTime", Now()), ("updateUserID", Str(p["updateUserID"])) })
            rev[k] = JsonValue.Create(v);
        var id = Insert("BS_MedInsuSettlement", rev);
        tx.Commit();
        return id.AsObject();
    }

    // 09010101: centre settlement reply with the dictionary names of its codes (setlinfo, setldetail)
    static JsonObject ConvertSettlement(JsonObject p)
    {
        var output = p["output"]?.AsObject() ?? throw new Exception("no output");
        var setlinfo = output["setlinfo"]?.DeepClone().AsObject() ?? new JsonObject();
        foreach (var (k, v) in setlinfo.ToList())
            if (DictName(p, k, Str(v)) is string n) setlinfo[k + "_name"] = n;
        var detail = new JsonArray();
        foreach (var d in output["setldetail"]?.AsArray() ?? [])
        {
            var o = d.DeepClone().AsObject();
            if (Str(o["fund_pay_type_name"]) == "") o["fund_pay_type_name"] = DictName(p, "fund_pay_type", Str(o["fund_pay_type"])) ?? "";
            detail.Add(o);
        }
        return new JsonObject { ["setlinfo"] = setlinfo, ["setldetail"] = detail };
    }

    static string DictName(JsonObject p, string type, string code) => (string)Scalar("SELECT Name FROM insu_dict WHERE HospitalDr = $h"
        + " AND InterfaceDr = $i AND Type = $t AND Code = $c", ("$h", Val(p["HospitalDr"])), ("$i", Val(p["InterfaceDr"])), ("$t", type), ("$c", code));

    // 09010102: HIS orders of the analysis with the centre codes of their mapped items
    static JsonArray ConvertOrders(JsonObject p)
    {
        var rows = new JsonArray();
        foreach (var o in p["fsi_order_dtos"]?.AsArray() ?? [])
        {
            var c = o.DeepClone().AsObject();
            var map = Rows("SELECT InsuCode, InsuName FROM dir_map WHERE HospitalDr = $h AND InterfaceDr = $i AND HISCode = $c",
                ("$h", Val(p["HospitalDr"])), ("$i", Val(p["InterfaceDr"])), ("$c", Str(c["hosplist_code"]))).FirstOrDefault();
            if (map != null)
            {
                c["hilist_code"] = map["InsuCode"]?.DeepClone();
                c["hilist_name"] = map["InsuName"]?.DeepClone();
            }
            rows.Add(c);
        }
        return rows;
    }
}
