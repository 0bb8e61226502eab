/*
 * Writes a `DataTable` to an .xls workbook with NPOI's HSSF format, in one sheet named "Sheet1".
 * The method never throws to the caller: success returns the same path, and any failure is logged
 * and turns into "".
 */
using System;
using System.Data;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace DordaVik.Forms
{
    /// <summary>
    /// DataTable 导出为 Excel(.xls)：首行为列名，其后每行一条记录
    /// </summary>
    class ExportToExcel
    {
        /// <summary>
        /// 成功返回文件路径，失败返回空串
        /// </summary>
        public static string DataTabletoExcel(DataTable dt, string fileName)
        {
            try
            {
                IWorkbook workbook = new HSSFWorkbook();
                ISheet sheet = workbook.CreateSheet("Sheet1");
                IRow header = sheet.CreateRow(0);
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    header.CreateCell(j).SetCellValue(dt.Columns[j].Caption);
                }
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Data rows start at index 1 because row 0 holds the captions.
                    IRow row = sheet.CreateRow(i + 1);
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        // Every value goes through `ToString`, so numbers and dates become text
                        // cells and `DBNull` becomes an empty cell.
                        row.CreateCell(j).SetCellValue(dt.Rows[i][j].ToString());
                    }
                }
                // `FileMode.Create` overwrites an existing file at that path.
                using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    workbook.Write(fs);
                }
                return fileName;
            }
            catch (Exception ex)
            {
                // A null table, a bad or locked path, or more rows than the .xls format's 65,536
                // limit all end here.
                Variables.Global.writeLog("DataTabletoExcel", fileName, ex.Message);
                return "";
            }
        }
    }
}
