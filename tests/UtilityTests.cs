/*
 * Checks the CRC32 helper on a framed record and the settings overloads that work on the global
 * SysPropertyManager.PATH.
 */
using System;
using System.IO;
using RFIDApplication.Common;
using RFIDApplication.Common.Helper.Property;
using Xunit;

namespace RFIDApplication.Common.Helper.Tests
{
	public class UtilityTests
	{
		[Fact]
		public void Crc32ChecksAFramedString()
		{
			string data = "1;6901028001234;中华;1;50\r\n";
			// A frame is the data, "~", then the checksum as eight upper-case hex digits;
			// CheckResult rejects a wrong checksum and a string with no frame.
			string framed = data + "~" + CRC32.GetCRC32(data).ToString("X8");
			Assert.Equal(0xCBF43926UL, CRC32.GetCRC32("123456789"));
			Assert.True(CRC32.CheckResult(framed));
			Assert.False(CRC32.CheckResult(data + "~00000000"));
			Assert.False(CRC32.CheckResult("short"));
		}

		[Fact]
		public void SettingsXmlReadWriteAndCreateNode()
		{
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
			File.WriteAllText(path, "<Config><Db><Server>a</Server></Db></Config>");
			SysPropertyManager.PATH = path;
			// Padding and case in the section name are ignored.
			Assert.Equal("a", SysPropertyManager.GetPara(" DB ", "server"));
			SysPropertyManager.SetPara("Db", "Server", "b");
			Assert.Equal("b", SysPropertyManager.GetPara("Db", "Server"));
			Exception ex = Assert.Throws<Exception>(() => SysPropertyManager.GetPara("Db", "Port"));
			Assert.Contains("Port", ex.Message);
			// CreateNode returns true when it adds the key and false when the key exists, leaving
			// 1433 in place.
			Assert.True(SysPropertyManager.CreateNode("Db", "Port", "1433", path));
			Assert.False(SysPropertyManager.CreateNode("Db", "Port", "1", path));
			Assert.Equal("1433", SysPropertyManager.GetPara("Db", "Port"));
			File.Delete(path);
		}
	}
}
