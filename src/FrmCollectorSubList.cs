/*
 * Lists registered detection sub-devices in a list view and lets the user add, edit or delete them
 * through a register dialog or a service object, reloading the list after each change. Only one
 * live form exists at a time: GetInstance reuses it until it is disposed. Callers must set strCon
 * before the form loads, because the load handler and every button read it to build the service.
 * They may also set SubMaxRegCount to cap how many devices can be added.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Dorvilix.Commerce.Comlib;

namespace RFIDApplication.Common.Helper
{
    /// <summary>
    /// 子设备列表窗体
    /// </summary>
    public partial class FrmCollectorSubList : Form
    {
        private static FrmCollectorSubList INSTANCE;

        private FrmCollectorSubList(Dorvilix.Commerce.Comlib.Logger logger)
        {
            // The logger goes into a static field, so each newly built form replaces the logger
            // used by all code in this class.
            log = logger;
            InitializeComponent();
        }

        #region Inherit methods
        public static FrmCollectorSubList GetInstance(Dorvilix.Commerce.Comlib.Logger logger)
        {
            // While the existing form is alive, the logger passed here is ignored and the old form
            // with its old settings is returned.
            if (INSTANCE == null || INSTANCE.IsDisposed)
            {
                INSTANCE = new FrmCollectorSubList(logger);
            }
            return INSTANCE;
        }
        #endregion Inherit methods

        #region Utility Methods
        /// <summary>
        /// 加载子设备列表
        /// </summary>
        private void LoadSubDeviceList()
        {
            listviewSubDevice.Items.Clear();

            // GetList must return at least one table. Rows of the first table are shown in order
            // and numbered from 1. The state shows as enabled only when the column is "1", and as
            // disabled otherwise. The row's SCI_ID is kept in Tag for the edit and delete
            // handlers, and the remarks column gets no value.
            PalletSubColletorRegister service = new PalletSubColletorRegister(strCon);
            DataSet ds = service.GetList();
            int i = 1;
            ListViewItem lvItem;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                lvItem = new ListViewItem();
                lvItem.Text = i.ToString();
                lvItem.SubItems.Add(dr["SCI_CODE"].ToString());
                lvItem.SubItems.Add(dr["SCI_SUB_COLTER_NAME"].ToString());
                lvItem.SubItems.Add(dr["SCI_STATE"].ToString() == "1" ? "启用" : "停用");
                lvItem.Tag = dr["SCI_ID"].ToString();
                listviewSubDevice.Items.Add(lvItem);
                i++;
            }
        }
        #endregion Utility Methods

        #region Event Handlers
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmCollectorSubList_Load(object sender, EventArgs e)
        {
            LoadSubDeviceList();
        }

        /// <summary>
        /// 添加垛信息采集子设备
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSubDeviceAdd_Click(object sender, EventArgs e)
        {
            // Zero means no limit. Otherwise adding stops once the list already holds that many;
            // e.g. with a limit of 4 and 4 rows shown, the dialog never opens.
            if (SubMaxRegCount != 0 && listviewSubDevice.Items.Count >= SubMaxRegCount)
            {
                MessageHelper.MsgInfo("最多允许注册" + SubMaxRegCount.ToString() + "个设备，请删除设备后再注册。");
                return;
            }
            using (FrmPalletSubRegister frm = new FrmPalletSubRegister())
            {
                frm.strSqlConnectin = this.strCon;
                // The list is reloaded only when the dialog reports OK; cancelling leaves it
                // unchanged.
                if (DialogResult.OK == frm.ShowDialog())
                {
                    LoadSubDeviceList();
                    log.Info("添加垛信息采集子设备");
                }
            }

        }

        /// <summary>
        /// 修改检测设备
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSubDeviceUpdate_Click(object sender, EventArgs e)
        {
            if (listviewSubDevice.SelectedItems.Count == 0)
            {
                MessageHelper.MsgInfo("请先选择您要修改的检测天线！");
            }
            else
            {
                try
                {
                    // Only the first selected item is edited; its Tag is the record id set during
                    // loading.
                    string scId = listviewSubDevice.SelectedItems[0].Tag.ToString();
                    using (FrmPalletSubRegister frm = new FrmPalletSubRegister(scId))
                    {
                        frm.strSqlConnectin = this.strCon;
                        if (DialogResult.OK == frm.ShowDialog())
                        {
                            LoadSubDeviceList();
                            log.Info("修改检测天线");
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageHelper.MsgError(ex.Message);
                    log.Error("修改检测天线时出错:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 删除检测设备
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSubDeviceDel_Click(object sender, EventArgs e)
        {
            try
            {
                if (listviewSubDevice.Items.Count == 0)
                {
                    return;
                }
                if (listviewSubDevice.SelectedItems.Count == 0)
                {
                    MessageHelper.MsgInfo("请先选择您要删除的检测天线！");
                    return;
                }

                if (MessageHelper.Question("确实要删除该设备吗？") == DialogResult.Yes)
                {
                    PalletSubColletorRegister service = new PalletSubColletorRegister(strCon);
                    // int.Parse throws if the Tag is not a whole number. That error, like any from
                    // the service, is shown and logged by the catch below without reloading the
                    // list.
                    service.Delete(int.Parse(listviewSubDevice.SelectedItems[0].Tag.ToString()));

                    MessageHelper.MsgInfo("删除成功！");
                    LoadSubDeviceList();
                    log.Info("删除检测天线");
                }
            }
            catch (Exception ex)
            {
                MessageHelper.MsgError(ex.Message);
                log.Error("删除检测天线时出错:" + ex.Message);
            }
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPassageReturn_Click(object sender, EventArgs e)
        {
            this.Close();
            // After disposal, GetInstance builds a fresh form on its next call.
            Dispose();
        }
        #endregion Event Handlers

        #region Attributes
        private static Logger log;

        private String _strCon;
        public String strCon
        {
            get { return _strCon; }
            set { _strCon = value; }
        }

        public int SubMaxRegCount;
        #endregion Attributes


    }

}
