/*
 * Update client built on BaseCodeClient. Every constructor passes its arguments straight to the
 * base. The overrides take the connection string from DataAccessManager.SysConnectionString, do
 * nothing with update-error lines, and report false from both check-table hooks.
 */
using Dorvilix.Commerce.Comlib;


using System.Data.SqlClient;

namespace RFIDApplication.Common.Helper
{
	/// <summary>
	/// BusUpdateBaseCode 的摘要说明。
	/// </summary>
	internal class BusUpdateBaseCode:BaseCodeClient
	{
		public BusUpdateBaseCode(bool isAutoUpdata,EnumOperType operType,string controlPCNo,string serverip,int serverport):base(isAutoUpdata,operType,controlPCNo,serverip,serverport)
		{
		}
		public BusUpdateBaseCode(bool isAutoUpdata,EnumOperType operType,string controlPCNo,string serverip,int serverport,LogLevel loglevel):base(isAutoUpdata,operType,controlPCNo,serverip,serverport,loglevel)
		{
		}
		public BusUpdateBaseCode(bool isAutoUpdata,EnumOperType operType,string controlPCNo,string serverip,int serverport,LogLevel loglevel,string directoryPath):base(isAutoUpdata,operType,controlPCNo,serverip,serverport,loglevel,directoryPath)
		{
		}

		/// <summary>
		/// Reads the shared static DataAccessManager.SysConnectionString on every call, so a later
		/// change to it affects later calls.
		/// </summary>
		public override string GetConnectString()
		{
			return DataAccessManager.SysConnectionString;
		}

		/// <summary>
		/// An empty body, so any line reported as an update error is dropped here.
		/// </summary>
		public override void HandleUpdataErro(string lineContent)
		{
		}

		/// <summary>
		///  供子类重写 插入数据库check表中  Type自定义
		/// </summary>
		/// <param name="content"></param>
		/// <returns></returns>
		public override bool SetCustomInfo(string content )
		{
			// Always false; nothing is inserted.
			return false;
		}
		/// <summary>
		///  供子类重写 插入数据库check表中  Type为USERDEF
		/// </summary>
		/// <param name="content"></param>
		/// <returns></returns>
		public override bool SetAbnormalInfo(string content )
		{
			// Always false, so no USERDEF record is written from this class.
			return false;
		}
	}
}
