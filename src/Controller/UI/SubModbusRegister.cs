/*
 * Implements a Windows Forms dialog that adds or edits a sub-device wired to an IO module, stored
 * in SUB_MODBUS_REGISTER. Both constructors first load IO module codes through InitModbus. The
 * edit constructor then loads one row through InitializeSubModbus, which fills the fields and
 * calls InitSubFacilityType. Changing the type combo switches between a light panel and a PLC
 * panel and sets equipmentFlag. IsInfoIntegrated, CreateSubModbus and btnAdd_Click all read that
 * flag. btnAdd_Click builds SQL text with EscapeSql, then inserts the row together with an
 * IO_PORT_REGISTER status update in one transaction, or updates the existing row.
 */
namespace RFIDApplication.Common.Helper.Controller.UI
{
    using RFIDApplication.Common.Helper.Controller.Entity;
    using RFIDApplication.Common.Helper.Controller.Helper;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class SubModbusRegister : Form
    {
        private ComboBox cmbModbus;
        private ComboBox cmbStatus;
        private ComboBox cmbSubType;
        private ComboBox cmbType;
        private IContainer components;
        /// <summary>
        /// Holds "Light" or "PLC" once cmbType_SelectedIndexChanged has run, and "" before that.
        /// The empty value makes IsInfoIntegrated return false and leaves Param unset in
        /// CreateSubModbus.
        /// </summary>
        private string equipmentFlag;
        /// <summary>
        /// Set only in edit mode by InitializeSubModbus. Any type containing "PLC" is collapsed to
        /// "PLC"; other types are kept verbatim.
        /// </summary>
        private string equipmentType;
        /// <summary>
        /// Stays false when InitModbus finds no module row or fails, even though the form is still
        /// built; it is exposed through HasIOModbus.
        /// </summary>
        private bool hasIOModbus;
        private GroupBox grpLight;
        private GroupBox grpPLC;
        private Label label1;
        private Label label10;
        private Label label19;
        private Label label2;
        private Label label20;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Button btnAdd;
        private Button btnAddSub;
        private Button btnCancel;
        private Button btnIOSelect;
        private Button btnIOSelectX;
        private TextBox txtName;
        private TextBox txtRemark;
        private TextBox txtParams;
        private TextBox txtCode;
        private TextBox txtIOSelect;
        private TextBox txtIOSelectX;
        private GroupBox groupBox1;

        public SubModbusRegister()
        {
            this.equipmentFlag = "";
            this.equipmentType = "";
            this.InitializeComponent();
            if (!this.InitModbus())
            {
                MessageHelper.Warning("还没有注册IO模块，不能注册子设备");
            }
            else
            {
                // The chained assignment runs right to left. cmbType is set first, so its
                // SelectedIndexChanged handler fills cmbSubType before cmbSubType.SelectedIndex =
                // 0 runs; with an empty item list that setter would throw.
                this.cmbModbus.SelectedIndex = this.cmbStatus.SelectedIndex = this.cmbSubType.SelectedIndex = this.cmbType.SelectedIndex = 0;
                this.btnAdd.Top = this.btnCancel.Top = this.grpLight.Bottom + 10;
                this.hasIOModbus = true;
            }
        }

        /// <summary>
        /// Edit mode: the code field is read-only and the type is locked. The UPDATE in
        /// btnAdd_Click matches on txtCode, so the code must stay unchanged.
        /// </summary>
        public SubModbusRegister(string subModbusCode)
        {
            this.equipmentFlag = "";
            this.equipmentType = "";
            this.InitializeComponent();
            this.btnAdd.Text = "修改";
            this.txtCode.ReadOnly = true;
            this.cmbType.Enabled = false;
            if (!this.InitModbus())
            {
                MessageHelper.Warning("还没有注册IO模块，不能修改子设备");
            }
            else
            {
                // Setting cmbType.Text on a DropDownList combo selects the matching item. That
                // raises SelectedIndexChanged, which sets equipmentFlag from the stored type.
                this.InitializeSubModbus(subModbusCode);
                if (this.equipmentType == "PLC")
                {
                    this.btnAdd.Top = this.btnCancel.Top = this.grpPLC.Bottom + 10;
                }
                this.hasIOModbus = true;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal; for example
        /// O'Neil becomes O''Neil. Null is returned as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return (value == null) ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Branches on the clicked button's caption: "添加" means insert and "修改" means update. The
        /// caption is set by the constructor that was used.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (!this.IsInfoIntegrated())
            {
                MessageHelper.Warning("数据信息不完整");
            }
            else
            {
                SubModbus subModbus = this.CreateSubModbus();
                // commands[0] is the row insert and commands[1] the optional port-status update;
                // both go to ExecuteTransaction together.
                string[] commands = new string[2];
                DataSet ds = null;
                commands[0] = "insert into SUB_MODBUS_REGISTER values ('" + EscapeSql(subModbus.Code) + "','" + EscapeSql(subModbus.Name) + "','" + EscapeSql(subModbus.Type) + "','" + EscapeSql(subModbus.Param) + "','" + EscapeSql(subModbus.Modbus) + "','" + subModbus.Status + "','" + EscapeSql(subModbus.Remark) + "')";
                commands[1] = "";
                try
                {
                    if (((Button) sender).Text == "添加")
                    {
                        // A duplicate code is rejected here, before any write, by querying for an
                        // existing row with the same CODE.
                        string sql = "select * from SUB_MODBUS_REGISTER where CODE = '" + EscapeSql(subModbus.Code) + "'";
                        ds = UICommon.ExecuteDataSet(sql, "SUB_MODBUS_REGISTER");
                        if ((ds != null) && ((ds.Tables.Count > 0) && (ds.Tables[0].Rows.Count > 0)))
                        {
                            MessageHelper.MsgInfo("已经存在编号为" + subModbus.Code + "的子设备！");
                            return;
                        }
                        if (this.equipmentFlag == "Light")
                        {
                            if (this.txtParams.Text.Trim() != "")
                            {
                                // txtParams holds entries like "红灯-A1;\r\n黄灯-A2;\r\n". Removing
                                // CRLF and splitting on ';' gives ["红灯-A1","黄灯-A2",""]; the
                                // trailing empty item has no '-' and is skipped.
                                string[] items = this.txtParams.Text.Trim().Replace("\r\n", "").Split(new char[] { ';' });
                                commands[1] = "update IO_PORT_REGISTER set STATUS = 1 where POSITION = ";
                                for (int i = 0; i < items.Length; i++)
                                {
                                    if (items[i].Contains("-"))
                                    {
                                        string[] parts = items[i].Split(new char[] { '-' });
                                        // The first entry completes the WHERE clause and later
                                        // entries add OR clauses. For the example above the result
                                        // is POSITION = 'A1' and TYPE = '1' or POSITION = 'A2' and
                                        // TYPE = '1'. SQL binds AND before OR, so each port keeps
                                        // its own TYPE test.
                                        if (i == 0)
                                        {
                                            commands[1] = commands[1] + "'" + EscapeSql(parts[1]) + "' and TYPE = '1'";
                                        }
                                        else
                                        {
                                            commands[1] = commands[1] + " or POSITION = '" + EscapeSql(parts[1]) + "' and TYPE = '1'";
                                        }
                                    }
                                }
                            }
                        }
                        else if ((this.equipmentFlag == "PLC") && (this.txtIOSelectX.Text.Trim() != ""))
                        {
                            // In PLC mode only the first ';'-separated item is used as the port
                            // position.
                            string[] items = this.txtIOSelectX.Text.Trim().Replace("\r\n", "").Split(new char[] { ';' });
                            commands[1] = "update IO_PORT_REGISTER set STATUS = 1 where POSITION = '" + EscapeSql(items[0]) + "'";
                            // Output types mark TYPE '1' ports and input types mark TYPE '0'
                            // ports, matching the flag passed to PortSelect.
                            if (this.cmbType.Text.Contains("输出"))
                            {
                                commands[1] = commands[1] + " and TYPE = '1'";
                            }
                            else if (this.cmbType.Text.Contains("输入"))
                            {
                                commands[1] = commands[1] + " and TYPE = '0'";
                            }
                        }
                        if (UICommon.ExecuteTransaction(commands))
                        {
                            MessageHelper.MsgInfo("添加成功！");
                        }
                        else
                        {
                            MessageHelper.MsgError("添加失败！");
                            return;
                        }
                    }
                    else if (((Button) sender).Text == "修改")
                    {
                        // In edit mode no port-status update is issued; only the
                        // SUB_MODBUS_REGISTER row changes.
                        commands[0] = "update SUB_MODBUS_REGISTER set NAME = '" + EscapeSql(subModbus.Name) + "', CODE = '" + EscapeSql(subModbus.Code) + "', TYPE = '" + EscapeSql(subModbus.Type) + "', PARAMS  = '" + EscapeSql(subModbus.Param) + "', MODBUS = '" + EscapeSql(subModbus.Modbus) + "', STATUS = " + subModbus.Status + ", REMARK = '" + EscapeSql(subModbus.Remark) + "' where CODE = '" + EscapeSql(this.txtCode.Text) + "'";
                        if (UICommon.ExecuteNonQuery(commands[0]))
                        {
                            MessageHelper.MsgInfo("修改成功！");
                        }
                    }
                    // The dialog reports OK and closes after either branch, unless the add failed
                    // or an exception was thrown.
                    base.DialogResult = DialogResult.OK;
                    base.Close();
                }
                catch (Exception ex)
                {
                    MessageHelper.MsgError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Appends one "subtype-port;" entry to the read-only txtParams list. Empty input, a
        /// subtype already in the list, or a port already assigned is rejected.
        /// </summary>
        private void btnAddSub_Click(object sender, EventArgs e)
        {
            if ((this.cmbSubType.Text.Trim() == "") || (this.txtIOSelect.Text.Trim() == ""))
            {
                MessageHelper.Warning("请将信息填写完整");
            }
            else if (this.txtParams.Text.Trim().Contains(this.cmbSubType.Text.Trim()))
            {
                MessageHelper.Warning("子设备" + this.cmbSubType.Text.Trim() + ":已经存在该子设备");
            }
            else
            {
                string ioName = this.txtIOSelect.Text.Trim();
                // The selected port name is the text before the first ';' of the PortSelect
                // result; a name typed without ';' is taken whole.
                ioName = ioName.Split(';')[0];
                // A port that already appears in the list as "-port;" is rejected.
                if (this.txtParams.Text.Contains("-" + ioName + ";"))
                {
                    MessageHelper.Warning("端口" + ioName + ":该端口已经被分配");
                }
                else
                {
                    // For example, choosing 红灯 with port A1 appends "红灯-A1;\r\n". Both inputs are
                    // then cleared for the next entry.
                    string content = this.cmbSubType.Text.Trim() + "-" + ioName;
                    this.txtParams.Text = this.txtParams.Text + content + ";\r\n";
                    this.cmbSubType.Text = "";
                    this.txtIOSelect.Text = "";
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Maps the device type to a port-type flag: "1" for alarm light or output types, "0" for
        /// input. Any other text is passed through unchanged to PortSelect. The picked name goes
        /// into the light panel's port box.
        /// </summary>
        private void btnIOSelect_Click(object sender, EventArgs e)
        {
            string flag = this.cmbType.Text.Trim();
            if (string.IsNullOrEmpty(flag))
            {
                MessageHelper.MsgInfo("请选择设备类型！");
            }
            else
            {
                if (flag.Contains("报警灯") || flag.Contains("输出"))
                {
                    flag = "1";
                }
                else if (flag.Contains("输入"))
                {
                    flag = "0";
                }
                PortSelect IOPort = new PortSelect(flag);
                if (IOPort.ShowDialog() == DialogResult.OK)
                {
                    this.txtIOSelect.Text = IOPort.SelectedIOName;
                }
                IOPort.Dispose();
            }
        }

        /// <summary>
        /// Same mapping as btnIOSelect_Click, but the chosen port fills the PLC panel's
        /// txtIOSelectX.
        /// </summary>
        private void btnIOSelectX_Click(object sender, EventArgs e)
        {
            string flag = this.cmbType.Text.Trim();
            if (string.IsNullOrEmpty(flag))
            {
                MessageHelper.MsgInfo("请选择设备类型！");
            }
            else
            {
                if (flag.Contains("报警灯") || flag.Contains("输出"))
                {
                    flag = "1";
                }
                else if (flag.Contains("输入"))
                {
                    flag = "0";
                }
                PortSelect IOPort = new PortSelect(flag);
                if (IOPort.ShowDialog() == DialogResult.OK)
                {
                    this.txtIOSelectX.Text = IOPort.SelectedIOName;
                }
                IOPort.Dispose();
            }
        }

        /// <summary>
        /// Index 0 is the alarm light ("报警灯"); the other items are PLC types. The form height is
        /// recomputed from the button position, so the dialog shrinks or grows with the visible
        /// panel.
        /// </summary>
        private void cmbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cmbType.SelectedIndex == 0)
            {
                this.grpLight.Visible = true;
                this.grpPLC.Visible = false;
                this.btnAdd.Top = this.btnCancel.Top = this.grpLight.Bottom + 10;
                base.Height = this.btnAdd.Bottom + 50;
                this.cmbSubType.Items.Clear();
                this.cmbSubType.Items.Add("红灯");
                this.cmbSubType.Items.Add("黄灯");
                this.cmbSubType.Items.Add("绿灯");
                this.cmbSubType.Items.Add("蜂鸣");
                this.cmbSubType.Items.Add("常亮");
                this.cmbSubType.Items.Add("闪烁");
                this.equipmentFlag = "Light";
            }
            else
            {
                this.grpLight.Visible = false;
                // grpPLC is designed at x 0x162, past the client width of 0x150. It only comes
                // into view when it is moved onto grpLight's position here.
                this.grpPLC.Left = this.grpLight.Left;
                this.grpPLC.Top = this.grpLight.Top;
                this.grpPLC.Visible = true;
                this.btnAdd.Top = this.btnCancel.Top = this.grpPLC.Bottom + 10;
                base.Height = this.btnAdd.Bottom + 50;
                this.equipmentFlag = "PLC";
            }
        }

        /// <summary>
        /// Designer-style layout. The light and PLC parameter panels share the same top and are
        /// told apart by which one is visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new Button();
            this.btnAdd = new Button();
            this.grpLight = new GroupBox();
            this.txtParams = new TextBox();
            this.label4 = new Label();
            this.btnAddSub = new Button();
            this.cmbSubType = new ComboBox();
            this.label1 = new Label();
            this.txtIOSelect = new TextBox();
            this.btnIOSelect = new Button();
            this.label7 = new Label();
            this.groupBox1 = new GroupBox();
            this.cmbModbus = new ComboBox();
            this.label6 = new Label();
            this.cmbStatus = new ComboBox();
            this.label5 = new Label();
            this.txtRemark = new TextBox();
            this.label2 = new Label();
            this.cmbType = new ComboBox();
            this.label3 = new Label();
            this.txtName = new TextBox();
            this.txtCode = new TextBox();
            this.label20 = new Label();
            this.label19 = new Label();
            this.grpPLC = new GroupBox();
            this.txtIOSelectX = new TextBox();
            this.btnIOSelectX = new Button();
            this.label10 = new Label();
            this.grpLight.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.grpPLC.SuspendLayout();
            base.SuspendLayout();
            this.btnCancel.Location = new Point(0xe0, 0x1de);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x4b, 0x17);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.btnAdd.Location = new Point(0x6c, 0x1de);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(0x4b, 0x17);
            this.btnAdd.TabIndex = 6;
            this.btnAdd.Text = "添加";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.grpLight.Controls.Add(this.txtParams);
            this.grpLight.Controls.Add(this.label4);
            this.grpLight.Controls.Add(this.btnAddSub);
            this.grpLight.Controls.Add(this.cmbSubType);
            this.grpLight.Controls.Add(this.label1);
            this.grpLight.Controls.Add(this.txtIOSelect);
            this.grpLight.Controls.Add(this.btnIOSelect);
            this.grpLight.Controls.Add(this.label7);
            this.grpLight.Location = new Point(0x18, 0x108);
            this.grpLight.Name = "grpLight";
            this.grpLight.Size = new Size(0x12b, 0xca);
            this.grpLight.TabIndex = 5;
            this.grpLight.TabStop = false;
            this.grpLight.Text = "参数信息";
            this.txtParams.Location = new Point(100, 0x83);
            this.txtParams.Multiline = true;
            this.txtParams.Name = "txtParams";
            this.txtParams.ReadOnly = true;
            this.txtParams.ScrollBars = ScrollBars.Vertical;
            this.txtParams.Size = new Size(0xb2, 0x37);
            this.txtParams.TabIndex = 0x25;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(0x1d, 0x83);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x41, 12);
            this.label4.TabIndex = 0x24;
            this.label4.Text = "参数列表：";
            this.btnAddSub.Location = new Point(0xcc, 0x5c);
            this.btnAddSub.Name = "btnAddSub";
            this.btnAddSub.Size = new Size(0x4b, 0x17);
            this.btnAddSub.TabIndex = 0x1f;
            this.btnAddSub.Text = "添加子设备";
            this.btnAddSub.UseVisualStyleBackColor = true;
            this.btnAddSub.Click += new EventHandler(this.btnAddSub_Click);
            this.cmbSubType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSubType.FormattingEnabled = true;
            this.cmbSubType.Location = new Point(0x65, 0x19);
            this.cmbSubType.Name = "cmbSubType";
            this.cmbSubType.Size = new Size(0xb2, 20);
            this.cmbSubType.TabIndex = 30;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(13, 0x19);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x4d, 12);
            this.label1.TabIndex = 0x1d;
            this.label1.Text = "子设备类型：";
            this.txtIOSelect.Location = new Point(0x89, 0x3d);
            this.txtIOSelect.Name = "txtIOSelect";
            this.txtIOSelect.Size = new Size(0x8e, 0x15);
            this.txtIOSelect.TabIndex = 0x1c;
            this.btnIOSelect.Location = new Point(100, 0x3b);
            this.btnIOSelect.Name = "btnIOSelect";
            this.btnIOSelect.Size = new Size(0x1f, 0x17);
            this.btnIOSelect.TabIndex = 0x1b;
            this.btnIOSelect.Text = "...";
            this.btnIOSelect.UseVisualStyleBackColor = true;
            this.btnIOSelect.Click += new EventHandler(this.btnIOSelect_Click);
            this.label7.AutoSize = true;
            this.label7.Location = new Point(0x1a, 0x40);
            this.label7.Name = "label7";
            this.label7.Size = new Size(0x41, 12);
            this.label7.TabIndex = 0x1a;
            this.label7.Text = "所接端口：";
            this.groupBox1.Controls.Add(this.cmbModbus);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.cmbStatus);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.txtRemark);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cmbType);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txtName);
            this.groupBox1.Controls.Add(this.txtCode);
            this.groupBox1.Controls.Add(this.label20);
            this.groupBox1.Controls.Add(this.label19);
            this.groupBox1.Location = new Point(0x18, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(0x12b, 0xf6);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "基本信息";
            this.cmbModbus.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbModbus.FormattingEnabled = true;
            this.cmbModbus.Location = new Point(100, 0x9c);
            this.cmbModbus.Name = "cmbModbus";
            this.cmbModbus.Size = new Size(0xb2, 20);
            this.cmbModbus.TabIndex = 0x29;
            this.label6.AutoSize = true;
            this.label6.Location = new Point(0x11, 0x9b);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x4d, 12);
            this.label6.TabIndex = 40;
            this.label6.Text = "所属IO模块：";
            this.cmbStatus.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbStatus.FormattingEnabled = true;
            this.cmbStatus.Items.AddRange(new object[] { "未分配", "已分配" });
            this.cmbStatus.Location = new Point(100, 0x7e);
            this.cmbStatus.Name = "cmbStatus";
            this.cmbStatus.Size = new Size(0xb2, 20);
            this.cmbStatus.TabIndex = 0x27;
            this.label5.AutoSize = true;
            this.label5.Location = new Point(0x35, 0x7d);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0x29, 12);
            this.label5.TabIndex = 0x26;
            this.label5.Text = "状态：";
            this.txtRemark.Location = new Point(100, 0xbd);
            this.txtRemark.MaxLength = 200;
            this.txtRemark.Multiline = true;
            this.txtRemark.Name = "txtRemark";
            this.txtRemark.Size = new Size(0xb2, 0x2c);
            this.txtRemark.TabIndex = 0x25;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(0x35, 0xbd);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x29, 12);
            this.label2.TabIndex = 0x24;
            this.label2.Text = "备注：";
            this.cmbType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbType.FormattingEnabled = true;
            this.cmbType.Items.AddRange(new object[] { "报警灯", "PLC输入", "PLC输出" });
            this.cmbType.Location = new Point(100, 0x5f);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new Size(0xb2, 20);
            this.cmbType.TabIndex = 0x1b;
            this.cmbType.SelectedIndexChanged += new EventHandler(this.cmbType_SelectedIndexChanged);
            this.label3.AutoSize = true;
            this.label3.Location = new Point(0x1d, 0x5e);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x41, 12);
            this.label3.TabIndex = 0x1a;
            this.label3.Text = "设备类型：";
            this.txtName.Location = new Point(100, 60);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(0xb2, 0x15);
            this.txtName.TabIndex = 0x13;
            this.txtCode.Location = new Point(100, 0x18);
            this.txtCode.MaxLength = 50;
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new Size(0xb2, 0x15);
            this.txtCode.TabIndex = 0x12;
            this.label20.AutoSize = true;
            this.label20.Location = new Point(0x1d, 0x3f);
            this.label20.Name = "label20";
            this.label20.Size = new Size(0x41, 12);
            this.label20.TabIndex = 0x11;
            this.label20.Text = "设备名称：";
            this.label19.AutoSize = true;
            this.label19.Location = new Point(0x1d, 0x22);
            this.label19.Name = "label19";
            this.label19.Size = new Size(0x41, 12);
            this.label19.TabIndex = 0x10;
            this.label19.Text = "设备编号：";
            this.grpPLC.Controls.Add(this.txtIOSelectX);
            this.grpPLC.Controls.Add(this.btnIOSelectX);
            this.grpPLC.Controls.Add(this.label10);
            this.grpPLC.Location = new Point(0x162, 0x108);
            this.grpPLC.Name = "grpPLC";
            this.grpPLC.Size = new Size(0x12b, 0x52);
            this.grpPLC.TabIndex = 8;
            this.grpPLC.TabStop = false;
            this.grpPLC.Text = "参数信息";
            this.txtIOSelectX.Location = new Point(0x89, 0x20);
            this.txtIOSelectX.Name = "txtIOSelectX";
            this.txtIOSelectX.Size = new Size(0x8e, 0x15);
            this.txtIOSelectX.TabIndex = 0x1c;
            this.btnIOSelectX.Location = new Point(100, 30);
            this.btnIOSelectX.Name = "btnIOSelectX";
            this.btnIOSelectX.Size = new Size(0x1f, 0x17);
            this.btnIOSelectX.TabIndex = 0x1b;
            this.btnIOSelectX.Text = "...";
            this.btnIOSelectX.UseVisualStyleBackColor = true;
            this.btnIOSelectX.Click += new EventHandler(this.btnIOSelectX_Click);
            this.label10.AutoSize = true;
            this.label10.Location = new Point(0x1a, 0x23);
            this.label10.Name = "label10";
            this.label10.Size = new Size(0x41, 12);
            this.label10.TabIndex = 0x1a;
            this.label10.Text = "所接端口：";
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x150, 0x201);
            base.Controls.Add(this.grpPLC);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnAdd);
            base.Controls.Add(this.grpLight);
            base.Controls.Add(this.groupBox1);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "SubModbusRegister";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "添加IO模块设备";
            this.grpLight.ResumeLayout(false);
            this.grpLight.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.grpPLC.ResumeLayout(false);
            this.grpPLC.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Fills cmbModbus with every CODE from MODBUS_REGISTER and selects the first. Returns true
        /// only when at least one row exists; a query exception is shown to the user and counted as
        /// false.
        /// </summary>
        private bool InitModbus()
        {
            string commandText = "";
            DataSet ds = null;
            commandText = "select CODE from MODBUS_REGISTER";
            try
            {
                ds = UICommon.ExecuteDataSet(commandText, "MODBUS_REGISTER");
                if ((ds != null) && (ds.Tables.Count > 0))
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            this.cmbModbus.Items.Add(row["CODE"].ToString());
                        }
                        this.cmbModbus.SelectedIndex = 0;
                        return true;
                    }
                    return false;
                }
                return false;
            }
            catch (Exception ex)
            {
                MessageHelper.MsgError(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// When no row matches the code, the fields stay empty and no error is shown.
        /// </summary>
        private void InitializeSubModbus(string subModbusCode)
        {
            string commandText = "";
            DataSet ds = null;
            commandText = "select * from SUB_MODBUS_REGISTER where CODE = '" + EscapeSql(subModbusCode) + "'";
            try
            {
                ds = UICommon.ExecuteDataSet(commandText, "SUB_MODBUS_REGISTER");
                if (((ds != null) && (ds.Tables.Count > 0)) && (ds.Tables[0].Rows.Count > 0))
                {
                    DataRow row = ds.Tables[0].Rows[0];
                    this.txtCode.Text = row["CODE"].ToString();
                    this.txtName.Text = row["NAME"].ToString();
                    this.cmbType.Text = row["TYPE"].ToString();
                    this.cmbModbus.Text = row["MODBUS"].ToString();
                    // STATUS 1 maps to "已分配"; any other number maps to "未分配". This mirrors the 0/1
                    // mapping in CreateSubModbus.
                    if (Convert.ToInt32(row["STATUS"]) == 1)
                    {
                        this.cmbStatus.Text = "已分配";
                    }
                    else
                    {
                        this.cmbStatus.Text = "未分配";
                    }
                    this.txtRemark.Text = row["REMARK"].ToString();
                    this.equipmentType = row["TYPE"].ToString();
                    if (this.equipmentType.Contains("PLC"))
                    {
                        this.equipmentType = "PLC";
                    }
                    string sParams = row["PARAMS"].ToString();
                    this.InitSubFacilityType(this.equipmentType, sParams);
                }
            }
            catch (Exception ex)
            {
                MessageHelper.MsgError(ex.Message);
            }
        }

        /// <summary>
        /// Restores the parameter panel for edit mode and then disables it, so the sub-device
        /// assignment cannot be changed. Types other than "报警灯" or "PLC", and null, leave the
        /// panels untouched.
        /// </summary>
        private void InitSubFacilityType(string subModbusType, string sParams)
        {
            if (subModbusType != null)
            {
                if (!(subModbusType == "报警灯"))
                {
                    if (subModbusType != "PLC")
                    {
                        return;
                    }
                }
                else
                {
                    this.cmbSubType.Items.Clear();
                    this.cmbSubType.Items.Add("红灯");
                    this.cmbSubType.Items.Add("黄灯");
                    this.cmbSubType.Items.Add("绿灯");
                    this.cmbSubType.Items.Add("蜂鸣");
                    this.cmbSubType.Items.Add("常亮");
                    this.cmbSubType.Items.Add("闪烁");
                    this.txtParams.Text = sParams;
                    this.grpLight.Enabled = false;
                    return;
                }
                this.cmbSubType.Items.Clear();
                this.cmbSubType.Items.Add("输入");
                this.cmbSubType.Items.Add("输出");
                this.txtIOSelectX.Text = sParams;
                this.grpPLC.Enabled = false;
            }
        }

        /// <summary>
        /// Requires code, name and type, plus a parameter for the active panel: the entry list for
        /// Light or the port for PLC. With no flag set it always returns false.
        /// </summary>
        private bool IsInfoIntegrated()
        {
            return ((((this.txtCode.Text.Trim() != "") && (this.txtName.Text.Trim() != "")) && (this.cmbType.Text.Trim() != "")) && (((this.equipmentFlag == "Light") && (this.txtParams.Text.Trim() != "")) || ((this.equipmentFlag == "PLC") && (this.txtIOSelectX.Text.Trim() != ""))));
        }

        private SubModbus CreateSubModbus()
        {
            SubModbus subModbus = new SubModbus { 
                Code = this.txtCode.Text.Trim(), Name = this.txtName.Text.Trim(), Type = this.cmbType.Text.Trim()
            };
            if (this.equipmentFlag == "Light")
            {
                // CRLF is removed, so the stored PARAMS for the earlier example is "红灯-A1;黄灯-A2;".
                subModbus.Param = this.txtParams.Text.Trim().Replace("\r\n", "");
            }
            else if (this.equipmentFlag == "PLC")
            {
                subModbus.Param = this.txtIOSelectX.Text.Trim().Replace("\r\n", "");
            }
            subModbus.Modbus = this.cmbModbus.Text.Trim();
            // Status is set only for the two known captions. Any other text leaves the SubModbus
            // default in place.
            if (this.cmbStatus.Text.Trim() == "未分配")
            {
                subModbus.Status = 0;
            }
            else if (this.cmbStatus.Text.Trim() == "已分配")
            {
                subModbus.Status = 1;
            }
            subModbus.Remark = this.txtRemark.Text.Trim();
            return subModbus;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lets the caller see whether construction found at least one IO module code.
        /// </summary>
        public bool HasIOModbus
        {
            get
            {
                return this.hasIOModbus;
            }
        }
    }
}
