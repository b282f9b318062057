/*
 * Static helpers for the UI: SQL Server queries and commands that all use one connection string
 * held in a static field, and a Modbus register write. Every database call reads connString
 * through GetConnectionString, so ConnString must be set before any of them. Each call opens its
 * own connection and disposes of it when done. The lookup methods build parameterised queries and
 * pass them to ExecuteDataSet, which fills a new DataSet under a given table name. WriteMultiReg
 * uses the static MBmaster and writes only while writeFlag is true; this class sets neither of
 * them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Dorvilix.Commerce.Comlib;
using ModbusTCP;
using System.Collections.Generic;

namespace RFIDApplication.Common.Helper.Controller.Helper
{
    public class UICommon
    {
        /// <summary>
        /// Modbus master used by WriteMultiReg; nothing in this class creates it, so it must be
        /// assigned before writes are enabled.
        /// </summary>
        public static Master MBmaster;
        /// <summary>
        /// Gate for WriteMultiReg: while it is false, calls return without writing and without any
        /// error.
        /// </summary>
        public static bool writeFlag;

        public static bool ExecuteNonQuery(string queryString)
        {
            return ExecuteNonQuery(queryString, new SqlParameter[0]);
        }

        /// <summary>
        /// Returns true once the command has run; any failure while opening or executing is
        /// rethrown, so callers never get false from here. The using block disposes of the
        /// connection even when an exception is thrown.
        /// </summary>
        internal static bool ExecuteNonQuery(string queryString, SqlParameter[] parameters)
        {
            string cnStr = GetConnectionString();

            using (SqlConnection cn = new SqlConnection(cnStr))
            {
                SqlCommand cmd = cn.CreateCommand();
                try
                {
                    cn.Open();
                    cmd.CommandText = queryString;
                    cmd.Parameters.AddRange(parameters);
                    cmd.ExecuteNonQuery();
                    cn.Close();
                    return true;
                }
                catch (Exception e) { throw e; }
            }
        }

        /// <summary>
        /// Runs every statement on one connection inside one transaction. If any statement fails,
        /// all of them are rolled back and the method returns false instead of throwing. An empty
        /// array commits an empty transaction and returns true. Errors while opening the connection
        /// or starting the transaction happen outside the try and propagate.
        /// </summary>
        public static bool ExecuteTransaction(string[] queryStrings)
        {
            string cnStr = GetConnectionString();

            using (SqlConnection cn = new SqlConnection(cnStr))
            {
                cn.Open();
                SqlCommand cmd = cn.CreateCommand();
                SqlTransaction tran = cn.BeginTransaction();
                cmd.Transaction = tran;
                try
                {
                    foreach (string queryString in queryStrings)
                    {
                        cmd.CommandText = queryString;
                        cmd.ExecuteNonQuery();
                    }

                    tran.Commit();
                    cn.Close();
                    return true;
                }
                catch (Exception)
                {
                    tran.Rollback();
                    return false;
                }
            }
        }

        public static DataSet GetConfigedLights()
        {
            try
            {
                string tableName = "ALARM_LIGHT";
                // Lights whose USING_FACILITY is NULL or empty are left out. SQL Server's LEN
                // ignores trailing spaces, so a value made only of spaces is left out too.
                string queryString = "select CODE, NAME from ALARM_LIGHT where len(USING_FACILITY) > 0";
                return ExecuteDataSet(queryString, tableName);
            }
            catch (Exception e) { throw e; }
        }

        public static DataSet GetFacilities(string lightCode)
        {
            try
            {
                // The result table is named ALARM_LIGHT in the DataSet although the rows come from
                // ALARM_LIGHT_FACILITY, so callers must read it under that name.
                string tableName = "ALARM_LIGHT";
                string queryString = "select CODE, NAME from ALARM_LIGHT_FACILITY where AFFILIATED_LIGHT = @AFFILIATED_LIGHT";
                return ExecuteDataSet(queryString, tableName, new SqlParameter[] { new SqlParameter("@AFFILIATED_LIGHT", lightCode ?? "") });
            }
            catch (Exception e) { throw e; }
        }

        public static DataSet GetIOPorts(string isUsedFlag, string ioType)
        {
            string tableName = "IO_PORT_REGISTER";
            string queryString = "";
            // An empty flag drops the STATUS filter. A null flag is not equal to "", so it takes
            // the STATUS branch with "" bound as the value. The @STATUS parameter is added in both
            // cases and is simply not referenced by the first query.
            if (isUsedFlag == "")
            {
                queryString = "select * from IO_PORT_REGISTER where TYPE=@TYPE";
            }
            else
            {
                queryString = "select * from IO_PORT_REGISTER where STATUS = @STATUS AND TYPE=@TYPE";
            }
            try
            {
                return ExecuteDataSet(queryString, tableName, new SqlParameter[] { new SqlParameter("@STATUS", isUsedFlag ?? ""), new SqlParameter("@TYPE", ioType ?? "") });
            }
            catch (Exception e) { throw e; }
        }

        public static bool DeleteItemFromTable(string code, string table)
        {
            try
            {
                string queryString = "select * from " + table + " where CODE = @CODE";
                // The select runs through ExecuteNonQuery, which returns true unless it throws, so
                // the delete follows whenever the select succeeds. The method returns true even
                // when no row matches the code, and returns false on any exception, such as an
                // unknown table name.
                if (ExecuteNonQuery(queryString, new SqlParameter[] { new SqlParameter("@CODE", code ?? "") }))
                {
                    string deleteStr = "delete from " + table + " where CODE = @CODE";
                    if (ExecuteNonQuery(deleteStr, new SqlParameter[] { new SqlParameter("@CODE", code ?? "") }))
                        return true;
                    else return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static DataSet GetSubcodeByModbusCode(string modbusCode)
        {
            try
            {
                string queryString = "select CODE from SUB_MODBUS_REGISTER where MODBUS = @MODBUS";
                return ExecuteDataSet(queryString, "SUB_MODBUS_REGISTER", new SqlParameter[] { new SqlParameter("@MODBUS", modbusCode ?? "") });
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public static DataSet GetFacilityByCode(string facilityCode)
        {
            try
            {
                string tableName = "ALARM_LIGHT_FACILITY";
                string queryString = "select NAME from ALARM_LIGHT_FACILITY where CODE = @CODE";
                return ExecuteDataSet(queryString, tableName, new SqlParameter[] { new SqlParameter("@CODE", facilityCode ?? "") });
            }
            catch (Exception e) { throw e; }
        }

        public static DataSet GetFacilitiesByLightCode(string lightCode)
        {
            try
            {
                string tableName = "ALARM_LIGHT";
                string queryString = "select USING_FACILITY from ALARM_LIGHT where CODE = @CODE";
                return ExecuteDataSet(queryString, tableName, new SqlParameter[] { new SqlParameter("@CODE", lightCode ?? "") });
            }
            catch (Exception e) { throw e; }
        }

        public static DataSet ExecuteDataSet(string queryString, string tableName)
        {
            return ExecuteDataSet(queryString, tableName, new SqlParameter[0]);
        }

        /// <summary>
        /// Fills a new DataSet with the query's rows under tableName. Exceptions propagate after
        /// the using block has disposed of the connection.
        /// </summary>
        internal static DataSet ExecuteDataSet(string queryString, string tableName, SqlParameter[] parameters)
        {
            string cnStr = GetConnectionString();

            using (SqlConnection cn = new SqlConnection(cnStr))
            {
                SqlCommand cmd = cn.CreateCommand();
                cmd.CommandText = queryString;
                cmd.Parameters.AddRange(parameters);
                SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                DataSet ds = new DataSet();
                try
                {
                    cn.Open();
                    adapter.Fill(ds, tableName);
                    cn.Close();
                    return ds;
                }
                catch (Exception e) { throw e; }
            }
        }

        private static string GetConnectionString()
        {
            return connString;
        }

        /// <summary>
        /// Sets the connection string shared by every database call in this class.
        /// </summary>
        public static string ConnString
        {
            get { return connString; }
            set { connString = value; }
        }

        private static string connString;

        /// <summary>
        /// Writes the 32-bit value as two 16-bit registers starting at a fixed address.
        /// BitConverter gives the bytes in machine order, and the reorder swaps each byte pair. On
        /// a little-endian machine, 0x12345678 gives b = 78 56 34 12 and bValues = 56 78 12 34: the
        /// first register holds 0x5678 (the low word) and the second holds 0x1234, each with its
        /// high byte first. valueslenth is always 4, the byte count.
        /// </summary>
        public static void WriteMultiReg(int id, int values)
        {
            int startAddress = 0x800;
            byte[] b = BitConverter.GetBytes(values);
            byte[] bValues = new byte[4] { b[1], b[0], b[3], b[2] };
            byte valueslenth = Convert.ToByte(b.Length);
            // Lets pending window messages run on the calling thread before the write.
            Application.DoEvents();
            if (writeFlag)
            {
                try
                {
                    MBmaster.WriteMultipleRegister(id, startAddress, valueslenth, bValues);
                }
                catch(Exception e)
                {
                    // Write failures, including a null MBmaster, are shown to the user instead of
                    // propagating.
                    MessageHelper.MsgError(e.ToString());
                }
            }
        }
    }
}
