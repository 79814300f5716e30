/*
 * Maintains bill records stored as an input_data header row with input_data_item detail rows, on a
 * form with a query tab and an edit tab. Helper methods copy values between controls and a DataRow
 * by matching a control's Name to a column name, build INSERT and UPDATE text from the first row
 * of a DataTable, and allocate dated bill numbers through SYS_BILLNO. In the query tab, the query
 * button fills dataGridViewX1, a click previews that bill's details in dataGridViewX3, and a
 * double click opens the bill in the edit tab. The edit handlers share _NO (the bill being shown),
 * label_status ("新增", "修改" or "详览") and the _导入数据 flag, which save reads to pick insert or update
 * and to refuse saving before details are loaded.
 */
using System;
using System.Data;
using System.Drawing;
using System.Data.OleDb;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace Check_Barcode
{
    public partial class Input_Excel : Office2007Form
    {
        /// <summary>
        /// 给面板上所有文本框赋值 控件的tag属性为可编辑的才能编辑 默认不可编辑
        /// </summary>
        /// <param name="_Control">从上层控件遍历这个控件名字下的所有控件</param>
        /// <param name="dt_r">数据源</param>
        /// <param name="_ColumnName">面板名字</param>
        /// <param name="_Enabled">是否可编辑</param>

        public void _填充匹配文本框(Control _Control, DataRow dt_r, string _ColumnName, bool _Enabled)
        {
           
            // Walks the control tree depth first; a control that has children is only searched,
            // never matched itself, so a container whose Name equals the column is not filled.
            string typeName;
            foreach (Control obj in _Control.Controls)
            {
                if (obj.Controls.Count > 0)  //控件组内有控件
                {
                    _填充匹配文本框(obj, dt_r, _ColumnName, _Enabled);
                }
                else
                {
                    // A leaf is filled only when its Name equals the column name exactly, so
                    // control names must mirror database column names.
                    if (obj.Name == _ColumnName)
                    {
                        // Adding "" turns a null Tag into an empty string, so an untagged control
                        // is always disabled whatever _Enabled says; only a Tag of "可编辑" lets the
                        // caller's flag through.
                        if (obj.Tag + "" == "可编辑")
                        {
                            obj.Enabled = _Enabled;
                        }
                        else { obj.Enabled = false; }

                        // The runtime type name is tested with StartsWith, so the order of the
                        // branches decides which one handles a type whose name begins with
                        // another's.
                        typeName = obj.GetType().Name;
                        if (typeName.StartsWith("TextBox") || typeName.StartsWith("Label"))
                        {
                            // DBNull + "" gives an empty string, so a missing value clears the
                            // text instead of showing "DBNull".
                            obj.Text = dt_r[_ColumnName] + "";
                        }
                        else if (typeName.StartsWith("DataWindow"))
                        {
                            obj.Text = dt_r[_ColumnName] + "";
                        }
                        else if (typeName.StartsWith("ComboBox"))
                        {
                            obj.Text = dt_r[_ColumnName] + "";
                        }
                        else if (typeName.StartsWith("ComboBoxEx"))
                        {
                            obj.Text = dt_r[_ColumnName] + "";
                        }
                        else if (typeName.StartsWith("CheckBoxX"))
                        {
                            // Flags are read as text: "0" or an empty/DBNull value unchecks, "1"
                            // checks, and anything else (for example "True") leaves the box as it
                            // was and shows a message.
                            if (dt_r[_ColumnName] + "" == "0" || dt_r[_ColumnName] + "" == "") (obj as CheckBoxX).Checked = false;
                            else if (dt_r[_ColumnName] + "" == "1") (obj as CheckBoxX).Checked = true;
                            else
                                MessageBox.Show("字段:" + obj.Name + "赋值失败! 无法给类型为" + typeName + "的控件赋值：" + dt_r[_ColumnName]);
                        }
                        else if (typeName.StartsWith("CheckBoxX"))
                        {
                            if (dt_r[_ColumnName] + "" == "0" || dt_r[_ColumnName] + "" == "") (obj as CheckBoxX).Checked = false;
                            else if (dt_r[_ColumnName] + "" == "1") (obj as CheckBoxX).Checked = true;
                            else
                                MessageBox.Show("字段:" + obj.Name + "赋值失败! 无法给类型为" + typeName + "的控件赋值：" + dt_r[_ColumnName]);
                        }
                        else if (typeName.StartsWith("SwitchButton"))
                        {
                            // Uses the same 0/1 text rule as the check box branch, setting Value
                            // instead of Checked.
                            if (dt_r[_ColumnName] + "" == "0" || dt_r[_ColumnName] + "" == "") (obj as SwitchButton).Value = false;
                            else if (dt_r[_ColumnName] + "" == "1") (obj as SwitchButton).Value = true;
                            else
                            MessageBox.Show("字段:" + obj.Name + "赋值失败!无法给类型为" + typeName + "的控件赋值：" + dt_r[_ColumnName]);
                        }
                        else if (typeName.StartsWith("DateTimePicker"))
                        {
                            // An empty value clears the picker's text; otherwise the column is
                            // converted with Convert.ToDateTime, so a non-date string throws.
                            if (dt_r[_ColumnName] + "" == "") (obj as DateTimePicker).Text = "";
                            else (obj as DateTimePicker).Value = Convert.ToDateTime(dt_r[_ColumnName]);
                        }
                        else if (typeName.StartsWith("DateTimeInput"))
                        {
                            if (dt_r[_ColumnName] + "" == "") (obj as DevComponents.Editors.DateTimeAdv.DateTimeInput).Text = "";
                            else (obj as DevComponents.Editors.DateTimeAdv.DateTimeInput).Value = Convert.ToDateTime(dt_r[_ColumnName]);
                        }
                        else if (typeName.StartsWith("IntegerInput"))
                        {
                            (obj as DevComponents.Editors.IntegerInput).Value = Convert.ToInt32(dt_r[_ColumnName]);
                        }
                        else if (typeName.StartsWith("DoubleInput"))
                        {
                            (obj as DevComponents.Editors.DoubleInput).Value = Convert.ToDouble(dt_r[_ColumnName]);
                        }
                        else
                        {
                            // Any control type not listed is reported by name and left unchanged.
                            MessageBox.Show(_ColumnName + "赋值失败！当前封装的方法函数不支持：" + typeName + " 控件！");
                        }
                        // The break only ends the loop at this nesting level; enclosing levels
                        // keep walking, so a same-named control in another container can also be
                        // filled.
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 获取单号
        /// </summary>
        /// <param name="_单据前缀">LJ-原材料领料单</param>
        /// <param name="_单据类型">传 入 的 参 数 必 须 是 以 下 任 意 一 种 ： R＊：I-入库；O-出库；S-销售；P-采购；PB-采购退货；SB-销售退货；SR-委托销售处理；T-调拨；AD-账面调整；PA-盘点；D-废弃
        /// P*：MOV-搬运；SE-原材出库；PRE-生产入库</param>
        /// <returns></returns>
        public string _GetBillNo(string _单据前缀, string _单据类型)
        {
            // Builds a number of the form prefix + yyMMdd + a sequence padded to three digits;
            // because the date is part of the search prefix, the sequence starts again at 001 each
            // day.
            string _CreatBillNo = string.Empty;
            int _最大值 = 1;
            int _序号 = 1;
            string s_最大值 = string.Empty;
            string _前缀年月 = _单据前缀 + System.DateTime.Now.ToString("yyMMdd");
            // Takes the largest existing number with today's prefix for this type only, so the
            // same prefix under two types counts separately.
            string ssql = "select  max(billno) from SYS_BILLNO where billno like '" + _前缀年月 + "%' and type='" + _单据类型 + "'   ";
            string _最大单号 = Convert.ToString(db1.GetColumnObject(ssql));
            // With no match for today, the sequence stays at 1 and the result ends in "001".
            if (string.IsNullOrEmpty(_最大单号))
            {
                s_最大值 = _前缀年月 + _最大值.ToString().PadLeft(3, '0');
            }
            else
            {
                // Strips the prefix and date, parses the remaining digits and adds one; for
                // example a stored maximum ending in "007" gives 7 + 1 = 8 and a new number ending
                // in "008".
                _最大值 = Convert.ToInt32(_最大单号.Substring(_前缀年月.Length)) + _序号;
            }
            _CreatBillNo = _前缀年月 + _最大值.ToString().PadLeft(3, '0');
            // The number is reserved by inserting it into SYS_BILLNO right away, so the next call
            // sees it as the new maximum.
            string _s1 = "insert into SYS_BILLNO (BILLNO,TYPE,CreateTime) values('" + _CreatBillNo + "','" + _单据类型 + "','" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')";
            try
            {
                db1.ExcuteSQL(_s1);
            }
            catch (Exception)
            {
                // If the reserving insert fails, the sequence is bumped once more and inserted
                // again; a second failure is not caught and reaches the caller.
                _最大值 += 1;
                _CreatBillNo = _前缀年月 + _最大值.ToString().PadLeft(3, '0');
                string _s2 = "insert into SYS_BILLNO (billno,TYPE,CreateTime) values('" + _CreatBillNo + "','" + _单据类型 + "','" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')";
                db1.ExcuteSQL(_s2);

                return _CreatBillNo;
            }
            return _CreatBillNo;
        }
        /// <summary>
        /// 获取面板上所有文本框值
        /// </summary>
        /// <param name="_Control"></param>
        /// <param name="dt_r"></param>
        /// <param name="_ColumnName">从上层控件遍历这个控件名字下的所有控件</param>
        public void _获取文本框值(Control _Control, DataRow dt_r, string _ColumnName)
        {
            // Reverse of _填充匹配文本框: finds the leaf control named after the column and writes its
            // value into dt_r[_ColumnName].
            string typeName;
            foreach (Control obj in _Control.Controls)
            {
                if (obj.Controls.Count > 0)  //控件组内有控件
                {
                    _获取文本框值(obj, dt_r, _ColumnName);
                }
                else
                {
                    if (obj.Name == _ColumnName)
                    {
                        typeName = obj.GetType().Name;
                        if (typeName.StartsWith("TextBox") || typeName.StartsWith("Label"))
                        {
                            // An empty text box leaves the column untouched (DBNull on a fresh
                            // row), and the continue skips the break, so the search goes on
                            // through the remaining siblings.
                            if (obj.Text + "" != "") dt_r[_ColumnName] = obj.Text;
                            else continue;
                        }
                        else if (typeName.StartsWith("ComboBox"))
                        {
                            // The "ComboBox" prefix also matches other type names beginning with
                            // it, and the value is read through an as-cast to ComboBox.
                            dt_r[_ColumnName] = (obj as ComboBox).Text;
                        }
                        else if (typeName.StartsWith("CheckBoxX"))
                        {
                            // CheckBoxX is tested before CheckBox because "CheckBoxX" also starts
                            // with "CheckBox"; swapping the two would send it to a cast that
                            // yields null.
                            dt_r[_ColumnName] = (obj as CheckBoxX).Checked == true ? 1 : 0;
                        }
                        else if (typeName.StartsWith("CheckBox"))
                        {
                            dt_r[_ColumnName] = (obj as CheckBox).Checked == true ? 1 : 0;
                        }
                        else if (typeName.StartsWith("SwitchButton"))
                        {
                            // Flags are stored as 1 or 0, the same encoding _填充匹配文本框 reads back.
                            dt_r[_ColumnName] = (obj as SwitchButton).Value == true ? 1 : 0;
                        }
                        else if (typeName.StartsWith("DateTimePicker"))
                        {
                            // Picker and input controls always write their current Value, so a
                            // date field is never left DBNull by this method.
                            dt_r[_ColumnName] = (obj as DateTimePicker).Value;
                        }
                        else if (typeName.StartsWith("DateTimeInput"))
                        {
                            dt_r[_ColumnName] = (obj as DevComponents.Editors.DateTimeAdv.DateTimeInput).Value;
                        }
                        else if (typeName.StartsWith("IntegerInput"))
                        {
                            dt_r[_ColumnName] = (obj as DevComponents.Editors.IntegerInput).Value;
                        }
                        else if (typeName.StartsWith("DoubleInput"))
                        {
                            dt_r[_ColumnName] = (obj as DevComponents.Editors.DoubleInput).Value;
                        }
                        else
                        {
                            // An unsupported control is reported and the search goes on instead of
                            // stopping, so a later control with the same name can still supply the
                            // value.
                            MessageBox.Show(_ColumnName + "赋值失败！当前封装的方法函数不支持：" + typeName + " 控件！");
                            continue;
                        }
                        break;
                    }
                }
            }
        }




        #region 获取更新语句

        /// <summary>
        /// 生成更新语句
        /// </summary>
        /// <param name="_dt1">更新后的data_table</param>
        public string _获取update语句(DataTable dt_ii, string _表名, string _条件)
        {
            // Builds "update table set col=value,..." from the first row only; an empty DataTable
            // makes Rows[0] throw IndexOutOfRangeException.
            string _sql_s1 = "";
            string _sql_s = "";
            foreach (DataColumn dc in dt_ii.Columns)
            {
                // Null and DBNull values are skipped, so this statement never sets a column to
                // NULL and columns left empty on the form keep their stored value.
                if (dt_ii.Rows[0][dc.ColumnName] == DBNull.Value || dt_ii.Rows[0][dc.ColumnName] == null)
                {
                    continue;
                }
                // Only String, DateTime and Decimal columns take part; integer, Guid, Boolean and
                // other column types are left out of the SET list.
                if (dc.DataType.Name == "String")
                {
                    // Single quotes are doubled for SQL text, so O'Hara is written as 'O''Hara'.
                    _sql_s1 = _sql_s1 + dc.ColumnName + "='" + dt_ii.Rows[0][dc.ColumnName].ToString().Replace("'", "''") + "'" + ",";
                }
                else if (dc.DataType.Name == "DateTime")
                {
                    // Dates are quoted using DateTime.ToString(), which follows the current
                    // culture's format.
                    _sql_s1 = _sql_s1 + dc.ColumnName + "='" + dt_ii.Rows[0][dc.ColumnName].ToString().Replace("'", "''") + "'" + ",";
                }
                else if (dc.DataType.Name == "Decimal")
                {
                    // Decimals are written unquoted with their ToString() text, for example QTY=5.
                    _sql_s1 = _sql_s1 + dc.ColumnName + "=" + dt_ii.Rows[0][dc.ColumnName] + "" + ",";
                }

                else
                {
                    continue;
                }
            }
            // When no column qualified, an empty string is returned and no UPDATE is built.
            if (_sql_s1 != "")
            {
                // Drops the trailing comma left by the loop.
                _sql_s1 = _sql_s1.Remove(_sql_s1.Length - 1);


                // _条件 is appended as given, with no separator added, so the caller supplies the
                // WHERE keyword and the filter.
                _sql_s = " update " + _表名 + " set " + _sql_s1 + _条件;
            }
            return _sql_s;
        }



        /// <summary>
        /// 生成插入语句
        /// </summary>
        /// <param name="dt_u">插入后的数据</param>
        public string _生成SQL插入语句(DataTable dt_u, string _table_name)
        {
            // Builds a column list and a value list in parallel from the first row, using the same
            // skip rules as _获取update语句.
            string _sql_s1 = "";
            string _sql_s2 = "";
            string _s = "";


            foreach (DataColumn dc in dt_u.Columns)
            {

                // Null and DBNull columns are left out of both lists, so the database default or
                // NULL applies to them.
                if (dt_u.Rows[0][dc.ColumnName] == DBNull.Value || dt_u.Rows[0][dc.ColumnName] == null)
                {
                    continue;
                }
                if (dc.DataType.Name == "String")
                {
                    _sql_s2 = _sql_s2 + "'" + dt_u.Rows[0][dc.ColumnName].ToString().Replace("'", "''") + "'" + ",";
                }
                else if (dc.DataType.Name == "DateTime")
                {
                    _sql_s2 = _sql_s2 + "'" + dt_u.Rows[0][dc.ColumnName].ToString().Replace("'", "''") + "'" + ",";
                }
                else if (dc.DataType.Name == "Decimal")
                {
                    _sql_s2 = _sql_s2 + dt_u.Rows[0][dc.ColumnName] + "" + ",";
                }

                else
                {
                    // Skipping here, before the column name is appended below, keeps both lists
                    // the same length and in the same order.
                    continue;
                }
                // Example: NAME "A'B" and QTY 5m give columns "NAME,QTY" and values "'A''B',5".
                _sql_s1 = _sql_s1 + dc.ColumnName +  ",";
            }

            // Both lists must be non-empty, otherwise an empty string is returned instead of a
            // statement.
            if (_sql_s1 != "" && _sql_s2 != "")
            {
                _sql_s1 = _sql_s1.Remove(_sql_s1.Length - 1);
                _sql_s2 = _sql_s2.Remove(_sql_s2.Length - 1);

                _s = " INSERT INTO " + _table_name + " (" + _sql_s1 + ") VALUES (" + _sql_s2 + ")";
            }

            return _s;
        }
        #endregion

        /// <summary>
        /// Clears only the direct children of ctrl1, not controls nested inside child containers,
        /// and touches only TextBox and DateTimePicker controls.
        /// </summary>
        public void _清除区域控件内容(Control ctrl1)
        {
            foreach (Control ctrl in ctrl1.Controls)
            {
                if (ctrl is TextBox)
                    ctrl.Text = "";

                if (ctrl is DateTimePicker)
                    ctrl.Text = "";

            }


        }

        #region 填充从表信息
        /// <summary>
        /// Reloads dataGridViewX2 from input_data_item for bill _id, rebuilding its columns before
        /// copying values.
        /// </summary>
        private void _填充从表信息(string _id, bool _ReadOnly)
        {
            try
            {
                // The bill number's single quotes are doubled before being placed in the filter
                // text.
                string _sql = "select *  from input_data_item A  where A.BILL_NO = '" + (_id + "").Replace("'", "''") + "'";
                DataTable dt = db1.SelectDataBase(_sql);
                this.dataGridViewX2.DataSource = null;
                this.dataGridViewX2.Columns.Clear();//新增或导入时换成了导入列，恢复成明细列（同dataGridViewX3）
                // Clones are added because a column object can belong to only one grid, so
                // dataGridViewX3's columns cannot be added to dataGridViewX2 directly.
                foreach (DataGridViewColumn col in dataGridViewX3.Columns) this.dataGridViewX2.Columns.Add((DataGridViewColumn)col.Clone());
                this.dataGridViewX2.Rows.Clear();
                if (dt.Rows.Count > 0)
                {
                    // The grid is unbound, so all rows are added first and then filled cell by
                    // cell.
                    dataGridViewX2.Rows.Add(dt.Rows.Count);
                    for (int ii = 0; ii < dt.Rows.Count; ii++)
                    {
                        foreach (DataGridViewColumn dgvc in dataGridViewX2.Columns)
                        {
                            // Only grid columns whose Name matches a query column are filled;
                            // other cells stay empty and extra query columns are ignored.
                            if (dt.Columns.Contains(dgvc.Name))
                            {
                                dataGridViewX2[dgvc.Name, ii].Value = dt.Rows[ii][dgvc.Name];
                            }
                        }
                    }


                }
            }
            catch (System.Exception ex)
            {
                // Any failure is shown with its full exception text and leaves the grid in
                // whatever state it reached.
                DevComponents.DotNetBar.MessageBoxEx.Show(ex.ToString());
                return;
            }
        }
        #endregion
        //修改单头信息
        private void buttonX_update_Click(object sender, EventArgs e)
        {

            // A bill whose STATUS is "1" cannot be edited; a blank bill number skips that check.
            if (!string.IsNullOrEmpty(BILL_NO.Text))
            {
                string _s1 = "SELECT STATUS FROM input_data WHERE BILL_NO='" + BILL_NO.Text.Replace("'", "''") + "'";
                if (db1.GetColumnObject(_s1).ToString() == "1")
                {
                    System.Windows.Forms.MessageBox.Show("单据：" + BILL_NO.Text + "已经审核！不能修改");
                    return;
                }
            }
            _填充信息(BILL_NO.Text, true);
            _填充从表信息(BILL_NO.Text, false);
            // "修改" is the state that buttonX_save_Click reads to build an UPDATE instead of an
            // INSERT.
            label_status.Text = "修改";
            // Marks details as loaded so save does not stop with the import prompt.
            _导入数据 = true;//已保存单据的明细已导入
        }


        //删除单头信息

        private void buttonX_delete_Click(object sender, EventArgs e)
        {

            // Needs a bill number; a blank one does nothing.
            if (this.BILL_NO.Text.Trim() == "") return;



            // A bill with STATUS "1" is refused before the user is asked to confirm.
            string _s1 = "SELECT STATUS FROM input_data WHERE BILL_NO='" + BILL_NO.Text.Replace("'", "''") + "'";
            if (db1.GetColumnObject(_s1).ToString() == "1")
            {
                System.Windows.Forms.MessageBox.Show("单据：" + BILL_NO.Text + "已经审核！不能删除");
                return;
            }
            DialogResult d = System.Windows.Forms.MessageBox.Show(this, "确认要删除吗？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (d != DialogResult.Yes)
            {
                return;
            }

            string _s2 = "DELETE FROM input_data WHERE BILL_NO='" + BILL_NO.Text.Replace("'", "''") + "' ";
            // The header is deleted before its detail rows; only the header count decides the
            // message, so a bill with no details still counts as deleted.
            var i = db1.ExcuteSQL(_s2);
            _s1 = "DELETE from input_data_item where BILL_NO='" + BILL_NO.Text.Replace("'", "''") + "' ";
            db1.ExcuteSQL(_s1);
            if (i >= 1)//单头已删除（没有明细的单据也算成功）
            {
                System.Windows.Forms.MessageBox.Show("删除成功");
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("删除失败");
            }

            // Reloads both panels for the now-deleted number.
            _填充信息(BILL_NO.Text, false);
            _填充从表信息(BILL_NO.Text, false);
        }
        #region 保存 修改


        private void buttonX_save_Click(object sender, EventArgs e)
        {
            // Checks run in this order: bill number, operator, loaded details, a confirmation when
            // editing, then a non-empty detail grid.
            if (BILL_NO.Text.Trim() == "")
            {
                System.Windows.Forms.MessageBox.Show("单据编号不能为空");
                return;
            }

            if (OPERATOR.Text.Trim() == "")
            {
                System.Windows.Forms.MessageBox.Show("操作员工不能为空");
                return;
            }
            if(!_导入数据)
            {
                System.Windows.Forms.MessageBox.Show("请先导入数据！");
                return;
            }

            if (label_status.Text == "修改")
            {
                DialogResult d = System.Windows.Forms.MessageBox.Show(this, "该操作会导致数据发生变化，是否继续？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (d != DialogResult.Yes)
                {
                    return;
                }
            }

            if (dataGridViewX2.RowCount == 0)
            {
                System.Windows.Forms.MessageBox.Show(" 单据明细为空，无法保存！");
                return;
            }
           
            string _sql = "";
            string _s = "";
            {
                // The "where 1=2" condition returns no rows but does return the table's columns,
                // giving empty tables with the right schema.
                _sql = "select * from input_data where 1=2 ";
                var dt = db1.SelectDataBase(_sql);
                _s = "select * from input_data_item where 1=2 ";
                var dt2 = db1.SelectDataBase(_s);

                int _i = 0;
                try
                {
                  
                    //store to input_data
                    {
                        DataRow dr = dt.NewRow();
                        // Each header column is filled from the groupPanel3 control of the same
                        // name; columns with no matching control stay DBNull.
                        foreach (DataColumn dc in dt.Columns)
                        {
                            //input_data
                            _获取文本框值(groupPanel3, dr, dc.ColumnName);
                        }

                        dt.Rows.Add(dr);

                        // On a new bill, ID, creation time, creator, quantity, status 0 and bill
                        // number are set here, overriding whatever the form supplied.
                        if (label_status.Text == "新增")
                        {
                            //同步当前企业机时间  以下两代码块获取同企业机时间
                            _sql = "select now() as idatetime;";

                            // Opens a separate OleDb connection so CREATE_DATE uses the database
                            // server's now() rather than the local clock.
                            OleDbConnection conn = new OleDbConnection(dbstr);
                            conn.Open();

                            OleDbCommand cmd = conn.CreateCommand();

                            cmd.CommandText = _sql;

                            OleDbDataReader idatetime = cmd.ExecuteReader();//返回结果集

                            // Read() moves to the single row so idatetime["idatetime"] can be
                            // read; the reader and connection are closed by hand afterwards.
                            idatetime.Read();   //
                            dt.Rows[0]["ID"] = System.Guid.NewGuid().ToString();
                            dt.Rows[0]["CREATE_DATE"] = idatetime["idatetime"];
                            idatetime.Close();
                            conn.Close();
                            dt.Rows[0]["CREATE_BY"] = CREATE_BY.Text;
                            dt.Rows[0]["QTY"] = QTY.Text;
                            dt.Rows[0]["STATUS"] = 0;
                            dt.Rows[0]["BILL_NO"] =BILL_NO.Text;
                            _sql = _生成SQL插入语句(dt, "input_data");

                        }
                        else if (label_status.Text == "修改")
                        {
                            // An edit stamps the local time and a fixed user name, and the UPDATE
                            // is filtered by the bill number read from the form.
                            dt.Rows[0]["UPDATE_DATE"] = System.DateTime.Now;
                            dt.Rows[0]["UPDATE_BY"] = "admin";
                            _sql = _获取update语句(dt, "input_data", "WHERE BILL_NO='" + dr["BILL_NO"].ToString().Replace("'", "''") + "'");
                        }
                        else
                        {
                            // Any status other than "新增" or "修改" stops the save with a message.
                            System.Windows.Forms.MessageBox.Show("异常：");
                            return;
                        }
                    }

                    if (label_status.Text == "新增")
                    {
                        _sql = _生成SQL插入语句(dt, "input_data");
                        // _i counts the header rows affected; the message reports it as saved
                        // header records.
                        _i +=db1.ExcuteSQL(_sql);
                    }
                    if (label_status.Text == "修改")
                    {
                        _sql = _获取update语句(dt, "input_data", "WHERE BILL_NO='" + dt.Rows[0]["BILL_NO"].ToString().Replace("'", "''") + "'");
                        _i +=db1.ExcuteSQL(_sql);
                    }
                    System.Windows.Forms.MessageBox.Show(" 共保存入了" + _i + "条单头数据");
                    // The saved bill becomes _NO, then both panels are reloaded and the form
                    // returns to "详览".
                    _NO = dt.Rows[0]["BILL_NO"].ToString();
                    _填充信息(_NO, false);
                    _填充从表信息(_NO, true);
                    label_status.Text = "详览";
                }
                catch (Exception ex)
                {
                    // Any exception is shown by message only and the form keeps its current state.
                    System.Windows.Forms.MessageBox.Show(ex.Message);
                    return;
                }
                finally
                {
                }
            }



        }
        #endregion
        //取消
        private void buttonX_Cancel_Click(object sender, EventArgs e)
        {
            // Discards edits by reloading the last bill held in _NO.
            _填充信息(_NO, false);
            _填充从表信息(_NO, true);
            label_status.Text = "详览";
        }

        #region 明细行号
        /// <summary>
        /// Paints a 1-based row number in the row header of dataGridViewX3.
        /// </summary>
        private void dataGridViewX3_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            try
            {
                // Centres the text vertically using the font's point size: for a row at Y 0 with
                // height 22 and a 9 pt font, the top is 0 + (22 - 9) / 2 = 6.5, which
                // Convert.ToInt32 rounds to the even value 6.
                Rectangle rectangle = new Rectangle(e.RowBounds.Location.X,
                Convert.ToInt32(e.RowBounds.Location.Y + (e.RowBounds.Height - dataGridViewX3.RowHeadersDefaultCellStyle.Font.Size) / 2f), dataGridViewX3.RowHeadersWidth - 4, e.RowBounds.Height);

                // The rectangle is four pixels narrower than the header and the text is
                // right-aligned, leaving a small gap before the first cell.
                TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), dataGridViewX3.RowHeadersDefaultCellStyle.Font, rectangle, dataGridViewX3.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.Right);
            }
            catch (System.Exception err)
            {
                // Paint errors are only written to the console so a failed number never interrupts
                // drawing.
                Console.Write("dgv1_RowPostPaint：" + err.Message);
            }
        }

        /// <summary>
        /// Deletes the selected rows or, when none are selected, the current row; with no current
        /// row nothing happens.
        /// </summary>
        private void buttonX_Row_Delete_Click(object sender, EventArgs e)
        {
            if (dataGridViewX2.CurrentRow != null)
            {
                int _删除行数 = 0;
                // Runs from the last index down because each removal shrinks SelectedRows;
                // counting upward would skip rows and run past the end.
                for (int i = dataGridViewX2.SelectedRows.Count - 1; i >= 0; i--)
                {
                    dataGridViewX2.Rows.Remove(dataGridViewX2.SelectedRows[i]);//删除选中的行

                    _删除行数 = _删除行数 + 1;
                }
                if (_删除行数 == 0)
                {
                    //删除所在行
                    dataGridViewX2.Rows.Remove(dataGridViewX2.CurrentRow);
                }
            }

        }

        /// <summary>
        /// Same row-number painting as dataGridViewX3, applied to the detail grid in the edit tab.
        /// </summary>
        private void dataGridViewX2_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            try
            {
                Rectangle rectangle = new Rectangle(e.RowBounds.Location.X,
                Convert.ToInt32(e.RowBounds.Location.Y + (e.RowBounds.Height - dataGridViewX2.RowHeadersDefaultCellStyle.Font.Size) / 2f), dataGridViewX2.RowHeadersWidth - 4, e.RowBounds.Height);

                TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), dataGridViewX2.RowHeadersDefaultCellStyle.Font, rectangle, dataGridViewX2.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.Right);
            }
            catch (System.Exception err)
            {
                Console.Write("dgv1_RowPostPaint：" + err.Message);
            }
        }
        #endregion
        #region 页签1的操作
        //清空查询条件
        private void buttonX_clear_Click(object sender, EventArgs e)
        {
            // Clears only the text filters; date, status and field choices keep their values.
            textBoxX1.Text = "";
            textBoxX2.Text = "";
            textBoxX3.Text = "";
        }

        private void buttonX_query_Click(object sender, EventArgs e)
        {
          
            // Starts from "1=1" so every optional filter can be added with a leading AND.
            string _sql = "select A.* FROM input_data A WHERE  1=1 ";
         
            if ((textBoxX1.Text.Trim() + "") != "") _sql = _sql + " and A.BILL_NO='" + textBoxX1.Text.Trim().Replace("'", "''") +"' " ;
            // The date limits apply only when the date control's check box is ticked; the value is
            // inserted with its default ToString() text.
            if ((dateX_CREATE_DATE.LockUpdateChecked == true))
            {
                _sql = _sql + " and A.CREATE_DATE >='" + dateX_CREATE_DATE.Value + "' ";
            }
            if ((dateX_CREATE_DATE2.LockUpdateChecked == true))
            {
                _sql = _sql + " and A.CREATE_DATE<='" + dateX_CREATE_DATE2.Value + "' ";
            }
            // The two radio buttons filter on STATUS '1' or '0'; with neither checked, all
            // statuses are listed.
            if (radioButton_Y.Checked == true) _sql = _sql + " and A.STATUS='1' ";

            if (radioButton_N.Checked == true) _sql = _sql + "and A.STATUS='0' ";


            string _条件;
            //格式 :具体值 TEXT 1 > ''
            if ((comboBoxEx2.SelectedItem + "").Trim() != "" && (comboBoxEx3.SelectedItem + "").Trim() != "" && textBoxX2.Text.Trim() != "")
            {
                _条件 = _ziduan(comboBoxEx2.SelectedItem.ToString(), dataGridViewX1.Columns);
                if (_条件.Trim() != "")
                {
                    // When _ziduan returns blank for the chosen field, the filter is dropped.
                    _sql = _sql + " AND " + _条件 + " " + _Tiaojian(comboBoxEx3.SelectedItem.ToString(), textBoxX2.Text);
                }
            }

            //附加条件：如  top 3  desc
            if (!string.IsNullOrEmpty(textBoxX3.Text.Trim()))
            {
                // Lets the user write column captions in brackets: any "[caption]" matching a
                // dataGridViewX1 header is replaced by that column's Name before the text is
                // appended.
                _条件 = textBoxX3.Text;
                foreach (DataGridViewColumn _Dgvc in dataGridViewX1.Columns)
                {

                    if (_条件.Contains("[" + _Dgvc.HeaderText + "]"))
                    {
                        _条件 = _条件.Replace("[" + _Dgvc.HeaderText + "]", _Dgvc.Name);
                    }

                }

                // The extra text is appended as written, just ahead of the ORDER BY.
                _sql = _sql + " " + _条件;
            }
            // The newest bills come first.
            _sql = _sql + " ORDER BY A.CREATE_DATE DESC";
            dataGridViewX1.DataSource = db1.SelectDataBase(_sql);



        }

        private void dataGridViewX1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // The marker is a local reset to -1 on every call, so it never equals a row index and
            // the details always reload.
            int i_temp_row = -1;//-1不是任何行的序号，每次点击都加载明细
            if (dataGridViewX1.CurrentRow == null) 
            {
                return;
            }
            if (i_temp_row != dataGridViewX1.CurrentRow.Index)
            {
                i_temp_row = dataGridViewX1.CurrentRow.Index;
                //填充从表信息
                {
                    // Shows the clicked bill's detail rows in dataGridViewX3 as a preview; the
                    // edit tab is not touched.
                    string _sql = "select *  from input_data_item A  where A.BILL_NO = '" + dataGridViewX1.CurrentRow.Cells["BILL_NO"].Value.ToString().Replace("'", "''") + "'";
                    DataTable dt = db1.SelectDataBase(_sql);
                    dataGridViewX3.DataSource = dt;
                    i_temp_row = dataGridViewX1.CurrentRow.Index;
                }
            }
        }

        private void dataGridViewX1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // An enabled save button is taken to mean a bill is being edited in the second tab, so
            // opening another one is refused.
            if (this.buttonX_save.Enabled)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show("发现有单据正在第二页签里编辑中，请先保存或取消当前正在编辑的单据！");
                return;
            }


            if (dataGridViewX1.CurrentRow != null)
            {
                // A null BILL_NO cell becomes an empty string.
                _NO = dataGridViewX1.CurrentRow.Cells["BILL_NO"].Value != null ? dataGridViewX1.CurrentRow.Cells["BILL_NO"].Value.ToString() : "";
                // Switches to the edit tab and loads the header and detail rows for the bill.
                superTabControl1.SelectedTabIndex = 1;
                _填充信息(_NO, false);
                _填充从表信息(_NO, true);
                string _s = "select * from input_data where BILL_NO='" + BILL_NO.Text.Replace("'", "''") + "' and STATUS='1' ";
                // pictureBox3 is shown when CheckSQL reports true for the query asking for this
                // bill with STATUS '1', and hidden otherwise.
                if (db1.CheckSQL(_s))
                {
                    pictureBox3.Visible = true;
                }
                else
                {
                    pictureBox3.Visible = false;
                }
            }
        }
        #region 主表行号
        /// <summary>
        /// Same row-number painting, for the query result grid.
        /// </summary>
        private void dataGridViewX1_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            try
            {
                Rectangle rectangle = new Rectangle(e.RowBounds.Location.X,
                Convert.ToInt32(e.RowBounds.Location.Y + (e.RowBounds.Height - dataGridViewX1.RowHeadersDefaultCellStyle.Font.Size) / 2f), dataGridViewX1.RowHeadersWidth - 4, e.RowBounds.Height);

                TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), dataGridViewX1.RowHeadersDefaultCellStyle.Font, rectangle, dataGridViewX1.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.Right);
            }
            catch (System.Exception err)
            {
                Console.Write("dgv1_RowPostPaint：" + err.Message);
            }
        }
        #endregion
        #endregion
    }
}
