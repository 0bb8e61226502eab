namespace DordaVik.Entity
{
    /// <summary>
    /// 门诊费用明细撤销输入实体类
    /// </summary>
    public class OutpatientFeeDetailCancellationInput
    {
        /// <summary>
        /// 就诊ID
        /// </summary>
        public string mdtrt_id { get; set; }
        
        /// <summary>
        /// 收费批次号
        /// </summary>
        public string chrg_bchno { get; set; }
        
        /// <summary>
        /// 人员编号
        /// </summary>
        public string psn_no { get; set; }
    }
}
