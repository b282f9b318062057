namespace RFIDApplication.Common.Helper
{
    partial class FrmCollectorList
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
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.btnDeviceReturn = new System.Windows.Forms.Button();
            this.btnDeviceDel = new System.Windows.Forms.Button();
            this.btnDeviceUpdate = new System.Windows.Forms.Button();
            this.btnDeviceAdd = new System.Windows.Forms.Button();
            this.listviewDevice = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnPassageReturn = new System.Windows.Forms.Button();
            this.btnDel = new System.Windows.Forms.Button();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "序号";
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "设备编号";
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader2.Width = 130;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "设备名称";
            this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader3.Width = 200;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "状态";
            this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader5.Width = 100;
            // 
            // btnDeviceReturn
            // 
            this.btnDeviceReturn.Location = new System.Drawing.Point(525, 278);
            this.btnDeviceReturn.Name = "btnDeviceReturn";
            this.btnDeviceReturn.Size = new System.Drawing.Size(75, 23);
            this.btnDeviceReturn.TabIndex = 22;
            this.btnDeviceReturn.Text = "关闭";
            this.btnDeviceReturn.UseVisualStyleBackColor = true;
            // 
            // btnDeviceDel
            // 
            this.btnDeviceDel.Location = new System.Drawing.Point(435, 278);
            this.btnDeviceDel.Name = "btnDeviceDel";
            this.btnDeviceDel.Size = new System.Drawing.Size(75, 23);
            this.btnDeviceDel.TabIndex = 21;
            this.btnDeviceDel.Text = "删除";
            this.btnDeviceDel.UseVisualStyleBackColor = true;
            // 
            // btnDeviceUpdate
            // 
            this.btnDeviceUpdate.Location = new System.Drawing.Point(345, 278);
            this.btnDeviceUpdate.Name = "btnDeviceUpdate";
            this.btnDeviceUpdate.Size = new System.Drawing.Size(75, 23);
            this.btnDeviceUpdate.TabIndex = 2;
            this.btnDeviceUpdate.Text = "修改";
            this.btnDeviceUpdate.UseVisualStyleBackColor = true;
            // 
            // btnDeviceAdd
            // 
            this.btnDeviceAdd.Location = new System.Drawing.Point(255, 278);
            this.btnDeviceAdd.Name = "btnDeviceAdd";
            this.btnDeviceAdd.Size = new System.Drawing.Size(75, 23);
            this.btnDeviceAdd.TabIndex = 1;
            this.btnDeviceAdd.Text = "添加";
            this.btnDeviceAdd.UseVisualStyleBackColor = true;
            // 
            // listviewDevice
            // 
            this.listviewDevice.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader9});
            this.listviewDevice.FullRowSelect = true;
            this.listviewDevice.GridLines = true;
            this.listviewDevice.HideSelection = false;
            this.listviewDevice.Location = new System.Drawing.Point(17, 23);
            this.listviewDevice.Name = "listviewDevice";
            this.listviewDevice.Size = new System.Drawing.Size(565, 200);
            this.listviewDevice.TabIndex = 24;
            this.listviewDevice.UseCompatibleStateImageBehavior = false;
            this.listviewDevice.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "序号";
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "编号";
            this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader6.Width = 107;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "名称";
            this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader7.Width = 109;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "状态";
            this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader8.Width = 101;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "备注";
            this.columnHeader9.Width = 98;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnPassageReturn);
            this.groupBox1.Controls.Add(this.btnDel);
            this.groupBox1.Controls.Add(this.btnUpdate);
            this.groupBox1.Controls.Add(this.btnAdd);
            this.groupBox1.Controls.Add(this.listviewDevice);
            this.groupBox1.Location = new System.Drawing.Point(7, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(597, 276);
            this.groupBox1.TabIndex = 25;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "读写器设备注册";
            // 
            // btnPassageReturn
            // 
            this.btnPassageReturn.Location = new System.Drawing.Point(499, 239);
            this.btnPassageReturn.Name = "btnPassageReturn";
            this.btnPassageReturn.Size = new System.Drawing.Size(75, 23);
            this.btnPassageReturn.TabIndex = 28;
            this.btnPassageReturn.Text = "关闭";
            this.btnPassageReturn.UseVisualStyleBackColor = true;
            this.btnPassageReturn.Click += new System.EventHandler(this.btnPassageReturn_Click);
            // 
            // btnDel
            // 
            this.btnDel.Location = new System.Drawing.Point(419, 239);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(75, 23);
            this.btnDel.TabIndex = 27;
            this.btnDel.Text = "删除";
            this.btnDel.UseVisualStyleBackColor = true;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(338, 239);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(75, 23);
            this.btnUpdate.TabIndex = 26;
            this.btnUpdate.Text = "修改";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(257, 239);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 25;
            this.btnAdd.Text = "添加";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // FrmCollectorList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(617, 300);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmCollectorList";
            this.ShowInTaskbar = false;
            this.Text = "电子标签读写器设备列表";
            this.Load += new System.EventHandler(this.FrmCollectorList_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.Button btnDeviceReturn;
        private System.Windows.Forms.Button btnDeviceDel;
        private System.Windows.Forms.Button btnDeviceUpdate;
        private System.Windows.Forms.Button btnDeviceAdd;
        private System.Windows.Forms.ListView listviewDevice;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnDel;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnPassageReturn;
        private System.Windows.Forms.ColumnHeader columnHeader9;
    }
}
