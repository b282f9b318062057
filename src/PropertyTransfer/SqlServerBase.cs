using System;
using System.Data;
using System.Data.SqlClient;

namespace RFIDApplication.Common.Helper.PropertyTransfer
{
	/// <summary>
	/// SqlServerBase。
	/// </summary>
	public class SqlServerBase:ILISData
	{
		public SqlServerBase()
		{
		}
		private string _connString;
		private SqlConnection _sysConnection;
		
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
		private SqlConnection SysConnection
		{
			get
			{
				if(_sysConnection==null)
				{
					_sysConnection=new SqlConnection(_connString);
					return _sysConnection;
				}
				else
				{
					if(!_sysConnection.ConnectionString.Equals(_connString))
					{
						_sysConnection.Close();
						_sysConnection.Dispose();
						_sysConnection=new SqlConnection(_connString);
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
			SqlConnection myconnection=new SqlConnection(connString);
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
				this._connString="server="+strServerIP+
					";uid="+strUserID+
					";pwd="+strPwd+
					";database="+strDBName;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		public void GetConnString(string serviceName,string userID,string pwd,ref string connString)
		{}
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
			SqlCommand oc=new SqlCommand(commText,SysConnection);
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
			SqlCommand oc=new SqlCommand(commText,SysConnection);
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
			SqlCommand oc=new SqlCommand(commText,SysConnection);
			try
			{
				SysConnection.Open();
				SqlDataAdapter oda=new SqlDataAdapter(commText,SysConnection);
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
