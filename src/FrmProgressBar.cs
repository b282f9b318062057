using System;
using System.Windows.Forms;

namespace RFIDApplication.Common.Helper
{
    /// <summary>
    /// 进度窗体: shows the status of an update; its button closes it once SetBtnStatus(true) has
    /// enabled it. ChangeInfo and SetBtnStatus may be called from socket threads.
    /// </summary>
    public class FrmProgressBar : Form
    {
        private Label lblInfo;
        private Button btnOK;

        public FrmProgressBar()
        {
            InitializeComponent();
            // The handle is made now, so calls from other threads are queued for this form's
            // thread even before ShowDialog runs, and keep their order.
            IntPtr handle = this.Handle;
        }

        public string LabelText
        {
            set { ChangeInfo(value); }
        }

        public void ChangeInfo(string info)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<string>(ChangeInfo), info);
                return;
            }
            lblInfo.Text = info;
        }

        public void SetBtnStatus(bool status)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<bool>(SetBtnStatus), status);
                return;
            }
            btnOK.Enabled = status;
        }

        private void InitializeComponent()
        {
            this.lblInfo = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(12, 20);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(336, 40);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnOK
            // 
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(142, 70);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // FrmProgressBar
            // 
            this.ClientSize = new System.Drawing.Size(360, 105);
            this.ControlBox = false;
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FrmProgressBar";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "更新基础代码";
            this.ResumeLayout(false);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
