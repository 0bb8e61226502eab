namespace DordaVik.Entity
{
    /// <summary>
    /// 住院费用明细撤销输入实体类
    /// </summary>
    public class InpatientExpenseDetailCancellationInput
    {
        /// <summary>
        /// 费用明细流水号
        /// </summary>
        public string feedetl_sn { get; set; }
        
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
