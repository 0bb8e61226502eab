using System;
using Newtonsoft.Json.Linq;

namespace DordaVik.Variables
{
    /// <summary>
    /// 接口基本信息
    /// </summary>
    public struct InterfaceInfo
    {
        /// <summary>
        /// 接口Dr
        /// </summary>
        public Int32 interfaceDr;
        /// <summary>
        /// 接口id
        /// </summary>
        public String interfaceID;
        /// <summary>
        /// 接口名称
        /// </summary>
        public String interfaceName;
        /// <summary>
        /// 医院Dr
        /// </summary>
        public Int32 hospitalDr;
        /// <summary>
        /// 医院名称
        /// </summary>
        public String hospitalName;
        /// <summary>
        /// 医院NO
        /// </summary>
        public String hospitalNO;
        /// <summary>
        /// 中心接口
        /// </summary>
        public String centerURL;
        /// <summary>
        /// 市医保准入系统接口
        /// </summary>
        public String cardURL;
        /// <summary>
        /// 药价接口
        /// </summary>
        public String ecURL;
        /// <summary>
        /// 区医保区划
        /// </summary>
        public String areaCode;
        /// <summary>
        /// 调用医保的DLL
        /// </summary>
        public String dllName;
        /// <summary>
        /// 接口中心版本
        /// </summary>
        public String version;
        /// <summary>
        /// 接口类型：数据加密类型
        /// </summary>
        public String signatureType;
        /// <summary>
        /// 医保主机系统
        /// </summary>
        public String recivedSystem;
        /// <summary>
        /// AK
        /// </summary>
        public String AK;
        /// <summary>
        /// SK
        /// </summary>
        public String SK;
        public String dev_no;
        public String dev_safe_info;
        public String cainfo;
        public int hisHospitalDr;
        public string fixedPointType, appId, secretKey, publicKey, privateKey, BusinessID, CreditID;
    }
    /// <summary>
    /// 病人就诊的基本信息
    /// </summary>
    public struct Patients
    {
        /// <summary>
        /// 医保就诊表dr
        /// </summary>
        public Int32 adm_Dr;
        /// <summary>
        /// 就诊ID
        /// </summary>
        public String mdtrtID;
        /// <summary>
        /// 病人姓名
        /// </summary>
        public String name;
        /// <summary>
        /// 性别
        /// </summary>
        public String gend;
        /// <summary>
        /// 民族
        /// </summary>
        public String naty;
        /// <summary>
        /// 年龄
        /// </summary>
        public String age;
        /// <summary>
        /// 出生日期
        /// </summary>
        public String brdy;
        /// <summary>
        /// 人员段
        /// </summary>
        public String psn_no;
        /// <summary>
        /// 险种类型 1：居民, 2：市直行政机关,3：市直事业单位,4：广州市高校在职,5：广州市高校退休,6：广州市企业在职,7：广州市企业退休,8：广州市新农合,9：从化市新农合,10: 香港居民南沙社会医疗保险,11: 港澳台人员公费参照南沙,12: 香港居民番禺医疗保险,13: 港澳台人员公费参照番禺
        /// </summary>
        public String insuType;
        /// <summary>
        /// 人员类型 1:普通居民,2: 困难居民,3: 孤儿,4: 重残人员,5: 60-69周岁老年居民,6: 重度残疾人,7: 肾功能衰竭行血液透析维持生命,8: 70-79周岁老年居民,9: 三无人员,10: 低保对象,11: 低收入居民,12: 特殊罕见病,13: 80周岁以上老年居民
        /// </summary>
        public String medType;
        /// <summary>
        /// 证件号码
        /// </summary>
        public String certNO;
        /// <summary>
        /// 证件类型    身份证，护照等
        /// </summary>
        public String certType;
        /// <summary>
        /// 医保电子凭证码
        /// </summary>
        public String mdtrtcertNO;
        /// <summary>
        /// 医保凭证类型    城乡居保 人社二维
        /// </summary>
        public String mdtrtcertType;
        /// <summary>
        /// 门诊诊断编码    如果是出院诊断，诊断类型为出院诊断加竖线
        /// </summary>
        public String admDiagCode;
        /// <summary>
        /// 入院诊断名称
        /// </summary>
        public String admDiagName;
        /// <summary>
        /// 出院诊断编码
        /// </summary>
        public String discDiagCode;
        /// <summary>
        /// 出院诊断名称
        /// </summary>
        public String discDiagName;
        /// <summary>
        /// 参保机构编号
        /// </summary>
        public String insuplc_admdvs;
        /// <summary>
        /// 读卡返回卡号
        /// </summary>
        public string cardSN { get { return card.SN; } set { card.SN = value; } }
        /// <summary>
        /// 结算ID
        /// </summary>
        public String settlID;
        /// <summary>
        /// 费用明细ID
        /// </summary>
        public String billID;
        /// <summary>
        /// 就诊表ID
        /// </summary>
        public String recordID;
        /// <summary>
        /// 参保日期
        /// </summary>
        public string psn_insu_date;
        /// <summary>
        /// 公务员标志
        /// </summary>
        public string cvlserv_flag;
        /// <summary>
        /// 个人账户余额
        /// </summary>
        public string balc;
        /// <summary>
        /// 单位名称
        /// </summary>
        public string emp_name;
        /// <summary>
        /// 人员类别
        /// </summary>
        public string psn_type;
        /// <summary>
        /// 参保状态
        /// </summary>
        public string psn_insu_stas;
        /// <summary>
        /// 暂停参保日期
        /// </summary>
        public string paus_insu_date;
        public Card card;
        public int admType;
        public string IDNO, ecToken, ExpContent, RYorCY, DiseasecCode, DiseasecName, hisDischargeTime, disCode, disName, insuplc_name, ecCardNo, SettID_HISJSB, SettID_YBJSB, mdtrtarea_admvs, payOrdId, AdmInDepCode, admAttendDoctorNO, payAuthNo, payToken, token, uldLatlnt;
    }
    /// <summary>
    /// 费用明细结构体
    /// </summary>
    public struct Fees
    {
        /// <summary>
        /// 门诊费用Dr
        /// </summary>
        public Int32 adm_Dr;
        /// <summary>
        /// 就诊ID
        /// </summary>
        public String mdtrtID;
        /// <summary>
        /// 费用明细流水
        /// </summary>
        public String feeDetlSn;
        /// <summary>
        /// 处方单号
        /// </summary>
        public String orderNO;
        /// <summary>
        /// 医院的收费项目代码
        /// </summary>
        public String hisCode;
        /// <summary>
        /// 医院的收费项目名称
        /// </summary>
        public String hisName;
        /// <summary>
        /// 医保目录代码
        /// </summary>
        public String insuCode;
        /// <summary>
        /// 医保目录名称
        /// </summary>
        public String insuName;
        /// <summary>
        /// 总金额
        /// </summary>
        public String sumamt;
        /// <summary>
        /// 数量
        /// </summary>
        public String count;
        /// <summary>
        /// 价格
        /// </summary>
        public String price;
        /// <summary>
        /// 开单科室编码
        /// </summary>
        public String billDeptCode;
        /// <summary>
        /// 开单科室名称
        /// </summary>
        public String billDeptName;
        /// <summary>
        /// 开单医生编码
        /// </summary>
        public String billDrCode;
        /// <summary>
        /// 开单医生名称
        /// </summary>
        public String billDrName;
        /// <summary>
        /// 受理科室编码
        /// </summary>
        public String acceptDeptCode;
        /// <summary>
        /// 受理科室名称
        /// </summary>
        public String acceptDeptName;
        /// <summary>
        /// 医嘱医生编码
        /// </summary>
        public String orderDrCode;
        /// <summary>
        /// 医嘱医生名称
        /// </summary>
        public String orderDrName;
        /// <summary>
        /// 是否特准自费 Y限制使用，N 不限制使用    （必填）
        /// </summary>
        public String limitUseFlag;
        /// <summary>
        /// 费用发生时间
        /// </summary>
        private DateTime occurTime;
        /// <summary>
        /// 参保机构编号
        /// </summary>
        public string insuplc_admdvs;
    }
    /// <summary>
    /// 病人的结算信息
    /// </summary>
    public struct Settlements
    {
        /// <summary>
        /// 费用DR
        /// </summary>
        public Int32 adm_Dr;
        /// <summary>
        /// 就诊ID
        /// </summary>
        public String mdtrtID;
        /// <summary>
        /// 结算ID
        /// </summary>
        public String settlID;
        /// <summary>
        /// 费用明细ID
        /// </summary>
        public String billID;
        /// <summary>
        /// 就诊表ID
        /// </summary>
        public String recordID;
        /// <summary>
        /// 	清算类别        按项目结算、按病种结算、按定额结算 01111
        /// </summary>
        public String clearingType;
        /// <summary>
        /// 	划卡类别        住院时医保的结算方式
        /// </summary>
        public String clearingWay;
        /// <summary>
        /// 清算经办机构    医院住院医保收费系统中的机构，必须在医保系统备案（需要提供HIS核准的编码+名称给手术侧做备案，如果是按病种结算的则根据备案好的病种进行选择）
        /// </summary>
        public String clearingOrgan;
        /// <summary>
        /// 结算发生时间
        /// </summary>
        private DateTime occurTime;
        public string settlementWay, hisAdmTime, hisDischargeTime, payOrdId, ordStas, onlineYBFalg;
        public int hospitalizationsDays, hospitalizationsTimes, confirmFlag;
        public DateTime settlTime;
        public decimal sumamt, personCashPay, accountPaySumamt, fundPaySumamt, hospitalPartAmount, seriousIllnessPay, preSelfPayAmount, personPaySumamt, ownPayAmount, overLimitAmountmt, otherPay, medicalAssistPay, largeExpensesSupplementPay, inPolicyRangeAmount, healthInsuranceRatio, healthInsurancePay, enterpriseSupplementPay, civilserviceAllowancePay, balance, actualPayDeductible, accountMutualAidAmount, deposit;
    }
    public struct currentEnvironment
    {
        public string path;
        public string mac;
        public string ip;
        public string signno;
        public string msgid;
        public string URL;
        public JArray jaSession;
        public MileRen.Variables.CurEvtExtend ext;
        public bool enabledDebug, showJson, testMode;
        public string funNo;
    }
}
