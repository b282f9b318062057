// Stand-in for the vendor library's Logger (outside code): appends "time [LEVEL] message" lines
// to a log file. The path is a file name (with an extension) or a folder (one file a day).
using System;
using System.IO;

namespace Dorvilix.Commerce.Comlib
{
	public enum LogLevel
	{
		DEBUG,
		INFO,
		ERROR
	}

	public class Logger
	{
		private static readonly object _lock = new object();

		public Logger() : this("log")
		{
		}

		public Logger(string logPath)
		{
			LogPath = logPath;
			LogLevel = LogLevel.INFO;
		}

		public LogLevel LogLevel { get; set; }

		public string LogPath { get; set; }

		public void Debug(string message)
		{
			Write(LogLevel.DEBUG, message);
		}

		public void Info(string message)
		{
			Write(LogLevel.INFO, message);
		}

		public void Error(string message)
		{
			Write(LogLevel.ERROR, message);
		}

		public void Error(string message, object detail)
		{
			Write(LogLevel.ERROR, message + " " + detail);
		}

		private void Write(LogLevel level, string message)
		{
			if (level < LogLevel) return;
			string path = LogPath.Replace('\\', Path.DirectorySeparatorChar);
			if (Path.GetExtension(path) == "")
			{
				path = Path.Combine(path, DateTime.Now.ToString("yyyyMMdd") + ".log");
			}
			lock (_lock)
			{
				string dir = Path.GetDirectoryName(Path.GetFullPath(path));
				Directory.CreateDirectory(dir);
				File.AppendAllText(path, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + level + "] " + message + Environment.NewLine);
			}
		}
	}
}
