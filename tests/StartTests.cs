/*
 * Drives the registration forms through their private controls and click handlers by reflection,
 * against the shared Db database or a per-test database name, then checks both the form state and
 * the rows written. A modal dialog blocks the line that opens it, so OnDialog schedules the steps
 * for a dialog before the click that shows it, and Dialogs answers the message boxes and records
 * their text. Tests that need the static connection settings on UICommon and SqlServerHelper set
 * those settings themselves, because other tests change them.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Dorvilix.Commerce.Comlib;
using RFIDApplication.Common.Helper.Controller.Helper;
using RFIDApplication.Common.Helper.Controller.UI;
using RFIDApplication.Common.Helper.ScannerManager.UI;
using Xunit;

namespace RFIDApplication.Common.Helper.Tests
{
	public class StartTests
	{
		/// <summary>
		/// Designer controls and event handlers are private instance members, so reflection needs
		/// these flags.
		/// </summary>
		private const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Instance;

		private static T Get<T>(object form, string field)
		{
			// A misspelled field name makes GetField return null, and the call then fails with a
			// NullReferenceException.
			return (T)form.GetType().GetField(field, Any).GetValue(form);
		}

		private static void Click(object form, string handler)
		{
			// Handlers receive a null sender and empty args, so this only suits handlers that use
			// neither.
			form.GetType().GetMethod(handler, Any).Invoke(form, new object[] { null, EventArgs.Empty });
		}

		/// <summary>Runs act on the next visible form of type T (a modal dialog), once.</summary>
		private static void OnDialog<T>(Action<T> act) where T : Form
		{
			// A Windows Forms timer ticks on the UI thread, so it keeps firing inside a modal
			// ShowDialog's message loop and can reach the dialog while the opening call is still
			// blocked.
			Timer timer = new Timer { Interval = 50 };
			DateTime end = DateTime.Now.AddSeconds(20);
			timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
				{
					if (f is T && f.Visible)
					{
						timer.Stop();
						act((T)f);
						return;
					}
				}
				// If no such form appears within 20 seconds the polling stops and act never runs.
				if (DateTime.Now > end) timer.Stop();
			};
			timer.Start();
		}

		private static string Codes(ListView list)
		{
			string codes = "";
			// Joins column 1 of every row with a trailing ";". For example, rows L1 and L2 give
			// "L1;L2;", so callers can look for "L1;" without matching a longer code such as L10.
			foreach (ListViewItem item in list.Items) codes += item.SubItems[1].Text + ";";
			return codes;
		}

		[Fact]
		public void ManagerAddsListsAndDeletesAnAlarmLight()
		{
			// Six hex characters keep the codes apart between runs in the shared database.
			string id = Guid.NewGuid().ToString("N").Substring(0, 6);
			// The IO module row lets SubModbusRegister open, and the port row gives PortSelect an
			// entry with text Y<id> to pick.
			Db.Exec("insert into MODBUS_REGISTER (CODE,NAME,PROPERTY) values ('M" + id + "','IO模块','')");
			Db.Exec("insert into IO_PORT_REGISTER values ('P" + id + "','端口',1,'Y" + id + "',0,'')");
			using (var d = new Dialogs())
			using (var manager = new SubModbusRegisterManager(Db.ConnString))
			{
				manager.Show();
				bool buttonsInside = false;
				// This is registered before btnAdd_Click opens the modal dialog; the nested
				// PortSelect handler is likewise registered before btnIOSelect_Click opens that
				// one.
				OnDialog<SubModbusRegister>(dlg =>
				{
					// Checks that the Add and Cancel buttons lie wholly inside the dialog's client
					// area.
					buttonsInside = dlg.ClientRectangle.Contains(Get<Button>(dlg, "btnAdd").Bounds) && dlg.ClientRectangle.Contains(Get<Button>(dlg, "btnCancel").Bounds);
					Get<TextBox>(dlg, "txtCode").Text = "L" + id;
					Get<TextBox>(dlg, "txtName").Text = "报警灯一";
					OnDialog<PortSelect>(ports =>
					{
						ListView list = Get<ListView>(ports, "lvPort");
						foreach (ListViewItem item in list.Items) item.Selected = item.Text == "Y" + id;
						Click(ports, "btnOK_Click");
					});
					Click(dlg, "btnIOSelect_Click");
					// btnAddSub_Click turns the chosen port into a line of the parameters, which
					// the Add click then saves.
					Click(dlg, "btnAddSub_Click");
					Get<Button>(dlg, "btnAdd").PerformClick();
				});
				Click(manager, "btnAdd_Click");
				ListView lv = Get<ListView>(manager, "lvSubModbus");
				Assert.Contains("L" + id + ";", Codes(lv));
				Assert.Contains("添加成功！", d.Texts);
				Assert.True(buttonsInside);
				// The saved PARAMS hold the "红灯-" prefix and the port with a trailing ";", and the
				// add also sets the port row's STATUS to 1.
				Assert.Equal("红灯-Y" + id + ";", Db.Scalar("select PARAMS from SUB_MODBUS_REGISTER where CODE='L" + id + "'"));
				Assert.Equal(1, Convert.ToInt32(Db.Scalar("select STATUS from IO_PORT_REGISTER where CODE='P" + id + "'")));

				foreach (ListViewItem item in lv.Items) item.Selected = item.SubItems[1].Text == "L" + id;
				// Yes answers the delete confirmation box.
				d.Answer = DialogResult.Yes;
				Click(manager, "btnDelete_Click");
				Assert.DoesNotContain("L" + id + ";", Codes(lv));
				Assert.Equal(0, Convert.ToInt32(Db.Scalar("select count(*) from SUB_MODBUS_REGISTER where CODE='L" + id + "'")));
			}
		}

		[Fact]
		public void WithoutIOModuleNoSubDeviceDialog()
		{
			// a database of its own: no MODBUS_REGISTER row at all
			UICommon.ConnString = Db.ConnString.Replace("BARCODE_COLLECT", "EMPTY" + Guid.NewGuid().ToString("N"));
			using (var d = new Dialogs())
			using (var dlg = new SubModbusRegister())
			{
				// The check runs in the constructor: HasIOModbus is false and the box has been
				// shown before the form is ever displayed.
				Assert.False(dlg.HasIOModbus);
				Assert.Equal("还没有注册IO模块，不能注册子设备", d.Last);
			}
		}

		[Fact]
		public void SubDeviceDialogTakesATypedPortAndStaysOpenWhenTheAddFails()
		{
			// a database of its own without the port table, so the port update of the add fails
			UICommon.ConnString = Db.ConnString.Replace("BARCODE_COLLECT", "NOPORT" + Guid.NewGuid().ToString("N"));
			// Runs against the new database, giving it an IO module so the dialog opens.
			UICommon.ExecuteNonQuery("insert into MODBUS_REGISTER (CODE,NAME,PROPERTY) values ('M1','IO模块','')");
			UICommon.ExecuteNonQuery("drop table IO_PORT_REGISTER");
			using (var d = new Dialogs())
			using (var dlg = new SubModbusRegister())
			{
				dlg.Show();
				Get<TextBox>(dlg, "txtCode").Text = "L1";
				Get<TextBox>(dlg, "txtName").Text = "报警灯一";
				// The port is typed straight into the text box, skipping PortSelect.
				Get<TextBox>(dlg, "txtIOSelect").Text = "Y1";
				Click(dlg, "btnAddSub_Click");
				// Each added sub-device becomes one line ending in ";\r\n".
				Assert.Equal("红灯-Y1;\r\n", Get<TextBox>(dlg, "txtParams").Text);
				Get<Button>(dlg, "btnAdd").PerformClick();
				// DialogResult None means the failed save left the dialog open, and no
				// SUB_MODBUS_REGISTER row remains from it.
				Assert.Equal(DialogResult.None, dlg.DialogResult);
				Assert.Equal(0, UICommon.ExecuteDataSet("select * from SUB_MODBUS_REGISTER", "T").Tables[0].Rows.Count);
			}
		}

		[Fact]
		public void WriteMultiRegSendsTheWordsToTheIOModule()
		{
			using (var slave = new StandIn("modbus"))
			using (var master = new ModbusTCP.Master("127.0.0.1", (ushort)slave.Port))
			{
				// MBmaster and writeFlag are shared static state; writeFlag is set before the
				// write and cleared afterwards.
				UICommon.MBmaster = master;
				UICommon.writeFlag = true;
				UICommon.WriteMultiReg(3, 0x12345678);
				// The 32-bit value goes out as two 16-bit words, low word first: 0x12345678 gives
				// 0x5678 then 0x1234. The helper server reports them as written to unit 3 from
				// register 0x0800.
				Assert.Equal("write unit=3 start=0x0800 words=5678,1234", slave.ReadLine());
				UICommon.writeFlag = false;
			}
		}

		[Fact]
		public void ExecuteTransactionRollsBackWhenAStatementFails()
		{
			UICommon.ConnString = Db.ConnString;
			string code = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
			// The first insert is valid and the second names a table that does not exist; false
			// plus a count of 0 shows the first insert was undone too.
			Assert.False(UICommon.ExecuteTransaction(new[] {
				"insert into IO_PORT_REGISTER values ('" + code + "','端口',1,'X9',0,'')",
				"insert into NO_SUCH_TABLE values (1)" }));
			Assert.Equal(0, Convert.ToInt32(Db.Scalar("select count(*) from IO_PORT_REGISTER where CODE='" + code + "'")));
		}

		[Fact]
		public void SerialScannerManagerAddsRefusesDuplicateAndInUseDelete()
		{
			string code = "S" + Guid.NewGuid().ToString("N").Substring(0, 8);
			SqlServerHelper.SysConnectionString = Db.ConnString;
			using (var d = new Dialogs())
			using (FrmSerialScannerManager manager = FrmSerialScannerManager.GetInstance(new Logger(System.IO.Path.GetTempPath()), 0))
			{
				manager.Show();
				// The same code is added twice: the first save succeeds and the second is refused
				// as a duplicate.
				for (int i = 0; i < 2; i++)
				{
					OnDialog<FrmAddSerialScannerManager>(dlg =>
					{
						Get<TextBox>(dlg, "txtCode").Text = code;
						Get<TextBox>(dlg, "txtName").Text = "入口扫描器";
						Get<ComboBox>(dlg, "cmbPort").Text = "COM3";
						Click(dlg, "btnSave_Click");
						// A refused save leaves the dialog showing; closing it lets the blocked
						// btnPassageAdd_Click return so the loop can go on.
						if (dlg.Visible) dlg.Close();
					});
					Click(manager, "btnPassageAdd_Click");
				}
				Assert.Equal(new[] { "添加成功！", "编号重复！" }, d.Texts.ToArray());
				// Only the port was entered; the stored parameter string follows it with the
				// dialog's other values, separated by ";".
				Assert.Equal("COM3;9600;8;1;None", Db.Scalar("select BSI_COMM_PARAM from PALLET_BARCODE_SCANER_INFO where BSI_CODE='" + code + "'"));
				ListView lv = Get<ListView>(manager, "listviewPassage");
				Assert.Contains(code + ";", Codes(lv));

				// These two columns mark the scanner as in use, and the private Init reloads the
				// list so the form sees the change.
				Db.Exec("update PALLET_BARCODE_SCANER_INFO set BSI_STATE='0', BSI_USE_STATE='1' where BSI_CODE='" + code + "'");
				manager.GetType().GetMethod("Init", Any).Invoke(manager, null);
				foreach (ListViewItem item in lv.Items) item.Selected = item.SubItems[1].Text == code;
				d.Answer = DialogResult.Yes;
				Click(manager, "btnPassageDel_Click");
				// The confirmation is answered Yes, yet the delete is refused and the row stays
				// listed.
				Assert.Equal("该扫描器正在使用，无法删除！", d.Last);
				Assert.Contains(code + ";", Codes(lv));
			}
		}

		[Fact]
		public void KeyboardScannerIsModifiedWithoutComParameters()
		{
			string code = "K" + Guid.NewGuid().ToString("N").Substring(0, 8);
			SqlServerHelper.SysConnectionString = Db.ConnString;
			// The row is inserted directly with an empty communication parameter.
			Db.Exec("insert into PALLET_BARCODE_SCANER_INFO values ('" + code + "','键盘','1','','1','','0')");
			using (var d = new Dialogs())
			using (FrmSerialScannerManager manager = FrmSerialScannerManager.GetInstance(new Logger(System.IO.Path.GetTempPath()), 0, new[] { "串口扫描器", "模拟键盘扫描器" }))
			{
				manager.Show();
				ListView lv = Get<ListView>(manager, "listviewPassage");
				foreach (ListViewItem item in lv.Items) item.Selected = item.SubItems[1].Text == code;
				string type = null;
				OnDialog<FrmAddSerialScannerManager>(dlg =>
				{
					type = Get<ComboBox>(dlg, "cmbType").Text;
					Get<TextBox>(dlg, "txtName").Text = "出口键盘";
					Click(dlg, "btnSave_Click");
				});
				Click(manager, "btnPassageModify_Click");
				Assert.Equal("模拟键盘扫描器", type);
				Assert.Equal("修改成功！", d.Last);
				// Modifying a keyboard scanner leaves BSI_COMM_PARAM empty while the name changes.
				Assert.Equal("", Db.Scalar("select BSI_COMM_PARAM from PALLET_BARCODE_SCANER_INFO where BSI_CODE='" + code + "'"));
				Assert.Equal("出口键盘", Db.Scalar("select BSI_NAME from PALLET_BARCODE_SCANER_INFO where BSI_CODE='" + code + "'"));
			}
		}
	}
}
