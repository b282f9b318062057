/*
 * Checks the data-access helpers against the test database. SqlServerHelper is tested for plain
 * commands, transactions, stored procedures, queries and DataSet updates, and DataAccessManager
 * through the system connection. AuditLogManager and BusErrorLog are tested for logging, and
 * SQLServerDBOperate for multi-result fills. Each test uses its own code prefix, T1 to T4, and
 * deletes rows with that prefix before inserting where counts matter.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using RFIDApplication.Common.Helper.AuditLog;
using RFIDApplication.Common.Helper.DBOperateHelper;
using RFIDApplication.Common.Helper.ErrorLog;
using Xunit;

namespace RFIDApplication.Common.Helper.Tests
{
	public class DataAccessTests
	{
		public DataAccessTests()
		{
			// xUnit creates a new instance for each test, so every test starts with the static
			// connection string pointed at the test database.
			SqlServerHelper.SysConnectionString = Db.ConnString;
		}

		[Fact]
		public void SqlServerHelperQueriesExecutesAndUpdates()
		{
			SqlServerHelper.ExecuteNonQuery("DELETE FROM CL_COUNTRY_CODE WHERE CC_CODE LIKE 'T1%'");
			Assert.Equal(1, SqlServerHelper.ExecuteNonQuery("INSERT INTO CL_COUNTRY_CODE(CC_CODE,CC_NAME) VALUES('T1A','中国')"));
			using (SqlConnection cn = new SqlConnection(Db.ConnString))
			{
				cn.Open();
				SqlTransaction tr = cn.BeginTransaction();
				// The transaction is rolled back, so T1B must not appear in the later query.
				SqlServerHelper.ExecuteNonQuery(tr, "INSERT INTO CL_COUNTRY_CODE(CC_CODE,CC_NAME) VALUES('T1B','古巴')");
				tr.Rollback();
			}
			SqlParameter[] p = {
				new SqlParameter("@CC_CODE", SqlDbType.VarChar, 8) { Value = "T1C" },
				new SqlParameter("@CC_NAME", SqlDbType.VarChar, 100) { Value = "日本" } };
			// The procedure call reports 0 affected rows, yet its T1C row is read back below.
			Assert.Equal(0, SqlServerHelper.ExecuteNonQuery(Db.ConnString, CommandType.StoredProcedure, "CL_COUNTRY_CODE_PRO", p));

			DataSet ds = SqlServerHelper.Query("SELECT * FROM CL_COUNTRY_CODE WHERE CC_CODE LIKE 'T1%' ORDER BY CC_CODE");
			// Query names its first result table Table1.
			DataTable t = ds.Tables["Table1"];
			Assert.Equal(2, t.Rows.Count);
			Assert.Equal("中国", t.Rows[0]["CC_NAME"]);
			Assert.Equal("日本", t.Rows[1]["CC_NAME"]);
			t.Rows[0]["CC_NAME"] = "中华";
			t.Rows[1].Delete();
			DataRow row = t.NewRow();
			row["CC_CODE"] = "T1D";
			row["CC_NAME"] = "韩国";
			t.Rows.Add(row);
			// One changed, one deleted and one added row make 3 updates, leaving T1A renamed 中华
			// and the new T1D.
			Assert.Equal(3, SqlServerHelper.UpdateDataSet("SELECT * FROM CL_COUNTRY_CODE", ds, false));
			Assert.Equal("中华,韩国", Names("T1"));

			// A SQL error surfaces to the caller as a SqlException.
			Assert.Throws<SqlException>(() => SqlServerHelper.ExecuteNonQuery("DELETE FROM NO_SUCH_TABLE"));
		}

		[Fact]
		public void DataAccessManagerUsesTheSystemConnection()
		{
			DataAccessManager.ExecuteNonQuery("DELETE FROM CL_COUNTRY_CODE WHERE CC_CODE LIKE 'T2%'");
			Assert.Equal(1, DataAccessManager.ExecuteNonQuery("INSERT INTO CL_COUNTRY_CODE(CC_CODE,CC_NAME) VALUES('T2A','法国')"));
			DataSet ds = DataAccessManager.Query("SELECT * FROM CL_COUNTRY_CODE WHERE CC_CODE LIKE 'T2%'");
			ds.Tables[0].Rows[0]["CC_NAME"] = "德国";
			Assert.Equal(1, DataAccessManager.UpdateDataSet("SELECT * FROM CL_COUNTRY_CODE", ds, false));
			Assert.Equal("德国", Names("T2"));
		}

		[Fact]
		public void AuditLogRecordsTheCallingMethod()
		{
			AuditLogManager.Operator = "张三";
			Assert.True(AuditLogManager.AddLog("T3", "登录", "备注"));
			DataTable t = SqlServerHelper.Query("SELECT * FROM SYS_AUDIT_LOG WHERE AL_CODE='T3'").Tables[0];
			Assert.Equal(1, t.Rows.Count);
			// AL_P_CODE holds the calling method's full name, including namespace and class;
			// AL_OPERATOR takes the static Operator set above.
			Assert.Equal("RFIDApplication.Common.Helper.Tests.DataAccessTests.AuditLogRecordsTheCallingMethod", t.Rows[0]["AL_P_CODE"]);
			Assert.Equal("张三", t.Rows[0]["AL_OPERATOR"]);
			Assert.IsType<DateTime>(t.Rows[0]["AL_DATE"]);
		}

		[Fact]
		public void ErrorLogIsReadBackByTimeWindow()
		{
			DateTime when = new DateTime(2026, 3, 4, 5, 6, 7);
			// WriteErrorLog takes its connection string as an argument, while GetLogInfo reads the
			// static constr set on the next line.
			BusErrorLog.WriteErrorLog(Db.ConnString, when, "读码失败'", "T4");
			BusErrorLog.constr = Db.ConnString;
			DataTable t = BusErrorLog.GetLogInfo(when.AddMinutes(-1).ToString(), when.AddMinutes(1).ToString()).Tables[0];
			DataRow[] rows = t.Select("BEI_BSI_CODE='T4'");
			Assert.Single(rows);
			// The single quote in the message comes back as a double quote.
			Assert.Equal("读码失败\"", rows[0]["BEI_ERRORINFO"]);
			Assert.Equal(when, (DateTime)rows[0]["BEI_DATE"]);
			// A window starting one second after the write time no longer contains the entry.
			Assert.Empty(BusErrorLog.GetLogInfo(when.AddSeconds(1).ToString(), when.AddDays(1).ToString()).Tables[0].Select("BEI_BSI_CODE='T4'"));
		}

		[Fact]
		public void FillDataSetNamesEachResultSet()
		{
			DataSet ds = new DataSet();
			// The names A, B and C go to the result sets in order, so C holds the third SELECT.
			new SQLServerDBOperate().FillDataSet(Db.ConnString, "SELECT 1 AS N; SELECT 2 AS N; SELECT 3 AS N", ds, "A", "B", "C");
			Assert.Equal(3, Convert.ToInt32(ds.Tables["C"].Rows[0]["N"]));
		}

		private static string Names(string prefix)
		{
			// Matches codes by prefix and orders them by code, so the joined names come out in a
			// fixed order.
			DataTable t = SqlServerHelper.Query("SELECT CC_NAME FROM CL_COUNTRY_CODE WHERE CC_CODE LIKE '" + prefix + "%' ORDER BY CC_CODE").Tables[0];
			string[] names = new string[t.Rows.Count];
			for (int i = 0; i < names.Length; i++) names[i] = (string)t.Rows[i][0];
			return string.Join(",", names);
		}
	}
}
