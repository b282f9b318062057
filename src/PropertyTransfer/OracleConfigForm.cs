/*
 * Lets a user view, test and save three Oracle connection settings (data source, user name and
 * password), kept as nodes under a parent node in a configuration file handled by
 * SysPropertyManager. The file path, parent node and three node names come either from the
 * five-argument constructor, which also loads the current values into the text boxes, or from
 * write-only properties. The Test button builds a connection string from the trimmed text through
 * ORACLEBase and reports the result. The Save button points SysPropertyManager at the file again
 * and writes the trimmed values back. Errors from either button are shown through MessageHelper
 * rather than rethrown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RFIDApplication.Common.Helper.Property;

namespace RFIDApplication.Common.Helper.PropertyTransfer
{
    /// <summary>
    /// Oracle配置信息
    /// </summary>
    public class OracleConfigForm : UserControl
    {
          
        /// <summary>
        /// 路径
        /// </summary>
        private string path;
        /// <summary>
        /// 路径
        /// </summary>
        public string PATH { set { path = value; } }
          
        /// <summary>
        /// 节点路径
        /// </summary>
        private string levelOne;
        /// <summary>
        /// 节点路径
        /// </summary>
        public string LevelOne { set { levelOne = value; } }
          
        /// <summary>
        /// 数据源节点名称
        /// </summary>
        private string dataSourceNodeName;
        /// <summary>
        /// 数据源节点名称
        /// </summary>
        public string DataSourceNodeName { set { dataSourceNodeName = value; } }
          
        /// <summary>
        /// 用户名节点名称
        /// </summary>
        private string uidNodeName;
        /// <summary>
        /// 用户名节点名称
        /// </summary>
        public string UIDNodeName { set { uidNodeName = value; } }
          
        /// <summary>
        /// 密码节点名称
        /// </summary>
        private string pwdNodeName;
        /// <summary>
        /// 密码节点名称
        /// </summary>
        public string PwdNodeName { set { pwdNodeName = value; } }


        /// <summary>
        /// 构造函数
        /// </summary>
        public OracleConfigForm()
        {
            // With this constructor the five fields stay null and the text boxes stay empty until
            // the write-only properties are set. Saving uses path, levelOne and the node names as
            // they are when the button is clicked.
            InitializeComponent();
        }


        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="path">路径</param>
        /// <param name="levelOne">节点</param>
        /// <param name="dataSourceNodeName">数据源节点名称</param>
        /// <param name="uidNodeName">用户名节点名称</param>
        /// <param name="pwdNodeName">密码节点名称</param>
        public OracleConfigForm(string path, string levelOne, string dataSourceNodeName, string uidNodeName, string pwdNodeName)
        {
            InitializeComponent();
            // SysPropertyManager.PATH selects which configuration file GetPara and SetPara use, so
            // it must be set before the three reads below.
            SysPropertyManager.PATH = path;

            this.path = path;
            this.levelOne = levelOne;
            this.dataSourceNodeName = dataSourceNodeName;
            this.uidNodeName = uidNodeName;
            this.pwdNodeName = pwdNodeName;
            //读取设定值
            string dataSource = SysPropertyManager.GetPara(levelOne, dataSourceNodeName);
            string uid = SysPropertyManager.GetPara(levelOne, uidNodeName);
            string pwd = SysPropertyManager.GetPara(levelOne, pwdNodeName);
            // Loaded values go straight into the boxes, and the password box masks its text with
            // '*'.
            txtDataSource.Text = dataSource;
            txtUID.Text = uid;
            txtPwd.Text = pwd;
        }


        /// <summary>
        /// 测试链接
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">参数</param>
        private void btnTest_Click(object sender, EventArgs e)
        {
            // The test uses the current text box contents, not the saved values, so settings can
            // be checked before they are saved.
            ORACLEBase ot = new ORACLEBase();
            string connString = "";
            try
            {
                // Inputs are trimmed the same way as on save, so a successful test matches what
                // gets stored. GetConnString fills connString through ref.
                ot.GetConnString(txtDataSource.Text.Trim(), txtUID.Text.Trim(), txtPwd.Text.Trim(), ref connString);
                // is_success starts false and is changed only through the ref argument of
                // TestConnection. If building the string or testing throws, the catch below shows
                // the exception message instead.
                bool is_success = false;
                ot.TestConnection(connString, ref is_success);
                if (is_success)
                {
                    MessageHelper.MsgInfo("测试成功！");
                }
                else
                {
                    MessageHelper.MsgError("连接失败！");
                }
            }
            catch (Exception ex)
            {
                MessageHelper.MsgError(ex.Message);
            }
        }

        /// <summary>
        /// 保存到配置文件
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">参数</param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            //切换文件
            SysPropertyManager.PATH = path;
            // PATH is reassigned here because it is shared by all SysPropertyManager callers and
            // may have been switched to another file since this control was built.
            try
            {
                // The three nodes are written one after another. If a later SetPara throws, the
                // earlier ones stay written and the success message is skipped.
                SysPropertyManager.SetPara(levelOne, dataSourceNodeName, txtDataSource.Text.Trim());
                SysPropertyManager.SetPara(levelOne, uidNodeName, txtUID.Text.Trim());
                SysPropertyManager.SetPara(levelOne, pwdNodeName, txtPwd.Text.Trim());
                MessageHelper.MsgInfo("保存成功！");
            }
            catch (Exception ex)
            {
                MessageHelper.MsgError(ex.Message);
            }
        }

        /// <summary>
        /// 校验
        /// </summary>
        /// <returns></returns>
        private bool CheckInfo()
        {
            if (txtDataSource.Text == null) { MessageHelper.Warning("数据源不能为空！"); return false; }
            if (txtDataSource.Text.Trim() == null) { MessageHelper.Warning("数据源不能为空格！"); return false; }
            if (txtUID.Text == null) { MessageHelper.Warning("用户名不能为空！"); return false; }
            if (txtUID.Text.Trim() == null) { MessageHelper.Warning("用户名不能为空格！"); return false; }
            return true;
        }
        #region InitializeComponent
        private IContainer components;
        private GroupBox groupBox1;
        private Button btnSave;
        private Button btnTest;
        private TextBox txtPwd;
        private TextBox txtUID;
        private TextBox txtDataSource;
        private Label label3;
        private Label label2;
        private Label label1;

        /// <summary>
        /// Disposes the designer component container only when called through Dispose(), then lets
        /// the base control release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Lays out the group box with its labels, the three text boxes and the Test and Save
        /// buttons, and wires their Click events. Tab order runs data source, user name, password,
        /// test, save. Both constructors call this first so the text boxes exist before values are
        /// loaded into them.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnTest = new System.Windows.Forms.Button();
            this.txtPwd = new System.Windows.Forms.TextBox();
            this.txtUID = new System.Windows.Forms.TextBox();
            this.txtDataSource = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnSave);
            this.groupBox1.Controls.Add(this.btnTest);
            this.groupBox1.Controls.Add(this.txtPwd);
            this.groupBox1.Controls.Add(this.txtUID);
            this.groupBox1.Controls.Add(this.txtDataSource);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(320, 230);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "数据库配置";
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(198, 176);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 33);
            this.btnSave.TabIndex = 7;
            this.btnSave.Text = "保　　存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnTest
            // 
            this.btnTest.Location = new System.Drawing.Point(72, 176);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(75, 33);
            this.btnTest.TabIndex = 6;
            this.btnTest.Text = "测试连接";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // txtPwd
            // 
            this.txtPwd.Location = new System.Drawing.Point(107, 126);
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.PasswordChar = '*';
            this.txtPwd.Size = new System.Drawing.Size(181, 21);
            this.txtPwd.TabIndex = 5;
            // 
            // txtUID
            // 
            this.txtUID.Location = new System.Drawing.Point(107, 83);
            this.txtUID.Name = "txtUID";
            this.txtUID.Size = new System.Drawing.Size(181, 21);
            this.txtUID.TabIndex = 4;
            // 
            // txtDataSource
            // 
            this.txtDataSource.Location = new System.Drawing.Point(107, 42);
            this.txtDataSource.Name = "txtDataSource";
            this.txtDataSource.Size = new System.Drawing.Size(181, 21);
            this.txtDataSource.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(38, 129);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "密　码：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(38, 83);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "用户名：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(38, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "数据源：";
            // 
            // OracleConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "OracleConfigForm";
            this.Size = new System.Drawing.Size(320, 230);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
