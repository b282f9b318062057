/*
 * Reports whether an IP address already appears in the PROPERTY text of any MODBUS_REGISTER row,
 * optionally ignoring the row with a given code so that a record being edited does not match
 * itself. SQL LIKE narrows the candidates, and a regular expression then confirms a whole-address
 * match.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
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
                // An empty code means no row is excluded.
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
                // Doubling single quotes keeps both values inside their SQL string literals.
                strSql = "select PROPERTY from MODBUS_REGISTER where CODE<>'" + EscapeSql(modbusCode) + "' and " + "PROPERTY like '%" + EscapeSql(ip) + "%'";
            }
            else
            {
                strSql = "select PROPERTY from MODBUS_REGISTER where PROPERTY like '%" + EscapeSql(ip) + "%'";
            }
            try
            {
                // LIKE also finds an address inside a longer one (10.0.0.1 in 10.0.0.12), so only
                // a match with no digit on either side counts.
                foreach (DataRow row in UICommon.ExecuteDataSet(strSql, "Table1").Tables[0].Rows)
                {
                    // Regex.Escape makes the dots in the address match only literal dots.
                    if (Regex.IsMatch(row[0].ToString(), "(?<![0-9])" + Regex.Escape(ip) + "(?![0-9])"))
                    {
                        return true;
                    }
                }
                // False also covers the case where LIKE found rows but none held the address as a
                // whole.
                return false;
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
