using System;

/// <summary>
/// 时间戳
/// </summary>
namespace DordaVik.Common
{
    static public class TimeStamp
    {
        //获取精确到毫秒的时间戳
        static public long get13()
        {
            TimeSpan ts = DateTime.Now.ToUniversalTime() - new DateTime(1970, 1, 1);
            long timestamp = (long)ts.TotalMilliseconds;
            return timestamp;
        }

        //获取精确到秒的时间戳
        static public long get10()
        {
            TimeSpan ts = DateTime.Now.ToUniversalTime() - new DateTime(1970, 1, 1);
            long timestamp = (long)ts.TotalSeconds;
            return timestamp;
        }
    }
}
