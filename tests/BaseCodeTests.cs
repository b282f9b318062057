using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Dorvilix.Commerce.Comlib;
using Xunit;

namespace RFIDApplication.Common.Helper.Tests
{
	public class BaseCodeTests
	{
		private static void Seed()
		{
			// Deletes first, so every run starts from three brands, three organisations, two
			// countries and two update-time rows. The second list item has no seeded time row and
			// therefore shows blank.
			Db.Exec("delete from CL_CIG_BRAND; delete from CL_ORG_CODE; delete from CL_COUNTRY_CODE; delete from CL_INFO_UPDATE_TIME;" +
				"insert into CL_CIG_BRAND(CB_CODE,CB_NAME,CB_SERIES_NAME,CB_FACT_CODE,CB_FACT_NAME,CB_PACKAMOUNT,CB_PACK_NUM,CB_IS_STRANGE,CB_IS_PRINT,CB_MAX_PNUM,CB_IS_IMPORT,CB_BARCARRIER,CB_INNERBARCODE) values" +
				" ('6901028000011','中华(硬)','中华','11000001','上海烟草',20,10,'1','1',50,'1','01','6901028000028')," +
				" ('6901028000012','中华(软)','中华','11000001','上海烟草',20,10,'0','1',50,'1','01','6901028000035')," +
				" ('6901028000013','红塔山(硬)','红塔山','53000001','红塔集团',20,10,'1','1',50,'0','02','6901028000042');" +
				"insert into CL_ORG_CODE(OC_CODE,OC_NAME,OC_PROV_NAME,OC_TYPE) values ('11110001','北京市烟草公司','北京','1'), ('13440001','广东省烟草公司','广东','1'), ('23440001','广东中烟','广东','0');" +
				"insert into CL_COUNTRY_CODE(CC_CODE,CC_NAME) values ('156','中国'), ('840','美国');" +
				"insert into CL_INFO_UPDATE_TIME(UT_CODE,UT_UPD_TIME) values ('CIG_BRAND','2026-01-05 00:00:00'), ('ORG_CODE','2026-02-06 00:00:00');");
		}

		/// <summary>A data file of the base-code server stand-in, in the encoding the client reads.</summary>
		private static void WriteData(string path, string text)
		{
			File.WriteAllBytes(path, Encoding.Default.GetBytes(text));
		}

		private static T Find<T>(Form form, string name) where T : Control
		{
			// Searches nested controls as well and takes the first match; an unknown name throws.
			return (T)form.Controls.Find(name, true)[0];
		}

		private static void Call(Form form, string handler)
		{
			// Calls a private handler as the control would, passing the form itself as sender.
			form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
		}

		private static int Rows(Form form, string grid)
		{
			// The cast assumes each grid is bound directly to a DataTable, so its row count is
			// what the grid shows.
			return ((DataTable)Find<DataGridView>(form, grid).DataSource).Rows.Count;
		}

		/// <summary>Clicks 更新 and closes the progress form once its button is enabled (or after 20 s); returns its text.</summary>
		private static string RunUpdate(FrmBaseCode form, out bool buttonEnabled)
		{
			string text = null;
			bool enabled = false;
			DateTime deadline = DateTime.Now.AddSeconds(20);
			// This Windows Forms timer ticks through the UI message loop, so its ticks run while
			// cmdUpdate_Click pumps messages with the progress form open.
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				Form bar = (Form)typeof(FrmBaseCode).GetField("_progressBar", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
				// A null or hidden form means the progress form is not up yet, so this tick waits.
				if (bar == null || !bar.Visible) return;
				enabled = Find<Button>(bar, "btnOK").Enabled;
				// Keeps waiting while the button is disabled and the deadline has not passed;
				// after 20 s it reads the text anyway, with enabled still false.
				if (!enabled && DateTime.Now < deadline) return;
				text = Find<Label>(bar, "lblInfo").Text;
				timer.Stop();
				bar.Close();
			};
			timer.Start();
			Call(form, "cmdUpdate_Click");
			// Stops the timer in case the handler returned without ever showing a progress form.
			timer.Stop();
			buttonEnabled = enabled;
			return text;
		}

		[Fact]
		public void FormShowsTablesAndFiltersBrandsAndOrganisations()
		{
			Seed();
			FrmBaseCode form = FrmBaseCode.GetInstance(Db.ConnString, "M01", "127.0.0.1", 1, EnumOperType.Download);
			try
			{
				form.Show();
				Application.DoEvents();
				// The seeded counts: three brands, three organisations and two countries.
				Assert.Equal(3, Rows(form, "dgvCigBrand"));
				Assert.Equal(3, Rows(form, "dgvOrganization"));
				Assert.Equal(2, Rows(form, "dgvCountry"));
				Panel command = Find<Panel>(form, "pnlCommand");
				// Checks the layout: the close button lies inside the command panel, and the panel
				// lies inside the form's client area.
				Assert.True(command.ClientRectangle.Contains(Find<Button>(form, "cmdClose").Bounds) && form.ClientRectangle.Contains(command.Bounds));
				ListView times = Find<ListView>(form, "lsvUpdateTime");
				// Item 0 shows the CIG_BRAND time and item 2 the ORG_CODE time, date part only.
				Assert.Equal("2026-01-05", times.Items[0].SubItems[1].Text);
				Assert.Equal("", times.Items[1].SubItems[1].Text);
				Assert.Equal("2026-02-06", times.Items[2].SubItems[1].Text);

				Find<ComboBox>(form, "cboSeriesName").SelectedItem = "红塔山";
				Call(form, "btnSearchCig_Click");
				DataTable brands = (DataTable)Find<DataGridView>(form, "dgvCigBrand").DataSource;
				Assert.Equal("6901028000013", Assert.Single(brands.Rows.Cast<DataRow>())["CB_CODE"]);

				// Index 0 clears the series filter before the next filter is tried.
				Find<ComboBox>(form, "cboSeriesName").SelectedIndex = 0;
				// 是 yields 6901028000012, the only seeded brand whose CB_IS_STRANGE is '0'.
				Find<ComboBox>(form, "cboIsStrange").SelectedItem = "是";
				Call(form, "btnSearchCig_Click");
				brands = (DataTable)Find<DataGridView>(form, "dgvCigBrand").DataSource;
				Assert.Equal("6901028000012", Assert.Single(brands.Rows.Cast<DataRow>())["CB_CODE"]);

				Find<ComboBox>(form, "cboIsStrange").SelectedItem = "全部";
				// 是 here yields 6901028000013, the only seeded brand whose CB_IS_IMPORT is '0'.
				Find<ComboBox>(form, "cboIsImport").SelectedItem = "是";
				Call(form, "btnSearchCig_Click");
				brands = (DataTable)Find<DataGridView>(form, "dgvCigBrand").DataSource;
				Assert.Equal("6901028000013", Assert.Single(brands.Rows.Cast<DataRow>())["CB_CODE"]);

				Find<ComboBox>(form, "cboProv").SelectedItem = "广东";
				Call(form, "btnSearchOrg_Click");
				// Two of the three seeded organisations have 广东 as their province.
				Assert.Equal(2, Rows(form, "dgvOrganization"));
			}
			finally
			{
				form.Close();
			}
		}

		[Fact]
		public void UpdateFetchesTheCheckedTablesFromTheServer()
		{
			Seed();
			using (StandIn server = new StandIn("basecode"))
			using (Dialogs dialogs = new Dialogs())
			{
				// Each server file starts with its update time line, followed by comma-separated
				// rows in the table's column order.
				WriteData(Path.Combine(server.DataFolder, "CIG_BRAND.txt"), "2026-12-01 08:30:00\n" +
					"6901028000099,黄鹤楼(硬),黄鹤楼,42010001,湖北中烟,20,10,1,1,50,1,01,6901028000105\n" +
					"6901028000098,黄鹤楼(软),黄鹤楼,42010001,湖北中烟,20,10,0,1,50,1,01,6901028000112\n");
				WriteData(Path.Combine(server.DataFolder, "ORG_CODE.txt"), "2026-12-02 09:00:00\n42010001,湖北省烟草公司,湖北,1\n");
				WriteData(Path.Combine(server.DataFolder, "COUNTRY_CODE.txt"), "2026-12-03 00:00:00\n392,日本\n");
				FrmBaseCode form = FrmBaseCode.GetInstance(Db.ConnString, "M01", "127.0.0.1", server.Port, EnumOperType.Download);
				try
				{
					form.Show();
					Application.DoEvents();
					ListView items = Find<ListView>(form, "lsvUpdateTime");
					// With nothing checked, the click only shows a prompt and sends no request.
					foreach (ListViewItem item in items.Items) item.Checked = false;
					Call(form, "cmdUpdate_Click");
					Assert.Equal("请选择您要更新的基础数据项！", dialogs.Last);

					// Items 0 and 2 become CIG_BRAND and ORG_CODE in the request line.
					// COUNTRY_CODE.txt is never requested, so the country table keeps its two
					// rows.
					items.Items[0].Checked = true;
					items.Items[2].Checked = true;
					bool enabled;
					Assert.Equal("更新基础代码成功!", RunUpdate(form, out enabled));
					string request = server.ReadLine();
					// The request names the machine code M01 first and ends with a .QDMXX name
					// followed by the checked table codes.
					Assert.StartsWith("request M01_", request);
					Assert.EndsWith(".QDMXX CIG_BRAND ORG_CODE", request);

					// The server's two brands replace the three seeded ones instead of being added
					// to them.
					Assert.Equal(2, Convert.ToInt32(Db.Scalar("select count(*) from CL_CIG_BRAND")));
					Assert.Equal("黄鹤楼(软)", Db.Scalar("select CB_NAME from CL_CIG_BRAND where CB_CODE='6901028000098'"));
					Assert.Equal("6901028000112", Db.Scalar("select CB_INNERBARCODE from CL_CIG_BRAND where CB_CODE='6901028000098'"));
					Assert.Equal("1", Db.Scalar("select OC_TYPE from CL_ORG_CODE where OC_CODE='42010001'"));
					Assert.Equal(2, Convert.ToInt32(Db.Scalar("select count(*) from CL_COUNTRY_CODE")));
					// Each table's update time is taken from the first line of its server file.
					Assert.Equal(new DateTime(2026, 12, 1, 8, 30, 0), Db.Scalar("select UT_UPD_TIME from CL_INFO_UPDATE_TIME where UT_CODE='CIG_BRAND'"));
					Assert.Equal(new DateTime(2026, 12, 2, 9, 0, 0), Db.Scalar("select UT_UPD_TIME from CL_INFO_UPDATE_TIME where UT_CODE='ORG_CODE'"));
					Assert.Equal(2, Rows(form, "dgvCigBrand"));
					Assert.Equal(1, Rows(form, "dgvOrganization"));
					// The series combo is rebuilt with 全部 first, then the series found in the new
					// brands.
					Assert.Equal(new[] { "全部", "黄鹤楼" }, Find<ComboBox>(form, "cboSeriesName").Items.Cast<string>().ToArray());
					Assert.Equal("2026-12-01", items.Items[0].SubItems[1].Text);
					Assert.Equal("2026-12-02", items.Items[2].SubItems[1].Text);

					// An insert failing partway (a brand listed twice against a unique code) leaves the table as it was.
					Db.Exec("create unique index UX_CB_CODE on CL_CIG_BRAND(CB_CODE)");
					// The same line written twice violates the new unique index on its second
					// insert.
					string twice = "6901028000097,黄金叶,黄金叶,41010001,河南中烟,20,10,1,1,50,1,01,6901028000119\n";
					WriteData(Path.Combine(server.DataFolder, "CIG_BRAND.txt"), "2026-12-09 00:00:00\n" + twice + twice);
					Assert.Equal("更新基础代码失败!", RunUpdate(form, out enabled));
					// The count and the update time still match the previous successful update, so
					// both the brand rows and their time are left as they were.
					Assert.Equal(2, Convert.ToInt32(Db.Scalar("select count(*) from CL_CIG_BRAND")));
					Assert.Equal(new DateTime(2026, 12, 1, 8, 30, 0), Db.Scalar("select UT_UPD_TIME from CL_INFO_UPDATE_TIME where UT_CODE='CIG_BRAND'"));
				}
				finally
				{
					form.Close();
					// Drops the index so other tests can seed brands without it.
					Db.Exec("drop index if exists UX_CB_CODE");
				}
			}
		}

		[Fact]
		public void UpdateWithTheServerDownReportsTheFailure()
		{
			Seed();
			// Binding to port 0 takes a free loopback port; stopping the listener leaves nothing
			// listening there, so the update cannot connect.
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			using (new Dialogs())
			{
				FrmBaseCode form = FrmBaseCode.GetInstance(Db.ConnString, "M01", "127.0.0.1", port, EnumOperType.Download);
				try
				{
					form.Show();
					Application.DoEvents();
					bool enabled;
					Assert.Equal("与服务器连接失败，请检查网络连接……", RunUpdate(form, out enabled));
					// After a connection failure the progress form's OK button is still enabled.
					Assert.True(enabled);
					Assert.Equal(3, Convert.ToInt32(Db.Scalar("select count(*) from CL_CIG_BRAND")));
				}
				finally
				{
					form.Close();
				}
			}
		}

		[Fact]
		public void FormWithTheDatabaseDownReportsTheFailure()
		{
			using (Dialogs dialogs = new Dialogs())
			{
				// Port 1 with a two-second timeout makes the database connection fail quickly;
				// opening the form must show exactly one message.
				FrmBaseCode form = FrmBaseCode.GetInstance("server=127.0.0.1,1;uid=sa;pwd=x;database=BARCODE_COLLECT;Connect Timeout=2", "M01", "127.0.0.1", 1, EnumOperType.Download);
				try
				{
					form.Show();
					Application.DoEvents();
					Assert.Single(dialogs.Texts);
				}
				finally
				{
					form.Close();
				}
			}
		}

		[Fact]
		public void LatestUpdateTimesCanBeReadAgainAndAgain()
		{
			Seed();
			// GetLatestTimeContent is found by reflection on the type's full name and called as a
			// static method with no arguments.
			MethodInfo latest = typeof(FrmBaseCode).Assembly.GetType("RFIDApplication.Common.Helper.BusCBasicCodeInfo").GetMethod("GetLatestTimeContent");
			// With at most four pooled connections and a three-second timeout, the three calls
			// below pass only while each one gets a connection in time.
			SqlServerHelper.SysConnectionString = Db.ConnString + ";Max Pool Size=4;Connect Timeout=3";
			try
			{
				for (int i = 0; i < 3; i++)
				{
					string[] times = (string[])latest.Invoke(null, null);
					// Element 3 holds the seeded CIG_BRAND time in DateTime.ToString's
					// current-culture form.
					Assert.Equal(new DateTime(2026, 1, 5).ToString(), times[3]);
				}
			}
			finally
			{
				// Restores the shared static connection string for the tests that follow.
				SqlServerHelper.SysConnectionString = Db.ConnString;
			}
		}
	}
}
