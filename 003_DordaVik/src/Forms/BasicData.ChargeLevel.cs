using Newtonsoft.Json.Linq;
using PTControl;
using DordaVik.Business;
using DordaVik.Helper;
using System;
using System.Data;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace DordaVik.Forms
{
	public partial class BasicData : System.Windows.Forms.Form
	{
		private void batchUpdateCategory_Click(object sender, EventArgs e)
		{
			// Only the mapped view is refreshed, because each row must already carry an insuCode
			// to query by.
			if (!this.rbMaped.Checked)
			{
				MessageBox.Show("请选择已对照进行更新");
			}
			else
			{
				DataTable dataTable = (DataTable)this.dgvHISDirectory.DataSource;
				if (dataTable == null || dataTable.Rows.Count < 1)
				{
					MessageBox.Show("表中无数据，请检查！");
				}
				else
				{
					string text = "";
					string failed = "";
					// If no directory type is selected, HisType stays an empty string.
					if (this.rbgDirecType_C.SelectedIndex == 0)
					{
						text = "1";
					}
					else if (this.rbgDirecType_C.SelectedIndex == 1)
					{
						text = "2";
					}
					else if (this.rbgDirecType_C.SelectedIndex == 2)
					{
						text = "3";
					}
					// This query object is built once and reused. Only hilist_code changes per
					// row, and every other filter stays blank.
					JObject invoker = new JObject();
					invoker.Add("query_date", "");
					invoker.Add("hilist_code", "");
					invoker.Add("insu_admdvs", "");
					invoker.Add("begndate", "");
					invoker.Add("hilist_name", "");
					invoker.Add("wubi", "");
					invoker.Add("pinyin", "");
					invoker.Add("med_chrgitm_type", "");
					invoker.Add("chrgitm_lv", "");
					invoker.Add("lmt_used_flag", "");
					invoker.Add("list_type", "");
					invoker.Add("med_use_flag", "");
					invoker.Add("matn_used_flag", "");
					invoker.Add("hilist_use_type", "");
					invoker.Add("lmt_cpnd_type", "");
					invoker.Add("vali_flag", "");
					invoker.Add("updt_time", "2019-01-01");
					// Only the first page of up to 50 matches per code is read. Any further
					// matches are not processed.
					invoker.Add("page_num", 1);
					invoker.Add("page_size", 50);
					JObject centerJson = new JObject();
					JObject jObject = new JObject();
					jObject.Add("Code", "");
					jObject.Add("Name", "");
					jObject.Add("HisType", text);
					jObject.Add("ChargeItemLevel", "");
					for (int i = 0; i < dataTable.Rows.Count; i++)
					{
						invoker["hilist_code"] = dataTable.Rows[i]["insuCode"].ToString();
						centerJson["data"] = invoker;
						// Rows are queried one at a time, so a large table makes one service call
						// per row.
						JObject jObject2 = (JObject)this.invoker.invokeCenterService(TradeEnum.InsuDirectory, centerJson);
						string errMsg;
						// A row the service fails on is skipped and its error is shown at the end.
						if (JsonHelper.parseCenterReturnJson(jObject2, out errMsg) == 0)
						{
							JArray jArray = JArray.Parse(jObject2["output"]["data"].ToString());
							for (int j = 0; j < jArray.Count; j++)
							{
								// The same update object is overwritten for each returned entry,
								// and each entry triggers its own save.
								jObject["Code"] = jArray[j]["hilist_code"].ToString();
								jObject["Name"] = jArray[j]["hilist_name"].ToString();
								jObject["ChargeItemLevel"] = jArray[j]["chrgitm_lv"].ToString();
								// Level codes 01, 02 and 03 map to class A, B and C; any other level has no class name.
								if (jObject["ChargeItemLevel"].ToString() == "01")
								{
									jObject["ChargeItemLevelName"] = "甲类";
								}
								else if (jObject["ChargeItemLevel"].ToString() == "02")
								{
									jObject["ChargeItemLevelName"] = "乙类";
								}
								else if (jObject["ChargeItemLevel"].ToString() == "03")
								{
									jObject["ChargeItemLevelName"] = "丙类";
								}
								else
								{
									jObject["ChargeItemLevelName"] = "";
								}
								JObject jObject3 = (JObject)this.mIS.UpdateDirectoryBySelf(jObject);
							}
						}
						else
						{
							failed += errMsg + "\n";
						}
					}
					MessageBox.Show(failed == "" ? "更新完成！" : "更新失败：\n" + failed);
				}
			}
		}
	}
}
