using System;

namespace DordaVik.Entity
{
    /// <summary>
    /// 签到输出参数
    /// </summary>
    public class SignInOutput
    {
        /// <summary>
        /// 签到时间
        /// </summary>
        public DateTime sign_time { get; set; }
        
        /// <summary>
        /// 签到交易流水号
        /// </summary>
        public string sign_no { get; set; }
    }
}
