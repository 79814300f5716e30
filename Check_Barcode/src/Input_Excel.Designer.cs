namespace Check_Barcode
{
    partial class Input_Excel
    {
        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.superTabControl1 = new DevComponents.DotNetBar.SuperTabControl();
            this.superTabItem1 = new DevComponents.DotNetBar.SuperTabItem();
            this.superTabItem2 = new DevComponents.DotNetBar.SuperTabItem();
            this.superTabControlPanel1 = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.groupPanel1 = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.textBoxX1 = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX3 = new DevComponents.DotNetBar.LabelX();
            this.dateX_CREATE_DATE = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.labelX24 = new DevComponents.DotNetBar.LabelX();
            this.dateX_CREATE_DATE2 = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.radioButton_ALL = new System.Windows.Forms.RadioButton();
            this.radioButton_Y = new System.Windows.Forms.RadioButton();
            this.radioButton_N = new System.Windows.Forms.RadioButton();
            this.labelX4 = new DevComponents.DotNetBar.LabelX();
            this.comboBoxEx2 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.comboBoxEx3 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.textBoxX2 = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.textBoxX3 = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.buttonX_query = new DevComponents.DotNetBar.ButtonX();
            this.buttonX_clear = new DevComponents.DotNetBar.ButtonX();
            this.buttonX1 = new DevComponents.DotNetBar.ButtonX();
            this.buttonX2 = new DevComponents.DotNetBar.ButtonX();
            this.groupPanel2 = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.dataGridViewX1 = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.superTabControl2 = new DevComponents.DotNetBar.SuperTabControl();
            this.superTabItem3 = new DevComponents.DotNetBar.SuperTabItem();
            this.superTabItem4 = new DevComponents.DotNetBar.SuperTabItem();
            this.superTabControlPanel3 = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.dataGridViewX3 = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.superTabControlPanel4 = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.dataGridViewX4 = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.superTabControlPanel2 = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.groupPanel5 = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.dataGridViewX2 = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.groupPanel4 = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.labelX25 = new DevComponents.DotNetBar.LabelX();
            this.FilePath = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.buttonX3 = new DevComponents.DotNetBar.ButtonX();
            this.btn_import_start = new DevComponents.DotNetBar.ButtonX();
            this.buttonX_Row_Delete = new DevComponents.DotNetBar.ButtonX();
            this.groupPanel3 = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.labelX6 = new DevComponents.DotNetBar.LabelX();
            this.BILL_NO = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX5 = new DevComponents.DotNetBar.LabelX();
            this.OPERATOR = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX7 = new DevComponents.DotNetBar.LabelX();
            this.QTY = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX16 = new DevComponents.DotNetBar.LabelX();
            this.supplier_code = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX17 = new DevComponents.DotNetBar.LabelX();
            this.CREATE_BY = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX9 = new DevComponents.DotNetBar.LabelX();
            this.CREATE_DATE = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.AUDIT_BY = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.supplier_name = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX18 = new DevComponents.DotNetBar.LabelX();
            this.UPDATE_BY = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX19 = new DevComponents.DotNetBar.LabelX();
            this.UPDATE_DATE = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX11 = new DevComponents.DotNetBar.LabelX();
            this.AUDIT_DATE = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX20 = new DevComponents.DotNetBar.LabelX();
            this.REMARK = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.buttonX_add = new DevComponents.DotNetBar.ButtonX();
            this.buttonX_update = new DevComponents.DotNetBar.ButtonX();
            this.buttonX_delete = new DevComponents.DotNetBar.ButtonX();
            this.buttonX_save = new DevComponents.DotNetBar.ButtonX();
            this.buttonX_Cancel = new DevComponents.DotNetBar.ButtonX();
            this.buttonX_audits = new DevComponents.DotNetBar.ButtonX();
            this.label_status = new DevComponents.DotNetBar.LabelX();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.superTabControl1.SuspendLayout();
            this.superTabItem1.SuspendLayout();
            this.superTabItem2.SuspendLayout();
            this.superTabControlPanel1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupPanel1.SuspendLayout();
            this.groupPanel2.SuspendLayout();
            this.superTabControl2.SuspendLayout();
            this.superTabItem3.SuspendLayout();
            this.superTabItem4.SuspendLayout();
            this.superTabControlPanel3.SuspendLayout();
            this.superTabControlPanel4.SuspendLayout();
            this.superTabControlPanel2.SuspendLayout();
            this.groupPanel5.SuspendLayout();
            this.groupPanel4.SuspendLayout();
            this.groupPanel3.SuspendLayout();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // superTabControl1
            // 
            this.superTabControl1.Controls.Add(this.superTabItem1);
            this.superTabControl1.Controls.Add(this.superTabItem2);
            this.superTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabControl1.Name = "superTabControl1";
            // 
            // superTabItem1
            // 
            this.superTabItem1.Controls.Add(this.superTabControlPanel1);
            this.superTabItem1.Name = "superTabItem1";
            this.superTabItem1.Text = "单据查询";
            // 
            // superTabItem2
            // 
            this.superTabItem2.Controls.Add(this.superTabControlPanel2);
            this.superTabItem2.Name = "superTabItem2";
            this.superTabItem2.Text = "单据明细";
            // 
            // superTabControlPanel1
            // 
            this.superTabControlPanel1.Controls.Add(this.splitContainer1);
            this.superTabControlPanel1.Controls.Add(this.groupPanel1);
            this.superTabControlPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabControlPanel1.Name = "superTabControlPanel1";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.groupPanel2);
            this.splitContainer1.Panel2.Controls.Add(this.superTabControl2);
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Size = new System.Drawing.Size(1016, 520);
            this.splitContainer1.SplitterDistance = 230;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // groupPanel1
            // 
            this.groupPanel1.Controls.Add(this.labelX1);
            this.groupPanel1.Controls.Add(this.textBoxX1);
            this.groupPanel1.Controls.Add(this.labelX3);
            this.groupPanel1.Controls.Add(this.dateX_CREATE_DATE);
            this.groupPanel1.Controls.Add(this.labelX24);
            this.groupPanel1.Controls.Add(this.dateX_CREATE_DATE2);
            this.groupPanel1.Controls.Add(this.radioButton_ALL);
            this.groupPanel1.Controls.Add(this.radioButton_Y);
            this.groupPanel1.Controls.Add(this.radioButton_N);
            this.groupPanel1.Controls.Add(this.labelX4);
            this.groupPanel1.Controls.Add(this.comboBoxEx2);
            this.groupPanel1.Controls.Add(this.comboBoxEx3);
            this.groupPanel1.Controls.Add(this.textBoxX2);
            this.groupPanel1.Controls.Add(this.textBoxX3);
            this.groupPanel1.Controls.Add(this.buttonX_query);
            this.groupPanel1.Controls.Add(this.buttonX_clear);
            this.groupPanel1.Controls.Add(this.buttonX1);
            this.groupPanel1.Controls.Add(this.buttonX2);
            this.groupPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupPanel1.Name = "groupPanel1";
            this.groupPanel1.Size = new System.Drawing.Size(1000, 125);
            this.groupPanel1.Text = "查询条件";
            // 
            // labelX1
            // 
            this.labelX1.Location = new System.Drawing.Point(10, 22);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(70, 23);
            this.labelX1.Text = "单据编号";
            // 
            // textBoxX1
            // 
            this.textBoxX1.Location = new System.Drawing.Point(80, 22);
            this.textBoxX1.Name = "textBoxX1";
            this.textBoxX1.Size = new System.Drawing.Size(150, 23);
            // 
            // labelX3
            // 
            this.labelX3.Location = new System.Drawing.Point(245, 22);
            this.labelX3.Name = "labelX3";
            this.labelX3.Size = new System.Drawing.Size(70, 23);
            this.labelX3.Text = "创建日期";
            // 
            // dateX_CREATE_DATE
            // 
            this.dateX_CREATE_DATE.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateX_CREATE_DATE.ShowCheckBox = true;
            this.dateX_CREATE_DATE.LockUpdateChecked = true;
            this.dateX_CREATE_DATE.Location = new System.Drawing.Point(315, 22);
            this.dateX_CREATE_DATE.Name = "dateX_CREATE_DATE";
            this.dateX_CREATE_DATE.Size = new System.Drawing.Size(180, 23);
            // 
            // labelX24
            // 
            this.labelX24.Location = new System.Drawing.Point(500, 22);
            this.labelX24.Name = "labelX24";
            this.labelX24.Size = new System.Drawing.Size(25, 23);
            this.labelX24.Text = "至";
            // 
            // dateX_CREATE_DATE2
            // 
            this.dateX_CREATE_DATE2.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateX_CREATE_DATE2.ShowCheckBox = true;
            this.dateX_CREATE_DATE2.LockUpdateChecked = true;
            this.dateX_CREATE_DATE2.Location = new System.Drawing.Point(525, 22);
            this.dateX_CREATE_DATE2.Name = "dateX_CREATE_DATE2";
            this.dateX_CREATE_DATE2.Size = new System.Drawing.Size(180, 23);
            // 
            // radioButton_ALL
            // 
            this.radioButton_ALL.Checked = true;
            this.radioButton_ALL.Location = new System.Drawing.Point(720, 22);
            this.radioButton_ALL.Name = "radioButton_ALL";
            this.radioButton_ALL.Size = new System.Drawing.Size(60, 23);
            this.radioButton_ALL.Text = "全部";
            // 
            // radioButton_Y
            // 
            this.radioButton_Y.Location = new System.Drawing.Point(785, 22);
            this.radioButton_Y.Name = "radioButton_Y";
            this.radioButton_Y.Size = new System.Drawing.Size(70, 23);
            this.radioButton_Y.Text = "已审核";
            // 
            // radioButton_N
            // 
            this.radioButton_N.Location = new System.Drawing.Point(860, 22);
            this.radioButton_N.Name = "radioButton_N";
            this.radioButton_N.Size = new System.Drawing.Size(70, 23);
            this.radioButton_N.Text = "未审核";
            // 
            // labelX4
            // 
            this.labelX4.Location = new System.Drawing.Point(10, 55);
            this.labelX4.Name = "labelX4";
            this.labelX4.Size = new System.Drawing.Size(70, 23);
            this.labelX4.Text = "查询条件";
            // 
            // comboBoxEx2
            // 
            this.comboBoxEx2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEx2.Location = new System.Drawing.Point(80, 55);
            this.comboBoxEx2.Name = "comboBoxEx2";
            this.comboBoxEx2.Size = new System.Drawing.Size(150, 23);
            // 
            // comboBoxEx3
            // 
            this.comboBoxEx3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEx3.Location = new System.Drawing.Point(245, 55);
            this.comboBoxEx3.Name = "comboBoxEx3";
            this.comboBoxEx3.Size = new System.Drawing.Size(100, 23);
            // 
            // textBoxX2
            // 
            this.textBoxX2.Location = new System.Drawing.Point(355, 55);
            this.textBoxX2.Name = "textBoxX2";
            this.textBoxX2.Size = new System.Drawing.Size(150, 23);
            // 
            // textBoxX3
            // 
            this.textBoxX3.Location = new System.Drawing.Point(525, 55);
            this.textBoxX3.Name = "textBoxX3";
            this.textBoxX3.Size = new System.Drawing.Size(180, 23);
            // 
            // buttonX_query
            // 
            this.buttonX_query.Location = new System.Drawing.Point(720, 54);
            this.buttonX_query.Name = "buttonX_query";
            this.buttonX_query.Size = new System.Drawing.Size(75, 25);
            this.buttonX_query.Text = "查询";
            this.buttonX_query.Click += new System.EventHandler(this.buttonX_query_Click);
            // 
            // buttonX_clear
            // 
            this.buttonX_clear.Location = new System.Drawing.Point(805, 54);
            this.buttonX_clear.Name = "buttonX_clear";
            this.buttonX_clear.Size = new System.Drawing.Size(75, 25);
            this.buttonX_clear.Text = "清空";
            this.buttonX_clear.Click += new System.EventHandler(this.buttonX_clear_Click);
            // 
            // buttonX1
            // 
            this.buttonX1.Location = new System.Drawing.Point(720, 86);
            this.buttonX1.Name = "buttonX1";
            this.buttonX1.Size = new System.Drawing.Size(75, 25);
            this.buttonX1.Text = "buttonX1";
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            // 
            // buttonX2
            // 
            this.buttonX2.Location = new System.Drawing.Point(805, 86);
            this.buttonX2.Name = "buttonX2";
            this.buttonX2.Size = new System.Drawing.Size(75, 25);
            this.buttonX2.Text = "buttonX2";
            // 
            // groupPanel2
            // 
            this.groupPanel2.Controls.Add(this.dataGridViewX1);
            this.groupPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupPanel2.Name = "groupPanel2";
            this.groupPanel2.Text = "单据列表";
            // 
            // dataGridViewX1
            // 
            this.dataGridViewX1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewX1.Name = "dataGridViewX1";
            this.dataGridViewX1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewX1_CellClick);
            this.dataGridViewX1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewX1_CellDoubleClick);
            this.dataGridViewX1.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dataGridViewX1_RowPostPaint);
            // 
            // superTabControl2
            // 
            this.superTabControl2.Controls.Add(this.superTabItem3);
            this.superTabControl2.Controls.Add(this.superTabItem4);
            this.superTabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabControl2.Name = "superTabControl2";
            // 
            // superTabItem3
            // 
            this.superTabItem3.Controls.Add(this.superTabControlPanel3);
            this.superTabItem3.Name = "superTabItem3";
            this.superTabItem3.Text = "条码明细";
            // 
            // superTabItem4
            // 
            this.superTabItem4.Controls.Add(this.superTabControlPanel4);
            this.superTabItem4.Name = "superTabItem4";
            this.superTabItem4.Text = "扫描记录";
            // 
            // superTabControlPanel3
            // 
            this.superTabControlPanel3.Controls.Add(this.dataGridViewX3);
            this.superTabControlPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabControlPanel3.Name = "superTabControlPanel3";
            // 
            // dataGridViewX3
            // 
            this.dataGridViewX3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewX3.Name = "dataGridViewX3";
            this.dataGridViewX3.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewX3_CellClick);
            this.dataGridViewX3.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewX3_CellDoubleClick);
            this.dataGridViewX3.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dataGridViewX3_RowPostPaint);
            // 
            // superTabControlPanel4
            // 
            this.superTabControlPanel4.Controls.Add(this.dataGridViewX4);
            this.superTabControlPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabControlPanel4.Name = "superTabControlPanel4";
            // 
            // dataGridViewX4
            // 
            this.dataGridViewX4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewX4.Name = "dataGridViewX4";
            this.dataGridViewX4.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dataGridViewX4_RowPostPaint);
            // 
            // superTabControlPanel2
            // 
            this.superTabControlPanel2.Controls.Add(this.groupPanel5);
            this.superTabControlPanel2.Controls.Add(this.groupPanel4);
            this.superTabControlPanel2.Controls.Add(this.groupPanel3);
            this.superTabControlPanel2.Controls.Add(this.panelEx1);
            this.superTabControlPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabControlPanel2.Name = "superTabControlPanel2";
            // 
            // groupPanel5
            // 
            this.groupPanel5.Controls.Add(this.dataGridViewX2);
            this.groupPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupPanel5.Name = "groupPanel5";
            this.groupPanel5.Text = "条码明细";
            // 
            // dataGridViewX2
            // 
            this.dataGridViewX2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewX2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewX2.Name = "dataGridViewX2";
            this.dataGridViewX2.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dataGridViewX2_RowPostPaint);
            // 
            // groupPanel4
            // 
            this.groupPanel4.Controls.Add(this.labelX25);
            this.groupPanel4.Controls.Add(this.FilePath);
            this.groupPanel4.Controls.Add(this.buttonX3);
            this.groupPanel4.Controls.Add(this.btn_import_start);
            this.groupPanel4.Controls.Add(this.buttonX_Row_Delete);
            this.groupPanel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupPanel4.Name = "groupPanel4";
            this.groupPanel4.Size = new System.Drawing.Size(1000, 60);
            this.groupPanel4.Text = "导入条码";
            // 
            // labelX25
            // 
            this.labelX25.Location = new System.Drawing.Point(10, 22);
            this.labelX25.Name = "labelX25";
            this.labelX25.Size = new System.Drawing.Size(70, 23);
            this.labelX25.Text = "Excel文件";
            // 
            // FilePath
            // 
            this.FilePath.ReadOnly = true;
            this.FilePath.Location = new System.Drawing.Point(80, 22);
            this.FilePath.Name = "FilePath";
            this.FilePath.Size = new System.Drawing.Size(400, 23);
            // 
            // buttonX3
            // 
            this.buttonX3.Location = new System.Drawing.Point(490, 21);
            this.buttonX3.Name = "buttonX3";
            this.buttonX3.Size = new System.Drawing.Size(80, 25);
            this.buttonX3.Text = "选择文件";
            this.buttonX3.Click += new System.EventHandler(this.buttonX3_Click);
            // 
            // btn_import_start
            // 
            this.btn_import_start.Location = new System.Drawing.Point(580, 21);
            this.btn_import_start.Name = "btn_import_start";
            this.btn_import_start.Size = new System.Drawing.Size(80, 25);
            this.btn_import_start.Text = "导入";
            this.btn_import_start.Click += new System.EventHandler(this.btn_import_start_Click);
            // 
            // buttonX_Row_Delete
            // 
            this.buttonX_Row_Delete.Location = new System.Drawing.Point(670, 21);
            this.buttonX_Row_Delete.Name = "buttonX_Row_Delete";
            this.buttonX_Row_Delete.Size = new System.Drawing.Size(80, 25);
            this.buttonX_Row_Delete.Text = "删除行";
            this.buttonX_Row_Delete.Click += new System.EventHandler(this.buttonX_Row_Delete_Click);
            // 
            // groupPanel3
            // 
            this.groupPanel3.Controls.Add(this.labelX6);
            this.groupPanel3.Controls.Add(this.BILL_NO);
            this.groupPanel3.Controls.Add(this.labelX5);
            this.groupPanel3.Controls.Add(this.OPERATOR);
            this.groupPanel3.Controls.Add(this.labelX7);
            this.groupPanel3.Controls.Add(this.QTY);
            this.groupPanel3.Controls.Add(this.labelX16);
            this.groupPanel3.Controls.Add(this.supplier_code);
            this.groupPanel3.Controls.Add(this.labelX17);
            this.groupPanel3.Controls.Add(this.CREATE_BY);
            this.groupPanel3.Controls.Add(this.labelX9);
            this.groupPanel3.Controls.Add(this.CREATE_DATE);
            this.groupPanel3.Controls.Add(this.labelX2);
            this.groupPanel3.Controls.Add(this.AUDIT_BY);
            this.groupPanel3.Controls.Add(this.supplier_name);
            this.groupPanel3.Controls.Add(this.labelX18);
            this.groupPanel3.Controls.Add(this.UPDATE_BY);
            this.groupPanel3.Controls.Add(this.labelX19);
            this.groupPanel3.Controls.Add(this.UPDATE_DATE);
            this.groupPanel3.Controls.Add(this.labelX11);
            this.groupPanel3.Controls.Add(this.AUDIT_DATE);
            this.groupPanel3.Controls.Add(this.labelX20);
            this.groupPanel3.Controls.Add(this.REMARK);
            this.groupPanel3.Controls.Add(this.pictureBox3);
            this.groupPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupPanel3.Name = "groupPanel3";
            this.groupPanel3.Size = new System.Drawing.Size(1000, 125);
            this.groupPanel3.Text = "单头信息";
            // 
            // labelX6
            // 
            this.labelX6.Location = new System.Drawing.Point(10, 22);
            this.labelX6.Name = "labelX6";
            this.labelX6.Size = new System.Drawing.Size(65, 23);
            this.labelX6.Text = "单据编号";
            // 
            // BILL_NO
            // 
            this.BILL_NO.Location = new System.Drawing.Point(75, 22);
            this.BILL_NO.Name = "BILL_NO";
            this.BILL_NO.Size = new System.Drawing.Size(140, 23);
            // 
            // labelX5
            // 
            this.labelX5.Location = new System.Drawing.Point(225, 22);
            this.labelX5.Name = "labelX5";
            this.labelX5.Size = new System.Drawing.Size(65, 23);
            this.labelX5.Text = "操作员";
            // 
            // OPERATOR
            // 
            this.OPERATOR.Location = new System.Drawing.Point(290, 22);
            this.OPERATOR.Name = "OPERATOR";
            this.OPERATOR.Size = new System.Drawing.Size(140, 23);
            // 
            // labelX7
            // 
            this.labelX7.Location = new System.Drawing.Point(440, 22);
            this.labelX7.Name = "labelX7";
            this.labelX7.Size = new System.Drawing.Size(65, 23);
            this.labelX7.Text = "条码数量";
            // 
            // QTY
            // 
            this.QTY.Location = new System.Drawing.Point(505, 22);
            this.QTY.Name = "QTY";
            this.QTY.Size = new System.Drawing.Size(140, 23);
            // 
            // labelX16
            // 
            this.labelX16.Location = new System.Drawing.Point(655, 22);
            this.labelX16.Name = "labelX16";
            this.labelX16.Size = new System.Drawing.Size(65, 23);
            this.labelX16.Text = "供应商";
            // 
            // supplier_code
            // 
            this.supplier_code.Tag = "可编辑";
            this.supplier_code.Location = new System.Drawing.Point(720, 22);
            this.supplier_code.Name = "supplier_code";
            this.supplier_code.Size = new System.Drawing.Size(140, 23);
            // 
            // labelX17
            // 
            this.labelX17.Location = new System.Drawing.Point(10, 52);
            this.labelX17.Name = "labelX17";
            this.labelX17.Size = new System.Drawing.Size(65, 23);
            this.labelX17.Text = "创建人";
            // 
            // CREATE_BY
            // 
            this.CREATE_BY.Location = new System.Drawing.Point(75, 52);
            this.CREATE_BY.Name = "CREATE_BY";
            this.CREATE_BY.Size = new System.Drawing.Size(140, 23);
            // 
            // labelX9
            // 
            this.labelX9.Location = new System.Drawing.Point(225, 52);
            this.labelX9.Name = "labelX9";
            this.labelX9.Size = new System.Drawing.Size(65, 23);
            this.labelX9.Text = "创建时间";
            // 
            // CREATE_DATE
            // 
            this.CREATE_DATE.Location = new System.Drawing.Point(290, 52);
            this.CREATE_DATE.Name = "CREATE_DATE";
            this.CREATE_DATE.Size = new System.Drawing.Size(140, 23);
            // 
            // labelX2
            // 
            this.labelX2.Location = new System.Drawing.Point(440, 52);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(65, 23);
            this.labelX2.Text = "审核人";
            // 
            // AUDIT_BY
            // 
            this.AUDIT_BY.Location = new System.Drawing.Point(505, 52);
            this.AUDIT_BY.Name = "AUDIT_BY";
            this.AUDIT_BY.Size = new System.Drawing.Size(140, 23);
            // 
            // supplier_name
            // 
            this.supplier_name.Tag = "可编辑";
            this.supplier_name.Location = new System.Drawing.Point(720, 52);
            this.supplier_name.Name = "supplier_name";
            this.supplier_name.Size = new System.Drawing.Size(140, 23);
            // 
            // labelX18
            // 
            this.labelX18.Location = new System.Drawing.Point(10, 82);
            this.labelX18.Name = "labelX18";
            this.labelX18.Size = new System.Drawing.Size(65, 23);
            this.labelX18.Text = "更新人";
            // 
            // UPDATE_BY
            // 
            this.UPDATE_BY.Location = new System.Drawing.Point(75, 82);
            this.UPDATE_BY.Name = "UPDATE_BY";
            this.UPDATE_BY.Size = new System.Drawing.Size(140, 23);
            // 
            // labelX19
            // 
            this.labelX19.Location = new System.Drawing.Point(225, 82);
            this.labelX19.Name = "labelX19";
            this.labelX19.Size = new System.Drawing.Size(65, 23);
            this.labelX19.Text = "更新时间";
            // 
            // UPDATE_DATE
            // 
            this.UPDATE_DATE.Location = new System.Drawing.Point(290, 82);
            this.UPDATE_DATE.Name = "UPDATE_DATE";
            this.UPDATE_DATE.Size = new System.Drawing.Size(140, 23);
            // 
            // labelX11
            // 
            this.labelX11.Location = new System.Drawing.Point(440, 82);
            this.labelX11.Name = "labelX11";
            this.labelX11.Size = new System.Drawing.Size(65, 23);
            this.labelX11.Text = "审核时间";
            // 
            // AUDIT_DATE
            // 
            this.AUDIT_DATE.Location = new System.Drawing.Point(505, 82);
            this.AUDIT_DATE.Name = "AUDIT_DATE";
            this.AUDIT_DATE.Size = new System.Drawing.Size(140, 23);
            // 
            // labelX20
            // 
            this.labelX20.Location = new System.Drawing.Point(655, 82);
            this.labelX20.Name = "labelX20";
            this.labelX20.Size = new System.Drawing.Size(65, 23);
            this.labelX20.Text = "备注";
            // 
            // REMARK
            // 
            this.REMARK.Tag = "可编辑";
            this.REMARK.Location = new System.Drawing.Point(720, 82);
            this.REMARK.Name = "REMARK";
            this.REMARK.Size = new System.Drawing.Size(140, 23);
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = System.Drawing.Color.Red;
            this.pictureBox3.Visible = false;
            this.pictureBox3.Location = new System.Drawing.Point(880, 22);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(100, 80);
            // 
            // panelEx1
            // 
            this.panelEx1.Controls.Add(this.buttonX_add);
            this.panelEx1.Controls.Add(this.buttonX_update);
            this.panelEx1.Controls.Add(this.buttonX_delete);
            this.panelEx1.Controls.Add(this.buttonX_save);
            this.panelEx1.Controls.Add(this.buttonX_Cancel);
            this.panelEx1.Controls.Add(this.buttonX_audits);
            this.panelEx1.Controls.Add(this.label_status);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(1000, 40);
            // 
            // buttonX_add
            // 
            this.buttonX_add.Location = new System.Drawing.Point(10, 8);
            this.buttonX_add.Name = "buttonX_add";
            this.buttonX_add.Size = new System.Drawing.Size(75, 25);
            this.buttonX_add.Text = "新增";
            this.buttonX_add.Click += new System.EventHandler(this.buttonX_add_Click);
            // 
            // buttonX_update
            // 
            this.buttonX_update.Location = new System.Drawing.Point(95, 8);
            this.buttonX_update.Name = "buttonX_update";
            this.buttonX_update.Size = new System.Drawing.Size(75, 25);
            this.buttonX_update.Text = "修改";
            this.buttonX_update.Click += new System.EventHandler(this.buttonX_update_Click);
            // 
            // buttonX_delete
            // 
            this.buttonX_delete.Location = new System.Drawing.Point(180, 8);
            this.buttonX_delete.Name = "buttonX_delete";
            this.buttonX_delete.Size = new System.Drawing.Size(75, 25);
            this.buttonX_delete.Text = "删除";
            this.buttonX_delete.Click += new System.EventHandler(this.buttonX_delete_Click);
            // 
            // buttonX_save
            // 
            this.buttonX_save.Location = new System.Drawing.Point(265, 8);
            this.buttonX_save.Name = "buttonX_save";
            this.buttonX_save.Size = new System.Drawing.Size(75, 25);
            this.buttonX_save.Text = "保存";
            this.buttonX_save.Click += new System.EventHandler(this.buttonX_save_Click);
            // 
            // buttonX_Cancel
            // 
            this.buttonX_Cancel.Location = new System.Drawing.Point(350, 8);
            this.buttonX_Cancel.Name = "buttonX_Cancel";
            this.buttonX_Cancel.Size = new System.Drawing.Size(75, 25);
            this.buttonX_Cancel.Text = "取消";
            this.buttonX_Cancel.Click += new System.EventHandler(this.buttonX_Cancel_Click);
            // 
            // buttonX_audits
            // 
            this.buttonX_audits.Location = new System.Drawing.Point(435, 8);
            this.buttonX_audits.Name = "buttonX_audits";
            this.buttonX_audits.Size = new System.Drawing.Size(75, 25);
            this.buttonX_audits.Text = "审核";
            this.buttonX_audits.Click += new System.EventHandler(this.buttonX_audits_Click);
            // 
            // label_status
            // 
            this.label_status.Location = new System.Drawing.Point(530, 8);
            this.label_status.Name = "label_status";
            this.label_status.Size = new System.Drawing.Size(100, 25);
            this.label_status.Text = "详览";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Excel文件|*.xls;*.xlsx";
            // 
            // Input_Excel
            // 
            this.ClientSize = new System.Drawing.Size(1024, 680);
            this.Controls.Add(this.superTabControl1);
            this.Name = "Input_Excel";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "条码导入";
            this.Load += new System.EventHandler(this.Input_Excel_Load);
            this.panelEx1.ResumeLayout(false);
            this.groupPanel3.ResumeLayout(false);
            this.groupPanel4.ResumeLayout(false);
            this.groupPanel5.ResumeLayout(false);
            this.superTabControlPanel2.ResumeLayout(false);
            this.superTabControlPanel4.ResumeLayout(false);
            this.superTabControlPanel3.ResumeLayout(false);
            this.superTabItem4.ResumeLayout(false);
            this.superTabItem3.ResumeLayout(false);
            this.superTabControl2.ResumeLayout(false);
            this.groupPanel2.ResumeLayout(false);
            this.groupPanel1.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.superTabControlPanel1.ResumeLayout(false);
            this.superTabItem2.ResumeLayout(false);
            this.superTabItem1.ResumeLayout(false);
            this.superTabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
