/*
 * Sets up the form and handles the download tab and the query buttons that feed the three
 * directory grids. The constructor initialises GlobalVariables from fixed settings before building
 * the controls, then picks the initial radio selections and wires the pager events. Form1_Load
 * fills both interface combo boxes. The download and query handlers read the directory type and
 * interface from the controls and pass them to queryHISInsuDirectory or queryHISDirectory: the
 * query buttons start at page 1 with 50 rows, while the pagers pass on the page they move to.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DirectoryDownload.Business;
using DirectoryDownload.FormSetter;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Collections.Concurrent;
using Sunny.UI;

namespace DirectoryDownload
{
    public partial class Form1 : Form
    {
        private System.ComponentModel.IContainer components = null;

        public Form1()
        {
            
            try
            {
                // GlobalVariables is initialised from this JSON text before any control is built.
                dynamic globalJson = new JObject();

                globalJson.HospitalNO = "55";
                globalJson.HospitalName = "成都普瑞眼科医院";
                globalJson.InterfaceNO = "C";
                globalJson.HospitalDr = 50;
                globalJson.InterfaceDr = 8;
                globalJson.CenterURL = "";
                globalJson.operatoType = "";

                globalJson.operatorNO = "0";
                globalJson.operatorName = "管理员";
                globalJson.hospitalMedInsuAreaCode = "";
                globalJson.ID = 1;
                GlobalVariables.Init(globalJson.ToString());

                InitializeComponent();

                rbgDirecType.SelectedIndex = 0;
                rbgDirecType_C.SelectedIndex = 0;
                rbSingleDown.Checked = true;
                // The handlers are attached after the initial selections, so those assignments do
                // not reach them through these subscriptions.
                rbgDirecType.ValueChanged += rbgDirecType_ValueChanged;
                pgDownload.PageChanged += pgDownload_PageChanged;
                pgCenterDirect.PageChanged += pgCenterDirect_PageChanged;

                // One header font and one cell font, sizes 9 and 8, are shared by all four grids.
                var fontHeader = new Font("UTF-8", 9);
                var fontCell = new Font("UTF-8", 8);

                dgvDirectoy.RowsDefaultCellStyle.Font = dgvCenterDirectory.RowsDefaultCellStyle.Font = dgvHISDirectory.RowsDefaultCellStyle.Font = dgvInterface.RowsDefaultCellStyle.Font = fontCell;
                dgvDirectoy.ColumnHeadersDefaultCellStyle.Font = dgvCenterDirectory.ColumnHeadersDefaultCellStyle.Font = dgvHISDirectory.ColumnHeadersDefaultCellStyle.Font = dgvInterface.ColumnHeadersDefaultCellStyle.Font = fontHeader;

                this.rbgInterface.SelectedIndex = 0;
                this.rbAll.Checked = true;
            }
            catch (Exception ex)
            {
                // A failure anywhere in construction is caught and shown as a message, so the
                // constructor still returns.
                MessageBox.Show("异常：" + ex.Message);
            }


        }

        private void Form1_Load(object sender, EventArgs e)
        {
            try
            {
                this.WindowState = FormWindowState.Maximized;

                ComboxSetter cbxsetter = new ComboxSetter();
                // The same setter fills both interface combos; the one on the download tab gets
                // its change handler only after it is filled.
                cbxsetter.setCbxInterfaceDataSource(this.cbxInterface);  
                cbxsetter.setCbxInterfaceDataSource(this.cbxInterface_down);

                cbxInterface_down.SelectedValueChanged += cbxInterface_down_SelectedValueChanged;
            }
            catch (Exception ex)
            {
                MessageBox.Show("异常：" + ex.Message);
            }
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {

            string error = string.Empty;

            HisBusiness hisBusiness = new HisBusiness();

            // Index 8 of the directory type group takes the dictionary download, built from the
            // type and date text boxes; any other index downloads that directory singly or
            // automatically.
            if (rbgDirecType.SelectedIndex == 8)
            {

                dynamic dicQuery = new JObject();
                dicQuery.type = tbDicType.Text;
                dicQuery.parentValue = "";
                dicQuery.admdvs = "";
                dicQuery.date = tbDicDate.Text;
                dicQuery.vali_flag = "";

                if (hisBusiness.downloadDicionary(dicQuery, this.uiProcessBar1, out error) != 0)
                {
                    MessageBox.Show(error);
                    return;
                }
            }
            else
            {
                if (rbSingleDown.Checked == true)
                {
                    string ver = tbVer.Text;
                    if (this.tbVer.Text != "")
                    {
                        ver = this.tbVer.Text;
                    }
                    // A failed single download shows its error and returns before the refresh,
                    // while a failed automatic download shows its error and still refreshes.
                    if (hisBusiness.SingleDownload(ver, this.rbgDirecType.SelectedIndex, this.uiProcessBar1, out error) != 0)
                    {
                        MessageBox.Show(error);
                        return;
                    }
                }

                if (rbAutoDown.Checked == true)
                {
                    if (hisBusiness.AutoDownload(this.rbgDirecType.SelectedIndex, this.uiProcessBar1, out error) != 0)
                    {
                        MessageBox.Show(error);
                    }
                }

            }

          
          

            //刷新
            btnQuery_Click(sender, e);
        }

      

        /// <summary>
        /// Refreshes dgvDirectoy at page 1 with 50 rows for the download tab's directory type and
        /// interface; it also runs after each download that does not return early.
        /// </summary>
        private void btnQuery_Click(object sender, EventArgs e)
        {
            int interfaceDr = int.Parse(this.cbxInterface_down.SelectedValue.ToString());

            queryHISInsuDirectory(rbgDirecType.SelectedIndex, 1, 50, this.dgvDirectoy,interfaceDr);
        }

        private void btnQueryHISDirectory_Click(object sender, EventArgs e)
        {
            // Column headers are set after the query, once the new table is bound to the grid.
            queryHISDirectory(1, 50);

            GridViewSetter gridviewset = new GridViewSetter();
            gridviewset.SetHeaderTextOfMapping_HisDirectory(dgvHISDirectory);
        }

        private void btnQueryCenterDirectory_Click(object sender, EventArgs e)
        {
            int interfaceDr = int.Parse(this.cbxInterface.SelectedValue.ToString());
            queryHISInsuDirectory(rbgDirecType_C.SelectedIndex, 1, 50, this.dgvCenterDirectory, interfaceDr);
        }

        /// <summary>
        /// Unlike the query buttons, the pager passes on its own page index and row count.
        /// </summary>
        private void pgDownload_PageChanged(object sender, object pagingSource, int pageIndex, int count)
        {
            int interfaceDr = int.Parse(this.cbxInterface_down.SelectedValue.ToString());
            queryHISInsuDirectory(rbgDirecType.SelectedIndex, pageIndex, count, this.dgvDirectoy, interfaceDr);

        }

        private void pgHISDirect_PageChanged(object sender, object pagingSource, int pageIndex, int count)
        {
            // The row count from the pager is ignored and 50 is used, matching the page size that
            // queryHISDirectory sets on pgHISDirect.
            queryHISDirectory(pageIndex, 50);
        }

    }
}
