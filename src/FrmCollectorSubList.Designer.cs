namespace RFIDApplication.Common.Helper
{
    partial class FrmCollectorSubList
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.listviewSubDevice = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnPassageReturn = new System.Windows.Forms.Button();
            this.btnSubDeviceDel = new System.Windows.Forms.Button();
            this.btnSubDeviceUpdate = new System.Windows.Forms.Button();
            this.btnSubDeviceAdd = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // listviewSubDevice
            // 
            this.listviewSubDevice.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader1});
            this.listviewSubDevice.FullRowSelect = true;
            this.listviewSubDevice.GridLines = true;
            this.listviewSubDevice.HideSelection = false;
            this.listviewSubDevice.Location = new System.Drawing.Point(17, 23);
            this.listviewSubDevice.Name = "listviewSubDevice";
            this.listviewSubDevice.Size = new System.Drawing.Size(565, 200);
            this.listviewSubDevice.TabIndex = 26;
            this.listviewSubDevice.UseCompatibleStateImageBehavior = false;
            this.listviewSubDevice.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "序号";
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "编号";
            this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader6.Width = 96;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "名称";
            this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader7.Width = 121;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "状态";
            this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader8.Width = 92;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "备注";
            this.columnHeader1.Width = 106;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnPassageReturn);
            this.groupBox1.Controls.Add(this.btnSubDeviceDel);
            this.groupBox1.Controls.Add(this.btnSubDeviceUpdate);
            this.groupBox1.Controls.Add(this.btnSubDeviceAdd);
            this.groupBox1.Controls.Add(this.listviewSubDevice);
            this.groupBox1.Location = new System.Drawing.Point(7, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(597, 276);
            this.groupBox1.TabIndex = 27;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "检测天线注册";
            // 
            // btnPassageReturn
            // 
            this.btnPassageReturn.Location = new System.Drawing.Point(499, 239);
            this.btnPassageReturn.Name = "btnPassageReturn";
            this.btnPassageReturn.Size = new System.Drawing.Size(75, 23);
            this.btnPassageReturn.TabIndex = 30;
            this.btnPassageReturn.Text = "关闭";
            this.btnPassageReturn.UseVisualStyleBackColor = true;
            this.btnPassageReturn.Click += new System.EventHandler(this.btnPassageReturn_Click);
            // 
            // btnSubDeviceDel
            // 
            this.btnSubDeviceDel.Location = new System.Drawing.Point(419, 239);
            this.btnSubDeviceDel.Name = "btnSubDeviceDel";
            this.btnSubDeviceDel.Size = new System.Drawing.Size(75, 23);
            this.btnSubDeviceDel.TabIndex = 29;
            this.btnSubDeviceDel.Text = "删除";
            this.btnSubDeviceDel.UseVisualStyleBackColor = true;
            this.btnSubDeviceDel.Click += new System.EventHandler(this.btnSubDeviceDel_Click);
            // 
            // btnSubDeviceUpdate
            // 
            this.btnSubDeviceUpdate.Location = new System.Drawing.Point(338, 239);
            this.btnSubDeviceUpdate.Name = "btnSubDeviceUpdate";
            this.btnSubDeviceUpdate.Size = new System.Drawing.Size(75, 23);
            this.btnSubDeviceUpdate.TabIndex = 28;
            this.btnSubDeviceUpdate.Text = "修改";
            this.btnSubDeviceUpdate.UseVisualStyleBackColor = true;
            this.btnSubDeviceUpdate.Click += new System.EventHandler(this.btnSubDeviceUpdate_Click);
            // 
            // btnSubDeviceAdd
            // 
            this.btnSubDeviceAdd.Location = new System.Drawing.Point(257, 239);
            this.btnSubDeviceAdd.Name = "btnSubDeviceAdd";
            this.btnSubDeviceAdd.Size = new System.Drawing.Size(75, 23);
            this.btnSubDeviceAdd.TabIndex = 27;
            this.btnSubDeviceAdd.Text = "添加";
            this.btnSubDeviceAdd.UseVisualStyleBackColor = true;
            this.btnSubDeviceAdd.Click += new System.EventHandler(this.btnSubDeviceAdd_Click);
            // 
            // FrmCollectorSubList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(617, 300);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmCollectorSubList";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "检测天线列表";
            this.Load += new System.EventHandler(this.FrmCollectorSubList_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.ListView listviewSubDevice;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnSubDeviceDel;
        private System.Windows.Forms.Button btnSubDeviceUpdate;
        private System.Windows.Forms.Button btnSubDeviceAdd;
        private System.Windows.Forms.Button btnPassageReturn;
        private System.Windows.Forms.ColumnHeader columnHeader1;
    }
}
