using System;
using RFIDApplication.Common.Helper.Controller.Helper;
using RFIDApplication.Common.Helper.Controller.Entity;
using System.Data.SqlClient;
using Dorvilix.Commerce.Comlib;
namespace RFIDApplication.Common.Helper.Controller.Bussiness
{
    class BusModbusRegister
    {
        /// <summary>
        /// 判断IP设置是否重复
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        public static bool IsExistModus(string ip)
        {
            try
            {
                return IsExistModus( ip, "");
            }
            catch (Exception ex)
            {
                throw ex;
            }
           
        }
        public static bool IsExistModus(string ip, string modbusCode)
        {
            string strSql = null;
            if (!string.IsNullOrEmpty(modbusCode))
            {
                strSql = "select 1 from MODBUS_REGISTER where CODE<>'" + EscapeSql(modbusCode) + "' and " + "PROPERTY like '%" + EscapeSql(ip) + "%'";
            }
            else
            {
                strSql = "select 1 from MODBUS_REGISTER where PROPERTY like '%" + EscapeSql(ip) + "%'";
            }
            try
            {
                return UICommon.ExecuteDataSet(strSql, "Table1").Tables[0].Rows.Count != 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            
        }

        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
