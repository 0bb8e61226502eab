using Newtonsoft.Json.Linq;
using Sunny.UI;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace DirectoryDownload
{
    public partial class Form1 : Form
    {
        private void btnInterfceSave_Click(object sender, EventArgs e)
        {
            DataTable dt = (DataTable)this.dgvInterface.DataSource;
            dynamic param = new JObject();
            dynamic param1 = new JObject();
            dynamic param2 = new JObject();



            JArray arraryAdd = new JArray();
            JArray arraryUpdate = new JArray();
            JArray arraryDelete = new JArray();
            for (int j = 0; j < dt.Rows.Count; j++)
            {
                dynamic array = new JObject();


                #region
                if (dt.Rows[j].RowState.ToString() == "Added")
                {
                    //获取所有字段列对应的新增后的数据
                    for (int k = 0; k < dt.Columns.Count; k++)
                    {
                        array.Add(new JProperty(dt.Columns[k].ColumnName, dt.Rows[j][k].ToString()));
                    }
                    array.updateUserID = GlobalVariables.operatorNO;
                    arraryAdd.Add(array);
                }
                #endregion

                #region
                if (dt.Rows[j].RowState.ToString() == "Deleted")
                {
                    //获取所有字段列对应的删除之前的数据
                    for (int n = 0; n < dt.Columns.Count; n++)
                    {
                        string colName = dt.Columns[n].ColumnName;
                        array.Add(new JProperty(colName, dt.Rows[j][colName, DataRowVersion.Original].ToString()));
                    }
                    array.updateUserID = GlobalVariables.operatorNO;
                    arraryDelete.Add(array);
                }
                #endregion

                #region
                if (dt.Rows[j].RowState.ToString() == "Modified")
                {
                    //获取所有字段列对应的修改后的数据
                    for (int k = 0; k < dt.Columns.Count; k++)
                    {
                        array.Add(new JProperty(dt.Columns[k].ColumnName, dt.Rows[j][k].ToString()));
                    }
                    array.updateUserID = GlobalVariables.operatorNO;
                    arraryUpdate.Add(array);
                }
                #endregion
            }

            //整理为中台服务调用格式
            param.Add(new JProperty("params", arraryAdd));
            param.code = "09010005";
            param1.Add(new JProperty("params", arraryUpdate));
            param1.code = "09010005";
            param2.Add(new JProperty("params", arraryDelete));
            param2.code = "09010006";
            Helper.InvokeHelper helper = new Helper.InvokeHelper();
            var data = new JObject();
            // 前一次调用失败则不再继续，提示的是第一个失败
            if (arraryAdd.Count != 0)
                data = helper.invokeInsuService(param.ToString(), "插入");
            if (arraryUpdate.Count != 0 && ((int?)data["errorCode"] ?? 0) == 0)
                data = helper.invokeInsuService(param1.ToString(), "更新");
            if (arraryDelete.Count != 0 && ((int?)data["errorCode"] ?? 0) == 0)
                data = helper.invokeInsuService(param2.ToString(), "删除");
            string ex = "";
            if (Helper.JsonHelper.parseBusinessJson(data, out ex) != 0)
            {
                MessageBox.Show("保存失败：" + ex);
            }
            else
            {
                dt.AcceptChanges();
                queryInterfaceBasicInfo(rbgInterface.SelectedIndex);
            }
            this.dgvInterface.ReadOnly = true;
        }
    }
}
