/*
 * Reads code tables and configuration rows from the system database for WinForms screens, and also
 * numbers DataGridView row headers. Every query runs against DataAccessManager.SysConnectionString
 * through SqlHelper. The result is either a DataSet sorted by the table's code column, or a
 * SqlDataReader whose first row is copied into a string array. The brand, organization, country,
 * sort center, sort system and sort line readers catch any exception and return null. The
 * warehouse, bill type, bill PC and scan PC readers have no handler and let exceptions reach the
 * caller. The class keeps no state, so its methods can be called in any order.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Dorvilix.Commerce.Comlib;

namespace RFIDApplication.Common.Helper
{
    /// <summary>
    /// 基础代码及配置信息类
    /// </summary>
    class BusCBasicCodeInfo
    {
        /// <summary>
        /// 刷新表格行标题
        /// </summary>
        /// <param name="datagrid"></param>
        public static void RefreshRowIndex(DataGridView datagrid)
        {
            // Numbering is 1-based and follows the grid's current row order, so call this again
            // after sorting, adding or removing rows. A grid that allows adding rows also numbers
            // its trailing new-row placeholder, because it is part of Rows.
            int row = 1;
            foreach (DataGridViewRow dgr in datagrid.Rows)
            {
                dgr.HeaderCell.Value = row.ToString();
                row++;
            }
        }

        #region 获取各种代码值
        /// <summary>
        /// 获取卷烟品牌内容
        /// </summary>
        /// <param name="filter">过滤条件</param>
        /// <returns></returns>
        public static DataSet GetCigBrandContent(string filter)
        {
            try
            {
                string strCmd;
                // A null or empty filter selects every brand. Otherwise the filter text becomes
                // the WHERE clause as it stands: filter "CB_CODE like '1%'" gives "Select * from
                // CL_CIG_BRAND Where CB_CODE like '1%' Order by CB_CODE".
                if (String.IsNullOrEmpty(filter))
                {
                    strCmd = "Select *  from CL_CIG_BRAND Order by CB_CODE";
                }
                else
                {
                    strCmd = String.Format("Select *  from CL_CIG_BRAND Where {0}  Order by CB_CODE", filter) ;
                }
                DataSet ds = SqlHelper.ExecuteDataset(DataAccessManager.SysConnectionString, CommandType.Text, strCmd);
                return ds;
            }
            catch (Exception)
            {
                // Any failure, from opening the connection to running the query, comes back only
                // as null, so callers must test the result before reading Tables[0].
                return null;
            }
        }

        /// <summary>
        /// 获取机构代码表内容
        /// </summary>
        /// <param name="filter">过滤条件</param>
        /// <returns>机构表中的记录数据集</returns>
        public static DataSet GetOrganizationContent(string filter)
        {
            try
            {
                string strCmd;
                // Same filter rule as GetCigBrandContent: empty means all organizations, and
                // anything else is inserted as the WHERE clause text.
                if (String.IsNullOrEmpty(filter))
                {
                    strCmd = "Select * from CL_ORG_CODE Order by OC_CODE";
                }
                else
                {
                    strCmd = String.Format("Select * from CL_ORG_CODE  Where {0} Order by OC_CODE", filter);
                }
                DataSet ds = SqlHelper.ExecuteDataset(DataAccessManager.SysConnectionString, CommandType.Text, strCmd);
                return ds;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取国别代码表内容
        /// </summary>
        /// <returns></returns>
        public static DataSet GetCountryContent()
        {
            try
            {
                // No filter is offered here or in the next three readers; the whole table is
                // returned, ordered by its code column.
                string strCmd = "Select * from CL_COUNTRY_CODE Order by CC_CODE";
                DataSet ds = SqlHelper.ExecuteDataset(DataAccessManager.SysConnectionString, CommandType.Text, strCmd);
                return ds;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取分拣中心代码表内容
        /// </summary>
        /// <returns></returns>
        public static DataSet GetSortCenterContent()
        {
            try
            {
                string strCmd = "Select * from CL_SORT_CENTER Order by SC_CODE";
                DataSet ds = SqlHelper.ExecuteDataset(DataAccessManager.SysConnectionString, CommandType.Text, strCmd);
                return ds;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取分拣系统代码表内容
        /// </summary>
        /// <returns></returns>
        public static DataSet GetSortSysPCContent()
        {
            try
            {
                string strCmd = "Select * from CL_SORT_SYS Order by SS_CODE";
                DataSet ds = SqlHelper.ExecuteDataset(DataAccessManager.SysConnectionString, CommandType.Text, strCmd);
                return ds;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取分拣线代码表内容
        /// </summary>
        /// <returns></returns>
        public static DataSet GetSortLineContent()
        {
            try
            {
                string strCmd = "Select * from CL_SORT_LINE Order by SL_CODE";
                DataSet ds = SqlHelper.ExecuteDataset(DataAccessManager.SysConnectionString, CommandType.Text, strCmd);
                return ds;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取分拣分配表代码内容
        /// </summary>
        /// <returns></returns>
        public static DataSet GetWareHouseContent()
        {
            // Unlike the readers above, this method and the next three have no try/catch, so a
            // database error propagates to the caller instead of becoming null.
            string strCmd = "SELECT * FROM CL_WAREHOUSE ORDER BY WH_CODE";
            DataSet ds = SqlHelper.ExecuteDataset(DataAccessManager.SysConnectionString, CommandType.Text, strCmd);
            return ds;
        }

        /// <summary>
        /// 获取分拣配置单类别内容
        /// </summary>
        /// <returns></returns>
        public static DataSet GetTicketTypeContent()
        {
            string strCmd = "SELECT * FROM CL_BILL_TYPE ORDER BY BT_CODE";
            DataSet ds = SqlHelper.ExecuteDataset(DataAccessManager.SysConnectionString, CommandType.Text, strCmd);
            return ds;
        }

        /// <summary>
        /// 获取分拣配置单内容
        /// </summary>
        /// <returns></returns>
        public static DataSet GetOrderPCContent()
        {
            string strCmd = "select * from CL_BILL_PC order by BP_CODE";
            DataSet ds = SqlHelper.ExecuteDataset(DataAccessManager.SysConnectionString, CommandType.Text, strCmd);
            return ds;
        }

        /// <summary>
        /// 获取分拣扫描内容
        /// </summary>
        /// <returns>分拣扫描表中的记录数据集</returns>
        public static DataSet GetScanPCContent()
        {
            string strCmd = "select * from CL_SCAN_PC order by SP_CODE";
            DataSet ds = SqlHelper.ExecuteDataset(DataAccessManager.SysConnectionString, CommandType.Text, strCmd);
            return ds;
        }
        #endregion

        #region 获取配置信息
        /// <summary>
        /// 获取代码表最后更新时间信息
        /// </summary>
        /// <returns>最后更新时间</returns>
        public static string[] GetLatestTimeContent()
        {
            try
            {
                // Slots are fixed by position, not by the order the queries run: [0] BASE_INFO,
                // [1] ORG_CODE, [2] COUNTRY_CODE, [3] CIG_BRAND. A slot stays an empty string when
                // its UT_CODE row is missing.
                string[] strTime = { "", "", "","" };
                string strCmdOrg = "Select UT_UPD_TIME from CL_INFO_UPDATE_TIME Where UT_CODE = 'ORG_CODE'";
                string strCmdCigBrand = "Select UT_UPD_TIME from CL_INFO_UPDATE_TIME Where UT_CODE = 'CIG_BRAND'";
                string strCmdCountry = "Select UT_UPD_TIME from CL_INFO_UPDATE_TIME Where UT_CODE = 'COUNTRY_CODE'";
                string strCmdBaseInfo = "Select UT_UPD_TIME from CL_INFO_UPDATE_TIME Where UT_CODE = 'BASE_INFO'";
                // Each reader is closed before the next ExecuteReader call, so only one is open at
                // a time, and only the first row of each result is read.
                SqlDataReader dr = SqlHelper.ExecuteReader(DataAccessManager.SysConnectionString, CommandType.Text, strCmdBaseInfo);
                if (dr.HasRows)
                {
                    dr.Read();
                    // The value is converted with ToString, which gives an empty string when the
                    // column holds NULL.
                    strTime[0] = dr["UT_UPD_TIME"].ToString();
                }
                dr.Close();
                dr = SqlHelper.ExecuteReader(DataAccessManager.SysConnectionString, CommandType.Text, strCmdOrg);
                if (dr.HasRows)
                {
                    dr.Read();
                    strTime[1] = dr["UT_UPD_TIME"].ToString();
                }
                dr.Close();
                dr = SqlHelper.ExecuteReader(DataAccessManager.SysConnectionString, CommandType.Text, strCmdCountry);
                if (dr.HasRows)
                {
                    dr.Read();
                    strTime[2] = dr["UT_UPD_TIME"].ToString();
                }
                dr.Close();
                dr = SqlHelper.ExecuteReader(DataAccessManager.SysConnectionString, CommandType.Text, strCmdCigBrand);
                if (dr.HasRows)
                {
                    dr.Read();
                    strTime[3] = dr["UT_UPD_TIME"].ToString();
                }
                dr.Close();
                return strTime;
            }
            catch (Exception)
            {
                // Any exception discards the partly filled array and yields null instead.
                return null;
            }
        }

        /// <summary>
        /// 取得Socket服务端信息
        /// </summary>
        /// <returns></returns>
        public static string[] GetSocketServerInfo()
        {
            SqlDataReader dr = null;
            // Index 0 receives CS_IP and index 1 receives CS_PORT, both as text; the port is not
            // parsed here.
            string[] strServer = { "", "" };
            try
            {
                string strCmd = "Select * from CL_COMM_SERVER";
                dr = SqlHelper.ExecuteReader(DataAccessManager.SysConnectionString, CommandType.Text, strCmd);
                if (dr.HasRows)
                {
                    // Only the first row of CL_COMM_SERVER is used. The query has no ORDER BY, so
                    // when several rows exist, the database decides which one comes first.
                    dr.Read();
                    strServer[0] = dr["CS_IP"].ToString();
                    strServer[1] = dr["CS_PORT"].ToString();
                }
                else
                {
                    // An empty table yields null, the same value as a failure, so callers cannot
                    // tell the two apart.
                    strServer = null;
                }
                dr.Close();
                return strServer;
            }
            catch (Exception)
            {
                // dr is still null if ExecuteReader itself threw, hence the check before closing.
                if (dr!=null)
                {
                    dr.Close();
                }
                return null;
            }
        }
        #endregion
    }
}
