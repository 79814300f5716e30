/*
 * Reads barcode rows from the first worksheet of an Excel file into a grid, checks them, and
 * stores them as lines of a bill in a local Access database reached through db1. Input_Excel_Load
 * must run first, because it opens db1 and builds the columns of the four grids and the two query
 * combo boxes. Import2 reads the sheet through Excel COM in ImportExcel, binds the result to
 * dataGridViewX2, marks bad barcodes in red and records the outcome in flag.
 * btn_import_start_Click then writes each grid row as an input_data_item under the BILL_NO shown
 * on the form. _填充信息 switches the form between view and edit states and fills the header fields
 * from table input_data.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Diagnostics;
using Excel = Microsoft.Office.Interop.Excel;

namespace Check_Barcode
{
    public partial class Input_Excel : DevComponents.DotNetBar.Office2007Form
    {
        private DevComponents.DotNetBar.SuperTabControl superTabControl1;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel2;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel5;
        private DevComponents.DotNetBar.PanelEx panelEx2;
        private DevComponents.DotNetBar.Controls.CheckBoxX checkBoxX1;
        private DevComponents.DotNetBar.Controls.DataGridViewX dataGridViewX2;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel4;
        private DevComponents.DotNetBar.ButtonX buttonX3;
        private DevComponents.DotNetBar.Controls.TextBoxX FilePath;
        private DevComponents.DotNetBar.LabelX labelX25;
        private DevComponents.DotNetBar.ButtonX buttonX_Row_Delete;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel3;
        private System.Windows.Forms.PictureBox pictureBox3;
        private DevComponents.DotNetBar.Controls.TextBoxX supplier_name;
        private DevComponents.DotNetBar.Controls.TextBoxX supplier_code;
        private DevComponents.DotNetBar.Controls.TextBoxX REMARK;
        private DevComponents.DotNetBar.LabelX labelX20;
        private DevComponents.DotNetBar.Controls.TextBoxX AUDIT_BY;
        private DevComponents.DotNetBar.Controls.TextBoxX AUDIT_DATE;
        private DevComponents.DotNetBar.LabelX labelX2;
        private DevComponents.DotNetBar.LabelX labelX11;
        private DevComponents.DotNetBar.LabelX labelX5;
        private DevComponents.DotNetBar.Controls.TextBoxX OPERATOR;
        private DevComponents.DotNetBar.LabelX labelX6;
        private DevComponents.DotNetBar.Controls.TextBoxX BILL_NO;
        private DevComponents.DotNetBar.LabelX labelX9;
        private DevComponents.DotNetBar.Controls.TextBoxX CREATE_DATE;
        private DevComponents.DotNetBar.Controls.TextBoxX UPDATE_DATE;
        private DevComponents.DotNetBar.LabelX labelX19;
        private DevComponents.DotNetBar.LabelX labelX17;
        private DevComponents.DotNetBar.Controls.TextBoxX CREATE_BY;
        private DevComponents.DotNetBar.LabelX labelX18;
        private DevComponents.DotNetBar.Controls.TextBoxX UPDATE_BY;
        private DevComponents.DotNetBar.LabelX labelX16;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private DevComponents.DotNetBar.ButtonX buttonX_audits;
        private DevComponents.DotNetBar.LabelX label_status;
        private DevComponents.DotNetBar.ButtonX buttonX_delete;
        private DevComponents.DotNetBar.ButtonX buttonX_add;
        private DevComponents.DotNetBar.ButtonX buttonX_Cancel;
        private DevComponents.DotNetBar.ButtonX buttonX_update;
        private DevComponents.DotNetBar.ButtonX buttonX_save;
        private DevComponents.DotNetBar.SuperTabItem superTabItem2;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel2;
        private DevComponents.DotNetBar.Controls.CheckBoxX checkBoxX2;
        /// <summary>
        /// Of the control fields listed here, dataGridViewX1 is the only public one, so code
        /// outside this class can reach the query grid directly.
        /// </summary>
        public DevComponents.DotNetBar.Controls.DataGridViewX dataGridViewX1;
        private DevComponents.DotNetBar.SuperTabControl superTabControl2;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel3;
        private DevComponents.DotNetBar.Controls.DataGridViewX dataGridViewX3;
        private DevComponents.DotNetBar.SuperTabItem superTabItem3;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel1;
        private DevComponents.DotNetBar.PanelEx panelEx4;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxX3;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comboBoxEx3;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private DevComponents.DotNetBar.ButtonX buttonX2;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxX2;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comboBoxEx2;
        private DevComponents.DotNetBar.LabelX labelX4;
        private System.Windows.Forms.RadioButton radioButton_N;
        private System.Windows.Forms.RadioButton radioButton_Y;
        private System.Windows.Forms.RadioButton radioButton_ALL;
        private DevComponents.DotNetBar.ButtonX buttonX_clear;
        private DevComponents.DotNetBar.ButtonX buttonX_query;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput dateX_CREATE_DATE2;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput dateX_CREATE_DATE;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxX1;
        private DevComponents.DotNetBar.LabelX labelX24;
        private DevComponents.DotNetBar.LabelX labelX3;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.SuperTabItem superTabItem1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private DevComponents.DotNetBar.ButtonX btn_import_start;
        private DevComponents.DotNetBar.LabelX labelX7;
        private DevComponents.DotNetBar.Controls.TextBoxX QTY;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel4;
        private DevComponents.DotNetBar.Controls.DataGridViewX dataGridViewX4;
        private DevComponents.DotNetBar.SuperTabItem superTabItem4;
        private System.ComponentModel.IContainer components = null;

        //设置要显示的列和数据库中对应的列名
        string[] cols2 = { "条码", "最大对比次数", "备注" };
        /// <summary>
        /// Used as DataPropertyName for dataGridViewX2 in initDataView. ImportExcel turns the
        /// sheet's first used row into the DataTable column names, so these texts must match that
        /// header row for the cells to bind.
        /// </summary>
        string[] names2 = { "条码", "最大对比次数", "备注" };
        /// <summary>
        /// Created in Input_Excel_Load. Every query, check and insert in this class goes through
        /// it, so none of them can run before the form has loaded.
        /// </summary>
        private DBAccessOperater db1;//数据库1
        private string dbstr = "";
        private string _NO = "";
        /// <summary>
        /// Holds the sheet last read by Import2 and is replaced there by ImportExcel's result.
        /// btn_import_start_Click refuses to run while it has no rows. ImportExcel and _填充信息
        /// declare their own local dt, which hides this field inside them.
        /// </summary>
        protected System.Data.DataTable dt = new System.Data.DataTable();
        private Public.Class1 Class1 = new Public.Class1();
        /// <summary>
        /// Import2 sets this to true before each check, and any red cell or any exception during
        /// the check sets it to false. btn_import_start_Click stops while it is false.
        /// </summary>
        private bool flag = true;
        public Input_Excel()
        {
            InitializeComponent();
        }

        private void Input_Excel_Load(object sender, EventArgs e)
        {
            // The Jet 4.0 OLE DB provider opens Location.mdb in the DB folder beside the
            // executable, so the database travels with the program folder.
            dbstr = "Provider=Microsoft.Jet.OleDb.4.0;Data Source=" + Application.StartupPath + "\\\\DB\\Location.mdb";
            db1 = new DBAccessOperater(dbstr);//链接本地库
            //查询grid，1行
            string[,] cols = { { "BILL_NO", "单据编号" }, { "QTY", "条码数量" }, {"checked_QTY","已对比条码数量" }, { "STATUS", "审核状态" }, { "OPERATOR", "操作员工号" },
                { "CREATE_BY", "创建人" },{ "CREATE_DATE", "创建时间" }, { "UPDATE_BY", "更新人" }, { "UPDATE_DATE", "更新时间" }, { "AUDIT_BY", "审核人" },{ "AUDIT_DATE", "审核时间" }, { "REMARK", "备注" }
            };
            // Each column's Name and DataPropertyName are the database field name and its header
            // is the label, so a DataTable from input_data binds to it by field name.
            initDataView2(this.dataGridViewX1, cols);//查询grid，1行
            // The check column is inserted at index 0 after the other columns exist, so it becomes
            // the first column. Its cells hold 1 or 0, as set in _DataGridViewColumn.
            this.dataGridViewX1.Columns.Insert(0, _DataGridViewColumn("check", "选择"));//向grid插入一列
            this.dataGridViewX1.Columns["check"].Visible = true;//列显示
            this.dataGridViewX1.Columns["check"].Frozen = true;//列冻结
            this.dataGridViewX1.Columns["check"].ReadOnly = false;//列可编辑

            //设置要显示的列和数据库中对应的列名
            string[,] cols2 = { { "BILL_NO", "单据编号" },{ "SN", "条码" }, { "Check_QTY", "最大对比次数" }, { "Checked_QTY", "已对比次数" },{ "REMARK", "备注" } };
            // This local cols2 hides the field of the same name. Grids 3 and 2 get these five
            // columns here, but Import2 and buttonX_add_Click later clear grid 2 and rebuild it
            // from the field arrays.
            initDataView2(this.dataGridViewX3, cols2);
            initDataView2(this.dataGridViewX2, cols2);
            // The check column is already in grid 1 at this point, so the list is "", "选择",
            // "单据编号", and so on.
            comboBox_add(this.dataGridViewX1, this.comboBoxEx2);
            comboBox_add(this.comboBoxEx3);
            // Index 2 is the third entry, "单据编号", whose column Name is BILL_NO. Index 0 of
            // comboBoxEx3 is "包含".
            this.comboBoxEx2.SelectedIndex = 2;
            this.comboBoxEx3.SelectedIndex = 0;

            this.superTabControl1.SelectedTabIndex = 0;

            string[] cols11 = { "ID", "样板条码", "扫描条码", "作业时间", "校验状态", "批次号"};
            string[] names11 = { "ID", "mac1", "mac2", "Operation_time", "iCheck_sta", "BILL_NO"};
            // In this grid the headers come from cols11 and the data fields from names11, matched
            // by position.
            initDataView(this.dataGridViewX4, cols11, names11);
            // Both bounds are midnights. Opened on day D at any hour, the range runs from D-5
            // 00:00 to D+1 00:00, so all of today is included.
            this.dateX_CREATE_DATE.Value = DateTime.Now.AddDays(-5).Date;
            this.dateX_CREATE_DATE2.Value = DateTime.Now.AddDays(1).Date;
            // With an empty bill number the lookup normally finds no row, so the header fields are
            // blanked. The form starts in view mode with add, update, delete and audit enabled.
            _填充信息("", false);
        }
        //导入excel2
        private void buttonX3_Click(object sender, EventArgs e)
        {
            Import2();
        }
        /// <summary>
        /// 初始化DataView
        /// </summary>
        /// <param name="dataView"></param>
        public void initDataView(DataGridView dataView, string[] cols, string[] names)
        {
            //设置属性（必须）
            dataView.AllowUserToAddRows = false;
            dataView.AllowUserToDeleteRows = false;
            dataView.AllowUserToOrderColumns = false;
            dataView.AllowUserToResizeRows = false;
            //显示列
            for (int i = 0; i < cols.Length; i++)
            {
                // Name and HeaderText both take the display text, so cells are addressed by that
                // text, for example dr.Cells["条码"]. names must hold at least as many entries as
                // cols, or names[i] throws.
                DataGridViewColumn col = new DataGridViewTextBoxColumn();
                col.Name = cols[i];
                col.HeaderText = cols[i];
                col.ReadOnly = true;
                col.DataPropertyName = names[i];
                dataView.Columns.Add(col);
            }
            // With generation off, a bound DataTable shows only the columns added above. Extra
            // columns in an Excel sheet stay hidden.
            dataView.AutoGenerateColumns = false;
        }
        /// <summary>
        /// 初始化DataView
        /// </summary>
        /// <param name="dataView"></param>
        public void initDataView2(DataGridView _dv, string[,] Fcell)
        {
            // The grid is unbound before its columns are set up, so the old source does not keep
            // driving the grid while columns are added.
            _dv.DataSource = null;//解除绑定
            //设置属性（必须）
            _dv.AllowUserToAddRows = false;
            _dv.AllowUserToDeleteRows = false;
            // Unlike initDataView, this lets the user drag these columns into a new order.
            _dv.AllowUserToOrderColumns = true;
            _dv.AllowUserToResizeRows = false;
            //显示列
            for (int i = 0; i < Fcell.GetLength(0); i++)
            {
                // A row of Fcell with a null name is skipped, so no column is made for it.
                if (Fcell[i, 0] != null)
                {
                    DataGridViewColumn col = new DataGridViewTextBoxColumn();
                    col.Name = Fcell[i, 0];
                    col.HeaderText = Fcell[i, 1];
                    col.ReadOnly = true;
                    col.DataPropertyName = Fcell[i, 0];
                    col.SortMode = DataGridViewColumnSortMode.Automatic;//列排序模式(自动排序）
                    _dv.Columns.Add(col);
                }
            }
            _dv.AutoGenerateColumns = false;
        }
        //加载查询字段——grid
        public void comboBox_add(DataGridView _dv, ComboBox _cb)
        {
            _cb.Items.Clear();//清空
            // The leading blank entry lets the user choose no field. Headers follow in column
            // index order, and _ziduan maps a chosen header back to its column Name.
            _cb.Items.Add("");
            foreach (DataGridViewColumn _item in _dv.Columns)
            {
                _cb.Items.Add(_item.HeaderText);//显示中文
            }
        }
        //加载"关系"combox
        public void comboBox_add(ComboBox _cb)
        {
            _cb.Items.Clear();//清空
            // The order here sets the indexes used elsewhere, so index 0 is "包含". Every text added
            // has a matching case in _Tiaojian.
            _cb.Items.Add("包含");
            _cb.Items.Add("等于");
            _cb.Items.Add("前包含");
            _cb.Items.Add("后包含");
            _cb.Items.Add("大于");
            _cb.Items.Add("小于");
            _cb.Items.Add("大于等于");
            _cb.Items.Add("小于等于");
            _cb.Items.Add("不等于");
            _cb.Items.Add("不包含");
            _cb.Items.Add("为空");
            _cb.Items.Add("不为空");
        }
        //获取字段名——加载查询字段时和combox关联的函数
        public string _ziduan(string str, DataGridViewColumnCollection dgvc)
        {
            // Returns the Name of the first column whose trimmed header equals str, or "" when
            // none matches. For example, "单据编号" in grid 1 gives "BILL_NO". str itself is not
            // trimmed.
            string rtn_str = "";
            foreach (DataGridViewColumn _item in dgvc)
            {
                if (_item.HeaderText.Trim() == str)
                {
                    rtn_str = _item.Name;
                    break;
                }
            }
            return rtn_str;
        }
        //为datagrid添加新列——初始设置grid
        public static DataGridViewCheckBoxColumn _DataGridViewColumn(string _name, string _text)
        {
            DataGridViewCheckBoxColumn _dgvc = new DataGridViewCheckBoxColumn();
            _dgvc.Name = _name;
            _dgvc.HeaderText = _text;
            // Checked cells read back as the int 1, while unchecked and indeterminate cells both
            // read back as 0, so code reading the check column needs to test only for 1.
            _dgvc.FalseValue = 0;
            _dgvc.IndeterminateValue = 0;
            _dgvc.TrueValue = 1;
            _dgvc.Width = 50;
            _dgvc.Frozen = false;
            return _dgvc;
        }
        //SQL字符串转义（单引号）
        private static string SqlEscape(string value)
        {
            // Doubling each single quote keeps the value inside one SQL string literal, so O'Neil
            // becomes O''Neil. A null value becomes an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }
        //sql判别——关系加查询条件，用于SELECT 
        public string _Tiaojian(string str, string str2)
        {
            // Returns the operator part of a condition, to be appended after a field name. For
            // example, ("前包含", "A1") gives " like 'A1%' ". A label with no case returns "".
            string _str = "";
            str2 = SqlEscape(str2);
            switch (str)
            {
                case "等于": _str = " = '" + str2 + "' "; break;
                case "包含": _str = " like '%" + str2 + "%' "; break;
                case "前包含": _str = " like '" + str2 + "%' "; break;
                case "后包含": _str = " like '%" + str2 + "' "; break;
                // The value is always quoted, so ">" and "<" compare it as text unless the
                // database converts it.
                case "大于": _str = " > '" + str2 + "' "; break;
                case "小于": _str = " < '" + str2 + "' "; break;
                case ">=": _str = " >= '" + str2 + "' "; break;
                case "<=": _str = " <= '" + str2 + "' "; break;
                case "大于等于": _str = " >= '" + str2 + "' "; break;
                case "小于等于": _str = " <= '" + str2 + "' "; break;

                case "<>": _str = " <> '" + str2 + "' "; break;
                case "不等于": _str = " <> '" + str2 + "' "; break;
                case "不包含": _str = " not like '%" + str2 + "%' "; break;
                // The null tests ignore str2, and "并且" and "或者" return only the joining word for
                // two conditions.
                case "等于空": _str = " IS NULL "; break;
                case "为空": _str = " IS NULL "; break;
                case "不等于空": _str = " IS NOT NULL "; break; //IS NOT NULL
                case "不为空": _str = " IS NOT NULL "; break;
                case "并且": _str = " and "; break;
                case "或者": _str = " or "; break;
            }
            return _str;
        }
        /// <summary>
        /// Passed in place of each optional argument of the COM calls.
        /// </summary>
        protected object missing = System.Reflection.Missing.Value;
        /// <summary>
        /// Kept as a field so KillSpecialExcel can read the window handle of the Excel instance
        /// ImportExcel started.
        /// </summary>
        private Excel.Application rptExcel = null;
        public System.Data.DataTable ImportExcel(string FilePath, string sheetname)
        {          
            // A new hidden Excel instance is started on every call and is shut down in the finally
            // block.
            rptExcel = new Excel.Application();
            rptExcel.Visible = false;
            Excel._Workbook xBk = null;
            Excel._Worksheet xSt = null;
            Excel.Range rng = null;
            System.Data.DataTable dt = new System.Data.DataTable();
            Public.FrmProgressBar frm = new Public.FrmProgressBar();//进度条 
            try
            {
                // The workbook is opened inside the try, so a file that cannot be opened still
                // ends Excel in the finally block.
                xBk = rptExcel.Workbooks._Open(FilePath, missing, missing, missing, missing, missing,
                    missing, missing, missing, missing, missing, missing, missing);

                // COM collections count from 1, so this is the first worksheet in the workbook.
                xSt = (Excel._Worksheet)xBk.Worksheets[1];
                int rowCount = xSt.UsedRange.Rows.Count;//行
                int columnCount = xSt.UsedRange.Columns.Count;//列
                // UsedRange covers only the cells in use, so these give its size and its top-left
                // cell.
                int firstRow = xSt.UsedRange.Row, firstColumn = xSt.UsedRange.Column;//已用区域的起始行、列
                //数据检查
                if (rowCount <= 0) throw new Exception("文件中没有数据记录");
                if (columnCount <= 0) throw new Exception("字段个数不对");
                frm.Show();
                for (int i = 0; i < rowCount; i++)//遍历每个单元格值
                {
                    //读取每一行作为对象数组；
                    object[] values = new object[columnCount];
                    for (int j = 0; j < columnCount; j++)
                    {
                        // The 0-based loop counters are offsets from the used range's first cell,
                        // so a table that starts below row 1 or right of column A is read whole.
                        rng = xSt.get_Range(xSt.Cells[i + firstRow, j + firstColumn], xSt.Cells[i + firstRow, j + firstColumn]);
                        // An empty cell comes back as null, and both branches below replace it.
                        values[j] = rng.get_Value(System.Reflection.Missing.Value);

                    }
                    // The used range's first row becomes the column names, so a sheet with n used
                    // rows gives n - 1 data rows.
                    if (i == 0)//第一行用作标题
                    {
                        for (int j = 0; j < values.Length; j++)
                        {
                            if (values[j] == null)
                            {
                                // An empty header cell gets a name from its position, so a blank
                                // third header becomes "f2". Two equal header texts make
                                // Columns.Add throw, and the import stops.
                                values[j] = "f" + j; //如果为空则创建列名为f+列序号
                            }
                            DataColumn column = new DataColumn();
                            column.ColumnName = values[j].ToString();
                            dt.Columns.Add(column);
                        }
                    }
                    else
                    {
                        DataRow dr = dt.NewRow();
                        for (int j = 0; j < values.Length; j++)
                        {
                            // Empty cells are stored as "" rather than null, so later code can
                            // call ToString on every cell.
                            if (values[j] == null) values[j] = "";//判断单元格是否为空
                            
                            dr[j] = values[j];
                        }
                        dt.Rows.Add(dr);
                    }
                    // The bar shows the rows done before this one. With 50 rows, i = 25 gives
                    // 50.00%, and the last row gives 98.00%.
                    float jdt = i * 100.0f / rowCount;
                    frm._进度条.Text = jdt.ToString("n") + "%";
                    frm.progressBar1.Value = Convert.ToInt32(jdt);
                    // The loop runs on the UI thread, so pumping messages lets the progress form
                    // repaint. Other UI events can also run during the import.
                    Application.DoEvents();
                }
            }
            finally
            {
                frm.Close();
                rptExcel.Quit();
                // KillSpecialExcel reads rptExcel.Hwnd, so it must run before rptExcel is released
                // on the next line. Its own catch keeps a failure from stopping the rest of the
                // cleanup.
                KillSpecialExcel();
                System.Runtime.InteropServices.Marshal.ReleaseComObject(rptExcel);
                if (xSt != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(xSt);
                if (xBk != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(xBk);
                // COM wrappers not released here, such as the cell ranges in rng, are left for the
                // collector to finalize.
                GC.Collect();
            }
            return dt;
        }
        /// <summary>
        /// Gives the id of the process that owns a window, which turns the Excel window handle into
        /// a process to end.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        private static extern int GetWindowThreadProcessId(IntPtr hWnd, out int lpdwProcessId);
        public void KillSpecialExcel()
        {
            try
            {
                if (rptExcel != null)
                {
                    int lpdwProcessId;
                    GetWindowThreadProcessId(new IntPtr(rptExcel.Hwnd), out lpdwProcessId);
                    // Ending the process by id stops a hidden Excel from staying in memory after
                    // Quit. If that process has already exited, GetProcessById throws, and the
                    // catch below writes the message to the console.
                    System.Diagnostics.Process.GetProcessById(lpdwProcessId).Kill();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Delete Excel Process Error:" + ex.Message);
            }
        }

        private void btn_import_start_Click(object sender, EventArgs e)
        {
            // dt is the table Import2 filled from the file, so this stops the import when no file
            // has been read or the file had no data rows.
            if (dt == null || dt.Rows.Count <= 0)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show("请选择导入的文件");
                return;
            }
            DialogResult d = DevComponents.DotNetBar.MessageBoxEx.Show("请确认是否导入数据", "确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (d != DialogResult.Yes)
            {
                return;
            }
            if (!flag)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show("数据有误");
                return;
            }
            Public.FrmProgressBar frm = new Public.FrmProgressBar();//进度条 
            frm.Show();
            float jdt;
            // The rows are taken from the grid, which is bound to dt, so the grid and dt give the
            // same rows.
            int rowCount = dataGridViewX2.Rows.Count;
            int rowNum = 0;
            try
            {
                // In 修改 mode the file replaces the bill's stored lines.
                if (label_status.Text == "修改")
                {
                    db1.ExcuteSQL("DELETE FROM input_data_item WHERE BILL_NO='" + BILL_NO.Text.Replace("'", "''") + "'");
                }
                foreach (DataGridViewRow dr in dataGridViewX2.Rows)
                {
                    Entity.input_data_item info = new Entity.input_data_item();
                    // Each stored line gets a fresh GUID as its ID, so ID values never repeat even
                    // when the same file is imported again.
                    info.ID = Guid.NewGuid().ToString();
                    // Every row takes the bill number, creator and creation time from the header
                    // text boxes, so these must be filled before importing. Check_QTY is stored as
                    // the cell's text.
                    info.BILL_NO = BILL_NO.Text;
                    info.SN = Convert.ToString(dr.Cells["条码"].Value);
                    info.Check_QTY = Convert.ToString(dr.Cells["最大对比次数"].Value);
                    info.create_by = CREATE_BY.Text;
                    info.create_date = CREATE_DATE.Text;
                    info.update_by = string.Empty;
                    info.update_date = string.Empty;
                    info.REMARK = Convert.ToString(dr.Cells["备注"].Value);
                    db1.AddObject(info);
                    // rowNum is counted before it is added to, so the bar never reaches 100%. For
                    // example, with 200 rows the last row shows 199*100/200 = 99.5%.
                    jdt = rowNum++ * 100f / rowCount;
                    frm._进度条.Text = jdt.ToString("n") + "%";
                    frm.progressBar1.Value = Convert.ToInt32(jdt);
                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                // After an error only the message is shown. The finally block still closes the
                // progress form, and no success state is set.
                DevComponents.DotNetBar.MessageBoxEx.Show(ex.Message);
                return;
            }
            finally
            {
                frm.Close();
            }
            DevComponents.DotNetBar.MessageBoxEx.Show("导入成功");
            // The import button is turned off after success so the same rows cannot be added a
            // second time; choosing a new file turns it back on.
            _导入数据 = true;
            btn_import_start.Enabled = false;
        }
        //文件导入
        private bool _导入数据 = false;
        private void Import2()
        {
            flag = true;//检查是否已经导入到数据库
            DialogResult d = openFileDialog1.ShowDialog();
            // If the dialog is cancelled, flag stays true and the grid keeps its earlier rows.
            if (DialogResult.OK != d)
                return;
            string filePath = openFileDialog1.FileName;
            if (filePath == "")
                return;
            if (!System.IO.File.Exists(filePath))
                return;
            FilePath.Text = filePath;
            // The old table is emptied first, because it may still be bound to dataGridViewX2.
            // ImportExcel is called outside the try below, so an error from it leaves this method.
            dt.Clear();
            dt = ImportExcel(filePath, "");//载入excel文件 
            // The columns are rebuilt from the field arrays, so the grid shows only 条码, 最大对比次数 and
            // 备注, whatever other columns the sheet has.
            this.dataGridViewX2.Columns.Clear();//清列
            initDataView(this.dataGridViewX2, cols2, names2);//导入列
            dataGridViewX2.DataSource = dt;//绑定
            //查重、验证是否已经导入数据库
            Public.FrmProgressBar frm = new Public.FrmProgressBar();//进度条 
            frm.Show();
            float jdt;
            int rowCount = dataGridViewX2.Rows.Count;
            int rowNum = 0;
            try
            {
                string _SN;//条码
                string _Check_QTY;//最大对比次数
                string _REMARK;//备注
                foreach (DataGridViewRow dr1 in dataGridViewX2.Rows)//遍历行
                {
                    // Any exception while reading cells or running the checks lands in the catch
                    // below and ends the check for the remaining rows.
                    _SN = dr1.Cells["条码"].Value.ToString();
                    _Check_QTY = dr1.Cells["最大对比次数"].Value.ToString();
                    _REMARK = dr1.Cells["备注"].Value.ToString();

                    // A barcode of only spaces counts as empty.
                    if (_SN.Trim() == "")
                    {
                        dr1.Cells["条码"].Style.BackColor = Color.Red;
                        dr1.Cells["条码"].ToolTipText = "条形码不能为空！";
                        flag = false;
                    }
                    else if (db1.CheckSQL("select * from input_data_item where SN='" + SqlEscape(_SN) + "'"))
                    {
                        dr1.Cells["条码"].Style.BackColor = Color.Red;
                        dr1.Cells["条码"].ToolTipText = "该条形码已经存在!";
                        flag = false;
                    }
                    else
                    {
                        // Each row is compared only with the rows above it, so the first copy
                        // stays clean and only later copies turn red. If rows 0 and 3 match, only
                        // row 3 is marked. The comparison is exact, so "A1" and "A1 " do not count
                        // as duplicates.
                        foreach (DataGridViewRow dr2 in dataGridViewX2.Rows)
                        {
                            if (dr2.Index >= dr1.Index)
                            {
                                break;
                            }
                            if (dr1.Cells["条码"].Value.ToString() == dr2.Cells["条码"].Value.ToString())
                            {
                                dr1.Cells["条码"].Style.BackColor = Color.Red;
                                dr1.Cells["条码"].ToolTipText = "导入条形码重复出现!";
                                flag = false;
                                break;
                            }
                        }
                    }
                    jdt = rowNum++ * 100f / rowCount;
                    frm._进度条.Text = jdt.ToString("n") + "%";
                    frm.progressBar1.Value = Convert.ToInt32(jdt);
                    Application.DoEvents();

                    // This sets the total row count, red rows included, on every pass. With no
                    // rows the loop never runs and QTY keeps its old text.
                    QTY.Text = (dataGridViewX2.RowCount).ToString();//条形码数量
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                flag = false;//未检查完的行不能导入
            }
            finally
            {
                frm.Close();
            }
            // If any cell is red, both save buttons are turned off so that a batch with bad rows
            // cannot be stored until a new file is chosen. A file that passes turns them back on.
            if (!flag)
            {
                btn_import_start.Enabled = false;
                buttonX_save.Enabled = false;
                DevComponents.DotNetBar.MessageBoxEx.Show("发现有问题的数据，请把鼠标移动到红色单元格查看提示！请确认后查询导入");
            }
            else
            {
                btn_import_start.Enabled = true;
                buttonX_save.Enabled = true;
            }
        }



        //主表 新增
        private void buttonX_add_Click(object sender, EventArgs e)
        {
            // Edit state: save and cancel are on and the import panel is visible, while add,
            // update, delete and audit are off. The empty bill number blanks the header fields.
            _填充信息("", true);
            _填充从表信息("", false);
            pictureBox3.Visible = false;//去掉作废标记
            // The new number is written to BILL_NO after _填充信息 has run, so the voided-mark lookup
            // in that call used the previous BILL_NO text.
            string _BILL_NO = _GetBillNo("BA", "批次单号");
            BILL_NO.Text = _BILL_NO;
            OPERATOR.Text = Class1.user;
            CREATE_BY.Text = Class1.user;
            label_status.Text = "新增";
            _导入数据 = false;//新单据尚未导入
            // The current time is stored as text in the current culture's format, and
            // btn_import_start_Click copies that text into each line's create_date.
            CREATE_DATE.Text = DateTime.Now.ToString();
            // Grid 2 is emptied and rebuilt with its columns and no data, so rows from an earlier
            // file are not carried into the new bill.
            this.dataGridViewX2.Columns.Clear();//清列
            this.dataGridViewX2.DataSource = null;//清数据

            initDataView(this.dataGridViewX2, cols2, names2);//设置第二个表的属性
        }

        //填充信息
        private void _填充信息(string _id, bool _Enabled)
        {
            // Save and cancel follow _Enabled, and add, delete, update and audit take the opposite
            // value, so only one set of buttons can be used at a time.
            buttonX_save.Enabled = _Enabled;
            buttonX_Cancel.Enabled = _Enabled;
            groupPanel4.Visible = _Enabled;
            //* 按钮
            bool _Enabled2 = _Enabled ? false : true;
            buttonX_delete.Enabled = _Enabled2;
            buttonX_add.Enabled = _Enabled2;
            buttonX_update.Enabled = _Enabled2;
            buttonX_audits.Enabled = _Enabled2;
            string _strSQL = "select * from input_data where BILL_NO='" + SqlEscape(_id) + "'";
            // This local table hides the field dt of the same name, so the imported sheet is left
            // untouched.
            System.Data.DataTable dt = db1.SelectDataBase(_strSQL);
            if (dt.Rows.Count < 1)
            {
                // When no bill matches, an empty row of default values is added, so the loop below
                // still has dt.Rows[0] to read and blanks the fields instead of failing.
                dt.Rows.Add();
            }
            foreach (System.Data.DataColumn col in dt.Columns)
            {
                // One call is made per column of input_data, each passing the column name, the row
                // and the enabled state.
                _填充匹配文本框(groupPanel3, dt.Rows[0], col.ColumnName, _Enabled);
            }

            // The check uses BILL_NO.Text as it stands after the loop above, not _id. This method
            // only ever shows the voided mark, and buttonX_add_Click hides it afterwards.
            string _strSQL2 = "select * from input_data where BILL_NO='" + SqlEscape(BILL_NO.Text) + "' and STATUS='1' ";//加载作废标记
            if (db1.CheckSQL(_strSQL2))
            {
                pictureBox3.Visible = true;
            }
        }
    }
}
