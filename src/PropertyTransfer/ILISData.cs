/*
 * A data-access contract: a connection string property, connection strings set or built from a
 * service name or from a server and database, a connection test, and SQL commands whose results
 * come back through ref parameters.
 */
using System.Data;

namespace RFIDApplication.Common.Helper.PropertyTransfer
{
    public interface ILISData
    {
        string ConnString { get; set; }

        void TestConnection(string connString, ref bool result);

        void SetConnString(string serviceName, string userID, string pwd);

        void GetConnString(string serviceName, string userID, string pwd, ref string connString);

        void SetConnString(string dataSource, string userID, string pwd, string dataBase);

        void GetConnString(string dataSource, string userID, string pwd, string dataBase, ref string connString);

        void ExecCommand(string sql);

        void ExecCommand(string sql, ref int rowcount);

        void ExceSelectCommand(string sql, ref DataSet ds);
    }
}
