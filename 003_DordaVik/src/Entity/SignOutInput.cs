namespace DordaVik.Entity
{
    /// <summary>
    /// 签退输入参数
    /// </summary>
    public class SignOutInput
    {
        /// <summary>
        /// 签到交易流水号
        /// </summary>
        public string sign_no { get; set; }
        
        /// <summary>
        /// 操作员编号
        /// </summary>
        public string opter_no { get; set; }
    }
}
