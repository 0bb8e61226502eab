/*
 * Loads one page of the hospital (HIS) directory into the dgvHISDirectory grid, in the mode picked
 * by the rbAll, rbMaped or rbNoMaped radio buttons. rbgDirecType_C picks the directory type. Each
 * mode builds a one-element pagination array and a one-element query array, then calls hIS and mIS
 * in a different order to get a JObject with result.Data and result.TotalCount. That object fills
 * the grid, dtExport and the pgHISDirect pager. The method returns 0 on success, or -1 with errMsg
 * taken from the failing call.
 */
using Newtonsoft.Json.Linq;
using DordaVik.FormSetter;
using DordaVik.Helper;
using DordaVik.Variables;
using System;
using System.Windows.Forms;

namespace DordaVik.Forms
{
    public partial class BasicData : Form
    {
        /// <summary>
        /// 加载医院目录
        /// </summary>
        private int queryHISDirectory(int currentPage, int pageSize, out string errMsg)
        {
            // errMsg is an out parameter, so it is set before any return; it stays empty unless a
            // step fails.
            errMsg = "";

            string type = string.Empty;               //目录类型
            // Index 0, 1 and 2 map to drugs, diagnosi and consumables. Any other index leaves type
            // empty, and the request is still sent with that empty type.
            switch (rbgDirecType_C.SelectedIndex)     //判断目录类型
            {
                case 0:
                    type = "drugs";
                    break;
                case 1:
                    type = "diagnosi";
                    break;
                case 2:
                    type = "consumables";
                    break;
            }

            JObject joHisDir = new JObject();   //查询HIS医院目录
            JObject joDirectory = new JObject();   //查询HIS医院目录
            InvokeHelper invokeHelper = new InvokeHelper();

            string flag = "";
            // The three mode blocks are separate if statements, not else-if. If more than one ran,
            // the last one would decide joDirectory.
            if (rbAll.Checked)
            {
                JArray pagination = new JArray();
                JArray queryParams = new JArray();

                flag = "All";
                dynamic inputParam = new JObject();
                inputParam.code = ""; //根据自己项目情况设置
                inputParam.descripts = ""; //根据医院自己项目情况设置
                inputParam.FindType = new JArray();
                inputParam.TypeID = "";
                inputParam.alias = tbHISDirectoryFilter.Text;
                inputParam.include = "Hosp"; //Hosp/HisDir
                inputParam.groupID = "324"; //根据医院自己项目情况设置
                inputParam.hospID = Global.inf.hisHospitalDr;
                inputParam.interfaceDr = Global.inf.interfaceDr;
                inputParam.type = type; //获取医院目录类型：drugs/diagnosi/consumables
                inputParam.flag = flag; //根据客户项目具体情况/All-获取所有目录/Maped-获取关联医院目录/NoMaped-获取未关联医院目录
                // Only specInput is trimmed; the alias filter text is sent as typed.
                inputParam.specInput = txtSpecFilter.Text.Trim(); //助记码/诊断名称，需要精确匹配
                queryParams.Add(inputParam);


                // 列表查询参数
                dynamic inputPara = new JObject();
                // Paging values go in their own array, apart from the query parameters, with one
                // object in each.
                inputPara.pageSize = pageSize; //页内记录数
                inputPara.currentPage = currentPage; //当前页码
                inputPara.sortColumn = "Code"; //可以排序中间设置的排序字段
                inputPara.sortOrder = "asc"; //排序方式asc\desc
                pagination.Add(inputPara);


                // A nonzero return code stops the load at once, and errMsg comes from getHISDir.
                if (hIS.getHISDir(pagination, queryParams, out joHisDir, out errMsg) != 0)
                {
                    return -1;
                }

                // mIS reshapes the raw HIS reply first, and only the converted object's return
                // value is checked.
                joDirectory = mIS.ConvertHISDir(joHisDir);

                if (JsonHelper.parseIrisRtnValue(joDirectory, out errMsg) != 0)
                {
                    return -1;
                }
            }

            if (rbMaped.Checked)
            {
                JArray pagination = new JArray();
                JArray queryParams = new JArray();

                flag = "Maped";
                dynamic inputParam = new JObject();
                inputParam.alias = tbHISDirectoryFilter.Text; //医院目录的条件搜索
                inputParam.HospitalDr = Global.inf.hospitalDr; //医院Dr
                inputParam.InterfaceDr = Global.inf.interfaceDr; //业务类型Dr
                inputParam.hisType = type; //drugs-药品/diagnosi-诊断/consumables-耗材
                queryParams.Add(inputParam);


                dynamic inputPara = new JObject();
                inputPara.pageSize = pageSize; //页内记录数
                inputPara.currentPage = currentPage; //当前页码
                inputPara.sortColumn = "HisCode"; //可以排序中间设置的排序字段
                inputPara.sortOrder = "asc"; //排序方式asc\desc
                pagination.Add(inputPara);
                JObject retValue = new JObject();
                // Mapped mode works in two steps: mIS first returns the mapped records and their
                // total, and those are then sent to getHISDir below.
                retValue = mIS.GetMappedHISDir(pagination, queryParams);

                if (JsonHelper.parseIrisRtnValue(retValue, out errMsg) != 0)
                {
                    return -1;
                }

                inputParam = new JObject();
                // inputParam is replaced by a new object, so none of the mapped-query fields carry
                // over. Only the mapped TotalCount and the Data array (as compareArr) are passed
                // on to the HIS query.
                inputParam.TotalCount = retValue["result"]["TotalCount"];
                inputParam.type = type;
                inputParam.flag = flag;
                inputParam.hospID = Global.inf.hisHospitalDr;
                inputParam.interfaceDr = Global.inf.interfaceDr;
                inputParam.alias = tbHISDirectoryFilter.Text;
                inputParam.include = "Hosp"; //Hosp/HisDir
                inputParam.groupID = "324"; //根据医院自己项目情况设置
                inputParam.compareArr = retValue["result"]["Data"];

                // queryParams is rebuilt, but the same pagination array is reused, so both calls
                // ask for the same page.
                queryParams = new JArray();
                queryParams.Add(inputParam);
                // In this mode the HIS reply becomes joDirectory directly, and only getHISDir's
                // return code is checked.
                if (hIS.getHISDir(pagination, queryParams, out joDirectory, out errMsg) != 0)
                {
                    return -1;
                }
            }

            if (rbNoMaped.Checked)
            {
                JArray pagination = new JArray();
                JArray queryParams = new JArray();

                // Unmapped mode queries with flag All and an empty specInput. mIS.GetNoMappHISDir
                // then filters the reply down to the unmapped entries.
                flag = "All";
                dynamic inputParam = new JObject();
                inputParam.code = ""; //根据自己项目情况设置
                inputParam.descripts = ""; //根据医院自己项目情况设置
                inputParam.FindType = new JArray();
                inputParam.TypeID = "";
                inputParam.alias = tbHISDirectoryFilter.Text;
                inputParam.include = "Hosp"; //Hosp/HisDir
                inputParam.groupID = "324"; //根据医院自己项目情况设置
                inputParam.hospID = Global.inf.hisHospitalDr;
                inputParam.interfaceDr = Global.inf.interfaceDr;
                inputParam.type = type; //获取医院目录类型：drugs/diagnosi/consumables
                inputParam.flag = flag; //根据客户项目具体情况/All-获取所有目录/Maped-获取关联医院目录/NoMaped-获取未关联医院目录
                inputParam.specInput = ""; //助记码/诊断名称，需要精确匹配
                queryParams.Add(inputParam);


                // 列表查询参数
                dynamic inputPara = new JObject();
                inputPara.pageSize = pageSize; //页内记录数
                inputPara.currentPage = currentPage; //当前页码
                inputPara.sortColumn = "Code"; //可以排序中间设置的排序字段
                inputPara.sortOrder = "asc"; //排序方式asc\desc
                pagination.Add(inputPara);


                if (hIS.getHISDir(pagination, queryParams, out joHisDir, out errMsg) != 0)
                {
                    return -1;
                }
                joDirectory = mIS.GetNoMappHISDir(joHisDir);
                if (JsonHelper.parseIrisRtnValue(joDirectory, out errMsg) != 0)
                {
                    return -1;
                }
            }
            // Exactly one of the three mode buttons must be checked; otherwise joDirectory stays
            // an empty object and reading result below fails.
            System.Data.DataTable directoryTable = (System.Data.DataTable)joDirectory["result"]["Data"].ToObject(typeof(System.Data.DataTable));
            // dtExport holds this same page's table for later export.
            dtExport = directoryTable;


            // int.Parse throws if TotalCount is missing or not numeric. The pager gets the overall
            // count, not the number of rows on this page.
            int iTotalCount = int.Parse(joDirectory["result"]["TotalCount"].ToString());
            pgHISDirect.TotalCount = iTotalCount;
            pgHISDirect.PageSize = pageSize;
            // The old binding is cleared before the new table is bound.
            dgvHISDirectory.DataSource = null;
            dgvHISDirectory.DataSource = directoryTable;
            // The first column is locked; an empty result binds a table without columns.
            if (dgvHISDirectory.Columns.Count > 0) dgvHISDirectory.Columns[0].ReadOnly = true;

            // Header text and column widths are applied after binding, because the columns exist
            // only once the table is bound.
            GridViewSetter gridViewSetter = new GridViewSetter();
            gridViewSetter.SetHeaderTextOfMapping_HisDirectory(dgvHISDirectory);
            gridViewSetter.DatagridviewColumnWidthAdaptation(dgvHISDirectory);


            return 0;
        }
    }
}
