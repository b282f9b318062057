/*
 * Shared test plumbing: Dialogs answers message boxes by polling the open forms, StandIn runs a
 * helper server process from the repository and reads its output, and Db starts one SQL server
 * process lazily and hands out its connection string. Dialogs looks at every open form and several
 * helpers use static state, so the assembly turns off parallel test runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RFIDApplication.Common.Helper.Tests
{
	/// <summary>
	/// Answers the message boxes a test's code shows: each box's text is recorded and the box is
	/// closed with the given answer (OK/Yes by default).
	/// </summary>
	public sealed class Dialogs : IDisposable
	{
		public readonly List<string> Texts = new List<string>();
		public DialogResult Answer = DialogResult.OK;
		private readonly Timer _timer = new Timer();

		public Dialogs()
		{
			_timer.Interval = 50;
			_timer.Tick += delegate
			{
				// The open forms are copied first, since closing a box while enumerating
				// Application.OpenForms would change the collection.
				foreach (Form form in new List<Form>(EnumerateForms()))
				{
					// Message boxes are recognised by the framework's internal form type name.
					// Their text comes from its private msgbox_text field, with the window title
					// used if that field is missing.
					if (form.GetType().Name != "MessageBoxForm" || !form.Visible) continue;
					FieldInfo field = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
					Texts.Add(field == null ? form.Text : (string)field.GetValue(form));
					// Setting DialogResult ends the box's ShowDialog, so the code that showed it
					// resumes with this answer.
					form.DialogResult = Answer == DialogResult.OK && form.AcceptButton == null ? DialogResult.OK : Answer;
				}
			};
			_timer.Start();
		}

		private static IEnumerable<Form> EnumerateForms()
		{
			foreach (Form f in Application.OpenForms) yield return f;
		}

		/// <summary>
		/// Null when no box has been seen yet.
		/// </summary>
		public string Last { get { return Texts.Count == 0 ? null : Texts[Texts.Count - 1]; } }

		public void Dispose()
		{
			// Stopping the timer keeps it from answering the boxes of the next test.
			_timer.Stop();
			_timer.Dispose();
		}
	}

	/// <summary>
	/// Starts a stand-in server from stubs/Servers on a free loopback port and stops it again.
	/// </summary>
	public sealed class StandIn : IDisposable
	{
		public static readonly string Root = FindRoot();
		public readonly int Port;
		public readonly string DataFolder;
		private readonly Process _process;

		public StandIn(string command, params string[] args)
		{
			DataFolder = Path.Combine(Path.GetTempPath(), "rfid-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(DataFolder);
			string dll = Path.Combine(Root, "stubs/Servers/bin/Release/net10.0/Servers.dll");
			// Port 0 lets the server pick a free port, which it reports on its first output line.
			ProcessStartInfo psi = new ProcessStartInfo("dotnet", "\"" + dll + "\" " + command + " --port 0 --data \"" + DataFolder + "\" " + string.Join(" ", args));
			psi.UseShellExecute = false;
			psi.RedirectStandardInput = true;
			psi.RedirectStandardOutput = true;
			psi.WorkingDirectory = Root;
			_process = Process.Start(psi);
			var line = _process.StandardOutput.ReadLineAsync();
			// Waits up to 30 seconds for a line such as "listening 51234"; anything else stops the
			// process and throws.
			if (!line.Wait(30000) || line.Result == null || !line.Result.StartsWith("listening "))
			{
				Dispose();
				throw new InvalidOperationException(command + " stand-in did not start");
			}
			// Substring(10) drops the ten characters of "listening ", so "listening 51234" gives
			// 51234.
			Port = int.Parse(line.Result.Substring(10).Trim());
		}

		/// <summary>Reads the next line the stand-in prints (null after 10 s).</summary>
		public string ReadLine()
		{
			var line = _process.StandardOutput.ReadLineAsync();
			return line.Wait(10000) ? line.Result : null;
		}

		public void Dispose()
		{
			try
			{
				// Standard input is closed first; the process then gets 5 seconds to exit before
				// it is killed.
				_process.StandardInput.Close();
				if (!_process.WaitForExit(5000)) _process.Kill();
			}
			catch (InvalidOperationException) { }
		}

		private static string FindRoot()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "test.sh"))) dir = Path.GetDirectoryName(dir);
			return dir;
		}
	}

	/// <summary>
	/// One SQL Server stand-in (database BARCODE_COLLECT from db/schema.sql) for the whole run.
	/// </summary>
	public static class Db
	{
		private static StandIn _server;

		public static string ConnString
		{
			get
			{
				// The server starts on first use, is shared by every later caller and is stopped
				// at process exit.
				if (_server == null)
				{
					_server = new StandIn("sqlserver", "--schema \"" + Path.Combine(StandIn.Root, "db/schema.sql") + "\"");
					AppDomain.CurrentDomain.ProcessExit += delegate { _server.Dispose(); };
				}
				return "server=127.0.0.1," + _server.Port + ";uid=sa;pwd=x;database=BARCODE_COLLECT";
			}
		}

		/// <summary>Runs SQL on the test database (setting up or clearing rows).</summary>
		public static void Exec(string sql)
		{
			using (var cn = new System.Data.SqlClient.SqlConnection(ConnString))
			{
				cn.Open();
				new System.Data.SqlClient.SqlCommand(sql, cn).ExecuteNonQuery();
			}
		}

		public static object Scalar(string sql)
		{
			using (var cn = new System.Data.SqlClient.SqlConnection(ConnString))
			{
				cn.Open();
				// Each call opens its own connection; ExecuteScalar returns the first column of
				// the first row, or null when there is no row.
				return new System.Data.SqlClient.SqlCommand(sql, cn).ExecuteScalar();
			}
		}
	}
}
