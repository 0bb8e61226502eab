using System;
using DordaVik.Variables;

namespace DordaVik
{
    internal interface IInsuBusiness
    {
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="InParam"></param>
        /// <returns></returns>
        String Init(String InParam);
        /// <summary>
        /// 人员就诊信息
        /// </summary>
        /// <param name="InParam"></param>
        /// <returns></returns>
        String GetPatientInfo(String InParam);
        /// <summary>
        /// 门诊挂号
        /// </summary>
        /// <param name="InParam"></param>
        /// <returns></returns>
        String Register(String InParam);
        /// <summary>
        /// 费用上传
        /// </summary>
        /// <param name="InParam"></param>
        /// <returns></returns>
        String FeeUpload(String InParam);
        /// <summary>
        /// 出入院结算
        /// </summary>
        /// <param name="InParam"></param>
        /// <returns></returns>
        String Settlement(String InParam);
        /// <summary>
        /// 外挂接口
        /// </summary>
        /// <param name="InParam"></param>
        /// <returns></returns>
        String AgentFun(String InParam);
        
    }
}
