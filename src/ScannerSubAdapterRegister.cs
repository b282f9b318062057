/*
 * Reads and writes rows of the CL_SUB_ADAPTER_INFO table, mapping each row to and from a
 * PalletSubCollector model. Every method builds one parameterized statement, or two checks and
 * then a delete, and hands it to SqlHelper along with the single connection built in the
 * constructor. Add, Update and Delete return or discard the affected-row count. GetModel returns
 * null when no row matches. The two GetList overloads return the raw DataSet instead of models.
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
    /// 数据访问类:CL_SUB_ADAPTER_INFO（扫描器适配器的检测天线）
    /// </summary>
    public class ScannerSubAdapterRegister
    {
        /// <summary>
        /// The one connection shared by every method. No method here opens or closes it; it is only
        /// passed to SqlHelper with each statement.
        /// </summary>
        private SqlConnection con;

        public ScannerSubAdapterRegister(string strCon)
        {
            con = new SqlConnection(strCon);
        }

        /// <summary>
        /// 是否存在该天线编号
        /// </summary>
        public bool Exists(string code)
        {
            // The whole row is selected only to count the matches. Any number of rows with this
            // code, duplicates included, gives true.
            string strSql = "select * from CL_SUB_ADAPTER_INFO where SAI_CODE=@SAI_CODE";
            SqlParameter[] parameters = {
					new SqlParameter("@SAI_CODE", SqlDbType.VarChar,20)};
            // The parameter is declared as VarChar(20), and SqlParameter sends at most Size
            // characters. A longer code is therefore compared by its first 20 characters.
            parameters[0].Value = code;
            DataSet ds = SqlHelper.ExecuteDataset(con, CommandType.Text, strSql, parameters);
            return ds.Tables[0].Rows.Count > 0;
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(PalletSubCollector model)
        {
            StringBuilder strSql = new StringBuilder();
            // The insert names six columns. SAI_ID and SAI_USE_STATE are left to the table, so the
            // model's ID is ignored here.
            strSql.Append("insert into CL_SUB_ADAPTER_INFO(");
            strSql.Append("SAI_CODE,SAI_SUBCOLLECTER_NAME,SAI_COLLECTER_ID,SAI_STATE,SAI_MEMO,SAI_COMPO_INFO)");
            strSql.Append(" values (");
            strSql.Append("@SAI_CODE,@SAI_SUBCOLLECTER_NAME,@SAI_COLLECTER_ID,@SAI_STATE,@SAI_MEMO,@SAI_COMPO_INFO)");
            SqlParameter[] parameters = {
					new SqlParameter("@SAI_CODE", SqlDbType.VarChar,20),
					new SqlParameter("@SAI_SUBCOLLECTER_NAME", SqlDbType.VarChar,200),
					new SqlParameter("@SAI_COLLECTER_ID", SqlDbType.Int,4),
					new SqlParameter("@SAI_STATE", SqlDbType.Char,1),
					new SqlParameter("@SAI_MEMO", SqlDbType.VarChar,200),
					new SqlParameter("@SAI_COMPO_INFO", SqlDbType.VarChar,1000)};
            // Add does not call Exists first, so a code that is already stored is inserted again
            // unless the table rejects it.
            parameters[0].Value = model.Code;
            parameters[1].Value = model.SubCollecterName;
            parameters[2].Value = model.CollecterId;
            // The state is a single character. Delete reads '1' as enabled.
            parameters[3].Value = model.State;
            parameters[4].Value = model.Memo;
            parameters[5].Value = model.CompoInfo;

            return SqlHelper.ExecuteNonQuery(con, CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(PalletSubCollector model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update CL_SUB_ADAPTER_INFO set ");
            strSql.Append("SAI_CODE=@SAI_CODE,");
            strSql.Append("SAI_SUBCOLLECTER_NAME=@SAI_SUBCOLLECTER_NAME,");
            strSql.Append("SAI_COLLECTER_ID=@SAI_COLLECTER_ID,");
            strSql.Append("SAI_STATE=@SAI_STATE,");
            strSql.Append("SAI_MEMO=@SAI_MEMO,");
            strSql.Append("SAI_COMPO_INFO=@SAI_COMPO_INFO");
            // The row is found by SAI_ID, and all six columns are rewritten, SAI_CODE included.
            // SAI_USE_STATE is not touched. An ID that matches no row gives 0.
            strSql.Append(" where SAI_ID=@SAI_ID");
            SqlParameter[] parameters = {
					new SqlParameter("@SAI_CODE", SqlDbType.VarChar,20),
					new SqlParameter("@SAI_SUBCOLLECTER_NAME", SqlDbType.VarChar,200),
					new SqlParameter("@SAI_COLLECTER_ID", SqlDbType.Int,4),
					new SqlParameter("@SAI_STATE", SqlDbType.Char,1),
					new SqlParameter("@SAI_MEMO", SqlDbType.VarChar,200),
					new SqlParameter("@SAI_COMPO_INFO", SqlDbType.VarChar,1000),
					new SqlParameter("@SAI_ID", SqlDbType.Int,4)};
            parameters[0].Value = model.Code;
            parameters[1].Value = model.SubCollecterName;
            parameters[2].Value = model.CollecterId;
            parameters[3].Value = model.State;
            parameters[4].Value = model.Memo;
            parameters[5].Value = model.CompoInfo;
            parameters[6].Value = model.ID;

            return SqlHelper.ExecuteNonQuery(con, CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除一条数据（启用的、使用中的不能删除）
        /// </summary>
        public void Delete(int id)
        {
            // This one array is reused by all three statements. That relies on each SqlHelper call
            // detaching the parameter from its command, because a SqlParameter can belong to only
            // one parameter collection at a time.
            SqlParameter[] parameters = {
					new SqlParameter("@SAI_ID", SqlDbType.Int,4)};
            parameters[0].Value = id;
            // The enabled check runs before the in-use check. A row that is both enabled and in
            // use therefore reports the enabled message.
            DataSet ds = SqlHelper.ExecuteDataset(con, CommandType.Text, "select * from CL_SUB_ADAPTER_INFO where SAI_ID=@SAI_ID and SAI_STATE='1'", parameters);
            if (ds.Tables[0].Rows.Count != 0)
            {
                throw new Exception("该设备为启用状态，无法删除！\r\n请先修改为停用状态！");
            }
            ds = SqlHelper.ExecuteDataset(con, CommandType.Text, "select * from CL_SUB_ADAPTER_INFO where SAI_ID=@SAI_ID and SAI_USE_STATE='1'", parameters);
            if (ds.Tables[0].Rows.Count != 0)
            {
                throw new Exception("该设备正在使用，无法删除！");
            }
            // An ID that matches no row passes both checks, and the delete then affects nothing,
            // without raising an error.
            SqlHelper.ExecuteNonQuery(con, CommandType.Text, "delete from CL_SUB_ADAPTER_INFO where SAI_ID=@SAI_ID", parameters);
        }

        /// <summary>
        /// 得到一个对象实体，不存在时返回 null
        /// </summary>
        public PalletSubCollector GetModel(int id)
        {
            string strSql = "select * from CL_SUB_ADAPTER_INFO where SAI_ID=@SAI_ID";
            SqlParameter[] parameters = {
					new SqlParameter("@SAI_ID", SqlDbType.Int,4)};
            parameters[0].Value = id;
            DataSet ds = SqlHelper.ExecuteDataset(con, CommandType.Text, strSql, parameters);
            if (ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            DataRow dr = ds.Tables[0].Rows[0];
            PalletSubCollector model = new PalletSubCollector();
            // ID is copied from the argument, not read from the row.
            model.ID = id;
            // A NULL column gives DBNull, whose ToString is "". Null text columns therefore come
            // back as empty strings, not null.
            model.Code = dr["SAI_CODE"].ToString();
            model.SubCollecterName = dr["SAI_SUBCOLLECTER_NAME"].ToString();
            // The same DBNull-to-"" rule lets a NULL SAI_COLLECTER_ID skip the parse, which leaves
            // CollecterId at the model's default.
            if (dr["SAI_COLLECTER_ID"].ToString() != "")
            {
                model.CollecterId = int.Parse(dr["SAI_COLLECTER_ID"].ToString());
            }
            model.State = dr["SAI_STATE"].ToString();
            model.CompoInfo = dr["SAI_COMPO_INFO"].ToString();
            model.Memo = dr["SAI_MEMO"].ToString();
            return model;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList()
        {
            // All rows and columns come back in the first table of the DataSet.
            string strSql = "select * FROM CL_SUB_ADAPTER_INFO";
            return SqlHelper.ExecuteDataset(con, CommandType.Text, strSql);
        }

        /// <summary>
        /// 获得数据列表，where 须带 where 关键字，如 " where SAI_COLLECTER_ID=1"
        /// </summary>
        public DataSet GetList(string where)
        {
            // The caller's text is placed after the table name and a space. An empty string gives
            // the same query as GetList().
            string strSql = "select * FROM CL_SUB_ADAPTER_INFO " + where;
            return SqlHelper.ExecuteDataset(con, CommandType.Text, strSql);
        }
    }
}
