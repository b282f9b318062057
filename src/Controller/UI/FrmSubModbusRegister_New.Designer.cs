namespace RFIDApplication.Common.Helper.Controller.UI
{
    partial class FrmSubModbusRegister_New
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cboModbus = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cboStatus = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtRemark = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cboType = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.txtCode = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.grpParameter = new System.Windows.Forms.GroupBox();
            this.cboLinkPort = new System.Windows.Forms.ComboBox();
            this.lbLinkPort = new System.Windows.Forms.Label();
            this.pnlParameter = new System.Windows.Forms.Panel();
            this.cboBlink = new System.Windows.Forms.ComboBox();
            this.lbBlink = new System.Windows.Forms.Label();
            this.cboOn = new System.Windows.Forms.ComboBox();
            this.lbOn = new System.Windows.Forms.Label();
            this.cboAlarm = new System.Windows.Forms.ComboBox();
            this.lbAlarm = new System.Windows.Forms.Label();
            this.cboGreen = new System.Windows.Forms.ComboBox();
            this.lbGreen = new System.Windows.Forms.Label();
            this.cboYellow = new System.Windows.Forms.ComboBox();
            this.lbYellow = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.grpParameter.SuspendLayout();
            this.pnlParameter.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cboModbus);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.cboStatus);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.txtRemark);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.cboType);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txtName);
            this.groupBox1.Controls.Add(this.txtCode);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(7, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(303, 241);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "基本信息";
            // 
            // cboModbus
            // 
            this.cboModbus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboModbus.FormattingEnabled = true;
            this.cboModbus.Location = new System.Drawing.Point(94, 152);
            this.cboModbus.Name = "cboModbus";
            this.cboModbus.Size = new System.Drawing.Size(192, 20);
            this.cboModbus.TabIndex = 41;
            this.cboModbus.SelectedIndexChanged += new System.EventHandler(this.cboModbus_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 156);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 12);
            this.label5.TabIndex = 40;
            this.label5.Text = "所属IO模块：";
            // 
            // cboStatus
            // 
            this.cboStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboStatus.Enabled = false;
            this.cboStatus.FormattingEnabled = true;
            this.cboStatus.Items.AddRange(new object[] {
            "未分配",
            "已分配"});
            this.cboStatus.Location = new System.Drawing.Point(94, 120);
            this.cboStatus.Name = "cboStatus";
            this.cboStatus.Size = new System.Drawing.Size(192, 20);
            this.cboStatus.TabIndex = 39;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(44, 124);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 38;
            this.label4.Text = "状态：";
            // 
            // txtRemark
            // 
            this.txtRemark.Location = new System.Drawing.Point(94, 186);
            this.txtRemark.MaxLength = 200;
            this.txtRemark.Multiline = true;
            this.txtRemark.Name = "txtRemark";
            this.txtRemark.Size = new System.Drawing.Size(192, 44);
            this.txtRemark.TabIndex = 37;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(44, 189);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 36;
            this.label6.Text = "备注：";
            // 
            // cboType
            // 
            this.cboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboType.FormattingEnabled = true;
            this.cboType.Items.AddRange(new object[] {
            "报警灯",
            "PLC输入",
            "PLC输出"});
            this.cboType.Location = new System.Drawing.Point(94, 89);
            this.cboType.Name = "cboType";
            this.cboType.Size = new System.Drawing.Size(192, 20);
            this.cboType.TabIndex = 27;
            this.cboType.SelectedIndexChanged += new System.EventHandler(this.cboType_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(20, 93);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 26;
            this.label3.Text = "设备类型：";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(94, 56);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(192, 21);
            this.txtName.TabIndex = 19;
            // 
            // txtCode
            // 
            this.txtCode.Location = new System.Drawing.Point(94, 24);
            this.txtCode.MaxLength = 50;
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(192, 21);
            this.txtCode.TabIndex = 18;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 17;
            this.label2.Text = "设备名称：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 16;
            this.label1.Text = "设备编号：";
            // 
            // grpParameter
            // 
            this.grpParameter.Controls.Add(this.label7);
            this.grpParameter.Controls.Add(this.cboLinkPort);
            this.grpParameter.Controls.Add(this.lbLinkPort);
            this.grpParameter.Controls.Add(this.pnlParameter);
            this.grpParameter.Location = new System.Drawing.Point(7, 258);
            this.grpParameter.Name = "grpParameter";
            this.grpParameter.Size = new System.Drawing.Size(303, 203);
            this.grpParameter.TabIndex = 6;
            this.grpParameter.TabStop = false;
            this.grpParameter.Text = "参数信息";
            // 
            // cboLinkPort
            // 
            this.cboLinkPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLinkPort.FormattingEnabled = true;
            this.cboLinkPort.Location = new System.Drawing.Point(94, 19);
            this.cboLinkPort.Name = "cboLinkPort";
            this.cboLinkPort.Size = new System.Drawing.Size(192, 20);
            this.cboLinkPort.TabIndex = 31;
            this.cboLinkPort.Tag = "红灯";
            this.cboLinkPort.SelectedIndexChanged += new System.EventHandler(this.cboPort_SelectedIndexChanged);
            // 
            // lbLinkPort
            // 
            this.lbLinkPort.Location = new System.Drawing.Point(3, 23);
            this.lbLinkPort.Name = "lbLinkPort";
            this.lbLinkPort.Size = new System.Drawing.Size(82, 16);
            this.lbLinkPort.TabIndex = 27;
            this.lbLinkPort.Text = "红灯：";
            this.lbLinkPort.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pnlParameter
            // 
            this.pnlParameter.Controls.Add(this.label10);
            this.pnlParameter.Controls.Add(this.label9);
            this.pnlParameter.Controls.Add(this.label8);
            this.pnlParameter.Controls.Add(this.cboBlink);
            this.pnlParameter.Controls.Add(this.lbBlink);
            this.pnlParameter.Controls.Add(this.cboOn);
            this.pnlParameter.Controls.Add(this.lbOn);
            this.pnlParameter.Controls.Add(this.cboAlarm);
            this.pnlParameter.Controls.Add(this.lbAlarm);
            this.pnlParameter.Controls.Add(this.cboGreen);
            this.pnlParameter.Controls.Add(this.lbGreen);
            this.pnlParameter.Controls.Add(this.cboYellow);
            this.pnlParameter.Controls.Add(this.lbYellow);
            this.pnlParameter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlParameter.Location = new System.Drawing.Point(3, 40);
            this.pnlParameter.Name = "pnlParameter";
            this.pnlParameter.Size = new System.Drawing.Size(297, 160);
            this.pnlParameter.TabIndex = 0;
            this.pnlParameter.VisibleChanged += new System.EventHandler(this.pnlParameter_VisibleChanged);
            // 
            // cboBlink
            // 
            this.cboBlink.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBlink.FormattingEnabled = true;
            this.cboBlink.Location = new System.Drawing.Point(91, 129);
            this.cboBlink.Name = "cboBlink";
            this.cboBlink.Size = new System.Drawing.Size(192, 20);
            this.cboBlink.TabIndex = 41;
            this.cboBlink.Tag = "闪烁";
            this.cboBlink.SelectedIndexChanged += new System.EventHandler(this.cboPort_SelectedIndexChanged);
            // 
            // lbBlink
            // 
            this.lbBlink.AutoSize = true;
            this.lbBlink.Location = new System.Drawing.Point(41, 132);
            this.lbBlink.Name = "lbBlink";
            this.lbBlink.Size = new System.Drawing.Size(41, 12);
            this.lbBlink.TabIndex = 40;
            this.lbBlink.Text = "闪烁：";
            // 
            // cboOn
            // 
            this.cboOn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboOn.FormattingEnabled = true;
            this.cboOn.Location = new System.Drawing.Point(91, 98);
            this.cboOn.Name = "cboOn";
            this.cboOn.Size = new System.Drawing.Size(192, 20);
            this.cboOn.TabIndex = 39;
            this.cboOn.Tag = "常亮";
            this.cboOn.SelectedIndexChanged += new System.EventHandler(this.cboPort_SelectedIndexChanged);
            // 
            // lbOn
            // 
            this.lbOn.AutoSize = true;
            this.lbOn.Location = new System.Drawing.Point(41, 101);
            this.lbOn.Name = "lbOn";
            this.lbOn.Size = new System.Drawing.Size(41, 12);
            this.lbOn.TabIndex = 38;
            this.lbOn.Text = "常亮：";
            // 
            // cboAlarm
            // 
            this.cboAlarm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAlarm.FormattingEnabled = true;
            this.cboAlarm.Location = new System.Drawing.Point(91, 69);
            this.cboAlarm.Name = "cboAlarm";
            this.cboAlarm.Size = new System.Drawing.Size(192, 20);
            this.cboAlarm.TabIndex = 37;
            this.cboAlarm.Tag = "蜂鸣";
            this.cboAlarm.SelectedIndexChanged += new System.EventHandler(this.cboPort_SelectedIndexChanged);
            // 
            // lbAlarm
            // 
            this.lbAlarm.AutoSize = true;
            this.lbAlarm.Location = new System.Drawing.Point(41, 72);
            this.lbAlarm.Name = "lbAlarm";
            this.lbAlarm.Size = new System.Drawing.Size(41, 12);
            this.lbAlarm.TabIndex = 36;
            this.lbAlarm.Text = "蜂鸣：";
            // 
            // cboGreen
            // 
            this.cboGreen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGreen.FormattingEnabled = true;
            this.cboGreen.Location = new System.Drawing.Point(91, 40);
            this.cboGreen.Name = "cboGreen";
            this.cboGreen.Size = new System.Drawing.Size(192, 20);
            this.cboGreen.TabIndex = 35;
            this.cboGreen.Tag = "绿灯";
            this.cboGreen.SelectedIndexChanged += new System.EventHandler(this.cboPort_SelectedIndexChanged);
            // 
            // lbGreen
            // 
            this.lbGreen.AutoSize = true;
            this.lbGreen.Location = new System.Drawing.Point(41, 43);
            this.lbGreen.Name = "lbGreen";
            this.lbGreen.Size = new System.Drawing.Size(41, 12);
            this.lbGreen.TabIndex = 34;
            this.lbGreen.Text = "绿灯：";
            // 
            // cboYellow
            // 
            this.cboYellow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboYellow.FormattingEnabled = true;
            this.cboYellow.Location = new System.Drawing.Point(91, 11);
            this.cboYellow.Name = "cboYellow";
            this.cboYellow.Size = new System.Drawing.Size(192, 20);
            this.cboYellow.TabIndex = 33;
            this.cboYellow.Tag = "黄灯";
            this.cboYellow.SelectedIndexChanged += new System.EventHandler(this.cboPort_SelectedIndexChanged);
            // 
            // lbYellow
            // 
            this.lbYellow.AutoSize = true;
            this.lbYellow.Location = new System.Drawing.Point(41, 14);
            this.lbYellow.Name = "lbYellow";
            this.lbYellow.Size = new System.Drawing.Size(41, 12);
            this.lbYellow.TabIndex = 32;
            this.lbYellow.Text = "黄灯：";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(232, 469);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(151, 469);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 8;
            this.btnAdd.Text = "添加";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.Red;
            this.label7.Location = new System.Drawing.Point(286, 25);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(11, 12);
            this.label7.TabIndex = 32;
            this.label7.Text = "*";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.Color.Red;
            this.label8.Location = new System.Drawing.Point(282, 75);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(11, 12);
            this.label8.TabIndex = 42;
            this.label8.Text = "*";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.ForeColor = System.Drawing.Color.Red;
            this.label9.Location = new System.Drawing.Point(283, 45);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(11, 12);
            this.label9.TabIndex = 43;
            this.label9.Text = "*";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ForeColor = System.Drawing.Color.Red;
            this.label10.Location = new System.Drawing.Point(283, 17);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(11, 12);
            this.label10.TabIndex = 44;
            this.label10.Text = "*";
            // 
            // FrmSubModbusRegister_New
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(319, 505);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.grpParameter);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSubModbusRegister_New";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "添加IO子设备";
            this.Shown += new System.EventHandler(this.FrmSubModbusRegister_New_Shown);
            this.Load += new System.EventHandler(this.FrmSubModbusRegister_New_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.grpParameter.ResumeLayout(false);
            this.grpParameter.PerformLayout();
            this.pnlParameter.ResumeLayout(false);
            this.pnlParameter.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cboModbus;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cboStatus;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtRemark;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cboType;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.TextBox txtCode;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox grpParameter;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Label lbLinkPort;
        private System.Windows.Forms.ComboBox cboLinkPort;
        private System.Windows.Forms.Panel pnlParameter;
        private System.Windows.Forms.ComboBox cboYellow;
        private System.Windows.Forms.Label lbYellow;
        private System.Windows.Forms.ComboBox cboAlarm;
        private System.Windows.Forms.Label lbAlarm;
        private System.Windows.Forms.ComboBox cboGreen;
        private System.Windows.Forms.Label lbGreen;
        private System.Windows.Forms.ComboBox cboOn;
        private System.Windows.Forms.Label lbOn;
        private System.Windows.Forms.ComboBox cboBlink;
        private System.Windows.Forms.Label lbBlink;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
    }
}
