/*
 * Shows all registered controllers in a list view and lets the user add, modify or delete one,
 * passing data work to ControllerRegister and data entry to FrmControllerRegister dialogs. The
 * constructor stores the connection string both locally and in ControllerRegister's static field
 * before loading the list. Each add, modify or delete reloads the list afterwards. Delete is
 * allowed only for rows shown as disabled that have no subcontrollers, and modify is refused for
 * codes found in the ControllerCodes lists supplied by the caller. GetInstance keeps one shared
 * form instance.
 */
namespace RFIDApplication.Common.Helper.Controller.UI
{
    using RFIDApplication.Common.Helper;
    using RFIDApplication.Common.Helper.Controller.Bussiness;
    using Dorvilix.Commerce.Comlib;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class FrmControllerRegisterManager : Form
    {
        /// <summary>
        /// Holds ArrayLists of controller codes that count as in use. It stays null until
        /// ControllerCodes is set, and while it is null no modify check is made.
        /// </summary>
        private ArrayList _controllerCodes;
        private string _connstring;
        private Button btnAdd;
        private Button btnDelete;
        private Button btnModify;
        private Button btnReturn;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private IContainer components;
        private static FrmControllerRegisterManager _manager;
        private static Logger _log;
        private GroupBox groupBox1;
        private ListView listviewPassage;

        public FrmControllerRegisterManager(string connstr)
        {
            this.InitializeComponent();
            this._connstring = connstr;
            // Must come before AddInforToList, because Query reads this static string.
            ControllerRegister.ConnString = connstr;
            this.AddInforToList();
        }

        /// <summary>
        /// Rebuilds the list from scratch. Sub-item positions matter elsewhere: 0 is the running
        /// number, 1 the code, 2 the name, 3 the parameter, 4 the state label and 5 the remark. The
        /// delete and modify handlers read positions 1 and 4.
        /// </summary>
        private void AddInforToList()
        {
            this.listviewPassage.Items.Clear();
            DataSet ds = ControllerRegister.Query("", "");
            if (ds != null)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ListViewItem item = new ListViewItem();
                    // Running numbers start at 1, so the third row shows 3 regardless of its
                    // stored code.
                    item.Text = (i + 1).ToString();
                    item.SubItems.Add(ds.Tables[0].Rows[i]["CR_CODE"].ToString());
                    item.SubItems.Add(ds.Tables[0].Rows[i]["CR_NAME"].ToString());
                    item.SubItems.Add(ds.Tables[0].Rows[i]["CR_COMM_PARAM"].ToString());
                    // Only a stored state of exactly "1" shows the enabled label; any other value,
                    // including empty or null, shows disabled.
                    if (ds.Tables[0].Rows[i]["CR_STATE"].ToString() == "1")
                    {
                        item.SubItems.Add("启用");
                    }
                    else
                    {
                        item.SubItems.Add("停用");
                    }
                    item.SubItems.Add(ds.Tables[0].Rows[i]["CR_REMARK"].ToString());
                    this.listviewPassage.Items.Add(item);
                }
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            FrmControllerRegister register = new FrmControllerRegister(this._connstring);
            register.Text = "添加反馈器";
            register.ShowDialog();
            // Reloads after the modal dialog closes, whether or not anything was saved.
            this.AddInforToList();
        }

        /// <summary>
        /// Checks run in order, and the first failing one stops the delete. A selection must exist,
        /// the row must not show the enabled label, and no subcontroller may reference the code.
        /// Errors from the data layer are shown as messages instead of propagating.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.listviewPassage.SelectedItems.Count == 0)
                {
                    MessageHelper.MsgInfo("请选择您要删除的反馈器设备！");
                }
                else if (this.listviewPassage.SelectedItems[0].SubItems[4].Text.Trim().Equals("启用"))
                {
                    MessageHelper.MsgError("该设备处于启用状态，不能删除！！！");
                }
                else if (ControllerRegister.IsUsedController(this.listviewPassage.SelectedItems[0].SubItems[1].Text.Trim()))
                {
                    MessageHelper.MsgError("该反馈器存在子设备，不能删除！！！");
                }
                else if (MessageHelper.Question("确实要删除该反馈器器吗？") == DialogResult.Yes)
                {
                    // Only the first selected row is deleted, even if several are selected.
                    ControllerRegister.Delete(this.listviewPassage.SelectedItems[0].SubItems[1].Text.Trim());
                    this.AddInforToList();
                    MessageHelper.MsgInfo("删除反馈器成功！");
                }
            }
            catch (Exception ex)
            {
                MessageHelper.MsgError(ex.Message);
            }
        }

        private void btnModify_Click(object sender, EventArgs e)
        {
            if (this.listviewPassage.SelectedItems.Count == 0)
            {
                MessageHelper.MsgInfo("请选择您要修改的反馈器！");
            }
            else
            {
                if (this._controllerCodes != null)
                {
                    foreach (ArrayList list in this._controllerCodes)
                    {
                        // Matches the untrimmed code text against each inner list with Contains,
                        // so the entries must be strings equal to the displayed code.
                        if (list.Contains(this.listviewPassage.SelectedItems[0].SubItems[1].Text))
                        {
                            MessageHelper.MsgError("该反馈器正在使用中，不能修改！");
                            return;
                        }
                    }
                }
                // This overload takes the selected code, unlike the add handler's overload, which
                // takes only the connection string.
                FrmControllerRegister register = new FrmControllerRegister(this.listviewPassage.SelectedItems[0].SubItems[1].Text, this._connstring);
                register.Text = "修改反馈器";
                register.ShowDialog();
                this.AddInforToList();
            }
        }

        private void btnReturn_Click(object sender, EventArgs e)
        {
            base.Close();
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
        /// Returns the single cached form, creating it on the first call. Later calls ignore their
        /// connection string. The logger is taken from the first call that passes a non-null one.
        /// </summary>
        public static FrmControllerRegisterManager GetInstance(string sqlconnectstring, Logger log)
        {
            if (_log == null)
            {
                _log = log;
            }
            if (_manager == null)
            {
                return (_manager = new FrmControllerRegisterManager(sqlconnectstring));
            }
            return _manager;
        }

        /// <summary>
        /// Creates the buttons, group box and list view, and wires the four button Click handlers.
        /// It adds the column headers in the same order as the sub-items written by AddInforToList,
        /// which is why columnHeader5 comes before columnHeader4.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnModify = new Button();
            this.btnReturn = new Button();
            this.btnDelete = new Button();
            this.btnAdd = new Button();
            this.groupBox1 = new GroupBox();
            this.listviewPassage = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader5 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.columnHeader6 = new ColumnHeader();
            this.groupBox1.SuspendLayout();
            base.SuspendLayout();
            this.btnModify.Location = new Point(0x14e, 0xef);
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new Size(0x4b, 0x17);
            this.btnModify.TabIndex = 0x1e;
            this.btnModify.Text = "修改";
            this.btnModify.UseVisualStyleBackColor = true;
            this.btnModify.Click += new EventHandler(this.btnModify_Click);
            this.btnReturn.Location = new Point(0x1f0, 0xef);
            this.btnReturn.Name = "btnReturn";
            this.btnReturn.Size = new Size(0x4b, 0x17);
            this.btnReturn.TabIndex = 0x1d;
            this.btnReturn.Text = "关闭";
            this.btnReturn.UseVisualStyleBackColor = true;
            this.btnReturn.Click += new EventHandler(this.btnReturn_Click);
            this.btnDelete.Location = new Point(0x19f, 0xef);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(0x4b, 0x17);
            this.btnDelete.TabIndex = 0x1c;
            this.btnDelete.Text = "删除";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            this.btnAdd.Location = new Point(0xfd, 0xef);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(0x4b, 0x17);
            this.btnAdd.TabIndex = 0x1b;
            this.btnAdd.Text = "添加";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.groupBox1.Controls.Add(this.listviewPassage);
            this.groupBox1.Controls.Add(this.btnModify);
            this.groupBox1.Controls.Add(this.btnReturn);
            this.groupBox1.Controls.Add(this.btnAdd);
            this.groupBox1.Controls.Add(this.btnDelete);
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Location = new Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(0x269, 0x12e);
            this.groupBox1.TabIndex = 0x1f;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "反馈器注册";
            this.listviewPassage.Columns.AddRange(new ColumnHeader[] { this.columnHeader1, this.columnHeader2, this.columnHeader3, this.columnHeader5, this.columnHeader4, this.columnHeader6 });
            this.listviewPassage.FullRowSelect = true;
            this.listviewPassage.GridLines = true;
            this.listviewPassage.HideSelection = false;
            this.listviewPassage.Location = new Point(0x12, 20);
            this.listviewPassage.Name = "listviewPassage";
            this.listviewPassage.Size = new Size(0x235, 200);
            this.listviewPassage.TabIndex = 0x17;
            this.listviewPassage.UseCompatibleStateImageBehavior = false;
            this.listviewPassage.View = View.Details;
            this.columnHeader1.Text = "序号";
            this.columnHeader2.Text = "反馈器编号";
            this.columnHeader2.TextAlign = HorizontalAlignment.Center;
            this.columnHeader2.Width = 0x52;
            this.columnHeader3.Text = "反馈器名称";
            this.columnHeader3.TextAlign = HorizontalAlignment.Center;
            this.columnHeader3.Width = 0x53;
            this.columnHeader5.Text = "反馈器参数";
            this.columnHeader5.TextAlign = HorizontalAlignment.Center;
            this.columnHeader5.Width = 0x67;
            this.columnHeader4.Text = "状态";
            this.columnHeader4.TextAlign = HorizontalAlignment.Center;
            this.columnHeader4.Width = 0x69;
            this.columnHeader6.Text = "备注";
            this.columnHeader6.TextAlign = HorizontalAlignment.Center;
            this.columnHeader6.Width = 0x5f;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x269, 0x12e);
            base.Controls.Add(this.groupBox1);
            base.Name = "FrmControllerRegisterManager";
            this.Text = "FrmControllerRegisterManager";
            this.groupBox1.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Write-only; the list is read only when Modify is clicked.
        /// </summary>
        public ArrayList ControllerCodes
        {
            set
            {
                this._controllerCodes = value;
            }
        }
    }
}
