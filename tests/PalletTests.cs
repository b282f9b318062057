/*
 * Exercises barcode parsing and the two pallet stores. BarcodeHelper splits a 32-character code
 * into brand, enterprise, date and method, and looks the names up in the database. The static
 * BarcodePalletScanHelper must be given a connection string through UseHelper before each use; the
 * tests call it with null to check the missing-string error. UpdatePalletInfo writes, scans,
 * sorts, finds and deletes pallet rows, through either a connection string or a SqlConnection.
 * Every pallet ID and barcode is a fresh GUID, so tests sharing the tables do not collide.
 */
using System;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Threading;
using Dorvilix.Commerce.Comlib;
using RFIDApplication.Common.Model;
using Xunit;

namespace RFIDApplication.Common.Helper.Tests
{
	public class PalletTests
	{
		private static string NewCode() { return Guid.NewGuid().ToString("N"); } // 32 characters

		/// <summary>
		/// Both static settings are replaced on every call, so each test sets its own connection
		/// string, or null, before using the helper.
		/// </summary>
		private static void UseHelper(string connString)
		{
			BarcodePalletScanHelper.SetLogger = new Logger(Path.Combine(Path.GetTempPath(), "rfid-pallet.log"));
			BarcodePalletScanHelper.ConnectionString = connString;
		}

		[Fact]
		public void BarcodeHelperReadsBrandEnterpriseDateAndMethod()
		{
			// A random six-digit brand, so the inserted brand and enterprise rows differ from run
			// to run.
			string brand = new Random().Next(100000, 999999).ToString();
			Db.Exec("insert into CL_CIG_BRAND(CB_CODE,CB_NAME) values('6901028" + brand + "','中华(测试)')");
			Db.Exec("insert into CL_ORG_CODE(OC_CODE,OC_NAME) values('" + brand + "01','上海烟草')");
			// Cleared before the first lookup so that the result does not depend on what an
			// earlier test left in this static field.
			BarcodeHelper.brandHash = null;

			// The code has 32 characters: 2 + 6 brand + 6 brand + 2 + date 261214 + method digit 0
			// + 9 digits. The first brand group plus a fixed prefix finds the brand, and the
			// second group plus 01 finds the enterprise.
			Barcode b = BarcodeHelper.Transfer32CodeToBarcode("11" + brand + brand + "01" + "261214" + "0" + "123456789", Db.ConnString);
			Assert.Equal("中华(测试)", b.Brand);
			Assert.Equal("上海烟草", b.Enterprise);
			// The date is read as yyMMdd from position 16, so 261214 becomes 14 December 2026.
			Assert.Equal(new DateTime(2026, 12, 14), b.ProductDate);
			Assert.Equal("自产自销", b.ProductMethod);

			// Codes with no matching rows, and method digit 7, fall back to the unknown text,
			// while 991231 still parses as 31 December 1999.
			b = BarcodeHelper.Transfer32CodeToBarcode("11000000" + "00000000" + "991231" + "7" + "123456789", Db.ConnString);
			Assert.Equal("未知", b.Brand);
			Assert.Equal("未知", b.Enterprise);
			Assert.Equal(new DateTime(1999, 12, 31), b.ProductDate);
			Assert.Equal("未知", b.ProductMethod);

			// GetCigBrand exposes the same brand table, keyed by the full brand code.
			Assert.Equal("中华(测试)", BarcodeHelper.GetCigBrand(Db.ConnString)["6901028" + brand]);
		}

		[Fact]
		public void BarcodeHelperRefusesOtherLengthsAndBadDates()
		{
			Assert.Equal("输入的条码不是32位！", Assert.Throws<Exception>(() => BarcodeHelper.Transfer32CodeToBarcode("123", Db.ConnString)).Message);
			// The length is right, but month 13 at position 18 makes the date invalid, so a
			// different message is thrown.
			Assert.Equal("输入的条码有误！", Assert.Throws<Exception>(() => BarcodeHelper.Transfer32CodeToBarcode(new string('1', 16) + "261399" + new string('0', 10), Db.ConnString)).Message);
		}

		[Fact]
		public void ScanHelperChecksPalletIDs()
		{
			UseHelper(null);
			// The pattern must match the whole ID, so P001 with three digits fails.
			Assert.True(BarcodePalletScanHelper.IsPalletID("P0001", "^P\\d{4}$"));
			Assert.False(BarcodePalletScanHelper.IsPalletID("P001", "^P\\d{4}$"));
			// Without a pattern, letters and digits pass but a hyphen does not.
			Assert.True(BarcodePalletScanHelper.IsPalletID("1234567890AB"));
			Assert.False(BarcodePalletScanHelper.IsPalletID("12-34"));
			// A malformed pattern surfaces as the regex ArgumentException rather than a false
			// result.
			Assert.Throws<ArgumentException>(() => BarcodePalletScanHelper.IsPalletID("P1", "("));
		}

		[Fact]
		public void ScanHelperKeepsPalletInfoWithHistory()
		{
			UseHelper(Db.ConnString);
			string id = NewCode(), a = NewCode(), b = NewCode();
			// Taken one second early so that the saved timestamp falls inside the InRange window
			// despite rounding.
			DateTime before = DateTime.Now.AddSeconds(-1);
			// An unknown pallet gives null, unlike a deleted one, which comes back with an empty
			// barcode list.
			Assert.Null(BarcodePalletScanHelper.GetPalletInfo(id, 2));
			Assert.Equal(1, BarcodePalletScanHelper.UpdatePalletInfo(new PalletInfo { PalletID = id, SPalletInfo = new[] { a } }, 2));
			PalletInfo pi = BarcodePalletScanHelper.GetPalletInfo(id, 2);
			Assert.Equal(new[] { a }, pi.SPalletInfo);
			Assert.InRange(pi.PalletDateTime, before, DateTime.Now);

			Assert.Equal(1, BarcodePalletScanHelper.UpdatePalletInfo(new PalletInfo { PalletID = id, SPalletInfo = new[] { a, b } }, 2));
			Assert.Equal(new[] { a, b }, BarcodePalletScanHelper.GetPalletInfo(id, 2).SPalletInfo);
			// Updating an existing pallet archives its previous barcodes, here just a, into the
			// history table.
			Assert.Equal(a, Db.Scalar("select PIH_BARCODES from PI_PALLET_INFO_HIS where PIH_PALLET_ID='" + id + "'"));

			Assert.Equal(1, BarcodePalletScanHelper.DeletePalletInfo(id, 2));
			Assert.Empty(BarcodePalletScanHelper.GetPalletInfo(id, 2).SPalletInfo);
			// Two history rows, one from the update and one from the delete; the first insert is
			// expected to add none.
			Assert.Equal(2, Convert.ToInt32(Db.Scalar("select count(*) from PI_PALLET_INFO_HIS where PIH_PALLET_ID='" + id + "'")));

			string id2 = NewCode();
			// The overload that also takes an enterprise code and an input code stores the input
			// code with the history row.
			Assert.Equal(1, BarcodePalletScanHelper.UpdatePalletInfo(new PalletInfo { PalletID = id2, SPalletInfo = new[] { a } }, 2, "11310101", "IN01"));
			Assert.Equal(1, BarcodePalletScanHelper.UpdatePalletInfo(new PalletInfo { PalletID = id2, SPalletInfo = new string[0] }, 2, "11310101", "IN01"));
			Assert.Equal("IN01", Db.Scalar("select PIH_INPUT_CODE from PI_PALLET_INFO_HIS where PIH_PALLET_ID='" + id2 + "'"));
			// Emptying the barcode list keeps the pallet row but sets its barcode count to 0.
			Assert.Equal(0, Convert.ToInt32(Db.Scalar("select PI_BARCODE_NUM from PI_PALLET_INFO where PI_PALLET_ID='" + id2 + "'")));
		}

		[Fact]
		public void ScanHelperWithoutConnectionStringFails()
		{
			UseHelper(null);
			Assert.Equal("请设置垛信息中心数据库的连接字符串", Assert.Throws<Exception>(() => BarcodePalletScanHelper.GetPalletInfo("X", 2)).Message);
			Assert.Equal("请设置垛信息中心数据库的连接字符串", Assert.Throws<Exception>(() => BarcodePalletScanHelper.UpdatePalletInfo(new PalletInfo { PalletID = "X" }, 2)).Message);
			Assert.Equal("请设置垛信息中心数据库的连接字符串", Assert.Throws<Exception>(() => BarcodePalletScanHelper.DeletePalletInfo("X", 2)).Message);
		}

		[Fact]
		public void ScanHelperReportsAnUnreachableDatabase()
		{
			UseHelper("server=127.0.0.1,1;uid=sa;pwd=x;database=BARCODE_COLLECT;Connect Timeout=2");
			Assert.Throws<Exception>(() => BarcodePalletScanHelper.DeletePalletInfo("X", 2));
			UseHelper("Data Source=127.0.0.1:1/orcl;User ID=u;Password=p");
			Assert.Throws<Exception>(() => BarcodePalletScanHelper.DeletePalletInfo("X", 1));
		}

		[Fact]
		public void UpdatePalletInfoWritesScansAndSorts()
		{
			UpdatePalletInfo upi = new UpdatePalletInfo(2);
			string id = NewCode(), a = NewCode(), b = NewCode(), err = null;
			string date = "select PI_CREATE_DATE from PI_PALLET_INFO where PI_PALLET_ID='" + id + "'";

			DateTime before = DateTime.Now.AddSeconds(-1);
			Assert.True(upi.WriteRFIDToPalletInfo(Db.ConnString, id, new[] { a }, ref err));
			Assert.InRange((DateTime)Db.Scalar(date), before, DateTime.Now);
			Assert.True(upi.IsExistPalletInfo(Db.ConnString, id, new[] { a }));
			// The overloads taking a SqlConnection and a connection string are used
			// interchangeably throughout.
			Assert.False(upi.IsExistPalletInfo(new SqlConnection(Db.ConnString), id, new[] { b }));

			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			// Runs under the zh-CN culture so that refreshing the creation date is checked under a
			// culture other than the test's own.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
			try
			{
				// The date is pushed into the past so that the InRange check can only pass if the
				// rewrite refreshes it.
				Db.Exec("update PI_PALLET_INFO set PI_CREATE_DATE='2001-01-01' where PI_PALLET_ID='" + id + "'");
				before = DateTime.Now.AddSeconds(-1);
				Assert.True(upi.WriteRFIDToPalletInfo(new SqlConnection(Db.ConnString), id, new[] { a, b }, ref err));
				Assert.InRange((DateTime)Db.Scalar(date), before, DateTime.Now);
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
			Assert.Equal(2, Convert.ToInt32(Db.Scalar("select PI_BARCODE_NUM from PI_PALLET_INFO where PI_PALLET_ID='" + id + "'")));

			// A freshly written pallet is not marked as sort-scanned until UpdateSortScanStatus
			// runs.
			Assert.False(upi.IsSortScan(Db.ConnString, id, new[] { a, b }));
			Assert.True(upi.UpdateSortScanStatus(Db.ConnString, id, new[] { a, b }, ref err));
			Assert.True(upi.IsSortScan(Db.ConnString, id, new[] { a, b }));
			// Scanning just b onto the pallet keeps b findable on it afterwards.
			Assert.True(upi.ScanRFIDToPalletInfo(new SqlConnection(Db.ConnString), id, new[] { b }, ref err));
			Assert.True(upi.IsExistPalletInfo(Db.ConnString, id, new[] { b }));

			string id2 = NewCode(), sql = null;
			// This overload also returns the SQL it ran. For an unknown pallet ID that is an
			// insert.
			Assert.True(upi.ScanRFIDToPalletInfo(Db.ConnString, id2, new[] { a }, ref err, ref sql));
			Assert.StartsWith("INSERT INTO PI_PALLET_INFO", sql);
			Assert.True(upi.UpdateSortScanStatus(Db.ConnString, id2, new[] { b }, "11310101", ref err));
			// The enterprise code passed to UpdateSortScanStatus ends up in PI_ORG_CODE.
			Assert.Equal("11310101", Db.Scalar("select PI_ORG_CODE from PI_PALLET_INFO where PI_PALLET_ID='" + id2 + "'"));
		}

		[Fact]
		public void UpdatePalletInfoFindsOneNoneOrSeveralAndDeletes()
		{
			UpdatePalletInfo upi = new UpdatePalletInfo(2);
			string id = NewCode(), id2 = NewCode(), a = NewCode(), b = NewCode(), err = null;
			Assert.True(upi.WriteRFIDToPalletInfo(Db.ConnString, id, new[] { a, b }, ref err));

			// Looking up a barcode returns the whole pallet holding it, with err left null.
			PalletInfo pi = upi.GetPalletInfoByBarcode(Db.ConnString, b, ref err);
			Assert.Null(err);
			Assert.Equal(id, pi.PalletID);
			Assert.Equal(new[] { a, b }, pi.SPalletInfo);

			// A barcode on no pallet leaves a message in err instead of throwing.
			upi.GetPalletInfoByBarcode(Db.ConnString, NewCode(), ref err);
			Assert.Equal("不存在对应的垛信息！", err);

			// Scanning b onto a second pallet puts it on two pallets, so the next lookup reports
			// that more than one was found.
			Assert.True(upi.ScanRFIDToPalletInfo(Db.ConnString, id2, new[] { b }, ref err));
			upi.GetPalletInfoByBarcode(Db.ConnString, b, ref err);
			Assert.Equal("查询到的垛信息不止1垛！", err);

			// Reset because a successful call is not relied on to clear err, so the Assert.Null
			// checks below see only what the next calls write.
			err = null;
			Assert.True(upi.DeletePalletInfo(Db.ConnString, new PalletInfo { PalletID = id2 }, ref err));
			Assert.Equal(id, upi.GetPalletInfoByBarcode(Db.ConnString, b, ref err).PalletID);
			Assert.Null(err);
			Assert.Equal(0, Convert.ToInt32(Db.Scalar("select count(*) from PI_PALLET_INFO where PI_PALLET_ID='" + id2 + "'")));

			// A null pallet or a null barcode list makes the call return false.
			Assert.False(upi.DeletePalletInfo(Db.ConnString, null, ref err));
			Assert.False(upi.WriteRFIDToPalletInfo(Db.ConnString, id, null, ref err));
		}
	}
}
