/*
 * Static data access for the SUBCONTROLLER_REGISTER table: query, insert, update, delete and an
 * existence check. Every method uses the shared static _connstring, so ConnString must be set
 * before any call. Each method catches any exception only to throw it again to the caller. Values
 * always go in as SqlParameter objects rather than being spliced into the SQL text.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace RFIDApplication.Common.Helper.Controller.Bussiness
{
	/// <summary>
	/// SubControllerRegister 的摘要说明。
	/// </summary>
	internal class SubControllerRegister
	{
		#region 私有成员
		/// <summary>
		/// 记录连接字符串
		/// </summary>
		private static string _connstring="";
		#endregion
		#region 公开方法
		/// <summary>
		/// 连接字符串
		/// </summary>
		public static string ConnString
		{	
			set{_connstring=value;}
			get{return _connstring;}
		}
		/// <summary>
		/// 查询子控制器
		/// </summary>
		/// <param name="code"></param>
		/// <param name="type"></param>
		/// <returns></returns>
		public static System.Data.DataSet Query(string code,string type)
		{
			try
			{	
				// "WHERE 1=1" lets each optional filter be added with a plain " AND ...". For
				// example, Query("C01","") yields "... WHERE 1=1 AND SCR_CODE=@code", and
				// Query("","") returns every row.
				string strQuery = "SELECT * FROM SUBCONTROLLER_REGISTER  WHERE 1=1 ";
				List<SqlParameter> paras = new List<SqlParameter>();
				// An empty string skips the filter. A null argument throws NullReferenceException
				// from Equals. Note that type filters on SCR_STATE, not SCR_TYPE.
				if(!type.Equals(""))
				{
					strQuery = strQuery+" AND SCR_STATE=@state";
					paras.Add(new SqlParameter("@state",type));
				}
				if(!code.Equals(""))
				{
					strQuery = strQuery+" AND SCR_CODE=@code";
					paras.Add(new SqlParameter("@code",code));
				}
				System.Data.DataSet ds=Dorvilix.Commerce.Comlib.SqlHelper.ExecuteDataset(_connstring, System.Data.CommandType.Text,strQuery,paras.ToArray());
				return ds;

			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		/// <summary>
		/// 写入子控制器
		/// </summary>
		/// <param name="code"></param>
		/// <param name="name"></param>
		/// <param name="type"></param>
		/// <param name="port"></param>
		/// <param name="basecontrol"></param>
		/// <param name="state"></param>
		/// <param name="memo"></param>
		/// <returns></returns>
		public static int Insert(string code, string name, string type, string port, string basecontrol, string state, string memo)
		{
			try
			{		
				// VALUES has no column list, so the seven parameters must match the table's column
				// order: code, name, type, port, state, basecontrol, memo. State comes before
				// basecontrol here, not in the order of the method's parameters.
				string strInsert = "INSERT INTO SUBCONTROLLER_REGISTER VALUES(@code,@name,@type,@port,@state,@basecontrol,@memo)";
				SqlParameter[] paras = new SqlParameter[]
				{
					new SqlParameter("@code",code),
					new SqlParameter("@name",name),
					new SqlParameter("@type",type),
					new SqlParameter("@port",port),
					new SqlParameter("@state",state),
					new SqlParameter("@basecontrol",basecontrol),
					new SqlParameter("@memo",memo)
				};
				// Returns the affected row count from ExecuteNonQuery, normally 1.
				int k = Dorvilix.Commerce.Comlib.SqlHelper.ExecuteNonQuery(_connstring, System.Data.CommandType.Text,strInsert,paras);
				return k;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		/// <summary>
		/// 修改子控制器
		/// </summary>
		/// <param name="code"></param>
		/// <param name="name"></param>
		/// <param name="type"></param>
		/// <param name="port"></param>
		/// <param name="basecontrol"></param>
		/// <param name="state"></param>
		/// <param name="memo"></param>
		/// <returns></returns>
		public static int Update(string code, string name, string type, string port, string basecontrol, string state, string memo)
		{
			try
			{		
				// SCR_CODE is set to the same @code used in WHERE, so the key never changes. The
				// return value is 0 when no row has that code.
				string strUpdate="UPDATE SUBCONTROLLER_REGISTER SET SCR_CODE=@code, SCR_NAME=@name, SCR_TYPE=@type, SCR_STATE=@state, SCR_REMARK=@memo,";
				strUpdate+="SCR_CR_CODE=@basecontrol,SCR_PORTNAME=@port WHERE  SCR_CODE=@code";
				SqlParameter[] paras = new SqlParameter[]
				{
					new SqlParameter("@code",code),
					new SqlParameter("@name",name),
					new SqlParameter("@type",type),
					new SqlParameter("@state",state),
					new SqlParameter("@memo",memo),
					new SqlParameter("@basecontrol",basecontrol),
					new SqlParameter("@port",port)
				};
				int k = Dorvilix.Commerce.Comlib.SqlHelper.ExecuteNonQuery(_connstring, System.Data.CommandType.Text,strUpdate,paras);
				return k;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// 删除子控制器
		/// </summary>
		/// <param name="code"></param>
		/// <returns></returns>
		public static int Delete(string code)
		{
			try
			{	
				string strDelete = "DELETE FROM SUBCONTROLLER_REGISTER WHERE SCR_CODE=@code";
				// Returns the number of rows deleted, so 0 means no row had that code.
				int k = Dorvilix.Commerce.Comlib.SqlHelper.ExecuteNonQuery(_connstring, System.Data.CommandType.Text,strDelete,new SqlParameter("@code",code));
				return k;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		/// <summary>
		/// 检查控制器是否存在
		/// </summary>
		/// <param name="code"></param>
		/// <returns></returns>
		public static Boolean IsExist(string code)
		{
			// Unlike the other methods, this one opens its own SqlConnection, so the finally block
			// can close it on both success and failure.
			System.Data.SqlClient.SqlConnection conn =null;
			try
			{
				string strSQL="SELECT * FROM SUBCONTROLLER_REGISTER WHERE SCR_CODE=@code";
				System.Data.DataSet ds = new System.Data.DataSet();
				conn = new System.Data.SqlClient.SqlConnection(_connstring);
				conn.Open();
				System.Data.SqlClient.SqlDataAdapter adapter =new System.Data.SqlClient.SqlDataAdapter(strSQL, conn);
				adapter.SelectCommand.Parameters.AddWithValue("@code",code);
				adapter.Fill(ds);
				// Any matching row counts. Two rows with the same code still give true.
				if(ds.Tables[0].Rows.Count>0)
				{
					return true;
				}
				return false;

			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if(conn != null && conn.State == System.Data.ConnectionState.Open)
				{
					conn.Close();
				}
			}
		}
		#endregion
	}
}
