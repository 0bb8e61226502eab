namespace DordaVik.Entity
{
    /// <summary>
    /// 签到输入参数
    /// </summary>
    public class SignInInput
    {
        /// <summary>
        /// 操作员编号
        /// </summary>
        public string opter_no { get; set; }
        
        /// <summary>
        /// 操作机具的MAC地址
        /// </summary>
        public string mac { get; set; }
        
        /// <summary>
        /// 操作机具的IP地址
        /// </summary>
        public string ip { get; set; }
    }
}
