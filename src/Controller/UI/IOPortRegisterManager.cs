/*
 * Lists the registered IO ports from IO_PORT_REGISTER in a ListView and opens IOPortRegister
 * dialogs to add or modify them. Deletion goes through UICommon.DeleteItemFromTable. The
 * constructor stores the given connection string in UICommon.ConnString before any query runs.
 * Every add or modify that returns OK, and every successful delete, ends by calling AddInfoToList,
 * which rebuilds the whole list from the database.
 */
using System;
using System.Data;
using System.Windows.Forms;
using RFIDApplication.Common.Helper.Controller.Helper;

namespace RFIDApplication.Common.Helper.Controller.UI
{
    public partial class IOPortRegisterManager : Form
    {
        public IOPortRegisterManager(string _connString)
        {
            InitializeComponent();
            // This is set before the Load event fires, so the first AddInfoToList call already has
            // the connection string available.
            UICommon.ConnString = _connString;
        }

        /// <summary>
        /// 向ListView添加数据集
        /// </summary>
        private void AddInfoToList()
        {
            // The list is cleared first. A failed query therefore leaves it empty, and a failure
            // partway through the loop leaves only the rows added before it.
            lvIOPort.Items.Clear();
            string strSQL = "";
            DataSet ds = null;
            strSQL = "select * from IO_PORT_REGISTER";
            try
            {
                ds = UICommon.ExecuteDataSet(strSQL, "IO_PORT_REGISTER");
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        ListViewItem lvi = new ListViewItem();
                        // Column 0 is a 1-based display number, not the port code. The code sits
                        // in SubItems[1], which the modify and delete handlers read back.
                        lvi.Text = (i + 1).ToString();
                        lvi.SubItems.Add(ds.Tables[0].Rows[i]["CODE"].ToString());
                        lvi.SubItems.Add(ds.Tables[0].Rows[i]["NAME"].ToString());
                        // TYPE and STATUS go through Convert.ToBoolean: true shows the output or
                        // assigned label, and false shows the input or unassigned label. A NULL
                        // value throws InvalidCastException, which the catch below reports in an
                        // error box.
                        if(Convert.ToBoolean( ds.Tables[0].Rows[i]["TYPE"]))
                            lvi.SubItems.Add("输出");
                        else
                            lvi.SubItems.Add("输入");                        
                        lvi.SubItems.Add(ds.Tables[0].Rows[i]["POSITION"].ToString());
                        if (Convert.ToBoolean(ds.Tables[0].Rows[i]["STATUS"]))
                            lvi.SubItems.Add("已分配");
                        else
                            lvi.SubItems.Add("未分配");
                        lvi.SubItems.Add(ds.Tables[0].Rows[i]["REMARK"].ToString());
                        lvIOPort.Items.Add(lvi);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageHelper.MsgError(ex.Message);
            }
        }

        /// <summary>
        /// 添加IO端口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            IOPortRegister ior = new IOPortRegister();
            ior.Text = "添加IO端口";
            if (ior.ShowDialog() == DialogResult.OK)
            {
                AddInfoToList();
            } 
            ior.Dispose();
        }

        /// <summary>
        /// 修改IO端口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnModify_Click(object sender, EventArgs e)
        {
            if (this.lvIOPort.SelectedItems.Count == 0)
            {
                MessageHelper.Warning("请选择您要修改的记录");
                return;
            }

            // The dialog receives the port code from SubItems[1]. The list is refreshed only when
            // the dialog returns OK. Dispose is called either way, because a form shown with
            // ShowDialog is not disposed when it closes.
            IOPortRegister ior = new IOPortRegister(this.lvIOPort.SelectedItems[0].SubItems[1].Text);
            ior.Text = "修改IO端口";
            if (ior.ShowDialog() == DialogResult.OK)
            {
                AddInfoToList();
            }
            ior.Dispose();
        }

        /// <summary>
        /// 删除IO端口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.lvIOPort.SelectedItems.Count == 0)
                {
                    MessageHelper.MsgInfo("请选择您要删除的IO端口！");
                    return;
                }

                // Deletion is blocked by comparing SubItems[5] with the exact assigned label that
                // AddInfoToList writes, so the two strings must stay identical.
                if (this.lvIOPort.SelectedItems[0].SubItems[5].Text.Trim().Equals("已分配"))
                {
                    MessageHelper.Warning("该端口已分配，不能删除！");
                    return;
                }

                if (MessageHelper.Question("确实要删除该IO端口吗？") == DialogResult.Yes)
                {
                    // Deletes by the trimmed port code from SubItems[1]. A false return is
                    // reported as a database connection problem, and the list is left as it was.
                    if (UICommon.DeleteItemFromTable((this.lvIOPort.SelectedItems[0].SubItems[1]).Text.Trim(), "IO_PORT_REGISTER"))
                    {
                        AddInfoToList();
                        MessageHelper.MsgInfo("删除IO端口成功！");
                    }
                    else
                    {
                        MessageHelper.MsgInfo("删除IO端口失败，请检查数据库连接！");
                    }
                }                
            }
            catch (Exception ex)
            {
                MessageHelper.MsgError(ex.Message);
            }
        }
    
        /// <summary>
        /// 关闭窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 窗体载入时加载IO端口信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void IOPortRegisterManager_Load(object sender, EventArgs e)
        {
            try
            {
                AddInfoToList();
            }
            catch (Exception ex)
            {
                MessageHelper.MsgError(ex.Message);
            }
        }
    }
}
