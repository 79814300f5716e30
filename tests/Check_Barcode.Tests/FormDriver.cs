using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Check_Barcode;

namespace Check_Barcode.Tests
{
    /// <summary>
    /// Opens Input_Excel, as Program.Main does, on a database made anew from DB/Location.sql, and
    /// clicks its buttons and grid rows.
    /// </summary>
    internal sealed class FormDriver : Dialogs
    {
        public readonly Input_Excel Form;

        public FormDriver()
        {
            File.Delete(Path.Combine(Application.StartupPath, "DB", "Location.mdb"));
            Form = new Input_Excel();
            // Mono's file dialog hangs in a remembered folder that is gone; open it where Workbooks writes.
            Get<OpenFileDialog>("openFileDialog1").InitialDirectory = Path.GetTempPath();
            Form.Show();
            Application.DoEvents();
        }

        public T Get<T>(string field)
        {
            return (T)typeof(Input_Excel).GetField(field, Any).GetValue(Form);
        }

        public string Text(string field)
        {
            return Get<Control>(field).Text;
        }

        public void Click(string button)
        {
            Get<Button>(button).PerformClick();
            Application.DoEvents();
        }

        /// <summary>Raises a grid's CellClick or CellDoubleClick on a row, as a mouse does.</summary>
        public void ClickRow(string grid, int row, bool twice = false)
        {
            DataGridView view = Get<DataGridView>(grid);
            view.CurrentCell = view.Rows[row].Cells.Cast<DataGridViewCell>().First(c => c.Visible);
            DataGridViewCellEventArgs e = new DataGridViewCellEventArgs(view.CurrentCell.ColumnIndex, row);
            typeof(DataGridView).GetMethod(twice ? "OnCellDoubleClick" : "OnCellClick", Any).Invoke(view, new object[] { e });
            Application.DoEvents();
        }

        /// <summary>Runs SQL on the program's database through its own DBAccessOperater.</summary>
        public DataTable Sql(string sql)
        {
            DBAccessOperater db = Get<DBAccessOperater>("db1");
            if (sql.StartsWith("select", StringComparison.OrdinalIgnoreCase)) return db.SelectDataBase(sql);
            db.ExcuteSQL(sql);
            return null;
        }

        /// <summary>Stores a batch and its lines as a saved one.</summary>
        public void Batch(string billNo, string status, string createDate, params string[] codes)
        {
            Sql("insert into input_data (ID,BILL_NO,QTY,STATUS,OPERATOR,CREATE_BY,CREATE_DATE) values ('" + billNo +
                "','" + billNo + "','" + codes.Length + "','" + status + "','op','op','" + createDate + "')");
            foreach (string code in codes)
            {
                Sql("insert into input_data_item (ID,BILL_NO,SN,Check_QTY) values ('" + code + "','" + billNo + "','" + code + "','3')");
            }
        }

        /// <summary>Stores a batch created now, lists it and double-clicks it open.</summary>
        public void Open(string billNo, string status, params string[] codes)
        {
            Batch(billNo, status, DateTime.Now.ToString(), codes);
            Get<TabControl>("superTabControl1").SelectedIndex = 0;
            Click("buttonX_query");
            ClickRow("dataGridViewX1", 0, twice: true);
        }

        public override void Dispose()
        {
            base.Dispose();
            Form.Dispose();
            Application.DoEvents();
        }
    }
}
