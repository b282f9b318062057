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
                strSql = "select 1 from MODBUS_REGISTER where CODE<>@CODE and (PROPERTY=@IP or PROPERTY like @IPPORT)";
            }
            else
            {
                strSql = "select 1 from MODBUS_REGISTER where PROPERTY=@IP or PROPERTY like @IPPORT";
            }
            try
            {
                // The address matches whole, alone or followed by ":port".
                SqlParameter[] paras = new SqlParameter[] { new SqlParameter("@CODE", modbusCode ?? ""), new SqlParameter("@IP", ip ?? ""), new SqlParameter("@IPPORT", ip + ":%") };
                return UICommon.ExecuteDataSet(strSql, "Table1", paras).Tables[0].Rows.Count != 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            
        }
    }
}
