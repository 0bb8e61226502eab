/*
 * Creates or removes a mapping between the current hospital-directory row and an
 * insurance-directory row through the insurance service, then writes the outcome into the HIS
 * grid's flag cell. Mapping pairs the current rows of dgvHISDirectory and dgvCenterDirectory,
 * while CancleMapping needs only the HIS row and its MapID. Both reach the underlying DataRow
 * through DataBoundItem to read ID columns by name from the bound table. Both expect the HIS grid
 * to have a current row.
 */
using System;
using System.Data;
using System.Management;
using System.Windows.Forms;
using DirectoryDownload.Helper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sunny.UI;

namespace DirectoryDownload
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// 匹配目录对照
        /// </summary>
        private void Mapping()
        {
            int index = dgvHISDirectory.CurrentRow.Index;
            // Without a current insurance row there is nothing to map to, so only a message is
            // shown and no service call is made.
            if (dgvCenterDirectory.CurrentRow == null)
            {
                MessageBox.Show(@"请查询中心目录");
            }
            else
            {
                int indexC = dgvCenterDirectory.CurrentRow.Index;
                var HisRow = ((DataRowView)dgvHISDirectory.Rows[index].DataBoundItem).Row;
                var CenterRow = ((DataRowView)dgvCenterDirectory.Rows[indexC].DataBoundItem).Row;
                // The insurance code and name are copied into the HIS row before the service call;
                // the failure branch below changes only the flag cell.
                dgvHISDirectory.Rows[index].Cells["insuCode"].Value = dgvCenterDirectory.Rows[indexC].Cells["Code"].Value.ToString();
                dgvHISDirectory.Rows[index].Cells["insuName"].Value = dgvCenterDirectory.Rows[indexC].Cells["Name"].Value.ToString();
                // HisType is one-based: with the first radio entry selected, SelectedIndex 0 gives
                // HisType 1, and HisTypeName is the text of Items[0].
                var HisType = rbgDirecType_C.SelectedIndex + 1;
                var HisTypeName = rbgDirecType_C.Items[HisType - 1].ToString();
                JArray MappingJArray = new JArray();
                dynamic mappingParams = new JObject();
                mappingParams.ID = HisRow["MapID"];//--产生的时候的ID,若自身ID为空则传入0
                mappingParams.HospitalDr = GlobalVariables.hospitalDr;//--医院指针
                mappingParams.updateUserID = GlobalVariables.operatorNO;//--更新人工号
                // SelectedValue is parsed as an int, so the interface combo must hold a numeric
                // value.
                mappingParams.InterfaceDr = int.Parse(cbxInterface.SelectedValue.ToString());//--界面ID
                mappingParams.HISCode = dgvHISDirectory.Rows[index].Cells["itemCode"].Value;//--HIS医保目录项目代码
                mappingParams.HISName = dgvHISDirectory.Rows[index].Cells["itemDesc"].Value;//--HIS医保目录项目描述
                mappingParams.ChargeItemDr = HisRow["ID"];//--HIS收费项ID
                mappingParams.DiretoryDr = CenterRow["ID"];//中心目录ID
                mappingParams.State = 1;//--状态 0、N (失效) 1、Y (有效)
                mappingParams.HisType = HisType;//目录类型 1药品 2诊疗 3耗材 4疾病
                mappingParams.HisTypeName = HisTypeName;//目录类型 名称
                mappingParams.InsuCode = dgvCenterDirectory.Rows[dgvCenterDirectory.CurrentRow.Index].Cells["Code"].Value;//--医保字典编码
                mappingParams.InsuName = dgvCenterDirectory.Rows[dgvCenterDirectory.CurrentRow.Index].Cells["Name"].Value;//--医保字典名称
                mappingParams.UpdateDate= DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); //--更新时间
                MappingJArray.Add(mappingParams);

                JObject para = new JObject();
                para.Add("params", MappingJArray);
                para.Add("code", "09010040");
                InvokeHelper invokeHelper = new InvokeHelper();
                JObject jsonObject = invokeHelper.invokeInsuService(para.ToString(), "插入对照信息");
                // errorCode is cast to int, so the reply must contain it; zero marks the row as
                // mapped, and any other value marks it as failed.
                if ((int)jsonObject["errorCode"] == 0)
                {
                    dgvHISDirectory.Rows[index].Cells["flag"].Value = "已对照";
                }
                else
                {
                    dgvHISDirectory.Rows[index].Cells["flag"].Value = "对照失败";
                }
            }
        }

        /// <summary>
        /// 取消目录对照
        /// </summary>
        private void CancleMapping()
        {
            // Only MapID and the HIS code identify the mapping to cancel; the insurance grid is
            // not read.
            int index = dgvHISDirectory.CurrentRow.Index;
            var HisRow = ((DataRowView)dgvHISDirectory.Rows[index].DataBoundItem).Row;
            JArray MappingJArray = new JArray();
            dynamic mappingParams = new JObject();
            mappingParams.ID = HisRow["MapID"];//--产生的时候的ID,若自身ID为空则传入0
            mappingParams.HospitalDr = GlobalVariables.hospitalDr;//--医院指针
            mappingParams.updateUserID = GlobalVariables.operatorNO;//--更新人工号
            mappingParams.InterfaceDr = int.Parse(cbxInterface.SelectedValue.ToString());//--界面ID
            mappingParams.HISCode = dgvHISDirectory.Rows[index].Cells["itemCode"].Value;//--HIS医保目录项目代码
            mappingParams.UpdateDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); //--更新时间
            MappingJArray.Add(mappingParams);

            JObject para = new JObject();
            para.Add("params", MappingJArray);
            para.Add("code", "09010041");
            InvokeHelper invokeHelper = new InvokeHelper();
            JObject jsonObject = invokeHelper.invokeInsuService(para.ToString(), "取消对照");
            if ((int)jsonObject["errorCode"] == 0)
            {
                // On success the row's insurance code and name are blanked and the flag returns to
                // 未对照, the value on which the double-click handler maps the row the next time.
                dgvHISDirectory.Rows[index].Cells["insuCode"].Value = "";
                dgvHISDirectory.Rows[index].Cells["insuName"].Value = "";
                dgvHISDirectory.Rows[index].Cells["flag"].Value = "未对照";
            }
            else
            {
                dgvHISDirectory.Rows[index].Cells["flag"].Value = "取消失败";
            }
        }
    }
}
