/*
 * Checks the Public library's jobs from outside, one test each: the shared settings context,
 * reading and writing Excel workbooks, turning lists and tables into tables or text files, SQL
 * over a sheet, and label printing. Each test builds its own input in a fresh temporary folder, or
 * through Workbooks.Write, calls the library, and then reads the result back from the returned
 * table, the written file or the ".spool" file that printing leaves beside the template. The print
 * tests also read the last message collected by Dialogs, which shows why a print was refused.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Public;
using Xunit;

namespace Check_Barcode.Tests
{
    /// <summary>The jobs of the library Public.</summary>
    public class PublicTests
    {
        /// <summary>
        /// Gives each call its own new folder, so tests can run side by side and every ".spool"
        /// file starts empty.
        /// </summary>
        private static string Temp(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        [Fact]
        public void Context_is_shared_and_reads_or_adds_settings()
        {
            Assert.Same(Context.GetInstance(), Context.GetInstance());
            string path = Temp("settings.xml");
            File.WriteAllText(path, "<Settings><Server>db1</Server></Settings>");
            Assert.Equal("db1", Context.GetInstance().GetValue(path, "Server"));
            Assert.Equal("", Context.GetInstance().GetValue(path, "Port"));
            Assert.Equal("", XDocument.Load(path).Root.Element("Port").Value);
            Assert.Equal("db1", XDocument.Load(path).Root.Element("Server").Value);
        }

        [Fact]
        public void ExcelToTable_reads_the_first_sheet_of_xls_and_xlsx()
        {
            foreach (string ext in new[] { ".xls", ".xlsx" })
            {
                // The blank second header cell, the all-empty third row and the row with only "y"
                // test how gaps are read.
                string path = Workbooks.Write("read" + ext,
                    new object[] { "A", null, "C" }, new object[] { "1", 2.0, "x" }, new object[] { null }, new object[] { null, null, "y" });
                DataTable dt = ExcelHelperForNPOI.ExcelToTable(path);
                // A blank header becomes "Columns" plus its index, here 1.
                Assert.Equal(new[] { "A", "Columns1", "C" }, dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                // The row holding only null is dropped, so the four written rows give one header
                // and two data rows.
                Assert.Equal(2, dt.Rows.Count);
                Assert.Equal("1", dt.Rows[0]["A"]);
                // The number 2.0 comes back as the text "2".
                Assert.Equal("2", dt.Rows[0]["Columns1"]);
                Assert.Equal("y", dt.Rows[1]["C"]);
                Assert.Empty(ExcelHelperForNPOI.ExcelToTable(Workbooks.Write("empty" + ext)).Columns);
            }
            string other = Temp("list.csv");
            File.WriteAllText(other, "A");
            // A file that is neither ".xls" nor ".xlsx" gives null, not an empty table.
            Assert.Null(ExcelHelperForNPOI.ExcelToTable(other));
        }

        [Fact]
        public void TableToExcel_writes_what_ExcelToTable_reads_back()
        {
            foreach (string ext in new[] { ".xls", ".xlsx" })
            {
                DataTable dt = new DataTable("Codes");
                dt.Columns.Add("SN");
                dt.Columns.Add("QTY", typeof(int));
                dt.Rows.Add("A1", 3);
                dt.Rows.Add("A2", 4);
                string path = Temp("write" + ext);
                ExcelHelperForNPOI.TableToExcel(dt, path);
                DataTable back = ExcelHelperForNPOI.ExcelToTable(path);
                Assert.Equal(new[] { "SN", "QTY" }, back.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                // The int 4 comes back as the text "4", because reading returns text cells.
                Assert.Equal(new object[] { "A2", "4" }, back.Rows[1].ItemArray);
            }
        }

        public class Line
        {
            public string SN { get; set; }
            public int QTY { get; set; }
        }

        [Fact]
        public void ToDataTable_makes_a_column_a_property()
        {
            DataTable dt = ExportReport.INSTANCE().ToDataTable(new List<Line> { new Line { SN = "A1", QTY = 3 }, new Line { SN = "A2" } });
            Assert.Equal(typeof(int), dt.Columns["QTY"].DataType);
            // The second Line sets no QTY, so the int property keeps its default of 0.
            Assert.Equal(new object[] { "A2", 0 }, dt.Rows[1].ItemArray);
            // The rows are already accepted, so they are Unchanged rather than Added.
            Assert.Equal(DataRowState.Unchanged, dt.Rows[0].RowState);
            Assert.Empty(ExportReport.INSTANCE().ToDataTable(new ArrayList()).Columns);
        }

        [Fact]
        public void Text_exports_write_a_line_a_row()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("SN");
            dt.Columns.Add("NET");
            dt.Columns.Add("X");
            // Column X is not in cols, so "skip" must not appear in any output.
            dt.Rows.Add("A1", "n1 ", "skip");
            dt.Rows.Add("A2", null, "skip");
            string[] cols = { "SN", "NET" };
            string tab = Temp("tab.txt"), comma = Temp("comma.txt"), trim = Temp("trim.txt");
            ExportReport.INSTANCE().导出文本(dt, tab, cols);
            ExportReport.INSTANCE().导出文本IMEI_NETCODE(dt, comma, cols);
            ExportReport.INSTANCE().导出文本_ENDTRIM(dt, trim, cols);
            // The tab export trims the trailing space of "n1 ", and a null value leaves "A2" with
            // no trailing tab.
            Assert.Equal(new[] { "A1\tn1", "A2" }, File.ReadAllLines(tab, Encoding.UTF8));
            // The comma export keeps "n1 " as it is.
            Assert.Equal(new[] { "A1,n1 ", "A2" }, File.ReadAllLines(comma, Encoding.UTF8));
            Assert.Equal(new[] { "A1\tn1", "A2" }, File.ReadAllLines(trim, Encoding.UTF8));
            // 0xEF is the first byte of the UTF-8 byte order mark.
            Assert.Equal(0xEF, File.ReadAllBytes(tab)[0]);
            Assert.Equal("输出文本文件路径不能为空！", Assert.Throws<Exception>(() => ExportReport.INSTANCE().导出文本(dt, null, cols)).Message);
            Assert.Throws<Exception>(() => ExportReport.INSTANCE().导出文本IMEI_NETCODE(dt, null, cols));
            // A column name missing from the table throws ArgumentException.
            Assert.Throws<ArgumentException>(() => ExportReport.INSTANCE().导出文本IMEI_NETCODE(dt, comma, new[] { "SN", "NONE" }));
            Assert.Throws<Exception>(() => ExportReport.INSTANCE().导出文本_ENDTRIM(dt, null, cols));
        }

        [Fact]
        public void ImportExcel_reads_Sheet1_and_runs_sql_on_it()
        {
            foreach (string ext in new[] { ".xls", ".xlsx" })
            {
                // The header " 条码 " has spaces around it, and the numbers are written as numeric
                // cells.
                string path = Workbooks.Write("import" + ext,
                    new object[] { " 条码 ", "最大对比次数" }, new object[] { "A1", 3.0 }, new object[] { "A2", 5.0 }, new object[] { "B1", 5.0 });
                DataTable dt = ExportReport.INSTANCE().ImportExcel(path);
                // Header names are trimmed when read.
                Assert.Equal(new[] { "条码", "最大对比次数" }, dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                Assert.Equal(new object[] { "A2", "5" }, dt.Rows[1].ItemArray);
                DataTable sum = ExportReport.INSTANCE().ImportExcelSum(path, "select count(*) as n from [Sheet1$] where 最大对比次数 = '5'");
                // Two rows have 5 (A2 and B1), so the count is 2. The query names [Sheet1$], the
                // sheet that Workbooks.Write creates.
                Assert.Equal(2L, Convert.ToInt64(sum.Rows[0]["n"]));
            }
        }

        /// <summary>
        /// Each line of the template file names a label variable, here SN and QTY.
        /// </summary>
        private static string Template()
        {
            string path = Temp("label.lab");
            File.WriteAllLines(path, new[] { "SN", "QTY" });
            return path;
        }

        [Fact]
        public void CodeSoftPrt_prints_the_variables_or_refuses()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                string template = Template();
                Hashtable values = new Hashtable { { "SN", "A1" }, { "QTY", "3" } };
                // Two copies make each variable line appear twice in the spool.
                Assert.True(new CodeSoftPrt().PrintLabel(template, values, 2));
                string[] spool = File.ReadAllLines(template + ".spool");
                Assert.Equal(2, spool.Count(l => l == "SN=A1"));
                Assert.Equal(2, spool.Count(l => l == "QTY=3"));

                // A key that the template does not list refuses the whole print and names the key
                // in the message.
                Assert.False(new CodeSoftPrt().PrintLabel(template, new Hashtable { { "LOT", "1" } }, 1));
                Assert.StartsWith("错误:key:LOT,", dialogs.Messages.Last());
                Assert.False(new CodeSoftPrt().PrintLabel(template, new Hashtable(), 1));
                Assert.Equal("没有可打印数据", dialogs.Messages.Last());
                Assert.False(new CodeSoftPrt().PrintLabel("", values, 1));
                Assert.Equal("模版路径为空或不存在", dialogs.Messages.Last());
                Assert.False(new CodeSoftPrt().PrintLabel(template + ".missing", values, 1));
                Assert.StartsWith("错误:", dialogs.Messages.Last());
                // The count is still only what the two successful copies wrote, so none of the
                // refused calls appended to the spool.
                Assert.Equal(6, File.ReadAllLines(template + ".spool").Length);
            }
        }

        [Fact]
        public void CodeSoftPrt2_prints_on_the_chosen_printer_or_refuses()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                string template = Template();
                CodeSoftPrt2 printer = new CodeSoftPrt2();
                Assert.True(printer.PrintLabel(template, new Hashtable { { "SN", "A1" } }, 1, "P1"));
                string msg;
                Assert.True(printer.PrintLabel(template, new Hashtable { { "SN", "A2" } }, 1, "P2", out msg));
                Assert.True(printer.PrintLabel(template, new Hashtable { { "SN", "A3" } }, 1, "P3"));
                // Each print writes the printer name in brackets and then every template variable.
                // QTY is missing from the values, so it is written empty.
                Assert.Equal(new[] { "[P1]", "SN=A1", "QTY=", "[P2]", "SN=A2", "QTY=", "[P3]", "SN=A3", "QTY=" }, File.ReadAllLines(template + ".spool"));

                Assert.False(printer.PrintLabel(template, new Hashtable { { "SN", "A1" } }, 1, ""));
                Assert.Equal("请选择指定的打印机", dialogs.Messages.Last());
                // With the out overload, the reason goes to msg. The message starts with "key:"
                // and has no "错误:" prefix.
                Assert.False(printer.PrintLabel(template, new Hashtable { { "LOT", "1" } }, 1, "P2", out msg));
                Assert.StartsWith("key:LOT,", msg);
                Assert.False(printer.PrintLabel(template, new Hashtable { { "SN", "A1" } }, 1, "", out msg));
                Assert.Equal("指定打印机:失败！", msg);
                Assert.False(printer.PrintLabel(template, new Hashtable(), 1, "P2", out msg));
                Assert.Equal("没有可打印数据", msg);
                printer.Quit();
                // Three successful prints of three lines each give 9, so the refused calls and
                // Quit add nothing.
                Assert.Equal(9, File.ReadAllLines(template + ".spool").Length);
            }
        }
    }
}
