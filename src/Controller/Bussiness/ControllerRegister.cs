/*
 * Provides static data access for controller registration rows and the subcontroller rows that
 * reference them. Every call runs against whatever connection string was last stored in the shared
 * static ConnString. Most methods build parameterized SQL and hand it to SqlHelper, but IsExist
 * opens its own SqlConnection and adapter. The connection string must be set before any call, and
 * the manager form sets it in its constructor. Delete removes the referencing subcontroller rows
 * before the controller row, and exceptions from any query are rethrown to the caller.
 */
namespace RFIDApplication.Common.Helper.Controller.Bussiness
{
    using RFIDApplication.Common.Helper;
    using Dorvilix.Commerce.Comlib;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;

    internal class ControllerRegister
    {
        /// <summary>
        /// Shared by every method and every caller in the process, so setting it from one form
        /// changes the target database for all later calls.
        /// </summary>
        private static string _connstring = "";

        public static string ConnString
        {
            get
            {
                return _connstring;
            }
            set
            {
                _connstring = value;
            }
        }

        public static DataSet Query(string code, string type)
        {
            try
            {
                // The always-true 1=1 lets each optional filter be appended with a leading AND,
                // whether or not another filter came first.
                string strSql = "SELECT * FROM CONTROLLER_REGISTER  WHERE 1=1 ";
                List<SqlParameter> parameters = new List<SqlParameter>();
                if (!type.Equals(""))
                {
                    strSql = strSql + " AND CR_STATE=@state";
                    parameters.Add(new SqlParameter("@state", type));
                }
                if (!code.Equals(""))
                {
                    strSql = strSql + " AND CR_CODE=@code";
                    parameters.Add(new SqlParameter("@code", code));
                }
                return SqlHelper.ExecuteDataset(_connstring, CommandType.Text, strSql, parameters.ToArray());
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public static int Insert(string code, string name, string para, string state, string memo)
        {
            try
            {
                // No column list is given, so the five values are placed by position. The table's
                // columns must therefore be code, name, parameter, state and remark, in that
                // order.
                string strSql = "INSERT INTO CONTROLLER_REGISTER VALUES(@code,@name,@para,@state,@memo)";
                // Null arguments are sent as DBNull, so the column receives SQL NULL.
                return SqlHelper.ExecuteNonQuery(_connstring, CommandType.Text, strSql,
                    new SqlParameter("@code", (object) code ?? DBNull.Value),
                    new SqlParameter("@name", (object) name ?? DBNull.Value),
                    new SqlParameter("@para", (object) para ?? DBNull.Value),
                    new SqlParameter("@state", (object) state ?? DBNull.Value),
                    new SqlParameter("@memo", (object) memo ?? DBNull.Value));
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Reports whether at least one controller row has this code, by filling a DataSet and
        /// counting the rows in its first table.
        /// </summary>
        public static bool IsExist(string code)
        {
            SqlConnection connection = null;
            try
            {
                string strSql = "SELECT * FROM CONTROLLER_REGISTER WHERE CR_CODE=@code";
                DataSet dataSet = new DataSet();
                connection = new SqlConnection(_connstring);
                connection.Open();
                SqlDataAdapter adapter = new SqlDataAdapter(strSql, connection);
                adapter.SelectCommand.Parameters.AddWithValue("@code", (object) code ?? DBNull.Value);
                adapter.Fill(dataSet);
                if (dataSet.Tables[0].Rows.Count > 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {
                // Closes the connection only if Open succeeded.
                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Returns true when any subcontroller row points at this controller code, and the manager
        /// form uses this to refuse deletion. A null DataSet or null first table counts as unused.
        /// </summary>
        public static bool IsUsedController(string code)
        {
            try
            {
                string strSql = "select * from SUBCONTROLLER_REGISTER where SCR_CR_CODE = @code";
                DataSet set = SqlHelper.ExecuteDataset(_connstring, CommandType.Text, strSql, new SqlParameter("@code", (object) code ?? DBNull.Value));
                if ((set != null) && (set.Tables[0] != null))
                {
                    if (set.Tables[0].Rows.Count > 0)
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public static int Update(string code, string name, string para, string state, string memo)
        {
            try
            {
                // CR_CODE is both the key matched and a column set to the same value, so the code
                // itself never changes. Zero is returned when no row has that code.
                string strSql = "UPDATE CONTROLLER_REGISTER SET CR_CODE=@code, CR_NAME=@name, CR_COMM_PARAM=@para, CR_STATE=@state, CR_REMARK=@memo WHERE CR_CODE=@code";
                return SqlHelper.ExecuteNonQuery(_connstring, CommandType.Text, strSql,
                    new SqlParameter("@code", (object) code ?? DBNull.Value),
                    new SqlParameter("@name", (object) name ?? DBNull.Value),
                    new SqlParameter("@para", (object) para ?? DBNull.Value),
                    new SqlParameter("@state", (object) state ?? DBNull.Value),
                    new SqlParameter("@memo", (object) memo ?? DBNull.Value));
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public static int Delete(string code)
        {
            try
            {
                // Subcontroller rows are removed first so that no rows are left referencing the
                // deleted controller. The two statements run separately, not in one transaction.
                string strSql = "DELETE FROM SUBCONTROLLER_REGISTER WHERE SCR_CR_CODE=@code";
                SqlHelper.ExecuteNonQuery(_connstring, CommandType.Text, strSql, new SqlParameter("@code", (object) code ?? DBNull.Value));
                strSql = "DELETE FROM CONTROLLER_REGISTER WHERE CR_CODE=@code";
                // Only the row count of the controller delete is returned.
                return SqlHelper.ExecuteNonQuery(_connstring, CommandType.Text, strSql, new SqlParameter("@code", (object) code ?? DBNull.Value));
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }
    }
}
