/*
 * Builds the Excel files the tests read. Write creates a ".xls" workbook with HSSF or any other
 * name with XSSF, puts the rows on one sheet named "Sheet1" and saves it under the system temp
 * folder. Barcodes fills that sheet with a fixed three-column header and one row per code.
 */
using System.IO;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.UserModel;

namespace Check_Barcode.Tests
{
    /// <summary>Writes a small workbook for a test: the first row is the header.</summary>
    internal static class Workbooks
    {
        /// <summary>
        /// The file goes straight into the temp folder under the given name, so a later call with
        /// the same name overwrites it.
        /// </summary>
        public static string Write(string name, params object[][] rows)
        {
            string path = Path.Combine(Path.GetTempPath(), name);
            IWorkbook book = path.EndsWith(".xls") ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            for (int r = 0; r < rows.Length; r++)
            {
                IRow row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++)
                {
                    // Doubles become numeric cells and other values are cast to string. A null
                    // leaves no cell at all, which is how tests get blank headers and empty rows.
                    if (rows[r][c] is double) row.CreateCell(c).SetCellValue((double)rows[r][c]);
                    else if (rows[r][c] != null) row.CreateCell(c).SetCellValue((string)rows[r][c]);
                }
            }
            using (FileStream fs = File.Create(path))
            {
                book.Write(fs);
            }
            return path;
        }

        /// <summary>A barcode list with the program's header and the given barcodes.</summary>
        public static string Barcodes(params string[] codes)
        {
            object[][] rows = new object[codes.Length + 1][];
            rows[0] = new object[] { "条码", "最大对比次数", "备注" };
            for (int i = 0; i < codes.Length; i++)
            {
                // Each code gets 3 and a note built from its index, so Barcodes("X", "Y") writes
                // "X", 3, "r0" and "Y", 3, "r1".
                rows[i + 1] = new object[] { codes[i], 3.0, "r" + i };
            }
            return Write("barcodes.xlsx", rows);
        }
    }
}
