/*
 * Drives the IO port, feedback controller and IO sub-device forms through their buttons, then
 * checks both the list views and the tables behind them. Each test first deletes the rows that
 * carry its own code prefix, reinserts the fixture rows it needs and opens a form. Edit dialogs
 * are modal, so the first two tests call OnDialog before the click that opens the dialog; the
 * click does not return until that dialog closes. Ctl, Row and Select find controls by name and
 * list rows by the code in sub-item 1. After each action, the message shown to the user is checked
 * through the Last text of the Dialogs object the test creates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Dorvilix.Commerce.Comlib;
using RFIDApplication.Common.Helper.Controller.Helper;
using RFIDApplication.Common.Helper.Controller.UI;
using Xunit;

namespace RFIDApplication.Common.Helper.Tests
{
	/// <summary>Jobs 2, 3, 4: IO ports, feedback controllers, IO sub-devices.</summary>
	public class IOPortTests
	{
		/// <summary>
		/// Searches the whole control tree, nested containers included, and takes the first match.
		/// A missing name makes the [0] index throw, so the test fails at the lookup rather than
		/// later.
		/// </summary>
		private static T Ctl<T>(Form form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		/// <summary>Runs fill on the next shown dialog of type T (from a timer), then closes it if still open.</summary>
		private static void OnDialog<T>(Action<T> fill) where T : Form
		{
			// A WinForms timer is used because its Tick runs on the UI thread inside a modal
			// dialog's message loop. The callback can therefore reach the dialog while
			// PerformClick on the opening button is still blocked. Polling every 50 ms waits until
			// the dialog is visible.
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += delegate
			{
				// The open-forms collection is copied so that fill and Close can change it without
				// disturbing the enumeration.
				foreach (Form f in new List<Form>(Forms()))
				{
					if (f is T && f.Visible)
					{
						// The timer is stopped before fill runs, so a message box raised during
						// fill cannot trigger another Tick that picks the same dialog again.
						timer.Stop();
						timer.Dispose();
						fill((T)f);
						// When the save is refused, for example for a missing name, the dialog is
						// still open. Closing it lets the blocked button click return so the test
						// can go on.
						if (f.Visible) f.Close();
						return;
					}
				}
			};
			timer.Start();
		}

		private static IEnumerable<Form> Forms()
		{
			foreach (Form f in Application.OpenForms) yield return f;
		}

		/// <summary>
		/// Matches on sub-item 1, the code column in both manager lists. Returns null when no row
		/// has that code, which the tests use to assert a deletion.
		/// </summary>
		private static ListViewItem Row(ListView lv, string code)
		{
			foreach (ListViewItem item in lv.Items)
				if (item.SubItems[1].Text == code) return item;
			return null;
		}

		/// <summary>
		/// Clears any earlier selection so the delete and modify buttons act on exactly one row.
		/// The code must be listed; otherwise Row returns null and this throws.
		/// </summary>
		private static void Select(ListView lv, string code)
		{
			foreach (ListViewItem item in lv.Items) item.Selected = false;
			Row(lv, code).Selected = true;
		}

		[Fact]
		public void IOPortsAreListedAddedAndDeleted()
		{
			Db.Exec("delete from IO_PORT_REGISTER where CODE like 'IOT%'");
			// STATUS 1 makes IOT1 an assigned port. The list shows that in sub-item 5, and it
			// later blocks the port's deletion.
			Db.Exec("insert into IO_PORT_REGISTER (CODE, NAME, TYPE, POSITION, STATUS, REMARK) values ('IOT1', '已用端口', 1, 'X1', 1, '')");
			using (var d = new Dialogs())
			using (var manager = new IOPortRegisterManager(Db.ConnString))
			{
				manager.Show();
				ListView lv = Ctl<ListView>(manager, "lvIOPort");
				Assert.Equal("已分配", Row(lv, "IOT1").SubItems[5].Text);

				// Name missing: warned, nothing saved.
				OnDialog<IOPortRegister>(f =>
				{
					Ctl<TextBox>(f, "txtCode").Text = "IOT2";
					Ctl<Button>(f, "btnSave").PerformClick();
				});
				// Only the code is filled in, so the save is refused for the missing name and
				// OnDialog closes the dialog itself.
				Ctl<Button>(manager, "btnAdd").PerformClick();
				Assert.Equal("请输入端口名称！", d.Last);

				// A code already registered is refused.
				OnDialog<IOPortRegister>(f =>
				{
					Ctl<TextBox>(f, "txtCode").Text = "IOT1";
					Ctl<TextBox>(f, "txtName").Text = "重复";
					Ctl<TextBox>(f, "txtPosition").Text = "X9";
					Ctl<Button>(f, "btnSave").PerformClick();
				});
				Ctl<Button>(manager, "btnAdd").PerformClick();
				Assert.Equal("已经存在编号为IOT1的IO端口！", d.Last);

				OnDialog<IOPortRegister>(f =>
				{
					Ctl<TextBox>(f, "txtCode").Text = "IOT2";
					Ctl<TextBox>(f, "txtName").Text = "输入端口2";
					// Type index 0 is expected to appear as the input type in sub-item 3, and a
					// new port starts unassigned.
					Ctl<ComboBox>(f, "cboType").SelectedIndex = 0;
					Ctl<TextBox>(f, "txtPosition").Text = "Y2";
					Ctl<Button>(f, "btnSave").PerformClick();
				});
				Ctl<Button>(manager, "btnAdd").PerformClick();
				ListViewItem added = Row(lv, "IOT2");
				Assert.Equal(new[] { "输入端口2", "输入", "Y2", "未分配" },
					new[] { added.SubItems[2].Text, added.SubItems[3].Text, added.SubItems[4].Text, added.SubItems[5].Text });

				Select(lv, "IOT1");
				Ctl<Button>(manager, "btnDelete").PerformClick();
				Assert.Equal("该端口已分配，不能删除！", d.Last);
				Assert.NotNull(Row(lv, "IOT1"));

				// Set to Yes so that the delete confirmation for the unassigned IOT2 is accepted.
				d.Answer = DialogResult.Yes;
				Select(lv, "IOT2");
				Ctl<Button>(manager, "btnDelete").PerformClick();
				Assert.Equal("删除IO端口成功！", d.Last);
				Assert.Null(Row(lv, "IOT2"));
				// Checks the table as well as the list, so a row that left the view but stayed in
				// the table would still fail the test.
				Assert.Equal(0, Convert.ToInt32(Db.Scalar("select count(*) from IO_PORT_REGISTER where CODE = 'IOT2'")));
			}
		}

		[Fact]
		public void ControllersAreAddedAndDeletionIsRefusedWhileInUse()
		{
			// Sub-devices are removed before their controllers because they refer to the
			// controller code through SCR_CR_CODE.
			Db.Exec("delete from SUBCONTROLLER_REGISTER where SCR_CR_CODE like 'CRT%'");
			Db.Exec("delete from CONTROLLER_REGISTER where CR_CODE like 'CRT%'");
			using (var d = new Dialogs())
			{
				// Obtained through GetInstance rather than constructed, and the test does not
				// dispose it.
				FrmControllerRegisterManager manager = FrmControllerRegisterManager.GetInstance(Db.ConnString, new Logger(Path.GetTempPath()));
				manager.Show();
				ListView lv = Ctl<ListView>(manager, "listviewPassage");

				OnDialog<FrmControllerRegister>(f =>
				{
					Ctl<TextBox>(f, "txtCode").Text = "CRT1";
					Ctl<TextBox>(f, "txtName").Text = "一号反馈器";
					Ctl<TextBox>(f, "txtParam").Text = "COM1,9600,n,8,1";
					Ctl<Button>(f, "btnSave").PerformClick();
				});
				Ctl<Button>(manager, "btnAdd").PerformClick();
				ListViewItem row = Row(lv, "CRT1");
				Assert.Equal(new[] { "一号反馈器", "COM1,9600,n,8,1", "启用" },
					new[] { row.SubItems[2].Text, row.SubItems[3].Text, row.SubItems[4].Text });

				// A second add with the same code is refused.
				OnDialog<FrmControllerRegister>(f =>
				{
					Ctl<TextBox>(f, "txtCode").Text = "CRT1";
					Ctl<TextBox>(f, "txtName").Text = "重复";
					Ctl<Button>(f, "btnSave").PerformClick();
				});
				Ctl<Button>(manager, "btnAdd").PerformClick();
				Assert.Equal("此反馈器编号已经存在！", d.Last);

				// CRT1 was added in the enabled state, so deletion is refused for that state even
				// before any sub-device exists.
				Select(lv, "CRT1");
				Ctl<Button>(manager, "btnDelete").PerformClick();
				Assert.Equal("该设备处于启用状态，不能删除！！！", d.Last);

				// Modify: switch it off; the dialog shows the saved values.
				Select(lv, "CRT1");
				string shownName = null;
				OnDialog<FrmControllerRegister>(f =>
				{
					shownName = Ctl<TextBox>(f, "txtName").Text;
					// Index 1 of the state box is the disabled state. The dialog was pre-filled
					// from the saved row, which shownName captures for the check below.
					Ctl<ComboBox>(f, "cboState").SelectedIndex = 1;
					Ctl<Button>(f, "btnSave").PerformClick();
				});
				Ctl<Button>(manager, "btnModify").PerformClick();
				Assert.Equal("一号反馈器", shownName);
				Assert.Equal("停用", Row(lv, "CRT1").SubItems[4].Text);

				// With CRT1 now disabled, this sub-device row linked to it is the only thing left
				// that blocks deletion.
				Db.Exec("insert into SUBCONTROLLER_REGISTER (SCR_CODE, SCR_NAME, SCR_TYPE, SCR_PORTNAME, SCR_STATE, SCR_CR_CODE, SCR_REMARK) values ('CRT1-1', '子设备', '', '1', '1', 'CRT1', '')");
				Select(lv, "CRT1");
				Ctl<Button>(manager, "btnDelete").PerformClick();
				Assert.Equal("该反馈器存在子设备，不能删除！！！", d.Last);
				Assert.NotNull(Row(lv, "CRT1"));
			}
		}

		/// <summary>
		/// Reads the Value column of the combo box's bound DataTable through its default view, so
		/// it sees the rows currently offered, in their order. The DataSource must be a DataTable
		/// or the cast throws.
		/// </summary>
		private static List<string> Values(ComboBox cbo)
		{
			List<string> values = new List<string>();
			foreach (DataRowView row in ((DataTable)cbo.DataSource).DefaultView) values.Add(row["Value"].ToString());
			return values;
		}

		[Fact]
		public void AlarmLightTakesFreeOutputPorts()
		{
			// The sub-device form is built without a connection string, so the string is set on
			// UICommon before the form is created.
			UICommon.ConnString = Db.ConnString;
			Db.Exec("delete from SUB_MODBUS_REGISTER where MODBUS = 'MBT1'");
			Db.Exec("delete from MODBUS_REGISTER where CODE = 'MBT1'");
			// The module has 6 outputs, which is why the port boxes offer 1 through 6 plus -1.
			Db.Exec("insert into MODBUS_REGISTER (CODE, NAME, PROPERTY, INPUT_NUM, OUTPUT_NUM) values ('MBT1', '测试模块', '127.0.0.1:502', '2', '6')");
			// An input device of the module does not take output ports.
			Db.Exec("insert into SUB_MODBUS_REGISTER (CODE, NAME, TYPE, PARAMS, MODBUS, STATUS, REMARK) values ('SMT0', '输入', 'PLC输入', '1;', 'MBT1', 0, '')");
			Logger logger = new Logger(Path.GetTempPath());
			using (var d = new Dialogs())
			{
				using (var form = new FrmSubModbusRegister_New(logger))
				{
					form.Show();
					Application.DoEvents();
					Ctl<ComboBox>(form, "cboModbus").SelectedValue = "MBT1";
					// Port 1 is still offered even though SMT0 lists it in PARAMS, because SMT0 is
					// an input device.
					Assert.Equal(new[] { "1", "2", "3", "4", "5", "6", "-1" }, Values(Ctl<ComboBox>(form, "cboLinkPort")).ToArray());
					Ctl<TextBox>(form, "txtCode").Text = "SMT1";
					Ctl<TextBox>(form, "txtName").Text = "一号报警灯";
					Ctl<TextBox>(form, "txtRemark").Text = "入口'东";
					// SelectedValue is set with ints while Values reads strings. Red takes port 1,
					// yellow 2, green 3 and the buzzer 4.
					Ctl<ComboBox>(form, "cboLinkPort").SelectedValue = 1;
					Ctl<ComboBox>(form, "cboYellow").SelectedValue = 2;
					Ctl<ComboBox>(form, "cboGreen").SelectedValue = 3;
					Ctl<ComboBox>(form, "cboAlarm").SelectedValue = 4;
					// A port taken in one box is no longer offered in the others.
					Assert.DoesNotContain("1", Values(Ctl<ComboBox>(form, "cboBlink")));
					Ctl<Button>(form, "btnAdd").PerformClick();
					Assert.Equal("添加IO子设备成功！", d.Last);
				}
				string param = (string)Db.Scalar("select PARAMS from SUB_MODBUS_REGISTER where CODE = 'SMT1'");
				// Each chosen port is stored as a name-port pair ending in a semicolon; the check
				// accepts any order within PARAMS.
				foreach (string port in new[] { "红灯-1;", "黄灯-2;", "绿灯-3;", "蜂鸣-4;" }) Assert.Contains(port, param);

				using (var form = new FrmSubModbusRegister_New(logger))
				{
					form.Show();
					Application.DoEvents();
					Ctl<ComboBox>(form, "cboModbus").SelectedValue = "MBT1";
					// Ports 1 to 4 now belong to SMT1, leaving only 5, 6 and -1 for a new device
					// on the same module.
					Assert.Equal(new[] { "5", "6", "-1" }, Values(Ctl<ComboBox>(form, "cboLinkPort")).ToArray());
					Ctl<TextBox>(form, "txtCode").Text = "SMT1";
					Ctl<TextBox>(form, "txtName").Text = "重复";
					Ctl<Button>(form, "btnAdd").PerformClick();
					Assert.Equal("该子设备编号已经被注册！", d.Last);
				}

				// Passing the code opens SMT1 for editing. Its own ports come back selected, and
				// port 1 is offered again next to the free ports.
				using (var form = new FrmSubModbusRegister_New(logger, "SMT1"))
				{
					form.Show();
					Application.DoEvents();
					ComboBox red = Ctl<ComboBox>(form, "cboLinkPort");
					Assert.Equal(1, red.SelectedValue);
					Assert.Equal(2, Ctl<ComboBox>(form, "cboYellow").SelectedValue);
					Assert.Equal(new[] { "1", "5", "6", "-1" }, Values(red).ToArray());
					Ctl<TextBox>(form, "txtName").Text = "报警灯改";
					Ctl<Button>(form, "btnAdd").PerformClick();
					Assert.Equal("修改IO子设备成功！", d.Last);
				}
				Assert.Equal("报警灯改", Db.Scalar("select NAME from SUB_MODBUS_REGISTER where CODE = 'SMT1'"));
				// The remark containing a single quote must come back unchanged. PARAMS must equal
				// the value written by the add, since only the name was edited.
				Assert.Equal("入口'东", Db.Scalar("select REMARK from SUB_MODBUS_REGISTER where CODE = 'SMT1'"));
				Assert.Equal(param, Db.Scalar("select PARAMS from SUB_MODBUS_REGISTER where CODE = 'SMT1'"));
			}
		}

		[Fact]
		public void EditedSubDeviceStaysOnItsModuleWhenASwitchIsRefused()
		{
			UICommon.ConnString = Db.ConnString;
			Db.Exec("delete from SUB_MODBUS_REGISTER where MODBUS like 'MBS%'");
			Db.Exec("delete from MODBUS_REGISTER where CODE like 'MBS%'");
			foreach (string m in new[] { "1", "2", "3" })
				Db.Exec("insert into MODBUS_REGISTER (CODE, NAME, PROPERTY, INPUT_NUM, OUTPUT_NUM) values ('MBS" + m + "', '模块" + m + "', '10.20.30.4" + m + ":502', '4', '0')");
			Db.Exec("insert into SUB_MODBUS_REGISTER (CODE, NAME, TYPE, PARAMS, MODBUS, STATUS, REMARK) values ('SMS1', '输入', 'PLC输入', '2;', 'MBS1', 0, '')");
			// Starts with Yes so that the first module switch is accepted.
			using (var d = new Dialogs { Answer = DialogResult.Yes })
			using (var form = new FrmSubModbusRegister_New(new Logger(Path.GetTempPath()), "SMS1"))
			{
				form.Show();
				Application.DoEvents();
				ComboBox module = Ctl<ComboBox>(form, "cboModbus");
				// Switching to MBS2 is accepted and port 3 is picked there, but neither choice is
				// saved.
				module.SelectedValue = "MBS2";
				Ctl<ComboBox>(form, "cboLinkPort").SelectedValue = 3;
				// Refusing a further switch brings back the saved module with its own port.
				d.Answer = DialogResult.No;
				module.SelectedValue = "MBS3";
				// After the refusal, the form goes back to MBS1, the saved module, and to port 2
				// from PARAMS, not to MBS2 or its port 3.
				Assert.Equal("MBS1", module.SelectedValue);
				Assert.Equal(2, Ctl<ComboBox>(form, "cboLinkPort").SelectedValue);
			}
			// The address check matches whole addresses only.
			MethodInfo isExist = typeof(UICommon).Assembly.GetType("RFIDApplication.Common.Helper.Controller.Bussiness.BusModbusRegister").GetMethod("IsExistModus", new[] { typeof(string) });
			Assert.False((bool)isExist.Invoke(null, new object[] { "10.20.30.4" }));
			Assert.True((bool)isExist.Invoke(null, new object[] { "10.20.30.41" }));
		}
	}
}
