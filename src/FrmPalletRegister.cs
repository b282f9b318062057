/*
 * Shows a dialog to add a new RFID reader registration or edit an existing one. The constructors
 * run InitializeComponent and then LoadXMLParam, which reads DeviceConfiguration.xml into one list
 * of reader types and one flat list of devices linked by type index. Choosing a type filters its
 * devices into curDeviceList for the second combo box, and choosing a device loads its assembly
 * and puts that assembly's parameter control in panelParam through SetCtlParam. When lblID holds
 * an id, the Load handler reads the stored record and restores the combo selections and
 * parameters; on confirm the form validates input, asks the parameter control for its parameter
 * string, and either adds or updates the record before returning DialogResult.OK. The caller must
 * set strSqlConnectin before the dialog is shown, since every database call in the form builds its
 * register object from it.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Xml;
using RFIDApplication.Common.Helper.Property;
using RFIDApplication.Common.Model;

namespace RFIDApplication.Common.Helper
{
    /// <summary> 
    /// 托盘登记窗体
    /// </summary>
    public class FrmPalletRegister : Form
    {
        private IContainer components;
        private Label label1;
        private Label label2;
        private Label label3;
        private GroupBox groupBox1;
        private Button btnConfirm;
        private Button btnCancel;
        private Label label5;
        private TextBox txtDesp;
        private GroupBox groupBox2;
        internal TextBox txtDeviceName;
        internal ComboBox cmbDeviceBigType;
        internal ComboBox cmbDeviceSmallType;
        private Label label6;
        internal TextBox txtCode;
        private Label lblID;
        private Label label7;
        private RadioButton rbtnDisable;
        private RadioButton rbtnEnable;
        private Panel panelParam;

        /// <summary>
        /// One entry per DeviceType element in file order; once bound, a cmbDeviceBigType index is
        /// also an index here and the parentID of that type's devices.
        /// </summary>
        List<DeviceType> deviceTypeList = new List<DeviceType>();
        /// <summary>
        /// Every device of every type; parentID is the position of its type in deviceTypeList.
        /// </summary>
        List<Device> deviceList = new List<Device>();
        /// <summary>
        /// Devices of the currently selected type; this list is the data source of
        /// cmbDeviceSmallType, so that combo's SelectedIndex indexes into it.
        /// </summary>
        List<Device> curDeviceList = new List<Device>();
        /// <summary>
        /// Passed to the EPC and EPC2 adapters when their parameter control is created; stays 0 for
        /// the constructors without iDBType.
        /// </summary>
        int iPalletInfoDBType;
        /// <summary>
        /// Read by GetDevice, AddDevice and UpdateDevice; assigning it after construction still
        /// works because the Load handler runs only when the form is shown.
        /// </summary>
        public string strSqlConnectin;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Event handlers are attached here, so this must run before LoadXMLParam, whose
        /// SelectedIndex assignments raise them; btnCancel closes the dialog through its
        /// DialogResult with no handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbDeviceBigType = new System.Windows.Forms.ComboBox();
            this.cmbDeviceSmallType = new System.Windows.Forms.ComboBox();
            this.txtDeviceName = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panelParam = new System.Windows.Forms.Panel();
            this.rbtnDisable = new System.Windows.Forms.RadioButton();
            this.rbtnEnable = new System.Windows.Forms.RadioButton();
            this.txtDesp = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtCode = new System.Windows.Forms.TextBox();
            this.lblID = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(51, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "电子标签标准：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(63, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "读写器类型：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(63, 120);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "读写器名称：";
            // 
            // cmbDeviceBigType
            // 
            this.cmbDeviceBigType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDeviceBigType.FormattingEnabled = true;
            this.cmbDeviceBigType.Location = new System.Drawing.Point(156, 26);
            this.cmbDeviceBigType.Name = "cmbDeviceBigType";
            this.cmbDeviceBigType.Size = new System.Drawing.Size(266, 20);
            this.cmbDeviceBigType.TabIndex = 1;
            this.cmbDeviceBigType.SelectedIndexChanged += new System.EventHandler(this.cmbDeviceBigType_SelectedIndexChanged);
            // 
            // cmbDeviceSmallType
            // 
            this.cmbDeviceSmallType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDeviceSmallType.FormattingEnabled = true;
            this.cmbDeviceSmallType.Location = new System.Drawing.Point(156, 56);
            this.cmbDeviceSmallType.Name = "cmbDeviceSmallType";
            this.cmbDeviceSmallType.Size = new System.Drawing.Size(266, 20);
            this.cmbDeviceSmallType.TabIndex = 2;
            this.cmbDeviceSmallType.SelectedIndexChanged += new System.EventHandler(this.cmbDeviceSmallType_SelectedIndexChanged);
            // 
            // txtDeviceName
            // 
            this.txtDeviceName.Location = new System.Drawing.Point(156, 116);
            this.txtDeviceName.MaxLength = 100;
            this.txtDeviceName.Name = "txtDeviceName";
            this.txtDeviceName.Size = new System.Drawing.Size(266, 21);
            this.txtDeviceName.TabIndex = 3;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panelParam);
            this.groupBox1.Controls.Add(this.rbtnDisable);
            this.groupBox1.Controls.Add(this.rbtnEnable);
            this.groupBox1.Controls.Add(this.txtDesp);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Location = new System.Drawing.Point(7, 183);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(451, 150);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "设备参数设置";
            // 
            // panelParam
            // 
            this.panelParam.Location = new System.Drawing.Point(58, 17);
            this.panelParam.Name = "panelParam";
            this.panelParam.Size = new System.Drawing.Size(392, 33);
            this.panelParam.TabIndex = 10;
            // 
            // rbtnDisable
            // 
            this.rbtnDisable.AutoSize = true;
            this.rbtnDisable.Location = new System.Drawing.Point(221, 119);
            this.rbtnDisable.Name = "rbtnDisable";
            this.rbtnDisable.Size = new System.Drawing.Size(47, 16);
            this.rbtnDisable.TabIndex = 9;
            this.rbtnDisable.Text = "停用";
            this.rbtnDisable.UseVisualStyleBackColor = true;
            // 
            // rbtnEnable
            // 
            this.rbtnEnable.AutoSize = true;
            this.rbtnEnable.Checked = true;
            this.rbtnEnable.Location = new System.Drawing.Point(156, 119);
            this.rbtnEnable.Name = "rbtnEnable";
            this.rbtnEnable.Size = new System.Drawing.Size(47, 16);
            this.rbtnEnable.TabIndex = 8;
            this.rbtnEnable.TabStop = true;
            this.rbtnEnable.Text = "启用";
            this.rbtnEnable.UseVisualStyleBackColor = true;
            // 
            // txtDesp
            // 
            this.txtDesp.Location = new System.Drawing.Point(156, 59);
            this.txtDesp.MaxLength = 255;
            this.txtDesp.Multiline = true;
            this.txtDesp.Name = "txtDesp";
            this.txtDesp.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDesp.Size = new System.Drawing.Size(266, 50);
            this.txtDesp.TabIndex = 5;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(98, 121);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 12);
            this.label7.TabIndex = 0;
            this.label7.Text = "状态：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(98, 62);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 12);
            this.label5.TabIndex = 0;
            this.label5.Text = "备注：";
            // 
            // btnConfirm
            // 
            this.btnConfirm.Location = new System.Drawing.Point(249, 345);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(75, 23);
            this.btnConfirm.TabIndex = 6;
            this.btnConfirm.Text = "添加";
            this.btnConfirm.UseVisualStyleBackColor = true;
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(349, 345);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.txtCode);
            this.groupBox2.Controls.Add(this.cmbDeviceBigType);
            this.groupBox2.Controls.Add(this.txtDeviceName);
            this.groupBox2.Controls.Add(this.cmbDeviceSmallType);
            this.groupBox2.Location = new System.Drawing.Point(7, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(451, 165);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "设备信息设置";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(63, 89);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(77, 12);
            this.label6.TabIndex = 0;
            this.label6.Text = "读写器编号：";
            // 
            // txtCode
            // 
            this.txtCode.Location = new System.Drawing.Point(156, 85);
            this.txtCode.MaxLength = 20;
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(266, 21);
            this.txtCode.TabIndex = 3;
            // 
            // lblID
            // 
            this.lblID.AutoSize = true;
            this.lblID.Location = new System.Drawing.Point(5, 338);
            this.lblID.Name = "lblID";
            this.lblID.Size = new System.Drawing.Size(0, 12);
            this.lblID.TabIndex = 9;
            this.lblID.Visible = false;
            // 
            // FrmPalletRegister
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(471, 383);
            this.Controls.Add(this.lblID);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmPalletRegister";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "添加电子标签读写器设备";
            this.Load += new System.EventHandler(this.FrmPalletRegister_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// The DB type is stored before LoadXMLParam, so the parameter control built during loading
        /// receives it.
        /// </summary>
        public FrmPalletRegister(int iDBType)
        {
            InitializeComponent();
            this.iPalletInfoDBType = iDBType;
            LoadXMLParam();
        }

        /// <summary>
        /// The id goes into the hidden lblID, which the Load handler and btnConfirm_Click test to
        /// choose edit mode, and it must parse as Int32 there.
        /// </summary>
        public FrmPalletRegister(string id, int iDBType)
        {
            InitializeComponent();

            this.btnConfirm.Text = "修改";
            this.Text = "修改电子标签读写器";
            this.lblID.Text = id;

            // Set before LoadXMLParam so the parameter control created during loading receives
            // this DB type.
            this.iPalletInfoDBType = iDBType;

            LoadXMLParam();
        }

        /// <summary>
        /// Add mode with iPalletInfoDBType left at 0.
        /// </summary>
        public FrmPalletRegister()
        {
            InitializeComponent();

            LoadXMLParam();
        }

        /// <summary>
        /// Edit mode with iPalletInfoDBType left at 0.
        /// </summary>
        public FrmPalletRegister(string id)
        {
            InitializeComponent();

            this.btnConfirm.Text = "修改";
            this.Text = "修改电子标签读写器";
            this.lblID.Text = id;

            LoadXMLParam();
        }

        /// <summary>
        /// Selecting the type first matters: its SelectedIndexChanged handler rebuilds
        /// curDeviceList, and only then can the stored device class be found among the small-type
        /// items.
        /// </summary>
        private void LoadDeviceInfo(int id)
        {
            try
            {
                PalletCollector model = this.GetDevice(id);
                if (model != null)
                {
                    this.txtDeviceName.Text = model.CompoName;
                    this.txtCode.Text = model.CompoCode;
                    string compoDllName = model.CompoDllName;

                    string compoInfo = model.CompoInfo;
                    // A failure while restoring selections or parameters is reported here, yet the
                    // memo and state below are still filled in.
                    try
                    {
                        string controlDLLName = model.CompoControlDllName;
                        string controlFullClassName = model.DeviceControlFullClassName;

                        for (int i = 0; i < this.cmbDeviceBigType.Items.Count; i++)
                        {
                            // Items are DeviceType objects because the combo is bound to
                            // deviceTypeList.
                            DeviceType devType = (DeviceType)cmbDeviceBigType.Items[i];
                            if (devType.dllName.Equals(compoDllName))
                            {
                                this.cmbDeviceBigType.SelectedIndex = i;
                                break;
                            }
                        }

                        for (int i = 0; i < this.cmbDeviceSmallType.Items.Count; i++)
                        {
                            Device dev = (Device)cmbDeviceSmallType.Items[i];
                            if (dev.fullClassName.Equals(controlFullClassName))
                            {
                                this.cmbDeviceSmallType.SelectedIndex = i;
                                break;
                            }
                        }

                        // Replaces the control placed by the selection handlers with one showing
                        // the saved parameter string.
                        SetCtlParam(controlDLLName, controlFullClassName, compoInfo);
                    }
                    catch (Exception ex)
                    {
                        MessageHelper.MsgError("加载设备参数时出错！" + ex.ToString());
                    }

                    this.txtDesp.Text = model.Memo;
                    // "1" checks Enable and "0" checks Disable; any other stored value leaves both
                    // unchecked.
                    this.rbtnEnable.Checked = model.State == "1" ? true : false;
                    this.rbtnDisable.Checked = model.State == "0" ? true : false;
                }
            }
            catch (Exception ex)
            {
                MessageHelper.MsgError(ex.Message);
            }
        }

        /// <summary>
        /// 读取一个读写器的注册信息，不存在时返回 null
        /// </summary>
        protected virtual PalletCollector GetDevice(int id)
        {
            PalletCollectorRegister pcRegister = new PalletCollectorRegister(strSqlConnectin);
            // The id is an int, so the filter text is always digits after "PCI_ID=".
            System.Data.DataSet ds = pcRegister.GetList(" where PCI_ID=" + id.ToString());
            // Zero rows or more than one row both give null, and LoadDeviceInfo then leaves the
            // fields empty.
            if (ds.Tables[0].Rows.Count != 1)
            {
                return null;
            }
            System.Data.DataRow dr = ds.Tables[0].Rows[0];
            PalletCollector model = new PalletCollector();
            // DBNull columns turn into empty strings through ToString.
            model.CompoName = dr["PCI_COMPO_NAME"].ToString();
            model.CompoCode = dr["PCI_COMPO_CODE"].ToString();
            model.CompoDllName = dr["PCI_COMPO_DLLNAME"].ToString();
            model.CompoInfo = dr["PCI_COMPO_INFO"].ToString();
            model.CompoControlDllName = dr["PCI_COMPO_CONTROL_DLLNAME"].ToString();
            model.DeviceControlFullClassName = dr["PCI_DEVICE_CONTROL_FULLCLASSNAME"].ToString();
            model.Memo = dr["PCI_MEMO"].ToString();
            model.State = dr["PCI_STATE"].ToString();
            return model;
        }

        /// <summary>
        /// 新增读写器，编号已存在时提示并返回 false
        /// </summary>
        protected virtual bool AddDevice(PalletCollector model)
        {
            PalletCollectorRegister pcRegister = new PalletCollectorRegister(strSqlConnectin);
            // A duplicate CompoCode shows a warning and returns false, which keeps the dialog
            // open.
            if (pcRegister.Exists(model.CompoCode))
            {
                MessageHelper.Warning("此读写器编号已经存在！");
                return false;
            }
            pcRegister.Add(model);
            return true;
        }

        /// <summary>
        /// 修改读写器，成功时返回 true
        /// </summary>
        protected virtual bool UpdateDevice(PalletCollector model)
        {
            PalletCollectorRegister pcRegister = new PalletCollectorRegister(strSqlConnectin);
            // Always returns true; a failed update surfaces only as an exception caught in
            // btnConfirm_Click.
            pcRegister.Update(model);
            return true;
        }

        private void LoadXMLParam()
        {
            try
            {
                string configFile = SysPropertyManager.GetConfigFile("Configuration\\DeviceConfiguration.xml");
                XmlDocument xmlDoc = new XmlDocument();

                xmlDoc.Load(configFile);
                // Types are numbered by their position in this list, and that number becomes each
                // child device's parentID.
                XmlNodeList typeNode = xmlDoc.GetElementsByTagName("DeviceType");

                for (int i = 0; i < typeNode.Count; i++)
                {
                    XmlNode node = typeNode[i];
                    DeviceType deviceType = new DeviceType();

                    // A missing attribute makes the indexer return null and the Value access
                    // throw, which aborts the whole load through the catch below.
                    deviceType.name = node.Attributes["TypeName"].Value;
                    string typeDll = deviceType.dllName = node.Attributes["TypeDLLName"].Value;
                    deviceType.fullClassName = node.Attributes["TypeFullClassName"].Value;

                    this.deviceTypeList.Add(deviceType);
                    this.cmbDeviceBigType.Items.Add(deviceType.name);
                    // Every child node is read as a device and must carry DeviceDLLName and
                    // DeviceFullClassName, otherwise the load fails the same way.
                    XmlNodeList deviceNode = node.ChildNodes;
                    for (int j = 0; j < deviceNode.Count; j++)
                    {
                        node = deviceNode[j];
                        Device device = new Device();
                        device.parentID = i;
                        device.dllName = node.Attributes["DeviceDLLName"].Value;
                        device.fullClassName = node.Attributes["DeviceFullClassName"].Value;
                        device.deviceName = node.InnerText;

                        // standType depends only on the type's DLL name, so all devices of one
                        // type share it; for example "X.EPC2.dll" matches "EPC2" before the
                        // broader "EPC" test, and a name matching none leaves standType unset.
                        if (typeDll.Contains("ISO180006B"))
                        {
                            device.standType = "ISO180006B";
                        }
                        else if (typeDll.Contains("EPC2"))
                        {
                            device.standType = "EPC2";
                        }
                        else if (typeDll.Contains("EPC"))//必须放在后面！因为前面两个类型是包含关系
                        {
                            device.standType = "EPC";
                        }

                        this.deviceList.Add(device);
                    }
                }

                //设置默认值
                this.cmbDeviceBigType.DataSource = deviceTypeList;
                // An empty configuration makes this throw, which leads to the error message and
                // the form closing on load.
                this.cmbDeviceBigType.SelectedIndex = 0;

                if (this.cmbDeviceBigType.Items.Count >= 0)
                {
                    this.cmbDeviceBigType.SelectedIndex = 0;
                    // Called directly because setting an index that is already 0 raises no event,
                    // and curDeviceList must still be filled.
                    this.cmbDeviceBigType_SelectedIndexChanged(this.cmbDeviceBigType, EventArgs.Empty);
                }

                if (this.cmbDeviceSmallType.Items.Count >= 0)
                {
                    this.cmbDeviceSmallType.SelectedIndex = 0;
                    // Likewise ensures the first device's parameter control is placed even when
                    // the index did not change.
                    this.cmbDeviceSmallType_SelectedIndexChanged(this.cmbDeviceSmallType, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                // On any parse or load failure the form closes itself as soon as it is loaded, so
                // ShowDialog returns Cancel.
                MessageHelper.MsgError("加载设备配置文件失败！" + ex.Message + "\r\n" + ex.StackTrace);
                this.Load += delegate { this.Close(); };
            }
        }

        private void cmbDeviceBigType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo is unbound before the shared list is cleared and refilled, then bound
            // again so it picks up the new contents.
            this.cmbDeviceSmallType.DataSource = null;
            this.curDeviceList.Clear();
            int index = this.cmbDeviceBigType.SelectedIndex;
            for (int i = 0; i < deviceList.Count; i++)
            {
                // Example: with types A at 0 and B at 1, selecting B keeps only the devices whose
                // parentID is 1.
                if (index == deviceList[i].parentID)
                {
                    this.curDeviceList.Add(deviceList[i]);
                }
            }
            this.cmbDeviceSmallType.DataSource = curDeviceList;
            // A type with no devices makes this assignment throw.
            this.cmbDeviceSmallType.SelectedIndex = 0;
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            if (this.txtCode.Text.Trim() == "")
            {
                MessageHelper.Warning("读写器编号不能为空！");
                return;
            }
            if (this.txtDeviceName.Text.Trim() == "")
            {
                MessageHelper.Warning("读写器名称不能为空！");
                return;
            }

            // Both indexes come from bound combos, so they index deviceTypeList and curDeviceList
            // directly.
            int index = this.cmbDeviceBigType.SelectedIndex;
            int deviceIndex = this.cmbDeviceSmallType.SelectedIndex;

            PalletCollector model = new PalletCollector();
            model.CompoCode = this.txtCode.Text.Trim();
            model.CompoName = this.txtDeviceName.Text.Trim();
            model.CompoDllName = this.deviceTypeList[index].dllName;
            model.DeviceFullClassName = this.deviceTypeList[index].fullClassName;
            model.CompoControlDllName = this.curDeviceList[deviceIndex].dllName;
            model.DeviceControlFullClassName = this.curDeviceList[deviceIndex].fullClassName;

            // The plug-in control placed by SetCtlParam is expected to be the only child of
            // panelParam; without one the parameters count as not valid.
            IRFIDParam param = panelParam.Controls.Count > 0 ? panelParam.Controls[0] as IRFIDParam : null;
            model.CompoInfo = param == null ? "" : param.GetParam();

            // An empty parameter string, whether from the control or from a missing control,
            // blocks saving.
            if (model.CompoInfo == "")
            {
                MessageHelper.MsgInfo("不是合法的设备参数！");
                return;
            }
            model.Memo = this.txtDesp.Text.Trim();
            // Stored as "1" or "0", the same values LoadDeviceInfo reads back.
            model.State = this.rbtnEnable.Checked ? "1" : "0";

            try
            {
                // A non-empty hidden id means edit mode and is copied into model.ID for the
                // update.
                if (this.lblID.Text.Trim() != "")
                {
                    model.ID = Int32.Parse(this.lblID.Text.Trim());
                    if (!this.UpdateDevice(model))
                    {
                        return;
                    }
                    MessageHelper.MsgInfo("修改成功！");
                }
                else
                {
                    if (!this.AddDevice(model))
                    {
                        return;
                    }
                    MessageHelper.MsgInfo("添加成功！");
                }
                // Reached only on success; setting DialogResult closes the modal dialog, while the
                // early returns and the catch leave it open for correction.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception err)
            {
                MessageHelper.MsgError(err.Message);
            }
        }

        private void FrmPalletRegister_Load(object sender, EventArgs e)
        {
            if (this.lblID.Text.Trim() != "")
            {
                // Runs outside any try, so an id that does not parse as Int32 throws from the Load
                // handler.
                int id = Int32.Parse(this.lblID.Text.Trim());

                this.LoadDeviceInfo(id);
                // The code cannot be edited in edit mode, so the value AddDevice checks for
                // duplicates stays fixed.
                this.txtCode.Enabled = false;
            }
        }

        private void cmbDeviceSmallType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // A negative index, as during rebinding, is reset to the first device.
                if (this.cmbDeviceSmallType.SelectedIndex < 0)
                {
                    this.cmbDeviceSmallType.SelectedIndex = 0;
                }

                string dllName = curDeviceList[this.cmbDeviceSmallType.SelectedIndex].dllName;
                string fullName = curDeviceList[this.cmbDeviceSmallType.SelectedIndex].fullClassName;
                // An empty parameter string makes the new control show its own defaults.
                this.SetCtlParam(dllName, fullName, string.Empty);
            }
            catch (Exception ex)
            {
                MessageHelper.MsgError("加载设备参数时出错！" + ex.Message);
            }
        }

        /// <summary>
        /// Loads the device assembly from the dllName path, creates fullName from it, and picks the
        /// adapter interface by the current type's standType; if the instance does not implement
        /// that interface, the method returns and the previous control stays in panelParam.
        /// </summary>
        private void SetCtlParam(string dllName, string fullName, string param)
        {
            Assembly assembly = Assembly.LoadFrom(dllName);

            if (curDeviceList[0].standType == "ISO180006B")
            {
                IRFIDISO180006BControlAdapter deviceCtl = assembly.CreateInstance(fullName) as IRFIDISO180006BControlAdapter;
                if (deviceCtl == null)
                {
                    return;
                }

                // The ISO180006B adapter builds its control without the DB type, unlike the EPC2
                // and EPC branches.
                IRFIDParam deviceParam = deviceCtl.GetRFIDParamCtl();
                if (!string.IsNullOrEmpty(param))
                {
                    deviceParam.SetParam(param);
                }
                UserControl ctl = deviceParam as UserControl;
                // Dispose also removes the control from panelParam.Controls, which is why this
                // loop ends.
                while (panelParam.Controls.Count > 0)
                {
                    panelParam.Controls[0].Dispose();
                }
                panelParam.Controls.Add(ctl);
            }
            if (curDeviceList[0].standType == "EPC2")
            {
                IRFIDEPC2ControlAdapter deviceCtl = assembly.CreateInstance(fullName) as IRFIDEPC2ControlAdapter;
                if (deviceCtl == null)
                {
                    return;
                }

                IRFIDParam deviceParam = deviceCtl.GetRFIDParamCtl(this.iPalletInfoDBType);
                if (!string.IsNullOrEmpty(param))
                {
                    deviceParam.SetParam(param);
                }
                UserControl ctl = deviceParam as UserControl;
                while (panelParam.Controls.Count > 0)
                {
                    panelParam.Controls[0].Dispose();
                }
                panelParam.Controls.Add(ctl);
            }

            if (curDeviceList[0].standType == "EPC")
            {
                IRFIDEPCControlAdapter deviceCtl = assembly.CreateInstance(fullName) as IRFIDEPCControlAdapter;
                if (deviceCtl == null)
                {
                    return;
                }

                IRFIDParam deviceParam = deviceCtl.GetRFIDParamCtl(this.iPalletInfoDBType);
                if (!string.IsNullOrEmpty(param))
                {
                    deviceParam.SetParam(param);
                }
                UserControl ctl = deviceParam as UserControl;
                while (panelParam.Controls.Count > 0)
                {
                    panelParam.Controls[0].Dispose();
                }
                panelParam.Controls.Add(ctl);
            }
        }
    }
}
