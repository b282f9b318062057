/*
 * Drives the device registry forms through their buttons. FrmCollectorList handles readers,
 * FrmCollectorSubList antennas, and FrmSannerAdapterList scanner adapters along with their
 * antennas. Buttons are clicked through Control.OnClick, and each edit dialog is filled by a timer
 * that OnDialog sets up before the click that opens it. Every list test answers Yes to
 * confirmations through Dialogs, then checks the last message, the list rows and, where needed,
 * the database. Codes are built from the clock's ticks so runs do not collide with rows left by
 * earlier runs. The last test loads a reader driver through a DeviceConfiguration.xml that names
 * the test's own Epc2Adapter.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dorvilix.Commerce.Comlib;
using RFIDApplication.Common.Helper.Property;
using RFIDApplication.Common.Model;
using Xunit;

namespace RFIDApplication.Common.Helper.Tests
{
	/// <summary>Jobs 8, 9, 10: the reader, antenna and scanner-adapter registries.</summary>
	public class DeviceTests
	{
		/// <summary>
		/// One logger in a temporary folder is shared by all the list forms.
		/// </summary>
		private static readonly Logger Log = new Logger(Path.Combine(Path.GetTempPath(), "rfid-device-tests"));

		private static Control Find(Control form, string name)
		{
			return form.Controls.Find(name, true)[0];
		}

		private static void Click(Control form, string name)
		{
			// OnClick is protected, so it is reached by reflection; DoEvents then lets the
			// handler's pending UI work run before the next step.
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(Find(form, name), new object[] { EventArgs.Empty });
			Application.DoEvents();
		}

		private static ListViewItem Row(Control form, string list, string code)
		{
			// Column 1 holds the device code. A missing code gives null, which the delete checks
			// assert.
			return ((ListView)Find(form, list)).Items.Cast<ListViewItem>().FirstOrDefault(i => i.SubItems[1].Text == code);
		}

		/// <summary>Runs fill on the next dialog of type T once it is shown; cancels it if fill leaves it open.</summary>
		private static void OnDialog<T>(Action<T> fill) where T : Form
		{
			// Must be set up before the click, because the dialog is opened modally and only this
			// timer's tick, running inside that modal loop, can fill it.
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				T dlg = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
				if (dlg == null) return;
				// Stopping the timer before fill keeps it from firing again on the same dialog.
				timer.Stop();
				timer.Dispose();
				fill(dlg);
				// A dialog still open after fill, for example after a validation message, is
				// cancelled so that the click can return.
				if (dlg.DialogResult == DialogResult.None) dlg.DialogResult = DialogResult.Cancel;
			};
			timer.Start();
		}

		/// <summary>Fills the reader dialog (FrmPalletRegister or FrmScannerRegister) and confirms it.</summary>
		private static void SaveReader(Form f, string code, string name, string address)
		{
			// A null code leaves the code field as the dialog loaded it, as in the modify steps.
			if (code != null) Find(f, "txtCode").Text = code;
			Find(f, "txtDeviceName").Text = name;
			Find(f, "txtAddress").Text = address;
			Find(f, "txtPort").Text = "6000";
			Click(f, "btnConfirm");
		}

		/// <summary>Fills the antenna dialog, choosing the reader by its id, and confirms it.</summary>
		private static void SaveAntenna(Form f, object readerId, string code, bool enabled)
		{
			ComboBox cmb = (ComboBox)Find(f, "cmbCollector");
			// Picks the combo item whose value-member field equals the given id; with no match the
			// index is -1.
			cmb.SelectedIndex = cmb.Items.Cast<System.Data.DataRowView>().ToList().FindIndex(r => r[cmb.ValueMember].Equals(readerId));
			if (code != null) Find(f, "txtCode").Text = code;
			Find(f, "txtName").Text = "天线" + code;
			Find(f, "txtParam").Text = "1";
			((RadioButton)Find(f, enabled ? "rbtnEnable" : "rbtnDisable")).Checked = true;
			Click(f, "btnConfirm");
		}

		[Fact]
		public void ReaderListAddsModifiesAndDeletesThroughTheDriverControl()
		{
			// Ticks modulo 100000000 give at most eight digits, so the R code is unlikely to
			// repeat between runs.
			string code = "R" + DateTime.Now.Ticks % 100000000;
			using (var d = new Dialogs { Answer = DialogResult.Yes })
			{
				FrmCollectorList list = FrmCollectorList.GetInstance(Log);
				list.strCon = Db.ConnString;
				list.MaxRegCount = 0;
				list.Show();
				Application.DoEvents();

				// An empty code fails validation, and OnDialog then cancels the dialog after the
				// message.
				OnDialog<FrmPalletRegister>(f => SaveReader(f, "", "读写器", "127.0.0.1"));
				Click(list, "btnAdd");
				Assert.Equal("读写器编号不能为空！", d.Last);
				// An empty address is refused as invalid device parameters.
				OnDialog<FrmPalletRegister>(f => SaveReader(f, code, "读写器", ""));
				Click(list, "btnAdd");
				Assert.Equal("不是合法的设备参数！", d.Last);
				OnDialog<FrmPalletRegister>(f => SaveReader(f, code, "一号读写器", "127.0.0.1"));
				Click(list, "btnAdd");
				Assert.Equal("添加成功！", d.Last);
				Assert.Equal("一号读写器", Row(list, "listviewDevice", code).SubItems[2].Text);
				// The lower-case form of the code is still reported as existing, so the duplicate
				// check ignores case.
				OnDialog<FrmPalletRegister>(f => SaveReader(f, code.ToLower(), "重复", "127.0.0.1"));
				Click(list, "btnAdd");
				Assert.Equal("此读写器编号已经存在！", d.Last);

				// Modify: the stored parameters come back into the driver's control.
				string shownAddress = null;
				Row(list, "listviewDevice", code).Selected = true;
				// Reads the address the dialog loaded before overwriting it, so the stored
				// parameters are shown to come back into the driver's control.
				OnDialog<FrmPalletRegister>(f => { shownAddress = Find(f, "txtAddress").Text; SaveReader(f, null, "二号读写器", "127.0.0.2"); });
				Click(list, "btnUpdate");
				Assert.Equal("修改成功！", d.Last);
				Assert.Equal("127.0.0.1", shownAddress);
				Assert.Equal("127.0.0.2:6000", Db.Scalar("select PCI_COMPO_INFO from CL_PALLET_COLTER_INFO where PCI_COMPO_CODE='" + code + "'"));

				// A reader with antennas stays.
				string id = Row(list, "listviewDevice", code).Tag.ToString();
				Db.Exec("insert into CL_SUB_COLTER_INFO(SCI_CODE,SCI_COLTER_ID,SCI_STATE) values ('A" + code + "'," + id + ",'0')");
				Row(list, "listviewDevice", code).Selected = true;
				Click(list, "btnDel");
				Assert.Equal("此设备存在关联天线，不允许删除！", d.Last);
				Db.Exec("delete from CL_SUB_COLTER_INFO where SCI_COLTER_ID=" + id);
				Row(list, "listviewDevice", code).Selected = true;
				Click(list, "btnDel");
				Assert.Equal("删除成功！", d.Last);
				Assert.Null(Row(list, "listviewDevice", code));
				// Leaves the list through its return button once the reader is gone.
				Click(list, "btnPassageReturn");
			}
		}

		[Fact]
		public void AntennaListAddsModifiesAndDeletesAnAntenna()
		{
			string code = "A" + DateTime.Now.Ticks % 100000000;
			// Inserts a reader directly so the antenna dialog has one to select.
			Db.Exec("insert into CL_PALLET_COLTER_INFO(PCI_COMPO_CODE,PCI_COMPO_NAME,PCI_STATE) values ('R" + code + "','天线测试读写器','1')");
			object readerId = Db.Scalar("select PCI_ID from CL_PALLET_COLTER_INFO where PCI_COMPO_CODE='R" + code + "'");
			using (var d = new Dialogs { Answer = DialogResult.Yes })
			{
				FrmCollectorSubList list = FrmCollectorSubList.GetInstance(Log);
				list.strCon = Db.ConnString;
				list.Show();
				Application.DoEvents();

				OnDialog<FrmPalletSubRegister>(f => SaveAntenna(f, readerId, code, true));
				Click(list, "btnSubDeviceAdd");
				Assert.Equal("添加成功！", d.Last);
				Assert.Equal("启用", Row(list, "listviewSubDevice", code).SubItems[3].Text);
				OnDialog<FrmPalletSubRegister>(f => SaveAntenna(f, readerId, code, true));
				Click(list, "btnSubDeviceAdd");
				Assert.Equal("此天线编号已经存在！", d.Last);

				Row(list, "listviewSubDevice", code).Selected = true;
				// An enabled antenna cannot be deleted.
				Click(list, "btnSubDeviceDel");
				Assert.StartsWith("该设备为启用状态，无法删除！", d.Last);

				bool codeLocked = false;
				Row(list, "listviewSubDevice", code).Selected = true;
				// The modify dialog disables the code field; passing false selects rbtnDisable.
				OnDialog<FrmPalletSubRegister>(f => { codeLocked = !Find(f, "txtCode").Enabled; SaveAntenna(f, readerId, null, false); });
				Click(list, "btnSubDeviceUpdate");
				Assert.Equal("修改成功！", d.Last);
				Assert.True(codeLocked);
				Assert.Equal("停用", Row(list, "listviewSubDevice", code).SubItems[3].Text);

				Row(list, "listviewSubDevice", code).Selected = true;
				// Once the antenna is disabled, the delete goes through.
				Click(list, "btnSubDeviceDel");
				Assert.Equal("删除成功！", d.Last);
				Assert.Null(Row(list, "listviewSubDevice", code));
				Click(list, "btnPassageReturn");
			}
		}

		[Fact]
		public void ScannerAdapterListKeepsAnAdapterWithAntennasThenDeletesBoth()
		{
			string code = "S" + DateTime.Now.Ticks % 100000000;
			using (var d = new Dialogs { Answer = DialogResult.Yes })
			{
				// MaxRegCount is static and is set before the form instance is fetched.
				FrmSannerAdapterList.MaxRegCount = 0;
				FrmSannerAdapterList list = FrmSannerAdapterList.GetInstance(Log);
				list.strCon = Db.ConnString;
				list.Show();
				Application.DoEvents();

				OnDialog<FrmScannerRegister>(f => SaveReader(f, code, "适配器" + code, "127.0.0.1"));
				Click(list, "btnDeviceAdd");
				Assert.Equal("添加成功！", d.Last);
				OnDialog<FrmScannerRegister>(f => SaveReader(f, code, "适配器" + code, "127.0.0.1"));
				Click(list, "btnDeviceAdd");
				Assert.Equal("此读写器编号或名称已经存在！", d.Last);

				string shownAddress = null;
				Row(list, "listviewDevice", code).Selected = true;
				OnDialog<FrmScannerRegister>(f => { shownAddress = Find(f, "txtAddress").Text; SaveReader(f, null, "适配器" + code, "127.0.0.3"); });
				Click(list, "btnDeviceUpdate");
				Assert.Equal("修改成功！", d.Last);
				Assert.Equal("127.0.0.1", shownAddress);

				object adapterId = Db.Scalar("select SAG_ID from CL_SCANNER_ADAPTER_REG where SAG_COMPO_CODE='" + code + "'");
				((TabControl)Find(list, "tabControl1")).SelectedIndex = 1;
				OnDialog<FrmScannerSubRegister>(f => SaveAntenna(f, adapterId, code, true));
				Click(list, "btnSubDeviceAdd");
				Assert.Equal("添加成功！", d.Last);
				Assert.NotNull(Row(list, "listviewSubDevice", code));

				((TabControl)Find(list, "tabControl1")).SelectedIndex = 0;
				Row(list, "listviewDevice", code).Selected = true;
				Click(list, "btnDeviceDel");
				// The adapter cannot be deleted while its antenna remains.
				Assert.Equal("此设备存在关联天线，不允许删除！", d.Last);

				((TabControl)Find(list, "tabControl1")).SelectedIndex = 1;
				Row(list, "listviewSubDevice", code).Selected = true;
				Click(list, "btnSubDeviceDel");
				Assert.StartsWith("该设备为启用状态，无法删除！", d.Last);
				// With SAI_STATE '0' the enabled check passes, but SAI_USE_STATE '1' still blocks
				// the delete.
				Db.Exec("update CL_SUB_ADAPTER_INFO set SAI_STATE='0', SAI_USE_STATE='1' where SAI_CODE='" + code + "'");
				Row(list, "listviewSubDevice", code).Selected = true;
				Click(list, "btnSubDeviceDel");
				Assert.Equal("该设备正在使用，无法删除！", d.Last);
				// With both flags '0' the antenna is deleted, after which the adapter can be
				// deleted too.
				Db.Exec("update CL_SUB_ADAPTER_INFO set SAI_USE_STATE='0' where SAI_CODE='" + code + "'");
				Row(list, "listviewSubDevice", code).Selected = true;
				Click(list, "btnSubDeviceDel");
				Assert.Equal("删除成功！", d.Last);
				((TabControl)Find(list, "tabControl1")).SelectedIndex = 0;
				Row(list, "listviewDevice", code).Selected = true;
				Click(list, "btnDeviceDel");
				Assert.Equal("删除成功！", d.Last);
				Assert.Null(Row(list, "listviewDevice", code));
				Click(list, "btnDeviceReturn");
			}
		}

		[Fact]
		public void ScannerAdapterUpdateRefusesOnlyAnotherRecordsCodeOrName()
		{
			string code = "U" + DateTime.Now.Ticks % 100000000;
			ScannerAdapterRegister reg = new ScannerAdapterRegister(Db.ConnString);
			// Registers two adapters, code and codeB, so an update can collide with the other
			// record.
			reg.Add(new PalletCollector { CompoCode = code, CompoName = "适配器" + code, State = "1" });
			reg.Add(new PalletCollector { CompoCode = code + "B", CompoName = "适配器" + code + "B", State = "1" });
			int id = Convert.ToInt32(Db.Scalar("select SAG_ID from CL_SCANNER_ADAPTER_REG where SAG_COMPO_CODE='" + code + "'"));
			// Taking codeB, another record's code, returns -1 even though the name is new.
			Assert.Equal(-1, reg.Update(new PalletCollector { ID = id, CompoCode = code + "B", CompoName = "新适配器" + code, State = "1" }));
			// Keeping the record's own name while changing its code to codeC returns 1.
			Assert.Equal(1, reg.Update(new PalletCollector { ID = id, CompoCode = code + "C", CompoName = "适配器" + code, State = "1" }));
			Db.Exec("delete from CL_SCANNER_ADAPTER_REG where SAG_COMPO_CODE like '" + code + "%'");
		}

		/// <summary>An EPC Gen2 driver whose parameter control reports the database type it was built with.</summary>
		public class Epc2Adapter : IRFIDEPC2ControlAdapter
		{
			/// <summary>
			/// Hands back the database type as the parameter text, so a type of 2 reads "2".
			/// </summary>
			public IRFIDParam GetRFIDParamCtl(int iDBType) { return new DbTypeParam { Param = iDBType.ToString() }; }
		}

		public class DbTypeParam : UserControl, IRFIDParam
		{
			public string Param;
			public string GetParam() { return Param; }
			public void SetParam(string param) { Param = param; }
		}

		[Fact]
		public void ReaderDialogGetsItsDatabaseTypeAndCancelsOnABadConfiguration()
		{
			// InstallPath is static, so the saved value is restored in the finally block.
			string saved = SysPropertyManager.InstallPath;
			SysPropertyManager.InstallPath = Path.Combine(Path.GetTempPath(), "rfid-config-" + Guid.NewGuid().ToString("N"));
			string config = Path.Combine(SysPropertyManager.InstallPath, "Configuration", "DeviceConfiguration.xml");
			Directory.CreateDirectory(Path.GetDirectoryName(config));
			try
			{
				// The configuration names this test assembly's location and Epc2Adapter's full
				// name as the reader's driver class.
				File.WriteAllText(config, "<DeviceConfiguration><DeviceType TypeName=\"EPC2\" TypeDLLName=\"EPC2.dll\" TypeFullClassName=\"\"><Device DeviceDLLName=\""
					+ typeof(Epc2Adapter).Assembly.Location + "\" DeviceFullClassName=\"" + typeof(Epc2Adapter).FullName + "\">读写器</Device></DeviceType></DeviceConfiguration>");
				// Building the dialog with 2 loads the driver and places its parameter control
				// first in panelParam; GetParam returning "2" shows the database type was passed
				// through.
				using (var f = new FrmPalletRegister(2))
					Assert.Equal("2", ((IRFIDParam)Find(f, "panelParam").Controls[0]).GetParam());
				// An unclosed root element leaves the configuration as unreadable XML.
				File.WriteAllText(config, "<DeviceConfiguration>");
				using (var d = new Dialogs())
				using (var f = new FrmPalletRegister(2))
				{
					// On a failed configuration load, the dialog reports it and closes with
					// Cancel.
					Assert.Equal(DialogResult.Cancel, f.ShowDialog());
					Assert.StartsWith("加载设备配置文件失败！", d.Texts[0]);
				}
			}
			finally
			{
				SysPropertyManager.InstallPath = saved;
			}
		}
	}
}
