/*
 * Gives Unix timestamps for the current moment, in milliseconds (13 digits) or seconds (10
 * digits).
 */
using System;

namespace DordaVik.Common
{
    /// <summary>
    /// 时间戳
    /// </summary>
    public static class TimeStamp
    {
        /// <summary>
        /// Get 13位时间戳
        /// </summary>
        /// <returns></returns>
        public static long get13()
        {
            // Subtraction ignores DateTime kind, so converting Now to UTC first is what keeps the
            // result independent of the local time zone. The cast truncates: 1.9 seconds past the
            // epoch gives 1900 here and 1 from get10.
            TimeSpan sinceEpoch = (DateTime.Now.ToUniversalTime() - new DateTime(1970,1,1));
            return (long)sinceEpoch.TotalMilliseconds;
        }
        /// <summary>
        /// Get10位时间戳
        /// </summary>
        /// <returns></returns>
        public static long get10()
        {
            TimeSpan sinceEpoch = (DateTime.Now.ToUniversalTime() - new DateTime(1970, 1, 1));
            return (long)sinceEpoch.TotalSeconds;
        }
        
    }
}
