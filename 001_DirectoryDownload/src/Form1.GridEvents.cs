/*
 * Wires the form's event handlers for the insurance catalogue, the hospital catalogue and the
 * interface settings grid. Paging, radio-group changes, menu clicks and double-clicks all lead
 * into shared routines: pgDownload_PageChanged, btnQuery_Click, Mapping, CancleMapping,
 * queryHISDirectory and queryInterfaceBasicInfo. The interface grid is edited through the
 * DataTable it is bound to, so adding and deleting here change only that table.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Sunny.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using System.Data.SqlClient;
using System.Management;

namespace DirectoryDownload
{
    public partial class Form1 : Form
    {
        private void pgCenterDirect_PageChanged(object sender, object pagingSource, int pageIndex, int count)
        {
            // 医保端字典翻页
            queryHISInsuDirectory(rbgDirecType_C.SelectedIndex, pageIndex, count, this.dgvCenterDirectory, int.Parse(this.cbxInterface.SelectedValue.ToString()));
        }


        //对照后医院端自动查询医保端字典对应的数据
        private void rbgDirecType_ValueChanged(object sender, int index, string text)
        {
            // Re-runs the query with an empty EventArgs, so the insurance-side list follows the
            // selected directory type.
            btnQuery_Click(null, new EventArgs());
        }

        //取消对照菜单
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            CancleMapping();
        }

        //对照菜单
        private void tsmiMapping_Click(object sender, EventArgs e)
        {
            Mapping();
        }

        //医院字典双击对照与取消对照
        private void dgvHISDirectory_DoubleClick(object sender, EventArgs e)
        {
            //1.判断对照标识值
            int pageNum = pgHISDirect.ActivePage;
            if (dgvHISDirectory.CurrentRow == null) return;
            // The row's flag text decides the action: unmapped rows are mapped, mapped rows are
            // unmapped, and any other value does nothing.
            string flag = dgvHISDirectory.Rows[dgvHISDirectory.CurrentRow.Index].Cells["flag"].Value.ToString();

            if (flag == "未对照")
            {
               Mapping();
            } else if (flag == "已对照")
            {
               CancleMapping();
            }

            // The page number was read before mapping. When "All" is selected, that same page is
            // reloaded at 50 rows per page to show the changed flag.
            if (rbAll.Checked)
            {
                queryHISDirectory(pageNum,50);
            }
        }

        private void dgvDirectoy_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        
        private void dgvDirectoy_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            
        }

        private void uiRadioButton1_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void dgvDirectoy_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // The rectangle is 4 pixels narrower than the row header. The 1-based row number is
            // drawn right-aligned in it, so row index 0 shows "1".
            Rectangle rectangle = new Rectangle(e.RowBounds.Location.X,
            e.RowBounds.Location.Y,
            dgvDirectoy.RowHeadersWidth - 4,
            e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics,
            (e.RowIndex + 1).ToString(),
            dgvDirectoy.RowHeadersDefaultCellStyle.Font,
            rectangle,
            dgvDirectoy.RowHeadersDefaultCellStyle.ForeColor,
            TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }

        private void rbAutoDown_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void uiRadioButton2_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void btnIntefaceQuery_Click(object sender, EventArgs e)
        {
            // 接口基础信息查询
            queryInterfaceBasicInfo(rbgInterface.SelectedIndex);
            
        }

        private void rbgInterface_ValueChanged(object sender, int index, string text)
        {
            queryInterfaceBasicInfo(index);
        }

        private void btnInterfaceAdd_Click(object sender, EventArgs e)
        {
            // The grid is made editable so the blank row added to the bound table can be filled
            // in.
            dgvInterface.ReadOnly = false;

            DataTable dt = (DataTable)dgvInterface.DataSource;
            DataRow row = dt.NewRow();
            dt.Rows.Add(row);

        }

        private void btnInterfaceDelete_Click(object sender, EventArgs e)
        {
            dgvInterface.ReadOnly = true;

            DataTable dt = (DataTable)dgvInterface.DataSource;

            // The row bound to the current grid row, so a new row without an ID can be deleted too.
            DataRow[] dr = { ((DataRowView)dgvInterface.CurrentRow.DataBoundItem).Row };

            
            // DataRow.Delete marks the row as deleted, or removes it at once if it was only added
            // and never accepted.
            dr[0].Delete();     //删除行
            dgvInterface.ReadOnly = false;
        }
    };
}
