/*
 * A dialog for adding or editing one antenna record tied to a reader. The parameterless
 * constructor gives add mode. The id constructor gives edit mode by storing the id in the hidden
 * lblID label, and every later branch tests that label's text to choose between adding and
 * updating. strSqlConnectin must be set before the form loads, because Load binds the reader list
 * and, in edit mode, fetches and shows the record. Both steps go through protected virtual data
 * methods that a derived form can override. btnConfirm_Click validates the input, builds a
 * PalletSubCollector and adds or updates it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using RFIDApplication.Common.Model;

namespace RFIDApplication.Common.Helper
{
    /// <summary>
    /// 检测天线登记窗体
    /// </summary>
    public class FrmPalletSubRegister : Form
    {
        private IContainer components;
        private GroupBox groupBox1;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        protected ComboBox cmbCollector;
        private TextBox txtCode;
        private TextBox txtName;
        private TextBox txtParam;
        private RadioButton rbtnEnable;
        private RadioButton rbtnDisable;
        private TextBox txtMemo;
        private Button btnConfirm;
        private Button btnCancel;
        private Label lblID;

        /// <summary>
        /// Connection string passed to every data-access helper. It is first read when the form
        /// loads, not at construction.
        /// </summary>
        public string strSqlConnectin;

        public FrmPalletSubRegister()
        {
            InitializeComponent();
        }

        public FrmPalletSubRegister(string id)
        {
            InitializeComponent();

            this.btnConfirm.Text = "修改";
            this.Text = "修改检测天线";
            // The hidden label is the only place the id is kept, so its text also serves as the
            // edit-mode flag.
            this.lblID.Text = id;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbCollector = new System.Windows.Forms.ComboBox();
            this.txtCode = new System.Windows.Forms.TextBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.txtParam = new System.Windows.Forms.TextBox();
            this.rbtnEnable = new System.Windows.Forms.RadioButton();
            this.rbtnDisable = new System.Windows.Forms.RadioButton();
            this.txtMemo = new System.Windows.Forms.TextBox();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblID = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cmbCollector);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtCode);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txtName);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.txtParam);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.rbtnEnable);
            this.groupBox1.Controls.Add(this.rbtnDisable);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.txtMemo);
            this.groupBox1.Location = new System.Drawing.Point(7, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(451, 250);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "检测天线信息设置";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(63, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "所属读写器：";
            // 
            // cmbCollector
            // 
            this.cmbCollector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCollector.FormattingEnabled = true;
            this.cmbCollector.Location = new System.Drawing.Point(156, 26);
            this.cmbCollector.Name = "cmbCollector";
            this.cmbCollector.Size = new System.Drawing.Size(266, 20);
            this.cmbCollector.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(75, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "天线编号：";
            // 
            // txtCode
            // 
            this.txtCode.Location = new System.Drawing.Point(156, 56);
            this.txtCode.MaxLength = 20;
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(266, 21);
            this.txtCode.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(75, 90);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "天线名称：";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(156, 86);
            this.txtName.MaxLength = 100;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(266, 21);
            this.txtName.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(75, 120);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = "天线参数：";
            // 
            // txtParam
            // 
            this.txtParam.Location = new System.Drawing.Point(156, 116);
            this.txtParam.MaxLength = 1000;
            this.txtParam.Name = "txtParam";
            this.txtParam.Size = new System.Drawing.Size(266, 21);
            this.txtParam.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(99, 150);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 12);
            this.label5.TabIndex = 0;
            this.label5.Text = "状态：";
            // 
            // rbtnEnable
            // 
            this.rbtnEnable.AutoSize = true;
            this.rbtnEnable.Checked = true;
            this.rbtnEnable.Location = new System.Drawing.Point(156, 148);
            this.rbtnEnable.Name = "rbtnEnable";
            this.rbtnEnable.Size = new System.Drawing.Size(47, 16);
            this.rbtnEnable.TabIndex = 5;
            this.rbtnEnable.TabStop = true;
            this.rbtnEnable.Text = "启用";
            this.rbtnEnable.UseVisualStyleBackColor = true;
            // 
            // rbtnDisable
            // 
            this.rbtnDisable.AutoSize = true;
            this.rbtnDisable.Location = new System.Drawing.Point(221, 148);
            this.rbtnDisable.Name = "rbtnDisable";
            this.rbtnDisable.Size = new System.Drawing.Size(47, 16);
            this.rbtnDisable.TabIndex = 6;
            this.rbtnDisable.Text = "停用";
            this.rbtnDisable.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(99, 180);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 0;
            this.label6.Text = "备注：";
            // 
            // txtMemo
            // 
            this.txtMemo.Location = new System.Drawing.Point(156, 176);
            this.txtMemo.MaxLength = 200;
            this.txtMemo.Multiline = true;
            this.txtMemo.Name = "txtMemo";
            this.txtMemo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtMemo.Size = new System.Drawing.Size(266, 50);
            this.txtMemo.TabIndex = 7;
            // 
            // btnConfirm
            // 
            this.btnConfirm.Location = new System.Drawing.Point(249, 275);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(75, 23);
            this.btnConfirm.TabIndex = 8;
            this.btnConfirm.Text = "添加";
            this.btnConfirm.UseVisualStyleBackColor = true;
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(349, 275);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lblID
            // 
            this.lblID.AutoSize = true;
            this.lblID.Location = new System.Drawing.Point(5, 280);
            this.lblID.Name = "lblID";
            this.lblID.Size = new System.Drawing.Size(0, 12);
            this.lblID.TabIndex = 10;
            this.lblID.Visible = false;
            // 
            // FrmPalletSubRegister
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(471, 313);
            this.Controls.Add(this.lblID);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnConfirm);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmPalletSubRegister";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "添加检测天线";
            this.Load += new System.EventHandler(this.FrmPalletSubRegister_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region 数据访问（FrmScannerSubRegister 改为扫描器适配器的天线）
        /// <summary>
        /// 把读写器列表绑定到 cmbCollector（显示名称，值为读写器 ID）
        /// </summary>
        protected virtual void BindCollectors()
        {
            this.cmbCollector.DisplayMember = "PCI_COMPO_NAME";
            this.cmbCollector.ValueMember = "PCI_ID";
            // The members are set before DataSource, so the combo binds once with the correct
            // display and value columns. Only the first table of the list is used.
            this.cmbCollector.DataSource = new PalletCollectorRegister(strSqlConnectin).GetList().Tables[0];
        }

        protected virtual PalletSubCollector GetSubDevice(int id)
        {
            return new PalletSubColletorRegister(strSqlConnectin).GetModel(id);
        }

        protected virtual bool SubDeviceExists(string code)
        {
            return new PalletSubColletorRegister(strSqlConnectin).Exists(code);
        }

        protected virtual void AddSubDevice(PalletSubCollector model)
        {
            new PalletSubColletorRegister(strSqlConnectin).Add(model);
        }

        protected virtual void UpdateSubDevice(PalletSubCollector model)
        {
            new PalletSubColletorRegister(strSqlConnectin).Update(model);
        }
        #endregion

        private void FrmPalletSubRegister_Load(object sender, EventArgs e)
        {
            try
            {
                this.BindCollectors();
                // An empty id means add mode, so the fields keep their designer defaults.
                if (this.lblID.Text.Trim() == "")
                {
                    return;
                }
                // Int32.Parse throws on a non-numeric id, and the catch below shows that as an
                // error message.
                PalletSubCollector model = this.GetSubDevice(Int32.Parse(this.lblID.Text.Trim()));
                if (model == null)
                {
                    return;
                }
                this.txtCode.Text = model.Code;
                // The code identifies the antenna, so it cannot be changed.
                this.txtCode.Enabled = false;
                this.txtName.Text = model.SubCollecterName;
                this.txtParam.Text = model.CompoInfo;
                this.txtMemo.Text = model.Memo;
                // A State other than "1" or "0" leaves both radio buttons unchecked.
                this.rbtnEnable.Checked = model.State == "1";
                this.rbtnDisable.Checked = model.State == "0";
                // The selection is reset first, so a reader missing from the list leaves the combo
                // unselected. btnConfirm_Click then refuses to save.
                this.cmbCollector.SelectedIndex = -1;
                for (int i = 0; i < this.cmbCollector.Items.Count; i++)
                {
                    DataRowView row = (DataRowView)this.cmbCollector.Items[i];
                    // The values are compared as strings so the numeric type of the column does
                    // not matter. For example, PCI_ID 7 matches CollecterId 7.
                    if (row[this.cmbCollector.ValueMember].ToString() == model.CollecterId.ToString())
                    {
                        this.cmbCollector.SelectedIndex = i;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageHelper.MsgError(ex.Message);
            }
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            if (this.cmbCollector.SelectedIndex < 0)
            {
                MessageHelper.Warning("请选择所属读写器！");
                return;
            }
            if (this.txtCode.Text.Trim() == "")
            {
                MessageHelper.Warning("天线编号不能为空！");
                return;
            }
            if (this.txtName.Text.Trim() == "")
            {
                MessageHelper.Warning("天线名称不能为空！");
                return;
            }

            PalletSubCollector model = new PalletSubCollector();
            // SelectedValue is the reader's PCI_ID, because BindCollectors set it as the
            // ValueMember.
            model.CollecterId = Convert.ToInt32(this.cmbCollector.SelectedValue);
            model.Code = this.txtCode.Text.Trim();
            model.SubCollecterName = this.txtName.Text.Trim();
            model.CompoInfo = this.txtParam.Text.Trim();
            model.Memo = this.txtMemo.Text.Trim();
            model.State = this.rbtnEnable.Checked ? "1" : "0";
            try
            {
                // Edit mode skips the duplicate-code check. The code box was disabled on load
                // whenever the record was found.
                if (this.lblID.Text.Trim() != "")
                {
                    model.ID = Int32.Parse(this.lblID.Text.Trim());
                    this.UpdateSubDevice(model);
                    MessageHelper.MsgInfo("修改成功！");
                }
                else
                {
                    // Duplicate codes are refused only when adding. The check and the insert are
                    // separate calls.
                    if (this.SubDeviceExists(model.Code))
                    {
                        MessageHelper.Warning("此天线编号已经存在！");
                        return;
                    }
                    this.AddSubDevice(model);
                    MessageHelper.MsgInfo("添加成功！");
                }
                // Setting DialogResult closes the modal form. After a duplicate code or an
                // exception it is never set, so the form stays open for correction.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception err)
            {
                MessageHelper.MsgError(err.Message);
            }
        }
    }
}
