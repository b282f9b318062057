/*
 * Writes tabular data into a new Excel workbook through Office automation and saves it to a file.
 * ExportDataGridViewToExcel asks for the target path with a SaveFileDialog, then
 * DataGridViewtoExcel fills one sheet cell by cell and saves a copy. DataTabletoExcel does the
 * same for a DataTable. Both writers put headers in row 1 and data from row 2. Both close the
 * workbook and quit Excel in a finally block around the save.
 */
using System.Data;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace RFIDApplication.Common.Helper
{
    public class ExportDataToExcel
    {
        /// <summary>
        /// 导出DataGridView中的数据到Excel
        /// </summary>
        /// <param name="tmpDgv">DataGridView</param>
        /// <param name="XLSName">XLS文件名称</param>
        public static void ExportDataGridViewToExcel(DataGridView tmpDgv,string XLSName)
        {
            SaveFileDialog xlsSave = new SaveFileDialog();
            xlsSave.Filter = "Excel files (*.xls)|*.xls";
            xlsSave.FilterIndex = 0;
            xlsSave.RestoreDirectory = true;
            xlsSave.CreatePrompt = true;
            xlsSave.Title = "导出Excel文件到";
            xlsSave.FileName = XLSName;
            // Nothing is written if the user cancels. An exception during the export skips the
            // success message and is passed on to the caller.
            if (xlsSave.ShowDialog()== DialogResult.OK)
            {
                string fileName = xlsSave.FileName;
                try
                {
                    DataGridViewtoExcel(tmpDgv, fileName);
                    MessageHelper.MsgInfo("导出文件成功！");
                }
                catch (System.Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 把DataGridView中的数据生成EXCEL
        /// </summary>
        /// <param name="tmpDgv">DataGridView</param>
        /// <param name="strFileName">要输出的文件名称(全路径)</param>
        private static void DataGridViewtoExcel(DataGridView tmpDgv, string strFileName)
        {
            //参数验证
            if (tmpDgv == null) return;
            int rowscount = tmpDgv.Rows.Count;
            int colscount = tmpDgv.Columns.Count;
            int Excelrow = 1;
            // Excel cells are 1-based, so the column counter starts at 0 and is incremented before
            // each write.
            int Execelcol = 0;

            //生成Excel对象
            Excel.Application objExcel = new Excel.ApplicationClass();
            objExcel.DefaultFilePath = " ";
            objExcel.DisplayAlerts = true;
            objExcel.SheetsInNewWorkbook = 1;
            Excel.Workbook objWorkbook = objExcel.Workbooks.Add(true); //Add表页
            for (int i = 0; i < tmpDgv.ColumnCount; i++)
            {
                // Hidden grid columns are skipped and the visible ones are packed to the left.
                // With columns A visible, B hidden and C visible, A goes to Excel column 1 and C
                // to column 2. The data loop applies the same rule, so values stay under their
                // headers.
                if (tmpDgv.Columns[i].Visible == true)
                {
                    Execelcol++;
                    objExcel.Cells[Excelrow, Execelcol] = tmpDgv.Columns[i].HeaderText;
                }
            }

            //数据区
            for (int i = 0; i < rowscount; i++)
            {
                // The grid's new-row placeholder is skipped so it does not become an empty sheet
                // row. Convert.ToString turns a null cell value into an empty string.
                if (tmpDgv.Rows[i].IsNewRow) continue;
                Excelrow++;
                Execelcol = 0;
                for (int j = 0; j < colscount; j++)
                {
                    if (tmpDgv.Columns[j].Visible == true)
                    {
                        Execelcol++;
                        objExcel.Cells[Excelrow,Execelcol] = System.Convert.ToString(tmpDgv.Rows[i].Cells[j].Value);
                    }
                }
            }


            try
            {
                // SaveCopyAs writes the file without marking the workbook itself saved, and
                // Close(false) then discards the workbook without a prompt. Quit still runs if
                // saving throws.
                objWorkbook.SaveCopyAs(strFileName); //保存
            }
            finally
            {
                objWorkbook.Close(false);
                objExcel.Quit();
            }
        }


        /// <summary>
        /// 导出DataTable中的数据到Excel
        /// </summary>
        /// <param name="tmpDataTable">数据源</param>
        /// <param name="strFileName">输出文件路径</param>
        private static void DataTabletoExcel(DataTable tmpDataTable, string strFileName)
        {
            //参数验证
            if (tmpDataTable == null) return;
            int rowscount = tmpDataTable.Rows.Count;
            int colscount = tmpDataTable.Columns.Count;
            int Excelrow = 1;
            int Execelcol = 0;

            //生成Excel对象
            Excel.Application objExcel = new Excel.ApplicationClass();
            objExcel.DefaultFilePath = " ";
            objExcel.DisplayAlerts = true;
            objExcel.SheetsInNewWorkbook = 1;
            Excel.Workbook objWorkbook = objExcel.Workbooks.Add(true); //Add表页

            //填充表头
            foreach (DataColumn dc in tmpDataTable.Columns)
            {
                Execelcol++;
                objExcel.Cells[Excelrow, Execelcol] = dc.ColumnName;
            }

            //数据区
            for (int i = 0; i < rowscount; i++)
            {
                Excelrow++;
                Execelcol = 0;
                for (int j = 0; j < colscount; j++)
                {
                    Execelcol++;
                    // Every column is written, with ColumnName as the header text, and DBNull
                    // values become empty strings through ToString.
                    objExcel.Cells[Excelrow, Execelcol] = tmpDataTable.Rows[i][j].ToString();
                }
            }

            try
            {
                objWorkbook.SaveCopyAs(strFileName); //保存
            }
            finally
            {
                objWorkbook.Close(false);
                objExcel.Quit();
            }
        }
    }
}
