/*
 * Moves tabular data between the application and spreadsheet or text files. DataTable or
 * DataGridView contents go into new or template-based workbooks through Excel automation, rows go
 * into tab- or comma-separated UTF-8 text, and sheets come back as DataTables through OLE DB or
 * cell-by-cell automation. The class is reached through one lazily created shared instance. Every
 * automation method stores its Excel application in the shared rptExcel field, which
 * KillSpecialExcel later uses to find and end that process. Each export with data fills cells
 * while updating a progress form once per row, saves a copy to the target path, then in a finally
 * block quits Excel, kills its process and releases the COM objects.
 */
using System;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.Threading;
using System.Diagnostics;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
namespace Public
{
    /// <summary>
    /// DataGridView导出EXCEL
    /// </summary>
    public class ExportReport
    {
        /// <summary>
        /// Maps a window handle to the id of the process that owns it; KillSpecialExcel uses this
        /// to get from the Excel application's window to its process.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        private static extern int GetWindowThreadProcessId(IntPtr hWnd, out int lpdwProcessId);

        /// <summary>
        /// Passed for each optional argument of Workbooks._Open so that Excel applies its own
        /// default for that argument.
        /// </summary>
        protected object missing = System.Reflection.Missing.Value;
        /// <summary>
        /// Excel application of the most recent automation call. Each export or automated import
        /// overwrites it and KillSpecialExcel reads it, so two calls running at once would share
        /// this one field.
        /// </summary>
        private Excel.Application rptExcel = null;

        /// <summary>
        /// 测试数据表
        /// </summary>
        private DataTable dt = new DataTable();
        /// <summary>
        /// 临时数据表
        /// </summary>
        private DataTable dtTemp = new DataTable();


        /// <summary>
        /// Holds the single instance returned by INSTANCE; the constructor is private, so INSTANCE
        /// is the only way to obtain one.
        /// </summary>
        private static ExportReport _INSTANCE = null;
        private ExportReport()
        {

        }
        /// <summary>
        /// Creates the instance on first use and returns the same object afterwards, so the
        /// rptExcel state is shared by all callers.
        /// </summary>
        public static ExportReport INSTANCE()
        {
            if (null == _INSTANCE)
            {
                _INSTANCE = new ExportReport();
            }
            return _INSTANCE;
        }

        /// <summary>
        /// 通用导出
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public DataTable ToDataTable(IList list)
        {
            DataTable result = new DataTable();
            // A null or empty list yields a table with no columns and no rows. Otherwise there is
            // one column per public property of the first element's runtime type, with that
            // property's declared type. The same PropertyInfo objects then read every element, so
            // all elements are expected to share that type.
            if (list != null && list.Count > 0)
            {
                PropertyInfo[] propertys = list[0].GetType().GetProperties();
                foreach (PropertyInfo pi in propertys)
                {
                   result.Columns.Add(pi.Name, pi.PropertyType);
                }

                for (int i = 0; i < list.Count; i++)
                {
                    ArrayList tempList = new ArrayList();
                    foreach (PropertyInfo pi in propertys)
                    {
                        object obj = pi.GetValue(list[i], null);
                        tempList.Add(obj);
                    }
                    object[] array = tempList.ToArray();
                    // LoadDataRow with true adds the value array as a new row in column order and
                    // accepts changes, so rows come back Unchanged rather than Added.
                    result.LoadDataRow(array, true);
                }
            }
            return result;
        }

        #region 导出EXCEL
        /// <summary>
        /// 导出到Excel
        /// </summary>
        /// <param name="dt">数据源</param>
        /// <param name="saveFile">Excel路径</param>
        /// <param name="title">标题</param>
        public void ExportExcel(DataTable dt, string saveFile, string title)
        {
            // Starts a new Excel instance from the COM class id and keeps it in rptExcel, where
            // KillSpecialExcel can find it later.
            rptExcel = (Excel.Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
            if (null == rptExcel)
            {
                MessageBox.Show("无法打开EXcel，请检查Excel是否可用或者是否安装好Excel", "系统提示");
                return;
            }

            // An empty table shows a message and returns after the application has already been
            // started, so it is quit and killed here.
            if (dt == null || dt.Rows.Count <= 0)
            {
                MessageBox.Show("没有数据", "系统提示");
                rptExcel.Quit();
                KillSpecialExcel();
                return;
            }

            // Layout: the title is in row 1, column names are in row 2, and data starts at row 3.
            // With 5 rows and 4 columns the data fills A3:D7, and the bordered block is A2:D7.
            int rLength = dt.Rows.Count;
            int cLength = dt.Columns.Count;
            float x = 0;

            // The caller's culture is saved here and restored once formatting is done, before the
            // file is saved.
            System.Globalization.CultureInfo currentCI = Thread.CurrentThread.CurrentCulture;
            //将现成的区域设置转换为美国区域，在美国的区域里，小数的表现形式是以点号来区分的
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");

            Excel.Workbook workbook = rptExcel.Workbooks.Add(Excel.XlWBATemplate.xlWBATWorksheet);
            Excel.Worksheet worksheet = (Excel.Worksheet)workbook.Sheets[1];
            worksheet.Name = "报表";

            worksheet.Cells[1, 1] = title;

            for (int i = 0; i < cLength; i++)
            {
                worksheet.Cells[2, i + 1] = dt.Columns[i].ColumnName;
            }

            object[,] datas = new object[rLength, cLength];

            // 开始显示进度条
            FrmProgressBar frmProgressBar = new FrmProgressBar();
            frmProgressBar.Show();

            for (int r = 0; r < rLength; r++)
            {
                for (int c = 0; c < cLength; c++)
                {
                    // Each cell is written separately as the ToString text of its value, formatted
                    // under the en-US culture set above.
                    worksheet.Cells[r + 3, c + 1] = dt.Rows[r][c].ToString();
                }

                // 表格的行数 进度条
                x = ((float)(r + 1) * 100) / rLength;
                // Percent of rows done: with 4 rows, index 0 gives 25 and the last row gives 100.
                // The label shows it with two decimals ("25.00") and the bar gets the rounded
                // integer.
                frmProgressBar._进度条.Text = x.ToString("n") + "%";
                frmProgressBar.progressBar1.Value = Convert.ToInt32(x);

                // Lets the UI thread handle pending messages so the progress form repaints during
                // the loop; other UI events can also run at this point.
                Application.DoEvents();

            }

            // The title cell is merged from column 1 to the last data column, then centred and
            // styled.
            worksheet.get_Range(worksheet.Cells[1, 1], worksheet.Cells[1, cLength]).MergeCells = true;

            //水平居中
            worksheet.get_Range(worksheet.Cells[1, 1], worksheet.Cells[1, cLength]).HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            worksheet.get_Range(worksheet.Cells[1, 1], worksheet.Cells[1, cLength]).RowHeight = 38;
            worksheet.get_Range(worksheet.Cells[1, 1], worksheet.Cells[1, cLength]).Font.Bold = true;
            worksheet.get_Range(worksheet.Cells[1, 1], worksheet.Cells[1, cLength]).Font.Name = "黑体";
            worksheet.get_Range(worksheet.Cells[1, 1], worksheet.Cells[1, cLength]).Font.Size = 16;

            worksheet.get_Range(worksheet.Cells[2, 1], worksheet.Cells[rLength + 2, cLength]).Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
            worksheet.get_Range(worksheet.Cells[2, 1], worksheet.Cells[rLength + 2, cLength]).Columns.AutoFit();

            Thread.CurrentThread.CurrentCulture = currentCI;

            try
            {
                // 关闭进度条
                // 去除保存提示
                workbook.Saved = true;
                // Saved is set first so that the Quit in the finally block does not stop on a save
                // prompt. SaveCopyAs then writes the workbook to saveFile without changing the
                // open workbook itself.
                workbook.SaveCopyAs(saveFile);
                frmProgressBar.Close();
                MessageBox.Show("数据已经成功导出为Excel文件！", "成功导出");
            }
            catch (Exception ex)
            {
                frmProgressBar.Close();
                MessageBox.Show("导出文件出错，文件可能正被打开，具体原因：" + ex.Message, "出错信息");
            }
            finally
            {
                // The caller's DataTable is disposed here on both success and failure, so it
                // should not be used after this call. The early return for an empty table does not
                // reach this point.
                dt.Dispose();
                // KillSpecialExcel still reads rptExcel, so it runs after Quit but before the COM
                // references are released.
                rptExcel.Quit();
                //杀死EXCEL打开的进程
                KillSpecialExcel();
                System.Runtime.InteropServices.Marshal.ReleaseComObject(rptExcel);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(workbook);
                GC.Collect();
            }
        }

        /// <summary>
        /// EXPORT  EXCEL
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="saveFile"></param>
        /// <param name="_Title"></param>
        public void ExportExcel(DataGridView dt, string saveFile, string _Title)
        {
            rptExcel = (Excel.Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
            if (null == rptExcel)
            {
                MessageBox.Show("无法打开EXcel，请检查Excel是否可用或者是否安装好Excel", "系统提示");
                return;
            }

            if (dt == null || dt.Rows.Count <= 0)
            {
                MessageBox.Show("没有数据", "系统提示");
                rptExcel.Quit();
                KillSpecialExcel();
                return;
            }

            int rLength = dt.Rows.Count;
            int cLength = dt.Columns.Count;

            float x = 0;

            System.Globalization.CultureInfo currentCI = Thread.CurrentThread.CurrentCulture;
            //将现成的区域设置转换为美国区域，在美国的区域里，小数的表现形式是以点号来区分的
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            Excel.Workbook workbook = rptExcel.Workbooks.Add(Excel.XlWBATemplate.xlWBATWorksheet);
            Excel.Worksheet worksheet = (Excel.Worksheet)workbook.Sheets[1];
            worksheet.Name = "报表";

            worksheet.Cells[1, 1] = _Title;

            // m counts visible columns and is also the next free header column. With four columns
            // where the second is hidden, headers go to columns 1 to 3 and m ends at 3; m then
            // sizes the data array and every range below.
            int m = 0;
            for (int i = 0; i < cLength; i++)
            {
                if (dt.Columns[i].Visible)
                {
                    worksheet.Cells[2, 1 + m++] = dt.Columns[i].HeaderText;
                }
            }

            // The data array is string-typed, so every value is converted to a string before it is
            // written.
            string[,] datas = new string[rLength, m];

            // 开始显示进度条
            FrmProgressBar frmProgressBar = new FrmProgressBar();
            frmProgressBar.Show();

            for (int ri = 0; ri < rLength; ri++)
            {
                // r is the output column within this row. It advances only for visible columns,
                // which keeps the data aligned with the headers written above.
                int r = 0;
                for (int ci = 0; ci < cLength; ci++)
                {
                    if (dt.Columns[ci].Visible)
                    {
                        // Values of type DateTime become text in a fixed year-month-day time
                        // pattern. Null and all other types become their string concatenation
                        // result, and null gives an empty string.
                        if(dt[ci, ri].Value+""!="" 
                            && dt[ci, ri].Value.GetType().ToString()=="System.DateTime")
                            datas[ri, r] = Convert.ToDateTime(dt[ci, ri].Value).ToString("yyyy-MM-dd HH:mm:ss");
                        else
                            datas[ri, r] = dt[ci, ri].Value+"";

                        r++;
                    }
                }

                // 表格的行数 进度条
                x = ((float)(ri + 1) * 100) / rLength;
                frmProgressBar._进度条.Text = x.ToString("n") + "%";
                frmProgressBar.progressBar1.Value = Convert.ToInt32(x);

                Application.DoEvents();

            }

            // All data is written in one assignment of the 2-D array to Value2. The target block,
            // rows 3 to rLength+2 and columns 1 to m, has the same rLength by m shape as the
            // array.
            worksheet.get_Range(worksheet.Cells[3, 1], worksheet.Cells[rLength + 2, m]).Value2 = datas;

            worksheet.get_Range(worksheet.Cells[1, 1], worksheet.Cells[1, m]).MergeCells = true;

            //水平居中
            worksheet.get_Range(worksheet.Cells[1, 1], worksheet.Cells[1, m]).HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            worksheet.get_Range(worksheet.Cells[1, 1], worksheet.Cells[1, m]).RowHeight = 38;
            worksheet.get_Range(worksheet.Cells[1, 1], worksheet.Cells[1, m]).Font.Bold = true;
            worksheet.get_Range(worksheet.Cells[1, 1], worksheet.Cells[1, m]).Font.Name = "黑体";
            worksheet.get_Range(worksheet.Cells[1, 1], worksheet.Cells[1, m]).Font.Size = 16;

            worksheet.get_Range(worksheet.Cells[2, 1], worksheet.Cells[rLength + 2, m]).Borders.LineStyle = Excel.XlLineStyle.xlContinuous;

            worksheet.get_Range(worksheet.Cells[2, 1], worksheet.Cells[rLength + 2, m]).Columns.AutoFit();

            Thread.CurrentThread.CurrentCulture = currentCI;

            try
            {
                // 关闭进度条
                // 去除保存提示
                workbook.Saved = true;
                workbook.SaveCopyAs(saveFile);
                frmProgressBar.Close();
                MessageBox.Show("数据已经成功导出为Excel文件！", "成功导出", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                frmProgressBar.Close();
                MessageBox.Show("导出文件出错，文件可能正被打开，具体原因：" + ex.Message, "出错信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                rptExcel.Quit();
                //杀死EXCEL打开的进程
                KillSpecialExcel();
                System.Runtime.InteropServices.Marshal.ReleaseComObject(rptExcel);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(workbook);
                GC.Collect();
            }
        }

        /// <summary>
        /// Plain export of the visible grid columns, with no title or borders: headers and raw cell
        /// values are written into text-formatted cells.
        /// </summary>
        public void ExportExcel(DataGridView dt, string saveFile)
        {
            rptExcel = (Excel.Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
            if (null == rptExcel)
            {
                MessageBox.Show("无法打开EXcel，请检查Excel是否可用或者是否安装好Excel", "系统提示");
                return;
            }

            if (dt == null || dt.Rows.Count <= 0)
            {
                MessageBox.Show("没有数据", "系统提示");
                rptExcel.Quit();
                KillSpecialExcel();
                return;
            }

            int rLength = dt.Rows.Count;
            int cLength = dt.Columns.Count;

            float x = 0;

            System.Globalization.CultureInfo currentCI = Thread.CurrentThread.CurrentCulture;
            //将现成的区域设置转换为美国区域，在美国的区域里，小数的表现形式是以点号来区分的
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");

            Excel.Workbook workbook = rptExcel.Workbooks.Add(Excel.XlWBATemplate.xlWBATWorksheet);
            Excel.Worksheet worksheet = (Excel.Worksheet)workbook.Sheets[1];
            // There is no title row in this overload: headers take row 1 and data starts at row 2.
            worksheet.Name = "Sheet1";

       
            int m = 0;
            for (int i = 0; i < cLength; i++)
            {
                if (dt.Columns[i].Visible)
                {
                    worksheet.Cells[1, 1 + m++] = dt.Columns[i].HeaderText;
                }
            }

            // Cells keep their raw values here. No string conversion is done, unlike in the titled
            // grid overload.
            object[,] datas = new object[rLength, m];

            // 开始显示进度条
            FrmProgressBar frmProgressBar = new FrmProgressBar();
            frmProgressBar.Show();

            for (int ri = 0; ri < rLength; ri++)
            {
                int r = 0;
                DataGridViewRow theRow = dt.Rows[ri];
                for (int ci = 0; ci < cLength; ci++)
                {
                    if (dt.Columns[ci].Visible)
                    {
                        datas[ri, r] = theRow.Cells[ci].Value;
                        r++;
                    }
                }

                // 表格的行数 进度条
                x = ((float)(ri + 1) * 100) / rLength;
                frmProgressBar._进度条.Text = x.ToString("n") + "%";
                frmProgressBar.progressBar1.Value = Convert.ToInt32(x);

                Application.DoEvents();

            }

            #region 新加的

            // The data range runs from row 2 to row rLength+1; with 10 rows that is rows 2 to 11,
            // columns 1 to m.
            Excel.Range range = worksheet.get_Range(worksheet.Cells[2, 1], worksheet.Cells[rLength + 1, m]);

            // The text format is set before the values are assigned so that Excel keeps them as
            // text instead of converting them to numbers or dates.
            range.NumberFormat = "@";
            range.Value2 = datas;

            // The header row and the data then share the text format and are auto-fitted together.
            worksheet.get_Range(worksheet.Cells[1, 1], worksheet.Cells[rLength + 1, m]).NumberFormat = "@";
            worksheet.get_Range(worksheet.Cells[1, 1], worksheet.Cells[rLength + 1, m]).Columns.AutoFit();

            Thread.CurrentThread.CurrentCulture = currentCI;

            #endregion
            // Unlike the other exports, a successful save shows no message; only a failure is
            // reported.
            try
            {
                // 关闭进度条
                // 去除保存提示
                workbook.Saved = true;
                workbook.SaveCopyAs(saveFile);
                frmProgressBar.Close();
            }
            catch (Exception ex)
            {
                frmProgressBar.Close();
                MessageBox.Show("导出文件出错，文件可能正被打开，具体原因：" + ex.Message, "出错信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                rptExcel.Quit();
                //杀死EXCEL打开的进程
                KillSpecialExcel();
                System.Runtime.InteropServices.Marshal.ReleaseComObject(rptExcel);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(workbook);
                GC.Collect();
            }
        }

        #endregion

        #region  根据模板导出EXCEL
        /// <summary>
        /// 根据Excel模板输出Excel文件,并导出Excel文件到指定目录
        /// </summary>
        /// <param name="dt">数据源</param>
        /// <param name="_输出文件路径">Excel文件路径</param>
        /// <param name="_title">Excel文件标题</param>
        /// <param name="_模板路径">模板文件路径</param>
        public void ExportExcel(DataTable dt, string _输出文件路径, string _title, string _模板路径, string[] cols)
        {
            // A missing path or template throws before Excel is started, so there is nothing to
            // clean up on these paths.
            if (_模板路径 == null)
                throw new Exception("Excel模板文件路径不能为空！");
            if (_输出文件路径 == null)
                throw new Exception("输出Excel文件路径不能为空！");
            if (!File.Exists(_模板路径))
                throw new Exception("指定路径的Excel模板文件不存在！");

            // Excel is kept hidden while the template is opened and filled.
            rptExcel = (Excel.Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
            rptExcel.Visible = false;

            Excel.Workbook xlWorkBook = rptExcel.Workbooks._Open(_模板路径,
                missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing);

            // Only the template's first worksheet is filled.
            Excel.Worksheet templateWorkSheet = (Excel.Worksheet)xlWorkBook.Worksheets[1];

            FrmProgressBar frmProgressBar = new FrmProgressBar();
            frmProgressBar.Show();

            // offset leaves the template's first two rows untouched, so data starts at row 3.
            // currentrow counts finished rows from 1 and drives the progress value.
            int offset = 2;
            int currentrow = 1;
            int rCnt = dt.Rows.Count;
            float x ;
            // cols names the DataTable columns to export and sets their order; a name the table
            // does not have makes the row indexer throw.
            object[,] datas = new object[rCnt, cols.Length];
            for (int r = 0; r < rCnt; r++)
            {
                for (int c = 0; c < cols.Length; c++)
                {
                    datas[r, c] = dt.Rows[r][cols[c]];
                }
                // 表格的行数 进度条
                x = ((float)(currentrow++) * 100) / rCnt;
                frmProgressBar._进度条.Text = x.ToString("n") + "%";
                frmProgressBar.progressBar1.Value = Convert.ToInt32(x);

                Application.DoEvents();
            }

            // The block runs from row 3 to row 2+rCnt and from column 1 to cols.Length; with 3
            // rows and 2 names that is A3:B5. Borders are drawn on the same cells before the
            // values are written.
            Excel.Range range = templateWorkSheet.get_Range(templateWorkSheet.Cells[offset + 1, 1], templateWorkSheet.Cells[offset + rCnt, cols.Length]);
            range.Borders.LineStyle = Excel.XlLineStyle.xlContinuous; 
            range.Value2 = datas;

            try
            {
                // 另存为到指定的Excel文件中 
                xlWorkBook.Saved = true;
                // The template file on disk is not modified; only a copy holding the filled data
                // is written to the output path.
                xlWorkBook.SaveCopyAs(_输出文件路径);

                // 关闭进度条
                frmProgressBar.Close();

                // 完成后显示对话框
                MessageBox.Show("数据已经成功导出为Excel文件！", "成功导出");

            }
            catch (Exception ex)
            {
                frmProgressBar.Close();
                MessageBox.Show("导出文件出错，文件可能正被打开，具体原因：" + ex.Message, "出错信息");
            }
            finally
            {
                rptExcel.Quit();
                //杀死EXCEL打开的进程
                KillSpecialExcel();
                System.Runtime.InteropServices.Marshal.ReleaseComObject(rptExcel);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(templateWorkSheet);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(xlWorkBook);
                GC.Collect();
            }
        }
        #endregion

        #region 杀死Excel进程
        /// <summary>
        /// 杀死Excel进程
        /// </summary>
        public void KillSpecialExcel()
        {
            try
            {
                // Finds the process that owns rptExcel's window and kills it. Every caller in this
                // class runs it after Quit and before the COM reference is released. Any error,
                // including a process that has already exited, is only written to the console.
                if (rptExcel != null)
                {
                    int id = 0;
                    GetWindowThreadProcessId(new IntPtr(rptExcel.Hwnd), out id);
                    Process p = Process.GetProcessById(id);
                    p.Kill();
                }
            }
            catch (Exception theException)
            {
                System.Console.WriteLine("Delete Excel Process Error:" + theException.Message);
            }
        }

        private void KillAllExcel()
        {
            // Ends every running process named EXCEL in any letter case, not only the one started
            // by this class.
            Process[] myProcesses = Process.GetProcesses();
            for (int i = 0; i < myProcesses.Length; i++)
            {
                if (myProcesses[i].ProcessName.ToUpper() == "EXCEL")
                {
                    myProcesses[i].Kill();
                }
            }
        } 
        #endregion

        #region 导出文本
        /// <summary>
        /// 导出数据到文本
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="_输出文件路径"></param>
        public void 导出文本(DataTable dt, string _输出文件路径, string[] cols)
        {
            // A null path throws before any file is created.
            if (_输出文件路径 == null)
                throw new Exception("输出文本文件路径不能为空！");

            UTF8Encoding utf8 = new UTF8Encoding();

            // FileMode.Create makes a new file or truncates an existing one. Encoding.UTF8 makes
            // the writer start the file with a byte order mark.
            FileStream stream = new FileStream(_输出文件路径, FileMode.Create);
            StreamWriter writer = new StreamWriter(stream, Encoding.UTF8);


            try
            {
                // Each row becomes the chosen columns' values in cols order, each followed by a
                // tab.
                foreach (DataRow row in dt.Rows)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (string d in cols)
                    {
                        sb.Append(row[d] + "\t");
                    }
                    // TrimEnd removes the final tab, but also any trailing whitespace, including
                    // the tabs of empty trailing fields. For example, the values a, empty, empty
                    // give "a" plus three tabs, which becomes just "a".
                    string rowstr = sb.ToString().TrimEnd();

                    byte[] bytesrow = utf8.GetBytes(rowstr);
                    string line = utf8.GetString(bytesrow);

                    writer.Write(line);
                    // Each row ends with the writer's newline sequence.
                    writer.WriteLine();
                }
            }
            catch (Exception ex) { throw ex; }
            finally
            {
                // The writer is flushed and closed even when a row throws, so rows written before
                // the failure stay in the file and the exception still reaches the caller.
                writer.Flush();
                writer.Close();
                writer.Dispose();
                stream.Close();
            }

        }

        /// <summary>
        /// 导出数据到文本
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="_输出文件路径"></param>

        public void 导出文本IMEI_NETCODE(DataTable dt, string _输出文件路径, string[] cols)
        {
            if (_输出文件路径 == null)
                throw new Exception("输出文本文件路径不能为空！");

            UTF8Encoding utf8 = new UTF8Encoding();

            FileStream stream = new FileStream(_输出文件路径, FileMode.Create);
            StreamWriter writer = new StreamWriter(stream, Encoding.UTF8);


            try
            {
                foreach (DataRow row in dt.Rows)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (string d in cols)
                    {
                        // Values are joined with commas exactly as they are, with no quoting.
                        sb.Append(row[d] + ",");
                    }
                    // TrimEnd(',') drops the final separator and any commas before it. For
                    // example, a, empty, empty gives "a,,," and then "a"; a last value that ends
                    // in a comma loses that comma too.
                    string rowstr = sb.ToString().TrimEnd(',');

                    byte[] bytesrow = utf8.GetBytes(rowstr);
                    string line = utf8.GetString(bytesrow);

                    writer.Write(line);
                    writer.WriteLine();
                }
            }
            catch (Exception ex) { throw ex; }
            finally
            {
                writer.Flush();
                writer.Close();
                writer.Dispose();
                stream.Close();
            }

        }

        /// <summary>
        /// 导出数据到文本_以\t为字段结束;以回车为记录结束(兼容txt导入Excel)
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="_输出文件路径"></param>
        /// <param name="cols"></param>
        public void 导出文本_ENDTRIM(DataTable dt, string _输出文件路径, string[] cols)
        {
            if (_输出文件路径 == null)
                throw new Exception("输出文本文件路径不能为空！");

            UTF8Encoding utf8 = new UTF8Encoding();

            FileStream stream = new FileStream(_输出文件路径, FileMode.Create);
            StreamWriter writer = new StreamWriter(stream, Encoding.UTF8);


            try
            {
                foreach (DataRow row in dt.Rows)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (string d in cols)
                    {
                        sb.Append((row[d] == null ? "" : row[d]) + "\t");
                    }
                    // Trimming works as in the tab export: trailing whitespace and the tabs of
                    // empty trailing fields are removed.
                    string rowstr = sb.ToString().TrimEnd();

                    byte[] bytesrow = utf8.GetBytes(rowstr);
                    string line = utf8.GetString(bytesrow);

                    writer.Write(line);
                    writer.WriteLine();
                }
            }
            catch (Exception ex) { throw ex; }
            finally
            {
                writer.Flush();
                writer.Close();
                writer.Dispose();
                stream.Close();
            }

        }
        #endregion

        #region 导入EXCEL

        /// <summary>
        /// 导入EXCEL
        /// </summary>
        /// <param name="_FilePath"></param>
        /// <returns></returns>
        public DataTable ImportExcel(string _FilePath)
        {

            // Paths ending in .xlsx, in any letter case, use the ACE provider with HDR=YES, so the
            // first row supplies the column names. Every other path uses the Jet provider with
            // Excel 8.0.
            string strCon = "Provider=Microsoft.Jet.Oledb.4.0;Data Source=" + _FilePath + ";Extended Properties=Excel 8.0";
            if (_FilePath.ToUpper().EndsWith(".XLSX"))
            {
                strCon = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + _FilePath + ";Extended Properties='Excel 12.0 Xml;HDR=YES;IMEX=1'";
            }

            OleDbConnection MyCon = new OleDbConnection(strCon);

            try
            {
                // Only the sheet named Sheet1 is read. If the workbook lacks it, Fill throws, and
                // the connection is still closed in finally.
                OleDbDataAdapter MyDa = new OleDbDataAdapter("select * from [Sheet1$]", MyCon);
                DataSet ds = new DataSet();
                MyDa.Fill(ds, "Book1");
                DataTable dt = ds.Tables[0];
                foreach (DataColumn dc in dt.Columns)
                {
                    //对字段名进行去空格操作
                    dc.ColumnName = dc.ColumnName.Trim();
                }
                return ds.Tables[0];
            }
            finally
            {
                MyCon.Close();
            }
        }


        /// <summary>
        /// 读取Excel返回DataTable，可以有效解码excelbug (待测试)
        /// </summary>
        /// <param name="FilePath">文件地址 </param>
        /// <param name="sheetname">sheet名字</param>
        /// <returns></returns>
        public DataTable ImportExcel(string FilePath, string sheetname)
        {
            rptExcel = (Excel.Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
            // This import shows the Excel window while it reads.
            rptExcel.Visible = true;

            Excel.Workbook xlWorkBook = rptExcel.Workbooks._Open(FilePath,
                missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing);

            //sheet名字为空时取第一个sheet
            Excel.Worksheet xlWorkSheet = (Excel.Worksheet)xlWorkBook.Worksheets[string.IsNullOrEmpty(sheetname) ? (object)1 : sheetname];

            Excel.Range rngStart = null;
            DataTable table = new DataTable();

            FrmProgressBar frmProgressBar = new FrmProgressBar();

            try
            {
                // UsedRange may not start at cell A1, so cells are read from its first row and
                // column.
                int rows = xlWorkSheet.UsedRange.Rows.Count;
                int cols = xlWorkSheet.UsedRange.Columns.Count;
                int firstRow = xlWorkSheet.UsedRange.Row, firstColumn = xlWorkSheet.UsedRange.Column;

                if (rows <= 0)
                    throw new Exception("文件中没有数据记录");

                if (cols <= 0)
                    throw new Exception("字段个数不对");

                // The progress form is shown only after the size checks pass; the finally block
                // closes it either way.
                frmProgressBar.Show();

                for (int i = 0; i < rows; i++)
                {
                    object[] content = new object[cols];

                    for (int ct = 0; ct < cols; ct++)
                    {
                        // Each cell is fetched through its own one-cell Range, so a sheet costs
                        // rows times cols COM calls. Indices are shifted by the used range's first
                        // row and column.
                        rngStart = xlWorkSheet.Range[xlWorkSheet.Cells[i + firstRow, ct + firstColumn], xlWorkSheet.Cells[i + firstRow, ct + firstColumn]];

                        // Value returns null for empty cells; the branches below replace those
                        // nulls.
                        content[ct] = rngStart.Value;
                    }

                    //第一行作为列名行
                    if (i == 0)
                    {
                        for (int l = 0; l < content.Length; l++)
                        {
                            
                            if (content[l] == null)
                            {
                                //列名为空的话，暂时用f+列数表示
                                content[l] = "f" + l;
                            }
                            // A new DataColumn defaults to the String type. An empty third header
                            // becomes "f2". Two headers with the same text make Columns.Add throw,
                            // which ends the import after the finally cleanup.
                            DataColumn dataColumn = new DataColumn();
                            dataColumn.ColumnName = content[l].ToString();
                            table.Columns.Add(dataColumn);
                        }
                    }
                    else
                    {
                        DataRow row = table.NewRow();
                        for (int l = 0; l < content.Length; l++)
                        {
                            //值为空的话用空字符串表示
                            if (content[l] == null)
                                content[l] = "";
                            row[l] = content[l];
                        }
                        table.Rows.Add(row);
                    }

                    // 进度条
                    float x = ((float)(i) * 100) / rows;
                    frmProgressBar._进度条.Text = x.ToString("n") + "%";
                    frmProgressBar.progressBar1.Value = Convert.ToInt32(x);

                    Application.DoEvents();
                }
            }
            finally
            {
                // Cleanup runs on success and on any exception; an exception then propagates, and
                // table is returned only after a full read.
                frmProgressBar.Close();

                rptExcel.Quit();

                KillSpecialExcel();

                System.Runtime.InteropServices.Marshal.ReleaseComObject(rptExcel);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(xlWorkSheet);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(xlWorkBook);
                GC.Collect();
            }

            return table;
        }

        /// <summary>
        /// 统计
        /// </summary>
        /// <param name="_FilePath"></param>
        /// <param name="sql"></param>
        /// <returns></returns>
        public DataTable ImportExcelSum(string _FilePath, string sql)
        {
            // The provider is chosen from the file extension exactly as in ImportExcel.
            string strCon = "Provider=Microsoft.Jet.Oledb.4.0;Data Source=" + _FilePath + ";Extended Properties=Excel 8.0";
            if (_FilePath.ToUpper().EndsWith(".XLSX"))
            {
                strCon = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + _FilePath + ";Extended Properties='Excel 12.0 Xml;HDR=YES;IMEX=1'";
            }
            OleDbConnection MyCon = new OleDbConnection(strCon);

            try
            {
                // Runs the caller's query text against the workbook as given; sheets are addressed
                // in it as [Name$], as in the Sheet1 query above.
                OleDbDataAdapter MyDa = new OleDbDataAdapter(sql, MyCon);
                DataSet ds = new DataSet();
                MyDa.Fill(ds, "Book1");
                DataTable dt = ds.Tables[0];
                foreach (DataColumn dc in dt.Columns)
                {
                    //对字段名进行去空格操作
                    dc.ColumnName = dc.ColumnName.Trim();
                }
                return ds.Tables[0];
            }
            finally
            {
                MyCon.Close();
            }

        } 
        #endregion
    }
}
