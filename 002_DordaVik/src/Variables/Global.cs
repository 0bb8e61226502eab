/*
 * Holds process-wide static state (two configurations, interface, patient, environment, user,
 * settlement and business/operation type strings) and writes timestamped entries to daily log
 * files under curEvt.path\Log. curEvt must be assigned before any writeLog call, or reading
 * curEvt.path throws. Entries go to one of two files per day, _YB.Log or _iris.Log, each with a
 * free-text form and a trade form of name, input and output.
 */
using System;

namespace DordaVik.Variables
{
    public static class Global
    {
        public static IrisConfigue hisConfig;
        public static IrisConfigue insuConfig;
        
        public static InterfaceInfo inf;
        public static Patients pat;
        public static currentEnvironment curEvt;
        public static User user;
        public static Settlements Set;
        /// <summary>
        /// Both strings stay null until some caller assigns them.
        /// </summary>
        public static string businessType, operationType;


        #region 记录日志
        /// <summary>
        /// 记录系统日志
        /// </summary>
        /// <param name="content"></param>
        public static void writeLog(string content)
        {
           
            // A backslash separator is hard-coded, so the path is built in Windows form.
            string logPath = curEvt.path + "\\Log";                           //Log路径
            // The file name comes from the current date, so each calendar day gets its own file;
            // the date and the header timestamp read DateTime.Now separately, so a call just at
            // midnight can put the next day's time in the previous day's file.
            string logFileName = DateTime.Now.ToString("yyyy-MM-dd") + "_YB.Log";     //Log文件名
            DordaVik.Common.Log logFile = new DordaVik.Common.Log(logPath, logFileName);    //新建Log写入

            // The ffff part adds ten-thousandths of a second, separating entries written within
            // the same second; no line break is added after content.
            string Content = "**********" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ffff") + "***********\r\n";
            logFile.Write(Content + content);

        }
        
        public static void writeLog(string tradeName, string inParam, string outParam)
        {
            string logPath = curEvt.path + "\\Log";                           //Log路径
            string logFileName = DateTime.Now.ToString("yyyy-MM-dd") + "_YB.Log";     //Log文件名
            DordaVik.Common.Log logFile = new DordaVik.Common.Log(logPath, logFileName);    //新建Log写入
            // A trade entry is a banner plus three labelled lines, each ending in \r\n.
            string Content = "****************************交易开始(" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ffff") + ")****************************\r\n";
            Content = Content + "交易名称：" + tradeName + "\r\n";
            Content = Content + "交易入参：" + inParam + "\r\n";
            Content = Content + "交易出参：" + outParam + "\r\n";

           logFile.Write(Content);

            
        }


        #endregion

        /// <summary>
        /// Same layout as writeLog, but into the _iris.Log file, keeping the two streams apart.
        /// </summary>
        public static void writeLog_Iris(string content)
        {
          
            string logPath = curEvt.path + "\\Log";                           //Log路径
            string logFileName = DateTime.Now.ToString("yyyy-MM-dd") + "_iris.Log";     //Log文件名
            DordaVik.Common.Log logFile = new DordaVik.Common.Log(logPath, logFileName);    //新建Log写入

            string Content = "**********" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ffff") + "***********\r\n";
            logFile.Write(Content + content);

        }

        public static void writeLog_Iris(string tradeName, string inParam, string outParam)
        {
            string logPath =  curEvt.path + "\\Log";                           //Log路径
            string logFileName = DateTime.Now.ToString("yyyy-MM-dd") + "_iris.Log";     //Log文件名
            DordaVik.Common.Log logFile = new DordaVik.Common.Log(logPath, logFileName);    //新建Log写入
            string Content = "****************************交易开始(" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ffff") + ")****************************\r\n";
            Content = Content + "交易名称：" + tradeName + "\r\n";
            Content = Content + "交易入参：" + inParam + "\r\n";
            Content = Content + "交易出参：" + outParam + "\r\n";

            logFile.Write(Content);


        }
    }
}
