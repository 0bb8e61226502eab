using System;

namespace DordaVik.Variables
{
    /// <summary>
    /// Fee detail line for upload; amounts, counts and prices are kept as strings.
    /// </summary>
    public struct Fees
    {
        /// <summary>
        /// Only the doctor field is an int; the other identifiers are strings.
        /// </summary>
        public int adm_Dr;//[订单信息][医生编码]
        public string mdtrtID;//[订单信息][医保中心编码]
        public string feeDetlSn;//[订单信息][序号]
        public string orderNO;//[订单信息][订单号]
        public string hisCode;//[明细编码]
        public string hisName;//[明细名称]
        public string insuCode;//[医保项目编码]
        public string insuName;//[医保项目名称]
        public string sumamt;//[费用金额]
        public string count;//[数量]
        public string price;//[价格]
        public string billDeptCode;//[开单科室编码]
        public string billDeptName;//[开单科室名称]
        public string billDrCode;//[开单医生编码]
        public string billDrName;//[开单医生名称]
        public string acceptDeptCode;//[执行科室编码]
        public string acceptDeptName;//[执行科室名称]
        public string orderDrCode;//[开单医生编码]
        public string orderDrName;//[开单医生名称]
        public string limitUseFlag;//[限制使用标志]
        /// <summary>
        /// This field is private, so code outside the struct cannot set the occurrence time.
        /// </summary>
        private DateTime occurTime;//[发生时间]
        public string insuplc_admdvs;//[参保地区划]
    }
}
