/*
 * For each row in the directory grid, queries the center's insurance directory by the row's
 * insuCode, then writes each returned entry's code, name, charge level and level class name
 * through mIS.UpdateDirectoryBySelf. The directory type picked in rbgDirecType_C sets HisType for
 * every update. Service errors are collected and shown in one message after all rows are
 * processed.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Business;
using DordaVik.Helper;
using System;
using System.Data;
using System.Windows.Forms;

namespace DordaVik.Forms
{
	public partial class BasicData : Form
	{
		private void batchUpdateCategory_Click(object sender, EventArgs e)
		{
			// Updates run only while the mapped view is selected, since every row must carry an
			// insuCode to query by.
			if (!this.rbMaped.Checked)
			{
				MessageBox.Show("请选择已对照进行更新");
			}
			else
			{
				DataTable hisDirectory = (DataTable)this.dgvHISDirectory.DataSource;
				if (hisDirectory == null || hisDirectory.Rows.Count < 1)
				{
					MessageBox.Show("表中无数据，请检查！");
				}
				else
				{
					string hisType = "";
					string failed = "";
					// Indexes 0, 1 and 2 give "1", "2" and "3"; any other index leaves HisType
					// empty.
					if (this.rbgDirecType_C.SelectedIndex == 0)
					{
						hisType = "1";
					}
					else if (this.rbgDirecType_C.SelectedIndex == 1)
					{
						hisType = "2";
					}
					else if (this.rbgDirecType_C.SelectedIndex == 2)
					{
						hisType = "3";
					}
					// One query object serves every row, and only hilist_code changes per row.
					// Page 1 with size 50 means at most 50 entries are read for each code.
					JObject inquiry = new JObject();
					inquiry.Add("query_date", "");
					inquiry.Add("hilist_code", "");
					inquiry.Add("insu_admdvs", "");
					inquiry.Add("begndate", "");
					inquiry.Add("hilist_name", "");
					inquiry.Add("wubi", "");
					inquiry.Add("pinyin", "");
					inquiry.Add("med_chrgitm_type", "");
					inquiry.Add("chrgitm_lv", "");
					inquiry.Add("lmt_used_flag", "");
					inquiry.Add("list_type", "");
					inquiry.Add("med_use_flag", "");
					inquiry.Add("matn_used_flag", "");
					inquiry.Add("hilist_use_type", "");
					inquiry.Add("lmt_cpnd_type", "");
					inquiry.Add("vali_flag", "");
					inquiry.Add("updt_time", "2019-01-01");
					inquiry.Add("page_num", 1);
					inquiry.Add("page_size", 50);
					JObject centerJson = new JObject();
					// One update object is reused for every entry; each write overwrites all of
					// its fields, so no value carries over from the previous entry.
					JObject levelUpdate = new JObject();
					levelUpdate.Add("Code", "");
					levelUpdate.Add("Name", "");
					levelUpdate.Add("HisType", hisType);
					levelUpdate.Add("ChargeItemLevel", "");
					for (int i = 0; i < hisDirectory.Rows.Count; i++)
					{
						inquiry["hilist_code"] = hisDirectory.Rows[i]["insuCode"].ToString();
						centerJson["data"] = inquiry;
						JObject centerReply = this.invoker.invokeCenterService(TradeEnum.InsuDirectory, centerJson);
						string errMsg;
						// A row the service fails on is skipped and its error is shown at the end.
						if (JsonHelper.parseCenterReturnJson(centerReply, out errMsg) == 0)
						{
							JArray entries = JArray.Parse(centerReply["output"]["data"].ToString());
							for (int j = 0; j < entries.Count; j++)
							{
								levelUpdate["Code"] = entries[j]["hilist_code"].ToString();
								levelUpdate["Name"] = entries[j]["hilist_name"].ToString();
								levelUpdate["ChargeItemLevel"] = entries[j]["chrgitm_lv"].ToString();
								// Level codes 01, 02 and 03 map to class A, B and C; any other level has no class name.
								if (levelUpdate["ChargeItemLevel"].ToString() == "01")
								{
									levelUpdate["ChargeItemLevelName"] = "甲类";
								}
								else if (levelUpdate["ChargeItemLevel"].ToString() == "02")
								{
									levelUpdate["ChargeItemLevelName"] = "乙类";
								}
								else if (levelUpdate["ChargeItemLevel"].ToString() == "03")
								{
									levelUpdate["ChargeItemLevelName"] = "丙类";
								}
								else
								{
									levelUpdate["ChargeItemLevelName"] = "";
								}
								this.mIS.UpdateDirectoryBySelf(levelUpdate);
							}
						}
						else
						{
							failed += errMsg + "\n";
						}
					}
					// An empty failure text means every query succeeded.
					MessageBox.Show(failed == "" ? "更新完成！" : "更新失败：\n" + failed);
				}
			}
		}
	}
}
