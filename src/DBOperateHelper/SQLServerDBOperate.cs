/*
 * Runs SQL Server work for the rest of the program through the IDBOperate methods, with each call
 * given either a connection string or, for the transactional overload, a connection and
 * transaction the caller already holds. The connection-string methods each build their own
 * SqlConnection, open it only around the single command or fill, and close it in a finally block,
 * so no connection or state is kept between calls. Errors from the command are passed on to the
 * caller, except in TestConnection, which turns any failure into false. MakeParam builds the
 * SqlParameter objects that ExecuteProduce expects in its ArrayList.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace RFIDApplication.Common.Helper.DBOperateHelper
{
    /// <summary>
    /// 类名：SQLServerDBOperate
    /// 描述： SQLServer数据库操作的具体类。
    /// </summary>
    public class SQLServerDBOperate : IDBOperate
    {
        /// <summary>
        /// 功能：由输入的数据库IP，用户名，密码，数据库名获得一个SQLServer数据库连接串。
        /// </summary>
        /// <param name="strDBServerIP">数据库IP</param>
        /// <param name="strUser">用户名</param>
        /// <param name="strPwd">密码</param>
        /// <param name="strDBName">数据库名</param>
        /// <returns></returns>
        public string GetConnString(string strDBServerIP, string strUser, string strPwd, string strDBName)
        {
            // Plain concatenation with no escaping, so a value containing ';' or '=' changes the
            // keys that follow; for example ("host", "u", "p", "db") gives "Data
            // Source=host;user=u;password=p;Initial Catalog=db".
            return "Data Source=" + strDBServerIP + ";user=" + strUser + ";password=" + strPwd + ";Initial Catalog=" + strDBName;
        }

        /// <summary>
        /// 功能：检测 数据库连接
        /// </summary>
        /// <param name="strConnectionString">数据库连接字符串</param>
        /// <returns></returns>
        public bool TestConnection(string strConnectionString)
        {
            // Any exception, including a malformed connection string thrown by the SqlConnection
            // constructor or a failed Open, ends as false.
            bool result = false;         
            SqlConnection conn = new SqlConnection(strConnectionString);
            try
            {
                conn.Open();

                if (conn.State == ConnectionState.Open)
                    result = true;
                else
                    result = false;
            }
            catch (Exception)
            {   
                result = false;
            }
            finally
            {
                // Close is guarded because a failed Open leaves the connection closed.
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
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
            SqlConnection conn = new SqlConnection(strConnectionString);
            SqlCommand command = new SqlCommand(strSQL, conn);
            try
            {
                conn.Open();
                // Returns the affected-row count from ExecuteNonQuery; the finally block still
                // closes the connection after this return value is taken.
                return command.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                throw ex;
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
        /// 功能：运行SQL 语句
        /// </summary>
        /// <param name="strConnectionString">数据库连接字符串</param>
        /// <param name="strSQL">SQL语句</param>
        /// <returns></returns>
        public DataSet ExecuteQuery(string strConnectionString, string strSQL)
        {
            // The DataSet is created before the try so a successful fill returns it; on failure
            // the exception propagates and no partial DataSet is returned.
            DataSet ds = new DataSet();
            SqlConnection conn = new SqlConnection(strConnectionString);
            SqlCommand command = new SqlCommand(strSQL, conn);            
            try
            {
                conn.Open();
                // The adapter runs strSQL on the already opened connection, so Fill leaves it open
                // and the finally block closes it.
                SqlDataAdapter da = new SqlDataAdapter(strSQL, conn);
                da.Fill(ds);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
            return ds;
        }
        /// <summary>
        /// 运行存储过程
        /// </summary>
        /// <param name="strConnectionString">数据库连接字符串</param>
        /// <param name="strCommandText"></param>
        /// <param name="alDBParams"></param>
        public void ExecuteProduce(string strConnectionString, string strCommandText, ArrayList alDBParams)
        {
            SqlConnection conn = new SqlConnection(strConnectionString);
            SqlCommand cmd = new SqlCommand(strCommandText, conn);
            cmd.CommandText = strCommandText;
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Clear();

            // Each element of alDBParams is cast to SqlParameter; any other element type throws
            // InvalidCastException here, before the connection is opened.
            foreach ( SqlParameter op in alDBParams )
            {
                cmd.Parameters.Add(op);
            }

            try
            {
                conn.Open();
                // The procedure's result is discarded; callers read output values from the
                // SqlParameter objects they passed in, which stay attached to this command.
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw ex;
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
        /// 呼叫此函数可以填充 DataSet 並且可以指定來源數據表類型物件的名稱
        /// </summary>
        /// <param name="strConnectionString">数据库连接字符串</param>
        /// <param name="strCommandText"></param>
        /// <param name="dsRet"></param>
        /// <param name="strTableNames"></param>
        public void FillDataSet(string strConnectionString, string strCommandText, DataSet dsRet, params string[] strTableNames)
        {
            // Null is rejected before any connection is created, so a missing target costs no
            // round trip.
            if (dsRet == null)
                throw new ArgumentNullException("dataset");

            SqlConnection conn = new SqlConnection(strConnectionString);
            SqlCommand cmd = new SqlCommand(strCommandText, conn);
            SqlDataAdapter da = new SqlDataAdapter(cmd);

            // Maps result sets in order to the given names: the adapter names them "Table",
            // "Table1", "Table2"…, so for {"A","B"} the mappings are Table→A and Table1→B; a null
            // or empty array keeps the default names.
            if (strTableNames != null && strTableNames.Length > 0)
            {
                string strTableName = "Table";
                for (int i = 0; i < strTableNames.Length; i++)
                {
                    // A null or empty name stops the call before connecting, with mappings added
                    // for earlier names left on this local adapter.
                    if (strTableNames[i] == null || strTableNames[i].Length == 0)
                        throw new ArgumentException("The tableNames parameter must contain a list of tables, a value was provided as null or empty string.", "tableNames");
                    da.TableMappings.Add(strTableName, strTableNames[i]);
                    strTableName = "Table" + (i + 1).ToString();
                }
            }
            
            try
            {
                conn.Open();
                // Fill adds to or merges into whatever dsRet already holds, since the caller owns
                // and reuses that DataSet.
                da.Fill(dsRet);
            }
            catch (Exception ex)
            {
                throw ex;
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
        /// <param name="objConnection">连接对象</param>
        /// <param name="strSQL">SQL语句</param>
        /// <param name="objTransaction">事务对象</param>
        /// <returns></returns>       
        public int ExecuteNonQuery(object objConnection, string strSQL, object objTransaction)
        {
            // Uses the caller's open connection and transaction as-is: nothing is opened, closed,
            // committed or rolled back here, so the caller decides the transaction's outcome.
            int result = 0;
            // Both casts throw InvalidCastException if the objects are not SqlConnection and
            // SqlTransaction.
            SqlConnection connection = (SqlConnection)objConnection;
            SqlTransaction transaction = (SqlTransaction)objTransaction;

            SqlCommand command = connection.CreateCommand();
            command.Transaction = transaction; //事务
            command.CommandText = strSQL;
            try
            {
                result = command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// 功能：生成SqlParameter
        /// </summary>
        /// <param name="ParamName"> 名称</param>
        /// <param name="DbType"></param>
        /// <param name="Size">大小</param>
        /// <param name="Direction">方向</param>
        /// <param name="Value">值</param>
        /// <returns></returns>
        public static SqlParameter MakeParam(string ParamName, SqlDbType DbType, Int32 Size, ParameterDirection Direction, object Value)
        {
            SqlParameter param;
            // A Size of zero or less uses the constructor without a size, leaving the size to the
            // provider.
            if (Size > 0)
                param = new SqlParameter(ParamName, DbType, Size);
            else
                param = new SqlParameter(ParamName, DbType);
            param.Direction = Direction;
            // Value is left unset only for an Output parameter given null; every other combination
            // assigns Value, including null on an Input parameter.
            if (!(Direction == ParameterDirection.Output && Value == null))
                param.Value = Value;
            return param;
        }
    }
}
