namespace DordaVik.Entity
{
    /// <summary>
    /// 住院结算信息输出实体类
    /// </summary>
    public class InpatientSettlementInfoOutput : InpatientPreSettlementInfoOutput
    {
        /// <summary>
        /// 结算ID
        /// </summary>
        public string setl_id { get; set; }
    }
    
    /// <summary>
    /// 住院结算撤销输入实体类
    /// </summary>
    public class InpatientSettlementCancellationInput
    {
        /// <summary>
        /// 就诊ID
        /// </summary>
        public string mdtrt_id { get; set; }
        
        /// <summary>
        /// 结算ID
        /// </summary>
        public string setl_id { get; set; }
        
        /// <summary>
        /// 人员编号
        /// </summary>
        public string psn_no { get; set; }
    }
}
