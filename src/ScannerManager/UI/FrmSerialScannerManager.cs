using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using RFIDApplication.Common.Helper.Controller.UI;
using RFIDApplication.Common.Helper.ScannerManager.BusinessFacade;
using Dorvilix.Commerce.Comlib;

namespace RFIDApplication.Common.Helper.ScannerManager.UI
{
	/// <summary>
	/// FrmSerialScannerManager 串口扫描器注册
	/// </summary>
	public class FrmSerialScannerManager : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds designer-created components so Dispose can release them.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button btnPassageModify;
		private System.Windows.Forms.Button btnPassageReturn;
		private System.Windows.Forms.Button btnPassageDel;
		private System.Windows.Forms.Button btnPassageAdd;
		private System.Windows.Forms.ListView listviewPassage;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		
		// 正在使用中的扫描器列表
		private ArrayList _usingScanners;
		/// <summary>
		/// Write-only. Codes are matched against the code column with ArrayList.Contains, so
		/// entries must be strings equal to that text.
		/// </summary>
		public ArrayList UsingScanners
		{
			set{ _usingScanners=value; }
		}

		/// <summary>
		/// When non-null, it is passed on to the add and modify dialogs.
		/// </summary>
		string[] ScannerTypeNames=null;

		/// <summary>
		/// The single shared form handed out by GetInstance. It is replaced only once the form has
		/// been disposed.
		/// </summary>
		private static FrmSerialScannerManager INSTANCE=null;
		/// <summary>
		/// Static, so the logger given to the most recent constructor is the one all handlers write
		/// to.
		/// </summary>
		private static Logger log;
		//可以注册的扫描器数量，=0 表示不限制
		private int maxRegCount;


		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form 设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnPassageModify = new System.Windows.Forms.Button();
			this.btnPassageReturn = new System.Windows.Forms.Button();
			this.btnPassageDel = new System.Windows.Forms.Button();
			this.btnPassageAdd = new System.Windows.Forms.Button();
			this.listviewPassage = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btnPassageModify);
			this.groupBox1.Controls.Add(this.btnPassageReturn);
			this.groupBox1.Controls.Add(this.btnPassageDel);
			this.groupBox1.Controls.Add(this.btnPassageAdd);
			this.groupBox1.Controls.Add(this.listviewPassage);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(615, 298);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "串口扫描器注册";
			// 
			// btnPassageModify
			// 
			this.btnPassageModify.Location = new System.Drawing.Point(334, 239);
			this.btnPassageModify.Name = "btnPassageModify";
			this.btnPassageModify.Size = new System.Drawing.Size(75, 23);
			this.btnPassageModify.TabIndex = 26;
			this.btnPassageModify.Text = "修改";
			this.btnPassageModify.UseVisualStyleBackColor = true;
			this.btnPassageModify.Click += new System.EventHandler(this.btnPassageModify_Click);
			// 
			// btnPassageReturn
			// 
			this.btnPassageReturn.Location = new System.Drawing.Point(496, 239);
			this.btnPassageReturn.Name = "btnPassageReturn";
			this.btnPassageReturn.Size = new System.Drawing.Size(75, 23);
			this.btnPassageReturn.TabIndex = 25;
			this.btnPassageReturn.Text = "关闭";
			this.btnPassageReturn.UseVisualStyleBackColor = true;
			this.btnPassageReturn.Click += new System.EventHandler(this.btnPassageReturn_Click);
			// 
			// btnPassageDel
			// 
			this.btnPassageDel.Location = new System.Drawing.Point(415, 239);
			this.btnPassageDel.Name = "btnPassageDel";
			this.btnPassageDel.Size = new System.Drawing.Size(75, 23);
			this.btnPassageDel.TabIndex = 24;
			this.btnPassageDel.Text = "删除";
			this.btnPassageDel.UseVisualStyleBackColor = true;
			this.btnPassageDel.Click += new System.EventHandler(this.btnPassageDel_Click);
			// 
			// btnPassageAdd
			// 
			this.btnPassageAdd.Location = new System.Drawing.Point(253, 239);
			this.btnPassageAdd.Name = "btnPassageAdd";
			this.btnPassageAdd.Size = new System.Drawing.Size(75, 23);
			this.btnPassageAdd.TabIndex = 23;
			this.btnPassageAdd.Text = "添加";
			this.btnPassageAdd.UseVisualStyleBackColor = true;
			this.btnPassageAdd.Click += new System.EventHandler(this.btnPassageAdd_Click);
			// 
			// listviewPassage
			// 
			this.listviewPassage.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader5,
            this.columnHeader4});
			this.listviewPassage.FullRowSelect = true;
			this.listviewPassage.GridLines = true;
			this.listviewPassage.HideSelection = false;
			this.listviewPassage.Location = new System.Drawing.Point(18, 20);
			this.listviewPassage.Name = "listviewPassage";
			this.listviewPassage.Size = new System.Drawing.Size(565, 200);
			this.listviewPassage.TabIndex = 22;
			this.listviewPassage.UseCompatibleStateImageBehavior = false;
			this.listviewPassage.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "序号";
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "扫描器编号";
			this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader2.Width = 130;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "扫描器名称";
			this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader3.Width = 173;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "状态";
			this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader5.Width = 100;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "备注";
			// 
			// FrmSerialScannerManager
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(615, 298);
			this.Controls.Add(this.groupBox1);
			this.Name = "FrmSerialScannerManager";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "串口扫描器注册";
			this.Load += new System.EventHandler(this.FrmSerialScannerManager_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// Starts a SubModbusRegisterManager window, not this form, with a literal connection
		/// string.
		/// </summary>
		public static void Main(string[] args)
		{
			SubModbusRegisterManager subModbusRegisterManager = new SubModbusRegisterManager("server=localhost;uid=sa;pwd=<password>;database=BARCODE_COLLECT");
			Application.Run(subModbusRegisterManager);
		}

		
		/// <summary>
		/// 串口扫描器注册
		/// </summary>
		/// <param name="logger"></param>
		/// <param name="maxCount"></param>
		private FrmSerialScannerManager(Logger logger,int maxCount)
		{
			maxRegCount = maxCount;
			log=logger;
			InitializeComponent();

		}
		public static FrmSerialScannerManager GetInstance(Logger logger,int maxCount)
		{
			// Reuses a live instance, so a second call with a different logger or maxCount gets
			// the old form and the new arguments are ignored until it is disposed.
			if(INSTANCE==null || INSTANCE.IsDisposed)
			{
				INSTANCE=new FrmSerialScannerManager(logger,maxCount);
			}
			
			return INSTANCE;
		
		}

		/// <summary>
		/// 串口扫描器注册
		/// </summary>
		/// <param name="logger"></param>
		/// <param name="maxCount"></param>
		/// <param name="strScannerTypeNames"></param>
		private FrmSerialScannerManager(Logger logger,int maxCount,string[] strScannerTypeNames)
		{
			InitializeComponent();
			maxRegCount = maxCount;
			log=logger;
			this.ScannerTypeNames=strScannerTypeNames;
		}
		public static FrmSerialScannerManager GetInstance(Logger logger,int maxCount,string[] strScannerTypeNames)
		{
			// As with the other overload, strScannerTypeNames is only applied when a new form is
			// built.
			if(INSTANCE==null || INSTANCE.IsDisposed)
			{
				INSTANCE=new FrmSerialScannerManager(logger,maxCount,strScannerTypeNames);
			}
			return INSTANCE;
		}

		private void btnPassageAdd_Click(object sender, System.EventArgs e)
		{
			// A maxRegCount of 0 means no limit. Otherwise, with maxRegCount=4 and four rows listed,
			// the fifth add is refused. The limit is checked against the rows shown, which Init loads
			// with the "1" filter.
			if(maxRegCount!=0 && listviewPassage.Items.Count>=maxRegCount)
			{
				MessageHelper.MsgInfo("该PC最多允许注册"+maxRegCount.ToString()+"个扫描器，请删除扫描器后再注册。");
				return;
			}

			if(ScannerTypeNames!=null)
			{
				FrmAddSerialScannerManager frm=new FrmAddSerialScannerManager(ScannerTypeNames);
				frm.ShowDialog();
				frm.Dispose();
			}
			else
			{
				FrmAddSerialScannerManager frm=new FrmAddSerialScannerManager();
				frm.ShowDialog();
				frm.Dispose();
			}
			// Reloads after the dialog closes, whether or not anything was saved, so the list and
			// the limit check reflect the database.
			this.Init();
			log.Info("添加扫描器");
		}

		/// <summary>
		/// 修改
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnPassageModify_Click(object sender, System.EventArgs e)
		{
			if(listviewPassage.Items.Count==0)
			{
				MessageHelper.MsgInfo("请选择您要修改的串口扫描器！");
				return;
			}
			if(this.listviewPassage.SelectedItems.Count==0)
			{
				MessageHelper.MsgInfo("请选择您要修改的串口扫描器！");
				return;
			}
			// A code found in _usingScanners blocks editing. With no list set, any selected
			// scanner can be edited.
			if(_usingScanners!=null && _usingScanners.Contains(listviewPassage.SelectedItems[0].SubItems[1].Text))
			{
				MessageHelper.MsgError("该串口扫描器正在使用中，不能修改！");
				return;
			}

			if(ScannerTypeNames!=null)
			{
				// The add dialog is reused in edit mode by passing the selected code from column
				// 1.
				FrmAddSerialScannerManager frm=new FrmAddSerialScannerManager(listviewPassage.SelectedItems[0].SubItems[1].Text,ScannerTypeNames);
				frm.ShowDialog();
				frm.Dispose();
			}
			else
			{
				FrmAddSerialScannerManager frm=new FrmAddSerialScannerManager(listviewPassage.SelectedItems[0].SubItems[1].Text);
				frm.ShowDialog();
				frm.Dispose();
			}
			this.Init();
			log.Info("修改串口扫描器");
		}

		private void btnPassageReturn_Click(object sender, System.EventArgs e)
		{
			this.Close();
			// After Close and Dispose, IsDisposed becomes true, so the next GetInstance call
			// builds a new form.
			base.Dispose();
		}

		//删除串口扫描器
		private void btnPassageDel_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(this.listviewPassage.SelectedItems.Count ==0 )
				{
					MessageHelper.MsgInfo("请选择您要删除的串口扫描器！");
					return;
				}
				// Relies on the text Init writes to column 3: "启用" is shown for every BSI_STATE
				// other than "0".
				if(this.listviewPassage.SelectedItems[0].SubItems[3].Text.Trim().Equals("启用"))
				{
					MessageHelper.MsgError("该设备处于启用状态，不能删除！！！");
					return;
				}
				if(MessageHelper.Question("确实要删除该串口扫描器吗？") == DialogResult.Yes)
				{
					string codeDel=this.listviewPassage.SelectedItems[0].SubItems[1].Text;
					// Any exception from the delete is caught below and shown in a message box,
					// and the list is not reloaded.
					BusSerialScannerManager.Delete(codeDel);
					MessageHelper.MsgInfo("删除成功！");
					this.Init();
					log.Info("删除串口扫描器"+codeDel);
				}
			}
			catch(Exception ex)
			{
				MessageHelper.MsgError(ex.Message);
			}
		}
		
		
		#region 实用函数
		
		
		//加载
		private void FrmSerialScannerManager_Load(object sender, System.EventArgs e)
		{
			this.Init();
		}
		/// <summary>
		/// 初始化
		/// </summary>
		private void Init()
		{
			listviewPassage.Items.Clear();
			// Passes an empty string and "1". Only the rows returned are listed, and the add limit
			// counts only those rows.
			System.Data.DataSet dsResult=BusSerialScannerManager.Query("","1");

			// The sequence number is for display only and restarts at 1 on each reload.
			int i=1;
			
			foreach(DataRow dr in dsResult.Tables[0].Rows)
			{
				System.Windows.Forms.ListViewItem item=new ListViewItem();
				item.Text=i.ToString();
				item.SubItems.Add(dr["BSI_CODE"].ToString());
				item.SubItems.Add(dr["BSI_NAME"].ToString());
				// Only "0" shows the disabled text. Any other value, including DBNull (whose
				// ToString is ""), shows as enabled.
				if(dr["BSI_STATE"].ToString().Equals("0"))
				{
					item.SubItems.Add("停用");
				}
				else
				{
					item.SubItems.Add("启用");
				}
				item.SubItems.Add(dr["BSI_MEMO"].ToString());
				listviewPassage.Items.Add(item);
				i++;
			}

		}
		#endregion
	}
}
