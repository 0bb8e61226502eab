/*
 * Saves the edits made in dgvInterface by sorting the rows of its bound DataTable by RowState into
 * added, modified and deleted lists. Each row is serialised as a JSON object of column name to
 * string value, plus the operator number. The non-empty lists are sent to the insurance service in
 * the order add, update, delete, and the first call that returns a non-zero errorCode stops the
 * calls after it. On success the table's changes are accepted and the grid is reloaded; in either
 * case the grid is left read-only.
 */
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
            dynamic addRequest = new JObject();
            dynamic updateRequest = new JObject();
            dynamic deleteRequest = new JObject();



            JArray addRows = new JArray();
            JArray updateRows = new JArray();
            JArray deleteRows = new JArray();
            for (int j = 0; j < dt.Rows.Count; j++)
            {
                dynamic row = new JObject();


                #region
                // Unchanged rows match none of the three states and are not sent.
                if (dt.Rows[j].RowState.ToString() == "Added")
                {
                    //获取所有字段列对应的新增后的数据
                    for (int k = 0; k < dt.Columns.Count; k++)
                    {
                        row.Add(new JProperty(dt.Columns[k].ColumnName, dt.Rows[j][k].ToString()));
                    }
                    row.updateUserID = GlobalVariables.operatorNO;
                    addRows.Add(row);
                }
                #endregion

                #region
                if (dt.Rows[j].RowState.ToString() == "Deleted")
                {
                    //获取所有字段列对应的删除之前的数据
                    for (int n = 0; n < dt.Columns.Count; n++)
                    {
                        string colName = dt.Columns[n].ColumnName;
                        // A deleted row's current values cannot be read, so each column is taken
                        // from the Original version, which holds the values the row had when the
                        // table last accepted changes.
                        row.Add(new JProperty(colName, dt.Rows[j][colName, DataRowVersion.Original].ToString()));
                    }
                    row.updateUserID = GlobalVariables.operatorNO;
                    deleteRows.Add(row);
                }
                #endregion

                #region
                if (dt.Rows[j].RowState.ToString() == "Modified")
                {
                    //获取所有字段列对应的修改后的数据
                    for (int k = 0; k < dt.Columns.Count; k++)
                    {
                        row.Add(new JProperty(dt.Columns[k].ColumnName, dt.Rows[j][k].ToString()));
                    }
                    row.updateUserID = GlobalVariables.operatorNO;
                    updateRows.Add(row);
                }
                #endregion
            }

            //整理为中台服务调用格式
            addRequest.Add(new JProperty("params", addRows));
            addRequest.code = "09010005";
            updateRequest.Add(new JProperty("params", updateRows));
            // Added and modified rows go out under the same code; only deletion uses a separate
            // one.
            updateRequest.code = "09010005";
            deleteRequest.Add(new JProperty("params", deleteRows));
            deleteRequest.code = "09010006";
            Helper.InvokeHelper helper = new Helper.InvokeHelper();
            var result = new JObject();
            // 前一次调用失败则不再继续，提示的是第一个失败
            if (addRows.Count != 0)
                result = helper.invokeInsuService(addRequest.ToString(), "插入");
            // result starts as an empty JObject, so when an earlier list was skipped its missing
            // errorCode is read as null and treated as 0, which lets the next call run.
            if (updateRows.Count != 0 && ((int?)result["errorCode"] ?? 0) == 0)
                result = helper.invokeInsuService(updateRequest.ToString(), "更新");
            if (deleteRows.Count != 0 && ((int?)result["errorCode"] ?? 0) == 0)
                result = helper.invokeInsuService(deleteRequest.ToString(), "删除");
            string msg = "";
            if (Helper.JsonHelper.parseBusinessJson(result, out msg) != 0)
            {
                MessageBox.Show("保存失败：" + msg);
            }
            else
            {
                // AcceptChanges resets every RowState to Unchanged and removes deleted rows, so a
                // second save does not send them again before the reload replaces the table.
                dt.AcceptChanges();
                queryInterfaceBasicInfo(rbgInterface.SelectedIndex);
            }
            this.dgvInterface.ReadOnly = true;
        }
    }
}
