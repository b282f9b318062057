/*
 * Runs DB2 commands over ODBC. SetConnString or ConnString stores a connection string, and
 * SysConnection hands out one cached connection, rebuilding it when that string changes. Each
 * command method opens the connection and closes it again in finally, so none stays open between
 * calls. TestConnection probes a given string on its own separate connection.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace RFIDApplication.Common.Helper.PropertyTransfer
{
	/// <summary>
	/// DB2Base。
	/// </summary>
	public class DB2Base:ILISData
	{
		public DB2Base()
		{
		}
		private string _connString;
		private OdbcConnection _sysConnection;
		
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
		/// <summary>
		/// Creates the shared connection lazily. If the stored string no longer matches
		/// _connString, the old connection is closed and disposed and replaced by a new one.
		/// </summary>
		private OdbcConnection SysConnection
		{
			get
			{
				if(_sysConnection==null)
				{
					_sysConnection=new OdbcConnection(_connString);
					return _sysConnection;
				}
				else
				{
					if(!_sysConnection.ConnectionString.Equals(_connString))
					{
						_sysConnection.Close();
						_sysConnection.Dispose();
						_sysConnection=new OdbcConnection(_connString);
						return _sysConnection;
					}
					else
					{
						return _sysConnection;
						
					}
				}
			}
		}
		
		/// <summary>
		/// Reports through result whether connString can be opened. Any exception counts as false
		/// instead of propagating.
		/// </summary>
		public void TestConnection(string connString,ref bool result)
		{
			OdbcConnection myconnection=new OdbcConnection(connString);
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
		{}
		public void SetConnString(string strServerIP,string strUserID,string strPwd,string strDBName)
		{
			try
			{
				// Port 50000 and TCPIP are fixed; only the database, host, user and password vary.
				this._connString = "driver={IBM DB2 ODBC DRIVER};"+
					"Database="+strDBName+
					";hostname="+strServerIP+
					"; port=50000;protocol=TCPIP;uid="+strUserID+
					";pwd="+strPwd;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		public void GetConnString(string serviceName,string userID,string pwd,ref string connString)
		{}
		/// <summary>
		/// Also overwrites the stored connection string, so later commands use it.
		/// </summary>
		public void GetConnString(string dataSource,string userID,string pwd,string dataBase,ref string connString)
		{
			try
			{
				SetConnString(dataSource,userID,pwd,dataBase);
				connString=_connString;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// 执行命令
		/// </summary>
		/// <param name="commText"></param>
		public void ExecCommand(string commText)
		{
			OdbcCommand oc=new OdbcCommand(commText,SysConnection);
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
			OdbcCommand oc=new OdbcCommand(commText,SysConnection);
			try
			{
				SysConnection.Open();
				// rowcount receives the number of affected rows that ExecuteNonQuery reports.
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
			OdbcCommand oc=new OdbcCommand(commText,SysConnection);
			try
			{
				SysConnection.Open();
				// Fill adds tables to the caller's existing DataSet. Because the connection was
				// opened beforehand, the adapter leaves it open, and the finally block closes it.
				using(OdbcDataAdapter oda=new OdbcDataAdapter(oc))
				{
					oda.Fill(ds);
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				oc.Dispose();
				if(SysConnection.State==ConnectionState.Open)
				{
					SysConnection.Close();
				}
			}	
		}
	}
}
