namespace RFIDApplication.Common.Helper
{
    partial class FrmBaseCode
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
            this.cmdUpdate = new System.Windows.Forms.Button();
            this.cmdClose = new System.Windows.Forms.Button();
            this.pnlCommand = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lsvUpdateTime = new System.Windows.Forms.ListView();
            this.colSelected = new System.Windows.Forms.ColumnHeader();
            this.colTime = new System.Windows.Forms.ColumnHeader();
            this.tbcBaseCode = new System.Windows.Forms.TabControl();
            this.tbpCigBrand = new System.Windows.Forms.TabPage();
            this.dgvCigBrand = new System.Windows.Forms.DataGridView();
            this.CB_CODE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CB_NAME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CB_SERIES_NAME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CB_FACT_CODE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CB_FACT_NAME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CB_PACKAMOUNT = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CB_PACK_NUM = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CB_IS_STRANGE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CB_IS_IMPORT = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CB_INNERBARCODE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnSearchCig = new System.Windows.Forms.Button();
            this.cboBarCarrier = new System.Windows.Forms.ComboBox();
            this.cboIsImport = new System.Windows.Forms.ComboBox();
            this.cboIsStrange = new System.Windows.Forms.ComboBox();
            this.cboSeriesName = new System.Windows.Forms.ComboBox();
            this.cboCigBrand = new Dorvilix.Commerce.ComboBoxTree.ComboBoxTree();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cboFact = new Dorvilix.Commerce.ComboBoxTree.ComboBoxTree();
            this.tbpOrganization = new System.Windows.Forms.TabPage();
            this.dgvOrganization = new System.Windows.Forms.DataGridView();
            this.OC_CODE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OC_NAME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OC_PROV_NAME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OC_TYPE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel5 = new System.Windows.Forms.Panel();
            this.btnSearchOrg = new System.Windows.Forms.Button();
            this.cboOrg = new Dorvilix.Commerce.ComboBoxTree.ComboBoxTree();
            this.label6 = new System.Windows.Forms.Label();
            this.cboProv = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbpCountry = new System.Windows.Forms.TabPage();
            this.dgvCountry = new System.Windows.Forms.DataGridView();
            this.CC_CODE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CC_NAME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlCommand.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tbcBaseCode.SuspendLayout();
            this.tbpCigBrand.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCigBrand)).BeginInit();
            this.panel1.SuspendLayout();
            this.tbpOrganization.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOrganization)).BeginInit();
            this.panel5.SuspendLayout();
            this.tbpCountry.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCountry)).BeginInit();
            this.SuspendLayout();
            // 
            // cmdUpdate
            // 
            this.cmdUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdUpdate.Location = new System.Drawing.Point(578, 9);
            this.cmdUpdate.Name = "cmdUpdate";
            this.cmdUpdate.Size = new System.Drawing.Size(75, 23);
            this.cmdUpdate.TabIndex = 2;
            this.cmdUpdate.Text = "更新";
            this.cmdUpdate.UseVisualStyleBackColor = true;
            this.cmdUpdate.Click += new System.EventHandler(this.cmdUpdate_Click);
            // 
            // cmdClose
            // 
            this.cmdClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdClose.Location = new System.Drawing.Point(673, 9);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new System.Drawing.Size(75, 23);
            this.cmdClose.TabIndex = 3;
            this.cmdClose.Text = "关闭";
            this.cmdClose.UseVisualStyleBackColor = true;
            this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // pnlCommand
            // 
            this.pnlCommand.AutoSize = false;
            this.pnlCommand.Controls.Add(this.cmdClose);
            this.pnlCommand.Controls.Add(this.cmdUpdate);
            this.pnlCommand.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlCommand.Location = new System.Drawing.Point(7, 474);
            this.pnlCommand.Name = "pnlCommand";
            this.pnlCommand.Size = new System.Drawing.Size(755, 41);
            this.pnlCommand.TabIndex = 5;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lsvUpdateTime);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(7, 344);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(755, 130);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "更新项选择";
            // 
            // lsvUpdateTime
            // 
            this.lsvUpdateTime.CheckBoxes = true;
            this.lsvUpdateTime.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colSelected,
            this.colTime});
            this.lsvUpdateTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lsvUpdateTime.Location = new System.Drawing.Point(3, 17);
            this.lsvUpdateTime.Name = "lsvUpdateTime";
            this.lsvUpdateTime.Size = new System.Drawing.Size(749, 110);
            this.lsvUpdateTime.TabIndex = 1;
            this.lsvUpdateTime.UseCompatibleStateImageBehavior = false;
            this.lsvUpdateTime.View = System.Windows.Forms.View.Details;
            // 
            // colSelected
            // 
            this.colSelected.Text = "更新项";
            this.colSelected.Width = 200;
            // 
            // colTime
            // 
            this.colTime.Text = "最后更新时间";
            this.colTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colTime.Width = 213;
            // 
            // tbcBaseCode
            // 
            this.tbcBaseCode.Controls.Add(this.tbpCigBrand);
            this.tbcBaseCode.Controls.Add(this.tbpOrganization);
            this.tbcBaseCode.Controls.Add(this.tbpCountry);
            this.tbcBaseCode.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbcBaseCode.Location = new System.Drawing.Point(7, 12);
            this.tbcBaseCode.Name = "tbcBaseCode";
            this.tbcBaseCode.SelectedIndex = 0;
            this.tbcBaseCode.Size = new System.Drawing.Size(755, 322);
            this.tbcBaseCode.TabIndex = 6;
            this.tbcBaseCode.Tag = "牌号规格";
            // 
            // tbpCigBrand
            // 
            this.tbpCigBrand.AutoScroll = true;
            this.tbpCigBrand.Controls.Add(this.dgvCigBrand);
            this.tbpCigBrand.Controls.Add(this.panel1);
            this.tbpCigBrand.Location = new System.Drawing.Point(4, 21);
            this.tbpCigBrand.Name = "tbpCigBrand";
            this.tbpCigBrand.Padding = new System.Windows.Forms.Padding(3);
            this.tbpCigBrand.Size = new System.Drawing.Size(747, 297);
            this.tbpCigBrand.TabIndex = 0;
            this.tbpCigBrand.Text = "牌号规格";
            this.tbpCigBrand.UseVisualStyleBackColor = true;
            // 
            // dgvCigBrand
            // 
            this.dgvCigBrand.AllowUserToAddRows = false;
            this.dgvCigBrand.AllowUserToDeleteRows = false;
            this.dgvCigBrand.BackgroundColor = System.Drawing.SystemColors.ActiveCaptionText;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvCigBrand.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvCigBrand.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCigBrand.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.CB_CODE,
            this.CB_NAME,
            this.CB_SERIES_NAME,
            this.CB_FACT_CODE,
            this.CB_FACT_NAME,
            this.CB_PACKAMOUNT,
            this.CB_PACK_NUM,
            this.CB_IS_STRANGE,
            this.CB_IS_IMPORT,
            this.CB_INNERBARCODE});
            this.dgvCigBrand.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvCigBrand.Location = new System.Drawing.Point(3, 69);
            this.dgvCigBrand.Name = "dgvCigBrand";
            this.dgvCigBrand.ReadOnly = true;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvCigBrand.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvCigBrand.RowHeadersWidth = 55;
            this.dgvCigBrand.RowTemplate.Height = 23;
            this.dgvCigBrand.Size = new System.Drawing.Size(741, 225);
            this.dgvCigBrand.TabIndex = 0;
            this.dgvCigBrand.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgvCigBrand_DataBindingComplete);
            // 
            // CB_CODE
            // 
            this.CB_CODE.DataPropertyName = "CB_CODE";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.CB_CODE.DefaultCellStyle = dataGridViewCellStyle3;
            this.CB_CODE.HeaderText = "牌号规格代码";
            this.CB_CODE.Name = "CB_CODE";
            this.CB_CODE.ReadOnly = true;
            this.CB_CODE.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.CB_CODE.Width = 110;
            // 
            // CB_NAME
            // 
            this.CB_NAME.DataPropertyName = "CB_NAME";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.CB_NAME.DefaultCellStyle = dataGridViewCellStyle4;
            this.CB_NAME.HeaderText = "牌号规格名称";
            this.CB_NAME.Name = "CB_NAME";
            this.CB_NAME.ReadOnly = true;
            this.CB_NAME.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.CB_NAME.Width = 110;
            // 
            // CB_SERIES_NAME
            // 
            this.CB_SERIES_NAME.DataPropertyName = "CB_SERIES_NAME";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.CB_SERIES_NAME.DefaultCellStyle = dataGridViewCellStyle5;
            this.CB_SERIES_NAME.HeaderText = "牌号系列名称";
            this.CB_SERIES_NAME.Name = "CB_SERIES_NAME";
            this.CB_SERIES_NAME.ReadOnly = true;
            this.CB_SERIES_NAME.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.CB_SERIES_NAME.Width = 110;
            // 
            // CB_FACT_CODE
            // 
            this.CB_FACT_CODE.DataPropertyName = "CB_FACT_CODE";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.CB_FACT_CODE.DefaultCellStyle = dataGridViewCellStyle6;
            this.CB_FACT_CODE.HeaderText = "烟厂（或国家）代码";
            this.CB_FACT_CODE.Name = "CB_FACT_CODE";
            this.CB_FACT_CODE.ReadOnly = true;
            this.CB_FACT_CODE.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.CB_FACT_CODE.Width = 140;
            // 
            // CB_FACT_NAME
            // 
            this.CB_FACT_NAME.DataPropertyName = "CB_FACT_NAME";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.CB_FACT_NAME.DefaultCellStyle = dataGridViewCellStyle7;
            this.CB_FACT_NAME.HeaderText = "烟厂（或国家）名称";
            this.CB_FACT_NAME.Name = "CB_FACT_NAME";
            this.CB_FACT_NAME.ReadOnly = true;
            this.CB_FACT_NAME.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.CB_FACT_NAME.Width = 140;
            // 
            // CB_PACKAMOUNT
            // 
            this.CB_PACKAMOUNT.DataPropertyName = "CB_PACKAMOUNT";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.CB_PACKAMOUNT.DefaultCellStyle = dataGridViewCellStyle8;
            this.CB_PACKAMOUNT.HeaderText = "内包装支数";
            this.CB_PACKAMOUNT.Name = "CB_PACKAMOUNT";
            this.CB_PACKAMOUNT.ReadOnly = true;
            this.CB_PACKAMOUNT.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // CB_PACK_NUM
            // 
            this.CB_PACK_NUM.DataPropertyName = "CB_PACK_NUM";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.CB_PACK_NUM.DefaultCellStyle = dataGridViewCellStyle9;
            this.CB_PACK_NUM.HeaderText = "内包装数";
            this.CB_PACK_NUM.Name = "CB_PACK_NUM";
            this.CB_PACK_NUM.ReadOnly = true;
            this.CB_PACK_NUM.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // CB_IS_STRANGE
            // 
            this.CB_IS_STRANGE.DataPropertyName = "CB_IS_STRANGE";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.CB_IS_STRANGE.DefaultCellStyle = dataGridViewCellStyle10;
            this.CB_IS_STRANGE.HeaderText = "是否异型烟";
            this.CB_IS_STRANGE.Name = "CB_IS_STRANGE";
            this.CB_IS_STRANGE.ReadOnly = true;
            this.CB_IS_STRANGE.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.CB_IS_STRANGE.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // CB_IS_IMPORT
            // 
            this.CB_IS_IMPORT.DataPropertyName = "CB_IS_IMPORT";
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.CB_IS_IMPORT.DefaultCellStyle = dataGridViewCellStyle11;
            this.CB_IS_IMPORT.HeaderText = "是否进口牌号";
            this.CB_IS_IMPORT.Name = "CB_IS_IMPORT";
            this.CB_IS_IMPORT.ReadOnly = true;
            this.CB_IS_IMPORT.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.CB_IS_IMPORT.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.CB_IS_IMPORT.Width = 110;
            // 
            // CB_INNERBARCODE
            // 
            this.CB_INNERBARCODE.DataPropertyName = "CB_INNERBARCODE";
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.CB_INNERBARCODE.DefaultCellStyle = dataGridViewCellStyle12;
            this.CB_INNERBARCODE.HeaderText = "内包装载体条码";
            this.CB_INNERBARCODE.Name = "CB_INNERBARCODE";
            this.CB_INNERBARCODE.ReadOnly = true;
            this.CB_INNERBARCODE.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.CB_INNERBARCODE.Visible = false;
            this.CB_INNERBARCODE.Width = 130;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.btnSearchCig);
            this.panel1.Controls.Add(this.cboBarCarrier);
            this.panel1.Controls.Add(this.cboIsImport);
            this.panel1.Controls.Add(this.cboIsStrange);
            this.panel1.Controls.Add(this.cboSeriesName);
            this.panel1.Controls.Add(this.cboCigBrand);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.cboFact);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(741, 66);
            this.panel1.TabIndex = 1;
            // 
            // btnSearchCig
            // 
            this.btnSearchCig.Location = new System.Drawing.Point(660, 4);
            this.btnSearchCig.Name = "btnSearchCig";
            this.btnSearchCig.Size = new System.Drawing.Size(75, 23);
            this.btnSearchCig.TabIndex = 7;
            this.btnSearchCig.Text = "查询";
            this.btnSearchCig.UseVisualStyleBackColor = true;
            this.btnSearchCig.Click += new System.EventHandler(this.btnSearchCig_Click);
            // 
            // cboBarCarrier
            // 
            this.cboBarCarrier.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBarCarrier.FormattingEnabled = true;
            this.cboBarCarrier.Items.AddRange(new object[] {
            "全部",
            "盒",
            "条",
            "件",
            "其他"});
            this.cboBarCarrier.Location = new System.Drawing.Point(573, 37);
            this.cboBarCarrier.Name = "cboBarCarrier";
            this.cboBarCarrier.Size = new System.Drawing.Size(92, 20);
            this.cboBarCarrier.TabIndex = 6;
            // 
            // cboIsImport
            // 
            this.cboIsImport.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboIsImport.FormattingEnabled = true;
            this.cboIsImport.Items.AddRange(new object[] {
            "全部",
            "是",
            "否"});
            this.cboIsImport.Location = new System.Drawing.Point(526, 6);
            this.cboIsImport.Name = "cboIsImport";
            this.cboIsImport.Size = new System.Drawing.Size(110, 20);
            this.cboIsImport.TabIndex = 3;
            // 
            // cboIsStrange
            // 
            this.cboIsStrange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboIsStrange.FormattingEnabled = true;
            this.cboIsStrange.Items.AddRange(new object[] {
            "全部",
            "是",
            "否"});
            this.cboIsStrange.Location = new System.Drawing.Point(317, 6);
            this.cboIsStrange.Name = "cboIsStrange";
            this.cboIsStrange.Size = new System.Drawing.Size(117, 20);
            this.cboIsStrange.TabIndex = 2;
            // 
            // cboSeriesName
            // 
            this.cboSeriesName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSeriesName.FormattingEnabled = true;
            this.cboSeriesName.Location = new System.Drawing.Point(68, 6);
            this.cboSeriesName.Name = "cboSeriesName";
            this.cboSeriesName.Size = new System.Drawing.Size(171, 20);
            this.cboSeriesName.TabIndex = 1;
            this.cboSeriesName.SelectedIndexChanged += new System.EventHandler(this.cboSeriesName_SelectedIndexChanged);
            this.cboSeriesName.TextUpdate += new System.EventHandler(this.cboSeriesName_TextUpdate);
            // 
            // cboCigBrand
            // 
            this.cboCigBrand.AbsoluteChildrenSelectableOnly = true;
            this.cboCigBrand.AutoSelection = true;
            this.cboCigBrand.BranchSeparator = ".";
            this.cboCigBrand.Imagelist = null;
            this.cboCigBrand.Location = new System.Drawing.Point(66, 35);
            this.cboCigBrand.Name = "cboCigBrand";
            this.cboCigBrand.Size = new System.Drawing.Size(173, 22);
            this.cboCigBrand.TabIndex = 4;
            this.cboCigBrand.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cboCigBrand_KeyUp);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(441, 9);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(89, 12);
            this.label8.TabIndex = 1;
            this.label8.Text = "是否进口牌号：";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(245, 10);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(77, 12);
            this.label7.TabIndex = 1;
            this.label7.Text = "是否异型烟：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(245, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(101, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "烟厂（或国家）：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 10);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 1;
            this.label4.Text = "牌号系列：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(511, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "条码载体：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "牌号规格：";
            // 
            // cboFact
            // 
            this.cboFact.AbsoluteChildrenSelectableOnly = true;
            this.cboFact.AutoSelection = true;
            this.cboFact.BranchSeparator = ".";
            this.cboFact.Imagelist = null;
            this.cboFact.Location = new System.Drawing.Point(348, 35);
            this.cboFact.Name = "cboFact";
            this.cboFact.Size = new System.Drawing.Size(157, 22);
            this.cboFact.TabIndex = 5;
            this.cboFact.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cboFact_KeyUp);
            // 
            // tbpOrganization
            // 
            this.tbpOrganization.Controls.Add(this.dgvOrganization);
            this.tbpOrganization.Controls.Add(this.panel5);
            this.tbpOrganization.Location = new System.Drawing.Point(4, 21);
            this.tbpOrganization.Name = "tbpOrganization";
            this.tbpOrganization.Padding = new System.Windows.Forms.Padding(3);
            this.tbpOrganization.Size = new System.Drawing.Size(747, 297);
            this.tbpOrganization.TabIndex = 1;
            this.tbpOrganization.Text = "组织机构";
            this.tbpOrganization.UseVisualStyleBackColor = true;
            // 
            // dgvOrganization
            // 
            this.dgvOrganization.AllowUserToAddRows = false;
            this.dgvOrganization.AllowUserToDeleteRows = false;
            this.dgvOrganization.BackgroundColor = System.Drawing.SystemColors.ActiveCaptionText;
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle13.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle13.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle13.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvOrganization.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle13;
            this.dgvOrganization.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvOrganization.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.OC_CODE,
            this.OC_NAME,
            this.OC_PROV_NAME,
            this.OC_TYPE});
            this.dgvOrganization.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvOrganization.Location = new System.Drawing.Point(3, 43);
            this.dgvOrganization.Name = "dgvOrganization";
            this.dgvOrganization.ReadOnly = true;
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle14.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            dataGridViewCellStyle14.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle14.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle14.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle14.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle14.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvOrganization.RowHeadersDefaultCellStyle = dataGridViewCellStyle14;
            this.dgvOrganization.RowHeadersWidth = 55;
            this.dgvOrganization.RowTemplate.Height = 23;
            this.dgvOrganization.Size = new System.Drawing.Size(741, 251);
            this.dgvOrganization.TabIndex = 0;
            this.dgvOrganization.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgvCigBrand_DataBindingComplete);
            // 
            // OC_CODE
            // 
            this.OC_CODE.DataPropertyName = "OC_CODE";
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.OC_CODE.DefaultCellStyle = dataGridViewCellStyle15;
            this.OC_CODE.HeaderText = "组织机构代码";
            this.OC_CODE.Name = "OC_CODE";
            this.OC_CODE.ReadOnly = true;
            this.OC_CODE.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.OC_CODE.Width = 220;
            // 
            // OC_NAME
            // 
            this.OC_NAME.DataPropertyName = "OC_NAME";
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.OC_NAME.DefaultCellStyle = dataGridViewCellStyle16;
            this.OC_NAME.HeaderText = "组织机构名称";
            this.OC_NAME.Name = "OC_NAME";
            this.OC_NAME.ReadOnly = true;
            this.OC_NAME.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.OC_NAME.Width = 220;
            // 
            // OC_PROV_NAME
            // 
            this.OC_PROV_NAME.DataPropertyName = "OC_PROV_NAME";
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.OC_PROV_NAME.DefaultCellStyle = dataGridViewCellStyle17;
            this.OC_PROV_NAME.HeaderText = "所属省名称";
            this.OC_PROV_NAME.Name = "OC_PROV_NAME";
            this.OC_PROV_NAME.ReadOnly = true;
            this.OC_PROV_NAME.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.OC_PROV_NAME.Width = 220;
            // 
            // OC_TYPE
            // 
            this.OC_TYPE.DataPropertyName = "OC_TYPE";
            this.OC_TYPE.HeaderText = "组织机构类型";
            this.OC_TYPE.Name = "OC_TYPE";
            this.OC_TYPE.ReadOnly = true;
            this.OC_TYPE.Width = 150;
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.SystemColors.Control;
            this.panel5.Controls.Add(this.btnSearchOrg);
            this.panel5.Controls.Add(this.cboOrg);
            this.panel5.Controls.Add(this.label6);
            this.panel5.Controls.Add(this.cboProv);
            this.panel5.Controls.Add(this.label5);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(3, 3);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(741, 40);
            this.panel5.TabIndex = 1;
            // 
            // btnSearchOrg
            // 
            this.btnSearchOrg.Location = new System.Drawing.Point(623, 7);
            this.btnSearchOrg.Name = "btnSearchOrg";
            this.btnSearchOrg.Size = new System.Drawing.Size(75, 23);
            this.btnSearchOrg.TabIndex = 4;
            this.btnSearchOrg.Text = "查询";
            this.btnSearchOrg.UseVisualStyleBackColor = true;
            this.btnSearchOrg.Click += new System.EventHandler(this.btnSearchOrg_Click);
            // 
            // cboOrg
            // 
            this.cboOrg.AbsoluteChildrenSelectableOnly = true;
            this.cboOrg.AutoSelection = true;
            this.cboOrg.BranchSeparator = ".";
            this.cboOrg.Imagelist = null;
            this.cboOrg.Location = new System.Drawing.Point(329, 9);
            this.cboOrg.Name = "cboOrg";
            this.cboOrg.Size = new System.Drawing.Size(253, 22);
            this.cboOrg.TabIndex = 3;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(258, 14);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 2;
            this.label6.Text = "组织机构：";
            // 
            // cboProv
            // 
            this.cboProv.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboProv.FormattingEnabled = true;
            this.cboProv.Location = new System.Drawing.Point(83, 9);
            this.cboProv.Name = "cboProv";
            this.cboProv.Size = new System.Drawing.Size(135, 20);
            this.cboProv.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(7, 12);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 12);
            this.label5.TabIndex = 0;
            this.label5.Text = "所属省名称：";
            // 
            // tbpCountry
            // 
            this.tbpCountry.Controls.Add(this.dgvCountry);
            this.tbpCountry.Location = new System.Drawing.Point(4, 21);
            this.tbpCountry.Name = "tbpCountry";
            this.tbpCountry.Size = new System.Drawing.Size(747, 297);
            this.tbpCountry.TabIndex = 2;
            this.tbpCountry.Text = "国家地区";
            this.tbpCountry.UseVisualStyleBackColor = true;
            // 
            // dgvCountry
            // 
            this.dgvCountry.AllowUserToAddRows = false;
            this.dgvCountry.AllowUserToDeleteRows = false;
            this.dgvCountry.BackgroundColor = System.Drawing.SystemColors.ActiveCaptionText;
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle18.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle18.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle18.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle18.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle18.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle18.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvCountry.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle18;
            this.dgvCountry.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCountry.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.CC_CODE,
            this.CC_NAME});
            this.dgvCountry.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvCountry.Location = new System.Drawing.Point(0, 0);
            this.dgvCountry.Name = "dgvCountry";
            this.dgvCountry.ReadOnly = true;
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle19.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            dataGridViewCellStyle19.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle19.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle19.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle19.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle19.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvCountry.RowHeadersDefaultCellStyle = dataGridViewCellStyle19;
            this.dgvCountry.RowHeadersWidth = 55;
            this.dgvCountry.RowTemplate.Height = 23;
            this.dgvCountry.Size = new System.Drawing.Size(747, 297);
            this.dgvCountry.TabIndex = 0;
            this.dgvCountry.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgvCigBrand_DataBindingComplete);
            // 
            // CC_CODE
            // 
            this.CC_CODE.DataPropertyName = "CC_CODE";
            dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.CC_CODE.DefaultCellStyle = dataGridViewCellStyle20;
            this.CC_CODE.HeaderText = "国家地区代码";
            this.CC_CODE.Name = "CC_CODE";
            this.CC_CODE.ReadOnly = true;
            this.CC_CODE.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.CC_CODE.Width = 300;
            // 
            // CC_NAME
            // 
            this.CC_NAME.DataPropertyName = "CC_NAME";
            dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.CC_NAME.DefaultCellStyle = dataGridViewCellStyle21;
            this.CC_NAME.HeaderText = "国家地区名称";
            this.CC_NAME.Name = "CC_NAME";
            this.CC_NAME.ReadOnly = true;
            this.CC_NAME.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.CC_NAME.Width = 300;
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(0, 12);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(7, 503);
            this.panel2.TabIndex = 6;
            // 
            // panel3
            // 
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(762, 12);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(10, 503);
            this.panel3.TabIndex = 7;
            // 
            // panel4
            // 
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(772, 12);
            this.panel4.TabIndex = 8;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(7, 334);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(755, 10);
            this.splitter1.TabIndex = 9;
            this.splitter1.TabStop = false;
            // 
            // FrmBaseCode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(772, 515);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.tbcBaseCode);
            this.Controls.Add(this.pnlCommand);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel4);
            this.Name = "FrmBaseCode";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "基础代码更新";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmBaseCode_FormClosing);
            this.Load += new System.EventHandler(this.FrmBaseCode_Load);
            this.pnlCommand.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.tbcBaseCode.ResumeLayout(false);
            this.tbpCigBrand.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCigBrand)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tbpOrganization.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvOrganization)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.tbpCountry.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCountry)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button cmdUpdate;
        private System.Windows.Forms.Button cmdClose;
        private System.Windows.Forms.Panel pnlCommand;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ListView lsvUpdateTime;
        private System.Windows.Forms.ColumnHeader colSelected;
        private System.Windows.Forms.ColumnHeader colTime;
        private System.Windows.Forms.TabControl tbcBaseCode;
        private System.Windows.Forms.TabPage tbpCigBrand;
        private System.Windows.Forms.DataGridView dgvCigBrand;
        private System.Windows.Forms.TabPage tbpOrganization;
        private System.Windows.Forms.DataGridView dgvOrganization;
        private System.Windows.Forms.TabPage tbpCountry;
        private System.Windows.Forms.DataGridView dgvCountry;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cboSeriesName;
        private Dorvilix.Commerce.ComboBoxTree.ComboBoxTree cboCigBrand;
        private System.Windows.Forms.ComboBox cboBarCarrier;
        private Dorvilix.Commerce.ComboBoxTree.ComboBoxTree cboFact;
        private System.Windows.Forms.Button btnSearchCig;
        private System.Windows.Forms.Panel panel5;
        private Dorvilix.Commerce.ComboBoxTree.ComboBoxTree cboOrg;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cboProv;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnSearchOrg;
        private System.Windows.Forms.ComboBox cboIsImport;
        private System.Windows.Forms.ComboBox cboIsStrange;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.DataGridViewTextBoxColumn CC_CODE;
        private System.Windows.Forms.DataGridViewTextBoxColumn CC_NAME;
        private System.Windows.Forms.DataGridViewTextBoxColumn CB_CODE;
        private System.Windows.Forms.DataGridViewTextBoxColumn CB_NAME;
        private System.Windows.Forms.DataGridViewTextBoxColumn CB_SERIES_NAME;
        private System.Windows.Forms.DataGridViewTextBoxColumn CB_FACT_CODE;
        private System.Windows.Forms.DataGridViewTextBoxColumn CB_FACT_NAME;
        private System.Windows.Forms.DataGridViewTextBoxColumn CB_PACKAMOUNT;
        private System.Windows.Forms.DataGridViewTextBoxColumn CB_PACK_NUM;
        private System.Windows.Forms.DataGridViewTextBoxColumn CB_IS_STRANGE;
        private System.Windows.Forms.DataGridViewTextBoxColumn CB_IS_IMPORT;
        private System.Windows.Forms.DataGridViewTextBoxColumn CB_INNERBARCODE;
        private System.Windows.Forms.DataGridViewTextBoxColumn OC_CODE;
        private System.Windows.Forms.DataGridViewTextBoxColumn OC_NAME;
        private System.Windows.Forms.DataGridViewTextBoxColumn OC_PROV_NAME;
        private System.Windows.Forms.DataGridViewTextBoxColumn OC_TYPE;
    }
}
