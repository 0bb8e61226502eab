/*
 * Lays out DataGridView columns by hand for each module's grid: interface maintenance, drug,
 * diagnosis, dictionary, medical service, material and hospital directory mapping. Every public
 * method clears the grid, turns off column auto-generation and adds columns in display order. It
 * does this through three private helpers that build text, check box or drop-down columns bound by
 * field name. The grid's data source is bound elsewhere; the columns only name the fields they
 * expect.
 */
using Sunny.UI;
using System.Data;
using System.Windows.Forms;

namespace DirectoryDownload.FormSetter
{
    class GridViewSetter
    {
        #region 公共方法

        /// <summary>
        /// 在DataGridView实例中添加DataPropertyName属性为dataPropertyName的DataGridViewTextBoxColumn。
        /// </summary>
        /// <param name="dgv">DataGridView实例</param>
        /// <param name="headerText">标题名称</param>
        /// <param name="dataPropertyName">绑定数据集字段名称</param>
        /// <param name="width">宽度</param>
        private void AddDGVColumn(DataGridView dgv, string headerText, string dataPropertyName, int width = 120)
        {
            // Creates a plain text column whose DataPropertyName binds it to the same-named field
            // of the bound source. Name is set to that field as well, so the column can be reached
            // as dgv.Columns[field]. Width defaults to 120 pixels.
            DataGridViewColumn dgvc = new DataGridViewTextBoxColumn();
            dgvc.HeaderText = headerText;
            dgvc.Width = width;
            dgvc.DataPropertyName = dataPropertyName;
            dgvc.Name = dataPropertyName;
            dgv.Columns.Add(dgvc);
        }

        /// <summary>
        /// 在DataGridView实例中添加DataPropertyName属性为dataPropertyName的DataGridViewCheckBoxColumn。
        /// </summary>
        /// <param name="dgv">DataGridView实例</param>
        /// <param name="headerText">标题名称</param>
        /// <param name="dataPropertyName">绑定数据集字段名称</param>
        /// <param name="width">宽度</param>
        private void AddDGVCheckBoxColumn(DataGridView dgv, string headerText, string dataPropertyName, int width = 120)
        {
            // Same as AddDGVColumn but with a check box cell, so the bound field is shown as a
            // checked or unchecked box.
            DataGridViewColumn dgvc = new DataGridViewCheckBoxColumn();
            dgvc.HeaderText = headerText;
            dgvc.Width = width;
            dgvc.DataPropertyName = dataPropertyName;
            dgvc.Name = dataPropertyName;
            dgv.Columns.Add(dgvc);
        }

        /// <summary>
        /// 在DataGridView实例中添加DataPropertyName属性为dataPropertyName的DataGridViewComboBoxColumn。
        /// </summary>
        /// <param name="dt">DataTable数据集</param>
        /// <param name="dgv">DataGridView实例</param>
        /// <param name="headerText">标题名称</param>
        /// <param name="dataPropertyName">绑定数据集字段名称</param>
        /// <param name="width">宽度</param>
        private void AddDGVComboxColumn(DataTable dt, DataGridView dgv, string headerText, string dataPropertyName, int width = 120)
        {
            // Builds a drop-down column whose item list comes from dt rather than from the grid's
            // own data source. dt must provide an id column, matched against the row's bound
            // value, and a descripts column, whose text is shown.
            DataGridViewComboBoxColumn dgvc = new DataGridViewComboBoxColumn();
            dgvc.DataSource = dt;
            dgvc.HeaderText = headerText;
            dgvc.Width = width;
            dgvc.DataPropertyName = dataPropertyName;
            dgvc.Name = dataPropertyName;
            // For example, a row whose bound field holds 3 shows the descripts text of the dt row
            // whose id is 3.
            dgvc.DisplayMember = "descripts";
            dgvc.ValueMember = "id";
            dgv.Columns.Add(dgvc);
        }
        #endregion

        #region 设置DataGridView表头

        /// <summary>
        /// 设置医院接口对照配置管理 DataGridView表头
        /// </summary>
        /// <param name="dt">数据集</param>
        /// <param name="dgv">DataGridView实例</param>
        public void SetHeaderTextOfInterfaceMaintain(DataTable dt, DataGridView dgv)
        {
            // Clearing first keeps repeated calls from stacking a second set of columns on the
            // grid.
            dgv.Columns.Clear(); //清除所有列
            // With auto-generation off, only the columns added below appear, even when the bound
            // table has more fields.
            dgv.AutoGenerateColumns = false; //列不自动生成
            // Here dt is the hospital list for the drop-down, not the grid's rows; each row's
            // HospitalDr value is looked up in its id column.
            AddDGVComboxColumn(dt, dgv, "医院ID", "HospitalDr", 200);
            AddDGVColumn(dgv, "编码", "InterfaceNO", 200);
            AddDGVColumn(dgv, "名称", "InterfaceName", 200);
            AddDGVColumn(dgv, "医院编码", "HospitalNO", 120);
            AddDGVColumn(dgv, "医院名称", "HospitalName", 200);
            AddDGVColumn(dgv, "医院等级", "HospitalLevel", 120);
            AddDGVColumn(dgv, "中心网址", "CenterURL", 120);
            AddDGVColumn(dgv, "中心网址2", "CenterURL2", 120);
            AddDGVColumn(dgv, "对应DLL名称", "DLLName", 120);
            AddDGVColumn(dgv, "区划代码", "AreaCode", 120);
            // UseFlag is the only check box column in this layout.
            AddDGVCheckBoxColumn(dgv, "使用标志", "UseFlag", 120);
        }

        //药品模块使用
        /// <summary>
        /// 设置药品 DataGridView表头
        /// </summary>
        /// <param name="dgv">DataGridView实例</param>
        public void SetHeaderTextOfDrug(DataGridView dgv)
        {
            // Fourteen columns follow, with UseFlag shown as a check box and every other field as
            // text.
            dgv.Columns.Clear();
            dgv.AutoGenerateColumns = false;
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

        //诊断模块使用
        /// <summary>
        /// 设置诊断 DataGridView表头
        /// </summary>
        /// <param name="dgv">DataGridView实例</param>
        public void SetHeaderTextOfDiagnose(DataGridView dgv)
        {
            dgv.Columns.Clear();
            dgv.AutoGenerateColumns = false;
            // Diagnosis rows are shown only by Code and a wide Name column.
            AddDGVColumn(dgv, "编码", "Code", 200);
            AddDGVColumn(dgv, "名称", "Name", 500);
        }

        //字典模块使用
        /// <summary>
        /// 设置医院内部字典 DataGridView表头
        /// </summary>
        /// <param name="dgv">DataGridView实例</param>
        public void SetHeaderTextOfDictionary(DataGridView dgv)
        {
            dgv.Columns.Clear();
            dgv.AutoGenerateColumns = false;
            // Type comes first so entries of the same category read together; PinyinSearchCode is
            // the search code column.
            AddDGVColumn(dgv, "大类", "Type", 120);
            AddDGVColumn(dgv, "编码", "Code", 120);
            AddDGVColumn(dgv, "名称", "Name", 500);
            AddDGVColumn(dgv, "查找码", "PinyinSearchCode", 200);
        }

        //医疗服务项目模块使用
        /// <summary>
        /// 设置医疗服务项目 DataGridView表头
        /// </summary>
        /// <param name="dgv">DataGridView实例</param>
        public void SetHeaderTextOfMedicalService(DataGridView dgv)
        {
            // Each of these three methods adds its own copy of the same fourteen columns in the
            // same order as the drug layout, so a change to one layout does not carry over to the
            // others.
            dgv.Columns.Clear();
            dgv.AutoGenerateColumns = false;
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

        //医用材料模块使用
        /// <summary>
        /// 设置医用材料 DataGridView表头
        /// </summary>
        /// <param name="dgv">DataGridView实例</param>
        public void SetHeaderTextOfMaterials(DataGridView dgv)
        {
            // Same column set and order as the drug and medical service layouts.
            dgv.Columns.Clear();
            dgv.AutoGenerateColumns = false;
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
        /// 设置医院字典对照 DataGridView表头
        /// </summary>
        /// <param name="dgv">DataGridView实例</param>
        public void SetHeaderTextOfMapping_HisDirectory(DataGridView dgv)
        {
            dgv.Columns.Clear();
            dgv.AutoGenerateColumns = false;
            // Mapping records use lower camel case field names such as tind and itemCode, unlike
            // the other layouts, so these names must match the mapping data exactly.
            AddDGVColumn(dgv, "序号", "tind", 30);
            AddDGVColumn(dgv, "医院编码", "itemCode", 80);
            AddDGVColumn(dgv, "医院名称", "itemDesc", 120);
            AddDGVColumn(dgv, "中心编码", "insuCode", 200);
            AddDGVColumn(dgv, "中心名称", "insuName", 120);
            AddDGVColumn(dgv, "对照状态", "flag", 80);
            AddDGVColumn(dgv, "规格", "spec", 100);
            AddDGVColumn(dgv, "单位", "itemUnitDesc", 120);
            AddDGVColumn(dgv, "批准文号", "pprovalNo", 120);
        }

        #endregion
    }
}
