/*
 * Wraps SQL Server access for the application around one shared connection built from the
 * connection string that SqlServerHelper supplies. Queries and plain commands run through
 * SqlHelper on that shared connection. The UpdateDataSet overloads write a DataSet's changed rows
 * back to the database through a SqlDataAdapter whose insert, update and delete commands
 * SqlCommandBuilder generates from a select statement. Those overloads call down into one another:
 * the one without a transaction opens its own connection and transaction, the index overload looks
 * up a table name, and the name overload does the work, so every update runs inside a transaction.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Dorvilix.Commerce.Comlib;

namespace RFIDApplication.Common.Helper
{
	/// <summary>
	/// SQL Server数据库连接
	/// </summary>
	public class DataAccessManager
	{
        public static String SysConnectionString
        {
            get
            {
                return SqlServerHelper.SysConnectionString;
            }
        }

        private static SqlConnection _sysConnection;
        /// <summary>
        /// Creates the connection on first use and rebuilds it whenever the configured connection
        /// string has changed, closing and disposing the old one first. The getter never opens the
        /// connection.
        /// </summary>
        public static SqlConnection SysConnection
        {
            get
            {
                if (_sysConnection == null)
                {        
                    _sysConnection = new SqlConnection(SysConnectionString);
                }
                else if (!_sysConnection.ConnectionString.Equals(SysConnectionString))
                {                       
                    _sysConnection.Close();
                    _sysConnection.Dispose();
                    _sysConnection = new SqlConnection(SysConnectionString);
                }
                return _sysConnection;
            }
        }      

      

		public DataAccessManager()
		{
		}

        public static DataSet Query(String sql)
        {
            DataSet ds = new DataSet();
            try
            {
                // Results land in a table named "Table1".
                SqlHelper.FillDataset(SysConnection, CommandType.Text, sql, ds, new String[] { "Table1" });
            }
            catch (Exception ex)
            {
                // Errors are shown to the user rather than thrown, so the caller gets an empty or
                // partly filled DataSet.
                MessageHelper.MsgError(ex.Message);
            }
            return ds;
        }
        public static int ExecuteNonQuery(String sql)
        {            
            // Unlike Query, this overload lets exceptions reach the caller.
            return SqlHelper.ExecuteNonQuery(SysConnection, CommandType.Text, sql );
        }

        public static int ExecuteNonQuery(SqlTransaction transaction, String sql)
        {
            return SqlHelper.ExecuteNonQuery(transaction, CommandType.Text, sql);
        }

		/// <summary>
		/// 用dataSet填充数据库表
		/// </summary>
		/// <param name="sql">查询语句</param>
		/// <param name="dataSet">要更新的表，表名必须和数据库中的一致</param>
		/// <param name="srcTable">要更新表的表名</param>
		/// <param name="continueUpdateOnError">在遇到错误是是否继续</param>
		/// <param name="transaction">数据库连接的Transaction</param>
		/// <returns>成功的行数</returns>
		public static int UpdateDataSet(string sql, DataSet dataSet, string srcTable, bool continueUpdateOnError, SqlTransaction transaction)
		{
			int updateCount = -1;
            SqlDataAdapter adapter = new SqlDataAdapter( sql, transaction.Connection );
            // The command builder derives its insert, update and delete statements from this
            // select, so the sql should read a single table that has a primary key or unique
            // column.
            adapter.SelectCommand = new SqlCommand();
            adapter.SelectCommand.Connection = transaction.Connection;
            adapter.SelectCommand.CommandText = sql;
            //必须在 SqlDataAdapter.Fill方法之前 设定 
            //否则 无法将 Adapter 的 ContinueUpdateOnError 属性 设置为 true
            adapter.ContinueUpdateOnError = continueUpdateOnError;
            //生成 或 InsertCommand UpdateCommand DelCommand 自动产生 参数主要是转换数据类型
            SqlCommandBuilder cmdBuilder = new SqlCommandBuilder();
            cmdBuilder.DataAdapter = adapter;
            // Generated update and delete statements match rows by key alone, so changes made by
            // others are overwritten instead of raising a concurrency error.
            cmdBuilder.ConflictOption = ConflictOption.OverwriteChanges;

            //这个非常关键 给Commad 注入 当前 Transaction 否则 adapter 补扩展名的Command 找不到 transaction 属性 
            adapter.SelectCommand.Transaction = transaction;
            
            // Each generated command gets the transaction, because SqlClient refuses to run a
            // command on a connection with a pending transaction unless that command is enlisted
            // in it.
            adapter.InsertCommand = cmdBuilder.GetInsertCommand();
            adapter.InsertCommand.Transaction = transaction;
                            
            adapter.DeleteCommand = cmdBuilder.GetDeleteCommand();
            adapter.DeleteCommand.Transaction = transaction;
            
            adapter.UpdateCommand = cmdBuilder.GetUpdateCommand();
            adapter.UpdateCommand.Transaction = transaction;

            // Returns the number of rows written. When continueUpdateOnError is true, failing rows
            // get a RowError and are skipped.
            updateCount = adapter.Update(dataSet, srcTable);
			return updateCount;
		}

		/// <summary>
		/// 用dataSet填充数据库表
		/// </summary>
		/// <param name="sql">查询语句</param>
		/// <param name="dataSet">要更新的表，表名必须和数据库中的一致</param>
		/// <param name="srcTableIndex">要更新表的索引</param>
		/// <param name="continueUpdateOnError">在遇到错误是是否继续</param>
		/// <param name="transaction">数据库连接的Transaction</param>
		/// <returns>成功的行数</returns>
		public static int UpdateDataSet(string sql, DataSet dataSet, int srcTableIndex, bool continueUpdateOnError, SqlTransaction transaction)
		{
			// An index outside the DataSet's table collection throws here, before any database
			// work starts.
			string srcTable = dataSet.Tables[srcTableIndex].TableName;
            return UpdateDataSet(sql, dataSet, srcTable, continueUpdateOnError, transaction);
		}

        /// <summary>
        /// 用dataSet填充数据库表
        /// </summary>
        /// <param name="sql">查询语句</param>
        /// <param name="dataSet">要更新的表名必须和数据库中的一致</param>
        /// <param name="continueUpdateOnError">在遇到错误是是否继续</param>
        /// <param name="transaction">数据库连接的Transaction</param>
        /// <returns>成功的行数</returns>
		public static int UpdateDataSet(string sql, DataSet dataSet, bool continueUpdateOnError, SqlTransaction transaction)
		{
			// Always updates the first table in the DataSet.
			return UpdateDataSet(sql, dataSet, 0, continueUpdateOnError, transaction);
		}

        public static int UpdateDataSet(string sql, DataSet dataSet, bool continueUpdateOnError)
        {
            int updateCount = -1;
            // Uses its own connection rather than the shared one. It commits only if the update
            // succeeds, and closes the connection in every case.
            SqlConnection connection = new SqlConnection(SysConnectionString);
            connection.Open();
            SqlTransaction transaction = connection.BeginTransaction();
            try
            {
                updateCount = UpdateDataSet(sql, dataSet, continueUpdateOnError, transaction);
                transaction.Commit();
            }
            catch (Exception ex)
            {
                // Rolls back on any failure and rethrows, so no partial update is committed.
                transaction.Rollback();
                throw ex;
            }
            finally
            {
                connection.Close();
            }
            return updateCount;
        }
	}
}
