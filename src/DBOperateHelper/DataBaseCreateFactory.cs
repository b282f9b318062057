/*
 * Chooses the database access implementation from a numeric type code: 1 gives the Oracle
 * implementation, and any other value, including 2, 0 or a negative number, gives the SQL Server
 * one.
 */
namespace RFIDApplication.Common.Helper.DBOperateHelper
{
    /// <summary>
    /// 功能描述：数据库工厂类
    /// </summary>
    public static class DataBaseCreateFactory
    {
        /// <summary>
        /// 获取数据库接口对象
        /// </summary>
        /// <param name="iDBType">数据库类型：1-oracle，2-SQLServer</param>
        /// <returns>数据库接口对象</returns>
        public static IDBOperate GetInstance(int iDBType)
        {
            if (iDBType == 1)
            {
                return new ORACLEDBOperate();
            }
            else
            {
                return new SQLServerDBOperate();
            }
        }
    }
}
