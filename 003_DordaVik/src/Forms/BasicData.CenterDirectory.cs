/*
 * Queries one page of a center directory through the insurance service for the BasicData form and
 * shows it in a grid. The selected radio index picks the directory type, which goes into a JSON
 * request built from a condition entry, an empty session entry and pagination settings. The
 * reply's Data becomes a DataTable for the grid, and its TotalCount drives the pager.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;

namespace DordaVik.Forms
{
    public partial class BasicData : Form
    {
        #region 中心目录_09010012
        private void queryCenterDirectory_09010012(int currentPage, int pageSize)
        {
            // If the selected index is not 0, 1 or 2, type stays empty and is sent as an empty
            // string.
            string type = string.Empty;
            switch (this.rbgDirecType_C.SelectedIndex)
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
            #region 查询条件
            dynamic para = new JObject();
            para.pagination = new JArray();
            para.session = new JArray();
            JArray cond = new JArray();
            dynamic condItem = new JObject();
            condItem.code = "";
            condItem.descripts = "";
            condItem.FindType = new JArray();
            condItem.TypeID = "";
            condItem.alias = "";
            condItem.include = "Hosp";
            condItem.groupID = "324";
            condItem.hospID = Global.inf.hisHospitalDr;
            condItem.type = type;
            condItem.specInput = "";
            cond.Add(condItem);
            // params is added as a one-element array holding the single condition object.
            para.Add("params", JArray.FromObject(cond));
            dynamic item = new JObject();
            item.userID = "";
            item.locID = "";
            item.groupID = "";
            item.hospID = "";
            item.sessionID = "";
            item.hospCode = "";
            item.language = "";
            item.hostName = "";
            item.ipv4 = "";
            item.ipv6 = "";
            item.mac = "";
            para.session.Add(item);
            dynamic pagination = new JObject();
            pagination.pageSize = pageSize;
            pagination.currentPage = currentPage;
            // Rows come back sorted by Code in ascending order.
            pagination.sortColumn = "Code";
            pagination.sortOrder = "asc";
            para.pagination.Add(pagination);
            #endregion
            para.code = "09010012";

            string reply = invoker.invokeInsuService(para, "");
            JObject joReply = JObject.Parse(reply);
            // A reply without result.Data shows a message box and leaves the grid and pager
            // unchanged.
            if (joReply["result"]["Data"] == null)
            {
                MessageBox.Show("该节点不存在");
            }
            else
            {
                DataTable table = (DataTable)joReply["result"]["Data"].ToObject(typeof(DataTable));
                // TotalCount is parsed from its string form, so a non-numeric value throws here.
                int totalCount = Int32.Parse(joReply["result"]["TotalCount"].ToString());
                this.pgCenterDirect.TotalCount = totalCount;
                // The pager's page size is set to 50, whatever pageSize value went into the
                // request.
                this.pgCenterDirect.PageSize = 50;
                this.dgvCenterDirectory.DataSource = table;
            }
        }
        #endregion
    }
}
