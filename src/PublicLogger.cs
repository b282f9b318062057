/*
 * Holds one process-wide Logger, created lazily on the first read of Log. Loglevel and LogPath
 * only shape that logger if set before the first read, because later changes are not applied to an
 * existing instance.
 */
using Dorvilix.Commerce.Comlib;

namespace RFIDApplication.Common.Helper
{
	public class PublicLogger
	{
		private static LogLevel _logLevel=LogLevel.INFO;
		private static string _logPath="C:\\LOG";

		private static Logger _log=null;

		public static Logger Log
		{
			get
			{
				if(_log==null)
				{
					_log=new Logger(_logPath);
					_log.LogLevel=_logLevel;
					_log.LogPath=_logPath;
				}
				return _log;
			}
			set{ _log=value; }
		}

		public static LogLevel Loglevel
		{
			get{ return _logLevel; }
			set{ _logLevel=value; }
		}

		public static string LogPath
		{
			get{ return _logPath; }
			set{ _logPath=value; }
		}
	}
}
