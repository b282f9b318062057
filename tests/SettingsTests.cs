/*
 * Exercises the XML settings and message helpers against throwaway files in the temp folder, each
 * named by a fresh GUID so runs do not share files. The settings test walks one file through
 * reads, default insertion and an explicit add, then deletes the file to check that both the read
 * and the add refuse it. The other tests load exception and message tables through Init and look
 * entries up by id.
 */
using System;
using System.IO;
using System.Windows.Forms;
using RFIDApplication.Common.Helper.Property;
using Xunit;

namespace RFIDApplication.Common.Helper.Tests
{
	public class SettingsTests
	{
		[Fact]
		public void GetParaWithDefaultAddsTheMissingValue()
		{
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
			File.WriteAllText(path, "<Config><Db><Server>a</Server></Db></Config>");
			// Section and key match regardless of case: "db" and "SERVER" find the Db/Server
			// element, and the default "x" is ignored because a value exists.
			Assert.Equal("a", SysPropertyManager.GetPara(path, "db", "SERVER", "x"));
			// A missing key yields null on the first read while the default is written into the
			// file; the next read returns that stored "1433" and ignores its own default "1".
			Assert.Null(SysPropertyManager.GetPara(path, "Db", "Port", "1433"));
			Assert.Equal("1433", SysPropertyManager.GetPara(path, "Db", "Port", "1"));
			// The same rule holds for the section spelled "DB": null first, then the stored "30".
			Assert.Null(SysPropertyManager.GetPara(path, "DB", "Timeout", "30"));
			Assert.Equal("30", SysPropertyManager.GetPara(path, "DB", "Timeout", "1"));
			SysPropertyManager.AddPara(path, "Scanner", "Com", "COM3");
			Assert.Equal("COM3", SysPropertyManager.GetPara(path, "Scanner", "Com", ""));
			File.Delete(path);
			// Once the file is gone, both the read and the add throw a plain Exception whose
			// message carries the same text.
			Assert.Contains("配置文件不存在", Assert.Throws<Exception>(() => SysPropertyManager.GetPara(path, "Db", "Port", "1")).Message);
			Assert.Contains("配置文件不存在", Assert.Throws<Exception>(() => SysPropertyManager.AddPara(path, "Db", "Port", "1")).Message);
		}

		[Fact]
		public void GetConfigFileCopiesFromTheProgramFolder()
		{
			string name = Guid.NewGuid().ToString("N") + ".xml";
			string install = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(install);
			string original = Path.Combine(Application.StartupPath, name);
			File.WriteAllText(original, "<Config />");
			// InstallPath is static, so the finally block puts "." back for later tests. The file
			// exists only in Application.StartupPath, and GetConfigFile is expected to copy it
			// into InstallPath and return the copy.
			SysPropertyManager.InstallPath = install;
			try
			{
				string file = SysPropertyManager.GetConfigFile(name);
				Assert.Equal("<Config />", File.ReadAllText(file));
				Assert.True(File.Exists(Path.Combine(install, name)));
				// A name found in neither folder throws instead of being copied.
				Assert.Contains("配置文件不存在", Assert.Throws<Exception>(() => SysPropertyManager.GetConfigFile("missing-" + name)).Message);
			}
			finally
			{
				SysPropertyManager.InstallPath = ".";
				File.Delete(original);
				Directory.Delete(install, true);
			}
		}

		[Fact]
		public void ExceptionMessagesComeFromTheFile()
		{
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
			File.WriteAllText(path, "<Exceptions><Db><Exception id=\"DB001\">数据库连接失败</Exception></Db><Io><Exception id=\"IO001\">串口打开失败</Exception></Io></Exceptions>");
			ExceptionHelper.Init(path);
			// Ids are found across sections (Db and Io), and an unknown id returns a fixed
			// fallback text rather than throwing.
			Assert.Equal("数据库连接失败", ExceptionHelper.GetMessage("DB001"));
			Assert.Equal("串口打开失败", ExceptionHelper.GetMessage("IO001"));
			Assert.Equal("无法识别的异常！", ExceptionHelper.GetMessage("XX999"));
			File.Delete(path);
			Exception ex = Assert.Throws<Exception>(() => ExceptionHelper.Init(path));
			Assert.Contains("不存在", ex.Message);
		}

		[Fact]
		public void MessageInfoShowsCaptionAndTextFromTheFile()
		{
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
			File.WriteAllText(path, "<Messages><Message><INF1001 caption=\"提示信息\" message=\"保存成功！\" /></Message></Messages>");
			MessageHelper.Init(path);
			using (Dialogs d = new Dialogs())
			{
				// The id is given in lower case yet matches the INF1001 element; the one recorded
				// box text is the message attribute.
				MessageHelper.MessageInfo("inf1001");
				Assert.Equal(new[] { "保存成功！" }, d.Texts);
			}
			File.Delete(path);
		}
	}
}
