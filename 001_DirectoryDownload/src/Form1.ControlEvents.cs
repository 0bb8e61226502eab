/*
 * Handles events on the main form and copies the chosen insurance interface's settings into shared
 * static state. Picking an interface in the download combo box fetches its record as JSON and
 * stores the hospital, interface, centre address, business DLL and area code in GlobalVariables,
 * where other code can read them. The radio buttons rerun the hospital directory query, and a
 * button unlocks the interface grid for editing. Many handlers are empty designer bindings.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Sunny.UI;
using DirectoryDownload.Business;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace DirectoryDownload
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// With a handler attached, even an empty one, the DataGridView raises no default error
        /// dialog for bad cell values, so conversion errors pass silently.
        /// </summary>
        private void dgvInterface_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            
        }

        /// <summary>
        /// The grid stays read-only until this button is clicked, and nothing here sets it back.
        /// </summary>
        private void uiButton1_Click(object sender, EventArgs e)
        {
            //修改加载模式，一定要否则无法修改表格
            dgvInterface.ReadOnly = false;
        }

        private void uiRadioButtonGroup1_ValueChanged(object sender, int index, string text)
        {

        }

        private void dgvHISDirectory_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
           
        }

        private void dgvHISDirectory_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void uiGroupBox2_Click(object sender, EventArgs e)
        {

        }

        private void cbxInterface_down_SelectedValueChanged(object sender, EventArgs e)
        {
            // SelectedValue must hold the interface's integer id: int.Parse throws on non-numeric
            // text, and a null SelectedValue throws before parsing.
            GlobalVariables.interfaceDr_Download = int.Parse(cbxInterface_down.SelectedValue.ToString());
            IrisInterfaceService interfaceService = new IrisInterfaceService();
            JObject interfaceInfo = interfaceService.getInterface(cbxInterface_down.SelectedValue.ToString());
            // Json.NET's explicit (string) cast gives null for a null token, while the (int) casts
            // below throw if HospitalDr or ID is absent or null.
            GlobalVariables.hospitalNO = (string)interfaceInfo["HospitalNO"];
            GlobalVariables.hospitalDr = (int)interfaceInfo["HospitalDr"];
            GlobalVariables.InterfaceID = GlobalVariables.interfaceNO = (string)interfaceInfo["InterfaceNO"];
            GlobalVariables.interfaceDr = (int)interfaceInfo["ID"];
            GlobalVariables.centerURL = (string)interfaceInfo["CenterURL"];
            GlobalVariables.businessDllName = (string)interfaceInfo["DLLName"];
            GlobalVariables.patientMedInsuAreaCode = (string)interfaceInfo["AreaCode"];
        }

        private void panel5_Paint(object sender, PaintEventArgs e)
        {

        }

        private void rbAll_ValueChanged(object sender, bool value)
        {
            // Reuses the query button's handler and passes a null sender, so that handler must not
            // depend on sender.
            btnQueryHISDirectory_Click(null, new EventArgs());
        }

        private void rbMaped_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires both when a radio button gains its check and when it loses it,
            // so one switch between mapped and unmapped can reach this same call from both
            // handlers.
            this.queryHISDirectory(1, 50);
        }

        private void rbNoMaped_CheckedChanged(object sender, EventArgs e)
        {
            this.queryHISDirectory(1, 50);
        }

        private void pgHISDirect_Click(object sender, EventArgs e)
        {

        }

        private void cmsMapping_Opening(object sender, CancelEventArgs e)
        {

        }

        private void 测试ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
        }

        private void panel6_Paint(object sender, PaintEventArgs e)
        {

        }

        private void tbCenterDirectoryFilter_TextChanged(object sender, EventArgs e)
        {
        }

        private void uiTextBox1_TextChanged(object sender, EventArgs e)
        {
        }

        private void dgvCenterDirectory_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void cmsUpdateAuxInfo_Opening(object sender, CancelEventArgs e)
        {

        }

        private void 更新ToolStripMenuItem_Click(object sender, EventArgs e)
        {
           
        }

        private void ToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void cbxInterface_SelectedIndexChanged(object sender, EventArgs e)
        {
 
        }

        private void uiButton2_Click(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            // The components container holds designer-created non-control components and is only
            // released on explicit disposal, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base Form disposal releases the child controls and the window handle.
            base.Dispose(disposing);
        }
    }
}
