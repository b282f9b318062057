/*
 * Data access for the CL_SUB_COLTER_INFO table. Each method builds a SQL statement, hands it with
 * its parameters to SqlHelper, and then either returns the affected row count or reads the
 * resulting DataSet. Every call runs on the one SqlConnection that the public constructor creates
 * from a connection string; the private parameterless constructor keeps instances from being built
 * without it. Update, delete and lookup find rows by SCI_ID, while the existence check uses
 * SCI_CODE. SCI_STATE and SCI_USE_STATE with value '1' block deletion.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Dorvilix.Commerce.Comlib;
using RFIDApplication.Common.Model;

namespace RFIDApplication.Common.Helper
{
    public class PalletSubColletorRegister
    {
        private PalletSubColletorRegister() { }
        SqlConnection con;

        public PalletSubColletorRegister(string strCon)
        {
            con = new SqlConnection(strCon);
        }

        /// <summary>
        /// Returns true when at least one row has the given SCI_CODE. A null code is sent as an
        /// empty string, so it matches only rows whose code is empty.
        /// </summary>
        public bool Exists(string code)
        {
            string strSql = "select * from CL_SUB_COLTER_INFO where SCI_CODE=@SCI_CODE";
            SqlParameter[] parameters = {
					new SqlParameter("@SCI_CODE", SqlDbType.VarChar)};
            parameters[0].Value = code ?? "";
            DataSet ds = SqlHelper.ExecuteDataset(con, CommandType.Text, strSql, parameters);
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
        /// Inserts one row and returns the row count from ExecuteNonQuery. SCI_ID and SCI_USE_STATE
        /// are not part of the insert.
        /// </summary>
        public int  Add(PalletSubCollector model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into CL_SUB_COLTER_INFO(");
            strSql.Append("SCI_CODE,SCI_SUB_COLTER_NAME,SCI_COLTER_ID,SCI_STATE,SCI_MEMO,SCI_COMPO_INFO)");
            strSql.Append(" values (");
            strSql.Append("@SCI_CODE,@SCI_SUB_COLTER_NAME,@SCI_COLTER_ID,@SCI_STATE,@SCI_MEMO,@SCI_COMPO_INFO)");
            SqlParameter[] parameters = {
					new SqlParameter("@SCI_CODE", SqlDbType.VarChar,20),
					new SqlParameter("@SCI_SUB_COLTER_NAME", SqlDbType.VarChar,200),
					new SqlParameter("@SCI_COLTER_ID", SqlDbType.BigInt,8),
					new SqlParameter("@SCI_STATE", SqlDbType.Char,1),
					new SqlParameter("@SCI_MEMO", SqlDbType.VarChar,200),
                    new SqlParameter("@SCI_COMPO_INFO", SqlDbType.VarChar,1000)};
            parameters[0].Value = model.Code;
            parameters[1].Value = model.SubCollecterName;
            parameters[2].Value = model.CollecterId;
            parameters[3].Value = model.State;
            parameters[4].Value = model.Memo;
            parameters[5].Value = model.CompoInfo;

            return SqlHelper.ExecuteNonQuery(con, CommandType.Text, strSql.ToString(), parameters);
        }

        public int Update(PalletSubCollector model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update CL_SUB_COLTER_INFO set ");
            strSql.Append("SCI_CODE=@SCI_CODE,");
            strSql.Append("SCI_SUB_COLTER_NAME=@SCI_SUB_COLTER_NAME,");
            strSql.Append("SCI_COLTER_ID=@SCI_COLTER_ID,");
            strSql.Append("SCI_STATE=@SCI_STATE,");
            strSql.Append("SCI_COMPO_INFO=@SCI_COMPO_INFO,");
            strSql.Append("SCI_MEMO=@SCI_MEMO");
            // Rows are matched on SCI_ID, so SCI_CODE itself can be changed. An ID with no row
            // updates nothing and returns 0.
            strSql.Append(" where SCI_ID=@SCI_ID");
            // The array order differs from Add: here index 4 is SCI_COMPO_INFO and index 5 is
            // SCI_MEMO, and the assignments below follow that order. Keep the indexes and
            // parameters in step when editing.
            SqlParameter[] parameters = {
					new SqlParameter("@SCI_CODE", SqlDbType.VarChar,20),
					new SqlParameter("@SCI_SUB_COLTER_NAME", SqlDbType.VarChar,200),
					new SqlParameter("@SCI_COLTER_ID", SqlDbType.BigInt,8),
					new SqlParameter("@SCI_STATE", SqlDbType.Char,1),
                    new SqlParameter("@SCI_COMPO_INFO", SqlDbType.VarChar,1000),
					new SqlParameter("@SCI_MEMO", SqlDbType.VarChar,200),
					new SqlParameter("@SCI_ID", SqlDbType.BigInt,8)};
            parameters[0].Value = model.Code;
            parameters[1].Value = model.SubCollecterName;
            parameters[2].Value = model.CollecterId;
            parameters[3].Value = model.State;
            parameters[4].Value = model.CompoInfo;
            parameters[5].Value = model.Memo;
            parameters[6].Value = model.ID;


            return SqlHelper.ExecuteNonQuery(con, CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// Deletion is refused with an exception when the row is enabled (SCI_STATE '1') or in use
        /// (SCI_USE_STATE '1'). Each check is its own query, run before the delete. If no row has
        /// this ID, both checks pass and the delete affects nothing without raising an error.
        /// </summary>
        public void Delete(int ID)
        {
            // 启用的不能删除
            string strSql = string.Format("SELECT * FROM CL_SUB_COLTER_INFO where SCI_ID={0} AND SCI_STATE='1'", ID.ToString());
            DataSet ds = SqlHelper.ExecuteDataset(con, CommandType.Text, strSql);
            if (ds.Tables[0].Rows.Count != 0)
            {
                throw new Exception("该设备为启用状态，无法删除！\r\n请先修改为停用状态！");
            }


            // 使用中的不能删除
            strSql = string.Format("SELECT * FROM CL_SUB_COLTER_INFO where SCI_ID={0} AND SCI_USE_STATE = '1'", ID.ToString());
            ds = SqlHelper.ExecuteDataset(con, CommandType.Text, strSql);
            if (ds.Tables[0].Rows.Count != 0)
            {
                throw new Exception("该设备正在使用，无法删除！");
            }

            // 可以删除
            StringBuilder deleteSql = new StringBuilder();
            deleteSql.Append("delete CL_SUB_COLTER_INFO ");
            deleteSql.Append(" where SCI_ID=@SCI_ID");
            SqlParameter[] parameters = {
					new SqlParameter("@SCI_ID", SqlDbType.Int,8)};
            parameters[0].Value = ID;

            SqlHelper.ExecuteNonQuery(con, CommandType.Text, deleteSql.ToString(), parameters);
        }

        public PalletSubCollector GetModel(int ID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from CL_SUB_COLTER_INFO ");
            strSql.Append(" where SCI_ID=@SCI_ID");

            SqlParameter[] parameters = {
					new SqlParameter("@SCI_ID", SqlDbType.Int,4)
			};
            parameters[0].Value = ID;

            PalletSubCollector model = new PalletSubCollector();
            DataSet ds = SqlHelper.ExecuteDataset(con, CommandType.Text, strSql.ToString(), parameters);
            // The model's ID is filled before the row check. When no row matches, the method
            // returns null rather than this partly filled object.
            model.ID = ID;
            if (ds.Tables[0].Rows.Count > 0)
            {
                model.Code = ds.Tables[0].Rows[0]["SCI_CODE"].ToString();
                model.SubCollecterName = ds.Tables[0].Rows[0]["SCI_SUB_COLTER_NAME"].ToString();
                // A NULL SCI_COLTER_ID reads as an empty string, so CollecterId keeps its default.
                // Otherwise the text goes through int.Parse, which throws OverflowException for
                // values beyond the int range.
                if (ds.Tables[0].Rows[0]["SCI_COLTER_ID"].ToString() != "")
                {
                    model.CollecterId = int.Parse(ds.Tables[0].Rows[0]["SCI_COLTER_ID"].ToString());
                }
                model.State = ds.Tables[0].Rows[0]["SCI_STATE"].ToString();
                model.CompoInfo = ds.Tables[0].Rows[0]["SCI_COMPO_INFO"].ToString();
                model.UseState = ds.Tables[0].Rows[0]["SCI_USE_STATE"].ToString();
                model.Memo = ds.Tables[0].Rows[0]["SCI_MEMO"].ToString();
                return model;
            }
            else
            {
                return null;
            }
        }

        public DataSet GetList()
        {
            string strSql = "select * FROM CL_SUB_COLTER_INFO";
            return SqlHelper.ExecuteDataset(con, CommandType.Text, strSql);
        }

        /// <summary>
        /// The argument is appended verbatim after the table name, so it must carry its own
        /// keyword, for example "where SCI_STATE='1'". An empty string returns the whole table.
        /// </summary>
        public DataSet GetList(string where)
        {
            string strSql = "select * FROM CL_SUB_COLTER_INFO " + where;
            return SqlHelper.ExecuteDataset(con, CommandType.Text, strSql);
        }

        public string GetSubDeviceCode()
        {
            // Returns the SCI_CODE of one enabled row. There is no ORDER BY, so the database
            // decides which enabled row is picked. An empty string means no enabled row exists.
            string strSql = "select top 1 * from CL_SUB_COLTER_INFO where SCI_STATE=1";
            DataSet ds = SqlHelper.ExecuteDataset(con, CommandType.Text, strSql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0]["SCI_CODE"].ToString();
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
