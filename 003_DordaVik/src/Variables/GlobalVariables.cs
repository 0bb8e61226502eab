/*
 * Holds shared data shapes and code tables: an IrisConfigue of ip, url and authorization, a User,
 * a Card, an enum of trade codes and an enum of calling modes. The structs are value types with
 * only public string fields, so they carry no behaviour, and every field starts null. Each
 * TradeEnum member gets its code string and Chinese label from its Trade attribute, not from its
 * integer value.
 */
using DordaVik.Entity;

namespace DordaVik
{
    namespace Variables
    {
        /// <summary>
        /// Being a struct, assignment copies all three strings, and changing a field on a copy
        /// leaves the original untouched.
        /// </summary>
        public struct IrisConfigue
        {
            public string ip;
            public string url;
            public string authorization;
        };

        /// <summary>
        /// Every field is a string, including the IDs, so default(User) has all seven fields null
        /// and readers must check before use.
        /// </summary>
        public struct User
        {
            public string ID;
            public string name;
            public string type;
            public string officeID;
            public string officeName;
            public string deptID;
            public string deptName;
        }

        /// <summary>
        /// Like User, a Card is copied whole on assignment or when passed by value, and all ten
        /// fields start null.
        /// </summary>
        public struct Card
        {
            public string type;
            public string SN;
            public string password;
            public string level;
            public string NO;
            public string Cardtoken;
            public string SearchAdmKey;
            public string SearchAdmCode;
            public string SearchAdmName;
            public string BusinessCode;
        }
    }

    /// <summary>
    /// Integer values follow declaration order from 0, not the trade codes: SignIn is 0 and SignOut
    /// 1, while their codes are 9001 and 9002. Inserting or moving a member renumbers every later
    /// one, so any stored integer would then name a different trade.
    /// </summary>
    public enum TradeEnum
    {
        [Trade("9001", "签到")]
        SignIn,
        [Trade("9002", "签退")]
        SignOut,
        [Trade("1101", "获取个人信息")]
        PatientInfo,
        [Trade("1161", "读卡并获取个人信息")]
        ReadCardInfo,
        [Trade("1162", "读电子凭证")]
        ReadECToken,
        [Trade("1193", "修改密码")]
        ModifyPassword,
        [Trade("1201", "签退")]
        MedicalOrgination,
        //药品
        [Trade("1301", "西药中成药目录")]
        CMDirectory,
        [Trade("1302", "中药饮片目录")]
        CMPiecesDirectory,
        [Trade("1303", "医疗机构制剂")]
        MedOrgSelfDrug,
        [Trade("1304", "民族药品目录")]
        NationalityDrug,
        //诊疗项目
        [Trade("1305", "医疗服务项目目录")]
        MedicalServiceDirectory,
        //医用耗材
        [Trade("1306", "医用耗材目录")]
        MaterialDirectory,
        //疾病与诊断
        [Trade("1307", "疾病与诊断目录")]
        DiseaseDiagDirectory,
        //手术操作目录
        [Trade("1308", "手术操作目录")]
        OperationDirectory,
        //杂项
        [Trade("1309", "门诊慢特病种目录")]
        OPSDiseaseDirectory,
        [Trade("1310", "按病种付费病种目录")]
        DRGDiseaseDirectory,
        [Trade("1311", "日间手术治疗病种目录")]
        DayOperationDiseaseDirectory,
        [Trade("1312", "医保目录信息")]
        InsuDirectory,
        [Trade("1313", "肿瘤形态学目录")]
        TumorDirectory,
        [Trade("1314", "中医疾病目录")]
        CMDiseaseDirectory,
        [Trade("1315", "中医证候目录")]
        CMSyndromeDirectory,
        [Trade("1316", "医疗目录与医保目录匹配")]
        MedicalAndInsuDirectory,
        [Trade("1317", "医药机构目录匹配")]
        MedcineOrgDirectory,
        [Trade("1318", "医保目录限价")]
        InsuPriceLimitDirectory,
        [Trade("1319", "医保目录先自付比例")]
        PrepayPercentDirectory,
        [Trade("1320", "中药配方颗粒目录")]
        ChineseMedinceDirectory,
        [Trade("1321", "医疗服务项目（新）")]
        MedServiceNewDirectory,
        [Trade("1361", "(ICPC-3)就诊原因和疾病诊断")]
        ICPC3AdmReason,
        [Trade("1362", "(ICPC-3)检查和治疗")]
        ICPC3Treatment,
        // 接口设置
        [Trade("1901", "字典下载")]
        DictionaryDownload,
        // 门诊挂号
        [Trade("2001", "待遇检查")]
        BenefitCheck,
        [Trade("2201", "门诊挂号")]
        OutpatientRegistration,
        [Trade("2202", "门诊挂号取消")]
        OutpatientRegistionCancel,
        [Trade("2203", "门诊就诊信息上传")]
        OutpatientAdmUpload,
        /// <summary>
        /// A-suffixed codes such as 2203A are separate members with their own code strings; the
        /// letter means codes must be compared as text, not parsed as integers.
        /// </summary>
        [Trade("2203A", "门诊就诊信息上传A")]
        OutpatientAdmUploadA,
        [Trade("2204", "门诊费用明细上传")]
        OutpatientFeeUpload,
        [Trade("2205", "门诊费用明细撤销")]
        OutpatientFeeCancel,
        [Trade("2206", "门诊预结算")]
        OutpatientPreSettlement,
        /// <summary>
        /// Carries the same label as 2206, so only the code string tells the two members apart.
        /// </summary>
        [Trade("2206A", "门诊预结算")]
        OutpatientPreSettlementA,
        [Trade("2207", "门诊结算")]
        OutpatientSettlement,
        [Trade("2207A", "门诊结算A")]
        OutpatientSettlementA,
        [Trade("2208", "门诊结算取消")]
        OutpatientSettlementCancel,
        // 住院登记
        [Trade("2401", "入院登记")]
        InpatientReg,
        [Trade("2402", "出院办理")]
        InpatientExit,
        [Trade("2403", "入院信息变更")]
        InpatientInfoChange,
        [Trade("2404", "撤销入院登记")]
        InpaitentRegCancel,
        [Trade("2405", "出院撤销")]
        InpatientExitCancel,
        /// <summary>
        /// The 2301 to 2305 inpatient trades follow the 2401 series, so integer order does not
        /// match code order: InpatientFeeUpload is greater than InpatientExitCancel.
        /// </summary>
        [Trade("2301", "住院费用明细上传")]
        InpatientFeeUpload,
        [Trade("2302", "住院费用明细撤销")]
        InpatientFeeCancel,
        [Trade("2303", "住院预结算")]
        InpatientPreSettlement,
        [Trade("2304", "住院结算")]
        InpatientSettlement,
        [Trade("2305", "住院结算撤销")]
        InpatientSettlementCancel,
        //科室转诊
        [Trade("2501", "转院备案")]
        TransferRecord,
        [Trade("2501A", "转院备案")]
        TransferRecordA,
        //事前分析
        [Trade("3101", "事前分析")]
        PreAnalysis,
        [Trade("3102", "事中分析")]
        InProcessAnalysis,
        //医药机构对账
        [Trade("3201", "费用结算对总账")]
        FeeSummaryCheck,
        [Trade("3202", "费用结算对明细账")]
        FeeDetailCheck,
        //公共服务
        [Trade("9101", "文件上传")]
        FileUpload,
        [Trade("9102", "文件下载")]
        FileDownload,
        [Trade("1191", "身份认证")]
        Authenticate,
        [Trade("1192", "身份核验")]
        IdentityVerify,
        [Trade("2601", "冲正交易")]
        ReverseTransaction,
        [Trade("3203", "清算申请")]
        ClearingApply,
        [Trade("3204", "清算申请撤销")]
        ClearingCancel,
        [Trade("3301", "目录对照上传")]
        DirectoryContrastUpload,
        [Trade("3301A", "目录对照上传")]
        DirectoryContrastUploadA,
        [Trade("3302", "目录对照撤销")]
        DirectoryContrastCancel,
        //结算清单
        [Trade("4101", "结算清单上传")]
        SettlementBillUpload,
        [Trade("4101A", "结算清单上传(新)")]
        SettlementBillUploadA,
        [Trade("4401", "住院病案首页信息")]
        InpatientCaseIndex,
        [Trade("4402", "住院医嘱记录")]
        InpatientOrderRecord,
        [Trade("4501", "临床检查报告记录")]
        ClinicalCheckReport,
        [Trade("4502", "临床检验报告记录")]
        ClinicalLisReport,
        [Trade("4505", "病理检查报告记录")]
        PathologyCheckReport,
        [Trade("4701", "电子病历上传")]
        EMRReportUpload,
        [Trade("3501", "商品盘存上传")]
        StockUpload,
        [Trade("3568", "商品库存信息")]
        StockInfo,
        [Trade("3502", "商品库存变更")]
        StockChange,
        [Trade("3503", "商品采购")]
        CommodityPurchase,
        [Trade("3504", "商品采购退货")]
        CommodityReturn,
        [Trade("3505", "商品销售")]
        CommoditySale,
        [Trade("3506", "商品销售退货")]
        CommoditySaleReturn,
        [Trade("3507", "商品信息删除")]
        CommodityRemove,
        [Trade("3569", "商品企业信息")]
        CommodityCorp,
        [Trade("3570", "商品领用信息")]
        CommodityReceive,
        //处方流转
        [Trade("5280", "历史处方查询")]
        HistoryPrescriptionQuery,
        [Trade("2511", "双通道备案申请")]
        DualChannelApply,
        [Trade("5311", "双通道备案查询")]
        DualChannelQuery,
        [Trade("2512", "双通道备案撤销")]
        DualChannelCancel,
        /// <summary>
        /// DEFAULT is the only member with no Trade attribute, so a lookup of its code finds none.
        /// It is also last, not 0, so default(TradeEnum) is SignIn.
        /// </summary>
        DEFAULT,
    }

    /// <summary>
    /// Numbering starts at 1, giving REST 1, DLL 2 and COM 3; an unset ModeEnum is 0, which matches
    /// no named member.
    /// </summary>
    public enum ModeEnum
    {
        REST = 1,
		DLL,
        COM
    }
}
