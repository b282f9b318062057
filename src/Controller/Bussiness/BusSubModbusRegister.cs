/*
 * Reads and writes IO sub-device rows in SUB_MODBUS_REGISTER and works out which ports of their
 * parent IO module in MODBUS_REGISTER are still free. Every query goes through UICommon with
 * SqlParameters, and null strings are sent as empty strings. GetAllNotUsedPorts reads the module's
 * input or output count, then passes each sub-device's PARAMS string through GetUsedPorts to drop
 * ports already taken. InsertSubModbus and UpdateSubModbus share GetParameters, so both statements
 * must use the same seven parameter names. Database errors are passed on to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using RFIDApplication.Common.Helper.Controller.Helper;
using RFIDApplication.Common.Helper.Controller.Entity;
namespace RFIDApplication.Common.Helper.Controller.Bussiness
{
    /// <summary>
    /// IO子设备（SUB_MODBUS_REGISTER）的数据访问，端口为所属IO模块的输入/输出序号
    /// </summary>
    internal static class BusSubModbusRegister
    {
        /// <summary>
        /// 所有IO模块，Text为名称，Value为编号
        /// </summary>
        /// <returns></returns>
        public static DataTable GetAllModbus()
        {
            // Aliasing the columns to Text and Value gives this table the same column names as the
            // port table built in GetAllNotUsedPorts.
            string strSql = "select NAME as Text, CODE as Value from MODBUS_REGISTER order by CODE";
            try
            {
                return UICommon.ExecuteDataSet(strSql, "MODBUS_REGISTER").Tables[0];
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// IO模块中未被其它子设备占用的输入（inFlag）或输出端口，Text为"IO输入n"/"IO输出n"，Value为n；
        /// Value为"-1"的一行表示不选端口。
        /// </summary>
        /// <param name="inFlag"></param>
        /// <param name="modbusCode"></param>
        /// <returns></returns>
        public static DataTable GetAllNotUsedPorts(bool inFlag, string modbusCode)
        {
            // Value holds the string "-1" for the empty row and an int for a port, because the
            // window selects with both ("-1" and the ports GetUsedPorts returns).
            DataTable dt = new DataTable("PORTS");
            dt.Columns.Add("Text", typeof(string));
            dt.Columns.Add("Value", typeof(object));
            // This row is added first, so it is the only row returned when the module code matches
            // no MODBUS_REGISTER row.
            dt.Rows.Add("未选择", "-1");
            try
            {
                SqlParameter[] paras = new SqlParameter[] { new SqlParameter("@MODBUS", modbusCode ?? "") };
                DataSet ds = UICommon.ExecuteDataSet("select INPUT_NUM, OUTPUT_NUM from MODBUS_REGISTER where CODE = @MODBUS", "MODBUS_REGISTER", paras);
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return dt;
                }
                int count = 0;
                // If the count column is null or not a whole number, TryParse leaves count at 0
                // and no ports are listed.
                int.TryParse(ds.Tables[0].Rows[0][inFlag ? "INPUT_NUM" : "OUTPUT_NUM"].ToString(), out count);

                // 输入端口只被"PLC输入"占用，输出端口被报警灯和"PLC输出"占用
                List<int> usedPorts = new List<int>();
                // A new SqlParameter is made for the second query because ADO.NET refuses to add a
                // parameter object to another command while it still belongs to the first.
                paras = new SqlParameter[] { new SqlParameter("@MODBUS", modbusCode ?? "") };
                ds = UICommon.ExecuteDataSet("select TYPE, PARAMS from SUB_MODBUS_REGISTER where MODBUS = @MODBUS", "SUB_MODBUS_REGISTER", paras);
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // With inFlag true, only PLC输入 rows mark ports as used; with inFlag false,
                    // every other TYPE does. Example: with OUTPUT_NUM 4, an alarm light with
                    // PARAMS "红灯-1;黄灯-2;" and a PLC输出 row with "4;" mark ports 1, 2 and 4, so the
                    // output list is 未选择 and IO输出3.
                    if (row["TYPE"].ToString().Equals("PLC输入") == inFlag)
                    {
                        // A port text that is not a number makes GetUsedPorts throw, which ends
                        // this call without a table.
                        usedPorts.AddRange(GetUsedPorts(row["PARAMS"].ToString()).Values);
                    }
                }
                // Ports are numbered from 1 up to the module's count, inclusive.
                for (int i = 1; i <= count; i++)
                {
                    if (!usedPorts.Contains(i))
                    {
                        dt.Rows.Add((inFlag ? "IO输入" : "IO输出") + i, i);
                    }
                }
                return dt;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 取得IO子设备，不存在时返回null
        /// </summary>
        /// <param name="subModbusCode"></param>
        /// <returns></returns>
        public static SubModbus GetSubModbus(string subModbusCode)
        {
            try
            {
                SqlParameter[] paras = new SqlParameter[] { new SqlParameter("@CODE", subModbusCode ?? "") };
                DataSet ds = UICommon.ExecuteDataSet("select * from SUB_MODBUS_REGISTER where CODE = @CODE", "SUB_MODBUS_REGISTER", paras);
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return null;
                }
                // If several rows share the code, only the first one returned is used.
                DataRow row = ds.Tables[0].Rows[0];
                SubModbus subModbus = new SubModbus();
                subModbus.Code = row["CODE"].ToString();
                subModbus.Name = row["NAME"].ToString();
                subModbus.Type = row["TYPE"].ToString();
                subModbus.Param = row["PARAMS"].ToString();
                subModbus.Modbus = row["MODBUS"].ToString();
                // A null STATUS makes Convert.ToInt32 throw rather than give 0.
                subModbus.Status = Convert.ToInt32(row["STATUS"]);
                subModbus.Remark = row["REMARK"].ToString();
                return subModbus;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 解析参数串："红灯-1;黄灯-2;"（报警灯）或"3;"（PLC），得到 名称→端口
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static SortedList<string, int> GetUsedPorts(string param)
        {
            SortedList<string, int> usedPorts = new SortedList<string, int>();
            // A null param gives an empty list, and the empty piece after a trailing ';' is
            // skipped.
            foreach (string item in (param ?? "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Text before the first '-' is the name and the rest is the port, so "黄灯-2" maps
                // 黄灯 to 2. An item with no '-', such as "3", is keyed by its own text.
                int index = item.IndexOf('-');
                if (index >= 0)
                {
                    // A repeated name overwrites the earlier entry, so only its last port is kept.
                    usedPorts[item.Substring(0, index)] = Convert.ToInt32(item.Substring(index + 1));
                }
                else
                {
                    usedPorts[item] = Convert.ToInt32(item);
                }
            }
            return usedPorts;
        }

        /// <summary>
        /// 判断子设备编号是否已经存在
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static bool IsExistSubModus(string code)
        {
            try
            {
                // Existence is decided by loading the whole row through GetSubModbus.
                return GetSubModbus(code) != null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static bool InsertSubModbus(SubModbus subModbus)
        {
            string strSql = "insert into SUB_MODBUS_REGISTER (CODE, NAME, TYPE, PARAMS, MODBUS, STATUS, REMARK) values (@CODE, @NAME, @TYPE, @PARAMS, @MODBUS, @STATUS, @REMARK)";
            try
            {
                return UICommon.ExecuteNonQuery(strSql, GetParameters(subModbus));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static bool UpdateSubModbus(SubModbus subModbus)
        {
            // Rows are matched on CODE, so an update cannot change the code itself.
            string strSql = "update SUB_MODBUS_REGISTER set NAME = @NAME, TYPE = @TYPE, PARAMS = @PARAMS, MODBUS = @MODBUS, STATUS = @STATUS, REMARK = @REMARK where CODE = @CODE";
            try
            {
                return UICommon.ExecuteNonQuery(strSql, GetParameters(subModbus));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Null strings become empty strings so no parameter carries a null; STATUS is passed as
        /// the int Status.
        /// </summary>
        private static SqlParameter[] GetParameters(SubModbus subModbus)
        {
            return new SqlParameter[]
            {
                new SqlParameter("@CODE", subModbus.Code ?? ""),
                new SqlParameter("@NAME", subModbus.Name ?? ""),
                new SqlParameter("@TYPE", subModbus.Type ?? ""),
                new SqlParameter("@PARAMS", subModbus.Param ?? ""),
                new SqlParameter("@MODBUS", subModbus.Modbus ?? ""),
                new SqlParameter("@STATUS", subModbus.Status),
                new SqlParameter("@REMARK", subModbus.Remark ?? "")
            };
        }
    }
}
