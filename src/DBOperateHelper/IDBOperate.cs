using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Dorvilix.Commerce.Comlib;


namespace RFIDApplication.Common.Helper.DBOperateHelper
{
    /// <summary>
    /// 不同数据库访问接口:SqlServer、Oracle、access
    /// </summary>
    public interface IDBOperate
    {
        /// <summary>
        /// 得到配置的数据库连接字符串
        /// </summary>
        /// <param name="strDBServerIP">数据库IP地址</param>
        /// <param name="strUser">数据库登录用户名</param>
        /// <param name="strPwd">数据库登录密码</param>
        /// <param name="strDBName">数据库名称</param>
        string GetConnString(string strDBServerIP, string strUser, string strPwd, string strDBName);

        /// <summary>
        /// 测试网络中数据库是否连接成功
        /// </summary>
        /// <param name="strConnectionString">数据库连接字符串</param>
        /// <returns></returns>
        bool TestConnection(string strConnectionString);

        /// <summary>
        /// Runs a SQL statement on a connection built from the given string and returns the count
        /// the implementation reports.
        /// </summary>
        int ExecuteNonQuery(string strConnectionString, string strSQL);

        /// <summary>
        /// 执行Select语句，返回数据集
        /// </summary>
        /// <param name="strConnectionString">数据库连接对象</param>
        /// <param name="strSQL">查询语句SQL</param>
        /// <returns></returns>
        DataSet ExecuteQuery(string strConnectionString, string strSQL);

        /// <summary>
        /// 通过存储过程返回DataTable DataSet
        /// </summary>
        /// <param name="strConnectionString">数据库连接对象</param>
        /// <param name="strCommandText">存储过程名称</param>
        /// <param name="alDBParams">数据库Query参数</param>
        void ExecuteProduce(string strConnectionString, string strCommandText, ArrayList alDBParams);

        /// <summary>
        /// 运行存储过程返回DataSet
        /// </summary>
        /// <param name="strConnectionString">数据库连接对象</param>
        /// <param name="strCommandText">存储过程名称</param>
        /// <param name="dsRet">DataSet对象</param>
        /// <param name="strTableNames">DataSet查询的结果表集</param>
        void FillDataSet(string strConnectionString, string strCommandText, DataSet dsRet, params string[] strTableNames);

        /// <summary>
        /// 在指定连接和事务中执行SQL语句，返回受影响的行数
        /// </summary>
        /// <param name="objConnection">数据库连接对象(SqlConnection、OleDbConnection)</param>
        /// <param name="strSQL">查询语句SQL</param>
        /// <param name="objTransaction">事务对象(SqlTransaction、OleDbTransaction)</param>
        int ExecuteNonQuery(object objConnection, string strSQL, object objTransaction);
    }
}
