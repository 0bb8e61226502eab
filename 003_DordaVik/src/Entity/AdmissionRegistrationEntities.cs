namespace DordaVik.Entity
{
    /// <summary>
    /// 住院登记扩展输入实体类
    /// </summary>
    public class AdmissionRegistrationExtensionInput
    {
        /// <summary>
        /// 出生证明编号
        /// </summary>
        public string birth_no { get; set; }
        
        /// <summary>
        /// 与患者关系
        /// </summary>
        public string birth_patn_rlts { get; set; }
        
        /// <summary>
        /// 新生儿姓名
        /// </summary>
        public string nwb_name { get; set; }
        
        /// <summary>
        /// 境外人员证件号（二代台胞证、海外旅行证件号码）
        /// </summary>
        public string jhp_certno { get; set; }
        
        /// <summary>
        /// 创伤标志
        /// </summary>
        public string trum_flag { get; set; }
        
        /// <summary>
        /// 亲属关系类型
        /// </summary>
        public string rel_ttp_flag { get; set; }
    }
    
    /// <summary>
    /// 住院登记输出实体类
    /// </summary>
    public class AdmissionRegistrationOutput
    {
        /// <summary>
        /// 就诊ID
        /// </summary>
        public string mdtrt_id { get; set; }
    }
    
    /// <summary>
    /// 出院撤销输入实体类
    /// </summary>
    public class DischargeCancelInput
    {
        /// <summary>
        /// 就诊ID
        /// </summary>
        public string mdtrt_id { get; set; }
        
        /// <summary>
        /// 人员编号
        /// </summary>
        public string psn_no { get; set; }
    }
    
    /// <summary>
    /// 住院登记撤销输入实体类
    /// </summary>
    public class HospitalizationCancelInput
    {
        /// <summary>
        /// 就诊ID
        /// </summary>
        public string mdtrt_id { get; set; }
        
        /// <summary>
        /// 人员编号
        /// </summary>
        public string psn_no { get; set; }
    }
}
