/*
 * Shows a fixed-size modal picker listing IO ports, with position, code and name in each row, and
 * lets the user choose one. The constructor fills the list before the form is shown. Double-click
 * and the OK button both run btnOK_Click, which stores the chosen position in SelectedIOName and
 * closes with DialogResult.OK. Callers should read SelectedIOName only after an OK result, because
 * Cancel closes without setting it and it stays null.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using RFIDApplication.Common.Helper.Controller.Helper;

namespace RFIDApplication.Common.Helper.Controller.UI
{
    /// <summary>
    /// 选择未分配的IO端口（ioTypeFlag："1" 输出，"0" 输入）
    /// </summary>
    public class PortSelect : Form
    {
        private System.ComponentModel.IContainer components = null;
        private ListView lvPort;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private Button btnOK;
        private Button btnCancel;

        private string selectedIOName;
        /// <summary>
        /// 选中端口："端口位置;"
        /// </summary>
        public string SelectedIOName
        {
            get { return selectedIOName; }
        }

        public PortSelect(string ioTypeFlag)
        {
            InitializeComponent();
            try
            {
                // Only the first table of the returned set is read. If the query throws, the error
                // is shown and the list stays empty, but the dialog still opens.
                DataSet ds = UICommon.GetIOPorts("0", ioTypeFlag);
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    ListViewItem lvi = new ListViewItem(row["POSITION"].ToString());
                    lvi.SubItems.Add(row["CODE"].ToString());
                    lvi.SubItems.Add(row["NAME"].ToString());
                    lvPort.Items.Add(lvi);
                }
            }
            catch (Exception ex)
            {
                MessageHelper.MsgError(ex.Message);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (lvPort.SelectedItems.Count == 0)
            {
                MessageHelper.MsgInfo("请选择端口！");
                return;
            }
            // Only the first column is used, with a semicolon appended. For example, a row whose
            // position reads P3 yields "P3;".
            selectedIOName = lvPort.SelectedItems[0].Text + ";";
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // A modal form closed with no DialogResult set reports Cancel to its caller.
            this.Close();
        }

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
            this.lvPort = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lvPort
            // 
            this.lvPort.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.lvPort.FullRowSelect = true;
            this.lvPort.GridLines = true;
            this.lvPort.HideSelection = false;
            this.lvPort.Location = new System.Drawing.Point(12, 12);
            this.lvPort.MultiSelect = false;
            this.lvPort.Name = "lvPort";
            this.lvPort.Size = new System.Drawing.Size(280, 200);
            this.lvPort.TabIndex = 0;
            this.lvPort.UseCompatibleStateImageBehavior = false;
            this.lvPort.View = System.Windows.Forms.View.Details;
            this.lvPort.DoubleClick += new System.EventHandler(this.btnOK_Click);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "端口位置";
            this.columnHeader1.Width = 80;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "端口编号";
            this.columnHeader2.Width = 80;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "端口名称";
            this.columnHeader3.Width = 100;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(136, 224);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(217, 224);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // PortSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(304, 259);
            this.Controls.Add(this.lvPort);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PortSelect";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "选择IO端口";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
