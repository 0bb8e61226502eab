namespace DordaVik.Entity
{
    /// <summary>
    /// 医保目录表实体类
    /// </summary>
    public class HBMedInsuDirectory
    {
        /// <summary>
        /// ID
        /// </summary>
        public string ID { get; set; }
        
        /// <summary>
        /// 医院机构Dr
        /// </summary>
        public int HospitalDr { get; set; }
        
        /// <summary>
        /// 接口表ID
        /// </summary>
        public int InterfaceDr { get; set; }
        
        /// <summary>
        /// 唯一标准代码
        /// </summary>
        public string Code { get; set; }
        
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
        
        /// <summary>
        /// 医院系统类别
        /// </summary>
        public string HisType { get; set; }
        
        /// <summary>
        /// 医院系统类别名称
        /// </summary>
        public string HisTypeName { get; set; }
        
        /// <summary>
        /// 医疗目录编码
        /// </summary>
        public string LocateCode { get; set; }
        
        /// <summary>
        /// 医疗目录名称
        /// </summary>
        public string LocateName { get; set; }
        
        /// <summary>
        /// 药品医保统一编码
        /// </summary>
        public string DrugSafetyStandardCode { get; set; }
        
        /// <summary>
        /// 剂型代码
        /// </summary>
        public string DosageFormCode { get; set; }
        
        /// <summary>
        /// 剂型名称
        /// </summary>
        public string DosageFormName { get; set; }
        
        /// <summary>
        /// 品类代码
        /// </summary>
        public string CategoryCode { get; set; }
        
        /// <summary>
        /// 品类名称
        /// </summary>
        public string CategoryName { get; set; }
        
        /// <summary>
        /// 规格
        /// </summary>
        public string Specification { get; set; }
        
        /// <summary>
        /// 规格代码
        /// </summary>
        public string SpecificationCode { get; set; }
        
        /// <summary>
        /// 包装单位
        /// </summary>
        public string UnitOfPackag { get; set; }
        
        /// <summary>
        /// 计价单位
        /// </summary>
        public string UnitOfValuation { get; set; }
        
        /// <summary>
        /// 有效日期开始
        /// </summary>
        public string StartDate { get; set; }
        
        /// <summary>
        /// 有效日期结束
        /// </summary>
        public string EndDate { get; set; }
        
        /// <summary>
        /// 拼音助记符
        /// </summary>
        public string PinyinSearchCode { get; set; }
        
        /// <summary>
        /// 用法及功能主治
        /// </summary>
        public string Instructions { get; set; }
        
        /// <summary>
        /// 除外内容
        /// </summary>
        public string ExceptContent { get; set; }
        
        /// <summary>
        /// 内涵
        /// </summary>
        public string Connotation { get; set; }
        
        /// <summary>
        /// 有效标记（0：停用，1：在用）
        /// </summary>
        public int ValidFlag { get; set; }
        
        /// <summary>
        /// 备注
        /// </summary>
        public string Note { get; set; }
        
        /// <summary>
        /// 药品医保审批编号
        /// </summary>
        public string ApprovalNO { get; set; }
        
        /// <summary>
        /// 版本号
        /// </summary>
        public string VersionNO { get; set; }
        
        /// <summary>
        /// 版本名称
        /// </summary>
        public string VersionName { get; set; }
        
        /// <summary>
        /// 是否启用
        /// </summary>
        public int UseFlag { get; set; }
        
        /// <summary>
        /// 重点监控药品标志
        /// </summary>
        public int SpecialFlag { get; set; }
        
        /// <summary>
        /// 限价标志
        /// </summary>
        public int LimitFlag { get; set; }
        
        /// <summary>
        /// 限价范围
        /// </summary>
        public string LimitRange { get; set; }
        
        /// <summary>
        /// 记录唯一号
        /// </summary>
        public string UniqueRecordNO { get; set; }
        
        /// <summary>
        /// 生产厂家
        /// </summary>
        public string Manufacturers { get; set; }
        
        /// <summary>
        /// 国家编码
        /// </summary>
        public string NationalCode { get; set; }
        
        /// <summary>
        /// 国家名称
        /// </summary>
        public string NationalName { get; set; }
        
        /// <summary>
        /// 更新时间
        /// </summary>
        public string UpdateTime { get; set; }
        
        /// <summary>
        /// 收费项目等级
        /// </summary>
        public string ChargeItemLevel { get; set; }
        
        /// <summary>
        /// 收费项目等级名称
        /// </summary>
        public string ChargeItemLevelName { get; set; }
        
        /// <summary>
        /// 自费费率
        /// </summary>
        public string SelfPercent { get; set; }
        
        /// <summary>
        /// 收费项目类别标志名称
        /// </summary>
        public string ChargeItemType { get; set; }
        
        /// <summary>
        /// 收费标准
        /// </summary>
        public string ChargeStandards { get; set; }
        
        /// <summary>
        /// 最高零售价格
        /// </summary>
        public string CeilingPrice { get; set; }
        
        /// <summary>
        /// 包装材料
        /// </summary>
        public string PackagingMaterial { get; set; }
        
        /// <summary>
        /// 最小包装数量
        /// </summary>
        public string MinPackagingQuantity { get; set; }
        
        /// <summary>
        /// 医保计价单位与药房计价单位的最小剂量（允许空值）
        /// </summary>
        public string MinDosageUnit { get; set; }
        
        /// <summary>
        /// 医保计价单位和药房计价单位的最小包装数量转换值（允许空值）
        /// </summary>
        public string MinPackagingUnit { get; set; }
        
        /// <summary>
        /// 累计负担标志
        /// </summary>
        public int CumulativeNegativeBurdenFlag { get; set; }
        
        /// <summary>
        /// 医保目录类型（西药中药）XY ZY
        /// </summary>
        public string ListType { get; set; }
        
        /// <summary>
        /// 更新用户ID
        /// </summary>
        public string updateUserID { get; set; }
    }
}
