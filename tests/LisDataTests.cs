/*
 * Checks the factory that picks an ILISData implementation from a settings XML file or from a type
 * name. It then runs the SQL Server and DB2 implementations against real databases and drives the
 * Oracle settings control. The factory test rewrites one temp settings file between calls, so
 * GetInstance reads the type again on each call. The database tests build a connection string with
 * GetConnString and then run commands through the same object.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using RFIDApplication.Common.Helper.PropertyTransfer;
using Xunit;

namespace RFIDApplication.Common.Helper.Tests
{
	public class LisDataTests
	{
		/// <summary>
		/// Writes the XML to a new temp file named by a GUID, so repeated runs never share a file.
		/// The caller deletes it.
		/// </summary>
		private static string SettingsFile(string xml)
		{
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
			File.WriteAllText(path, xml);
			return path;
		}

		[Fact]
		public void FactoryPicksTheDatabaseFromSettings()
		{
			string path = SettingsFile("<LIS><LISDBType><DBType>SQLSERVER</DBType></LISDBType></LIS>");
			DataBaseCreateFactory.path = path;
			Assert.IsType<SqlServerBase>(DataBaseCreateFactory.GetInstance());
			// Rewriting the same file changes the next result, because the factory reads the file
			// again rather than keeping the first answer.
			File.WriteAllText(path, "<LIS><LISDBType><DBType>ORACLE9i</DBType></LISDBType></LIS>");
			Assert.IsType<ORACLEBase>(DataBaseCreateFactory.GetInstance());
			File.WriteAllText(path, "<LIS><LISDBType><DBType>DB2</DBType></LISDBType></LIS>");
			// DB2 named in the settings gives null, yet the same name passed directly gives
			// DB2Base. An unknown name also gives null.
			Assert.Null(DataBaseCreateFactory.GetInstance());
			Assert.IsType<DB2Base>(DataBaseCreateFactory.GetInstance("DB2"));
			Assert.Null(DataBaseCreateFactory.GetInstance("MYSQL"));

			// The lowercase root name still matches. The inner text of LISDBType is the text of
			// its only child, DB2, trimmed before comparing.
			Assert.Equal("DB2", DataBaseCreateFactory.GetPara("lis", "LISDBType").Trim());
			// A missing key, or a first argument that is not the root element, throws an Exception
			// whose message names the missing part.
			Assert.Contains("DBName", Assert.Throws<Exception>(() => DataBaseCreateFactory.GetPara("LIS", "DBName")).Message);
			Assert.Contains("LISDBType", Assert.Throws<Exception>(() => DataBaseCreateFactory.GetPara("LISDBType", "DBType")).Message);
			File.Delete(path);
			// Once the file is deleted, GetInstance throws instead of returning null.
			Assert.Contains("配置文件不存在", Assert.Throws<Exception>(() => DataBaseCreateFactory.GetInstance()).Message);
		}

		[Fact]
		public void SqlServerBaseRunsAgainstTheServer()
		{
			string server = new System.Data.SqlClient.SqlConnectionStringBuilder(Db.ConnString).DataSource;
			// A random eight-character suffix keeps the inserted row unique for each run, since
			// the test never deletes it.
			string code = "LIS" + Guid.NewGuid().ToString("N").Substring(0, 8);
			ILISData lis = DataBaseCreateFactory.GetInstance("SQLSERVER");
			string conn = "";
			lis.GetConnString(server, "sa", "x", "BARCODE_COLLECT", ref conn);
			Assert.Equal(conn, lis.ConnString);
			bool ok = false;
			lis.TestConnection(conn, ref ok);
			Assert.True(ok);
			// Nothing is expected to answer on port 1 of the loopback address, so ok is set back
			// to false.
			lis.TestConnection("server=127.0.0.1,1;uid=sa;pwd=x;database=BARCODE_COLLECT", ref ok);
			Assert.False(ok);

			int rows = 0;
			lis.ExecCommand("insert into SC_DIST_LINE_RC (DLR_CODE, DLR_NAME) values ('" + code + "', '一号线')", ref rows);
			Assert.Equal(1, rows);
			lis.ExecCommand("update SC_DIST_LINE_RC set DLR_NAME = '二号线' where DLR_CODE = '" + code + "'");
			DataSet ds = new DataSet();
			lis.ExceSelectCommand("select DLR_NAME from SC_DIST_LINE_RC where DLR_CODE = '" + code + "'", ref ds);
			Assert.Equal("二号线", ds.Tables[0].Rows[0][0]);
			// A failing command surfaces as an exception rather than as a zero row count.
			Assert.ThrowsAny<Exception>(() => lis.ExecCommand("select * from NO_SUCH_TABLE"));
		}

		[Fact]
		public void Db2BaseRunsOverOdbc()
		{
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");
			ILISData lis = DataBaseCreateFactory.GetInstance("DB2");
			string conn = "";
			// For this implementation the database argument is a file path, and a fresh temp file
			// name connects.
			lis.GetConnString("127.0.0.1", "db2inst", "pw", file, ref conn);
			bool ok = false;
			lis.TestConnection(conn, ref ok);
			Assert.True(ok);
			// SetConnString only stores the string. A database under a missing directory cannot be
			// opened, so the test reports false.
			lis.SetConnString("127.0.0.1", "db2inst", "pw", "/nonexistent/dir/lis.db");
			lis.TestConnection(lis.ConnString, ref ok);
			Assert.False(ok);

			// Restores the working connection string before any commands run.
			lis.ConnString = conn;
			lis.ExecCommand("create table LIS_BARCODE (CODE varchar(20), QTY int)");
			int rows = 0;
			lis.ExecCommand("insert into LIS_BARCODE values ('6901028001234', 50), ('6901028005678', 30)", ref rows);
			Assert.Equal(2, rows);
			DataSet ds = new DataSet();
			lis.ExceSelectCommand("select CODE from LIS_BARCODE where QTY > 40", ref ds);
			Assert.Equal("6901028001234", ds.Tables[0].Rows[0][0]);
			Assert.ThrowsAny<Exception>(() => lis.ExecCommand("insert into NO_SUCH_TABLE values (1)"));
			File.Delete(file);
		}

		[Fact]
		public void OracleConfigFormShowsSavesAndTests()
		{
			string path = SettingsFile("<Config><Oracle><DataSource>orcl</DataSource><UID>lis</UID><PWD>pw</PWD></Oracle></Config>");
			using (Form host = new Form())
			using (Dialogs d = new Dialogs())
			{
				OracleConfigForm config = new OracleConfigForm(path, "Oracle", "DataSource", "UID", "PWD");
				host.Controls.Add(config);
				host.Show();
				TextBox dataSource = (TextBox)config.Controls.Find("txtDataSource", true)[0];
				Assert.Equal("orcl", dataSource.Text);
				Assert.Equal("lis", config.Controls.Find("txtUID", true)[0].Text);
				Assert.Equal("pw", config.Controls.Find("txtPwd", true)[0].Text);

				// The padding spaces must be trimmed before the value is written back to the file.
				dataSource.Text = " lisdb ";
				((Button)config.Controls.Find("btnSave", true)[0]).PerformClick();
				Assert.Equal("保存成功！", d.Last);
				Assert.Contains("<DataSource>lisdb</DataSource>", File.ReadAllText(path));

				((Button)config.Controls.Find("btnTest", true)[0]).PerformClick();
				Assert.Equal("连接失败！", d.Last);
			}
			File.Delete(path);
		}
	}
}
