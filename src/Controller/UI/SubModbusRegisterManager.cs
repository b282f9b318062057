/*
 * Lists the rows of SUB_MODBUS_REGISTER in a grid and drives adding, editing and deleting them.
 * The constructor sets the shared UICommon.ConnString, which every later UICommon call here
 * depends on. The Load event then fills the grid through AddInfoToList. Each successful add, edit
 * or delete refills the whole grid from the database rather than patching single rows. Editing and
 * deleting identify a device by the code in the grid's second column, not by the number shown in
 * the first.
 */
using System;
using System.Data;
using System.Windows.Forms;
using RFIDApplication.Common.Helper.Controller.Helper;

namespace RFIDApplication.Common.Helper.Controller.UI
{
    /// <summary>
    /// IO模块设备注册：列出SUB_MODBUS_REGISTER中的设备，添加/修改通过SubModbusRegister
    /// </summary>
    public partial class SubModbusRegisterManager : Form
    {
        public SubModbusRegisterManager(string _connString)
        {
            InitializeComponent();
            // ConnString is set on the UICommon type itself, so any other code reading it
            // afterwards uses this connection too.
            UICommon.ConnString = _connString;
        }

        /// <summary>
        /// 向ListView添加数据集
        /// </summary>
        private void AddInfoToList()
        {
            // The grid is cleared before the query, so a failed read leaves it empty rather than
            // showing stale rows.
            lvSubModbus.Items.Clear();
            DataSet ds = null;
            try
            {
                ds = UICommon.ExecuteDataSet("select * from SUB_MODBUS_REGISTER", "SUB_MODBUS_REGISTER");
                if (ds != null && ds.Tables.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        DataRow row = ds.Tables[0].Rows[i];
                        ListViewItem lvi = new ListViewItem();
                        // The first column is a 1-based display counter (row index 0 shows "1"),
                        // not a database key, so the numbers shift after a delete.
                        lvi.Text = (i + 1).ToString();
                        lvi.SubItems.Add(row["CODE"].ToString());
                        lvi.SubItems.Add(row["NAME"].ToString());
                        lvi.SubItems.Add(row["TYPE"].ToString());
                        lvi.SubItems.Add(row["MODBUS"].ToString());
                        // Only a STATUS of "1" shows as assigned. Any other value shows as
                        // unassigned, including a database null, which converts to an empty
                        // string.
                        if (row["STATUS"].ToString() == "1")
                            lvi.SubItems.Add("已分配");
                        else
                            lvi.SubItems.Add("未分配");
                        lvi.SubItems.Add(row["REMARK"].ToString());
                        lvSubModbus.Items.Add(lvi);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageHelper.MsgError(ex.Message);
            }
        }

        /// <summary>
        /// 添加IO模块设备
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            SubModbusRegister smr = new SubModbusRegister();
            // HasIOModbus is tested first, so when it is false the dialog never opens and the grid
            // is not reloaded.
            if (smr.HasIOModbus && smr.ShowDialog() == DialogResult.OK)
            {
                AddInfoToList();
            }
        }

        /// <summary>
        /// 修改IO模块设备
        /// </summary>
        private void btnModify_Click(object sender, EventArgs e)
        {
            if (this.lvSubModbus.SelectedItems.Count == 0)
            {
                MessageHelper.Warning("请选择您要修改的记录");
                return;
            }

            // SubItems[1] is the device code column. It identifies the record to edit, while the
            // row-number column is ignored.
            SubModbusRegister smr = new SubModbusRegister(this.lvSubModbus.SelectedItems[0].SubItems[1].Text);
            smr.Text = "修改IO模块设备";
            if (smr.HasIOModbus && smr.ShowDialog() == DialogResult.OK)
            {
                AddInfoToList();
            }
        }

        /// <summary>
        /// 删除IO模块设备
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (this.lvSubModbus.SelectedItems.Count == 0)
            {
                MessageHelper.MsgInfo("请选择您要删除的IO模块设备！");
                return;
            }

            if (MessageHelper.Question("确实要删除该IO模块设备吗？") == DialogResult.Yes)
            {
                // The code is trimmed before deletion. A false result leaves the grid as it was
                // and only shows a message.
                if (UICommon.DeleteItemFromTable(this.lvSubModbus.SelectedItems[0].SubItems[1].Text.Trim(), "SUB_MODBUS_REGISTER"))
                {
                    AddInfoToList();
                    MessageHelper.MsgInfo("删除IO模块设备成功！");
                }
                else
                {
                    MessageHelper.MsgInfo("删除IO模块设备失败，请检查数据库连接！");
                }
            }
        }

        /// <summary>
        /// 关闭窗体
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 窗体载入时加载IO模块设备信息
        /// </summary>
        private void SubModbusRegisterManager_Load(object sender, EventArgs e)
        {
            AddInfoToList();
        }
    }
}
