/*
 * Queries one page of the insurance centre directory for the type chosen in rbgDirecType_C and
 * shows it in dgvCenterDirectory, updating the pager's total. The request holds one params entry,
 * one empty session entry and one pagination entry under code 09010012, and it is sent through
 * IrisServices.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Data;
using System.Windows.Forms;

namespace DirectoryDownload
{
    public partial class Form1 : Form
    {
		private void queryCenterDirectory_09010012(int currentPage,int pageSize)
		{
			string type = string.Empty;
			// Index 0, 1 and 2 map to drugs, diagnosi and consumables; any other index leaves type
			// empty.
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
			dynamic jsonObject = new JObject();
			jsonObject.pagination = new JArray();
			jsonObject.session = new JArray();
			var @params = new JArray();
			dynamic param = new JObject();
			param.code = "";
			param.descripts = "";
			param.FindType = new JArray();
			param.TypeID = "";
			param.alias = "";
			param.include = "Hosp";
			param.groupID = "324";
			param.hospID = "25";
			param.type = type;
			param.specInput = "";
			@params.Add(param);
			jsonObject.Add("params", JArray.FromObject(@params));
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
			jsonObject.session.Add(session);
			dynamic pagination = new JObject();
			pagination.pageSize = pageSize;
			pagination.currentPage = currentPage;
			pagination.sortColumn = "Code";
			pagination.sortOrder = "asc";
			jsonObject.pagination.Add(pagination);
			jsonObject.code = "09010012";
			//创建索引服务连接
			IrisServices irisServices = new IrisServices();

			string jsonStr = jsonObject.ToString();
			//  调用方法并返回值
			string result = irisServices.Invoke(jsonStr);
			var resultObj = JObject.Parse(result);
			// A missing Data node shows a message and leaves the grid unchanged. A missing result
			// node or a non-numeric TotalCount throws, as nothing here catches.
			if (resultObj["result"]["Data"]==null)
			{
				MessageBox.Show("该节点不存在");
				return;
			}
			var dt = (DataTable)resultObj["result"]["Data"].ToObject(typeof(DataTable));
			var count=int.Parse(resultObj["result"]["TotalCount"].ToString());
			pgCenterDirect.TotalCount = count;
			// The pager's page size is fixed at 50, independent of the pageSize argument sent in
			// the request.
			pgCenterDirect.PageSize = 50;
			dgvCenterDirectory.DataSource = dt;
		}
	}
}
