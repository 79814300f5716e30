/*
 * Runs the Public library end to end in a folder under the temp directory and prints what each
 * call returns. A settings file is written and read back, and a two-row table built from Line
 * objects goes out to an .xlsx workbook and a text file, with the workbook read back two ways.
 * Last, a label template is printed through CodeSoftPrt2. Each step reuses the table or files of
 * the one before, so the order matters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Public;

namespace Public.Example
{
    /// <summary>
    /// 示例：在临时目录里调用 Public 的各项功能，并打印结果
    /// </summary>
    class Program
    {
        class Line
        {
            public string SN { get; set; }
            public int QTY { get; set; }
        }

        static void Main()
        {
            string dir = Path.Combine(Path.GetTempPath(), "Public.Example");
            Directory.CreateDirectory(dir);

            string settings = Path.Combine(dir, "Settings.xml");
            File.WriteAllText(settings, "<Settings><Server>db1</Server></Settings>");
            Console.WriteLine("Server = " + Context.GetInstance().GetValue(settings, "Server"));
            // Port is not in the file, so this shows what GetValue returns for a missing key and
            // the file's text as it stands afterwards.
            Console.WriteLine("Port = '" + Context.GetInstance().GetValue(settings, "Port") + "', file now: " + File.ReadAllText(settings));

            DataTable lines = ExportReport.INSTANCE().ToDataTable(new List<Line> { new Line { SN = "A001", QTY = 3 }, new Line { SN = "A002", QTY = 5 } });
            string book = Path.Combine(dir, "lines.xlsx");
            ExcelHelperForNPOI.TableToExcel(lines, book);
            Print("ExcelToTable", ExcelHelperForNPOI.ExcelToTable(book));
            Print("ImportExcel", ExportReport.INSTANCE().ImportExcel(book));

            string text = Path.Combine(dir, "lines.txt");
            ExportReport.INSTANCE().导出文本(lines, text, new[] { "SN", "QTY" });
            // Tabs and line breaks are made visible so the whole exported text prints on one line.
            Console.WriteLine("导出文本: " + File.ReadAllText(text).Replace("\t", "\\t").Replace(Environment.NewLine, " | "));

            string template = Path.Combine(dir, "label.lab");
            File.WriteAllLines(template, new[] { "SN", "QTY" });
            // File.Delete does nothing when the file is absent; removing an earlier spool keeps
            // the text read back below to this run's output.
            File.Delete(template + ".spool");
            string msg;
            bool printed = new CodeSoftPrt2().PrintLabel(template, new Hashtable { { "SN", "A001" }, { "QTY", "3" } }, 1, "Printer1", out msg);
            Console.WriteLine("PrintLabel: " + printed + " " + msg + ", spool: " + File.ReadAllText(template + ".spool").Replace(Environment.NewLine, " "));
        }

        static void Print(string title, DataTable dt)
        {
            Console.Write(title + ":");
            foreach (DataRow row in dt.Rows)
            {
                Console.Write(" [" + string.Join(", ", row.ItemArray) + "]");
            }
            Console.WriteLine();
        }
    }
}
