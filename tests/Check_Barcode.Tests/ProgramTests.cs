/*
 * Drives the Input_Excel window through FormDriver. Each test opens the window on a fresh
 * database, seeds rows with Batch, Open or Sql, sets controls, and clicks buttons and grid rows.
 * It then checks grids, labels, the message texts that Dialogs captured and the stored table rows.
 * An answer for a confirm box must be queued before the click that raises the box, because the box
 * is answered while that click runs. Workbooks writes the Excel files that FileToOpen hands to the
 * open-file dialog.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Check_Barcode.Tests
{
    /// <summary>The jobs of the Input_Excel window, each driven as a user drives it.</summary>
    public class ProgramTests
    {
        /// <summary>
        /// This is the prefix the window gives new batch numbers: on 5 March 2026 it is BA260305,
        /// and the first bill of that day is BA260305001.
        /// </summary>
        private static readonly string Today = "BA" + DateTime.Now.ToString("yyMMdd");

        /// <summary>A new batch with the given barcodes imported, not yet saved.</summary>
        private static void NewBatch(FormDriver ui, params string[] codes)
        {
            // Tab 1 holds the edit page. buttonX_add starts a new bill there, and buttonX3 opens
            // the file dialog that Dialogs fills with FileToOpen, so that field must be set before
            // the click.
            ui.Get<TabControl>("superTabControl1").SelectedIndex = 1;
            ui.Click("buttonX_add");
            ui.FileToOpen = Workbooks.Barcodes(codes);
            ui.Click("buttonX3");
        }

        [Fact]
        public void Start_opens_query_tab_with_defaults()
        {
            using (FormDriver ui = new FormDriver())
            {
                // The window opens on the query tab with db1 connected. Its grids already have
                // their columns, the batch list starting with a check column, and BILL_NO and
                // REMARK stay disabled until a bill is added.
                Assert.Equal(0, ui.Get<TabControl>("superTabControl1").SelectedIndex);
                Assert.True(ui.Get<DBAccessOperater>("db1").isConncted());
                Assert.Equal("check", ui.Get<DataGridView>("dataGridViewX1").Columns[0].Name);
                Assert.Equal(5, ui.Get<DataGridView>("dataGridViewX3").Columns.Count);
                Assert.Equal(6, ui.Get<DataGridView>("dataGridViewX4").Columns.Count);
                Assert.Equal("单据编号", ui.Get<ComboBox>("comboBoxEx2").SelectedItem);
                Assert.Equal("包含", ui.Get<ComboBox>("comboBoxEx3").SelectedItem);
                // The default dates run from midnight five days back to midnight tomorrow, so
                // batches made today fall inside them.
                Assert.Equal(DateTime.Now.AddDays(-5).Date, ui.Get<DateTimePicker>("dateX_CREATE_DATE").Value);
                Assert.Equal(DateTime.Now.AddDays(1).Date, ui.Get<DateTimePicker>("dateX_CREATE_DATE2").Value);
                Assert.Equal("", ui.Text("BILL_NO"));
                Assert.False(ui.Get<Control>("BILL_NO").Enabled);
                Assert.False(ui.Get<Control>("REMARK").Enabled);
            }
        }

        [Fact]
        public void Query_lists_batches_newest_first_within_the_dates()
        {
            using (FormDriver ui = new FormDriver())
            {
                ui.Batch("BA1", "0", new DateTime(2026, 3, 10).ToString(), "S1", "S2");
                ui.Batch("BA2", "1", new DateTime(2026, 3, 20).ToString(), "S3");
                // BA3 is dated in February, outside the range set below.
                ui.Batch("BA3", "0", new DateTime(2026, 2, 1).ToString(), "S4");
                ui.Get<DateTimePicker>("dateX_CREATE_DATE").Value = new DateTime(2026, 3, 1);
                ui.Get<DateTimePicker>("dateX_CREATE_DATE2").Value = new DateTime(2026, 3, 31);
                ui.Click("buttonX_query");
                // The list is newest first: BA2 on the 20th comes before BA1 on the 10th, and BA3
                // is dropped.
                Assert.Equal(new[] { "BA2", "BA1" }, Listed(ui));
            }
        }

        private static string[] Listed(FormDriver ui)
        {
            return ui.Get<DataGridView>("dataGridViewX1").Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells["BILL_NO"].Value.ToString()).ToArray();
        }

        [Fact]
        public void Query_filters_status_bill_field_and_extra_condition()
        {
            using (FormDriver ui = new FormDriver())
            {
                ui.Batch("BA1", "0", DateTime.Now.AddMinutes(-2).ToString(), "S1", "S2");
                ui.Batch("BA2", "1", DateTime.Now.AddMinutes(-1).ToString(), "S3");
                // With both pickers unchecked, the date filter is dropped entirely.
                ui.Get<DateTimePicker>("dateX_CREATE_DATE").Checked = false;
                ui.Get<DateTimePicker>("dateX_CREATE_DATE2").Checked = false;
                // radioButton_Y keeps status 1 bills and radioButton_N keeps status 0, as the two
                // results show.
                ui.Get<RadioButton>("radioButton_Y").Checked = true;
                ui.Click("buttonX_query");
                Assert.Equal(new[] { "BA2" }, Listed(ui));
                ui.Get<RadioButton>("radioButton_N").Checked = true;
                ui.Click("buttonX_query");
                Assert.Equal(new[] { "BA1" }, Listed(ui));

                ui.Get<RadioButton>("radioButton_ALL").Checked = true;
                // textBoxX1 filters by bill number.
                ui.Get<TextBox>("textBoxX1").Text = "BA2";
                ui.Click("buttonX_query");
                Assert.Equal(new[] { "BA2" }, Listed(ui));

                ui.Get<TextBox>("textBoxX1").Text = "";
                // With the field combo at its default 单据编号, 后包含 builds like '%1', which BA1
                // matches and BA2 does not.
                ui.Get<ComboBox>("comboBoxEx3").SelectedItem = "后包含";
                ui.Get<TextBox>("textBoxX2").Text = "1";
                ui.Click("buttonX_query");
                Assert.Equal(new[] { "BA1" }, Listed(ui));

                ui.Get<TextBox>("textBoxX2").Text = "";
                // textBoxX3 is appended to the where clause as written. It refers to the bracketed
                // count column, and only BA2 has a single barcode.
                ui.Get<TextBox>("textBoxX3").Text = "and [条码数量] = '1'";
                ui.Click("buttonX_query");
                Assert.Equal(new[] { "BA2" }, Listed(ui));
            }
        }

        [Fact]
        public void Clear_empties_the_query_boxes()
        {
            using (FormDriver ui = new FormDriver())
            {
                ui.Batch("BA1", "0", DateTime.Now.AddMinutes(-1).ToString(), "S1");
                ui.Batch("BA2", "0", DateTime.Now.ToString(), "S2");
                foreach (string box in new[] { "textBoxX1", "textBoxX2", "textBoxX3" }) ui.Get<TextBox>(box).Text = "BA1";
                // and 1=2 is false for every row, so nothing is listed whatever the other boxes
                // hold.
                ui.Get<TextBox>("textBoxX3").Text = "and 1=2";
                ui.Click("buttonX_query");
                Assert.Empty(Listed(ui));
                ui.Click("buttonX_clear");
                Assert.Equal(new[] { "", "", "" }, new[] { ui.Text("textBoxX1"), ui.Text("textBoxX2"), ui.Text("textBoxX3") });
                // Once cleared, the same query lists both batches again, the newer BA2 first.
                ui.Click("buttonX_query");
                Assert.Equal(new[] { "BA2", "BA1" }, Listed(ui));
            }
        }

        [Fact]
        public void Relations_become_sql_conditions()
        {
            using (FormDriver ui = new FormDriver())
            {
                // _Tiaojian turns a relation name and a value into an SQL fragment, doubling
                // single quotes: 包含 with a'b gives like '%a''b%'. The two null relations ignore
                // the value, and an unknown name gives an empty string.
                Assert.Equal(" like '%a''b%' ", ui.Form._Tiaojian("包含", "a'b"));
                Assert.Equal(" = 'a' ", ui.Form._Tiaojian("等于", "a"));
                Assert.Equal(" like 'a%' ", ui.Form._Tiaojian("前包含", "a"));
                Assert.Equal(" like '%a' ", ui.Form._Tiaojian("后包含", "a"));
                Assert.Equal(" >= 'a' ", ui.Form._Tiaojian("大于等于", "a"));
                Assert.Equal(" <> 'a' ", ui.Form._Tiaojian("不等于", "a"));
                Assert.Equal(" not like '%a%' ", ui.Form._Tiaojian("不包含", "a"));
                Assert.Equal(" IS NULL ", ui.Form._Tiaojian("为空", "a"));
                Assert.Equal(" IS NOT NULL ", ui.Form._Tiaojian("不为空", "a"));
                Assert.Equal("", ui.Form._Tiaojian("其他", "a"));
            }
        }

        [Fact]
        public void Clicking_a_batch_shows_its_lines_and_a_line_its_scans()
        {
            using (FormDriver ui = new FormDriver())
            {
                ui.Batch("BA1", "0", DateTime.Now.ToString(), "S1", "S2");
                // data rows tie scans to a line through mac2: S1 has scans 1 and 2, and S2 has
                // scan 3.
                ui.Sql("insert into data (ID,mac1,mac2) values ('1','M','S1')");
                ui.Sql("insert into data (ID,mac1,mac2) values ('2','M','S1')");
                ui.Sql("insert into data (ID,mac1,mac2) values ('3','M','S2')");
                ui.Click("buttonX_query");
                ui.ClickRow("dataGridViewX1", 0);
                Assert.Equal(2, ui.Get<DataGridView>("dataGridViewX3").Rows.Count);
                ui.ClickRow("dataGridViewX3", 0);
                Assert.Equal(2, ui.Get<DataGridView>("dataGridViewX4").Rows.Count);
                ui.ClickRow("dataGridViewX3", 1, twice: true);
                Assert.Equal(1, ui.Get<TabControl>("superTabControl2").SelectedIndex);
                Assert.Equal("3", ui.Get<DataGridView>("dataGridViewX4").Rows[0].Cells["ID"].Value);
            }
        }

        [Fact]
        public void Double_click_opens_the_batch_unless_one_is_being_edited()
        {
            using (FormDriver ui = new FormDriver())
            {
                // Open stores, lists and double-clicks the batch, which loads it into the edit
                // tab. pictureBox3 shows for status 1 and stays hidden for status 0, as the audit
                // test checks.
                ui.Open("BA1", "1", "S1", "S2");
                Assert.Equal(1, ui.Get<TabControl>("superTabControl1").SelectedIndex);
                Assert.Equal("BA1", ui.Text("BILL_NO"));
                Assert.Equal("op", ui.Text("OPERATOR"));
                Assert.Equal(2, ui.Get<DataGridView>("dataGridViewX2").Rows.Count);
                Assert.Equal("S2", ui.Get<DataGridView>("dataGridViewX2").Rows[1].Cells["SN"].Value);
                Assert.True(ui.Get<PictureBox>("pictureBox3").Visible);

                // While a new bill is being edited, the double-click only shows a message, and the
                // new bill's number stays on the page.
                ui.Click("buttonX_add");
                ui.ClickRow("dataGridViewX1", 0, twice: true);
                Assert.StartsWith("发现有单据正在第二页签里编辑中", ui.Messages.Last());
                // SYS_BILLNO is empty in a new database, so the first number of the day ends in
                // 001.
                Assert.Equal(Today + "001", ui.Text("BILL_NO"));
            }
        }

        [Fact]
        public void New_batch_import_and_save()
        {
            using (FormDriver ui = new FormDriver())
            {
                NewBatch(ui, "A001", "A002", "A003");
                Assert.Equal(Today + "001", ui.Text("BILL_NO"));
                Assert.Equal("新增", ui.Text("label_status"));
                // The operator and the creator both default to the current user name.
                Assert.Equal(Environment.UserName, ui.Text("OPERATOR"));
                Assert.Equal(Environment.UserName, ui.Text("CREATE_BY"));
                Assert.True(ui.Get<Control>("groupPanel4").Visible);
                Assert.Equal(3, ui.Get<DataGridView>("dataGridViewX2").Rows.Count);
                Assert.Equal("3", ui.Text("QTY"));

                // Yes is queued before the click because the confirm box is answered while the
                // click runs. The confirm text and the success message are then the only two
                // messages.
                ui.Answers.Enqueue(DialogResult.Yes);
                ui.Click("btn_import_start");
                Assert.Equal(new[] { "请确认是否导入数据", "导入成功" }, ui.Messages);
                var lines = ui.Sql("select * from input_data_item where BILL_NO='" + Today + "001' order by SN");
                Assert.Equal(new object[] { "A001", "A002", "A003" }, lines.Rows.Cast<System.Data.DataRow>().Select(r => r["SN"]));
                // The check count and the remark come from the workbook that Workbooks.Barcodes
                // writes. Each line ID is 36 characters, the length of a hyphenated Guid.
                Assert.Equal("3", lines.Rows[0]["Check_QTY"]);
                Assert.Equal("r0", lines.Rows[0]["REMARK"]);
                Assert.Equal(36, lines.Rows[0]["ID"].ToString().Length);

                ui.Get<TextBox>("REMARK").Text = "first";
                ui.Click("buttonX_save");
                // Saving writes the header with status 0, the QTY shown and the remark. It then
                // turns the page read-only (详览) and disables save.
                Assert.Equal(" 共保存入了1条单头数据", ui.Messages.Last());
                var header = ui.Sql("select * from input_data where BILL_NO='" + Today + "001'").Rows[0];
                Assert.Equal("0", header["STATUS"]);
                Assert.Equal("3", header["QTY"]);
                Assert.Equal("first", header["REMARK"]);
                Assert.Equal(Environment.UserName, header["OPERATOR"]);
                Assert.True(DateTime.Now - DateTime.Parse(header["CREATE_DATE"].ToString()) < TimeSpan.FromMinutes(1));
                Assert.Equal("详览", ui.Text("label_status"));
                Assert.Equal(new object[] { "A001", "A002", "A003" },
                    ui.Get<DataGridView>("dataGridViewX2").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["SN"].Value).OrderBy(v => v));
                Assert.False(ui.Get<Control>("REMARK").Enabled);
                Assert.False(ui.Get<Button>("buttonX_save").Enabled);

                // The next batches of the same run: a file with a red cell, then one that imports.
                NewBatch(ui, "A001");
                Assert.False(ui.Get<Button>("btn_import_start").Enabled);
                ui.Click("buttonX_Cancel");
                NewBatch(ui, "B001", "B002");
                Assert.True(ui.Get<Button>("buttonX_save").Enabled);
                ui.Answers.Enqueue(DialogResult.Yes);
                ui.Click("btn_import_start");
                ui.Click("buttonX_save");
                // The next bill is therefore 003, not 002.
                Assert.Equal(new object[] { "B001", "B002" }, ui.Sql("select SN from input_data_item where BILL_NO='" + Today +
                    "003' order by SN").Rows.Cast<System.Data.DataRow>().Select(r => r[0]));
                ui.Click("buttonX_add");
                // Saving a new bill before importing is refused, which leaves two headers.
                ui.Click("buttonX_save");
                Assert.Equal("请先导入数据！", ui.Messages.Last());
                Assert.Equal(2, ui.Sql("select * from input_data").Rows.Count);
            }
        }

        [Fact]
        public void Bill_numbers_follow_todays_highest_and_skip_a_taken_one()
        {
            using (FormDriver ui = new FormDriver())
            {
                ui.Sql("insert into SYS_BILLNO (BILLNO,TYPE) values ('" + Today + "007','批次单号')");
                // _GetBillNo adds one to today's highest number for the prefix, so 007 becomes
                // 008.
                Assert.Equal(Today + "008", ui.Form._GetBillNo("BA", "批次单号"));
                ui.Sql("insert into SYS_BILLNO (BILLNO,TYPE) values ('BB" + Today.Substring(2) + "001','其他')");
                // The BB row has another TYPE yet still counts, so the lookup goes by prefix and
                // date: 001 becomes 002.
                Assert.Equal("BB" + Today.Substring(2) + "002", ui.Form._GetBillNo("BB", "批次单号"));
                // The number handed out is also stored in SYS_BILLNO.
                Assert.Equal(1, ui.Sql("select * from SYS_BILLNO where BILLNO='" + Today + "008'").Rows.Count);
            }
        }

        [Fact]
        public void Check_marks_empty_stored_and_repeated_barcodes()
        {
            using (FormDriver ui = new FormDriver())
            {
                ui.Batch("BA0", "0", DateTime.Now.ToString(), "S9");
                // There are four lines: a good one, an empty one, a repeat of A1, and S9, which
                // BA0 has already stored. Each problem line gets its own tooltip.
                NewBatch(ui, "A1", "", "A1", "S9");
                DataGridView grid = ui.Get<DataGridView>("dataGridViewX2");
                string[] tips = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["条码"].ToolTipText).ToArray();
                Assert.Equal(new[] { "", "条形码不能为空！", "导入条形码重复出现!", "该条形码已经存在!" }, tips);
                // The already-stored barcode's cell turns red, while the good line's cell keeps no
                // colour.
                Assert.Equal(Color.Red, grid.Rows[3].Cells["条码"].Style.BackColor);
                Assert.Equal(Color.Empty, grid.Rows[0].Cells["条码"].Style.BackColor);
                // QTY counts every line, problem lines included.
                Assert.Equal("4", ui.Text("QTY"));
                Assert.StartsWith("发现有问题的数据", ui.Messages.Last());
                Assert.False(ui.Get<Button>("btn_import_start").Enabled);
                Assert.False(ui.Get<Button>("buttonX_save").Enabled);

                // A sheet whose table starts in column B is read from its used range.
                ui.FileToOpen = Workbooks.Write("shifted.xlsx", new object[] { null, "条码", "最大对比次数", "备注" }, new object[] { null, "A2", 3.0, "r" });
                ui.Click("buttonX3");
                Assert.Equal(new object[] { "A2", "3", "r" }, grid.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value.ToString()));
                Assert.True(ui.Get<Button>("btn_import_start").Enabled);
            }
        }

        [Fact]
        public void The_check_shows_the_progress_window()
        {
            using (FormDriver ui = new FormDriver())
            {
                var seen = new System.Collections.Generic.List<string>();
                // Records the text of any visible progress window whenever QTY changes. The single
                // 0.00% entry shows that QTY changed once while the window was up, and that the
                // window is closed afterwards.
                ui.Get<TextBox>("QTY").TextChanged += (s, e) => seen.AddRange(
                    Application.OpenForms.OfType<Public.FrmProgressBar>().Where(f => f.Visible).Select(f => f._进度条.Text));
                NewBatch(ui, "A1", "A2");
                Assert.Equal(new[] { "0.00%" }, seen);
                Assert.Empty(Application.OpenForms.OfType<Public.FrmProgressBar>());
            }
        }

        [Fact]
        public void Import_refuses_without_a_file_and_when_not_confirmed()
        {
            using (FormDriver ui = new FormDriver())
            {
                ui.Get<TabControl>("superTabControl1").SelectedIndex = 1;
                ui.Click("buttonX_add");
                // With no file chosen, the import stops at a message.
                ui.Click("btn_import_start");
                Assert.Equal("请选择导入的文件", ui.Messages.Last());

                ui.FileToOpen = Workbooks.Barcodes("A1");
                ui.Click("buttonX3");
                // Answering No stores nothing and leaves import available for another try.
                ui.Answers.Enqueue(DialogResult.No);
                ui.Click("btn_import_start");
                Assert.Equal(0, ui.Sql("select * from input_data_item").Rows.Count);
                Assert.True(ui.Get<Button>("btn_import_start").Enabled);
            }
        }

        [Fact]
        public void Save_refuses_missing_bill_operator_import_or_lines()
        {
            using (FormDriver ui = new FormDriver())
            {
                NewBatch(ui, "A1", "A2");
                ui.Click("buttonX_save");
                Assert.Equal("请先导入数据！", ui.Messages.Last());
                ui.Answers.Enqueue(DialogResult.Yes);
                ui.Click("btn_import_start");

                // The bill number is checked before the operator. With only the operator empty,
                // the operator message shows; once the bill number is blank too, the bill message
                // shows instead, so a single space counts as empty.
                ui.Get<TextBox>("OPERATOR").Text = "";
                ui.Click("buttonX_save");
                Assert.Equal("操作员工不能为空", ui.Messages.Last());
                ui.Get<TextBox>("BILL_NO").Text = " ";
                ui.Click("buttonX_save");
                Assert.Equal("单据编号不能为空", ui.Messages.Last());

                ui.Get<TextBox>("BILL_NO").Text = Today + "001";
                ui.Get<TextBox>("OPERATOR").Text = "op";
                DataGridView grid = ui.Get<DataGridView>("dataGridViewX2");
                // Deleting every line leaves the save nothing to write, and none of these refusals
                // stores a header.
                grid.SelectAll();
                ui.Click("buttonX_Row_Delete");
                ui.Click("buttonX_save");
                Assert.Equal(" 单据明细为空，无法保存！", ui.Messages.Last());
                Assert.Equal(0, ui.Sql("select * from input_data").Rows.Count);
            }
        }

        [Fact]
        public void Row_delete_removes_the_selected_lines()
        {
            using (FormDriver ui = new FormDriver())
            {
                NewBatch(ui, "A1", "A2", "A3");
                DataGridView grid = ui.Get<DataGridView>("dataGridViewX2");
                grid.ClearSelection();
                grid.Rows[0].Selected = true;
                grid.Rows[2].Selected = true;
                // Rows 0 and 2 are both removed though they are not adjacent, and the import then
                // stores A2 alone.
                ui.Click("buttonX_Row_Delete");
                Assert.Equal(new object[] { "A2" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["条码"].Value));
                ui.Answers.Enqueue(DialogResult.Yes);
                ui.Click("btn_import_start");
                Assert.Equal("A2", ui.Sql("select SN from input_data_item").Rows.Cast<System.Data.DataRow>().Single()[0]);
            }
        }

        [Fact]
        public void Modify_asks_then_updates_the_header_and_an_imported_file_replaces_the_lines()
        {
            using (FormDriver ui = new FormDriver())
            {
                ui.Open("BA1", "0", "S1", "S2");
                // Modify opens the remark for editing but keeps the operator locked.
                ui.Click("buttonX_update");
                Assert.Equal("修改", ui.Text("label_status"));
                Assert.True(ui.Get<Control>("REMARK").Enabled);
                Assert.False(ui.Get<Control>("OPERATOR").Enabled);
                ui.Get<TextBox>("REMARK").Text = "changed";
                // Answering No to the save question keeps the page in modify mode.
                ui.Answers.Enqueue(DialogResult.No);
                ui.Click("buttonX_save");
                Assert.Equal("修改", ui.Text("label_status"));

                ui.Answers.Enqueue(DialogResult.Yes);
                ui.Click("buttonX_save");
                var header = ui.Sql("select * from input_data where BILL_NO='BA1'").Rows[0];
                Assert.Equal("changed", header["REMARK"]);
                // UPDATE_BY is admin, not the user name that a new bill's OPERATOR gets.
                Assert.Equal("admin", header["UPDATE_BY"]);
                Assert.Equal("详览", ui.Text("label_status"));
                // A header-only save leaves the two lines untouched.
                Assert.Equal(2, ui.Sql("select * from input_data_item where BILL_NO='BA1'").Rows.Count);

                ui.Click("buttonX_update");
                // Importing a file while modifying replaces every line of the bill: B1 ends up as
                // the only line in the table, and QTY becomes 1.
                ui.FileToOpen = Workbooks.Barcodes("B1");
                ui.Click("buttonX3");
                ui.Answers.Enqueue(DialogResult.Yes);
                ui.Click("btn_import_start");
                ui.Answers.Enqueue(DialogResult.Yes);
                ui.Click("buttonX_save");
                Assert.Equal("B1", ui.Sql("select SN from input_data_item").Rows.Cast<System.Data.DataRow>().Single()[0]);
                Assert.Equal("1", ui.Sql("select QTY from input_data where BILL_NO='BA1'").Rows[0][0]);
            }
        }

        [Fact]
        public void Audited_bills_cannot_be_modified_deleted_or_audited_again()
        {
            using (FormDriver ui = new FormDriver())
            {
                ui.Open("BA1", "1", "S1");
                ui.Click("buttonX_update");
                // An audited bill (status 1) refuses modify, delete and a second audit, each with
                // its own message, and its row stays in the table.
                Assert.Equal("单据：BA1已经审核！不能修改", ui.Messages.Last());
                ui.Click("buttonX_delete");
                Assert.Equal("单据：BA1已经审核！不能删除", ui.Messages.Last());
                ui.Click("buttonX_audits");
                Assert.Equal("单据：BA1已审核！不能重复审核", ui.Messages.Last());
                Assert.Equal(1, ui.Sql("select * from input_data").Rows.Count);
                Assert.NotEqual("修改", ui.Text("label_status"));
            }
        }

        [Fact]
        public void Delete_asks_then_removes_header_and_lines()
        {
            using (FormDriver ui = new FormDriver())
            {
                ui.Open("BA1", "0", "S1", "S2");
                ui.Answers.Enqueue(DialogResult.No);
                ui.Click("buttonX_delete");
                Assert.Equal(1, ui.Sql("select * from input_data").Rows.Count);

                ui.Answers.Enqueue(DialogResult.Yes);
                ui.Click("buttonX_delete");
                Assert.Equal("删除成功", ui.Messages.Last());
                Assert.Equal(0, ui.Sql("select * from input_data").Rows.Count);
                Assert.Equal(0, ui.Sql("select * from input_data_item").Rows.Count);
                Assert.Equal(0, ui.Get<DataGridView>("dataGridViewX2").Rows.Count);
            }
        }

        [Fact]
        public void Audit_asks_then_marks_the_bill()
        {
            using (FormDriver ui = new FormDriver())
            {
                ui.Get<TabControl>("superTabControl1").SelectedIndex = 1;
                // Auditing with no bill loaded stops at the bill-number message.
                ui.Click("buttonX_audits");
                Assert.Equal("单据编号不能为空", ui.Messages.Last());

                ui.Open("BA1", "0", "S1");
                Assert.False(ui.Get<PictureBox>("pictureBox3").Visible);
                ui.Answers.Enqueue(DialogResult.No);
                // Answering No leaves STATUS at 0.
                ui.Click("buttonX_audits");
                Assert.Equal("0", ui.Sql("select STATUS from input_data").Rows[0][0]);

                ui.Answers.Enqueue(DialogResult.Yes);
                ui.Click("buttonX_audits");
                Assert.Equal("审核成功！共审核了1笔单据.", ui.Messages.Last());
                var header = ui.Sql("select * from input_data").Rows[0];
                // Yes sets STATUS to 1 and AUDIT_BY to admin, shows both on the page and reveals
                // pictureBox3.
                Assert.Equal("1", header["STATUS"]);
                Assert.Equal("admin", header["AUDIT_BY"]);
                Assert.Equal("admin", ui.Text("AUDIT_BY"));
                Assert.NotEqual("", ui.Text("AUDIT_DATE"));
                Assert.True(ui.Get<PictureBox>("pictureBox3").Visible);
            }
        }

        [Fact]
        public void Cancel_returns_to_the_last_bill_read_only()
        {
            using (FormDriver ui = new FormDriver())
            {
                ui.Open("BA1", "0", "S1");
                ui.Click("buttonX_add");
                Assert.Equal(Today + "001", ui.Text("BILL_NO"));
                // Cancel reloads BA1 read-only, hides the import panel and restores its single
                // line.
                ui.Click("buttonX_Cancel");
                Assert.Equal("BA1", ui.Text("BILL_NO"));
                Assert.Equal("详览", ui.Text("label_status"));
                Assert.False(ui.Get<Control>("groupPanel4").Visible);
                Assert.True(ui.Get<Button>("buttonX_add").Enabled);
                Assert.Equal(1, ui.Get<DataGridView>("dataGridViewX2").Rows.Count);
            }
        }

        [Fact]
        public void Row_headers_show_row_numbers()
        {
            using (FormDriver ui = new FormDriver())
            {
                ui.Batch("BA1", "0", DateTime.Now.ToString(), "S1");
                ui.Sql("insert into data (ID,mac2) values ('1','S1')");
                // These clicks fill all four grids, so each one has a row 0 to paint.
                ui.Click("buttonX_query");
                ui.ClickRow("dataGridViewX1", 0);
                ui.ClickRow("dataGridViewX3", 0);
                ui.ClickRow("dataGridViewX1", 0, twice: true);
                foreach (string name in new[] { "dataGridViewX1", "dataGridViewX2", "dataGridViewX3", "dataGridViewX4" })
                {
                    DataGridView grid = ui.Get<DataGridView>(name);
                    using (Bitmap bitmap = new Bitmap(200, 40))
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        g.Clear(Color.White);
                        Rectangle bounds = new Rectangle(0, 0, 200, 40);
                        // Paints row 0 of each grid into a white 200x40 bitmap through
                        // OnRowPostPaint. Any pixel with a red value below 128 shows the handler
                        // drew something on the row header.
                        var e = new DataGridViewRowPostPaintEventArgs(grid, g, bounds, bounds, 0, DataGridViewElementStates.Visible,
                            null, grid.RowHeadersDefaultCellStyle, true, true);
                        typeof(DataGridView).GetMethod("OnRowPostPaint", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                            .Invoke(grid, new object[] { e });
                        Assert.True(Enumerable.Range(0, 200).Any(x => Enumerable.Range(0, 40).Any(y => bitmap.GetPixel(x, y).R < 128)), name);
                    }
                }
            }
        }
    }
}
