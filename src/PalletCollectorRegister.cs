/*
 * Reads and writes rows of the CL_PALLET_COLTER_INFO table through SqlHelper, using one
 * SqlConnection built from the connection string passed to the constructor. Add and Update copy a
 * PalletCollector model's properties into typed parameters in column order, and Update finds the
 * row by PCI_ID. Delete first checks whether the row is marked in use and throws instead of
 * deleting when it is. The Exists overloads report whether rows are present, and GetList returns
 * whole DataSets, optionally filtered by a where clause the caller writes.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Dorvilix.Commerce.Comlib;
using RFIDApplication.Common.Model;

namespace RFIDApplication.Common.Helper
{
    /// <summary>
    /// 数据访问类:PalletCollectorRegister
    /// </summary>
    public class PalletCollectorRegister
    {
        /// <summary>
        /// One connection, built from the string given to the public constructor, is passed to
        /// every SqlHelper call in this class.
        /// </summary>
        private SqlConnection con;
        /// <summary>
        /// Private so that no instance can exist without a connection.
        /// </summary>
        private PalletCollectorRegister()
        { }
        public PalletCollectorRegister(string strCon)
        {
            con = new SqlConnection(strCon);
        }
        #region  BasicMethod

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists()
        {
            string strSql = "select * from CL_PALLET_COLTER_INFO";
            // This tests whether the table holds any row at all, not a particular record. The
            // scalar result is the first column of the first row, so an empty table has nothing to
            // return and the method gives false.
            object result = SqlHelper.ExecuteScalar(con,CommandType.Text, strSql);

            if (result != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public bool Exists(string code)
        {
            string strSql = "select * from CL_PALLET_COLTER_INFO where PCI_COMPO_CODE=@PCI_COMPO_CODE";
            SqlParameter parameter = new SqlParameter("@PCI_COMPO_CODE", SqlDbType.VarChar, 200);
            // A null code is sent as DBNull, and under default SQL null comparison PCI_COMPO_CODE
            // = NULL matches no row, so Exists(null) returns false.
            parameter.Value = (object)code ?? DBNull.Value;
            DataSet ds = SqlHelper.ExecuteDataset(con, CommandType.Text, strSql, new SqlParameter[] { parameter });
            // Every matching row is loaded only to be counted, so one match and several duplicates
            // of a code both give true.
            if (ds.Tables[0].Rows.Count > 0)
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
            strSql.Append("insert into CL_PALLET_COLTER_INFO(");
            strSql.Append("PCI_COMPO_CODE,PCI_COMPO_NAME,PCI_COMPO_DLLNAME,PCI_DEVICE_FULLCLASSNAME,PCI_COMPO_INFO,PCI_COMPO_CONTROL_DLLNAME,PCI_DEVICE_CONTROL_FULLCLASSNAME,PCI_STATE,PCI_MEMO)");
            strSql.Append(" values (");
            strSql.Append("@PCI_COMPO_CODE,@PCI_COMPO_NAME,@PCI_COMPO_DLLNAME,@PCI_DEVICE_FULLCLASSNAME,@PCI_COMPO_INFO,@PCI_COMPO_CONTROL_DLLNAME,@PCI_DEVICE_CONTROL_FULLCLASSNAME,@PCI_STATE,@PCI_MEMO)");
            // Positions 0 to 8 line up with the column list and VALUES list above, so adding or
            // reordering a column means changing all three together. PCI_ID and PCI_USE_STATE are
            // not written here.
            SqlParameter[] parameters = {
					new SqlParameter("@PCI_COMPO_CODE", SqlDbType.VarChar,200),
					new SqlParameter("@PCI_COMPO_NAME", SqlDbType.VarChar,200),
					new SqlParameter("@PCI_COMPO_DLLNAME", SqlDbType.VarChar,200),
					new SqlParameter("@PCI_DEVICE_FULLCLASSNAME", SqlDbType.VarChar,200),
					new SqlParameter("@PCI_COMPO_INFO", SqlDbType.VarChar,1000),
					new SqlParameter("@PCI_COMPO_CONTROL_DLLNAME", SqlDbType.VarChar,200),
					new SqlParameter("@PCI_DEVICE_CONTROL_FULLCLASSNAME", SqlDbType.VarChar,200),
					new SqlParameter("@PCI_STATE", SqlDbType.Char,1),
					new SqlParameter("@PCI_MEMO", SqlDbType.VarChar,255)};
            parameters[0].Value = model.CompoCode;
            parameters[1].Value = model.CompoName;
            parameters[2].Value = model.CompoDllName;
            parameters[3].Value = model.DeviceFullClassName;
            parameters[4].Value = model.CompoInfo;
            parameters[5].Value = model.CompoControlDllName;
            parameters[6].Value = model.DeviceControlFullClassName;
            parameters[7].Value = model.State;
            parameters[8].Value = model.Memo;

            // Returns the affected-row count reported by SqlHelper.ExecuteNonQuery.
            return SqlHelper.ExecuteNonQuery(con, CommandType.Text, strSql.ToString(), parameters);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(PalletCollector model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update CL_PALLET_COLTER_INFO set ");
            strSql.Append("PCI_COMPO_CODE=@PCI_COMPO_CODE,");
            strSql.Append("PCI_COMPO_NAME=@PCI_COMPO_NAME,");
            strSql.Append("PCI_COMPO_DLLNAME=@PCI_COMPO_DLLNAME,");
            strSql.Append("PCI_DEVICE_FULLCLASSNAME=@PCI_DEVICE_FULLCLASSNAME,");
            strSql.Append("PCI_COMPO_INFO=@PCI_COMPO_INFO,");
            strSql.Append("PCI_COMPO_CONTROL_DLLNAME=@PCI_COMPO_CONTROL_DLLNAME,");
            strSql.Append("PCI_DEVICE_CONTROL_FULLCLASSNAME=@PCI_DEVICE_CONTROL_FULLCLASSNAME,");
            strSql.Append("PCI_STATE=@PCI_STATE,");
            strSql.Append("PCI_MEMO=@PCI_MEMO");
            // All nine data columns, PCI_COMPO_CODE included, are overwritten on the row chosen by
            // PCI_ID. An ID with no row updates nothing, and the returned count is 0.
            strSql.Append(" where PCI_ID=@PCI_ID");
            SqlParameter[] parameters = {
					new SqlParameter("@PCI_COMPO_CODE", SqlDbType.VarChar,200),
					new SqlParameter("@PCI_COMPO_NAME", SqlDbType.VarChar,200),
					new SqlParameter("@PCI_COMPO_DLLNAME", SqlDbType.VarChar,200),
					new SqlParameter("@PCI_DEVICE_FULLCLASSNAME", SqlDbType.VarChar,200),
					new SqlParameter("@PCI_COMPO_INFO", SqlDbType.VarChar,1000),
					new SqlParameter("@PCI_COMPO_CONTROL_DLLNAME", SqlDbType.VarChar,200),
					new SqlParameter("@PCI_DEVICE_CONTROL_FULLCLASSNAME", SqlDbType.VarChar,200),
					new SqlParameter("@PCI_STATE", SqlDbType.Char,1),
					new SqlParameter("@PCI_MEMO", SqlDbType.VarChar,255),
					new SqlParameter("@PCI_ID", SqlDbType.BigInt,8)};
            parameters[0].Value = model.CompoCode;
            parameters[1].Value = model.CompoName;
            parameters[2].Value = model.CompoDllName;
            parameters[3].Value = model.DeviceFullClassName;
            parameters[4].Value = model.CompoInfo;
            parameters[5].Value = model.CompoControlDllName;
            parameters[6].Value = model.DeviceControlFullClassName;
            parameters[7].Value = model.State;
            parameters[8].Value = model.Memo;
            // model.ID fills the last parameter, @PCI_ID, which is the only one used in the WHERE
            // clause.
            parameters[9].Value = model.ID;

            return SqlHelper.ExecuteNonQuery(con, CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(int id)
        {
          
            // id is an int, so the formatted SQL can only contain digits and a sign.
            // PCI_USE_STATE '1' marks a component in use.
            string checksql = string.Format("SELECT * FROM CL_PALLET_COLTER_INFO where PCI_ID={0} AND PCI_USE_STATE = '1'", id.ToString());
            // The in-use flag is checked first, and the delete below runs only when no row for
            // this id has PCI_USE_STATE '1'.
            DataSet ds = SqlHelper.ExecuteDataset(con, CommandType.Text, checksql);
            if (ds.Tables[0].Rows.Count != 0)
            {
                // Throws with a message saying the device is in use and cannot be deleted, leaving
                // the row in place.
                throw new Exception("该设备正在使用，无法删除！");
            }
            // An id with no matching row simply deletes nothing, and no count is returned to the
            // caller.
            string sql = "delete from CL_PALLET_COLTER_INFO where PCI_ID=" + id.ToString();
            SqlHelper.ExecuteNonQuery(con, CommandType.Text, sql);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList()
        {
            // Every row and column of the table comes back in the DataSet's first table.
            string sql = "select * FROM CL_PALLET_COLTER_INFO ";
            return SqlHelper.ExecuteDataset(con, CommandType.Text, sql);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string where)
        {
            // The where text is appended verbatim after a space, so the caller supplies the whole
            // clause including its keyword, e.g. "where PCI_STATE='1'". An empty string gives the
            // same result as GetList().
            string sql = "select * FROM CL_PALLET_COLTER_INFO "+where;
            return SqlHelper.ExecuteDataset(con, CommandType.Text, sql);
        }
        #endregion  BasicMethod
    }
}
