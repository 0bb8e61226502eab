using System.Collections.Generic;

namespace DordaVik.Entity
{
    /// <summary>
    /// 门诊预结算信息输出实体类
    /// </summary>
    public class OutpatientPreSettlementOutput
    {
        /// <summary>
        /// 结算信息
        /// </summary>
        public SettleInfo settleInfo { get; set; }
        
        /// <summary>
        /// 结算明细列表
        /// </summary>
        public List<SettleDetail> settleDetail { get; set; }
    }
}
