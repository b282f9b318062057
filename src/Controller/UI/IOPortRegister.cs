/*
 * Dialog for adding or editing one row of IO_PORT_REGISTER, with SQL run directly through
 * UICommon. The parameterless constructor opens an empty form for adding; the code constructor
 * also loads the row and locks the code box. TYPE and STATUS are stored as booleans, and each
 * combo box shows true at index 1 and false at index 0. Saving runs CheckInput, checks for a
 * duplicate code when adding, then runs one insert or update with the same parameter set and
 * closes with DialogResult.OK.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using RFIDApplication.Common.Helper.Controller.Helper;

namespace RFIDApplication.Common.Helper.Controller.UI
{
    /// <summary>
    /// 添加/修改IO端口（IO_PORT_REGISTER）
    /// </summary>
    public class IOPortRegister : Form
    {
        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox1;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private TextBox txtCode;
        private TextBox txtName;
        private ComboBox cboType;
        private TextBox txtPosition;
        private ComboBox cboStatus;
        private TextBox txtRemark;
        private Button btnSave;
        private Button btnCancel;
        /// <summary>
        /// Set only by the code constructor; it chooses the update statement on save.
        /// </summary>
        private bool _modifyFlag = false;

        public IOPortRegister()
        {
            InitializeComponent();
            // New ports default to 输入 and 未分配.
            this.cboType.SelectedIndex = 0;
            this.cboStatus.SelectedIndex = 0;
        }

        /// <summary>
        /// Chaining to this() builds the controls and sets the default selections before the row is
        /// loaded.
        /// </summary>
        public IOPortRegister(string code)
            : this()
        {
            _modifyFlag = true;
            this.txtCode.ReadOnly = true;
            try
            {
                DataSet ds = UICommon.ExecuteDataSet("select * from IO_PORT_REGISTER where CODE = @CODE", "IO_PORT_REGISTER",
                    new SqlParameter[] { new SqlParameter("@CODE", code ?? "") });
                // A code that matches no row leaves the form empty but still in edit mode.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    DataRow row = ds.Tables[0].Rows[0];
                    this.txtCode.Text = row["CODE"].ToString();
                    this.txtName.Text = row["NAME"].ToString();
                    // A null TYPE or STATUS makes Convert.ToBoolean throw. The catch below then
                    // shows the message, and the fields after it stay unfilled.
                    this.cboType.SelectedIndex = Convert.ToBoolean(row["TYPE"]) ? 1 : 0;
                    this.txtPosition.Text = row["POSITION"].ToString();
                    this.cboStatus.SelectedIndex = Convert.ToBoolean(row["STATUS"]) ? 1 : 0;
                    this.txtRemark.Text = row["REMARK"].ToString();
                }
            }
            catch (Exception ex)
            {
                MessageHelper.MsgError(ex.Message);
            }
        }

        /// <summary>
        /// Fields are checked in form order and the first empty one gets focus; the remark is
        /// optional.
        /// </summary>
        private bool CheckInput()
        {
            if (string.IsNullOrEmpty(txtCode.Text.Trim()))
            {
                MessageHelper.Warning("请输入端口编号！");
                txtCode.Select();
                return false;
            }
            if (string.IsNullOrEmpty(txtName.Text.Trim()))
            {
                MessageHelper.Warning("请输入端口名称！");
                txtName.Select();
                return false;
            }
            if (string.IsNullOrEmpty(txtPosition.Text.Trim()))
            {
                MessageHelper.Warning("请输入端口位置！");
                txtPosition.Select();
                return false;
            }
            return true;
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (!CheckInput())
            {
                return;
            }
            try
            {
                string code = txtCode.Text.Trim();
                string strSQL;
                if (_modifyFlag)
                {
                    strSQL = "update IO_PORT_REGISTER set NAME = @NAME, TYPE = @TYPE, POSITION = @POSITION, STATUS = @STATUS, REMARK = @REMARK where CODE = @CODE";
                }
                else
                {
                    // The duplicate check runs only when adding, since the code box is read-only
                    // when editing.
                    DataSet ds = UICommon.ExecuteDataSet("select CODE from IO_PORT_REGISTER where CODE = @CODE", "IO_PORT_REGISTER",
                        new SqlParameter[] { new SqlParameter("@CODE", code) });
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        MessageHelper.Warning("已经存在编号为" + code + "的IO端口！");
                        txtCode.Select();
                        return;
                    }
                    strSQL = "insert into IO_PORT_REGISTER (CODE, NAME, TYPE, POSITION, STATUS, REMARK) values (@CODE, @NAME, @TYPE, @POSITION, @STATUS, @REMARK)";
                }
                // Both statements use this one parameter list. @TYPE is true for 输出 and @STATUS is
                // true for 已分配, matching how the constructor reads them back.
                UICommon.ExecuteNonQuery(strSQL, new SqlParameter[]
                {
                    new SqlParameter("@CODE", code),
                    new SqlParameter("@NAME", txtName.Text.Trim()),
                    new SqlParameter("@TYPE", cboType.SelectedIndex == 1),
                    new SqlParameter("@POSITION", txtPosition.Text.Trim()),
                    new SqlParameter("@STATUS", cboStatus.SelectedIndex == 1),
                    new SqlParameter("@REMARK", txtRemark.Text.Trim())
                });
                MessageHelper.MsgInfo(_modifyFlag ? "修改成功！" : "添加成功！");
                // OK tells the caller that the row was saved; Cancel only closes.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageHelper.MsgError(ex.Message);
            }
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The item order in cboType (输入, 输出) and cboStatus (未分配, 已分配) carries the index-to-boolean
        /// mapping used on load and save.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txtCode = new System.Windows.Forms.TextBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.cboType = new System.Windows.Forms.ComboBox();
            this.txtPosition = new System.Windows.Forms.TextBox();
            this.cboStatus = new System.Windows.Forms.ComboBox();
            this.txtRemark = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtCode);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtName);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.cboType);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.txtPosition);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.cboStatus);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.txtRemark);
            this.groupBox1.Location = new System.Drawing.Point(7, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(303, 246);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "IO端口信息";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 10;
            this.label1.Text = "端口编号：";
            // 
            // txtCode
            // 
            this.txtCode.Location = new System.Drawing.Point(94, 24);
            this.txtCode.MaxLength = 20;
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(192, 21);
            this.txtCode.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 11;
            this.label2.Text = "端口名称：";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(94, 56);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(192, 21);
            this.txtName.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(20, 92);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 12;
            this.label3.Text = "端口类型：";
            // 
            // cboType
            // 
            this.cboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboType.FormattingEnabled = true;
            this.cboType.Items.AddRange(new object[] {
            "输入",
            "输出"});
            this.cboType.Location = new System.Drawing.Point(94, 88);
            this.cboType.Name = "cboType";
            this.cboType.Size = new System.Drawing.Size(192, 20);
            this.cboType.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(20, 124);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 13;
            this.label4.Text = "端口位置：";
            // 
            // txtPosition
            // 
            this.txtPosition.Location = new System.Drawing.Point(94, 120);
            this.txtPosition.MaxLength = 20;
            this.txtPosition.Name = "txtPosition";
            this.txtPosition.Size = new System.Drawing.Size(192, 21);
            this.txtPosition.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(20, 156);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 14;
            this.label5.Text = "端口状态：";
            // 
            // cboStatus
            // 
            this.cboStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboStatus.FormattingEnabled = true;
            this.cboStatus.Items.AddRange(new object[] {
            "未分配",
            "已分配"});
            this.cboStatus.Location = new System.Drawing.Point(94, 152);
            this.cboStatus.Name = "cboStatus";
            this.cboStatus.Size = new System.Drawing.Size(192, 20);
            this.cboStatus.TabIndex = 4;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(44, 188);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 15;
            this.label6.Text = "备注：";
            // 
            // txtRemark
            // 
            this.txtRemark.Location = new System.Drawing.Point(94, 184);
            this.txtRemark.MaxLength = 200;
            this.txtRemark.Multiline = true;
            this.txtRemark.Name = "txtRemark";
            this.txtRemark.Size = new System.Drawing.Size(192, 44);
            this.txtRemark.TabIndex = 5;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(151, 262);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 6;
            this.btnSave.Text = "确定";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(232, 262);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // IOPortRegister
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(319, 297);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IOPortRegister";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "IO端口";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
