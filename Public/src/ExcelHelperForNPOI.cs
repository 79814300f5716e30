/*
 * Converts between Excel files and DataTables with NPOI, choosing the .xlsx or .xls workbook type
 * from the file extension. ExcelToTable reads the first sheet, using its first existing row as
 * column names, and TableToExcel writes a header row followed by data rows, all as text.
 * GetValueType turns a single cell into a plain value for reading.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;

namespace Public
{
    public class ExcelHelperForNPOI
    {
        /// <summary>
        /// 读Excel文件  返回DataTable
        /// </summary>
        /// <param name="file">Excel文件路径</param>
        /// <returns>DataTable文件</returns>
        public static DataTable ExcelToTable(string file)
        {
            DataTable dt = new DataTable();
            //用NPOI读取Excel文件，将表格存入DataTable,只读取第一个sheet表
            IWorkbook book;
            // Only ".xlsx" and ".xls" (in any letter case) are read; any other extension returns
            // null after the file has been opened.
            string extension = Path.GetExtension(file).ToLower();
            using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
            {
                if (extension == ".xlsx")
                {
                    book = new XSSFWorkbook(fs);
                }
                else if (extension == ".xls")
                {
                    book = new HSSFWorkbook(fs);
                }
                else
                {
                    book = null;
                }
                if (book == null)
                {
                    return null;
                }

                ISheet sheet = book.GetSheetAt(0);
                //取到第一行的表头
                IRow headerRow = sheet.GetRow(sheet.FirstRowNum);
                if (headerRow == null)//第一个sheet没有行
                {
                    return dt;
                }
                List<int> columnIndexes = new List<int>();
                //遍历一行的单元格，创建列名,记录有效单元格
                for (int j = 0; j < headerRow.LastCellNum; j++)
                {
                    object text = GetValueType(headerRow.GetCell(j));
                    if (text == null || text.ToString() == string.Empty)  //列名不存在的情况，处理一下
                    {
                        // A blank header gets a name built from its index, e.g. "Columns2";
                        // columns are created without a type, which makes them string columns.
                        dt.Columns.Add(new DataColumn("Columns" + j.ToString()));
                    }
                    else
                        dt.Columns.Add(new DataColumn(text.ToString()));
                    // Every index is recorded, so data rows read exactly the header width, and
                    // cells to the right of the last header cell are ignored.
                    columnIndexes.Add(j);
                }
                //将表的单元格内容写入dataTable
                for (int i = sheet.FirstRowNum + 1; i <= sheet.LastRowNum; i++)
                {
                    IRow row = sheet.GetRow(i);
                    // Rows that were never created in the sheet are skipped, and hasValue also
                    // drops rows whose cells in these columns are all empty.
                    if (row == null)
                    {
                        continue;
                    }
                    DataRow dataRow = dt.NewRow();
                    bool hasValue = false;
                    foreach (int j in columnIndexes)
                    {
                        dataRow[j] = GetValueType(row.GetCell(j));
                        if (dataRow[j] != null && dataRow[j].ToString() != string.Empty)
                        {
                            hasValue = true;
                        }
                    }
                    if (hasValue)
                    {
                        dt.Rows.Add(dataRow);
                    }
                }
                return dt;
            }
        }

        public static void TableToExcel(DataTable dt, string file)
        {
            IWorkbook book;
            string extension = Path.GetExtension(file).ToLower();
            if (extension == ".xlsx")
            {
                book = new XSSFWorkbook();
            }
            else if (extension == ".xls")
            {
                book = new HSSFWorkbook();
            }
            else
            {
                book = null;
            }
            if (book == null)
            {
                return;
            }
            // An empty TableName falls back to the sheet name "Sheet1".
            ISheet sheet = string.IsNullOrEmpty(dt.TableName) ? book.CreateSheet("Sheet1") : book.CreateSheet(dt.TableName);
            //表头
            IRow header = sheet.CreateRow(0);
            for (int j = 0; j < dt.Columns.Count; ++j)
            {
                ICell cell = header.CreateCell(j);
                cell.SetCellValue(dt.Columns[j].ColumnName);
            }
            //数据
            for (int i = 0; i < dt.Rows.Count; ++i)
            {
                IRow row = sheet.CreateRow(i + 1);
                for (int j = 0; j < dt.Columns.Count; ++j)
                {
                    ICell cell = row.CreateCell(j);
                    // Every value is written through ToString as a text cell, so numbers and dates
                    // are not numeric in the result and DBNull becomes an empty string.
                    cell.SetCellValue(dt.Rows[i][j].ToString());
                }
            }

            // The workbook is written to memory first and then copied into the file;
            // FileMode.Create overwrites an existing file of the same name.
            MemoryStream ms = new MemoryStream();
            book.Write(ms);
            byte[] bytes = ms.ToArray();
            using (FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write))
            {
                fs.Write(bytes, 0, bytes.Length);
                fs.Flush();
            }
        }

        /// <summary>
        /// 判断Excel的列类型
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        private static object GetValueType(ICell cell)
        {
            // Returns null for a missing or blank cell, so the reader treats both as empty.
            if (cell == null)
                return null;
            switch (cell.CellType)
            {
                case CellType.Blank: //BLANK:  
                    return null;
                case CellType.Boolean: //BOOLEAN:  
                    return cell.BooleanCellValue;
                case CellType.Numeric: //NUMERIC:  
                    return cell.NumericCellValue;
                case CellType.String: //STRING:  
                    return cell.StringCellValue;
                case CellType.Error: //ERROR:  
                    // ErrorCellValue is the error code as a byte, not the error text shown in
                    // Excel.
                    return cell.ErrorCellValue;
                default:
                    // Formula cells, and any other cell type, return the formula text with a
                    // leading "=" instead of the computed result.
                    return "=" + cell.CellFormula;
            }
        }
    }
}
