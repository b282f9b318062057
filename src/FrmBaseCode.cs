/*
 * Shows three read-only tables of base codes (brand specifications, organizations, countries) and
 * updates them from a remote server over a file socket. On load, and again after each update,
 * RefreshAllList reads every table over one SQL connection and refills the grids, the filter
 * combos and the checklist of update items with their last update dates. The update button writes
 * a request file, connects a FileSocketClient, and sends the file once OnServerConnected fires. It
 * then shows a modal progress dialog guarded by a 30-second timer. BaseCodeFileReceived loads each
 * returned .DMXX file into the database through _fileOperate and marshals the refresh back to the
 * UI thread. The timer tick, the socket error handler and the receive handler each end the wait by
 * re-enabling the progress dialog's button.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using System.Collections;
using System.Threading;
using Dorvilix.Commerce.Comlib;
using System.Net.Sockets;

namespace RFIDApplication.Common.Helper
{
    public partial class FrmBaseCode : Form
    {
        /// <summary>
        /// Holds the connection string used by every query on this form, and also parses and
        /// applies the data files the server returns; its CheckFile flag is read after an update to
        /// choose the success or failure message.
        /// </summary>
        private FileOperate _fileOperate = new FileOperate();
        /// <summary>
        /// Writes the request file for the update; built from the machine number, and its FilePath
        /// is both checked for existence and sent over the socket.
        /// </summary>
        private CreateSendFile _createSendFile;
        /// <summary>
        /// Replaced with a new client on every update click, so handlers attached to it in SendFile
        /// belong only to that one request.
        /// </summary>
        private FileSocketClient _BCSocketClient;
        private string _serverIP = "";
        private int _serverPort;
        /// <summary>
        /// Passed unchanged to WriteSendFile as the operation type of the request file.
        /// </summary>
        private EnumOperType _operateType;
        /// <summary>
        /// Non-null only while the progress dialog of an update is open; SetInfo and ChangeStatus
        /// do nothing when it is null, so messages that arrive later are dropped.
        /// </summary>
        private FrmProgressBar _progressBar;
        /// <summary>
        /// Static, so all instances of the form append to the same log file.
        /// </summary>
        private static Logger _Logger = new Logger(".\\log\\basecodelog.txt");
        /// <summary>
        /// A WinForms timer, so its Tick runs on the UI thread; it bounds how long an update waits
        /// for the server's response.
        /// </summary>
        private System.Windows.Forms.Timer _timeOut = new System.Windows.Forms.Timer();//超时

        /// <summary>
        /// Used with Invoke in BaseCodeFileReceived to run RefreshAllList on the thread that owns
        /// the form's controls.
        /// </summary>
        public delegate void DelgateRefreshAllList();
        public delegate void RefreshBtn();
        /// <summary>
        /// The single cached form returned by GetInstance; it is replaced once the form has been
        /// disposed.
        /// </summary>
        private static FrmBaseCode INSTANCE;

        /// <summary>
        /// Stores the connection and server settings for later use; nothing connects or queries
        /// until the form loads or the update button is clicked.
        /// </summary>
        public FrmBaseCode(string connectionstring, string machineNum, string IP, int port, EnumOperType _type)
        {
            _fileOperate.ConnectionString = connectionstring;
            _createSendFile = new CreateSendFile(machineNum);
            _operateType = _type;
            _serverIP = IP;
            _serverPort = port;
 
            // These paths are set on FileSocketConstants, which is shared, so constructing this
            // form changes them for any other code that uses that class.
            FileSocketConstants.LogPath = ".\\RecvFile\\";
            FileSocketConstants.ZipFilePath = ".\\RecvFile\\Zip\\";
            // CreateDirectory also creates missing parent folders and does nothing when the folder
            // already exists, so repeated construction is harmless.
            System.IO.Directory.CreateDirectory(FileSocketConstants.ZipFilePath);
            System.IO.Directory.CreateDirectory(".\\RequestFile\\");
            // The Tick handler is attached once here; each update only changes Interval and
            // restarts the timer.
            _timeOut.Tick += new EventHandler(this._timeOut_Tick);
            InitializeComponent();
        }

        /// <summary>
        /// Returns the live instance when there is one; the arguments are used only when a new form
        /// is built, so a call with different settings still gets the old form while it is open.
        /// </summary>
        public static FrmBaseCode GetInstance(string connectionstring, string machineNum, string IP, int port, EnumOperType _type)
        {
            // FormClosing disposes the form, so after the user closes it the next call builds a
            // fresh one.
            if (INSTANCE == null || INSTANCE.IsDisposed)
            {
                INSTANCE = new FrmBaseCode(connectionstring, machineNum, IP, port, _type);
            }
            return INSTANCE;
        }

        /// <summary>
        /// Loads the brand grid and fills the brand, factory and series filter lists from
        /// CL_CIG_BRAND, then resets every filter to its "全部" choice.
        /// </summary>
        private void RefreshdgvCigBrandList(SqlConnection conn)
        {
            #region 刷新牌号规格

            // The grid shows at most the first 1000 brands by code; btnSearchCig_Click has no such
            // limit.
            string strSql = "select  top 1000 * from CL_CIG_BRAND order by CB_CODE asc";
            SqlDataAdapter da = new SqlDataAdapter(strSql, conn);
            DataTable dtCigBrand = new DataTable();
            da.Fill(dtCigBrand);
            dgvCigBrand.DataSource = dtCigBrand;

            // The rows are edited after binding, so the grid shows the translated text: a stored
            // "0" becomes "是" and "1" becomes "否", the same mapping btnSearchCig_Click reverses
            // when it builds its filter; any other value is left as it is.
            foreach (DataRow dr in dtCigBrand.Rows)
            {
                if (dr["CB_IS_STRANGE"].ToString() == "0")
                {
                    dr["CB_IS_STRANGE"] = "是";
                }
                else if (dr["CB_IS_STRANGE"].ToString() == "1")
                {
                    dr["CB_IS_STRANGE"] = "否";
                }

                if (dr["CB_IS_IMPORT"].ToString() == "0")
                {
                    dr["CB_IS_IMPORT"] = "是";
                }
                else if (dr["CB_IS_IMPORT"].ToString() == "1")
                {
                    dr["CB_IS_IMPORT"] = "否";
                }
            }
            // The grid generates columns for table fields that the designer did not declare; these
            // four are hidden by name, and the lookup throws if the table no longer has such a
            // column.
            dgvCigBrand.Columns["CB_ID"].Visible = false;
            dgvCigBrand.Columns["CB_IS_PRINT"].Visible = false;
            dgvCigBrand.Columns["CB_MAX_PNUM"].Visible = false;
            dgvCigBrand.Columns["CB_BARCARRIER"].Visible = false;
            #endregion

            #region 刷新牌号规格下拉列表
            strSql = "select  top 1000 * from CL_CIG_BRAND order by CB_CODE asc";
            da = new SqlDataAdapter(strSql, conn);
            DataTable dt = new DataTable();
            da.Fill(dt);

            // The first node is the "全部" entry, which the search treats as no brand filter; each
            // other node is "code-name" so the search can split out the code before the first '-'.
            cboCigBrand.Nodes.Clear();
            cboCigBrand.Nodes.Add("全部");//这里要加全部选项
            foreach (DataRow dr in dt.Rows)
            {
                string str = dr["CB_CODE"].ToString() + "-" + dr["CB_NAME"].ToString();//在这部分挂载牌号字段
                TreeNode node = new TreeNode(str);
                cboCigBrand.Nodes.Add(node);
            }
            #endregion

            #region 刷新烟厂下拉列表
            // Each distinct code and name pair becomes one node, e.g. a row with code 123 and name
            // X appears as "123-X", and the search takes "123" back out of it.
            strSql = "select distinct CB_FACT_CODE,CB_FACT_NAME from CL_CIG_BRAND";
            da = new SqlDataAdapter(strSql, conn);
            DataTable dtFact = new DataTable();
            da.Fill(dtFact);

            cboFact.Nodes.Clear();
            cboFact.Nodes.Add("全部");//这里要加全部选项
            foreach (DataRow dr in dtFact.Rows)
            {
                string str = dr["CB_FACT_CODE"].ToString() + "-" + dr["CB_FACT_NAME"].ToString();//在这部分挂载烟厂字段
                TreeNode node = new TreeNode(str);
                cboFact.Nodes.Add(node);
            }
            #endregion

            #region 刷新牌号系列名称

            // The series combo lists plain names, with "全部" first as the no-filter choice.
            strSql = "select distinct CB_SERIES_NAME from CL_CIG_BRAND";
            da = new SqlDataAdapter(strSql, conn);
            DataTable dtSeries = new DataTable();
            da.Fill(dtSeries);

            cboSeriesName.Items.Clear();
            cboSeriesName.Items.Add("全部");//这里要加全部选项
            foreach (DataRow dr in dtSeries.Rows)
            {
                cboSeriesName.Items.Add(dr["CB_SERIES_NAME"].ToString());
            }
                       
            #endregion

            // Selecting index 0 raises SelectedIndexChanged when the index actually changes, which
            // also rebuilds the brand node list.
            cboSeriesName.SelectedIndex = 0;
            cboIsStrange.SelectedIndex = 0;
            cboIsImport.SelectedIndex = 0;
            cboBarCarrier.SelectedIndex=0;
            cboFact.Text="全部";
            cboOrg.Text="全部";
            // The series text is "全部" at this point, so the brand list is rebuilt from every row
            // of the table instead of the top 1000 loaded above.
            UpdatecboCigBrandWithString(cboSeriesName.Text);//初始化牌号规格
        }

        /// <summary>
        /// Loads the organization grid, turning each OC_TYPE code into readable text, and fills the
        /// province and organization filter lists from CL_ORG_CODE.
        /// </summary>
        private void RefreshdgvOrganizationList(SqlConnection conn)
        {
            string strSql = "select * from CL_ORG_CODE order by OC_CODE asc";
            SqlDataAdapter da = new SqlDataAdapter(strSql, conn);
            DataTable dt = new DataTable();
            da.Fill(dt);

            // The type field may hold several codes at once; a value containing "1" gets "商业", and
            // one containing "0" adds "工业", so "10" becomes "商业,工业", "0" becomes "工业", and a value
            // with neither becomes empty.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string typeStr = "";
                if (dt.Rows[i]["OC_TYPE"].ToString().IndexOf("1") >= 0) //含1，则为商业
                {
                    typeStr += "商业";
                }
                if (dt.Rows[i]["OC_TYPE"].ToString().IndexOf("0") >= 0) //含0，则为工业
                {
                    if (typeStr.Equals(""))
                        typeStr += "工业";
                    else
                        typeStr += ",工业";
                }
                // The readable text is written back into the table before binding, so the grid
                // never shows the raw code.
                dt.Rows[i]["OC_TYPE"] = typeStr;
            }

            dgvOrganization.DataSource = dt;
            // OC_ID is a generated column that the designer does not declare, so it is hidden
            // here.
            dgvOrganization.Columns["OC_ID"].Visible = false;

            #region 刷新省份下拉菜单
            strSql = "select distinct OC_PROV_NAME from CL_ORG_CODE";
            da = new SqlDataAdapter(strSql, conn);
            DataTable provdt = new DataTable();
            da.Fill(provdt);

            cboProv.Items.Clear();
            cboProv.Items.Add("全部");//这里要加全部选项
            foreach (DataRow dr in provdt.Rows)
            {
                cboProv.Items.Add(dr["OC_PROV_NAME"].ToString());
            }
            #endregion

            #region 这里要刷新批发企业的TreeView
            // Every node is "OC_CODE-OC_NAME" after a leading "全部" node; btnSearchOrg_Click splits
            // the text on '-' to get the code back.
            cboOrg.Nodes.Clear();

            strSql = "SELECT DISTINCT OC_CODE, OC_NAME  FROM CL_ORG_CODE ORDER BY OC_CODE";

            DataTable dtOrg = new DataTable();
            SqlDataAdapter daOrg = new SqlDataAdapter(strSql, conn);
            daOrg.Fill(dtOrg);

            cboOrg.Nodes.Clear();
            cboOrg.Nodes.Add("全部");//这里要加全部选项
            foreach (DataRow dr in dtOrg.Rows)
            {
                string str = dr["OC_CODE"].ToString() + "-" + dr["OC_NAME"].ToString();//在这部分挂载组织机构
                TreeNode node = new TreeNode(str);
                cboOrg.Nodes.Add(node);
            }
            #endregion
            cboProv.SelectedIndex = 0;
            cboOrg.Text = "全部";
        }

        /// <summary>
        /// Rebuilds the checklist of the three update items, each checked by default, with the last
        /// update date of each in the second column.
        /// </summary>
        private void RefreshlsvUpdateTimeList(SqlConnection conn)
        {
            lsvUpdateTime.Items.Clear();
            lsvUpdateTime.Items.Add("牌号规格基础代码");
            lsvUpdateTime.Items[0].Checked = true;
            lsvUpdateTime.Items.Add("国家地区基础代码");
            lsvUpdateTime.Items[1].Checked = true;
            lsvUpdateTime.Items.Add("组织机构基础代码");
            lsvUpdateTime.Items[2].Checked = true;
            
            // Index i ties item i of the list to its key in CL_INFO_UPDATE_TIME;
            // ReturnSelectItemNumber relies on the same order.
            string[] updateCodes = new string[3];
            updateCodes[0] = "CIG_BRAND";
            updateCodes[1] = "COUNTRY_CODE";
            updateCodes[2] = "ORG_CODE";

            for (int i = 0; i < 3; i++)
            {
                string strSql = "select * from CL_INFO_UPDATE_TIME where UT_CODE='" + updateCodes[i] + "'";

                SqlDataAdapter da = new SqlDataAdapter(strSql, conn);
                DataSet ds = new DataSet();
                da.Fill(ds);
                // When a key has no row, an empty subitem is added so the date column stays
                // aligned.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The third field of the row (index 2) is cast to DateTime and shown as a date
                    // only, e.g. "2020-05-01"; a null or non-date value throws and ends the whole
                    // refresh.
                    DateTime dtLastUpdateTime = (DateTime)ds.Tables[0].Rows[0][2];
                    lsvUpdateTime.Items[i].SubItems.Add(dtLastUpdateTime.ToString("yyyy-MM-dd"));
                }
                else
                {
                    lsvUpdateTime.Items[i].SubItems.Add("");
                }
            }
        }

        /// <summary>
        /// Binds the country grid and hides its generated CC_ID column.
        /// </summary>
        private void RefreshdgvCountryList(SqlConnection conn)
        {
            string strSql = "select * from CL_COUNTRY_CODE order by CC_CODE asc";
            SqlDataAdapter da = new SqlDataAdapter(strSql, conn);
            DataTable dt = new DataTable();
            da.Fill(dt);
            dgvCountry.DataSource = dt;

            dgvCountry.Columns["CC_ID"].Visible = false;
            // The update button is enabled only after every earlier refresh step has finished
            // without throwing.
            cmdUpdate.Enabled = true;
        }

        /// <summary>
        /// Runs all refreshes on one shared connection; the first exception skips the remaining
        /// steps and is shown to the user in a message box.
        /// </summary>
        private void RefreshAllList()
        {
            SqlConnection conn = new SqlConnection(_fileOperate.ConnectionString);

            try
            {
                // The connection opens once here and each Refresh method only issues queries on
                // it.
                conn.Open();
                //刷新数据表状态
                this.RefreshlsvUpdateTimeList(conn);
                this.RefreshdgvCigBrandList(conn);
                this.RefreshdgvOrganizationList(conn);
                this.RefreshlsvUpdateTimeList(conn);
                this.RefreshdgvCountryList(conn);


                cboSeriesName.SelectedIndex = 0;
                cboIsStrange.SelectedIndex = 0;
                cboIsImport.SelectedIndex = 0;
                cboBarCarrier.SelectedIndex = 0;
                
            }
            catch (Exception ex)
            {
                MessageHelper.MsgError(ex.Message);
            }
            finally
            {
                // Closing only when open covers a failed Open, where the connection was never
                // opened.
                if (conn.State == ConnectionState.Open)
                    conn.Close();
            }
        }

        /// <summary>
        /// Encodes the checked items as a bit mask in list order: item i adds 2^i, so brand,
        /// country and organization add 1, 2 and 4, and all three checked give 7.
        /// </summary>
        private int ReturnSelectItemNumber()
        {
            int selectItemNum = 0;
            

            for (int i = 0; i < lsvUpdateTime.Items.Count; i++)
            {
                if (lsvUpdateTime.Items[i].Checked == true)
                {
                    // Math.Pow returns a double, so the result is converted back to int; with
                    // three items the sum stays between 0 and 7.
                    selectItemNum += Convert.ToInt32(Math.Pow(2, i));
                }
            }

            return selectItemNum;
        }

        /// <summary>
        /// Fires when no response has arrived within the timer interval after the request was
        /// started.
        /// </summary>
        private void _timeOut_Tick(object sender, EventArgs e)
        {
            // Disabling first makes the timeout fire only once per update.
            _timeOut.Enabled = false;
            SetInfo("更新基础代码超时，请检查网络……");
            ChangeStatus(true);
        }

        #region 进度条调用
        /// <summary>
        /// Shows a message in the open progress dialog, both as its label text and through
        /// ChangeInfo.
        /// </summary>
        private void SetInfo(string info)
        {
            // Copied to a local so a null check and the following calls all use the same dialog
            // even if the field is set to null in between.
            FrmProgressBar progressBar = _progressBar;
            if (progressBar != null)
            {
                progressBar.LabelText = info;
                progressBar.ChangeInfo(info);
            }
        }
        /// <summary>
        /// Sets the state of the progress dialog's button; passing true lets the user close the
        /// dialog once the update has ended.
        /// </summary>
        private void ChangeStatus(bool status)
        {
            FrmProgressBar progressBar = _progressBar;
            if (progressBar != null)
            {
                progressBar.SetBtnStatus(status);
            }
        }


        #endregion

        #region 事件
        private void FrmBaseCode_Load(object sender, EventArgs e)
        {
            RefreshAllList();
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs one update: builds the request, connects and sends, then blocks in a modal progress
        /// dialog until the user closes it.
        /// </summary>
        private void cmdUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                // A mask of 0 means no item is checked, so no request file is written.
                if (ReturnSelectItemNumber() == 0)
                {
                    MessageHelper.MsgInfo("请选择您要更新的基础数据项！");
                    return;
                }
                // The mask and the list are passed together, so the request file covers only the
                // checked items.
                _createSendFile.WriteSendFile(_operateType, ReturnSelectItemNumber(), lsvUpdateTime);
                string bcFile = _createSendFile.FilePath;
                // A missing file means the request could not be written, and nothing is sent.
                if (!System.IO.File.Exists(bcFile))
                {
                    MessageHelper.MsgError("生成请求文件失败！");
                    return;
                }

                //将文件发到server
                _progressBar = new FrmProgressBar();
                // The dialog is created before connecting, so errors raised while connecting can
                // already be shown in it.
                SendFile(_serverIP, _serverPort);

                // Interval is in milliseconds, so the server has 30 seconds to answer before the
                // timeout message appears.
                _timeOut.Interval = 30000;
                _timeOut.Start();

                _progressBar.ChangeInfo("正在向服务器发送请求文件，请稍候……");

                // ShowDialog blocks this handler until the dialog closes, while UI events such as
                // the timer tick keep running.
                _progressBar.ShowDialog();
                // Once the dialog is gone, later SetInfo and ChangeStatus calls find null and do
                // nothing.
                _progressBar = null;
                // The dialog closes only once the update has ended (success, error or timeout).
                _BCSocketClient.Close();
            }
            catch (Exception ex)
            {
                SetInfo("发送请求文件失败!");
                _Logger.Error(ex.Message);
            }
        }
        /// <summary>
        /// Handlers are attached before Connect so the connected event cannot be missed. The
        /// request file itself is sent from OnServerConnected once the connection is up.
        /// </summary>
        private void SendFile(string serverIP, int port)
        {
            try
            {
                _BCSocketClient = new FileSocketClient(serverIP, port);
                _BCSocketClient.ClientReceiveFile += new SocketEvent(BaseCodeFileReceived);
                _BCSocketClient.OnError += new OnErrorEvent(OnSocketError);
                _BCSocketClient.ConnectedServer += new NetEvent(OnServerConnected);          
                _BCSocketClient.Connect();
            }
            catch (Exception e)
            {
                _Logger.Error(e.Message);
                SetInfo("连接远程管理机出错!");
            }
        }


        /// <summary>
        /// Raised by the socket client after Connect succeeds; this is the only place the request
        /// file is sent.
        /// </summary>
        private void OnServerConnected(object sender, NetEventArgs e)
        {
            try
            {
                // Sends the same file that cmdUpdate_Click checked for on disk.
                _BCSocketClient.SendFile(_createSendFile.FilePath);
                
            }
            catch (Exception ex)
            {               
                SetInfo("向远程管理机发送请求文件失败!");
                _Logger.Error(ex.Message);
            }
        }
        //始终获取服务器端response文件
        public void BaseCodeFileReceived(object sender, SocketFileListEventArgs e)
        {
            // Stopping the timer first keeps the timeout message from replacing the result of this
            // response.
            _timeOut.Enabled = false;

            try
            {
                ArrayList al = e.FileList;
                string tempfile = "";
                for (int i = 0; i < al.Count; i++)
                {
                    tempfile = al[i].ToString();//返回数据所在的文件路径
                    // Only returned files ending in ".DMXX" are applied; each one is read and then
                    // written into all data tables before the next file is handled.
                    if (tempfile.EndsWith(".DMXX"))//判断是否所需更新的基础数据文件
                    {
                        _fileOperate.ReadDataFile(tempfile);
                        _fileOperate.UpdateAllDataTable();
                    }
                }

                // RefreshAllList touches controls, so Invoke runs it on the form's UI thread and
                // waits for it to finish.
                this.Invoke(new DelgateRefreshAllList(RefreshAllList));

                // CheckFile is set by _fileOperate while it reads the returned files; when it is
                // false the update is reported as failed for lack of permission.
                if (_fileOperate.CheckFile)
                {
                    SetInfo("更新基础代码成功!");
                }
                else
                {
                    SetInfo("更新基础代码失败，可能你的IP没有权限!");
                    _Logger.Error("IP没有权限!");
                }
                // Enabling the button lets the user close the dialog, which then returns control
                // to cmdUpdate_Click.
                ChangeStatus(true);
                _BCSocketClient.Close();
            }
            catch (Exception err)
            {
                SetInfo("更新基础代码失败!");
                ChangeStatus(true);
                _Logger.Error(err.Message);
            }
        }

        /// <summary>
        /// Raised by the socket client on a connection error; it reports the failure and lets the
        /// user close the progress dialog.
        /// </summary>
        private void OnSocketError(object sender, SocketException socketException)
        {
             _Logger.Error(socketException.Message);
            SetInfo("与服务器连接失败，请检查网络连接……");
            ChangeStatus(true);
        }
        #endregion

        /// <summary>
        /// Attached to all three grids; after each binding it numbers the row headers 1, 2, 3 and
        /// so on, in display order.
        /// </summary>
        private void dgvCigBrand_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            int i = 1;

            foreach (DataGridViewRow row in ((DataGridView)sender).Rows)
            {
                row.HeaderCell.Value = i.ToString();
                i++;
            }
        }

        /// <summary>
        /// Queries CL_CIG_BRAND with the chosen filters; each filter left at "全部" adds no
        /// condition.
        /// </summary>
        private void btnSearchCig_Click(object sender, EventArgs e)
        {
            #region "刷新牌号内外箱条码"
            SqlConnection conn = new SqlConnection(_fileOperate.ConnectionString);
            try
            {
                conn.Open();

                string mIsStrange = "全部";
                string mIsImport = "全部";
                string mBarCarrier = "全部";
                string mFactCode = "全部";
                string mCigBrandCode = "全部";
                string mSeriesName = "全部";

                // Maps the display choices back to stored codes: "是" is "0" and "否" is "1",
                // matching the translation done when rows are shown.
                if (cboIsStrange.Text == "否")
                {
                    mIsStrange = "1";
                }
                if (cboIsStrange.Text == "是")
                {
                    mIsStrange = "0";
                }
                if (cboIsImport.Text == "否")
                {
                    mIsImport = "1";
                }
                if (cboIsImport.Text == "是")
                {
                    mIsImport = "0";
                }
                // The carrier choices map to "01" to "04" in list order; "全部" keeps the default
                // and adds no condition.
                if (cboBarCarrier.Text == "盒")
                {
                    mBarCarrier = "01";
                }
                if (cboBarCarrier.Text == "条")
                {
                    mBarCarrier = "02";
                }
                if (cboBarCarrier.Text == "件")
                {
                    mBarCarrier = "03";
                }
                if (cboBarCarrier.Text == "其他")
                {
                    mBarCarrier = "04";
                }
                if (cboFact.Text.Equals("全部"))
                {
                    mFactCode = "全部";
                }
                else
                {
                    // Node text is "code-name", so the part before the first '-' is the factory
                    // code; e.g. "123-X" gives "123".
                    string[] strs = cboFact.Text.Split('-');
                    mFactCode = strs[0];
                }
                if (cboCigBrand.Text.Equals("全部"))
                {
                    mCigBrandCode = "全部";
                }
                else
                {
                    string[] strs = cboCigBrand.Text.Split('-');
                    mCigBrandCode = strs[0];
                }
                // The series text is used as is, so "全部" means no series filter.
                mSeriesName = cboSeriesName.Text;

                string strSql;
                SqlDataAdapter da;
                DataTable dt;


                // "where 1=1" lets every later condition begin with "and", whichever of them are
                // added.
                strSql = "select * from CL_CIG_BRAND where 1=1 ";
                // A chosen brand replaces the series filter, since a brand code already fixes its
                // series; the series only applies when the brand is "全部".
                if (mCigBrandCode.Equals("全部"))
                {
                    if (!mSeriesName.Equals("全部"))
                        strSql += "and CB_SERIES_NAME=@SeriesName ";
                }
                else
                    strSql += "and CB_CODE=@CigBrandCode ";
                if (!mIsStrange.Equals("全部"))
                    strSql += "and CB_IS_STRANGE='" + mIsStrange + "' ";
                if (!mIsImport.Equals("全部"))
                    strSql += "and CB_IS_IMPORT='" + mIsImport + "' ";
                if (!mBarCarrier.Equals("全部"))
                    strSql += "and CB_BARCARRIER='" + mBarCarrier + "' ";
                if (!mFactCode.Equals("全部"))
                    strSql += "and CB_FACT_CODE=@FactCode";

                // All three parameters are added every time, and the SQL refers only to those
                // whose condition was added.
                da = new SqlDataAdapter(strSql, conn);
                da.SelectCommand.Parameters.AddWithValue("@SeriesName", mSeriesName);
                da.SelectCommand.Parameters.AddWithValue("@CigBrandCode", mCigBrandCode);
                da.SelectCommand.Parameters.AddWithValue("@FactCode", mFactCode);
                dt = new DataTable();
                da.Fill(dt);
                dgvCigBrand.DataSource = dt;

                // Same translation of stored codes to "是" and "否" as in RefreshdgvCigBrandList, so
                // both views of the grid look the same.
                foreach (DataRow dr in dt.Rows)
                {
                    if (dr["CB_IS_STRANGE"].ToString() == "0")
                    {
                        dr["CB_IS_STRANGE"] = "是";
                    }
                    else if (dr["CB_IS_STRANGE"].ToString() == "1")
                    {
                        dr["CB_IS_STRANGE"] = "否";
                    }

                    if (dr["CB_IS_IMPORT"].ToString() == "0")
                    {
                        dr["CB_IS_IMPORT"] = "是";
                    }
                    else if (dr["CB_IS_IMPORT"].ToString() == "1")
                    {
                        dr["CB_IS_IMPORT"] = "否";
                    }
                }
                // The fresh DataTable makes the grid generate its columns again, so the same four
                // must be hidden again after every search.
                dgvCigBrand.Columns["CB_ID"].Visible = false;
                dgvCigBrand.Columns["CB_IS_PRINT"].Visible = false;
                dgvCigBrand.Columns["CB_MAX_PNUM"].Visible = false;
                dgvCigBrand.Columns["CB_BARCARRIER"].Visible = false;
            }
            catch
            {
                MessageHelper.MsgError("查询失败，请重试！");
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                    conn.Close();
            }
            #endregion
        }

        /// <summary>
        /// Queries CL_ORG_CODE filtered by the chosen organization and province; "全部" adds no
        /// condition.
        /// </summary>
        private void btnSearchOrg_Click(object sender, EventArgs e)
        {
            SqlConnection conn = new SqlConnection(_fileOperate.ConnectionString);
            try
            {
                conn.Open();
                string strSql = "select * from CL_ORG_CODE where 1=1 ";
                string mProvince = cboProv.Text;
                string mOrg = cboOrg.Text;
                string mOrgCode = "";

                // Only a chosen organization sets the code; otherwise mOrgCode stays empty and is
                // passed but not referenced.
                if (!mOrg.Equals("全部"))
                {
                    // The node text is "OC_CODE-OC_NAME", so the first part is the code.
                    string[] strs = mOrg.Split('-');
                    mOrgCode = strs[0];
                    strSql += "and OC_CODE=@OrgCode ";
                }

                if (!mProvince.Equals("全部"))
                {
                    strSql += "and OC_PROV_NAME=@ProvName";
                }


                // The OC_TYPE column of this result keeps its raw code, because only
                // RefreshdgvOrganizationList translates it.
                SqlDataAdapter da = new SqlDataAdapter(strSql, conn);
                da.SelectCommand.Parameters.AddWithValue("@OrgCode", mOrgCode);
                da.SelectCommand.Parameters.AddWithValue("@ProvName", mProvince);
                DataTable dt = new DataTable();
                da.Fill(dt);
                dgvOrganization.DataSource = dt;
                dgvOrganization.Columns["OC_ID"].Visible = false;
            }
            catch
            {
                MessageHelper.MsgError("查询失败，请重试！");
                _Logger.Error("查询失败!");
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                    conn.Close();
            }
        }

        /// <summary>
        /// Handles key release on the brand tree combo by completing the series combo's text
        /// against its items.
        /// </summary>
        private void cboCigBrand_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Editing and caret keys return early, so deleting or moving through text does not
                // bring a completion back.
                if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete ||

                   e.KeyCode == Keys.End || e.KeyCode == Keys.Home ||

                   e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)

                    return;

                // The first item that starts with the trimmed text wins; e.g. typed "ab" against
                // item "abc" sets the text to "abc".
                foreach (object item in cboSeriesName.Items)
                {
                    string itemText = cboSeriesName.GetItemText(item);
                    if (itemText.StartsWith(cboSeriesName.Text.Trim()))
                    {
                        string strLeft = cboSeriesName.Text.Trim();
                        if (itemText.StartsWith(strLeft))
                        {
                            cboSeriesName.Text = itemText;
                            // Only the added tail is selected, so with "ab" and "abc" the
                            // selection starts at 2 and is 1 character long, and the next typed
                            // key replaces it.
                            cboSeriesName.SelectionStart = strLeft.Length;
                            cboSeriesName.SelectionLength = itemText.Length - strLeft.Length;
                            break;
                        }
                    }                   
                }               
            }
            catch (Exception)
            {
               
            }
        }

        /// <summary>
        /// Handles key release on the factory tree combo with the same completion, applied to the
        /// province combo's items.
        /// </summary>
        private void cboFact_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete ||

                   e.KeyCode == Keys.End || e.KeyCode == Keys.Home ||

                   e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)

                    return;

                foreach (object item in cboProv.Items)
                {
                    string itemText = cboProv.GetItemText(item);
                    if (itemText.StartsWith(cboProv.Text.Trim()))
                    {
                        string strLeft = cboProv.Text.Trim();
                        if (itemText.StartsWith(strLeft))
                        {
                            cboProv.Text = itemText;
                            cboProv.SelectionStart = strLeft.Length;
                            cboProv.SelectionLength = itemText.Length - strLeft.Length;
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Binds the series combo to the series names of one brand code, or to all series when the
        /// code is empty, and then clears the displayed text.
        /// </summary>
        public void UpdatecboSeriesNameWithString(string code)
        {
            string strSQL = "";
            if (code.Equals(""))
            strSQL = "select distinct CB_SERIES_NAME from CL_CIG_BRAND";          
            else
            strSQL = "select distinct CB_SERIES_NAME from CL_CIG_BRAND where CB_CODE = @Code"; 

            SqlConnection conn = new SqlConnection(_fileOperate.ConnectionString);
           
            try
            {
                conn.Open();
                SqlDataAdapter da = new SqlDataAdapter(strSQL, conn);
                da.SelectCommand.Parameters.AddWithValue("@Code", code);
                DataTable dt = new DataTable();
                da.Fill(dt);

                // Binding a DataSource makes the table supply the items, with DisplayMember
                // choosing the shown column, in place of the item list filled by hand elsewhere.
                cboSeriesName.DataSource = dt;
                cboSeriesName.DisplayMember = "CB_SERIES_NAME";
                cboSeriesName.Text = "";
            }
            catch
            {
               
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                    conn.Close();
            }
        
        }

        /// <summary>
        /// Rebuilds the brand node list, with "全部" first, for one series name or for every brand
        /// when the name is "全部".
        /// </summary>
        public void UpdatecboCigBrandWithString(string code)
        {
            string strSQL = "";
            // "全部" is the no-filter choice, and the query then reads the whole table with no row
            // limit.
            if (code.Equals("全部"))
                strSQL = "select * from CL_CIG_BRAND";
            else
                strSQL = "select * from CL_CIG_BRAND where CB_SERIES_NAME = @SeriesName";          

            SqlConnection conn = new SqlConnection(_fileOperate.ConnectionString);

            try
            {
                conn.Open();
                SqlDataAdapter da = new SqlDataAdapter(strSQL, conn);
                da.SelectCommand.Parameters.AddWithValue("@SeriesName", code);
                DataTable dt = new DataTable();
                da.Fill(dt);

                // The nodes are cleared only after the query has succeeded; if the query throws,
                // the old list stays as it was.
                cboCigBrand.Nodes.Clear();
                cboCigBrand.Nodes.Add("全部");
                foreach (DataRow dr in dt.Rows)
                {
                    string str = dr["CB_CODE"].ToString() + "-" + dr["CB_NAME"].ToString();//在这部分挂载牌号字段
                    TreeNode node = new TreeNode(str);
                    cboCigBrand.Nodes.Add(node);
                }
            }
            catch
            {

            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                    conn.Close();
            }

        }

        /// <summary>
        /// Picking a series limits the brand list to that series and resets the brand choice to
        /// "全部".
        /// </summary>
        private void cboSeriesName_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdatecboCigBrandWithString(cboSeriesName.Text);
            cboCigBrand.Text = "全部";
        }

        /// <summary>
        /// Also runs as the user types in the series box, rebuilding the brand list from the text
        /// typed so far.
        /// </summary>
        private void cboSeriesName_TextUpdate(object sender, EventArgs e)
        {
            UpdatecboCigBrandWithString(cboSeriesName.Text);
            cboCigBrand.Text = "全部";
        }

        /// <summary>
        /// Disposing on close lets GetInstance see IsDisposed and build a new form the next time.
        /// </summary>
        private void FrmBaseCode_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Dispose();
        }
    }
}
