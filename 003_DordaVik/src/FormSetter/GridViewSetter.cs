/*
 * Builds the column layouts for the program's DataGridView screens. Each public layout method
 * clears a grid's columns and then adds a fixed, ordered list of bound columns, each giving a
 * header text and a width for one field name of the data the caller binds afterwards. Every column
 * is created through three private helpers: one for text, one for check boxes and one for combo
 * boxes. Each helper sets both DataPropertyName and Name to the field name. The class holds no
 * fields, so one instance can format any number of grids. The width-adaptation method measures
 * cell contents, so it is meant to run once data is in the grid.
 */
using System.Data;
using System.Windows.Forms;

namespace DordaVik.FormSetter
{
    /// <summary>
    /// 装载数据表格基础设置
    /// </summary>
    class GridViewSetter
    {
        /// <summary>
        /// 添加TextBox列
        /// </summary>
        /// <param name="dgv">DataGridView</param>
        /// <param name="headerText">标头</param>
        /// <param name="dataPropertyName">字段名</param>
        /// <param name="width">宽度</param>
        private void AddDGVColumn(DataGridView dgv, string headerText, string dataPropertyName, int width = 120)
        {
            // Creates a text-box column, so each cell shows the bound field's value as text.
            // Nothing here sets ReadOnly or a format, so whether cells can be edited, and how
            // numbers and dates look, depend on the grid's own settings.
            DataGridViewColumn col = new DataGridViewTextBoxColumn();
            col.HeaderText = headerText;
            // Width is in pixels. Every caller in this class passes its own value, so the default
            // of 120 only applies to a new call that leaves the argument out.
            col.Width = width;
            // DataPropertyName ties the column to the field of the same name in the grid's
            // DataSource, for example a DataTable column. A name the source does not contain
            // leaves the column unbound and its cells empty.
            col.DataPropertyName = dataPropertyName;
            // With the field name as Name, other code can find the column as
            // dgv.Columns["InterfaceID"] rather than by its Chinese header or its position.
            col.Name = dataPropertyName;//需要添加名字，因为前面是看意思加的标头
            // Add appends to the end of the collection, so the order of the calls in each layout
            // method is the left-to-right order of the columns on screen.
            dgv.Columns.Add(col);
        }
        /// <summary>
        /// 添加CheckBox列
        /// </summary>
        /// <param name="dgv">DataGridView</param>
        /// <param name="headerText">标头</param>
        /// <param name="dataPropertyName">字段名</param>
        /// <param name="width">宽度</param>
        private void AddDGVCheckBoxColumn(DataGridView dgv, string headerText, string dataPropertyName, int width = 120)
        {
            // Check-box column for flag fields. No TrueValue or FalseValue is set, so each bound
            // value is turned into a checked or unchecked state by the cell's default conversion,
            // and the source must hold values that conversion accepts.
            DataGridViewColumn col = new DataGridViewCheckBoxColumn();
            col.HeaderText = headerText;
            col.Width = width;
            col.DataPropertyName = dataPropertyName;
            col.Name = dataPropertyName;//需要添加名字，因为前面是看意思加的标头
            dgv.Columns.Add(col);
        }
        /// <summary>
        /// 添加combox列
        /// </summary>
        /// <param name="dt">数据来源表</param>
        /// <param name="dgv">DataGridView</param>
        /// <param name="headerText">标头</param>
        /// <param name="dataPropertyName">字段名</param>
        /// <param name="width">宽度</param>
        private void AddDGVComboxColumn(DataTable dt, DataGridView dgv, string headerText, string dataPropertyName, int width = 120)
        {
            // The combo-box column takes its drop-down items from dt, while each grid row supplies
            // the value that is selected.
            DataGridViewComboBoxColumn comboxcol = new DataGridViewComboBoxColumn();
            // dt must contain an "id" column and a "descripts" column, because ValueMember and
            // DisplayMember below name them.
            comboxcol.DataSource = dt;
            comboxcol.HeaderText = headerText;
            comboxcol.Width = width;
            comboxcol.DataPropertyName = dataPropertyName;
            // Name is set to the field name here too, so columns can be looked up by field name
            // the same way for all three helpers.
            comboxcol.Name = dataPropertyName;
            // Example: if dt has a row with id 2 and a grid row's HospitalDr is 2, the cell shows
            // that row's descripts text. A HospitalDr value that matches no id in dt makes the
            // grid raise its DataError event when it formats that cell.
            comboxcol.DisplayMember = "descripts";
            comboxcol.ValueMember = "id";
            dgv.Columns.Add(comboxcol);
        }

        /// <summary>
        ///  接口配置界面设置表格标题和格式
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfInterfaceMaintain(DataTable dt, DataGridView dgv)
        {
            // Clearing first means a second call on the same grid replaces the layout instead of
            // adding a second set of columns. It also removes any columns the grid generated from
            // an earlier binding.
            dgv.Columns.Clear();//先清除表格列
            #region 标头设置

            // This is the only combo-box column in the class. dt therefore has to list, under id,
            // every value that occurs in the bound HospitalDr field.
            AddDGVComboxColumn(dt, dgv, "医院ID", "HospitalDr", 200);
            // This method does not touch AutoGenerateColumns. Whether binding also adds columns
            // for fields not listed here depends on the grid's current setting.
            AddDGVColumn(dgv, "编码", "InterfaceID", 200);
            AddDGVColumn(dgv, "名称", "InterfaceName", 200);
            AddDGVColumn(dgv, "中心编码", "HospitalNO", 120);
            AddDGVColumn(dgv, "医院等级", "HospitalLevel", 120);
            AddDGVColumn(dgv, "中心网址", "CenterURL", 120);
            AddDGVColumn(dgv, "中心网址2", "CenterURL2", 120);
            AddDGVColumn(dgv, "对应DLL名称", "DLLName", 120);
            AddDGVColumn(dgv, "区划代码", "AreaCode", 120);
            // UseFlag goes through the check-box cell's conversion, while every other field in
            // this layout is shown as text.
            AddDGVCheckBoxColumn(dgv, "使用标志", "UseFlag", 100);
            #endregion
        }

        /// <summary>
        /// 药品目录项表格信息设置
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfDrug(DataGridView dgv)
        {
            dgv.Columns.Clear();//先清除表格列

            // Like the interface layout, the drug layout leaves AutoGenerateColumns as the grid
            // has it, so the grid's setting decides whether unlisted source fields show up.
            AddDGVColumn(dgv, "编码", "Code", 300);//打印返回时：药品编码
            AddDGVColumn(dgv, "名称", "Name", 300);//打印返回时：药品名称
            AddDGVColumn(dgv, "批准文号", "ApprovalNO", 200);
            AddDGVColumn(dgv, "剂型", "DosageFormCode", 120);//打印返回时：药品剂型编码
            AddDGVColumn(dgv, "剂型名称", "DosageFormName", 120);//打印返回时：药品剂型
            AddDGVColumn(dgv, "规格", "Specification", 120);
            AddDGVColumn(dgv, "包装单位", "UnitOfPackag", 100);
            AddDGVColumn(dgv, "计价单位", "UnitOfValuation", 100);//打印返回时：p_unit    药品单位
            AddDGVColumn(dgv, "有效标志", "ValidFlag", 100);
            // This is the only check-box column here. The other flags, such as ValidFlag,
            // SpecialFlag and LimitFlag, stay text columns and show their raw stored values.
            AddDGVCheckBoxColumn(dgv, "使用标志", "UseFlag", 100);
            AddDGVColumn(dgv, "特殊药品标志", "SpecialFlag", 120);
            AddDGVColumn(dgv, "更新时间", "UpdateTime", 180);
            AddDGVColumn(dgv, "限制标志", "LimitFlag", 120);
            AddDGVColumn(dgv, "限制范围", "LimitRange", 120);
            AddDGVColumn(dgv, "生产厂家", "Manufacturers", 120);
            AddDGVColumn(dgv, "版本号", "VersionNO", 120);
        }

        /// <summary>
        /// 中心接口日志查询 格式设置
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfCenterLog(DataGridView dgv)
        {
            // With AutoGenerateColumns off, assigning a DataSource adds no columns for fields that
            // no listed column binds. Only these fourteen fields appear.
            dgv.AutoGenerateColumns = false;
            // Some methods turn AutoGenerateColumns off before Clear and others after it. Either
            // order gives the same result, because neither step binds data and the setting is only
            // read when a DataSource is assigned.
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "报文ID", "msgid", 200);
            AddDGVColumn(dgv, "交易编号", "infno", 80);
            // The snake-case names in this layout must match the source's field names as spelled.
            // Other layouts bind PascalCase names, so each layout fits only the data shape of its
            // own screen.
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

        /// <summary>
        /// 人员登记查询 查询在中心的登记信息 格式设置
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfRegister(DataGridView dgv)
        {
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            // The widths in this layout add up to 2310 pixels. On a narrower grid the columns past
            // the right edge need horizontal scrolling, unless DatagridviewColumnWidthAdaptation
            // has changed the sizing mode.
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
            // msgid is the same field name the center-log layout binds, so the message ID is read
            // from identically named fields in both grids.
            AddDGVColumn(dgv, "报文ID", "msgid", 250);
        }

        /// <summary>
        /// 签到信息 格式设置
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfSign(DataGridView dgv)
        {
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            // HospitalDr and InterfaceDr are plain text columns here. The grid shows the raw
            // stored values instead of looking them up, unlike the combo-box column in the
            // interface-maintenance layout.
            AddDGVColumn(dgv, "医院代码", "HospitalDr", 100);
            AddDGVColumn(dgv, "接口类型", "InterfaceDr", 100);
            AddDGVColumn(dgv, "操作员编号", "OperatorNO", 120);
            AddDGVColumn(dgv, "操作员姓名", "OperatorName", 120);
            AddDGVColumn(dgv, "签到日期", "SignDate", 140);
            AddDGVColumn(dgv, "MAC", "Mac", 170);
            AddDGVColumn(dgv, "IP", "IP", 100);
            AddDGVColumn(dgv, "签到流水号", "SignNo", 130);
            AddDGVColumn(dgv, "Division", "Division", 100);
            AddDGVColumn(dgv, "操作时间", "CreateTime", 180);
        }


        /// <summary>
        /// 中药饮片目录 格式设置
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfChineseMedicine(DataGridView dgv)
        {
            // Clear runs before AutoGenerateColumns is switched off. As in the layouts that do it
            // the other way round, the order has no effect because no data is bound in between.
            dgv.Columns.Clear();
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "编码", "Code", 200);
            AddDGVColumn(dgv, "名称", "Name", 500);
            // This catalog reuses the general field names of the drug layout (DosageFormCode,
            // DosageFormName, CategoryCode, CategoryName, Specification) under headers that name
            // other things. The header text carries the meaning, and the data source must put each
            // value under these shared names.
            AddDGVColumn(dgv, "单复方标志", "DosageFormCode", 200);
            AddDGVColumn(dgv, "药用部位", "DosageFormName", 300);
            AddDGVColumn(dgv, "质量等级", "CategoryCode", 200);
            AddDGVColumn(dgv, "中草药年份", "CategoryName", 200);
            AddDGVColumn(dgv, "安全计量", "Specification", 200);
            AddDGVColumn(dgv, "更新时间", "UpdateTime", 180);
        }

        /// <summary>
        /// 中成药目录 格式设置
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfPreparation(DataGridView dgv)
        {
            // This layout has the same columns as the drug layout, minus Manufacturers, with
            // UpdateTime moved to fourth place. Since the order of Add calls is the display order,
            // that move shows on screen.
            dgv.Columns.Clear();//先清除表格列
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "编码", "Code", 300);//打印返回时：药品编码
            AddDGVColumn(dgv, "名称", "Name", 300);//打印返回时：药品名称
            AddDGVColumn(dgv, "批准文号", "ApprovalNO", 200);
            AddDGVColumn(dgv, "更新时间", "UpdateTime", 180);
            AddDGVColumn(dgv, "剂型", "DosageFormCode", 100);//打印返回时：药品剂型编码
            AddDGVColumn(dgv, "剂型名称", "DosageFormName", 120);//打印返回时：药品剂型
            AddDGVColumn(dgv, "规格", "Specification", 120);
            AddDGVColumn(dgv, "包装单位", "UnitOfPackag", 100);
            AddDGVColumn(dgv, "计价单位", "UnitOfValuation", 100);//打印返回时：p_unit    药品单位
            AddDGVColumn(dgv, "有效标志", "ValidFlag", 100);
            AddDGVCheckBoxColumn(dgv, "使用标志", "UseFlag", 100);
            AddDGVColumn(dgv, "特殊药品标志", "SpecialFlag", 120);
            AddDGVColumn(dgv, "限制标志", "LimitFlag", 100);
            AddDGVColumn(dgv, "限制范围", "LimitRange", 120);
            AddDGVColumn(dgv, "版本号", "VersionNO", 120);
        }

        /// <summary>
        /// 肿瘤形态学代码目录 格式设置
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfTumorMorphology(DataGridView dgv)
        {
            // Code and Name hold the record number and the morphology ID. CategoryCode and
            // CategoryName hold the creation and update times, again reusing the shared field
            // names under headers that redefine them.
            dgv.Columns.Clear();
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "唯一记录号", "Code", 300);
            AddDGVColumn(dgv, "肿瘤形态学ID", "Name", 200);
            AddDGVColumn(dgv, "肿瘤/细胞类型代码", "Connotation", 200);
            AddDGVColumn(dgv, "形态学分类代码", "DosageFormCode", 200);
            AddDGVColumn(dgv, "形态学分类", "DosageFormName", 200);
            AddDGVColumn(dgv, "数据创建时间", "CategoryCode", 200);
            AddDGVColumn(dgv, "数据更新时间", "CategoryName", 200);
            AddDGVColumn(dgv, "更新时间", "UpdateTime", 180);
            AddDGVColumn(dgv, "版本号", "VersionNO", 200);
            AddDGVColumn(dgv, "版本号名称", "VersionName", 400);
        }

        /// <summary>
        /// 中医疾病诊断目录 格式设置
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfChineseDiagnose(DataGridView dgv)
        {
            // This layout has eleven columns. The LocateCode/LocateName pair is added to the
            // shared catalog names, and the row ends with VersionNO and VersionName.
            dgv.Columns.Clear();//先清除表格列
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "中医疾病诊断ID", "Code", 300);
            AddDGVColumn(dgv, "疾病分类名称", "Name", 200);
            AddDGVColumn(dgv, "科别类目代码", "LocateCode", 200);
            AddDGVColumn(dgv, "科别类目名称", "LocateName", 300);
            AddDGVColumn(dgv, "专科系统分类目代码", "DosageFormCode", 200);
            AddDGVColumn(dgv, "专科系统分类目名称", "DosageFormName", 300);
            AddDGVColumn(dgv, "疾病分类代码", "CategoryCode", 200);
            AddDGVColumn(dgv, "疾病分类名称", "CategoryName", 300);
            AddDGVColumn(dgv, "更新时间", "UpdateTime", 180);
            AddDGVColumn(dgv, "版本号", "VersionNO", 200);
            AddDGVColumn(dgv, "版本号名称", "VersionName", 400);
        }

        /// <summary>
        /// 中医证候目录 格式设置
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfTCMSyndrome(DataGridView dgv)
        {
            // This layout uses the same eleven field names, in the same order and at the same
            // widths, as the Chinese-diagnosis layout; only the headers differ. A source built for
            // one grid binds to the other as well.
            dgv.Columns.Clear();//先清除表格列
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "中医证候ID", "Code", 300);
            AddDGVColumn(dgv, "证候类目名称", "Name", 200);
            AddDGVColumn(dgv, "证候类目代码", "LocateCode", 200);
            AddDGVColumn(dgv, "证候类目名称", "LocateName", 300);
            AddDGVColumn(dgv, "证候属性代码", "DosageFormCode", 200);
            AddDGVColumn(dgv, "证候属性", "DosageFormName", 300);
            AddDGVColumn(dgv, "证候分类代码", "CategoryCode", 200);
            AddDGVColumn(dgv, "证候分类名称", "CategoryName", 300);
            AddDGVColumn(dgv, "更新时间", "UpdateTime", 180);
            AddDGVColumn(dgv, "版本号", "VersionNO", 200);
            AddDGVColumn(dgv, "版本号名称", "VersionName", 400);
        }

        /// <summary>
        /// 门诊诊疗目录-国际统计ICPC分类编码对照表格式设置
        /// </summary>
        /// <param name="dgv"></param>
        public void SetICPCAdmReasonHeader(DataGridView dgv)
        {
            // StartDate and EndDate in this casing appear only in the two ICPC layouts. LimitRange
            // is reused here for the pooling-area column.
            dgv.Columns.Clear();//先清除表格列
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "门诊诊疗编码", "Code", 300);
            AddDGVColumn(dgv, "门诊诊疗名称", "Name", 200);
            AddDGVColumn(dgv, "ICD-10关联名称", "LocateName", 200);
            AddDGVColumn(dgv, "统筹区", "LimitRange", 300);
            AddDGVColumn(dgv, "诊疗类型", "CategoryCode", 200);
            AddDGVColumn(dgv, "生效时间", "StartDate", 180);
            AddDGVColumn(dgv, "失效时间", "EndDate", 180);
            AddDGVColumn(dgv, "版本号", "VersionNO", 200);
            AddDGVColumn(dgv, "版本号名称", "VersionName", 200);
        }

        /// <summary>
        /// 收费项目目录-国际统计ICPC分类编码对照表格式设置
        /// </summary>
        /// <param name="dgv"></param>
        public void SetICPCTreatmentHeader(DataGridView dgv)
        {
            // This layout uses the same nine field names as the previous one, except that
            // LocateCode takes the place of LocateName and CategoryCode moves ahead of LimitRange.
            dgv.Columns.Clear();//先清除表格列
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "收费项目代码", "Code", 300);
            AddDGVColumn(dgv, "收费项目名称", "Name", 200);
            AddDGVColumn(dgv, "ICPC编码", "LocateCode", 200);
            AddDGVColumn(dgv, "收费项目属性", "CategoryCode", 200);
            AddDGVColumn(dgv, "统筹区", "LimitRange", 300);
            AddDGVColumn(dgv, "生效时间", "StartDate", 180);
            AddDGVColumn(dgv, "失效时间", "EndDate", 180);
            AddDGVColumn(dgv, "版本号", "VersionNO", 200);
            AddDGVColumn(dgv, "版本号名称", "VersionName", 200);
        }

        /// <summary>
        /// 民族药目录 格式设置
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfEthnicMedicine(DataGridView dgv)
        {
            // This layout binds 47 fields under the snake-case names the center uses. Three are
            // 300 pixels wide and the other 44 are 200, for a total of 9700 pixels, so most
            // columns are only reached by scrolling or through DatagridviewColumnWidthAdaptation.
            dgv.Columns.Clear();//先清除表格列
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "医疗目录编码", "med_list_codg", 300);
            AddDGVColumn(dgv, "药品商品名", "drug_prodname", 200);
            AddDGVColumn(dgv, "通用名编号", "genname_codg", 200);
            AddDGVColumn(dgv, "药品通用名", "drug_genname", 300);
            AddDGVColumn(dgv, "民族药种类", "ethdrug_type", 200);
            AddDGVColumn(dgv, "化学名称", "chemname", 300);
            AddDGVColumn(dgv, "别名", "alis", 200);
            AddDGVColumn(dgv, "英文名称", "eng_name", 200);
            AddDGVColumn(dgv, "剂型", "dosform", 200);
            AddDGVColumn(dgv, "每次用量", "each_dos", 200);
            AddDGVColumn(dgv, "使用频次", "used_frqu", 200);
            AddDGVColumn(dgv, "国家药品编号", "nat_drug_no", 200);
            AddDGVColumn(dgv, "用法", "used_mtd", 200);
            AddDGVColumn(dgv, "成分", "ing", 200);
            AddDGVColumn(dgv, "性状", "chrt", 200);
            AddDGVColumn(dgv, "不良反应", "defs", 200);
            AddDGVColumn(dgv, "禁忌", "tabo", 200);
            AddDGVColumn(dgv, "注意事项", "mnan", 200);
            AddDGVColumn(dgv, "贮藏", "stog", 200);
            AddDGVColumn(dgv, "药品规格", "drug_spec", 200);
            AddDGVColumn(dgv, "计价单位类型", "prcunt_type", 200);
            AddDGVColumn(dgv, "非处方药标志", "otc_flag", 200);
            AddDGVColumn(dgv, "包装材质", "pacmatl", 200);
            AddDGVColumn(dgv, "包装规格", "pacspec", 200);
            AddDGVColumn(dgv, "最小使用单位", "min_useunt", 200);
            AddDGVColumn(dgv, "最小销售单位", "min_salunt", 200);
            AddDGVColumn(dgv, "说明书", "manl", 200);
            AddDGVColumn(dgv, "给药途径", "rute", 200);
            AddDGVColumn(dgv, "开始日期", "begndate", 200);
            AddDGVColumn(dgv, "结束日期", "enddate", 200);
            AddDGVColumn(dgv, "药理分类", "pham_type", 200);
            AddDGVColumn(dgv, "备注", "memo", 200);
            AddDGVColumn(dgv, "包装数量", "pac_cnt", 200);
            AddDGVColumn(dgv, "最小计量单位", "min_unt", 200);
            AddDGVColumn(dgv, "最小包装数量", "min_pac_cnt", 200);
            AddDGVColumn(dgv, "最小包装单位", "min_pacunt", 200);
            AddDGVColumn(dgv, "最小制剂单位", "min_prepunt", 200);
            AddDGVColumn(dgv, "药品有效期", "drug_expy", 200);
            AddDGVColumn(dgv, "功能主治", "efcc_atd", 200);
            AddDGVColumn(dgv, "最小计价单位", "min_prcunt", 200);
            AddDGVColumn(dgv, "五笔助记码", "wubi", 200);
            AddDGVColumn(dgv, "拼音助记码", "pinyin", 200);
            AddDGVColumn(dgv, "有效标志", "vali_flag", 200);
            AddDGVColumn(dgv, "唯一记录号", "rid", 200);
            AddDGVColumn(dgv, "数据创建时间", "crte_time", 200);
            AddDGVColumn(dgv, "数据更新时间", "updt_time", 200);
            AddDGVColumn(dgv, "创建人", "crter_id", 200);
        }
        /// <summary>
        /// Lays out the insurance catalog grid with 28 snake-case fields. From vali_flag to
        /// poolarea_no, the record-keeping fields come in exactly the same order as in the two
        /// correspondence layouts that follow.
        /// </summary>
        public void SetHeaderTextOfMedInsuCatalog(DataGridView dgv)
        {
            dgv.Columns.Clear();//先清除表格列
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "医保目录编码", "hilist_code", 300);
            AddDGVColumn(dgv, "医保目录名称", "hilist_name", 200);
            AddDGVColumn(dgv, "参保机构医保区划", "insu_admdvs", 150);
            AddDGVColumn(dgv, "开始日期", "begndate", 200);
            AddDGVColumn(dgv, "结束日期", "enddate", 200);
            AddDGVColumn(dgv, "医疗收费项目类别", "med_chrgitm_type", 180);
            AddDGVColumn(dgv, "收费项目等级", "chrgitm_lv", 180);
            AddDGVColumn(dgv, "限制使用标志", "lmt_used_flag", 180);
            AddDGVColumn(dgv, "目录类别", "list_type", 150);
            AddDGVColumn(dgv, "医疗使用标志", "med_use_flag", 150);
            AddDGVColumn(dgv, "生育使用标志", "matn_used_flag", 150);
            AddDGVColumn(dgv, "医保目录使用类别", "hilist_use_type", 180);
            AddDGVColumn(dgv, "限复方使用类型", "lmt_cpnd_type", 150);
            AddDGVColumn(dgv, "五笔助记码", "wubi", 180);
            AddDGVColumn(dgv, "拼音助记码", "pinyin", 180);
            AddDGVColumn(dgv, "备注", "memo", 200);
            AddDGVColumn(dgv, "有效标志", "vali_flag", 200);
            AddDGVColumn(dgv, "唯一记录号", "rid", 200);
            AddDGVColumn(dgv, "更新时间", "updt_time", 200);
            AddDGVColumn(dgv, "创建人", "crter_id", 200);
            AddDGVColumn(dgv, "创建人姓名", "crter_name", 200);
            AddDGVColumn(dgv, "创建时间", "crte_time", 200);
            AddDGVColumn(dgv, "创建机构", "crte_optins_no", 200);
            AddDGVColumn(dgv, "经办人", "opter_id", 200);
            AddDGVColumn(dgv, "经办人姓名", "opter_name", 200);
            AddDGVColumn(dgv, "经办时间", "opt_time", 200);
            AddDGVColumn(dgv, "经办机构", "optins_no", 150);
            AddDGVColumn(dgv, "统筹区", "poolarea_no", 150);
        }
        /// <summary>
        /// Lays out a 19-column grid that pairs med_list_codg with hilist_code. Its last twelve
        /// fields match the last twelve of the catalog layout one for one.
        /// </summary>
        public void SetHeaderTextOfMedInsuCorrespondence(DataGridView dgv)
        {
            dgv.Columns.Clear();//先清除表格列
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "医疗目录编码", "med_list_codg", 200);
            AddDGVColumn(dgv, "医保目录编码", "hilist_code", 200);
            AddDGVColumn(dgv, "目录类别", "list_type", 150);
            AddDGVColumn(dgv, "参保机构医保区划", "insu_admdvs", 150);
            AddDGVColumn(dgv, "开始日期", "begndate", 200);
            AddDGVColumn(dgv, "结束日期", "enddate", 200);
            AddDGVColumn(dgv, "备注", "memo", 300);
            AddDGVColumn(dgv, "有效标志", "vali_flag", 200);
            AddDGVColumn(dgv, "唯一记录号", "rid", 200);
            AddDGVColumn(dgv, "更新时间", "updt_time", 200);
            AddDGVColumn(dgv, "创建人", "crter_id", 200);
            AddDGVColumn(dgv, "创建人姓名", "crter_name", 200);
            AddDGVColumn(dgv, "创建时间", "crte_time", 200);
            AddDGVColumn(dgv, "创建机构", "crte_optins_no", 200);
            AddDGVColumn(dgv, "经办人", "opter_id", 200);
            AddDGVColumn(dgv, "经办人姓名", "opter_name", 200);
            AddDGVColumn(dgv, "经办时间", "opt_time", 200);
            AddDGVColumn(dgv, "经办机构", "optins_no", 150);
            AddDGVColumn(dgv, "统筹区", "poolarea_no", 150);
        }
        /// <summary>
        /// Lays out a 28-column grid whose first three columns describe the institution's own
        /// catalog entry, by number, list code and list name. The record-keeping fields at the end
        /// are the same twelve as in the other correspondence layout.
        /// </summary>
        public void SetHeaderTextOfMedInstCorrespondence(DataGridView dgv)
        {
            dgv.Columns.Clear();//先清除表格列
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "定点医药机构编号", "fixmedins_code", 200);
            AddDGVColumn(dgv, "定点医药机构目录编号", "medins_list_codg", 200);
            AddDGVColumn(dgv, "定点医药机构目录名称", "medins_list_name", 200);
            AddDGVColumn(dgv, "参保机构医保区划", "insu_admdvs", 200);
            AddDGVColumn(dgv, "目录类别", "list_type", 200);
            AddDGVColumn(dgv, "医疗目录编码", "med_list_codg", 200);
            AddDGVColumn(dgv, "开始日期", "begndate", 200);
            AddDGVColumn(dgv, "结束日期", "enddate", 200);
            AddDGVColumn(dgv, "批准文号", "aprvno", 200);
            AddDGVColumn(dgv, "剂型", "dosform", 200);
            AddDGVColumn(dgv, "除外内容", "exct_cont", 200);
            AddDGVColumn(dgv, "项目内涵", "item_cont", 200);
            AddDGVColumn(dgv, "计价单位", "prcunt", 200);
            AddDGVColumn(dgv, "规格", "spec", 200);
            AddDGVColumn(dgv, "包装规格", "pacspec", 200);
            AddDGVColumn(dgv, "备注", "memo", 200);
            AddDGVColumn(dgv, "有效标志", "vali_flag", 200);
            AddDGVColumn(dgv, "唯一记录号", "rid", 200);
            AddDGVColumn(dgv, "更新时间", "updt_time", 200);
            AddDGVColumn(dgv, "创建人", "crter_id", 200);
            AddDGVColumn(dgv, "创建人姓名", "crter_name", 200);
            AddDGVColumn(dgv, "创建时间", "crte_time", 200);
            AddDGVColumn(dgv, "创建机构", "crte_optins_no", 200);
            AddDGVColumn(dgv, "经办人", "opter_id", 200);
            AddDGVColumn(dgv, "经办人姓名", "opter_name", 200);
            AddDGVColumn(dgv, "经办时间", "opt_time", 200);
            AddDGVColumn(dgv, "经办机构", "optins_no", 150);
            AddDGVColumn(dgv, "统筹区", "poolarea_no", 150);
        }
        /// <summary>
        /// Price-limit layout with 20 columns. Before poolarea_no it adds tabname, which the
        /// catalog and correspondence layouts do not have.
        /// </summary>
        public void SetHeaderTextOfMedInsuFixedPrice(DataGridView dgv)
        {
            dgv.Columns.Clear();//先清除表格列
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "医保目录编码", "hilist_code", 300);
            AddDGVColumn(dgv, "医保目录限价类型", "hilist_lmtpric_type", 200);
            AddDGVColumn(dgv, "医保目录超限处理方式", "overlmt_dspo_way", 200);
            AddDGVColumn(dgv, "参保机构医保区划", "insu_admdvs", 200);
            AddDGVColumn(dgv, "开始日期", "begndate", 200);
            AddDGVColumn(dgv, "结束日期", "enddate", 200);
            AddDGVColumn(dgv, "医保目录定价上限金额", "hilist_pric_uplmt_amt", 200);
            AddDGVColumn(dgv, "有效标志", "vali_flag", 100);
            AddDGVColumn(dgv, "唯一记录号", "rid", 300);
            AddDGVColumn(dgv, "更新时间", "updt_time", 180);
            AddDGVColumn(dgv, "创建人", "crter_id", 110);
            AddDGVColumn(dgv, "创建人姓名", "crter_name", 150);
            AddDGVColumn(dgv, "创建时间", "crte_time", 180);
            AddDGVColumn(dgv, "创建机构", "crte_optins_no", 150);
            AddDGVColumn(dgv, "经办人", "opter_id", 110);
            AddDGVColumn(dgv, "经办人姓名", "opter_name", 150);
            AddDGVColumn(dgv, "经办时间", "opt_time", 180);
            AddDGVColumn(dgv, "经办机构", "optins_no", 150);
            AddDGVColumn(dgv, "表名", "tabname", 180);
            AddDGVColumn(dgv, "统筹区", "poolarea_no", 150);
        }

        /// <summary>
        /// selfpay_prop goes through a plain text column with no number format set, so a stored
        /// value such as 0.1 shows as 0.1 and not as a percentage. Like the price-limit layout,
        /// this one ends with tabname followed by poolarea_no.
        /// </summary>
        public void SetHeaderTextOfMedInsuFirstPayProportion(DataGridView dgv)
        {
            dgv.Columns.Clear();//先清除表格列
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "医保目录编码", "hilist_code", 220);
            AddDGVColumn(dgv, "医保目录自付比例人员类别", "selfpay_prop_psn_type", 210);
            AddDGVColumn(dgv, "目录自付比例类别", "selfpay_prop_type", 180);
            AddDGVColumn(dgv, "参保机构医保区划", "insu_admdvs", 150);
            AddDGVColumn(dgv, "开始日期", "begndate", 180);
            AddDGVColumn(dgv, "结束日期", "enddate", 180);
            AddDGVColumn(dgv, "自付比例", "selfpay_prop", 110);
            AddDGVColumn(dgv, "有效标志", "vali_flag", 110);
            AddDGVColumn(dgv, "唯一记录号", "rid", 250);
            AddDGVColumn(dgv, "更新时间", "updt_time", 180);
            AddDGVColumn(dgv, "创建人", "crter_id", 100);
            AddDGVColumn(dgv, "创建人姓名", "crter_name", 150);
            AddDGVColumn(dgv, "创建时间", "crte_time", 180);
            AddDGVColumn(dgv, "创建机构", "crte_optins_no", 200);
            AddDGVColumn(dgv, "经办人", "opter_id", 200);
            AddDGVColumn(dgv, "经办人姓名", "opter_name", 150);
            AddDGVColumn(dgv, "经办时间", "opt_time", 180);
            AddDGVColumn(dgv, "经办机构", "optins_no", 150);
            AddDGVColumn(dgv, "表名", "tabname", 180);
            AddDGVColumn(dgv, "统筹区", "poolarea_no", 150);
        }

        /// <summary>
        /// Six columns for the institution list. AutoGenerateColumns is left untouched here, so the
        /// grid's current setting decides whether unlisted source fields also get columns.
        /// </summary>
        public void SetHeaderTextOfMedicalInstitution(DataGridView dgv)
        {
            dgv.Columns.Clear();//先清除表格列
            AddDGVColumn(dgv, "定点医药机构编号", "fixmedins_code", 180);
            AddDGVColumn(dgv, "定点医药机构名称", "fixmedins_name", 400);
            AddDGVColumn(dgv, "统一社会信用代码", "uscc", 200);
            AddDGVColumn(dgv, "定点医疗服务机构类型", "fixmedins_type", 200);
            AddDGVColumn(dgv, "医院等级", "hosp_lv", 100);
            AddDGVColumn(dgv, "除外内容", "exp_content", 200);
        }

        /// <summary>
        /// 字典界面 格式设置
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfDictionary(DataGridView dgv)
        {
            dgv.Columns.Clear();//先清除表格列
            dgv.AutoGenerateColumns = false;
            // descripts, the widest column at 500 pixels, is the same field name the combo-box
            // helper uses as DisplayMember. CreateDate and CreateTime are bound as two separate
            // fields.
            AddDGVColumn(dgv, "大类", "insuCode", 120);
            AddDGVColumn(dgv, "编码", "code", 120);
            AddDGVColumn(dgv, "名称", "descripts", 500);
            AddDGVColumn(dgv, "查找码", "pinyinSearchCode", 200);
            AddDGVColumn(dgv, "更新日期", "CreateDate", 150);
            AddDGVColumn(dgv, "更新时间", "CreateTime", 150);
        }

        /// <summary>
        /// 医疗服务项目目录售价&挂网基准价 格式设置
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfMedicalService(DataGridView dgv)
        {
            dgv.Columns.Clear();//先清除表格列
            // This layout does not set AutoGenerateColumns. ChargeStandards and CeilingPrice carry
            // the two price columns, reusing general field names under specific headers.
            AddDGVColumn(dgv, "编码", "Code", 300);//打印返回 医院诊疗项目代码
            AddDGVColumn(dgv, "名称", "Name", 300);//打印返回 医院诊疗项目名称
            AddDGVColumn(dgv, "说明", "Instructions", 200);
            AddDGVColumn(dgv, "除外内容", "ExceptContent", 200);
            AddDGVColumn(dgv, "项目内涵", "Connotation", 200);//打印返回备注 （医保审核目录用）
            AddDGVColumn(dgv, "非公立二级价格", "ChargeStandards", 250);
            AddDGVColumn(dgv, "非公立三级价格", "CeilingPrice", 250);
            AddDGVColumn(dgv, "计价单位", "UnitOfValuation", 100);
            AddDGVColumn(dgv, "规格", "Specification", 120);
            AddDGVColumn(dgv, "收费等级", "ChargeItemLevel", 100);
            AddDGVColumn(dgv, "收费等级名称", "ChargeItemLevelName", 160);
            AddDGVColumn(dgv, "更新时间", "UpdateTime", 180);
            AddDGVColumn(dgv, "限制标志", "LimitFlag", 100);
            AddDGVColumn(dgv, "限制范围", "LimitRange", 120);
            AddDGVColumn(dgv, "版本号", "VersionNO", 120);
        }
        /// <summary>
        /// 医用耗材目录 格式设置
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfMaterials(DataGridView dgv)
        {
            dgv.Columns.Clear();//先清除表格列
            dgv.AutoGenerateColumns = false;
            // This layout binds the same sixteen fields as the drug layout, in the same order.
            // Only the widths of DosageFormCode, UnitOfPackag, UnitOfValuation, LimitFlag and
            // LimitRange differ, so one data shape can feed both grids. Unlike the drug layout,
            // this one turns AutoGenerateColumns off.
            AddDGVColumn(dgv, "编码", "Code", 300);//打印返回时：药品编码
            AddDGVColumn(dgv, "名称", "Name", 300);//打印返回时：药品名称
            AddDGVColumn(dgv, "批准文号", "ApprovalNO", 200);
            AddDGVColumn(dgv, "剂型", "DosageFormCode", 100);//打印返回时：药品剂型编码
            AddDGVColumn(dgv, "剂型名称", "DosageFormName", 120);//打印返回时：药品剂型
            AddDGVColumn(dgv, "规格", "Specification", 120);
            AddDGVColumn(dgv, "包装单位", "UnitOfPackag", 120);
            AddDGVColumn(dgv, "计价单位", "UnitOfValuation", 120);//打印返回时：p_unit    药品单位
            AddDGVColumn(dgv, "有效标志", "ValidFlag", 100);
            AddDGVCheckBoxColumn(dgv, "使用标志", "UseFlag", 100);
            AddDGVColumn(dgv, "特殊药品标志", "SpecialFlag", 120);
            AddDGVColumn(dgv, "更新时间", "UpdateTime", 180);
            AddDGVColumn(dgv, "限制标志", "LimitFlag", 100);
            AddDGVColumn(dgv, "限制范围", "LimitRange", 100);
            AddDGVColumn(dgv, "生产厂家", "Manufacturers", 120);
            AddDGVColumn(dgv, "版本号", "VersionNO", 120);
        }

        /// <summary>
        /// 诊断目录 格式设置
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfDiagnose(DataGridView dgv)
        {
            dgv.Columns.Clear();//先清除表格列
            dgv.AutoGenerateColumns = false;
            // A two-column Code/Name layout. SetAdmdvsData binds the same two field names at
            // different widths.
            AddDGVColumn(dgv, "编码", "Code", 200);
            AddDGVColumn(dgv, "名称", "Name", 500);
        }
        /// <summary>
        /// 医院目录对照-页面装载模板
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfMapping_HisDirectory(DataGridView dgv)
        {
            dgv.Columns.Clear();//先清除表格列
            dgv.AutoGenerateColumns = false;
            // tind comes first as a narrow 50-pixel column. The hospital-side fields itemCode and
            // itemDesc sit directly left of the center-side insuCode and insuName, with flag
            // showing the mapping state right after them.
            AddDGVColumn(dgv, "序号", "tind", 50);
            AddDGVColumn(dgv, "医院编码", "itemCode", 150);
            AddDGVColumn(dgv, "医院名称", "itemDesc", 200);
            AddDGVColumn(dgv, "中心编码", "insuCode", 250);
            AddDGVColumn(dgv, "中心名称", "insuName", 200);
            AddDGVColumn(dgv, "对照状态", "flag", 80);
            AddDGVColumn(dgv, "规格", "spec", 200);
            AddDGVColumn(dgv, "单位", "itemUnitDesc", 70);
            AddDGVColumn(dgv, "批准文号", "pprovalNo", 200);
            AddDGVColumn(dgv, "厂家", "manfDesc", 200);
            AddDGVColumn(dgv, "价格", "itemPrice", 200);
        }
        /// <summary>
        /// 结算列表 格式设置
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfSettlList(DataGridView dgv)
        {
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            // This layout has 31 columns, and nearly all the amount columns are 120 pixels wide.
            // No number format is set on them, so amounts appear exactly as the source's values
            // convert to text.
            AddDGVColumn(dgv, "医保编号", "PersonnelNO", 150);
            AddDGVColumn(dgv, "结算编号", "SettlementID", 150);
            AddDGVColumn(dgv, "就诊号", "MdtrtID", 150);
            AddDGVColumn(dgv, "姓名", "PatientName", 100);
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
            AddDGVColumn(dgv, "参保地", "insuplc_admdvs", 120);
            AddDGVColumn(dgv, "MSGID", "MSGID", 120);
            AddDGVColumn(dgv, "HIS就诊号", "AdmID", 120);
        }
        /// <summary>
        /// 生成对账文件-页面装载模板
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfCheck(DataGridView dgv)
        {
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            // This layout mixes snake-case fields (medfee_sumamt, fund_pay_sumamt, acct_pay) with
            // PascalCase ones (CivilserviceAllowancePay, MedicalAssistPay and others). The bound
            // rows must provide both naming styles side by side.
            AddDGVColumn(dgv, "医疗费总额", "medfee_sumamt", 150);
            AddDGVColumn(dgv, "统筹基金支付总额", "fund_pay_sumamt", 200);
            AddDGVColumn(dgv, "个人账户支付金额", "acct_pay", 200);
            AddDGVColumn(dgv, "定点医药机构结算笔数", "fixmedins_setl_cnt", 280);
            AddDGVColumn(dgv, "公务员补助金额", "CivilserviceAllowancePay", 150);
            AddDGVColumn(dgv, "医疗救助金额", "MedicalAssistPay", 150);
            AddDGVColumn(dgv, "共济账户支付金额", "AccountMutualAidAmount", 150);
            AddDGVColumn(dgv, "企业补充医疗金额", "EnterpriseSupplementPay", 150);
            AddDGVColumn(dgv, "职工大额医疗金额", "LargeExpensesSupplementPay", 150);
            AddDGVColumn(dgv, "清算类别", "clr_type", 100);
            AddDGVColumn(dgv, "接口ID", "Interface_dr", 80);
            AddDGVColumn(dgv, "结算经办机构", "setl_optins", 180);
            AddDGVColumn(dgv, "险种", "insutype", 100);
        }
        /// <summary>
        /// 从中心获取对账文件-页面装载模板
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfClearing(DataGridView dgv)
        {
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            // medfee_sumamt gets only 80 pixels while several other amounts get 300. Long values
            // in it are cut off unless the sizing mode is changed, for example by
            // DatagridviewColumnWidthAdaptation.
            AddDGVColumn(dgv, "医疗费总额", "medfee_sumamt", 80);
            AddDGVColumn(dgv, "统筹基金支付总额", "fund_appy_sum", 200);
            AddDGVColumn(dgv, "统筹医保认可费用总额", "med_sumfee", 300);
            AddDGVColumn(dgv, "个人账户支付金额", "acct_pay", 300);
            AddDGVColumn(dgv, "现金支付金额", "cash_payamt", 300);
            AddDGVColumn(dgv, "清算人次", "psntime", 100);
            AddDGVColumn(dgv, "清算方式", "clr_way", 120);
            AddDGVColumn(dgv, "清算类别", "clr_type", 120);
            AddDGVColumn(dgv, "接口ID", "Interface_dr", 80);
        }
        /// <summary>
        /// 清算费用明细
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfClearingData(DataGridView dgv)
        {
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            // This layout has sixteen PascalCase fields. InterfaceDr is the first column here,
            // while the two other clearing layouts put their Interface_dr field last.
            AddDGVColumn(dgv, "接口ID", "InterfaceDr", 80);
            AddDGVColumn(dgv, "清算ID", "ApplyID", 200);
            AddDGVColumn(dgv, "发生时间", "OccurTime", 200);
            AddDGVColumn(dgv, "清算类别", "ClrType", 200);
            AddDGVColumn(dgv, "清算方式", "ClrWay", 100);
            AddDGVColumn(dgv, "清算年月", "ClearYearMonth", 100);
            AddDGVColumn(dgv, "清算人次", "PersonTime", 120);
            AddDGVColumn(dgv, "总金额", "Sumamt", 120);
            AddDGVColumn(dgv, "医保认可金额", "MedAcceptSumamt", 120);
            AddDGVColumn(dgv, "基金支付金额", "FundPay", 120);
            AddDGVColumn(dgv, "现金支付金额", "CashPay", 120);
            AddDGVColumn(dgv, "账户支付金额", "AccountPay", 120);
            AddDGVColumn(dgv, "开始时间", "Begndate", 120);
            AddDGVColumn(dgv, "截止时间", "Enddate", 120);
            AddDGVColumn(dgv, "有效标志", "ValidFlag", 120);
            AddDGVColumn(dgv, "经办人", "Operator", 120);

        }

        /// <summary>
        /// 医保回退对账表格设置
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfOthPlcCheck(DataGridView dgv)
        {
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            // BillType, SettlementID, MdtrtID and PersonnelNO are the same field names the HIS
            // settlement-record layout binds, so rows of the same shape fill the matching columns
            // in both grids.
            AddDGVColumn(dgv, "人员姓名", "PatientName", 120);
            AddDGVColumn(dgv, "人员编号", "PersonnelNO", 200);
            AddDGVColumn(dgv, "险种", "InsuranceType", 120);
            AddDGVColumn(dgv, "人员类别", "PersonType", 120);
            AddDGVColumn(dgv, "医疗费总额", "Sumamt", 180);
            AddDGVColumn(dgv, "基金支付总额", "FundPaySumamt", 200);
            AddDGVColumn(dgv, "个人账户支付", "AccountPaySumamt", 200);
            AddDGVColumn(dgv, "就诊结算时间", "SettlementTime", 300);
            AddDGVColumn(dgv, "交易类型", "BillType", 100);
            AddDGVColumn(dgv, "就诊顺序号", "MdtrtID", 200);
            AddDGVColumn(dgv, "结算流水号", "SettlementID", 200);
            AddDGVColumn(dgv, "参保地", "insuplc_admdvs", 120);

        }
        /// <summary>
        /// 生成HIS对账文件-页面装载模板
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfHisSettlRec(DataGridView dgv)
        {
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            // MdtrtID appears here under a registration-number header and under a visit-sequence
            // header in the previous layout. The field name, not the header, decides which value
            // lands in a column.
            AddDGVColumn(dgv, "就诊ID", "AdmID", 80);
            AddDGVColumn(dgv, "姓名", "PatientName", 100);
            AddDGVColumn(dgv, "医保登记号", "MdtrtID", 200);
            AddDGVColumn(dgv, "结算ID", "SettlementID", 200);
            AddDGVColumn(dgv, "医保个人编号", "PersonnelNO", 200);
            AddDGVColumn(dgv, "结算时间", "SettlementTime", 180);
            AddDGVColumn(dgv, "总费用", "Sumamt", 120);
            AddDGVColumn(dgv, "账户支付", "AccountPaySumamt", 80);
            AddDGVColumn(dgv, "现金支付", "PersonCashPay", 80);
            AddDGVColumn(dgv, "有效标志", "ValidFlag", 80);
            AddDGVColumn(dgv, "单据类型", "BillType", 80);
        }
        /// <summary>
        /// 生成中心对账文件-页面装载模板
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfDgvCenterSetlRec(DataGridView dgv)
        {
            dgv.Columns.Clear();
            // AutoGenerateColumns is left as the grid has it. sn and stmt_rslt are both 50 pixels
            // wide, so longer values in them are cut off unless the sizing mode changes.
            AddDGVColumn(dgv, "序号", "sn", 50);
            AddDGVColumn(dgv, "个人编号", "psn_no", 200);
            AddDGVColumn(dgv, "医保就诊号", "mdtrt_id", 200);
            AddDGVColumn(dgv, "结算ID", "setl_id", 200);
            AddDGVColumn(dgv, "报文ID", "msgid", 200);
            AddDGVColumn(dgv, "结果", "stmt_rslt", 50);
            AddDGVColumn(dgv, "退费结算标志", "refd_setl_flag", 120);
            AddDGVColumn(dgv, "备注", "memo", 200);
            AddDGVColumn(dgv, "总费用", "medfee_sumamt", 120);
            AddDGVColumn(dgv, "基金支付", "fund_pay_sumamt", 120);
            AddDGVColumn(dgv, "账户支付", "acct_pay", 120);

        }
        /// <summary>
        /// Lays out a two-column Code/Name grid. The widths of 150 and 300 differ from the
        /// diagnosis layout's 200 and 500 for the same two field names.
        /// </summary>
        public void SetAdmdvsData(DataGridView dgv)
        {
            dgv.Columns.Clear();//先清除表格列
            dgv.AutoGenerateColumns = false;
            AddDGVColumn(dgv, "编码", "Code", 150);
            AddDGVColumn(dgv, "名称", "Name", 300);
        }
        /// <summary>
        /// 表格列宽自适应
        /// </summary>
        /// <param name="dgv"></param>
        public void DatagridviewColumnWidthAdaptation(DataGridView dgv)
        {
            // count adds up the content-fitted widths of all columns so the total can be compared
            // with the grid's width afterwards.
            int count = 0;
            // This also turns AutoGenerateColumns off. Data bound after this call adds no columns
            // for fields that no column binds.
            dgv.AutoGenerateColumns = false;

            // Columns are visited in collection index order. Visible is not checked, so a hidden
            // column's fitted width is still added to count.
            for (int i = 0; i < dgv.Columns.Count; i++)
            {
                // AllCells measures the header and the cell of every row, so the result depends on
                // the data already bound. On an empty grid only each header's text sets the width,
                // and on a large table every row is measured.
                dgv.AutoResizeColumn(i, DataGridViewAutoSizeColumnMode.AllCells);  //依次基于单元格内容设置当前列的宽度

                // Example: columns fitted to 100, 150 and 200 pixels give a count of 450.
                count += dgv.Columns[i].Width;  //统计所有列的总宽度

            }
            //如果大于当前datagridview的宽度，那么就给它显示水平滚动条，放置折行.否则让它填充datagridview的宽度，让每一列平均分配
            if (count > dgv.Size.Width)
            {
                // With a count of 450 and a grid 400 pixels wide, this branch runs. DisplayedCells
                // keeps each column sized to the rows now on screen, and the extra width scrolls
                // horizontally. dgv.Size.Width is the control's outer width, which includes
                // borders, the row-header column and any vertical scroll bar, not just the room
                // left for data columns.
                dgv.AutoSizeColumnsMode =
                    DataGridViewAutoSizeColumnsMode.DisplayedCells;
            }
            else
            {
                // With a count of 450 and a 600-pixel grid, Fill is chosen. The widths measured
                // above are replaced by shares of the available width based on each column's
                // FillWeight. This class never sets FillWeight, so the default weights are equal
                // and the columns split the space evenly, within each column's MinimumWidth.
                dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            }
            // Refresh repaints the grid at once, so the new sizing mode is visible without waiting
            // for the next paint.
            dgv.Refresh();
        }


        /// <summary>
        /// 普通门特违规规则项目 格式设置
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfPAIPAVolaItem(DataGridView dgv)
        {
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            // A single 500-pixel rule_name column, with both header strips hidden below, makes the
            // grid read as a plain list of rule names.
            AddDGVColumn(dgv, "规则名称", "rule_name", 500);
            // Columns.Clear does not reset ColumnHeadersVisible or RowHeadersVisible. No method
            // here turns column headers back on, and only SetHeaderTextOfHistoryPrescription turns
            // row headers back on, so a grid reused after this layout keeps its headers hidden.
            dgv.ColumnHeadersVisible = false;
            dgv.RowHeadersVisible = false;
        }

        /// <summary>
        /// 普通门特违规详情信息
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfPAIPAVolaDetailDtos(DataGridView dgv)
        {
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "医保就诊号", "mdtrt_id", 200);
            AddDGVColumn(dgv, "违规明细标识", "jrd_id", 300);
            AddDGVColumn(dgv, "处方(医嘱)标识", "rx_id", 120);
            AddDGVColumn(dgv, "参保人标识", "patn_id", 200);
            AddDGVColumn(dgv, "违规金额", "vola_amt", 200);
            AddDGVColumn(dgv, "违规明细类型", "vola_item_type", 120);
            // Row headers are hidden, but column headers are left in whatever state the grid
            // already had.
            dgv.RowHeadersVisible = false;
        }
        /// <summary>
        /// 医保历史处方查询
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfHistoryPrescription(DataGridView dgv)
        {
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            AddDGVColumn(dgv, "医保目录编码", "hilist_code", 200);
            AddDGVColumn(dgv, "医保目录名称", "hilist_name", 300);
            AddDGVColumn(dgv, "目录类别", "hilist_type", 120);
            AddDGVColumn(dgv, "费用发生时间", "fee_ocur_time", 150);
            AddDGVColumn(dgv, "数量", "cnt", 200);
            AddDGVColumn(dgv, "规格", "spec", 150);
            AddDGVColumn(dgv, "剂型", "dosform", 150);
            AddDGVColumn(dgv, "是否结算标志", "setl_falg", 80);
            // Row headers are switched on explicitly here, which undoes a false value left by one
            // of the two violation layouts if the same grid was used for them.
            dgv.RowHeadersVisible = true;
        }

        /// <summary>
        /// 药品通道人员基本信息
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfChannelBasicInfo(DataGridView dgv)
        {
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            // psn_cert_type keeps snake case while the fields around it use PascalCase. The source
            // must name each field exactly as it is written in this layout.
            AddDGVColumn(dgv, "人员编号", "PsnNo", 80);
            AddDGVColumn(dgv, "人员名称", "Name", 80);
            AddDGVColumn(dgv, "证件类型", "psn_cert_type", 50);
            AddDGVColumn(dgv, "证件号码", "CardID", 100);
            AddDGVColumn(dgv, "申请日期", "CreateDate", 120);
            AddDGVColumn(dgv, "开始日期", "BegnDate", 120);
            AddDGVColumn(dgv, "结束日期", "EndDate", 120);
            AddDGVColumn(dgv, "状态", "iResult", 60);
            AddDGVColumn(dgv, "流水号", "InsuSerNo", 200);
        }

        /// <summary>
        /// 药品通道药品信息
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfChannelInsuInfo(DataGridView dgv)
        {
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            // Only two columns: the center's drug item code and name.
            AddDGVColumn(dgv, "中心药品项目编码", "InsuCode", 200);
            AddDGVColumn(dgv, "中心药品项目名称", "InsuName", 300);
        }

        /// <summary>
        /// 医院机构信息
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfChannelOrgInfo(DataGridView dgv)
        {
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            // Code and Name again, plus InsuranceArea for the pooling region.
            AddDGVColumn(dgv, "医疗机构编码", "Code", 200);
            AddDGVColumn(dgv, "医疗机构名称", "Name", 300);
            AddDGVColumn(dgv, "统筹区域", "InsuranceArea", 100);
        }
        /// <summary>
        /// 通道管理 HIS登记记录
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfHISRegister(DataGridView dgv)
        {
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            // Widths here do not follow the expected content: patName gets 80 pixels while patSex
            // gets 300. DatagridviewColumnWidthAdaptation can fit them to the data once it is
            // bound.
            AddDGVColumn(dgv, "ID", "id", 80);
            AddDGVColumn(dgv, "就诊PatID", "patID", 300);
            AddDGVColumn(dgv, "就诊AdmID", "admID", 300);
            AddDGVColumn(dgv, "姓名", "patName", 80);
            AddDGVColumn(dgv, "性别", "patSex", 300);
            AddDGVColumn(dgv, "接诊科室", "loc", 250);
            AddDGVColumn(dgv, "接诊医生", "doc", 250);
            AddDGVColumn(dgv, "接诊时间", "dateTime", 250);
            AddDGVColumn(dgv, "处方编号", "prescNo", 250);

        }
        /// <summary>
        /// 通道管理 HIS处方费用记录
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfHISPrescFee(DataGridView dgv)
        {
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            // Code-then-name pairs such as medcWayCodg/medcWayDscr and usedFrquCodg/usedFrquName,
            // together with drugCnt, drugDosunt, drugTotlcnt, sinDoscnt and hospApprFlag, reappear
            // under the same names in the prescription-detail layout. The columns the two grids
            // share fill from the same source fields.
            AddDGVColumn(dgv, "名称", "medDesc", 80);
            AddDGVColumn(dgv, "药品类别", "medCat", 300);
            AddDGVColumn(dgv, "通用名", "drugGenname", 300);
            AddDGVColumn(dgv, "剂型名称", "drugDosform", 80);
            AddDGVColumn(dgv, "规格", "drugSpec", 300);
            AddDGVColumn(dgv, "用法编码", "medcWayCodg", 250);
            AddDGVColumn(dgv, "用法名称", "medcWayDscr", 250);
            AddDGVColumn(dgv, "数量", "drugCnt", 250);
            AddDGVColumn(dgv, "药品剂量单位", "drugDosunt", 250);
            AddDGVColumn(dgv, "总量", "drugTotlcnt", 250);
            AddDGVColumn(dgv, "总量单位", "drugTotlcntEmp", 250);
            AddDGVColumn(dgv, "剂量", "sinDoscnt", 250);
            AddDGVColumn(dgv, "剂量单位", "sinDosunt", 250);
            AddDGVColumn(dgv, "给药方法编码", "usedFrquCodg", 250);
            AddDGVColumn(dgv, "给药方法名称", "usedFrquName", 250);
            AddDGVColumn(dgv, "医院审批标志", "hospApprFlag", 250);
        }
        /// <summary>
        /// 通道管理 处方信息上传 
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfPresUploadInfo(DataGridView dgv)
        {
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            // ID comes first as the record key and a status column second. The undo columns from
            // UndrCode through UndoTime appear in no other layout.
            AddDGVColumn(dgv, "记录ID", "ID", 80);
            AddDGVColumn(dgv, "状态", "RxStasName", 80);
            AddDGVColumn(dgv, "医保就诊ID", "MdtrtID", 200);
            AddDGVColumn(dgv, "HIS就诊号", "Adm_Dr", 200);
            AddDGVColumn(dgv, "医保处方编号", "HiRxno", 180);
            AddDGVColumn(dgv, "处方追溯码", "RxTraceCode", 300);
            AddDGVColumn(dgv, "姓名", "PatnName", 250);
            AddDGVColumn(dgv, "证件号码", "Certno", 250);
            AddDGVColumn(dgv, "医疗机构编号", "FixmedinsCode", 250);
            AddDGVColumn(dgv, "开方医保医师代码", "DrCode", 250);
            AddDGVColumn(dgv, "证件类型", "PsnCertType", 250);
            AddDGVColumn(dgv, "开方医师姓名", "PrscDrName", 250);
            AddDGVColumn(dgv, "审方药师科室名称", "PharDeptName", 250);
            AddDGVColumn(dgv, "审方药师姓名", "PharName", 250);
            AddDGVColumn(dgv, "医疗机构药师审方时间", "PharChkTime", 250);
            AddDGVColumn(dgv, "发生时间", "OccurTime", 250);
            AddDGVColumn(dgv, "医保处方状态编码", "RxStasCodg", 250);
            AddDGVColumn(dgv, "医保处方状态名称", "RxStasName", 250);
            AddDGVColumn(dgv, "撤销医师的医保医师代码", "UndrCode", 250);
            AddDGVColumn(dgv, "撤销医师姓名", "UndoDrName", 250);
            AddDGVColumn(dgv, "撤销医师证件类型", "UndoDrCertType", 250);
            AddDGVColumn(dgv, "撤销医师证件号码", "UndoDrCertno", 250);
            AddDGVColumn(dgv, "撤销原因描述", "UndoRea", 250);
            AddDGVColumn(dgv, "撤销时间", "UndoTime", 250);

        }
        /// <summary>
        /// 通道管理 已上传信息查询
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfPresUploadProcessInfo(DataGridView dgv)
        {
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            // This layout matches the upload layout column for column through OccurTime, except
            // that the second column binds Upload. It then ends with RxStasName and leaves out the
            // status-code and undo columns.
            AddDGVColumn(dgv, "记录ID", "ID", 80);
            AddDGVColumn(dgv, "状态", "Upload", 80);
            AddDGVColumn(dgv, "医保就诊ID", "MdtrtID", 200);
            AddDGVColumn(dgv, "HIS就诊号", "Adm_Dr", 200);
            AddDGVColumn(dgv, "医保处方编号", "HiRxno", 180);
            AddDGVColumn(dgv, "处方追溯码", "RxTraceCode", 300);
            AddDGVColumn(dgv, "姓名", "PatnName", 250);
            AddDGVColumn(dgv, "证件号码", "Certno", 250);
            AddDGVColumn(dgv, "医疗机构编号", "FixmedinsCode", 250);
            AddDGVColumn(dgv, "开方医保医师代码", "DrCode", 250);
            AddDGVColumn(dgv, "证件类型", "PsnCertType", 250);
            AddDGVColumn(dgv, "开方医师姓名", "PrscDrName", 250);
            AddDGVColumn(dgv, "审方药师科室名称", "PharDeptName", 250);
            AddDGVColumn(dgv, "审方药师姓名", "PharName", 250);
            AddDGVColumn(dgv, "医疗机构药师审方时间", "PharChkTime", 250);
            AddDGVColumn(dgv, "发生时间", "OccurTime", 250);
            AddDGVColumn(dgv, "医保处方状态名称", "RxStasName", 250);

        }
        /// <summary>
        /// 通道管理 处方审核结果上传
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfPresPresAuditResults(DataGridView dgv)
        {
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            // rxChkStasCodg and rxChkStasName form the code/name pair for the audit status, and
            // the pharmacist's name and code close the row.
            AddDGVColumn(dgv, "医保处方编号", "hiRxno", 100);
            AddDGVColumn(dgv, "处方审核状态代码", "rxChkStasCodg", 100);
            AddDGVColumn(dgv, "处方审核状态", "rxChkStasName", 200);
            AddDGVColumn(dgv, "处方审核意见", "rxChkOpnn", 180);
            AddDGVColumn(dgv, "处方审核时间", "rxChkTime", 300);
            AddDGVColumn(dgv, "医保药师姓名", "pharName", 80);
            AddDGVColumn(dgv, "医保药师代码", "pharCode", 200);
        }
        /// <summary>
        /// 处方基础信息
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfPresPresCheckInfo(DataGridView dgv)
        {
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            // Fourteen columns, the last eight at 70 pixels, so longer values such as diagnosis
            // names are cut off until the columns are resized.
            AddDGVColumn(dgv, "HIS处方号", "HospRxno", 80);
            AddDGVColumn(dgv, "医保处方号", "HiRxno", 80);
            AddDGVColumn(dgv, "医保就诊ID", "MdtrtId", 100);
            AddDGVColumn(dgv, "人员名称", "PatnName", 200);
            AddDGVColumn(dgv, "人员证件类型", "PsnCertType", 100);
            AddDGVColumn(dgv, "证件号码", "Certno", 100);
            AddDGVColumn(dgv, "医疗类别", "MedType", 70);
            AddDGVColumn(dgv, "住院/门诊号", "IptOtpNo", 70);
            AddDGVColumn(dgv, "开方科室名称", "PrscDeptName", 70);
            AddDGVColumn(dgv, "开方医师姓名", "prscDrName", 70);
            AddDGVColumn(dgv, "就诊时间", "MdtrtTime", 70);
            AddDGVColumn(dgv, "主诊断代码", "MaindiagCode", 70);
            AddDGVColumn(dgv, "主诊断名称", "MaindiagName", 70);
            AddDGVColumn(dgv, "医疗费总额", "MedfeeSumamt", 70);
        }
        /// <summary>
        /// 处方明细上传 处方数据交互信息
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfPresDataInfo(DataGridView dgv)
        {
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            // Ten fields of the prescription record, ending with the validity pair valiDays and
            // valiEndTime.
            AddDGVColumn(dgv, "医保处方号", "hiRxno", 80);
            AddDGVColumn(dgv, "定点医疗机构编号", "fixmedinsCode", 100);
            AddDGVColumn(dgv, "定点医疗机构名称", "fixmedinsName", 200);
            AddDGVColumn(dgv, "长期处方标志", "longRxFlag", 100);
            AddDGVColumn(dgv, "开方时间", "prscTime", 100);
            AddDGVColumn(dgv, "医保处方状态名称", "rxStasName", 70);
            AddDGVColumn(dgv, "处方类别名称", "rxTypeName", 70);
            AddDGVColumn(dgv, "医保处方使用状态名称", "rxUsedStasName", 70);
            AddDGVColumn(dgv, "处方有效天数", "valiDays", 70);
            AddDGVColumn(dgv, "有效截止时间", "valiEndTime", 70);

        }
        /// <summary>
        /// 处方明细上传 处方签字笔信息上传
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfPresDetlListInfo(DataGridView dgv)
        {
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            // This layout has 36 detail fields, 31 of them 70 pixels wide. tcmdrugTypeName is
            // added before tcmdrugTypeCode, the reverse of the code-then-name order used by the
            // other pairs in this layout.
            AddDGVColumn(dgv, "医疗目录编码", "medListCodg", 80);
            AddDGVColumn(dgv, "定点医药机构目录编号", "fixmedinsHilistId", 100);
            AddDGVColumn(dgv, "医疗机构制剂标志", "hospPrepFlag", 200);
            AddDGVColumn(dgv, "处方项目分类代码", "rxItemTypeCode", 100);
            AddDGVColumn(dgv, "处方项目分类名称", "rxItemTypeName", 100);
            AddDGVColumn(dgv, "中药类别名称", "tcmdrugTypeName", 70);
            AddDGVColumn(dgv, "中药类别代码", "tcmdrugTypeCode", 70);
            AddDGVColumn(dgv, "草药脚注", "tcmherbFoote", 70);
            AddDGVColumn(dgv, "药物类型代码", "mednTypeCode", 70);
            AddDGVColumn(dgv, "药物类型名称", "mednTypeName", 70);
            AddDGVColumn(dgv, "主要用药标志", "mainMedcFlag", 70);
            AddDGVColumn(dgv, "加急标志", "urgtFlag", 70);
            AddDGVColumn(dgv, "基本药物标志", "basMednFlag", 70);
            AddDGVColumn(dgv, "是否进口药品", "impDrugFlag", 70);
            AddDGVColumn(dgv, "药品商品名", "drugProdname", 70);
            AddDGVColumn(dgv, "通用名编码", "gennameCodg", 70);
            AddDGVColumn(dgv, "药品通用名", "drugGenname", 70);
            AddDGVColumn(dgv, "药品剂型", "drugDosform", 70);
            AddDGVColumn(dgv, "药品规格", "drugSpec", 70);
            AddDGVColumn(dgv, "生厂厂家", "prdrName", 70);
            AddDGVColumn(dgv, "药品单价", "drugPric", 70);
            AddDGVColumn(dgv, "药品总金额", "drugSumamt", 70);
            AddDGVColumn(dgv, "用药途径代码", "medcWayCodg", 70);
            AddDGVColumn(dgv, "用药途径描述", "medcWayDscr", 70);
            AddDGVColumn(dgv, "用药开始时间", "medcBegntime", 70);
            AddDGVColumn(dgv, "用药结束时间", "medcEndtime", 70);
            AddDGVColumn(dgv, "用药天数", "medcDays", 70);
            AddDGVColumn(dgv, "药品总用药量", "drugCnt", 70);
            AddDGVColumn(dgv, "药品总用药剂量单位", "drugDosunt", 70);
            AddDGVColumn(dgv, "单次用量", "sinDoscnt", 70);
            AddDGVColumn(dgv, "单次剂量单位", "sinDosunt", 70);
            AddDGVColumn(dgv, "使用频次编码", "usedFrquCodg", 70);
            AddDGVColumn(dgv, "使用频次名称", "usedFrquName", 70);
            AddDGVColumn(dgv, "所需药品库存数量", "drugTotlcnt", 70);
            AddDGVColumn(dgv, "所需药品库存单位", "drugTotlcntEmp", 70);
            AddDGVColumn(dgv, "医院审批标志", "hospApprFlag", 70);
        }
        /// <summary>
        /// 处方明细上传 门诊特定报销数据交互信息详情
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfPresOtpinfoInfo(DataGridView dgv)
        {
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            // Twenty fields of the visit context. iptOpNo holds the inpatient or outpatient
            // number, and otpIptFlag says which of the two kinds the visit is.
            AddDGVColumn(dgv, "医疗类别", "medType", 80);
            AddDGVColumn(dgv, "住院/门诊号", "iptOpNo", 100);
            AddDGVColumn(dgv, "门诊住院标志", "otpIptFlag", 200);
            AddDGVColumn(dgv, "患者姓名", "patnName", 100);
            AddDGVColumn(dgv, "年龄", "patnAge", 100);
            AddDGVColumn(dgv, "性别", "gend", 70);
            AddDGVColumn(dgv, "过敏史", "algsHis", 70);
            AddDGVColumn(dgv, "险种类型", "insutype", 70);
            AddDGVColumn(dgv, "开方科室名称", "prscDeptName", 70);
            AddDGVColumn(dgv, "开方医师姓名", "prscDrName", 70);
            AddDGVColumn(dgv, "药师姓名", "pharName", 70);
            AddDGVColumn(dgv, "医疗机构药师审方时间", "pharChkTime", 70);
            AddDGVColumn(dgv, "就诊时间", "mdtrtTime", 70);
            AddDGVColumn(dgv, "病种编码", "diseCodg", 70);
            AddDGVColumn(dgv, "病种名称", "diseName", 70);
            AddDGVColumn(dgv, "是否特殊病种", "spDiseFlag", 70);
            AddDGVColumn(dgv, "主诊断代码", "maindiagCode", 70);
            AddDGVColumn(dgv, "主诊断名称", "maindiagName", 70);
            AddDGVColumn(dgv, "疾病病情描述", "diseCondDscr", 70);
            AddDGVColumn(dgv, "是否初诊", "fstdiagFlag", 70);
        }
        /// <summary>
        /// 处方明细上传 诊断信息列表
        /// </summary>
        /// <param name="dgv"></param>
        public void SetHeaderTextOfPresDiseListInfo(DataGridView dgv)
        {
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            // Thirteen diagnosis fields. diagSrtNo gives each diagnosis's place in the order,
            // maindiagFlag marks the main one, and the two tcm code/name pairs at the end hold the
            // traditional-medicine disease and syndrome.
            AddDGVColumn(dgv, "诊断类别", "diagType", 80);
            AddDGVColumn(dgv, "主诊断标志", "maindiagFlag", 100);
            AddDGVColumn(dgv, "诊断排序号", "diagSrtNo", 200);
            AddDGVColumn(dgv, "诊断代码", "diagCode", 100);
            AddDGVColumn(dgv, "诊断名称", "diagName", 100);
            AddDGVColumn(dgv, "诊断科室", "diagDept", 70);
            AddDGVColumn(dgv, "诊断医生编码", "diagDrNo", 70);
            AddDGVColumn(dgv, "诊断医生姓名", "diagDrName", 70);
            AddDGVColumn(dgv, "诊断时间", "diagTime", 70);
            AddDGVColumn(dgv, "中医病名代码", "tcmDiseCode", 70);
            AddDGVColumn(dgv, "中医病名名称", "tcmDiseName", 70);
            AddDGVColumn(dgv, "中医症候代码", "tcmsympCode", 70);
            AddDGVColumn(dgv, "中医症候", "tcmsymp", 70);
        }
    }
}
