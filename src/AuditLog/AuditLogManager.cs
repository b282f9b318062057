using System;
using System.Diagnostics;
using System.Reflection;
using System.Data;

using RFIDApplication.Common.Helper;

namespace RFIDApplication.Common.Helper.AuditLog
{
	/// <summary>
	/// Static audit logger: each successful call adds one row to the log table, tagged with the
	/// program, version, operator and machine values set beforehand on this class.
	/// </summary>
	public class AuditLogManager
	{
		private static bool _useFullMethodName = false;							// 把调用者的类名完整的写入日志。true表示包括名字空间，更详细；false只包括类名
		private static string _programCode;										// 记录日志的程序代码
		private static string _programVersion;									// 记录日志的程序的版本
		private static string _operator;										// 当前操作员
		private static string _machineCode;										// 当前执行程序的终端代码
		private static string _logTable = "SYS_AUDIT_LOG";						// 日志表，目前临时放在这里

        /// <summary>
        /// Gets and sets the Program Code.
        /// </summary>
        public static string ProgramCode
        {
            get { return _programCode; }
            set { _programCode = value; }
        }

		/// <summary>
		/// Gets and sets the Program Version.
		/// </summary>
		public static string ProgramVersion
		{
			get { return _programVersion; }
			set { _programVersion = value; }
		}

		/// <summary>
		/// Gets and sets the Operator.
		/// </summary>
		public static string Operator
		{
			get { return _operator; }
			set { _operator = value; }
		}
		
		/// <summary>
		/// Gets and sets the Machine Code.
		/// </summary>
		public static string MachineCode
		{
			get { return _machineCode; }
			set { _machineCode = value; }
		}

		/// <summary>
		/// Gets and sets the Full method Name.
		/// </summary>
		public static bool UseFullMethodName
		{
			get { return _useFullMethodName; }
			set { _useFullMethodName = value; }
		}
		
		/// <summary>
		/// Gets and sets the name of log table.
		/// </summary>
		private static string LogTable
		{
			get { return _logTable; }
			set 
			{ 
				_logTable = value; 
				// Keeps the schema query in step with the table name; assigning _logTable directly
				// would leave the query pointing at the old table.
				_logTableSchemaSql = String.Format("SELECT * FROM {0} WHERE 1= 2", _logTable);
			}
		}
		
		/// <summary>
		/// Declared after _logTable, so the initializer sees the table name. WHERE 1=2 never
		/// matches, so the query returns the table's columns with no rows, an empty shape to add
		/// one row to.
		/// </summary>
		private static string _logTableSchemaSql = "SELECT * FROM " + _logTable + " WHERE 1=2";

		/// <summary>
		/// Gets and sets the schema sql string of log table.
		/// </summary>
		private static string LogTableSchemaSql
		{
			get { return _logTableSchemaSql; }
		}

		/// <summary>
		/// 供调用者使用，以栈帧序数2调用AddLog
		/// </summary>
		/// <param name="code">日志内容代码</param>
		/// <param name="content"></param>
		/// <param name="remark"></param>
		/// <returns></returns>
		public static bool AddLog(string code, string content, string remark)
		{
			// Frame 0 is the four-argument AddLog and frame 1 is this overload, so frame 2 is the
			// method that called this one.
			return AddLog(2, code, content, remark);
		}

		/// <summary>
		/// 根据堆栈结构取得方法所属的类名，并组织全称
		/// 提供堆栈帧的序数，这样可以得到指定栈帧的方法名称，通常使用2。
		/// </summary>
		/// <param name="frameIndex"></param>
		/// <returns></returns>
		public static bool AddLog(int frameIndex, string code, string content, string remark)
		{
			StackTrace st = new StackTrace();						//取得堆栈结构，可以记录下现场
			// An index outside the captured stack writes nothing and returns false.
			if (frameIndex < 0 || frameIndex > st.FrameCount - 1)	//序数要合法
			{
				return false;
			}

			StackFrame sf = st.GetFrame(frameIndex);				//取得本次(动作)执行程序现场的记录
			MethodBase mb = sf.GetMethod();							//取得堆栈帧里的方法
			string methodClassName = mb.DeclaringType.ToString();	//取得方法所属类的名字
			// For example, Name gives "Save" while ToString gives the signature, such as "Void
			// Save(Int32)".
			string methodName = UseFullMethodName ? mb.ToString() : mb.Name;
			string methodFullName = methodClassName + "." + methodName;	//组织方法的全名

			DataSet ds = SqlServerHelper.Query(LogTableSchemaSql);
			DataRow eachRow = ds.Tables[0].NewRow();
			eachRow["AL_CODE"] = code;
			eachRow["AL_CONTENT"] = content;
			eachRow["AL_PROG_CODE"] = ProgramCode;
			eachRow["AL_PROG_VER"] = ProgramVersion;
			eachRow["AL_P_CODE"] = methodFullName;
			eachRow["AL_DATE"] = DateTime.Now;
			eachRow["AL_OPERATOR"] = Operator;
			eachRow["AL_MACH_CODE"] = MachineCode;
			eachRow["AL_REMARK"] = remark;
			ds.Tables[0].Rows.Add(eachRow);

			// Only the save is guarded; a failing schema query or a missing column throws to the
			// caller instead of returning false.
			try
			{
				SqlServerHelper.UpdateDataSet(LogTableSchemaSql, ds, true);
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}
	}
}
