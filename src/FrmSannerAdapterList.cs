/*
 * Provides one shared window that lists registered reader devices and detection antennas on two
 * tabs and lets the user add, edit and delete them. GetInstance hands out the form, and the caller
 * sets strCon before it loads, because both list loaders build their registers from it when the
 * Load event fires. Each row keeps its database ID in Tag: the edit buttons pass that ID to the
 * register dialog, and the delete buttons parse it to an int. After a dialog returns OK or a
 * delete succeeds, only the affected list is reloaded and an entry is written to the shared
 * logger.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using RFIDApplication.Common;
using Dorvilix.Commerce.Comlib;


namespace RFIDApplication.Common.Helper
{
    public class FrmSannerAdapterList : Form
    {
        /// <summary>
        /// Caps how many reader devices the add button allows, counted from the rows currently
        /// shown in listviewDevice; a value of 0 turns the cap off, and antennas have no cap at
        /// all.
        /// </summary>
        public static int MaxRegCount = 1;//设备最大注册数

        /// <summary>
        /// Reused by GetInstance until it is null or disposed, at which point a fresh form replaces
        /// it.
        /// </summary>
        private static FrmSannerAdapterList INSTANCE;//当前类的实例
        /// <summary>
        /// Static and set only when a new instance is constructed, so a GetInstance call that
        /// reuses a live form keeps the earlier logger and ignores the one passed in.
        /// </summary>
        private static Dorvilix.Commerce.Comlib.Logger log;
        private string _strCon;
        private IContainer components;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private GroupBox groupBox1;
        private Button btnDeviceAdd;
        private Button btnDeviceUpdate;
        private Button btnSubDeviceUpdate;
        private Button btnSubDeviceAdd;
        private Button btnDeviceReturn;
        private Button btnDeviceDel;
        private Button btnSubDeviceReturn;
        private Button btnSubDeviceDel;
        private ListView listviewDevice;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader5;
        private ListView listviewSubDevice;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader8;
        private ColumnHeader columnHeader7;

        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        public string strCon
        {
            // Read by both list loaders and handed to every register dialog, so it has to be set
            // before the form is shown, since Load reads it straight away.
            set { _strCon = value; }
            get { return _strCon; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="logger">日志写对象</param>
        private FrmSannerAdapterList(Dorvilix.Commerce.Comlib.Logger logger)
        {
            // The constructor is private, so every instance comes from GetInstance.
            log = logger;
            this.InitializeComponent();
        }

        /// <summary>
        /// 得到当前类的唯一实例
        /// </summary>
        /// <param name="logger">当前日志处理对象</param>
        /// <returns>实例</returns>
        public static FrmSannerAdapterList GetInstance(Dorvilix.Commerce.Comlib.Logger logger)
        {
            // A form shown with Show is disposed when the user closes it and cannot be shown
            // again, so the IsDisposed check builds a new one in that case.
            if (INSTANCE == null || INSTANCE.IsDisposed)
            {
                INSTANCE = new FrmSannerAdapterList(logger);
            }
            return INSTANCE;
        }

        private void FrmSannerAdapterList_Load(object sender, EventArgs e)
        {
            // Runs on the Load event of each new instance and fills both lists from the database
            // through strCon.
            LoadDeviceList();
            LoadSubDeviceList();
        }

        #region 显示所有扫描器设备信息

        /// <summary>
        /// 显示所有扫描器设备信息
        /// </summary>
        private void LoadDeviceList()
        {
            // Clearing first keeps a reload after an add, edit or delete from appending duplicate
            // rows.
            this.listviewDevice.Items.Clear();
            ScannerAdapterRegister scanRegister = new ScannerAdapterRegister(this.strCon);
            DataSet ds = scanRegister.GetList();

            int iCount = 1;
            // Only the first table of the returned DataSet is read.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                ListViewItem item = new ListViewItem();
                // Rows are numbered from 1 in display order, so three rows show 1, 2 and 3; this
                // number is not the database ID, which goes to Tag instead.
                item.Text = iCount.ToString();
                item.SubItems.Add(dr["SAG_COMPO_CODE"].ToString());
                item.SubItems.Add(dr["SAG_COMPO_NAME"].ToString());
                // A state value of "1" shows as enabled, and any other value, including an empty
                // one, shows as disabled.
                item.SubItems.Add(dr["SAG_STATE"].ToString() == "1" ? "启用" : "停用");
                // The ID is kept as text: the edit path passes it on as a string, and the delete
                // path parses it with int.Parse.
                item.Tag = dr["SAG_ID"].ToString();
                this.listviewDevice.Items.Add(item);
                iCount += 1;
            }
        }

        #endregion

        #region 显示所有检测天线信息

        /// <summary>
        /// 显示所有检测天线信息
        /// </summary>
        private void LoadSubDeviceList()
        {
            // Follows the same pattern as LoadDeviceList but for antennas, filling the code, name
            // and state columns.
            this.listviewSubDevice.Items.Clear();
            ScannerSubAdapterRegister scanRegister = new ScannerSubAdapterRegister(this.strCon);
            DataSet ds = scanRegister.GetList();

            int iCount = 1;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                ListViewItem item = new ListViewItem();
                item.Text = iCount.ToString();
                item.SubItems.Add(dr["SAI_CODE"].ToString());
                item.SubItems.Add(dr["SAI_SUBCOLLECTER_NAME"].ToString());
                item.SubItems.Add(dr["SAI_STATE"].ToString() == "1" ? "启用" : "停用");
                item.Tag = dr["SAI_ID"].ToString();
                this.listviewSubDevice.Items.Add(item);
                iCount += 1;
            }
        }

        #endregion

        #region 添加电子标签读写器设备

        /// <summary>
        /// 添加电子标签读写器设备
        /// </summary>
        private void btnDeviceAdd_Click(object sender, EventArgs e)
        {
            // With MaxRegCount 1 and one device listed, 1 >= 1 and the add is refused; with
            // MaxRegCount 0 the check is skipped and any number of devices may be added.
            if (MaxRegCount != 0)
                if (this.listviewDevice.Items.Count >= MaxRegCount)
                {
                    MessageHelper.MsgInfo("最多允许注册" + MaxRegCount + "个设备，请删除设备后再注册。");
                    return;
                }
            using (FrmScannerRegister frm = new FrmScannerRegister())
            {
                frm.strSqlConnectin = this.strCon;
                // The list is reloaded and the action logged only when the dialog reports OK, so
                // cancelling leaves everything as it was.
                if (DialogResult.OK == frm.ShowDialog())
                {
                    LoadDeviceList();
                    log.Info("添加电子标签读写器");
                }
            }
        }

        #endregion

        #region 修改电子标签读写器

        /// <summary>
        /// 修改电子标签读写器
        /// </summary>
        private void btnDeviceUpdate_Click(object sender, EventArgs e)
        {
            // An empty list returns without a message, while a list with rows but no selection
            // asks the user to pick one; only the first selected item is used.
            if (this.listviewDevice.Items.Count == 0)
            {
                return;
            }
            if (this.listviewDevice.SelectedItems.Count == 0)
            {
                MessageHelper.MsgInfo("请先选择您要修改的记录！");
                return;
            }

            string id = this.listviewDevice.SelectedItems[0].Tag.ToString();
            // The constructor overload that takes an ID opens the dialog for that record, while
            // the add path uses the parameterless one.
            using (FrmScannerRegister frm = new FrmScannerRegister(id))
            {
                frm.strSqlConnectin = this.strCon;
                if (DialogResult.OK == frm.ShowDialog())
                {
                    LoadDeviceList();
                    log.Info("修改电子标签读写器");
                }
            }
        }

        #endregion

        #region 添加天线读写器

        /// <summary>
        /// 添加天线读写器
        /// </summary>
        private void btnSubDeviceAdd_Click(object sender, EventArgs e)
        {
            // No registration cap applies here, unlike in btnDeviceAdd_Click.
            using (FrmScannerSubRegister frm = new FrmScannerSubRegister())
            {
                frm.strSqlConnectin = this.strCon;
                if (DialogResult.OK == frm.ShowDialog())
                {
                    LoadSubDeviceList();
                    log.Info("添加检测天线");
                }
            }
        }

        #endregion

        #region 修改天线读写器

        /// <summary>
        /// 修改天线读写器
        /// </summary>
        private void btnSubDeviceUpdate_Click(object sender, EventArgs e)
        {
            if (this.listviewSubDevice.Items.Count == 0)
            {
                return;
            }
            if (this.listviewSubDevice.SelectedItems.Count == 0)
            {
                MessageHelper.MsgInfo("请先选择您要修改的记录！");
                return;
            }

            string id = this.listviewSubDevice.SelectedItems[0].Tag.ToString();
            using (FrmScannerSubRegister frm = new FrmScannerSubRegister(id))
            {
                frm.strSqlConnectin = this.strCon;
                if (DialogResult.OK == frm.ShowDialog())
                {
                    LoadSubDeviceList();
                    log.Info("修改检测天线");
                }
            }
        }

        #endregion

        #region 删除电子标签读写器设备

        /// <summary>
        /// 删除电子标签读写器设备
        /// </summary>
        private void btnDeviceDel_Click(object sender, EventArgs e)
        {
            try
            {
                // The try block also covers int.Parse and the database calls, so a bad Tag or a
                // failing query ends in an error message and an error log entry.
                if (this.listviewDevice.Items.Count == 0)
                {
                    return;
                }
                if (this.listviewDevice.SelectedItems.Count == 0)
                {
                    MessageHelper.MsgInfo("请先选择您要删除的记录！");
                    return;
                }

                if (MessageHelper.Question("确实要删除该设备吗？") == DialogResult.Yes)
                {
                    ScannerAdapterRegister srRegister = new ScannerAdapterRegister(this.strCon);
                    int deviceId = int.Parse(this.listviewDevice.SelectedItems[0].Tag.ToString());
                    ScannerSubAdapterRegister ssRegister = new ScannerSubAdapterRegister(this.strCon);
                    // Any antenna whose collector ID equals this device's ID blocks the delete, so
                    // its antennas have to be removed first on the other tab.
                    DataSet ds = ssRegister.GetList(" where SAI_COLLECTER_ID=" + deviceId);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        MessageHelper.MsgError("此设备存在关联天线，不允许删除！");
                        return;
                    }

                    // Only the device list is reloaded, since a device that still has antennas
                    // never reaches this point.
                    srRegister.Delete(deviceId);
                    MessageHelper.MsgInfo("删除成功！");
                    this.LoadDeviceList();
                    log.Info("删除电子标签读写器设备");
                }
            }
            catch (Exception ex)
            {
                MessageHelper.MsgError(ex.Message);
                log.Error("删除电子标签读写器设备时出现错误:" + ex.ToString());
            }
        }

        #endregion

        #region 删除天线读写器设备

        /// <summary>
        /// 删除天线读写器设备
        /// </summary>
        private void btnSubDeviceDel_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.listviewSubDevice.Items.Count == 0)
                {
                    return;
                }
                if (this.listviewSubDevice.SelectedItems.Count == 0)
                {
                    MessageHelper.MsgInfo("请先选择您要删除的记录！");
                    return;
                }

                if (MessageHelper.Question("确实要删除该设备吗？") == DialogResult.Yes)
                {
                    ScannerSubAdapterRegister ssRegister = new ScannerSubAdapterRegister(this.strCon);
                    // Antennas are deleted without any dependency check, and a Tag that cannot be
                    // parsed falls through to the catch block.
                    ssRegister.Delete(int.Parse(this.listviewSubDevice.SelectedItems[0].Tag.ToString()));
                    MessageHelper.MsgInfo("删除成功！");
                    this.LoadSubDeviceList();
                    log.Info("删除检测天线");
                }
            }
            catch (Exception ex)
            {
                MessageHelper.MsgError(ex.Message);
                log.Error("删除检测天线时出现错误:" + ex.ToString());
            }
        }

        #endregion

        #region 关闭

        /// <summary>
        /// 关闭
        /// </summary>
        private void btnSubDeviceReturn_Click(object sender, EventArgs e)
        {
            // The close button on either tab closes the whole form, not just that tab.
            this.Close();
        }

        /// <summary>
        /// 关闭
        /// </summary>
        private void btnDeviceReturn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds two tabs with matching layouts, each holding a four-column details list and add,
        /// edit, delete and close buttons, then wires every button's Click event and the form's
        /// Load event. HideSelection is false so the selected row stays visible after focus moves
        /// to a button, and layout stays suspended until all controls are added.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.listviewDevice = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader5 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.btnDeviceReturn = new System.Windows.Forms.Button();
            this.btnDeviceDel = new System.Windows.Forms.Button();
            this.btnDeviceUpdate = new System.Windows.Forms.Button();
            this.btnDeviceAdd = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.listviewSubDevice = new System.Windows.Forms.ListView();
            this.columnHeader4 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader7 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader6 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader8 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.btnSubDeviceReturn = new System.Windows.Forms.Button();
            this.btnSubDeviceDel = new System.Windows.Forms.Button();
            this.btnSubDeviceUpdate = new System.Windows.Forms.Button();
            this.btnSubDeviceAdd = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(17, 20);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(634, 340);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.listviewDevice);
            this.tabPage1.Controls.Add(this.btnDeviceReturn);
            this.tabPage1.Controls.Add(this.btnDeviceDel);
            this.tabPage1.Controls.Add(this.btnDeviceUpdate);
            this.tabPage1.Controls.Add(this.btnDeviceAdd);
            this.tabPage1.Location = new System.Drawing.Point(4, 21);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(626, 315);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "读写器设备列表";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // listviewDevice
            // 
            this.listviewDevice.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader5});
            this.listviewDevice.FullRowSelect = true;
            this.listviewDevice.GridLines = true;
            this.listviewDevice.HideSelection = false;
            this.listviewDevice.Location = new System.Drawing.Point(15, 23);
            this.listviewDevice.Name = "listviewDevice";
            this.listviewDevice.Size = new System.Drawing.Size(589, 240);
            this.listviewDevice.TabIndex = 23;
            this.listviewDevice.UseCompatibleStateImageBehavior = false;
            this.listviewDevice.View = System.Windows.Forms.View.Details;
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
            this.columnHeader5.Text = "启用状态";
            this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader5.Width = 80;
            // 
            // btnDeviceReturn
            // 
            this.btnDeviceReturn.Location = new System.Drawing.Point(525, 278);
            this.btnDeviceReturn.Name = "btnDeviceReturn";
            this.btnDeviceReturn.Size = new System.Drawing.Size(75, 23);
            this.btnDeviceReturn.TabIndex = 22;
            this.btnDeviceReturn.Text = "关闭";
            this.btnDeviceReturn.UseVisualStyleBackColor = true;
            this.btnDeviceReturn.Click += new System.EventHandler(this.btnDeviceReturn_Click);
            // 
            // btnDeviceDel
            // 
            this.btnDeviceDel.Location = new System.Drawing.Point(435, 278);
            this.btnDeviceDel.Name = "btnDeviceDel";
            this.btnDeviceDel.Size = new System.Drawing.Size(75, 23);
            this.btnDeviceDel.TabIndex = 21;
            this.btnDeviceDel.Text = "删除";
            this.btnDeviceDel.UseVisualStyleBackColor = true;
            this.btnDeviceDel.Click += new System.EventHandler(this.btnDeviceDel_Click);
            // 
            // btnDeviceUpdate
            // 
            this.btnDeviceUpdate.Location = new System.Drawing.Point(345, 278);
            this.btnDeviceUpdate.Name = "btnDeviceUpdate";
            this.btnDeviceUpdate.Size = new System.Drawing.Size(75, 23);
            this.btnDeviceUpdate.TabIndex = 2;
            this.btnDeviceUpdate.Text = "修改";
            this.btnDeviceUpdate.UseVisualStyleBackColor = true;
            this.btnDeviceUpdate.Click += new System.EventHandler(this.btnDeviceUpdate_Click);
            // 
            // btnDeviceAdd
            // 
            this.btnDeviceAdd.Location = new System.Drawing.Point(255, 278);
            this.btnDeviceAdd.Name = "btnDeviceAdd";
            this.btnDeviceAdd.Size = new System.Drawing.Size(75, 23);
            this.btnDeviceAdd.TabIndex = 1;
            this.btnDeviceAdd.Text = "添加";
            this.btnDeviceAdd.UseVisualStyleBackColor = true;
            this.btnDeviceAdd.Click += new System.EventHandler(this.btnDeviceAdd_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.listviewSubDevice);
            this.tabPage2.Controls.Add(this.btnSubDeviceReturn);
            this.tabPage2.Controls.Add(this.btnSubDeviceDel);
            this.tabPage2.Controls.Add(this.btnSubDeviceUpdate);
            this.tabPage2.Controls.Add(this.btnSubDeviceAdd);
            this.tabPage2.Location = new System.Drawing.Point(4, 21);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(626, 315);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "检测天线列表";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // listviewSubDevice
            // 
            this.listviewSubDevice.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader7,
            this.columnHeader6,
            this.columnHeader8});
            this.listviewSubDevice.FullRowSelect = true;
            this.listviewSubDevice.GridLines = true;
            this.listviewSubDevice.HideSelection = false;
            this.listviewSubDevice.Location = new System.Drawing.Point(15, 23);
            this.listviewSubDevice.Name = "listviewSubDevice";
            this.listviewSubDevice.Size = new System.Drawing.Size(589, 240);
            this.listviewSubDevice.TabIndex = 25;
            this.listviewSubDevice.UseCompatibleStateImageBehavior = false;
            this.listviewSubDevice.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "序号";
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "设备编号";
            this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader7.Width = 130;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "设备名称";
            this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader6.Width = 200;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "启用状态";
            this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader8.Width = 80;
            // 
            // btnSubDeviceReturn
            // 
            this.btnSubDeviceReturn.Location = new System.Drawing.Point(528, 278);
            this.btnSubDeviceReturn.Name = "btnSubDeviceReturn";
            this.btnSubDeviceReturn.Size = new System.Drawing.Size(75, 23);
            this.btnSubDeviceReturn.TabIndex = 24;
            this.btnSubDeviceReturn.Text = "关闭";
            this.btnSubDeviceReturn.UseVisualStyleBackColor = true;
            this.btnSubDeviceReturn.Click += new System.EventHandler(this.btnSubDeviceReturn_Click);
            // 
            // btnSubDeviceDel
            // 
            this.btnSubDeviceDel.Location = new System.Drawing.Point(437, 278);
            this.btnSubDeviceDel.Name = "btnSubDeviceDel";
            this.btnSubDeviceDel.Size = new System.Drawing.Size(75, 23);
            this.btnSubDeviceDel.TabIndex = 23;
            this.btnSubDeviceDel.Text = "删除";
            this.btnSubDeviceDel.UseVisualStyleBackColor = true;
            this.btnSubDeviceDel.Click += new System.EventHandler(this.btnSubDeviceDel_Click);
            // 
            // btnSubDeviceUpdate
            // 
            this.btnSubDeviceUpdate.Location = new System.Drawing.Point(346, 278);
            this.btnSubDeviceUpdate.Name = "btnSubDeviceUpdate";
            this.btnSubDeviceUpdate.Size = new System.Drawing.Size(75, 23);
            this.btnSubDeviceUpdate.TabIndex = 4;
            this.btnSubDeviceUpdate.Text = "修改";
            this.btnSubDeviceUpdate.UseVisualStyleBackColor = true;
            this.btnSubDeviceUpdate.Click += new System.EventHandler(this.btnSubDeviceUpdate_Click);
            // 
            // btnSubDeviceAdd
            // 
            this.btnSubDeviceAdd.Location = new System.Drawing.Point(255, 278);
            this.btnSubDeviceAdd.Name = "btnSubDeviceAdd";
            this.btnSubDeviceAdd.Size = new System.Drawing.Size(75, 23);
            this.btnSubDeviceAdd.TabIndex = 3;
            this.btnSubDeviceAdd.Text = "添加";
            this.btnSubDeviceAdd.UseVisualStyleBackColor = true;
            this.btnSubDeviceAdd.Click += new System.EventHandler(this.btnSubDeviceAdd_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tabControl1);
            this.groupBox1.Location = new System.Drawing.Point(7, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(657, 375);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "电子标签设备信息列表";
            // 
            // FrmSannerAdapterList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(676, 402);
            this.Controls.Add(this.groupBox1);
            this.Name = "FrmSannerAdapterList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "电子标签设备注册";
            this.Load += new System.EventHandler(this.FrmSannerAdapterList_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
