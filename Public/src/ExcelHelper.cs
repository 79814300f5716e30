/*
 * Drives Excel through COM: the constructor starts an Excel application object, OpenWorkbook loads
 * a file and picks its first sheet, and the editing methods then act on workBook and workSheet.
 * Most operations come in pairs, where the overload without a sheet name forwards workSheet.Name,
 * so OpenWorkbook or CurrentWorksheetIndex must run before it. Dispose quits Excel, releases the
 * COM references and forces garbage collection so the Excel process can end. ImportExcelFrmAdo
 * works apart from the COM object, inserting DataTable rows into a sheet through the Jet OLE DB
 * provider.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Data;
using System.Data.OleDb;

namespace Public
{
    /// <summary>
    /// 操作Excel   com组件，只能在装有office的环境下使用
    /// </summary>
    public class ExcelHelper : IDisposable
    {
        //封装的EXCEL对象
        #region Declare parameters
        // 创建Excel对象  
        private Microsoft.Office.Interop.Excel._Application excelApplication = null;
        /// <summary>
        /// Set by OpenWorkbook and null before it; Save checks it for null, while the other
        /// workbook methods use it directly.
        /// </summary>
        public Microsoft.Office.Interop.Excel._Workbook workBook = null;
        /// <summary>
        /// The sheet used by every overload without a sheet name; it becomes the first sheet on
        /// open, or the sheet chosen through CurrentWorksheetIndex.
        /// </summary>
        public Microsoft.Office.Interop.Excel._Worksheet workSheet = null;
        /// <summary>
        /// Passing Type.Missing for an optional COM parameter makes Excel apply its own default for
        /// that parameter.
        /// </summary>
        private object missing = Type.Missing;
        #endregion

        #region Construction & Destruction
        public ExcelHelper()
        {
            if (excelApplication == null)
            {
                // Creates the COM object from its class id through Activator, so Excel must be
                // installed and registered on the machine; CreateInstance throws if the class is
                // not registered.
                excelApplication = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
            }
        }
        /// <summary>
        /// The finalizer only calls Quit and releases no COM references; Dispose sets the field to
        /// null, so after Dispose this does nothing.
        /// </summary>
        ~ExcelHelper()
        {
            if (excelApplication != null)
            {
                excelApplication.Quit();
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// 释放EXCEL进程，否则进程一直在内存中存在
        /// </summary>
        public void Dispose()
        {
            // Any exception during cleanup is caught and ignored, and a collection still runs in
            // finally, so Dispose does not throw to its caller.
            try
            {
                if (excelApplication != null)
                {
                    // Unsaved changes are discarded, because Close(false) never saves. Call Save
                    // first to keep them. Without an opened workbook there is nothing to close.
                    if (workBook != null && !workBook.Saved)
                    {
                        this.Close(false);
                    }
                    //释放Application对象 Quit()说明
                    //如果打开了 Workbooks 集合，则必须在退出您的 Excel 类之前关闭它。 
                    //此方法不会关闭 Workbook 对象，但如果用户响应将打开的任何提示保存的对话框，则将保存对工作簿所做的任何改变；如果有多个窗口是打开的，则所有窗口都将关闭。
                    excelApplication.Quit();
                    // Releases are done after Quit, sheet first, then workbook, then application;
                    // if no workbook was opened, workSheet is null, ReleaseComObject throws, and
                    // the catch skips every remaining step.
                    Marshal.ReleaseComObject(workSheet);
                    Marshal.ReleaseComObject(workBook);
                    Marshal.ReleaseComObject(excelApplication);
                    //执行垃圾收集，否则程序应用程序退出了，但excel进程还是存在，垃圾收集会释放对象销毁excel进程
                    //GC.GetGeneration判断当前进程在指定的对象实例是否在哪一个方法或垃圾收集
                    GC.Collect(GC.GetGeneration(workSheet));
                    GC.Collect(GC.GetGeneration(workBook));
                    GC.Collect(GC.GetGeneration(excelApplication));
                    if (excelApplication != null)
                    {
                        excelApplication = null;
                    }
                    // Waiting for finalizers between collections lets the second Collect reclaim
                    // objects that only became unreachable once their finalizers had run.
                    GC.WaitForPendingFinalizers();
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    GC.Collect();

                }
            }
            catch (Exception)
            {
            }
            finally
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// 当前工作簿的索引
        /// </summary>
        public int CurrentWorksheetIndex
        {
            set
            {
                // Worksheet indexes are 1-based: with three sheets, values 1 to 3 are accepted
                // while 0 or 4 throws ArgumentException. The property has no getter.
                if (value <= 0 || value > workBook.Worksheets.Count)
                {
                    throw new ArgumentException("索引超出范围");
                }
                workSheet = workBook.Worksheets[value] as Microsoft.Office.Interop.Excel._Worksheet;
            }
        }

        /// <summary>
        /// 打开工作薄
        /// </summary>
        public void OpenWorkbook(string fileName)
        {
            // Every optional Open argument is Type.Missing, so Excel uses its defaults for mode,
            // password, format and the rest; a workbook opened earlier is replaced in the field
            // without being closed.
            workBook = this.excelApplication.Workbooks.Open(fileName, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing);
            // A workbook with no sheets leaves workSheet as it was, which is null on a first open.
            if (workBook.Worksheets.Count > 0)
            {
                workSheet = workBook.Worksheets[1] as Microsoft.Office.Interop.Excel._Worksheet;
            }
        }

        /// <summary>
        /// 对工作薄增加工作表
        /// </summary>
        public Microsoft.Office.Interop.Excel.Worksheet AddSheet(string sheetName)
        {
            //Add方法返回的是一个内部对象类型，可以强制类型转换为 Worksheet 
            Microsoft.Office.Interop.Excel.Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)workBook.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            // Excel rejects a name that is already used by another sheet in the workbook, and the
            // assignment then throws.
            sheet.Name = sheetName;
            return sheet;
        }

        /// <summary>
        /// 删除工作表
        /// </summary>
        public void DeleteSheet(string sheetName)
        {
            Microsoft.Office.Interop.Excel.Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)this.workBook.Worksheets[sheetName];
            // Alerts are switched off so Delete does not stop at Excel's confirmation prompt, and
            // are switched back on afterwards.
            this.excelApplication.DisplayAlerts = false;
            sheet.Delete();
            this.excelApplication.DisplayAlerts = true;
        }

        /// <summary>
        /// 保存工作薄
        /// </summary>
        public void Save()
        {
            if (workBook != null)
            {
                this.workBook.Save();
            }
        }

        /// <summary>
        /// 关闭工作薄
        /// </summary>
        /// <param name="isSave">是否在关闭前保存</param>
        public void Close(bool isSave)
        {
            // The COM Close signature takes SaveChanges as object, so the flag is boxed; the
            // workBook and workSheet fields keep pointing at the closed workbook.
            object saveChanges = isSave;
            //register the missing parameters
            this.workBook.Close(saveChanges, missing, missing);
        }

        /// <summary>
        /// 设置单元格的值
        /// </summary>
        public void SetRangeValue(string range, object value)
        {
            this.SetRangeValue(this.workSheet.Name, range, value);
        }
        public void SetRangeValue(string sheetName, string range, object value)
        {
            // Sheets are looked up by name, and an unknown name makes the Worksheets indexer
            // throw; a multi-cell range such as "A1:C2" sets the same value into every cell.
            Microsoft.Office.Interop.Excel.Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)this.workBook.Worksheets[sheetName];
            ((Microsoft.Office.Interop.Excel._Worksheet)sheet).get_Range(range, missing).set_Value(missing, value);
        }

        /// <summary>
        /// 删除指定单元格到最后一列
        /// </summary>
        /// <param name="sheetName">工作表简称</param>
        /// <param name="rangeStr">开始单元格</param>
        public void DeleteRange(string sheetName, string rangeStr)
        {
            Microsoft.Office.Interop.Excel.Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)this.workBook.Worksheets[sheetName];
            ((Microsoft.Office.Interop.Excel._Worksheet)sheet).get_Range(rangeStr, missing).Delete(Microsoft.Office.Interop.Excel.XlDeleteShiftDirection.xlShiftToLeft);
        }
        /// <summary>
        /// 删除指定单元格到最后一列
        /// </summary>
        /// <param name="rangeStr">开始单元格</param>
        public void DeleteRange(string rangeStr)
        {
            this.DeleteRange(this.workSheet.Name, rangeStr);
        }

        /// <summary>
        /// 合并指定范围的单元格
        /// </summary>
        public void Merge(string sheetName, string range1, string range2)
        {
            Microsoft.Office.Interop.Excel.Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)this.workBook.Worksheets[sheetName];
            // get_Range with two corners builds the rectangle between them, so ("A1", "C2") covers
            // A1:C2.
            Microsoft.Office.Interop.Excel.Range _range = ((Microsoft.Office.Interop.Excel._Worksheet)sheet).get_Range(range1, range2);
            // Merge(true) merges across: each row of the range becomes its own merged cell, so
            // A1:C2 gives A1:C1 and A2:C2 rather than one block.
            _range.Merge(true);
        }
        public void Merge(string range1, string range2)
        {
            this.Merge(this.workSheet.Name, range1, range2);
        }

        /// <summary>
        /// 设置单元格属性(可以一次设置多个单元格)
        /// </summary>
        /// <param name="rangeStr">单元格名称</param>
        /// <param name="fontSize">字号</param>
        /// <param name="fontName">字体</param>
        /// <param name="height">行高</param>
        /// <param name="horizontalStyle">横向位置 Microsoft.Office.Interop.Excel.Constants.xlRight</param>
        public void SetCellProperty(string sheetName, string rangeStr, double fontSize, string fontName, double height, Microsoft.Office.Interop.Excel.Constants horizontalStyle)
        {
            Microsoft.Office.Interop.Excel.Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)this.workBook.Worksheets[sheetName];
            Microsoft.Office.Interop.Excel.Range _range = ((Microsoft.Office.Interop.Excel._Worksheet)sheet).get_Range(rangeStr, missing);
            _range.Font.Size = fontSize;            //字体大小
            _range.Font.Name = fontName;            //字体种类
            // RowHeight is in points and applies to every row the range touches.
            _range.RowHeight = height;              //行高
            _range.HorizontalAlignment = horizontalStyle; //横向位置
        }
        public void SetCellProperty(string range, double fontSize, string fontName, double height, Microsoft.Office.Interop.Excel.Constants horizontalStyle)
        {
            this.SetCellProperty(this.workSheet.Name, range, fontSize, fontName, height, horizontalStyle);
        }

        /// <summary>
        /// 设置单元格边框
        /// </summary>
        public void SetRangeBorderStyle(string sheetName, string rangeStr, Microsoft.Office.Interop.Excel.XlLineStyle topStyle, Microsoft.Office.Interop.Excel.XlLineStyle rightStyle, Microsoft.Office.Interop.Excel.XlLineStyle bottomStyle, Microsoft.Office.Interop.Excel.XlLineStyle leftStyle)
        {
            Microsoft.Office.Interop.Excel.Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)this.workBook.Worksheets[sheetName];
            Microsoft.Office.Interop.Excel.Range range = ((Microsoft.Office.Interop.Excel._Worksheet)sheet).get_Range(rangeStr, missing);
            // Only the four outer edges are set, each with its own style; borders between cells
            // inside the range keep their current style.
            range.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeTop].LineStyle = topStyle;
            range.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeRight].LineStyle = rightStyle;
            range.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeBottom].LineStyle = bottomStyle;
            range.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeLeft].LineStyle = leftStyle;
        }
        public void SetRangeBorderStyle(string rangeStr, Microsoft.Office.Interop.Excel.XlLineStyle topStyle, Microsoft.Office.Interop.Excel.XlLineStyle rightStyle, Microsoft.Office.Interop.Excel.XlLineStyle bottomStyle, Microsoft.Office.Interop.Excel.XlLineStyle leftStyle)
        {
            this.SetRangeBorderStyle(this.workSheet.Name, rangeStr, topStyle, rightStyle, bottomStyle, leftStyle);
        }

        /// <summary>
        /// 设置单元格格式
        /// </summary>
        public void SetRangeNumberFormat(string sheetName, string rangeStr, string format)
        {
            Microsoft.Office.Interop.Excel.Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)this.workBook.Worksheets[sheetName];
            Microsoft.Office.Interop.Excel.Range range = ((Microsoft.Office.Interop.Excel._Worksheet)sheet).get_Range(rangeStr, missing);
            // format takes Excel number format codes, such as "0.00" for two decimals or "@" for
            // text.
            range.NumberFormat = format;
        }
        public void SetRangeNumberFormat(string rangeStr, string format)
        {
            this.SetRangeNumberFormat(this.workSheet.Name, rangeStr, format);
        }

        /// <summary>
        /// 将数据表导入到工作表
        /// </summary>
        public void AddTable(DataTable dt, int startX, int startY)
        {
            // startX is the target row and startY the column, both 1-based as in Excel: with
            // startX 2 and startY 1, dt cell [0,0] lands in A2. No header row is written, each
            // cell is one COM call, and only workSheet is written.
            for (int i = 0; i <= dt.Rows.Count - 1; i++)
            {
                for (int j = 0; j <= dt.Columns.Count - 1; j++)
                {

                    this.workSheet.Cells[i + startX, j + startY] = dt.Rows[i][j];
                }
            }
        }

        /// <summary>
        /// 插入分页符//不能用
        /// </summary>
        public void AddPageBreak(string rangeStr, int lineNumber)
        {
            //获取分页插入位置
            Microsoft.Office.Interop.Excel.Range _range = workSheet.get_Range("A" + lineNumber.ToString(), missing);

            //添加分页符
            workSheet.HPageBreaks.Add(_range);

        }
        public void AddPageBreak(int lineNumber)
        {
            this.AddPageBreak(this.workSheet.Name, lineNumber);
        }

        /// <summary>
        /// 复制区域到另一区域，相当于ctrl+c,ctrl+v
        /// </summary>
        public void CopyRange2Range(string sheetFromRange, string sheetToRange)
        {
            // Copies inside the current sheet, e.g. ("A1:B2", "D1") pastes the 2x2 block starting
            // at D1.
            this.CopyRange2Range(this.workSheet.Name, this.workSheet.Name, sheetFromRange, sheetToRange);
        }
        public void CopyRange2Range(string sheetFromName, string sheetToName, string sheetFromRange, string sheetToRange)
        {
            Microsoft.Office.Interop.Excel.Worksheet sheetFrom = (Microsoft.Office.Interop.Excel.Worksheet)this.workBook.Worksheets[sheetFromName];
            Microsoft.Office.Interop.Excel.Worksheet sheetTo = (Microsoft.Office.Interop.Excel.Worksheet)this.workBook.Worksheets[sheetToName];
            ((Microsoft.Office.Interop.Excel._Worksheet)sheetFrom).get_Range(sheetFromRange, missing).Copy(((Microsoft.Office.Interop.Excel._Worksheet)sheetTo).get_Range(sheetToRange, missing));
        }

        /// <summary>
        /// 剪切区域到另一区域,相当于ctrl+x，ctrl+v
        /// </summary>
        public void MoveRange2Range(string FromRange, string ToRange)
        {
            this.MoveRange2Range(this.workSheet.Name, FromRange, ToRange);
        }
        public void MoveRange2Range(string sheetName, string FromRange, string ToRange)
        {
            Microsoft.Office.Interop.Excel.Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)this.workBook.Worksheets[sheetName];
            ((Microsoft.Office.Interop.Excel._Worksheet)sheet).get_Range(FromRange, missing).Cut(((Microsoft.Office.Interop.Excel._Worksheet)sheet).get_Range(ToRange, missing));
        }

        /// <summary>
        /// 清除打印区域
        /// </summary>
        public void ResetPrintArea()
        {
            // An empty string clears the print area, so no print area remains set on the sheet.
            this.SetPrintArea(this.workSheet.Name, "");
        }
        public void ResetPrintArea(string sheetName)
        {
            this.SetPrintArea(sheetName, "");
        }

        /// <summary>
        /// 设置打印区域
        /// </summary>
        public void SetPrintArea(string area)
        {
            this.SetPrintArea(this.workSheet.Name, area);
        }
        public void SetPrintArea(string sheetName, string area)
        {
            Microsoft.Office.Interop.Excel.Worksheet sheet = (Microsoft.Office.Interop.Excel.Worksheet)this.workBook.Worksheets[sheetName];
            sheet.PageSetup.PrintArea = area;
        }

        /// <summary>
        ///    复制工作表到剪贴板
        /// </summary>
        public void Copy()
        {
            if (this.workSheet != null)
            {
                try
                {
                    // Select can fail, for example when the sheet is not the active one; that
                    // error is ignored because Copy below does not need a selection.
                    this.workSheet.UsedRange.Select();
                }
                catch
                {
                }
                // With no destination, Copy places the used range on the clipboard.
                this.workSheet.UsedRange.Copy(missing);
            }
        }

        public void ImportExcelFrmAdo(string destFileName, string sheetName, DataTable dt)
        {
            OleDbConnectionStringBuilder csb = new OleDbConnectionStringBuilder();
            // Jet 4.0 with "Excel 8.0" handles .xls files and is only available to 32-bit
            // processes; the sheet is addressed as a table and its columns by the names in its
            // header row.
            csb.Provider = "Microsoft.Jet.OLEDB.4.0";
            csb.DataSource = destFileName;
            csb["Extended Properties"] = "Excel 8.0";
            OleDbConnection conn = new OleDbConnection(csb.ConnectionString);
            conn.Open();
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            try
            {
                foreach (DataRow dr in dt.Rows)
                {
                    StringBuilder sb = new StringBuilder();
                    // Jet names a worksheet table with a trailing "$", so sheet "Data" becomes
                    // [Data$]; column names are bracketed the same way through QuoteName.
                    sb.AppendFormat(@"INSERT INTO {0} (", QuoteName(sheetName + "$"));
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        if (i < dt.Columns.Count - 1)
                            sb.Append(QuoteName(dt.Columns[i].ColumnName) + ",");
                        else
                            sb.Append(QuoteName(dt.Columns[i].ColumnName) + ") VALUES (");
                    }
                    // One ? placeholder per column, so three columns end the statement with
                    // "?,?,?);".
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        if (i < dt.Columns.Count - 1)
                            sb.Append("?,");
                        else
                            sb.Append("?);");
                    }
                    // The same command object is reused for every row, so the previous row's
                    // parameters are removed first.
                    cmd.Parameters.Clear();
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        // OLE DB binds ? placeholders by position, not by name, so parameters must
                        // be added in column order, which this loop keeps.
                        cmd.Parameters.Add(dt.Columns[i].ColumnName, dr[i]);
                    }
                    cmd.CommandText = sb.ToString();
                    cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                //释放命令和连接，文件不再被占用
                cmd.Dispose();
                // The connection is closed even when an insert fails; rows inserted before the
                // failing one are not rolled back, as no transaction is used.
                conn.Close();
            }

        }

        #endregion

        /// <summary>
        /// Brackets a name and doubles any ] inside it, so "a]b" becomes "[a]]b]" and cannot end
        /// the bracketed name early.
        /// </summary>
        private static string QuoteName(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }
    }
}
