using System;

namespace DordaVik.Entity
{
    /// <summary>
    /// 医保目录表-自费比例（药品）表实体类
    /// </summary>
    public class HBMedInsuDirectorySelfpayProportion
    {
        /// <summary>
        /// ID
        /// </summary>
        public int ID { get; set; }
        
        /// <summary>
        /// 医院机构Dr
        /// </summary>
        public int HospitalDr { get; set; }
        
        /// <summary>
        /// 接口表ID
        /// </summary>
        public int InterfaceDr { get; set; }
        
        /// <summary>
        /// 代码
        /// </summary>
        public string Code { get; set; }
        
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
        
        /// <summary>
        /// 人员类型代码
        /// </summary>
        public string PersonnelType { get; set; }
        
        /// <summary>
        /// 比例类型代码
        /// </summary>
        public string ProportionType { get; set; }
        
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime BeginDate { get; set; }
        
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndDate { get; set; }
        
        /// <summary>
        /// 自费比例（使用比例类型）
        /// </summary>
        public string Proportion { get; set; }
        
        /// <summary>
        /// 统筹区号标志
        /// </summary>
        public string InsuranceAreaCode { get; set; }
        
        /// <summary>
        /// 省级统筹区号
        /// </summary>
        public string PoolAreaNO { get; set; }
        
        /// <summary>
        /// 有效标志位（0：停用，1：在用）
        /// </summary>
        public string ValidFlag { get; set; }
        
        /// <summary>
        /// 必填对应字典关联ID
        /// </summary>
        public string RequiredID { get; set; }
        
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateTime { get; set; }
    }
}
