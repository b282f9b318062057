/*
 * Stores, lists, edits and removes barcode scanner records in the PALLET_BARCODE_SCANER_INFO
 * table. Each static method builds its SQL as text, wraps every value in quotes after passing it
 * through Escape, and runs it through SqlServerHelper. No state is shared between calls. Insert
 * first checks that the code is new, and Delete first checks that the scanner is not marked in
 * use; each then runs its write as a separate statement.
 */
using System;
using System.Data;
using System.Text;
using Dorvilix.Commerce.Comlib;

namespace RFIDApplication.Common.Helper.ScannerManager.BusinessFacade
{
    /// <summary>
    /// 关系数据库的串口扫描器管理类
    /// </summary>
    class BusSerialScannerManager
    {
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string Escape(string value)
        {
            // Doubling each single quote lets the value sit inside a quoted SQL literal, so O'Neil
            // becomes O''Neil. A null value stays null, and C# concatenation then turns it into
            // empty text between the quotes.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 根据编号查询该节点的扫描器信息
        /// </summary> 
        public static DataSet Query(string code, string type)
        {
            string condition = "";
            // An empty code adds no code filter, so every scanner of the given type is returned.
            // The code must not be null, because Equals is called on it.
            if (!code.Equals(""))
            {
                condition = " AND BSI_CODE = '" + Escape(code) + "'";
            }

            // 获取扫描器信息
            StringBuilder builder = new StringBuilder();
            builder.Append("SELECT BSI_CODE , BSI_NAME , BSI_COMM_PARAM , BSI_STATE , BSI_MEMO FROM PALLET_BARCODE_SCANER_INFO")
                .Append(" WHERE BSI_TYPE = '" + Escape(type) + "'")
                .Append(condition);
            return SqlServerHelper.Query(builder.ToString());
        }

        /// <summary>
        /// 新增条码扫描器
        /// </summary> 
        public static void Insert(string code, string name, string type, string para, string state, string memo)
        {
            // 判断编号是否重复
            StringBuilder builder = new StringBuilder();
            builder.Append("SELECT * FROM PALLET_BARCODE_SCANER_INFO ")
                .Append("WHERE BSI_CODE = '" + Escape(code) + "'");
            DataSet data = SqlServerHelper.Query(builder.ToString());
            // Codes must be unique, so any matching row aborts the insert before anything is
            // written. The result is read from the first table of the returned DataSet.
            if (data.Tables[0].Rows.Count != 0)
            {
                 throw new Exception("编号重复！");
            }

            // 新增条码扫描器
            builder = new StringBuilder();
            builder.Append("INSERT INTO PALLET_BARCODE_SCANER_INFO ")
                .Append("(BSI_CODE , BSI_NAME , BSI_TYPE , BSI_COMM_PARAM , BSI_STATE , BSI_MEMO , BSI_USE_STATE) ")
                .Append("VALUES ")
                .Append("('" + Escape(code) + "','" + Escape(name) + "','" + Escape(type) + "','" + Escape(para) + "','" + Escape(state) + "','" + Escape(memo) + "','0')");
            SqlServerHelper.ExecuteNonQuery(builder.ToString());
        }

        /// <summary>
        /// 修改条码扫描器
        /// </summary> 
        public static void Modify(string code, string name, string para, string state, string memo)
        {
            // 修改扫描器
            StringBuilder builder = new StringBuilder();
            // BSI_TYPE and BSI_USE_STATE are never changed here, so a scanner keeps its type and
            // its in-use flag.
            builder.Append("UPDATE PALLET_BARCODE_SCANER_INFO SET ")
                .Append("BSI_NAME ='" + Escape(name) + "', BSI_COMM_PARAM ='" + Escape(para) +"', BSI_STATE ='" + Escape(state) +"', BSI_MEMO='" + Escape(memo) + "' ")
                .Append("WHERE BSI_CODE = '" + Escape(code) + "'");
            SqlServerHelper.ExecuteNonQuery(builder.ToString());
        }

        /// <summary>
        /// 修改模拟键盘条码扫描器
        /// </summary> 
        public static void ModifyKeyboard(string code, string name, string state, string memo)
        {
            // 修改扫描器
            StringBuilder builder = new StringBuilder();
            // Unlike Modify, this leaves BSI_COMM_PARAM as it was, since a scanner that emulates a
            // keyboard is updated without port settings.
            builder.Append("UPDATE PALLET_BARCODE_SCANER_INFO SET ")
                .Append("BSI_NAME ='" + Escape(name) + "', BSI_STATE ='" + Escape(state) +"', BSI_MEMO='" + Escape(memo) + "' ")
                .Append("WHERE BSI_CODE = '" + Escape(code) + "'");
            SqlServerHelper.ExecuteNonQuery(builder.ToString());
        }

        /// <summary>
        /// 删除条码扫描器
        /// </summary>
        public static void Delete(string code)
        {
            // 判断编号是否正在使用
            StringBuilder builder = new StringBuilder();
            builder.Append("SELECT * FROM PALLET_BARCODE_SCANER_INFO ")
                .Append("WHERE BSI_CODE = '" + Escape(code) + "' AND BSI_USE_STATE = '1' ");
            DataSet data = SqlServerHelper.Query(builder.ToString());
            // Only a row flagged '1' blocks deletion. A code with no row passes this check, and
            // the DELETE then removes nothing.
            if (data.Tables[0].Rows.Count != 0)
            {
                throw new Exception("该扫描器正在使用，无法删除！");
            }

            // 删除条码扫描器
            builder = new StringBuilder();
            builder.Append("DELETE FROM PALLET_BARCODE_SCANER_INFO ")
                .Append("WHERE BSI_CODE = '" + Escape(code) + "'");
            SqlServerHelper.ExecuteNonQuery(builder.ToString());
        }
    }
}
