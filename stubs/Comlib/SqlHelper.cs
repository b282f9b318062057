// Stand-in for the vendor library's SqlHelper (outside code): the overloads the project calls,
// doing the real work on System.Data.SqlClient.
using System.Data;
using System.Data.SqlClient;

namespace Dorvilix.Commerce.Comlib
{
	public static class SqlHelper
	{
		public static DataSet ExecuteDataset(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			using (SqlConnection connection = new SqlConnection(connectionString))
			{
				return ExecuteDataset(connection, commandType, commandText, commandParameters);
			}
		}

		public static DataSet ExecuteDataset(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			DataSet ds = new DataSet();
			using (SqlCommand cmd = PrepareCommand(connection, null, commandType, commandText, commandParameters))
			using (SqlDataAdapter da = new SqlDataAdapter(cmd))
			{
				da.Fill(ds);
				cmd.Parameters.Clear();
			}
			return ds;
		}

		public static int ExecuteNonQuery(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			using (SqlConnection connection = new SqlConnection(connectionString))
			{
				return ExecuteNonQuery(connection, commandType, commandText, commandParameters);
			}
		}

		public static int ExecuteNonQuery(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			bool mustClose = connection.State != ConnectionState.Open;
			try
			{
				if (mustClose) connection.Open();
				return ExecuteNonQuery(PrepareCommand(connection, null, commandType, commandText, commandParameters));
			}
			finally
			{
				if (mustClose) connection.Close();
			}
		}

		public static int ExecuteNonQuery(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			return ExecuteNonQuery(PrepareCommand(transaction.Connection, transaction, commandType, commandText, commandParameters));
		}

		public static object ExecuteScalar(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			bool mustClose = connection.State != ConnectionState.Open;
			try
			{
				if (mustClose) connection.Open();
				using (SqlCommand cmd = PrepareCommand(connection, null, commandType, commandText, commandParameters))
				{
					object result = cmd.ExecuteScalar();
					cmd.Parameters.Clear();
					return result;
				}
			}
			finally
			{
				if (mustClose) connection.Close();
			}
		}

		/// <summary>
		/// The connection is closed when the reader is closed.
		/// </summary>
		public static SqlDataReader ExecuteReader(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			SqlConnection connection = new SqlConnection(connectionString);
			try
			{
				connection.Open();
				SqlCommand cmd = PrepareCommand(connection, null, commandType, commandText, commandParameters);
				SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
				cmd.Parameters.Clear();
				return reader;
			}
			catch
			{
				connection.Close();
				throw;
			}
		}

		/// <summary>
		/// Result set i goes into the table named tableNames[i].
		/// </summary>
		public static void FillDataset(SqlConnection connection, CommandType commandType, string commandText, DataSet dataSet, string[] tableNames, params SqlParameter[] commandParameters)
		{
			using (SqlCommand cmd = PrepareCommand(connection, null, commandType, commandText, commandParameters))
			using (SqlDataAdapter da = new SqlDataAdapter(cmd))
			{
				for (int i = 0; i < tableNames.Length; i++)
				{
					da.TableMappings.Add(i == 0 ? "Table" : "Table" + i, tableNames[i]);
				}
				da.Fill(dataSet);
				cmd.Parameters.Clear();
			}
		}

		private static int ExecuteNonQuery(SqlCommand cmd)
		{
			using (cmd)
			{
				int rows = cmd.ExecuteNonQuery();
				cmd.Parameters.Clear();
				return rows;
			}
		}

		private static SqlCommand PrepareCommand(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText, SqlParameter[] commandParameters)
		{
			SqlCommand cmd = new SqlCommand(commandText, connection, transaction);
			cmd.CommandType = commandType;
			if (commandParameters != null)
			{
				foreach (SqlParameter p in commandParameters)
				{
					if (p == null) continue;
					if (p.Direction == ParameterDirection.Input && p.Value == null) p.Value = System.DBNull.Value;
					cmd.Parameters.Add(p);
				}
			}
			return cmd;
		}
	}
}
