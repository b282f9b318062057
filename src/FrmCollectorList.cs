/*
 * Shows the collector devices stored in the database and lets the user add, edit or delete them
 * through dialogs, reloading the list after each change. GetInstance keeps one shared form and
 * builds a new one only after the old one is disposed. strCon must be set before the form loads,
 * because every database call reads it. Each list row keeps its PCI_ID in Tag, and the edit and
 * delete handlers read that Tag from the first selected row.
 */
using Dorvilix.Commerce.Comlib;
using System;
using System.Data;
using System.Windows.Forms;

namespace RFIDApplication.Common.Helper
{
    public partial class FrmCollectorList : Form
    {
        /// <summary>
        /// Shared form handed out by GetInstance; it is replaced only when null or disposed.
        /// </summary>
        static FrmCollectorList INSTANCE;
        /// <summary>
        /// Set only by the constructor, so a logger passed to GetInstance while a live instance
        /// exists is ignored.
        /// </summary>
        static Logger log;
        /// <summary>
        /// Zero turns off the limit in btnAdd_Click; with the default of 1, adding is refused as
        /// soon as one device is listed.
        /// </summary>
        public int MaxRegCount = 1;

        private string _strCon;

        /// <summary>
        /// 数据库连接串
        /// </summary>
        public string strCon
        {
            get { return _strCon; }
            set { _strCon = value; }
        }
        /// <summary>
        /// 垛信息配置参数 
        /// </summary>
        public int iPalletInfoDBType = 0;

        private FrmCollectorList(Logger logger)
        {
            log = logger;
            InitializeComponent();
        }

        public static FrmCollectorList GetInstance(Logger logger)
        {
            if (INSTANCE == null || INSTANCE.IsDisposed)
            {
                INSTANCE = new FrmCollectorList(logger);
            }

            return INSTANCE;
        }

        

        private void FrmCollectorList_Load(object sender, EventArgs e)
        {
            LoadDeviceList();
        }

        /// <summary>
        /// Rebuilds the whole list from GetList, numbering rows from 1; a PCI_STATE of "1" shows as
        /// enabled and any other value as disabled.
        /// </summary>
        private void LoadDeviceList()
        {
             listviewDevice.Items.Clear();
            PalletCollectorRegister pr= new PalletCollectorRegister(strCon);
            DataSet ds= pr.GetList();
            int i = 1;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                ListViewItem item = new ListViewItem();
                item.Text = i.ToString();
                item.SubItems.Add(row["PCI_COMPO_CODE"].ToString());
                item.SubItems.Add(row["PCI_COMPO_NAME"].ToString());
                item.SubItems.Add(row["PCI_STATE"].ToString()=="1"?"启用":"停用");
                item.Tag = row["PCI_ID"].ToString(); 
                listviewDevice.Items.Add(item);
                i++;
            }
          
        }
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The count comes from the rows shown in the list, for example MaxRegCount 2 with 2
            // rows listed refuses the add before the dialog opens.
            if (MaxRegCount != 0 && listviewDevice.Items.Count >= MaxRegCount)
            {
                MessageHelper.MsgInfo("最多允许注册" + MaxRegCount + "个设备，请删除设备后再注册。");
                return;
            }
            using (FrmPalletRegister frm = new FrmPalletRegister( iPalletInfoDBType))
            {
                frm.strSqlConnectin = strCon;
                // The list is reloaded and the change is logged only when the dialog returns OK.
                if (System.Windows.Forms.DialogResult.OK == frm.ShowDialog())
                {
                    LoadDeviceList();
                    log.Info("添加垛信息采集设备");
                }
            }
            
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            
            if (listviewDevice.SelectedItems.Count ==0)
            {
                MessageHelper.MsgInfo("请先选择您要修改的读写器！");
                return;
            }

            string strId = listviewDevice.SelectedItems[0].Tag.ToString(); 
            using (FrmPalletRegister frm = new FrmPalletRegister(strId,iPalletInfoDBType))
            {
                frm.strSqlConnectin = strCon;
                if (System.Windows.Forms.DialogResult.OK == frm.ShowDialog())
                {
                    LoadDeviceList();
                    log.Info("修改垛信息采集设备");
                }
            }
        }


        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                if (listviewDevice.SelectedItems.Count == 0)
                {
                    MessageHelper.MsgInfo("请先选择您要删除的读写器！");
                    return;
                }
                if (MessageHelper.Question("确实要删除该设备吗？")== DialogResult.Yes)
                {
                    PalletCollectorRegister pcr = new PalletCollectorRegister(strCon);
                    // The Tag must parse as an integer; if it does not, the exception reaches the
                    // catch below and is shown as an error.
                    int iPCI_ID = int.Parse(listviewDevice.SelectedItems[0].Tag.ToString());
                    PalletSubColletorRegister psr = new PalletSubColletorRegister(strCon);
                    DataSet ds = psr.GetList(" where SCI_COLTER_ID=" + iPCI_ID.ToString());
                    // A device with linked antenna rows is not deleted, so the linked rows keep
                    // their parent.
                    if (ds.Tables[0].Rows.Count >0)
                    {
                       MessageHelper.MsgInfo("此设备存在关联天线，不允许删除！");
                       return;
                    }
                    pcr.Delete(iPCI_ID);
                    MessageHelper.MsgInfo("删除成功！");
                    LoadDeviceList();
                    log.Info("删除电子标签读写器设备");
                }
            }
            catch (Exception ex)
            {
                MessageHelper.MsgError(ex.Message);
                log.Info("删除电子标签读写器设备时出错:"+ex.Message);
            }
            
        }

        private void btnPassageReturn_Click(object sender, EventArgs e)
        {
            // Disposing here makes the next GetInstance call create a fresh form.
            this.Close();
            this.Dispose();
        }


    }
}
