using System;
using System.Data;
using Dorvilix.Commerce.Comlib;
using System.Data.SqlClient;


namespace RFIDApplication.Common.Helper.ErrorLog
{
    /// <summary>
    /// Static helpers that read and write rows of BC_ERRORLOG_INFO; every call opens a fresh
    /// connection held in a static field of the calling thread.
    /// </summary>
    public class BusErrorLog
    {
        public BusErrorLog()
        {
        }


        /// <summary>
        /// One per thread, so concurrent calls on other threads do not overwrite it.
        /// </summary>
        [ThreadStatic]
        private static SqlConnection con;
        public static string constr;
							
		/// <summary>
		/// 从错误日志中读取所有日志信息
		/// </summary>
		/// <param name="starttime">起始时间</param>
		/// <param name="endtime">终止时间</param>
		/// <returns>返回一个含有错误信息的DataSet</returns>
		public static DataSet GetLogInfo(string starttime,string endtime)
		{
			try
			{
                // constr must be assigned before this call; reading uses it, while writing takes
                // its own connection string.
                con = new SqlConnection(constr);
				string strsql="select BEI_DATE,BEI_ERRORINFO,BEI_BSI_CODE from BC_ERRORLOG_INFO where BEI_DATE>@starttime and BEI_DATE<@endtime";
				return  SqlHelper.ExecuteDataset(con,CommandType.Text,strsql,
                    new SqlParameter("@starttime", starttime ?? ""),
                    new SqlParameter("@endtime", endtime ?? ""));
			}
			catch(Exception)
			{
                // Any failure, including a bad connection string or query error, is reported to
                // the caller only as a null DataSet.
                return null;
			}
			finally
			{
                // Both bounds are exclusive, so rows stamped exactly at starttime or endtime are
                // not returned.
                if (con != null)
				    con.Close();
			}
		}
        /// <summary>
        /// 写错误日志
        /// </summary>
        /// <param name="ErrorInfo">错误信息</param>
        public static void WriteErrorLog(string constring, DateTime Errordatetime, string ErrorInfo, string ScanInfo)
        {
            try
            {
                con = new SqlConnection(constring);

                // Single quotes become double quotes before storage; a null ErrorInfo or ScanInfo
                // throws here and the entry is silently dropped by the empty catch.
                ErrorInfo = ErrorInfo.Replace("'", "\"");
                ScanInfo = ScanInfo.Replace("'", "\"");

                string strsql = "INSERT INTO BC_ERRORLOG_INFO(BEI_DATE,BEI_ERRORINFO,BEI_BSI_CODE) VALUES(@date,@errorinfo,@scaninfo)";
                SqlHelper.ExecuteNonQuery(con, CommandType.Text, strsql,
                    new SqlParameter("@date", Errordatetime),
                    new SqlParameter("@errorinfo", ErrorInfo),
                    new SqlParameter("@scaninfo", ScanInfo));
            }
            catch (Exception)
            {

            }
            finally
            {
                if (con != null)
                    con.Close();
            }
        }
    }
}
