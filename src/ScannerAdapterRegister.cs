/*
 * Reads and writes CL_SCANNER_ADAPTER_REG rows through SqlHelper on one SqlConnection, built from
 * the constructor's string and kept for the object's lifetime. Add and Update first look for
 * another row that shares the component code or the component name, and return -1 without writing
 * if one exists; otherwise they return what ExecuteNonQuery returns. Delete throws instead of
 * deleting when the row's SAG_USE_STATE is '1'. Field values come from a PalletCollector model.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Dorvilix.Commerce.Comlib;
using RFIDApplication.Common.Model;
namespace RFIDApplication.Common.Helper
{
    /// <summary>
    /// 数据访问类:RESOURCES_REGISTER
    /// </summary>
    public class ScannerAdapterRegister
    {
        /// <summary>
        /// One connection per instance, reused by every query this class issues.
        /// </summary>
        private SqlConnection con;
        /// <summary>
        /// Hidden so that every instance has a connection string.
        /// </summary>
        private ScannerAdapterRegister()
        {

        }
        public ScannerAdapterRegister(string strCon)
        {
            // Creating the connection does not open it.
            con = new SqlConnection(strCon);
        }


        #region  BasicMethod
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists()
        {
            // With no WHERE clause, the answer concerns the table as a whole, not any particular
            // record.
            string strSql = "select * from CL_SCANNER_ADAPTER_REG";
            object result = SqlHelper.ExecuteScalar(con, CommandType.Text, strSql);
            if (result != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(PalletCollector model)
        {
            StringBuilder strSql = new StringBuilder();
            // A clash on either the code or the name blocks the insert, even when the other value
            // differs.
            strSql.Append("SELECT * FROM CL_SCANNER_ADAPTER_REG WHERE SAG_COMPO_CODE=@SAG_COMPO_CODE OR SAG_COMPO_NAME=@SAG_COMPO_NAME");
            SqlParameter[] checkParameters = {
					new SqlParameter("@SAG_COMPO_CODE", SqlDbType.VarChar,20),
					new SqlParameter("@SAG_COMPO_NAME", SqlDbType.VarChar,200)		};
            checkParameters[0].Value = model.CompoCode;
            checkParameters[1].Value = model.CompoName;
            DataSet ds = SqlHelper.ExecuteDataset(con, CommandType.Text, strSql.ToString(), checkParameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // -1 tells callers a duplicate was found, kept distinct from an affected-row
                // count.
                return -1;
            }

            strSql = new StringBuilder();
            strSql.Append("insert into CL_SCANNER_ADAPTER_REG(");
            strSql.Append("SAG_COMPO_CODE,SAG_COMPO_NAME,SAG_COMPO_DLLNAME,SAG_DEVICE_FULLCLASSNAME,SAG_COMPONENT_INFO,SAG_MEMO,SAG_COMPO_CONTROL_DLLNAME,SAG_DEVICE_CONTROL_FULLCLASSNAME,SAG_STATE)");
            strSql.Append(" values (");
            strSql.Append("@SAG_COMPO_CODE,@SAG_COMPO_NAME,@SAG_COMPO_DLLNAME,@SAG_DEVICE_FULLCLASSNAME,@SAG_COMPONENT_INFO,@SAG_MEMO,@SAG_COMPO_CONTROL_DLLNAME,@SAG_DEVICE_CONTROL_FULLCLASSNAME,@SAG_STATE)");
            // Declared sizes are code 20, name 200, info 1000, memo 255 and state a single
            // character; longer strings are cut to these lengths when sent.
            SqlParameter[] parameters = {
					new SqlParameter("@SAG_COMPO_CODE", SqlDbType.VarChar,20),
					new SqlParameter("@SAG_COMPO_NAME", SqlDbType.VarChar,200),
					new SqlParameter("@SAG_COMPO_DLLNAME", SqlDbType.VarChar,200),
					new SqlParameter("@SAG_DEVICE_FULLCLASSNAME", SqlDbType.VarChar,200),
					new SqlParameter("@SAG_COMPONENT_INFO", SqlDbType.VarChar,1000),
					new SqlParameter("@SAG_MEMO", SqlDbType.VarChar,255),
					new SqlParameter("@SAG_COMPO_CONTROL_DLLNAME", SqlDbType.VarChar,200),
					new SqlParameter("@SAG_DEVICE_CONTROL_FULLCLASSNAME", SqlDbType.VarChar,200),
					new SqlParameter("@SAG_STATE", SqlDbType.Char,1)};
            // Values are assigned by array index, so each index must stay aligned with its
            // parameter name when columns are added.
            parameters[0].Value = model.CompoCode;
            parameters[1].Value = model.CompoName;
            parameters[2].Value = model.CompoDllName;
            parameters[3].Value = model.DeviceFullClassName;
            parameters[4].Value = model.CompoInfo;
            parameters[5].Value = model.Memo;
            parameters[6].Value = model.CompoControlDllName;
            parameters[7].Value = model.DeviceControlFullClassName;
            parameters[8].Value = model.State;

            return SqlHelper.ExecuteNonQuery(con, CommandType.Text, strSql.ToString(), parameters);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(PalletCollector model)
        {
            StringBuilder strSql = new StringBuilder();
            // Excluding the row's own SAG_ID lets an update keep its current code and name while
            // still rejecting values held by any other row.
            strSql.Append("SELECT * FROM CL_SCANNER_ADAPTER_REG WHERE SAG_ID !=@SAG_ID AND (SAG_COMPO_CODE=@SAG_COMPO_CODE OR SAG_COMPO_NAME=@SAG_COMPO_NAME)");
            SqlParameter[] checkParameters = {
					new SqlParameter("@SAG_COMPO_CODE", SqlDbType.VarChar,20),
					new SqlParameter("@SAG_COMPO_NAME", SqlDbType.VarChar,200),
					new SqlParameter("@SAG_ID", SqlDbType.BigInt,8)		};
            checkParameters[0].Value = model.CompoCode;
            checkParameters[1].Value = model.CompoName;
            // model.ID identifies the row here and again in the WHERE clause of the update.
            checkParameters[2].Value = model.ID;
            DataSet ds = SqlHelper.ExecuteDataset(con, CommandType.Text, strSql.ToString(), checkParameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return -1;
            }
            strSql = new StringBuilder();
            strSql.Append("update CL_SCANNER_ADAPTER_REG set ");
            strSql.Append("SAG_COMPO_CODE=@SAG_COMPO_CODE,");
            strSql.Append("SAG_COMPO_NAME=@SAG_COMPO_NAME,");
            strSql.Append("SAG_COMPO_DLLNAME=@SAG_COMPO_DLLNAME,");
            strSql.Append("SAG_DEVICE_FULLCLASSNAME=@SAG_DEVICE_FULLCLASSNAME,");
            strSql.Append("SAG_COMPONENT_INFO=@SAG_COMPONENT_INFO,");
            strSql.Append("SAG_MEMO=@SAG_MEMO,");
            strSql.Append("SAG_COMPO_CONTROL_DLLNAME=@SAG_COMPO_CONTROL_DLLNAME,");
            strSql.Append("SAG_DEVICE_CONTROL_FULLCLASSNAME=@SAG_DEVICE_CONTROL_FULLCLASSNAME,");
            strSql.Append("SAG_STATE=@SAG_STATE ");
            // If no row has this SAG_ID, the update changes nothing and this method raises no
            // exception.
            strSql.Append(" where SAG_ID=@SAG_ID");
            SqlParameter[] parameters = {
					new SqlParameter("@SAG_COMPO_CODE", SqlDbType.VarChar,20),
					new SqlParameter("@SAG_COMPO_NAME", SqlDbType.VarChar,200),
					new SqlParameter("@SAG_COMPO_DLLNAME", SqlDbType.VarChar,200),
					new SqlParameter("@SAG_DEVICE_FULLCLASSNAME", SqlDbType.VarChar,200),
					new SqlParameter("@SAG_COMPONENT_INFO", SqlDbType.VarChar,1000),
					new SqlParameter("@SAG_MEMO", SqlDbType.VarChar,255),
					new SqlParameter("@SAG_COMPO_CONTROL_DLLNAME", SqlDbType.VarChar,200),
					new SqlParameter("@SAG_DEVICE_CONTROL_FULLCLASSNAME", SqlDbType.VarChar,200),
					new SqlParameter("@SAG_STATE", SqlDbType.Char,1),
					new SqlParameter("@SAG_ID", SqlDbType.BigInt,8)};
            parameters[0].Value = model.CompoCode;
            parameters[1].Value = model.CompoName;
            parameters[2].Value = model.CompoDllName;
            parameters[3].Value = model.DeviceFullClassName;
            parameters[4].Value = model.CompoInfo;
            parameters[5].Value = model.Memo;
            parameters[6].Value = model.CompoControlDllName;
            parameters[7].Value = model.DeviceControlFullClassName;
            parameters[8].Value = model.State;
            parameters[9].Value = model.ID;

            return SqlHelper.ExecuteNonQuery(con, CommandType.Text, strSql.ToString(), parameters);
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(int id)
        {
            // id is an int, so its text is only digits and an optional sign.
            string strSql = string.Format("SELECT * FROM CL_SCANNER_ADAPTER_REG where SAG_ID={0} AND SAG_USE_STATE = '1'", id.ToString());
            DataSet ds = SqlHelper.ExecuteDataset(con, CommandType.Text, strSql);
            // Any row with this ID that is marked in use ('1') stops the delete.
            if (ds.Tables[0].Rows.Count != 0)
            {
                // Nothing is deleted in this case; the message becomes the exception text.
                throw new Exception("该设备正在使用，无法删除！");
            }
            else
            {
                // An ID with no row also reaches this delete, which then removes nothing and
                // raises no error.
                strSql = "delete from CL_SCANNER_ADAPTER_REG where SAG_ID=" + id.ToString();
                SqlHelper.ExecuteNonQuery(con, CommandType.Text, strSql);
            }
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList()
        {
            string strSql = "select * FROM CL_SCANNER_ADAPTER_REG ";
            return SqlHelper.ExecuteDataset(con, CommandType.Text, strSql);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string where)
        {
            // where is appended verbatim after the table name, so it must be a full clause such as
            // a where or order by; an empty string gives the same rows as GetList().
            string strSql = "select * FROM CL_SCANNER_ADAPTER_REG " + where;
            return SqlHelper.ExecuteDataset(con, CommandType.Text, strSql);
        }
        #endregion  BasicMethod
    }
}
