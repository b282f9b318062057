/*
 * Dialog for adding or editing one feedback device record, saved through the static
 * ControllerRegister class. The one-argument constructor opens an empty form for adding; the
 * two-argument one also loads the record by code and locks the code box. Saving checks the
 * required fields, maps the state box to "1" or "0", then updates, or on add rejects an existing
 * code before inserting. On success the dialog closes with DialogResult.OK; on an error the
 * message is shown and the dialog stays open.
 */
namespace RFIDApplication.Common.Helper.Controller.UI
{
    using RFIDApplication.Common.Helper;
    using RFIDApplication.Common.Helper.Controller.Bussiness;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 添加/修改反馈器（CONTROLLER_REGISTER），通过ControllerRegister保存
    /// </summary>
    public class FrmControllerRegister : Form
    {
        /// <summary>
        /// Set only by the editing constructor; it makes save update instead of insert.
        /// </summary>
        private bool _modifyFlag;
        private Button btnCancel;
        private Button btnSave;
        private ComboBox cboState;
        private IContainer components;
        private GroupBox groupBox1;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private TextBox txtCode;
        private TextBox txtName;
        private TextBox txtParam;
        private TextBox txtRemark;

        public FrmControllerRegister(string connStr)
        {
            this.InitializeComponent();
            // The connection string is stored on the static ControllerRegister, so it must be set
            // before any of its calls and applies to every later use of that class.
            ControllerRegister.ConnString = connStr;
            this.cboState.SelectedIndex = 0;
        }

        /// <summary>
        /// Chaining to this(connStr) builds the controls and sets the connection string before the
        /// record is queried.
        /// </summary>
        public FrmControllerRegister(string controllerCode, string connStr) : this(connStr)
        {
            this._modifyFlag = true;
            this.txtCode.ReadOnly = true;
            try
            {
                DataSet ds = ControllerRegister.Query(controllerCode, "");
                if ((ds != null) && (ds.Tables[0].Rows.Count > 0))
                {
                    DataRow row = ds.Tables[0].Rows[0];
                    this.txtCode.Text = row["CR_CODE"].ToString();
                    this.txtName.Text = row["CR_NAME"].ToString();
                    this.txtParam.Text = row["CR_COMM_PARAM"].ToString();
                    // Any CR_STATE other than "1", including null, shows as 停用.
                    this.cboState.SelectedIndex = (row["CR_STATE"].ToString() == "1") ? 0 : 1;
                    this.txtRemark.Text = row["CR_REMARK"].ToString();
                }
            }
            catch (Exception ex)
            {
                // On a load error the form still opens in edit mode, with empty or partly filled
                // fields.
                MessageHelper.MsgError(ex.Message);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string code = this.txtCode.Text.Trim();
            if (code == "")
            {
                MessageHelper.Warning("反馈器编号不能为空！");
                this.txtCode.Select();
                return;
            }
            if (this.txtName.Text.Trim() == "")
            {
                MessageHelper.Warning("反馈器名称不能为空！");
                this.txtName.Select();
                return;
            }
            // 启用 is stored as "1" and 停用 as "0", as the manager reads CR_STATE.
            string state = (this.cboState.SelectedIndex == 0) ? "1" : "0";
            try
            {
                if (this._modifyFlag)
                {
                    ControllerRegister.Update(code, this.txtName.Text.Trim(), this.txtParam.Text.Trim(), state, this.txtRemark.Text.Trim());
                    MessageHelper.MsgInfo("修改成功！");
                }
                else
                {
                    // The duplicate check runs only when adding, since the code box is read-only
                    // when editing.
                    if (ControllerRegister.IsExist(code))
                    {
                        MessageHelper.Warning("此反馈器编号已经存在！");
                        this.txtCode.Select();
                        return;
                    }
                    ControllerRegister.Insert(code, this.txtName.Text.Trim(), this.txtParam.Text.Trim(), state, this.txtRemark.Text.Trim());
                    MessageHelper.MsgInfo("添加成功！");
                }
                // OK tells the caller a record was saved. Cancel closes without setting it, so a
                // modal dialog reports Cancel.
                base.DialogResult = DialogResult.OK;
                base.Close();
            }
            catch (Exception ex)
            {
                MessageHelper.MsgError(ex.Message);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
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
        /// The state items are added in the order 启用, 停用. The constructor and save both rely on
        /// index 0 meaning "1" and index 1 meaning "0".
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.txtCode = new TextBox();
            this.txtName = new TextBox();
            this.txtParam = new TextBox();
            this.cboState = new ComboBox();
            this.txtRemark = new TextBox();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            this.groupBox1.SuspendLayout();
            base.SuspendLayout();
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtCode);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtName);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txtParam);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.cboState);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.txtRemark);
            this.groupBox1.Location = new Point(7, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(0x12f, 0xd8);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "反馈器信息";
            this.label1.AutoSize = true;
            this.label1.Location = new Point(8, 0x1c);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x41, 12);
            this.label1.TabIndex = 10;
            this.label1.Text = "反馈器编号：";
            this.txtCode.Location = new Point(0x5e, 0x18);
            this.txtCode.MaxLength = 20;
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new Size(0xc0, 0x15);
            this.txtCode.TabIndex = 0;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(8, 0x3c);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x41, 12);
            this.label2.TabIndex = 11;
            this.label2.Text = "反馈器名称：";
            this.txtName.Location = new Point(0x5e, 0x38);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(0xc0, 0x15);
            this.txtName.TabIndex = 1;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(8, 0x5c);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x41, 12);
            this.label3.TabIndex = 12;
            this.label3.Text = "通讯参数：";
            this.txtParam.Location = new Point(0x5e, 0x58);
            this.txtParam.MaxLength = 200;
            this.txtParam.Name = "txtParam";
            this.txtParam.Size = new Size(0xc0, 0x15);
            this.txtParam.TabIndex = 2;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(8, 0x7c);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x41, 12);
            this.label4.TabIndex = 13;
            this.label4.Text = "状态：";
            this.cboState.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboState.FormattingEnabled = true;
            this.cboState.Items.AddRange(new object[] { "启用", "停用" });
            this.cboState.Location = new Point(0x5e, 0x78);
            this.cboState.Name = "cboState";
            this.cboState.Size = new Size(0xc0, 20);
            this.cboState.TabIndex = 3;
            this.label5.AutoSize = true;
            this.label5.Location = new Point(8, 0x9c);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0x29, 12);
            this.label5.TabIndex = 14;
            this.label5.Text = "备注：";
            this.txtRemark.Location = new Point(0x5e, 0x98);
            this.txtRemark.MaxLength = 200;
            this.txtRemark.Multiline = true;
            this.txtRemark.Name = "txtRemark";
            this.txtRemark.Size = new Size(0xc0, 0x2c);
            this.txtRemark.TabIndex = 4;
            this.btnSave.Location = new Point(0x97, 0xe6);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(0x4b, 0x17);
            this.btnSave.TabIndex = 5;
            this.btnSave.Text = "确定";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnCancel.Location = new Point(0xe8, 0xe6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x4b, 0x17);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x13f, 0x105);
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.btnSave);
            base.Controls.Add(this.btnCancel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FrmControllerRegister";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "FrmControllerRegister";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            base.ResumeLayout(false);
        }
    }
}
