using System;
using System.Data;
using System.IO;
using System.Text;
using RFIDApplication.Common.Helper.IndustryBaseCode.Bussiness;
using Xunit;

namespace RFIDApplication.Common.Helper.Tests
{
	public class BaseCodeImportTests
	{
		/// <summary>
		/// Builds a new root with a folder named E inside it and returns the E path. The tests
		/// expect UpdateDataFromDevice to search that folder once UDISK_FOLDER names the root, so
		/// each test sees only the files it wrote itself.
		/// </summary>
		private static string NewDrive()
		{
			string root = Path.Combine(Path.GetTempPath(), "udisk-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(root, "E"));
			Environment.SetEnvironmentVariable("UDISK_FOLDER", root);
			return Path.Combine(root, "E");
		}

		private static string Codes(string table, string column)
		{
			// Maps the table to DataQuery's type: 1 for CL_CIG_BRAND, 2 for CL_ORG_CODE and 3 for
			// anything else; empty code and name parts are used to read the whole table.
			DataSet ds = new DBOperate(Db.ConnString).DataQuery("", "", table == "CL_CIG_BRAND" ? 1 : table == "CL_ORG_CODE" ? 2 : 3);
			var codes = new System.Collections.Generic.List<string>();
			// Pairs the code column with the row's second column and sorts ordinally, so row order
			// does not matter; the brand case yields "6900001=红塔山,6900002=云烟".
			foreach (DataRow row in ds.Tables[0].Rows) codes.Add(row[column] + "=" + row[1]);
			codes.Sort(StringComparer.Ordinal);
			return string.Join(",", codes);
		}

		[Fact]
		public void UsbDriveFilesReplaceTheBaseCodeTables()
		{
			string drive = NewDrive();
			string[][] cases =
			{
				new[] { "0", ".cbe", "S2;0001;红塔山;1;20S2;0002;云烟;1;10", "CL_CIG_BRAND", "CB_CODE", "6900001=红塔山,6900002=云烟" },
				new[] { "1", ".oge", "S3;11000001;北京公司S3;12000001;天津公司", "CL_ORG_CODE", "OC_CODE", "11000001=北京公司,12000001=天津公司" },
				new[] { "2", ".cte", "S4;156;中国", "CL_COUNTRY_CODE", "CC_CODE", "156=中国" },
			};
			foreach (string[] c in cases)
			{
				// Seeds a row with code OLD. The expected list has no OLD entry, so the import
				// must replace the table rather than add to it.
				Db.Exec("insert into " + c[3] + " (" + c[4] + ") values ('OLD')");
				string file = Path.Combine(drive, "20261214101500" + c[1]);
				// Splits the record string before each S and drops the leading line break, so
				// "S2;0001;…S2;0002;…" becomes two lines; the CRC is still computed over the
				// unsplit c[2].
				string records = c[2].Replace("S", "\r\nS").Substring(2);
				File.WriteAllText(file, records + "\r\n~" + CRC32.GetCRC32(c[2]).ToString("X8") + "\r\n", Encoding.Default);

				// The first column picks the file type (0 for .cbe, 1 for .oge, 2 for .cte), and
				// "690" prefixes the codes, so record code 0001 is stored as 6900001.
				Assert.True(new UpdateBCOperate().UpdateDataFromDevice(int.Parse(c[0]), Db.ConnString, "690"));
				Assert.Equal(c[5], Codes(c[3], c[4]));
				// A successful import removes the update file from the drive.
				Assert.False(File.Exists(file));
			}
		}

		[Fact]
		public void UsbDriveWithoutUpdateFileReturnsFalse()
		{
			File.WriteAllText(Path.Combine(NewDrive(), "readme.txt"), "x");
			using (var d = new Dialogs())
			{
				// The drive holds only readme.txt, so no update file matches: the call returns
				// false and Dialogs captures the message shown.
				Assert.False(new UpdateBCOperate().UpdateDataFromDevice(0, Db.ConnString, "690"));
				Assert.Equal("U盘中没有需要的数据更新文件！", d.Last);
			}
		}

		[Fact]
		public void IndustryMachineBrandsAreCrcCheckedIntoTheTable()
		{
			using (var machine = new StandIn("industry"))
			{
				File.WriteAllLines(Path.Combine(machine.DataFolder, "CL_CIG_BRAND.txt"), new[] { "1;0101;中华;1;50", "2;0102;玉溪;1;20" });
				// The reply ends with the data lines, CRLF, "~" and the eight-digit hex CRC32 of
				// both lines, each line ending in CRLF.
				string data = new BytesSocket("127.0.0.1", machine.Port).SocketSendReceive("127.0.0.1", machine.Port, "CL_CIG_BRAND");
				Assert.EndsWith("2;0102;玉溪;1;20\r\n~" + CRC32.GetCRC32("1;0101;中华;1;50\r\n2;0102;玉溪;1;20\r\n").ToString("X8"), data);

				// Type 2 loads brands with prefix 690, so 0101 is stored as 6900101.
				new DBOperate(Db.ConnString).InsertBaseCode(data, 2, "690");
				Assert.Equal("6900101=中华,6900102=玉溪", Codes("CL_CIG_BRAND", "CB_CODE"));

				// Changing 0102 to 0103 no longer matches the CRC, so the second import leaves the
				// table exactly as the first left it.
				new DBOperate(Db.ConnString).InsertBaseCode(data.Replace("0102", "0103"), 2, "690");
				Assert.Equal("6900101=中华,6900102=玉溪", Codes("CL_CIG_BRAND", "CB_CODE"));
			}
		}

		[Fact]
		public void IndustryImportClosesItsConnectionWhenTheLastLineIsSkippedOrThereAreNoLines()
		{
			// The second brand has x in its last numeric field, so type 2 keeps only the first
			// brand and the table ends with one row.
			string brands = "1;0101;中华;1;50\r\n2;0102;玉溪;1;x\r\n";
			for (int type = 2; type <= 4; type++)
			{
				DBOperate op = new DBOperate(Db.ConnString);
				// Types 3 and 4 get the single line x, which loads no rows; InsertBaseCode type n
				// is read back with DataQuery type n - 1.
				op.InsertBaseCode(type == 2 ? brands + "~" + CRC32.GetCRC32(brands).ToString("X8") : "x~" + CRC32.GetCRC32("x").ToString("X8"), type, "690");
				Assert.Equal(type == 2 ? 1 : 0, op.DataQuery("", "", type - 1).Tables[0].Rows.Count);
			}
		}

		[Fact]
		public void UsbDriveFileThatCannotBeCopiedChangesNothing()
		{
			string file = Path.Combine(NewDrive(), "20261214101600.cte");
			File.WriteAllText(file, "S4;156;中国\r\n~" + CRC32.GetCRC32("S4;156;中国").ToString("X8") + "\r\n", Encoding.Default);
			Db.Exec("insert into CL_COUNTRY_CODE (CC_CODE) values ('KEEP19')");
			// The import copies the drive file to C:\ICSS under the same name before reading it,
			// so a folder created at that path blocks the copy.
			string copy = Path.GetFullPath("C:\\ICSS\\20261214101600.cte");
			Directory.CreateDirectory(copy); // a folder takes the temporary copy's place, so it cannot be read
			try
			{
				// When the copy fails the call returns false, the KEEP19 row survives and the
				// drive file is not deleted.
				Assert.False(new UpdateBCOperate().UpdateDataFromDevice(2, Db.ConnString, "690"));
				Assert.Equal("KEEP19", Db.Scalar("select CC_CODE from CL_COUNTRY_CODE where CC_CODE = 'KEEP19'"));
				Assert.True(File.Exists(file));
			}
			finally
			{
				// Removes the blocking folder even when an assert fails, so later runs can copy to
				// that path.
				Directory.Delete(copy, true);
			}
		}

		[Fact]
		public void DataQueryFiltersByCodeAndNameParts()
		{
			Db.Exec("insert into CL_CIG_BRAND (CB_CODE, CB_NAME) values ('DQ14A1', '查询甲'); insert into CL_CIG_BRAND (CB_CODE, CB_NAME) values ('DQ14A2', '查询乙');"
				+ "insert into CL_ORG_CODE (OC_CODE, OC_NAME) values ('DQ14B1', '查询甲'); insert into CL_ORG_CODE (OC_CODE, OC_NAME) values ('DQ14B2', '查询乙');"
				+ "insert into CL_COUNTRY_CODE (CC_CODE, CC_NAME) values ('DQ14C1', '查询甲'); insert into CL_COUNTRY_CODE (CC_CODE, CC_NAME) values ('DQ14C2', '查询乙');");
			DBOperate op = new DBOperate(Db.ConnString);
			string[] letters = { "A", "B", "C" };
			for (int type = 1; type <= 3; type++)
			{
				// The code part DQ14A, DQ14B or DQ14C matches both rows seeded in that table;
				// adding the name part 乙 narrows the result to the row ending in 2.
				Assert.Equal(2, op.DataQuery("DQ14" + letters[type - 1], "", type).Tables[0].Rows.Count);
				DataTable both = op.DataQuery("DQ14" + letters[type - 1], "乙", type).Tables[0];
				Assert.Equal(1, both.Rows.Count);
				Assert.Equal("DQ14" + letters[type - 1] + "2", both.Rows[0][0]);
			}
			// A type outside 1 to 3 gives a DataSet with no tables.
			Assert.Empty(op.DataQuery("", "", 9).Tables);
		}

		[Fact]
		public void CodeListsFromTablesAndFixedLists()
		{
			// Points SqlServerHelper's static connection at the test database before any mapping
			// below is read.
			SqlServerHelper.SysConnectionString = Db.ConnString;
			Db.Exec("delete from CL_SORT_LINE where SL_CODE like 'BL15%'; insert into CL_SORT_LINE (SL_CODE, SL_NAME) values ('BL151', '一号线');"
				+ "insert into CL_CIG_BRAND (CB_CODE, CB_SERIES_NAME) values ('BL15A', '系列十五'); insert into CL_CIG_BRAND (CB_CODE, CB_SERIES_NAME) values ('BL15B', '系列十五');");

			DataTable lines = BusBaseCodeHandle.SortLineMapping.Data.Tables[0];
			// The sort-line list begins with a -1/全部 row ahead of the table's rows.
			Assert.Equal("-1", lines.Rows[0]["SL_CODE"]);
			Assert.Equal("全部", lines.Rows[0]["SL_NAME"]);
			Assert.Single(lines.Select("SL_CODE = 'BL151' and SL_NAME = '一号线'"));

			Assert.Single(BusBaseCodeHandle.SeriesNameapping.Data.Tables[0].Select("CB_SERIES_NAME = '系列十五'"));

			DataTable batch = BusBaseCodeHandle.BatchTypeMapping.Data.Tables[0];
			// The batch-type list is fixed: three rows, the first being -1/全部.
			Assert.Equal(3, batch.Rows.Count);
			Assert.Equal(new object[] { "-1", "全部" }, batch.Rows[0].ItemArray);
		}
	}
}
