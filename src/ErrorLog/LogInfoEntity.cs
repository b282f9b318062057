/*
 * Holds one log record's message, date, type, level, source machine and the company, process,
 * shift and operator it belongs to. The constructor fills every field with a default, including a
 * source string built from the local host name and its resolved addresses, and leaves the source
 * empty if that lookup throws. Every string setter swaps single quotes for double quotes before
 * storing. The constructor's own defaults are written straight to the fields and skip that step.
 */
using System;
using System.Net;
using Dorvilix.Commerce.Comlib;

namespace RFIDApplication.Common.Helper.ErrorLog
{
    /// <summary>
    /// 日志记录信息
    /// </summary>
    public class LogInfoEntity
    {
        /// <summary>
        /// Builds the source as the host name, a colon, then all resolved addresses joined by
        /// commas; e.g. a host with two addresses A and B gives "host:A,B", and one with no
        /// addresses gives "host:".
        /// </summary>
        public LogInfoEntity()
        {
            //默认的构造器
            string hostName = "";
            string strIP = "";

            try
            {
                
                hostName = Dns.GetHostName().ToString();
                IPAddress[] addressList = Dns.GetHostEntry(hostName).AddressList;
               
                for (int i = 0; i < addressList.Length; i++)
                {   
                    // The first address gets no leading comma and every later one does, so the
                    // joined list has no stray separator.
                    strIP += (i > 0 ? "," : "") + addressList[i].ToString();
                }
                logSource = hostName+":"+strIP;

                
            }
            catch (Exception ex)
            {
                // Any failure in name or address lookup leaves the source empty instead of
                // stopping construction; the host name is still logged if it was obtained before
                // the failure.
                logSource = "";
                if (logger != null)
                {
                    logger.Error("生成日志实体时获取本机IP出错，错误信息为：" + ex.Message);
                    logger.Info("相关参数为：HostName = " +hostName );
                    logger.Info("堆栈信息为：" + ex.StackTrace);
                }
            }

            // The level defaults to "Info" and the type to empty. The date is the local time at
            // construction, not the time the entry is written anywhere.
            logInfo = "系统设置的默认日志信息!";
            logDate = DateTime.Now;
            this.logType = "";
            this.logLevel = "Info";

            this.companyCode = "";
            this.companyName = "";
            this.positionCode = "";
            this.positionName = "";
            this.banciCode = "";
            this.banciName = "";
            this.userCode = "";
            this.userName = "";

        }

        #region 用户信息
        private string logInfo;
        /// <summary>
        /// 日志信息
        /// </summary>
        public string LogInfo
        {
            get { return logInfo; }
            // Setting null throws, since Replace is called on the value; e.g. it's is stored as
            // it"s.
            set { logInfo = value.Replace("'", "\""); }
        }

        private DateTime logDate;
        /// <summary>
        /// 日志日期
        /// </summary>
        public DateTime LogDate
        {
            get { return logDate; }
            set { logDate = value; }
        }

        private string logType;
        /// <summary>
        /// 日志类型
        /// </summary>
        public string LogType
        {
            get { return logType; }
            set { logType = value.Replace("'", "\""); }
        }

        private string logLevel;
        /// <summary>
        /// 日志级别
        /// </summary>
        public string LogLevel
        {
            get { return logLevel; }
            set { logLevel = value.Replace("'", "\""); }
        }


        private string logSource;
        /// <summary>
        /// 日志来源
        /// </summary>
        public string LogSource
        {
            get { return logSource; }
            set { logSource = value.Replace("'", "\""); }
        }

        /// <summary>
        /// Created with each entity by its field initializer, which runs before the constructor
        /// body. Only the constructor's error path uses it.
        /// </summary>
        private Logger logger = new Logger();
        #endregion

        #region 客户端信息
        private string companyCode;
        /// <summary>
        /// 公司编号
        /// </summary>
        public string CompanyCode
        {
            get { return companyCode; }
            set { companyCode = value.Replace("'", "\""); }
        }

        private string companyName;
        /// <summary>
        /// 公司名称
        /// </summary>
        public string CompanyName
        {
            get { return companyName; }
            set { companyName = value.Replace("'", "\""); }
        }

        private string positionCode;
        /// <summary>
        /// 工序编号
        /// </summary>
        public string PositionCode
        {
            get { return positionCode; }
            set { positionCode = value.Replace("'", "\""); }
        }

        private string positionName;
        /// <summary>
        /// 工序名称
        /// </summary>
        public string PositionName
        {
            get { return positionName; }
            set { positionName = value.Replace("'", "\""); }
        }

        private string banciCode;
        /// <summary>
        /// 班次编号
        /// </summary>
        public string BanciCode
        {
            get { return banciCode; }
            set { banciCode = value.Replace("'", "\""); }
        }

        private string banciName;
        /// <summary>
        /// 班次名称
        /// </summary>
        public string BanciName
        {
            get { return banciName; }
            set { banciName = value.Replace("'", "\""); }
        }

        private string userCode;
        /// <summary>
        /// 操作员编号
        /// </summary>
        public string UserCode
        {
            get { return userCode; }
            set { userCode = value.Replace("'", "\""); }
        }

        private string userName;
        /// <summary>
        /// 操作员姓名
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set { userName = value.Replace("'", "\""); }
        }
        #endregion
    }
}
