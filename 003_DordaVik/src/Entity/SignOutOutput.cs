using System;

namespace DordaVik.Entity
{
    /// <summary>
    /// 签退输出参数
    /// </summary>
    public class SignOutOutput
    {
        /// <summary>
        /// 签到时间
        /// </summary>
        public DateTime sign_time { get; set; }
    }
}
