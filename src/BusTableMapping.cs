/*
 * Holds a code-to-name lookup in a DataSet for drop-down lists. The constructor chosen decides how
 * it is built: an empty CODE/NAME table the caller fills, a two-column query of any table, or the
 * distinct values of a single column. Data returns the same DataSet instance that was built.
 */
using System.Data;

namespace RFIDApplication.Common.Helper
{
    /// <summary>
    /// 代码与名称对照表，供下拉列表显示用
    /// </summary>
    public class BusTableMapping
    {
        private DataSet _data;

        /// <summary>
        /// 固定列表：一个表，两列（代码，名称），行由调用者添加
        /// </summary>
        public BusTableMapping()
        {
            _data = new DataSet();
            // The table is named Table1 and starts with no rows; callers add (code, name) pairs to
            // Data.Tables[0].
            DataTable table = _data.Tables.Add("Table1");
            table.Columns.Add("CODE", typeof(string));
            table.Columns.Add("NAME", typeof(string));
        }

        /// <summary>
        /// 从数据库表中读取代码列和名称列
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="codeColumn">代码列</param>
        /// <param name="nameColumn">名称列</param>
        public BusTableMapping(string tableName, string codeColumn, string nameColumn)
        {
            // The result columns keep the names passed in codeColumn and nameColumn, not CODE and
            // NAME.
            _data = DataAccessManager.Query("select " + codeColumn + ", " + nameColumn + " from " + tableName);
        }

        /// <summary>
        /// 代码和名称为同一列时，读取该列不重复的值
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="codeColumn">代码列</param>
        /// <param name="nameColumn">名称列（与代码列相同）</param>
        /// <param name="flag">区分重载</param>
        public BusTableMapping(string tableName, string codeColumn, string nameColumn, int flag)
        {
            // Only codeColumn is selected, so the result has one column that serves as both code
            // and name, with null values left out.
            _data = DataAccessManager.Query("select distinct " + codeColumn + " from " + tableName
                                            + " where " + codeColumn + " is not null");
        }

        /// <summary>
        /// 对照数据
        /// </summary>
        public DataSet Data
        {
            get { return _data; }
        }
    }
}
