/*
 * Loads one page of the hospital-side directory into dgvHISDirectory by chaining two service
 * calls, in an order set by the selected filter. For All or NoMaped, the HIS service is queried
 * first and its page of items is handed to the insurance service, whose reply is shown. For Maped,
 * the insurance service supplies the page of mapped rows first and the HIS service turns it into
 * the rows shown. In each case the last reply's Data becomes the grid's DataTable and its
 * TotalCount drives pgHISDirect, whose page size is fixed at 50.
 */
using DirectoryDownload.Helper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Management;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using Timer = System.Windows.Forms.Timer;

namespace DirectoryDownload
{
    public partial class Form1 : Form
    {
        #region 查询HIS目录
        /// <summary>
        /// 按条件分页查询HIS目录数据
        /// </summary>
        private void queryHISDirectory(int currentPage, int pageSize)
        {
            string type = String.Empty;
            // The directory type sent to both services follows the insurance-side radio group:
            // index 0 gives drugs, 1 gives diagnosi, 2 gives consumables, and any other index
            // leaves type as an empty string.
            switch (rbgDirecType_C.SelectedIndex)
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


            // Declared dynamic so fields can be set by name; pagination and session start as
            // arrays, and each receives exactly one object further down.
            dynamic request = new JObject();
            request.pagination = new JArray();
            request.session = new JArray();
            JArray @params = new JArray();
            JObject result = new JObject();
            InvokeHelper invokeHelper = new InvokeHelper();

            string loadType = "";
            if (rbAll.Checked || rbNoMaped.Checked)
            {
                // Both checked states enter this branch, so flag becomes All when rbAll is checked
                // and NoMaped otherwise.
                loadType = rbAll.Checked ? "All" : "NoMaped";
                dynamic param = new JObject();
                param.code = "";
                param.descripts = "";
                param.FindType = new JArray();
                param.TypeID = "";
                param.alias = tbHISDirectoryFilter.Text;
                param.include = "Hosp";
                param.groupID = "324";
                param.hospID = GlobalVariables.hospitalDr;
                param.interfaceDr = cbxInterface.SelectedValue;
                param.type = type;
                param.flag = loadType;
                param.specInput = "";

                @params.Add(param);
                request.Add("params", JArray.FromObject(@params));

                // Every session field is sent as an empty string.
                dynamic session = new JObject();
                session.userID = "";
                session.locID = "";
                session.groupID = "";
                session.hospID = "";
                session.sessionID = "";
                session.hospCode = "";
                session.language = "";
                session.hostName = "";
                session.ipv4 = "";
                session.ipv6 = "";
                session.mac = "";
                request.session.Add(session);

                dynamic pagination = new JObject();
                pagination.pageSize = pageSize;
                pagination.currentPage = currentPage;
                pagination.sortColumn = "Code";
                pagination.sortOrder = "asc";
                request.pagination.Add(pagination);

                request.code = "05111002";//查询HIS目录
                result = invokeHelper.invokeHISService(request.ToString(), "查询HIS目录");

                // A non-zero errorCode or a missing Data node shows a message and returns before
                // the grid or pager is touched, so the previous page stays on screen.
                if (result["errorCode"].ToString() != "0")
                {
                    MessageBox.Show("IRIS数据返回错误！");
                    return;
                }

                if (result["result"]["Data"] == null)
                {
                    MessageBox.Show("该节点不存在");
                    return;
                }

                // The request objects are rebuilt so the second call carries only the fields set
                // below: the first reply's TotalCount and Data, plus the hospital and interface.
                request = new JObject();
                param = new JObject();
                @params = new JArray();

                param.TotalCount = result["result"]["TotalCount"];
                param.HospitalDr = GlobalVariables.hospitalDr;
                param.InterfaceDr = cbxInterface.SelectedValue;
                param.Data = result["result"]["Data"];
                @params.Add(param);
                request.code = "09010057";//加载目录
                request.Add("params", @params);

                // This reply, not the HIS one, is what the grid and pager read at the end of the
                // method.
                result = invokeHelper.invokeInsuService(request.ToString(), "转换HIS目录");
            }
            else if (rbMaped.Checked)
            {
                loadType = "Maped";
                dynamic param = new JObject();
                param.alias = tbHISDirectoryFilter.Text;
                param.HospitalDr = GlobalVariables.hospitalDr;
                param.InterfaceDr = cbxInterface.SelectedValue;
                param.hisType = type;
                @params.Add(param);
                request.Add("params", @params);

                dynamic pagination = new JObject();
                pagination.pageSize = pageSize;
                pagination.currentPage = currentPage;
                // Sorted by HisCode here, where the other branch sorts by Code.
                pagination.sortColumn = "HisCode";
                pagination.sortOrder = "asc";
                request.pagination.Add(pagination);

                request.code = "09010058";//查询已对照HIS目录
                result = invokeHelper.invokeInsuService(request.ToString(), "获取已对照目录分页");

                request = new JObject();
                param = new JObject();
                @params = new JArray();

                // The second request passes on the insurance side's TotalCount and its page of
                // mapped rows as compareArr, together with the same filter, type and hospital
                // fields that the other branch sends to the HIS service.
                param.TotalCount = result["result"]["TotalCount"];
                param.type = type;
                param.flag = loadType;
                param.HospitalDr = GlobalVariables.hospitalDr;
                param.InterfaceDr = cbxInterface.SelectedValue;
                param.alias = tbHISDirectoryFilter.Text;
                param.include = "Hosp";
                param.groupID = "324";
                param.hospID = GlobalVariables.hospitalDr;
                param.compareArr = result["result"]["Data"];
                @params.Add(param);
                request.code = "05111002";//转换HIS目录
                request.Add("params", @params);

                result = invokeHelper.invokeHISService(request.ToString(), "转换HIS目录");
            }
            else if (rbNoMaped.Checked)
            {
                loadType = "NoMaped";
            }
            // The reply's Data array is converted into a DataTable whose columns are taken from
            // the JSON property names.
            DataTable dt = (DataTable)result["result"]["Data"].ToObject(typeof(DataTable));

            int totalCount = int.Parse(result["result"]["TotalCount"].ToString());
            pgHISDirect.TotalCount = totalCount;
            // The page size is set to 50 whatever pageSize was passed; every call to this method
            // in these files passes 50.
            pgHISDirect.PageSize = 50;

            // Clearing DataSource first makes the grid let go of the old table before the new one
            // is bound.
            this.dgvHISDirectory.DataSource = null;

            this.dgvHISDirectory.DataSource = dt;
            this.dgvHISDirectory.Columns[0].ReadOnly = true;
        }
        #endregion
    }
}
