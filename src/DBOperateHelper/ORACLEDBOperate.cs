/*
 * Implements IDBOperate over System.Data.OracleClient. It builds a connection string, tests a
 * connection, and runs statements, queries, stored procedures and table-mapped fills. Except for
 * the transactional overload of ExecuteNonQuery, each method opens its own connection from the
 * given string, runs one command and closes the connection in a finally block. As a result, no
 * connection is held between calls, and every exception except those in TestConnection reaches the
 * caller. The transactional overload instead uses a connection and transaction the caller already
 * holds, and leaves both as they are.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OracleClient;

namespace RFIDApplication.Common.Helper.DBOperateHelper
{
    /// <summary>
    /// 类名：ORACLEDBOperate
    /// 描述： Oracle数据库操作的具体类。
    /// </summary>
    public class ORACLEDBOperate : IDBOperate
    {
        /// <summary>
        /// 功能：由输入的数据库IP，用户名，密码，数据库名(服务名)获得一个Oracle数据库连接串。
        /// </summary>
        /// <param name="strDBServerIP">数据库IP</param>
        /// <param name="strUser">用户名</param>
        /// <param name="strPwd">密码</param>
        /// <param name="strDBName">数据库名(服务名)</param>
        /// <returns></returns>
        public string GetConnString(string strDBServerIP, string strUser, string strPwd, string strDBName)
        {
            // The port is fixed at 1521, and the database name is passed as a service name, not a
            // SID. All four values are inserted exactly as given.
            return "Data Source=(DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)(HOST=" + strDBServerIP + ")(PORT=1521))(CONNECT_DATA=(SERVICE_NAME=" + strDBName + ")));User ID=" + strUser + ";Password=" + strPwd;
        }

        /// <summary>
        /// 功能：检测 数据库连接
        /// </summary>
        /// <param name="strConnectionString">数据库连接字符串</param>
        /// <returns></returns>
        public bool TestConnection(string strConnectionString)
        {
            bool result = false;
            OracleConnection orcl_conn = null;
            try
            {
                orcl_conn = new OracleConnection(strConnectionString);
                orcl_conn.Open();
                result = orcl_conn.State == ConnectionState.Open;
            }
            catch (Exception)
            {
                // Every exception is turned into false, so the caller cannot tell a malformed
                // string from an unreachable server or rejected credentials.
                result = false;
            }
            finally
            {
                // The null check covers the case where the OracleConnection constructor threw
                // before orcl_conn was assigned.
                if (orcl_conn != null && orcl_conn.State == ConnectionState.Open)
                {
                    orcl_conn.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// 功能：运行SQL语句
        /// </summary>
        /// <param name="strConnectionString">数据库连接字符串</param>
        /// <param name="strSQL">SQL语句</param>
        /// <returns></returns>
        public int ExecuteNonQuery(string strConnectionString, string strSQL)
        {
            OracleConnection orcl_conn = new OracleConnection(strConnectionString);
            OracleCommand command = new OracleCommand(strSQL, orcl_conn);
            try
            {
                orcl_conn.Open();
                // Returns the provider's affected-row count. The finally block still runs after
                // that value is computed and closes the connection.
                return command.ExecuteNonQuery();
            }
            finally
            {
                if (orcl_conn.State == ConnectionState.Open)
                {
                    orcl_conn.Close();
                }
            }
        }

        /// <summary>
        /// 功能：运行SQL 语句
        /// </summary>
        /// <param name="strConnectionString">数据库连接字符串</param>
        /// <param name="strSQL">SQL语句</param>
        /// <returns></returns>
        public DataSet ExecuteQuery(string strConnectionString, string strSQL)
        {
            DataSet ds = new DataSet();
            OracleConnection orcl_conn = new OracleConnection(strConnectionString);
            try
            {
                orcl_conn.Open();
                // Because the connection is already open, Fill leaves it open, so the finally
                // block is what closes it.
                OracleDataAdapter da = new OracleDataAdapter(strSQL, orcl_conn);
                da.Fill(ds);
            }
            finally
            {
                if (orcl_conn.State == ConnectionState.Open)
                {
                    orcl_conn.Close();
                }
            }
            // No table mappings are set, so the result tables carry the adapter's default names,
            // such as Table for the first.
            return ds;
        }

        /// <summary>
        /// 运行存储过程
        /// </summary>
        /// <param name="strConnectionString">数据库连接字符串</param>
        /// <param name="strCommandText">存储过程名称</param>
        /// <param name="alDBParams">OracleParameter参数</param>
        public void ExecuteProduce(string strConnectionString, string strCommandText, ArrayList alDBParams)
        {
            OracleConnection conn = new OracleConnection(strConnectionString);
            OracleCommand cmd = new OracleCommand(strCommandText, conn);
            cmd.CommandType = CommandType.StoredProcedure;

            // Each element is cast to OracleParameter, so an element of another type throws
            // InvalidCastException before the connection is opened.
            foreach (OracleParameter op in alDBParams)
            {
                cmd.Parameters.Add(op);
            }

            try
            {
                conn.Open();
                // Output parameter values end up in the same OracleParameter objects the caller
                // passed in, because those objects were added directly to the command.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// 填充 DataSet 并且指定来源数据表的名称
        /// </summary>
        /// <param name="strConnectionString">数据库连接字符串</param>
        /// <param name="strCommandText">SQL语句</param>
        /// <param name="dsRet">DataSet对象</param>
        /// <param name="strTableNames">结果表名</param>
        public void FillDataSet(string strConnectionString, string strCommandText, DataSet dsRet, params string[] strTableNames)
        {
            if (dsRet == null)
                throw new ArgumentNullException("dataset");

            OracleConnection conn = new OracleConnection(strConnectionString);
            OracleCommand cmd = new OracleCommand(strCommandText, conn);
            OracleDataAdapter da = new OracleDataAdapter(cmd);

            if (strTableNames != null && strTableNames.Length > 0)
            {
                string strTableName = "Table";
                for (int i = 0; i < strTableNames.Length; i++)
                {
                    // A null or empty name throws before any query runs, even if mappings for
                    // earlier names were already added.
                    if (strTableNames[i] == null || strTableNames[i].Length == 0)
                        throw new ArgumentException("The tableNames parameter must contain a list of tables, a value was provided as null or empty string.", "tableNames");
                    // The first name replaces Table, the default name Fill gives the first result
                    // set.
                    da.TableMappings.Add(strTableName, strTableNames[i]);
                    strTableName = strTableName + (i + 1).ToString();
                }
            }

            try
            {
                conn.Open();
                // Fill adds rows into the caller's DataSet and merges them into any existing table
                // with the same name instead of replacing it.
                da.Fill(dsRet);
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// 在事务中执行SQL语句，返回受影响的行数
        /// </summary>
        /// <param name="objConnection">连接对象(OracleConnection，已打开)</param>
        /// <param name="strSQL">SQL语句</param>
        /// <param name="objTransaction">事务对象(OracleTransaction)</param>
        /// <returns></returns>
        public int ExecuteNonQuery(object objConnection, string strSQL, object objTransaction)
        {
            // 连接和事务由调用方提交、回滚和关闭
            OracleConnection connection = (OracleConnection)objConnection;
            // Both casts throw InvalidCastException for objects from another provider. The
            // connection must already be open, because it is never opened here.
            OracleCommand command = connection.CreateCommand();
            command.Transaction = (OracleTransaction)objTransaction;
            command.CommandText = strSQL;
            return command.ExecuteNonQuery();
        }
    }
}
