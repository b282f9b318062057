/*
 * Tests a serial barcode scanner against a real pseudo-terminal pair, tab-separated grid export,
 * and the day-stepping date picker. The scanner test starts socat to link two ptys, points COM41
 * at one of them through an environment variable, and writes raw bytes into the other. The export
 * test answers the save dialog from a WinForms timer, because the export call blocks while that
 * dialog is open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using RFIDApplication.Common.Helper.Controls;
using RFIDApplication.Common.Helper.ScannerManager.Entity;
using Xunit;

namespace RFIDApplication.Common.Helper.Tests
{
	public class SerialTests
	{
		[Fact]
		public void ScannerOnPtyPairReadsBarcodes()
		{
			List<string> ptys = new List<string>();
			using (Process socat = StartPtyPair(ptys))
			{
				try
				{
					// The scanner tests expect COM41 to be opened as the pty path held in this
					// variable; the missing-device test below uses the same mechanism.
					Environment.SetEnvironmentVariable("MSCOMM_PORT_41", ptys[1]);
					// The settings string lists port, baud, data bits, stop bits and parity
					// separated by semicolons. The final 1 marks the scanner usable, while 0 makes
					// IsUsable false.
					MSSerialEntity scanner = new MSSerialEntity("S41", "扫描枪41", "COM41;9600;8;1;None", "1");
					scanner.OpenSerial();
					Assert.True(scanner.IsOpen());
					Assert.True(scanner.IsUsable());

					using (FileStream device = new FileStream(ptys[0], FileMode.Open, FileAccess.Write))
					{
						// Each ReadBuffer call returns one line with its CRLF, and an empty string
						// once nothing is left.
						Send(device, "A\r\nB\r\n");
						Assert.Equal("A\r\n", scanner.ReadBuffer());
						Assert.Equal("B\r\n", scanner.ReadBuffer());
						Assert.Equal("", scanner.ReadBuffer());

						// The trailing E has no line end. The sleep gives the bytes time to reach
						// the scanner before it is read.
						Send(device, "C\r\nD\r\nE");
						Thread.Sleep(300);
						string raw = "";
						// The last complete line, D, is returned, raw holds everything received,
						// and the unfinished E is left in RecvBarcode.
						Assert.Equal("D", scanner.GetLastBarcodeFromCOMBuffer(ref raw));
						Assert.Equal("C\r\nD\r\nE", raw);
						Assert.Equal("E", scanner.RecvBarcode);
					}
					scanner.CloseSerial();
					Assert.False(scanner.IsOpen());
					string none = "x";
					// A closed port yields an empty barcode.
					Assert.Equal("", scanner.GetLastBarcodeFromCOMBuffer(ref none));
				}
				finally
				{
					socat.Kill();
					socat.WaitForExit(5000);
				}
			}
		}

		/// <summary>Starts socat with two linked ptys (a serial line) and reads their paths.</summary>
		private static Process StartPtyPair(List<string> ptys)
		{
			// With -d -d, socat logs each pty path it creates on standard error, which is read
			// line by line below.
			ProcessStartInfo psi = new ProcessStartInfo("socat", "-d -d pty,raw,echo=0 pty,raw,echo=0");
			psi.UseShellExecute = false;
			psi.RedirectStandardError = true;
			Process socat = Process.Start(psi);
			while (ptys.Count < 2)
			{
				var line = socat.StandardError.ReadLineAsync();
				Assert.True(line.Wait(10000) && line.Result != null, "socat gave no pty");
				int at = line.Result.IndexOf("PTY is ");
				// The path follows "PTY is ", which is 7 characters long. Two paths are collected,
				// the first for writing and the second for the scanner, and the loop fails after
				// 10 s without a line.
				if (at >= 0) ptys.Add(line.Result.Substring(at + 7).Trim());
			}
			return socat;
		}

		private static void Send(FileStream device, string text)
		{
			// Flushed so the bytes reach the pty before the scanner reads.
			byte[] bytes = Encoding.ASCII.GetBytes(text);
			device.Write(bytes, 0, bytes.Length);
			device.Flush();
		}

		[Fact]
		public void ScannerErrors()
		{
			// Usability is decided by the last constructor argument alone, without opening the
			// port.
			Assert.False(new MSSerialEntity("S42", "扫描枪42", "COM42;9600;8;1;None", "0").IsUsable());
			Environment.SetEnvironmentVariable("MSCOMM_PORT_43", "/nonexistent/tty43");
			MSSerialEntity missing = new MSSerialEntity("S43", "扫描枪43", "COM43;9600;8;1;None", "1");
			Assert.Throws<Exception>(() => missing.OpenSerial());
			Assert.False(missing.IsOpen());
			// A port name whose number does not parse fails already in the constructor.
			Assert.Throws<FormatException>(() => new MSSerialEntity("S44", "扫描枪44", "COMX;9600;8;1;None", "1"));
			// Fewer than five settings fields fail in the constructor with an index error.
			Assert.Throws<IndexOutOfRangeException>(() => new MSSerialEntity("S45", "扫描枪45", "COM45;9600", "1"));
		}

		[Fact]
		public void ExportGridToExcelLeavesOutHiddenColumns()
		{
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xls");
			DataGridView grid = new DataGridView();
			grid.AllowUserToAddRows = false;
			grid.Columns.Add("ID", "序号");
			grid.Columns.Add("CODE", "编码");
			grid.Columns.Add("NAME", "名称");
			grid.Columns[0].Visible = false;
			grid.Rows.Add(1, "0101", "中华");
			grid.Rows.Add(2, "0102", "红塔山");

			Form saveDialog = null;
			System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
			answer.Interval = 100;
			answer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
				{
					// saveDialog makes the handler act only once, so later ticks do not fill the
					// dialog again.
					if (f.Visible && f.Text == "导出Excel文件到" && saveDialog == null)
					{
						saveDialog = f;
						// The file name box is the only DropDown-style combo box in the dialog.
						// The Save button's text is compared with its accelerator ampersand
						// removed.
						Find<ComboBox>(f, c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
						Find<Button>(f, b => b.Text.Replace("&", "") == "Save").PerformClick();
						return;
					}
				}
			};
			answer.Start();
			using (Dialogs d = new Dialogs())
			{
				d.Answer = DialogResult.Yes;
				// Blocks while the save dialog is open; the timer fills it, and d.Answer is set to
				// Yes beforehand.
				ExportDataToExcel.ExportDataGridViewToExcel(grid, "导出");
				answer.Stop();
				Assert.Contains("导出文件成功！", d.Texts);
			}
			// The hidden ID column is left out of both the header and the rows. The file is
			// tab-separated text with headers taken from column header texts.
			Assert.Equal(new[] { "编码\t名称", "0101\t中华", "0102\t红塔山" }, File.ReadAllLines(file));
			File.Delete(file);
		}

		/// <summary>
		/// Depth-first search returning the first control of type T that satisfies match, or null
		/// when none does.
		/// </summary>
		private static T Find<T>(Control parent, Predicate<T> match) where T : Control
		{
			foreach (Control c in parent.Controls)
			{
				T found = c as T;
				if (found != null && match(found)) return found;
				found = Find(c, match);
				if (found != null) return found;
			}
			return null;
		}

		[Fact]
		public void DatePickerStepsADayWithinItsRange()
		{
			using (Form host = new Form())
			{
				// Starts at 28 February 2024 with a range from 1 January to 29 February, so one
				// step forward reaches the leap day and the upper bound.
				DatePicker picker = new DatePicker(new DateTime(2024, 2, 28), new DateTime(2024, 1, 1), new DateTime(2024, 2, 29));
				picker.DateFormat = "yyyy-MM-dd";
				host.Controls.Add(picker);
				host.Show();
				picker.AddButton.PerformClick();
				Assert.Equal(new DateTime(2024, 2, 29), picker.Value);
				Assert.Equal("2024-02-29", picker.DateTextBox.Text);
				// At the upper bound, Add leaves the date unchanged.
				picker.AddButton.PerformClick();
				Assert.Equal("2024-02-29", picker.DateTextBox.Text);
				// Two steps back go from 29 February to 27 February, and the text box follows in
				// the set format.
				picker.SubtractButton.PerformClick();
				picker.SubtractButton.PerformClick();
				Assert.Equal(new DateTime(2024, 2, 27), picker.Value);
				Assert.Equal("2024-02-27", picker.DateTextBox.Text);
			}
		}
	}
}
