using System;
using System.Data;
using System.Data.OracleClient;

namespace RFIDApplication.Common.Helper.PropertyTransfer
{
	/// <summary>
	/// ORACLEBase。
	/// </summary>
	public class ORACLEBase:ILISData
	{
		public ORACLEBase()
		{
		}
		private string _connString;
		private OracleConnection _sysConnection;
		
		public string ConnString
		{
			set
			{
				_connString=value;
			}
			get
			{
				return _connString;
			}
		}
		private OracleConnection SysConnection
		{
			get
			{
				if(_sysConnection==null)
				{
					_sysConnection=new OracleConnection(_connString);
					return _sysConnection;
				}
				else
				{
					if(!_sysConnection.ConnectionString.Equals(_connString))
					{
						_sysConnection.Close();
						_sysConnection.Dispose();
						_sysConnection=new OracleConnection(_connString);
						return _sysConnection;
					}
					else
					{
						return _sysConnection;
						
					}
				}
			}
		}
		
		public void TestConnection(string connString,ref bool result)
		{
			OracleConnection myconnection=new OracleConnection(connString);
			try
			{
				myconnection.Open();
				if(myconnection.State==ConnectionState.Open)
				{
					result=true;
				}
				else
				{
					result=false;
				}
			}
			catch(Exception)
			{
				result=false;
			}
			finally
			{
				if(myconnection.State==ConnectionState.Open)
				{
					myconnection.Close();
				}
			}
		}
		public void SetConnString(string serviceName,string userID,string pwd)
		{
			try
			{
				// Pooling is off: under Mono the OracleClient pool manager throws from its finalizer
				// once it holds a pool, which ends the program.
				this._connString="Data Source="+serviceName+
					";User ID="+userID+
					";Password="+pwd+
					";Pooling=false";
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		public void SetConnString(string strServerIP,string strUserID,string strPwd,string strDBName)
		{}

		public void GetConnString(string serviceName,string userID,string pwd,ref string connString)
		{
			try
			{
				SetConnString(serviceName,userID,pwd);
				connString=_connString;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		public void GetConnString(string dataSource,string userID,string pwd,string dataBase,ref string connString)
		{}

		/// <summary>
		/// 执行命令
		/// </summary>
		/// <param name="commText"></param>
		public void ExecCommand(string commText)
		{
			OracleCommand oc=new OracleCommand(commText,SysConnection);
			try
			{
				SysConnection.Open();
				oc.ExecuteNonQuery();
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				if(SysConnection.State==ConnectionState.Open)
				{
					SysConnection.Close();
				}
			}	
		}

		/// <summary>
		/// 执行命令
		/// </summary>
		/// <param name="commText"></param>
		/// <param name="rowcount"></param>
		public void ExecCommand(string commText,ref int rowcount)
		{
			OracleCommand oc=new OracleCommand(commText,SysConnection);
			try
			{
				SysConnection.Open();
				rowcount=oc.ExecuteNonQuery();
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				if(SysConnection.State==ConnectionState.Open)
				{
					SysConnection.Close();
				}
			}	
		}

		/// <summary>
		/// 执行带返回值的命令
		/// </summary>
		/// <param name="commText"></param>
		/// <param name="ds"></param>
		public void ExceSelectCommand(string commText,ref DataSet ds)
		{
			OracleCommand oc=new OracleCommand(commText,SysConnection);
			try
			{
				SysConnection.Open();
				OracleDataAdapter oda=new OracleDataAdapter(commText,SysConnection);
				oda.Fill(ds);
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				if(SysConnection.State==ConnectionState.Open)
				{
					SysConnection.Close();
				}
			}	
		}
	}
}
