using DordaVik.BaseInfo;
using DordaVik.Helper;
using Sunny.UI;
using System;
using System.Data;
using System.Windows.Forms;

namespace DordaVik.FormSetter
{
    /// <summary>
    /// 列表样式
    /// </summary>
    class GridViewSetter
    {


        #region 添加列
        /// <summary>
        /// 添加列-DataGridViewTextBoxColumn
        /// </summary>
        /// <param name="dgv"></param>
        /// <param name="headerText">标题</param>
        /// <param name="dataPropertyName">字段名</param>
        /// <param name="width"></param>
        private void AddDGVColumn(DataGridView dgv
            , string headerText
            , string dataPropertyName
            , int width = 120)
        {
            DataGridViewTextBoxColumn dgv_Col =
                        new System.Windows.Forms.DataGridViewTextBoxColumn();
            dgv_Col.HeaderText = headerText;
            dgv_Col.Width = width;
            dgv_Col.DataPropertyName = dataPropertyName;
            dgv_Col.Name = dataPropertyName;
            dgv.Columns.Add(dgv_Col);
        }
        /// <summary>
        /// 添加列-DataGridViewCheckBoxColumn
        /// </summary>
        /// <param name="dgv"></param>
        /// <param name="headerText">标题</param>
        /// <param name="dataPropertyName">字段名</param>
        /// <param name="width"></param>
        private void AddDGVCheckBoxColumn(DataGridView dgv
            , string headerText
            , string dataPropertyName
            , int width = 120)
        {
            DataGridViewCheckBoxColumn dgv_Col =
                        new System.Windows.Forms.DataGridViewCheckBoxColumn();
            dgv_Col.HeaderText = headerText;
            dgv_Col.Width = width;
            dgv_Col.DataPropertyName = dataPropertyName;
            dgv_Col.Name = dataPropertyName;
            dgv.Columns.Add(dgv_Col);
        }
        /// <summary>
        /// 添加列-DataGridViewComboxColumn
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="dgv"></param>
        /// <param name="headerText">标题</param>
        /// <param name="dataPropertyName">字段名</param>
        /// <param name="width"></param>
        private void AddDGVComboxColumn(DataTable dt
            , DataGridView dgv
            , string headerText
            , string dataPropertyName
            , int width = 120)
        {
            DataGridViewComboBoxColumn dgv_Col =
                new System.Windows.Forms.DataGridViewComboBoxColumn();
            dgv_Col.DataSource = dt;
            dgv_Col.HeaderText = headerText;
            dgv_Col.Width = width;
            dgv_Col.DataPropertyName = dataPropertyName;
            dgv_Col.Name = dataPropertyName;
            dgv_Col.DisplayMember = "descripts";
            dgv_Col.ValueMember = "id";
            dgv.Columns.Add(dgv_Col);
        }
        #endregion

        #region 设置header的名字
        #region 医保接口表
        /// <summary>
        /// 医保接口表
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfInterfaceMaintain(DataTable dt, DataGridView dgv)
        {
            dgv.Columns.Clear();
            AddDGVComboxColumn(dt, dgv, "医院ID", "HospitalDr", 200);
            AddDGVColumn(dgv, "编码", "InterfaceID", 200);
            AddDGVColumn(dgv, "名称", "InterfaceName", 200);
            AddDGVColumn(dgv, "中心编码", "HospitalNO", 120);
            AddDGVColumn(dgv, "医院等级", "HospitalLevel", 120);
            AddDGVColumn(dgv, "中心网址", "CenterURL", 120);
            AddDGVColumn(dgv, "中心网址2", "CenterURL2", 120);
            AddDGVColumn(dgv, "对应DLL名称", "DLLName", 120);
            AddDGVColumn(dgv, "区划代码", "AreaCode", 120);
            AddDGVCheckBoxColumn(dgv, "使用标志", "UseFlag", 120);
        }
        #endregion

        #region 目录字典
        /// <summary>
        /// 目录字典-药品
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfDrug(DataGridView dgv)
        {
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "编码", "Code", 200);
            AddDGVColumn(dgv, "名称", "Name", 200);
            AddDGVColumn(dgv, "批准文号", "ApprovalNO", 200);
            AddDGVColumn(dgv, "剂型", "DosageFormCode", 120);
            AddDGVColumn(dgv, "剂型名称", "DosageFormName", 120);
            AddDGVColumn(dgv, "规格", "Specification", 120);
            AddDGVColumn(dgv, "包装单位", "UnitOfPackag", 120);
            AddDGVColumn(dgv, "计价单位", "UnitOfValuation", 120);
            AddDGVColumn(dgv, "有效标志", "ValidFlag", 120);
            AddDGVCheckBoxColumn(dgv, "使用标志", "UseFlag", 120);
            AddDGVColumn(dgv, "特殊药品标志", "SpecialFlag", 120);
            AddDGVColumn(dgv, "限制标志", "LimitFlag", 120);
            AddDGVColumn(dgv, "限制范围", "LimitRange", 120);
            AddDGVColumn(dgv, "版本号", "VersionNO", 120);
        }
        /// <summary>
        /// 目录字典-诊断
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfDiagnose(DataGridView dgv)
        {
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "编码", "CategoryCode", 120);
            AddDGVColumn(dgv, "类名", "CategoryName", 120);
        }
        #endregion

        #region 结算单
        /// <summary>
        /// 结算单
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfSettlList(DataGridView dgv)
        {
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "结算编号", "SettlementID", 200);
            AddDGVColumn(dgv, "就诊号", "MdtrtID", 200);
            AddDGVColumn(dgv, "姓名", "PatientName", 120);
            AddDGVColumn(dgv, "险种", "InsuranceType", 120);
            AddDGVColumn(dgv, "人员类别", "PersonType", 120);
            AddDGVColumn(dgv, "结算时间", "SettlementTime", 120);
            AddDGVColumn(dgv, "医疗类别", "MedicalType", 120);
            AddDGVColumn(dgv, "总金额", "Sumamt", 120);
            AddDGVColumn(dgv, "自付金额", "OwnPayAmount", 120);
            AddDGVColumn(dgv, "超限金额", "OverLimitAmount", 120);
            AddDGVColumn(dgv, "先行自付", "PreSelfPayAmount", 120);
            AddDGVColumn(dgv, "政策范围内金额", "InPolicyRangeAmount", 120);
            AddDGVColumn(dgv, "公务员补助金额", "CivilserviceAllowancePay", 120);
            AddDGVColumn(dgv, "大病补助金额", "SeriousIllnessPay", 120);
            AddDGVColumn(dgv, "大额补助金额", "LargeExpensesSupplementPay", 120);
            AddDGVColumn(dgv, "医疗救助金额", "MedicalAssistPay", 120);
            AddDGVColumn(dgv, "医院承担金额", "HospitalPartAmount", 120);
            AddDGVColumn(dgv, "其他支出金额", "OtherPay", 120);
            AddDGVColumn(dgv, "基金支付金额", "FundPaySumamt", 120);
            AddDGVColumn(dgv, "个人支付金额", "PersonPaySumamt", 120);
            AddDGVColumn(dgv, "现金支付金额", "PersonCashPay", 120);
            AddDGVColumn(dgv, "账户余额", "Balance", 120);
            AddDGVColumn(dgv, "共济账户支付金额", "AccountMutualAidAmount", 120);
            AddDGVColumn(dgv, "清算机构", "ClearingOrgan", 120);
            AddDGVColumn(dgv, "清算方式", "ClearingWay", 120);
            AddDGVColumn(dgv, "清算类型", "ClearingType", 120);
            AddDGVColumn(dgv, "有效标志", "ValidFlag", 120);
        }
        #endregion

        #region 中心日志
        /// <summary>
        /// 中心日志
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfCenterLog(DataGridView dgv)
        {
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "报文ID", "msgid", 200);
            AddDGVColumn(dgv, "交易编号", "infno", 80);
            AddDGVColumn(dgv, "医保编号", "psn_no", 200);
            AddDGVColumn(dgv, "交易时间", "inf_time", 200);
            AddDGVColumn(dgv, "参保地", "insuplc_admdvs", 100);
            AddDGVColumn(dgv, "就医地", "mdtrtarea_admvs", 100);
            AddDGVColumn(dgv, "入参", "inparam", 120);
            AddDGVColumn(dgv, "出参", "outparam", 120);
            AddDGVColumn(dgv, "操作员", "opter", 80);
            AddDGVColumn(dgv, "有效标志", "validflag", 60);
            AddDGVColumn(dgv, "接收系统编码", "recer_sys_code", 60);
            AddDGVColumn(dgv, "设备编号", "dev_no", 200);
            AddDGVColumn(dgv, "医疗机构编码", "fixmedins_code", 150);
            AddDGVColumn(dgv, "医疗机构名称", "fixmedins_name", 300);
        }
        #endregion

        #region 登记表
        /// <summary>
        /// 登记表
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfRegister(DataGridView dgv)
        {
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "HIS就诊号", "AdmID", 80);
            AddDGVColumn(dgv, "姓名", "Pat_Name", 80);

            AddDGVColumn(dgv, "医保编号", "PersonalNO", 300);
            AddDGVColumn(dgv, "医保登记号", "InsuRegID", 250);
            AddDGVColumn(dgv, "中心登记时间", "RegDate", 200);
            AddDGVColumn(dgv, "发生时间", "OccurTime", 200);

            AddDGVColumn(dgv, "险种", "InsuType", 80);
            AddDGVColumn(dgv, "凭证类型", "Cert_Type", 60);
            AddDGVColumn(dgv, "凭证编号", "Cert_NO", 250);
            AddDGVColumn(dgv, "医疗类别", "med_type", 60);
            AddDGVColumn(dgv, "参保地", "insuplc_admdvs", 60);
            AddDGVColumn(dgv, "就医地", "mdtrtarea_admvs", 60);

            AddDGVColumn(dgv, "登记状态", "RegState", 60);
            AddDGVColumn(dgv, "有效标志", "ValidFlag", 60);
            AddDGVColumn(dgv, "类型", "Type", 60);
            AddDGVColumn(dgv, "取消登记时间", "CancleRegDate", 200);

            AddDGVColumn(dgv, "报文ID", "msgid", 250);
        }
        #endregion
        #endregion
    }
}
