namespace DordaVik.Forms
{
   /// <summary>
   /// One settlement record from the reply. Most amounts are strings, but ActualPayDeductible and
   /// CivilserviceAllowancePay are double and BillType is int. If a reply carries one of those as
   /// non-numeric text or as null, deserialization fails instead of storing the text, so changing
   /// any of their types changes which replies are accepted. The code does not relate
   /// FundPaySumamt, PersonPaySumamt and Sumamt to each other, so treat any total you compute as
   /// your own check. MedicalType, ClearingWay, ClearingType and ValidFlag hold the coded values
   /// listed in their own comments as text.
   /// </summary>
   public class Settlement
    {
        public string AdmID { get; set; }

        public string MdtrtID { get; set; }
        /// <summary>
        /// OutpaientRegister对应SettlementOutpatientRegister结算表
        /// </summary>
        public string SettlementID { get; set; }
        /// <summary>
        /// 人员编号
        /// </summary>
        public string PersonnelNO { get; set; }
        /// <summary>
        /// 姓名
        /// </summary>
        public string PatientName { get; set; }
        /// <summary>
        /// 出生
        /// </summary>
        public string birth { get; set; }
        /// <summary>
        /// 证件号码
        /// </summary>
        public string CertificateNO { get; set; }
        /// <summary>
        /// 性别
        /// </summary>
        public string Gender { get; set; }
        /// <summary>
        /// 险种类型
        /// </summary>
        public string InsuranceType { get; set; }
        /// <summary>
        /// 人员类别
        /// </summary>
        public string PersonType { get; set; }
        /// <summary>
        /// 公务员补助
        /// </summary>
        public string CivilserviceFlag { get; set; }
        /// <summary>
        /// 结算时间
        /// </summary>
        public string SettlementTime { get; set; }
        /// <summary>
        /// 医疗类别
        /// （取值：0-普通门诊统筹 1-门诊慢特病 2-急诊 3-门诊挂号费 4-普通住院）
        /// </summary>
        public string MedicalType { get; set; }
        /// <summary>
        /// 总金额
        /// </summary>
        public string Sumamt { get; set; }
        /// <summary>
        /// 全自费
        /// </summary>
        public string OwnPayAmount { get; set; }
        /// <summary>
        /// 商业补充超限价金额
        /// </summary>
        public string OverLimitAmount { get; set; }
        /// <summary>
        /// 先自付金额
        /// </summary>
        public string PreSelfPayAmount { get; set; }
        /// <summary>
        /// 范围内
        /// </summary>
        public string InPolicyRangeAmount { get; set; }
        /// <summary>
        /// 起付线
        /// </summary>
        public double ActualPayDeductible { get; set; }
        /// <summary>
        /// 医保统筹支付
        /// </summary>
        public string HealthInsurancePay { get; set; }
        /// <summary>
        /// 报销比例
        /// </summary>
        public string HealthInsuranceRatio { get; set; }
        /// <summary>
        /// 公务员补助
        /// </summary>
        public double CivilserviceAllowancePay { get; set; }
        /// <summary>
        /// 企业补充支付
        /// </summary>
        public string EnterpriseSupplementPay { get; set; }
        /// <summary>
        /// 大病保险支付
        /// </summary>
        public string SeriousIllnessPay { get; set; }
        /// <summary>
        /// 大额补充医疗保险支付
        /// </summary>
        public string LargeExpensesSupplementPay { get; set; }
        /// <summary>
        /// 医疗救助支付
        /// </summary>
        public string MedicalAssistPay { get; set; }
        /// <summary>
        /// 医院负担金额
        /// </summary>
        public string HospitalPartAmount { get; set; }
        /// <summary>
        /// 其他支付
        /// </summary>
        public string OtherPay { get; set; }
        /// <summary>
        /// 基金支付总额
        /// </summary>
        public string FundPaySumamt { get; set; }
        /// <summary>
        /// 个人支付
        /// </summary>
        public string PersonPaySumamt { get; set; }
        /// <summary>
        /// 个人账户支付
        /// </summary>
        public string AccountPaySumamt { get; set; }
        /// <summary>
        /// 个人现金支付
        /// </summary>
        public string PersonCashPay { get; set; }
        /// <summary>
        /// 余额
        /// </summary>
        public string Balance { get; set; }
        /// <summary>
        /// 账户互助金支付
        /// </summary>
        public string AccountMutualAidAmount { get; set; }
        /// <summary>
        /// 医保中心结算表ID
        /// </summary>
        public string OrganSettlementID { get; set; }
        /// <summary>
        /// 清算经办机构
        /// </summary>
        public string ClearingOrgan { get; set; }
        /// <summary>
        /// 清算方式
        /// 1-实时结算 2-定期结算
        /// </summary>
        public string ClearingWay { get; set; }
        /// <summary>
        /// 清算类别
        /// 1-医院日结 2-转院 3-出院 4-医院定期结算
        /// </summary>
        public string  ClearingType { get; set; }
        /// <summary>
        /// 有效标志
        /// 0-未知 1-有效 2-无效
        /// </summary>
        public string ValidFlag { get; set; }
        /// <summary>
        /// 医院结算ID
        /// </summary>
        public string msgid { get; set; }
        /// <summary>
        /// 住院次数 
        /// </summary>
        public string HospitalizationsTimes { get; set; }
        /// <summary>
        /// 住院天数 
        /// </summary>
        public string HospitalizationsDays { get; set; }
        /// <summary>
        /// HIS入院时间 
        /// </summary>
        public string HISAdmTime { get; set; }
        /// <summary>
        /// HIS出院时间 
        /// </summary>
        public string HISDischargeTime { get; set; }
        /// <summary>
        /// 结算类型
        /// 2:门诊结算  7:住院结算
        /// </summary>
        public int BillType { get; set; }
        /// <summary>
        /// 医院单号 2021 + OutpatientCharge.ID
        /// </summary>
        public string BillID { get; set; }
        /// <summary>
        /// 医疗类型
        /// </summary>
        public string admType { get; set; }
        /// <summary>
        /// 当前病案号
        /// </summary>
        public string RecordID { get; set; }

        /// <summary>
        /// Different spelling from Patinsuinfo.insuplcAdmdvs. Keep it unchanged, because it binds
        /// only to a reply key written the same way.
        /// </summary>
        public string insuplc_admdvs { get; set; }

    }
}
