/*
 * Runs SQL against a system database whose connection string is set once in SysConnectionString.
 * Query and the single-string ExecuteNonQuery share one lazily created SqlConnection from
 * SysConnection, which is rebuilt when the string changes. The four-argument ExecuteNonQuery opens
 * its own connection and returns the command's return value. The UpdateDataSet overloads chain
 * toward one core method that writes a DataSet table back through command-builder statements
 * inside a transaction. That transaction is either the caller's or one that the three-argument
 * overload opens and commits itself.
 */
namespace RFIDApplication.Common.Helper
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using RFIDApplication.Common.Helper;
    using Dorvilix.Commerce.Comlib;
    using System.Windows.Forms;

    public static class SqlServerHelper
    {
        private static string _sysConnectionString;
        private static SqlConnection _sysConnection;

        public static DataSet Query(string sql)
        {
            DataSet ds = new DataSet();
            try
            {
                // Results land in a table named Table1, so callers index Tables[0] or use that
                // name.
                SqlHelper.FillDataset(SysConnection, CommandType.Text, sql, ds, new string[] { "Table1" });
            }
            catch (Exception exception)
            {
                throw exception;
            }
            return ds;
        }

        public static int ExecuteNonQuery(string sql)
        {
            return SqlHelper.ExecuteNonQuery(SysConnection, CommandType.Text, sql);
        }

        public static int ExecuteNonQuery(SqlTransaction transaction, string sql)
        {
            return SqlHelper.ExecuteNonQuery(transaction, CommandType.Text, sql);
        }

        public static int ExecuteNonQuery(string ConnectionString, CommandType commandType, string spName, SqlParameter[] param)
        {
            SqlConnection connection = new SqlConnection(ConnectionString);
            SqlCommand command = new SqlCommand(spName, connection);
            command.CommandType = commandType;
            foreach (SqlParameter parameter in param)
            {
                command.Parameters.Add(parameter);
            }
            SqlParameter returnValue = command.Parameters.Add("@return_value", SqlDbType.Int, 4);
            returnValue.Direction = ParameterDirection.ReturnValue;
            try
            {
                connection.Open();
                command.ExecuteNonQuery();
                return (int) returnValue.Value;
            }
            catch (SqlException exception)
            {
                throw exception;
            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {
                // Closes the per-call connection on success or failure.
                connection.Close();
            }
        }

        /// <summary>
        /// Opens a dedicated connection and transaction, commits if the update returns normally,
        /// and rolls back on any exception before rethrowing. With continueUpdateOnError true,
        /// failing rows do not throw, so the other rows are still committed.
        /// </summary>
        public static int UpdateDataSet(string sql, DataSet dataSet, bool continueUpdateOnError)
        {
            int recordsAff = -1;
            SqlConnection connection = new SqlConnection(SysConnectionString);
            connection.Open();
            SqlTransaction transaction = connection.BeginTransaction();
            try
            {
                recordsAff = UpdateDataSet(sql, dataSet, continueUpdateOnError, transaction);
                transaction.Commit();
            }
            catch (Exception exception)
            {
                transaction.Rollback();
                throw exception;
            }
            finally
            {
                connection.Close();
            }
            return recordsAff;
        }
 /// <summary>
 /// Resolves a table index to its name, so index 0 updates whichever table is first in the DataSet.
 /// </summary>
 public static int UpdateDataSet(string sql, DataSet dataSet, int srcTableIndex, bool continueUpdateOnError, SqlTransaction transaction)
        {
            string srcTable = dataSet.Tables[srcTableIndex].TableName;
            return UpdateDataSet(sql, dataSet, srcTable, continueUpdateOnError, transaction);
        }
        public static int UpdateDataSet(string sql, DataSet dataSet, bool continueUpdateOnError, SqlTransaction transaction)
        {
            return UpdateDataSet(sql, dataSet, 0, continueUpdateOnError, transaction);
        }
        /// <summary>
        /// SqlCommandBuilder derives the insert, delete and update statements from the select SQL.
        /// That SQL must return a primary key or unique column for the update and delete commands
        /// to be generated.
        /// </summary>
        public static int UpdateDataSet(string sql, DataSet dataSet, string srcTable, bool continueUpdateOnError, SqlTransaction transaction)
        {
            int recordsAff = -1;
            SqlDataAdapter da = new SqlDataAdapter(sql, transaction.Connection);
            da.SelectCommand = new SqlCommand();
            da.SelectCommand.Connection = transaction.Connection;
            da.SelectCommand.CommandText = sql;
            da.ContinueUpdateOnError = continueUpdateOnError;
            SqlCommandBuilder sqlComBuild = new SqlCommandBuilder();
            sqlComBuild.DataAdapter = da;
            // OverwriteChanges makes the generated WHERE clauses match on key columns only. A row
            // changed by someone else since it was read is therefore overwritten, rather than
            // raising a concurrency error.
            sqlComBuild.ConflictOption = ConflictOption.OverwriteChanges;
            // Each command is enlisted in the transaction, because a command on a connection with
            // a pending local transaction must carry that transaction or execution fails.
            da.SelectCommand.Transaction = transaction;
            da.InsertCommand = sqlComBuild.GetInsertCommand();
            da.InsertCommand.Transaction = transaction;
            da.DeleteCommand = sqlComBuild.GetDeleteCommand();
            da.DeleteCommand.Transaction = transaction;
            da.UpdateCommand = sqlComBuild.GetUpdateCommand();
            da.UpdateCommand.Transaction = transaction;
            // Returns the number of rows successfully written. With ContinueUpdateOnError set,
            // failing rows get a RowError and are skipped instead of throwing.
            recordsAff = da.Update(dataSet, srcTable);
            return recordsAff;
        }
        public static string SysConnectionString
        {
            get
            {
                return _sysConnectionString;
            }
            set
            {
                _sysConnectionString = value;
            }
        }

        /// <summary>
        /// Lazily creates the shared connection. When SysConnectionString no longer equals the
        /// stored connection's string, it closes and disposes the old connection and replaces it.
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
    }
}
