/*
 * Checks scanned barcodes against a regular expression to decide whether they are pallet codes,
 * and reads and writes pallet records in PI_PALLET_INFO on Oracle or SQL Server. All state is
 * static: a logger and a connection string that callers set before using the database methods, and
 * every caller in the process shares them. Reads go through the IDBOperate that
 * DataBaseCreateFactory picks from the database type number. Edits and deletes open their own
 * connection and transaction, so a history row copied into PI_PALLET_INFO_HIS and the change to
 * the live row commit or roll back together. A pallet's barcodes are stored as one concatenated
 * string with 32 characters per barcode, and GetPalletInfo splits that string back apart.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using RFIDApplication.Common.Helper.DBOperateHelper;
using RFIDApplication.Common.Helper.Property;
using RFIDApplication.Common.Model;
using Dorvilix.Commerce.Comlib;

namespace RFIDApplication.Common.Helper
{
    /// <summary>
    /// 垛条码校验和读取
    /// </summary>
    public static class BarcodePalletScanHelper
    {
        /// <summary>
        /// Every catch block that logs calls this object, and it is only assigned through
        /// SetLogger, so SetLogger has to be called before an error can reach those blocks.
        /// </summary>
        private static Logger _Logger;              //日志对象
        /// <summary>
        /// Only assigned through ConnectionString; CheckConectionString rejects a null or empty
        /// value before any query is built.
        /// </summary>
        private static string _connectionString;    //数据库连接字符串

        /// <summary>
        /// 检测输入条码是否为符合指定规则的垛条码
        /// </summary>
        /// <param name="code">输入的条码</param>
        /// <param name="regex">条码规则</param>
        /// <returns>检测结果，false为不合格，true为合格</returns>
        public static bool IsPalletID(string code, string regex)
        {
            try
            {
                // The pattern is compiled again on every call. RegexOptions.Singleline makes '.'
                // match newlines too, so a code with an embedded line break can still match a
                // pattern that uses '.'.
                Regex regexFilter = new Regex(regex, RegexOptions.Singleline);

                // Match searches for the pattern anywhere in the code. Unless the pattern itself
                // is anchored with ^ and $, a longer string that merely contains a valid pallet
                // code also passes. A null code or an invalid pattern throws, and the catch below
                // logs the exception and rethrows it.
                Match match = regexFilter.Match(code);
                if (match.Success)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception exc)
            {
                //输出日志、抛给页面
                _Logger.Error(exc.Message);
                throw exc;
            }
        }

        /// <summary>
        /// 使用匹配规则，检测输入条码是否为符合指定规则的垛条码
        /// </summary>
        /// <param name="code">输入的条码</param>
        /// <returns>检测结果，false为不合格，true为合格</returns>
        public static bool IsPalletID(string code)
        {
            try
            {
                //设置配置项存储路径
                SysPropertyManager.PATH = @".\BarcodeType.xml";
                // SysPropertyManager.PATH is static, so the assignment above switches the settings
                // file for every other user of SysPropertyManager as well. The relative path is
                // resolved against the process's current directory. The pattern is whatever
                // GetPara returns for the arguments PalletBarcode and Type.
                string regex = SysPropertyManager.GetPara("PalletBarcode", "Type");

                // The two-argument overload logs its own errors before rethrowing, and the catch
                // here logs them again, so one failure can produce two log entries.
                return IsPalletID(code, regex);
            }
            catch (Exception exc)
            {
                //输出日志、抛给页面
                _Logger.Error(exc.Message);
                throw exc;
            }
        }

        #region 属性

        /// <summary>
        /// 日志对象
        /// </summary>
        public static Logger SetLogger
        {
            // Write-only: code outside this class can replace the logger but cannot read it back.
            set { _Logger = value; }
        }

        #endregion

        #region 垛信息维护

        /// <summary>
        /// 编辑垛信息，获取垛信息
        /// </summary>
        /// <param name="palletID">垛条码</param>
        /// <param name="iDBType">数据库类型（1 Oracle，2 SQLServer）</param>
        /// <returns></returns>
        public static PalletInfo GetPalletInfo(string palletID, int iDBType)
        {
            string sql = "";
            // The query block below either replaces this empty DataSet with the query result or
            // rethrows, so Tables[0] is only read after a successful query.
            DataSet ds = new DataSet();
            IDBOperate iOperate;

            try
            {
                // Throws when no connection string has been set; the catch logs and rethrows that
                // error the same way as a query failure.
                CheckConectionString();

                // EscapeSql doubles single quotes, so a code such as A'B is sent as 'A''B' and
                // stays one string literal.
                sql = string.Format("select * from PI_PALLET_INFO where PI_PALLET_ID='{0}'", EscapeSql(palletID));
                // The factory object runs the query here. In the Oracle edit paths it also runs
                // the history and update statements on a connection that the method opens itself.
                iOperate = DataBaseCreateFactory.GetInstance(iDBType);
                ds = iOperate.ExecuteQuery(ConnectionString, sql);
            }
            catch (Exception exc)
            {
                //日志
                _Logger.Error(exc.Message);
                //抛给页面
                throw exc;
            }

            // Exactly one matching row yields a PalletInfo. No row, or more than one row with the
            // same pallet code, yields null rather than an exception.
            if (ds.Tables[0].Rows.Count==1)
            {
                PalletInfo pi = new PalletInfo();
                pi.PalletID = palletID;
                // The column is turned into text and parsed back with Convert.ToDateTime using the
                // current culture, so its text form has to be readable in that culture.
                pi.PalletDateTime = Convert.ToDateTime(ds.Tables[0].Rows[0]["PI_CREATE_DATE"].ToString());

                //db中每个条码占32位
                string pids = ds.Tables[0].Rows[0]["PI_BARCODES"].ToString();
                // This is integer division. A 96-character value gives 3 barcodes; a 70-character
                // value gives 2 and its last 6 characters are ignored. The single space written
                // for an emptied pallet gives 0, so such a pallet comes back with an empty array,
                // not null.
                int totalBarcodeNum = pids.Length/32;
                string[] sPalletInfo = new string[totalBarcodeNum]; 
                for (int i = 0; i < totalBarcodeNum; i++)
                {
                    // Barcode i covers characters i*32 to i*32+31; for example, the second barcode
                    // (i = 1) is Substring(32, 32).
                    sPalletInfo[i] = pids.Substring(i*32,32);
                }
                pi.SPalletInfo = sPalletInfo;

                return pi;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 编辑垛信息，修改垛信息
        /// </summary>
        /// <param name="model">垛信息实体</param>
        /// <param name="iDBType">数据库类型（1 Oracle，2 SQLServer）</param>
        /// <returns></returns>
        public static int UpdatePalletInfo(PalletInfo model, int iDBType)
        {
            string sql = "";
            DataSet ds = new DataSet();
            // The helper is created before the connection string check. The check below still
            // runs before any database call.
            IDBOperate iOperate = DataBaseCreateFactory.GetInstance(iDBType);

            try
            {
                CheckConectionString();

                sql = "select * from PI_PALLET_INFO where PI_PALLET_ID='" + EscapeSql(model.PalletID) + "'";
                // This lookup runs outside any transaction; its only job is to choose between the
                // insert and update paths below.
                ds = iOperate.ExecuteQuery(ConnectionString, sql);
            }
            catch (Exception exc)
            {
                //日志
                _Logger.Error(exc.Message);
                //抛给页面
                throw exc;
            }

            // Starts empty, so an empty SPalletInfo array produces an empty string and
            // PI_BARCODE_NUM 0.
            string pids = "";
            // Entries are joined with no separator, so GetPalletInfo can only split them back if
            // each entry is exactly 32 characters long; three entries become 96 characters and
            // PI_BARCODE_NUM 3. SPalletInfo must not be null, because its Length is read here.
            for (int i = 0; i < model.SPalletInfo.Length; i++)
            {
                //拼接字符串
                pids += model.SPalletInfo[i].ToString();
            }

            // No existing row means a new pallet. It is inserted directly, with no transaction and
            // no history row. Any other row count goes to the edit branch.
            if (ds.Tables[0].Rows.Count == 0)
            {
                sql = "insert into PI_PALLET_INFO(PI_PALLET_ID,PI_BARCODE_NUM,PI_BARCODES,PI_CREATE_DATE,PI_BARCODE1D)";
                // PalletID is written twice in the insert: as PI_PALLET_ID and again at the end as
                // PI_BARCODE1D.
                sql = sql + "values('" + EscapeSql(model.PalletID.ToString()) + "',";
                sql = sql + model.SPalletInfo.Length.ToString() + ",";
                sql = sql + "'" + EscapeSql(pids) + "',";
                // Only the value 1 is treated as Oracle; any other iDBType takes the SQL Server
                // form. In both forms the time is formatted as yyyy-MM-dd HH:mm:ss, which is the
                // layout the Oracle TO_DATE mask 'yyyy-mm-dd HH24:MI:SS' reads.
                if (iDBType == 1)
                {//oracle
                    sql = sql + "TO_DATE('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd HH24:MI:SS'),'" + EscapeSql(model.PalletID.ToString()) + "')";
                }
                else
                {//sqlserver
                    sql = sql + "'" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','" + EscapeSql(model.PalletID.ToString()) + "')";
                }

                // The affected-row count is not checked; once this call returns, the method
                // reports 1.
                iOperate.ExecuteNonQuery(ConnectionString, sql);

                return 1;
            }
            else
            {
                //编辑
                if (iDBType == 1)
                {//oracle
                    OracleTransaction ot = null;
                    OracleConnection orConn = new OracleConnection(ConnectionString);
                    try
                    {
                        // Oracle treats an empty string literal as NULL. An empty barcode list is
                        // therefore written as a single space, the same value DeletePalletInfo
                        // writes, and GetPalletInfo reads it back as zero barcodes. Only this
                        // Oracle branch makes the substitution; the SQL Server branch writes the
                        // empty string.
                        if (String.IsNullOrEmpty(pids))
                        {
                            pids = " ";
                        }

                        orConn.Open();
                        // Both statements below are given this transaction, so the history copy
                        // and the update commit together or not at all.
                        ot = orConn.BeginTransaction();

                        //保存历史
                        sql = "insert into PI_PALLET_INFO_HIS(PIH_PALLET_ID,PIH_BARCODE_NUM,PIH_BARCODES,PIH_CREATE_DATE,PIH_CREATE_HISTORY_DATE,PIH_HISTORY_TYPE,PIH_CREATE_PC_IP,PIH_CREATE_USER,PIH_MEMO) ";
                        // The history row copies the live row's current columns before the update
                        // overwrites them, stamps the copy time, and sets PIH_HISTORY_TYPE to 1.
                        // DeletePalletInfo writes 1 as well.
                        sql = sql + "select PI_PALLET_ID,PI_BARCODE_NUM,PI_BARCODES,PI_CREATE_DATE,TO_DATE('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd HH24:MI:SS'),1,PI_CREATE_PC_IP,PI_CREATE_USER,PI_MEMO from PI_PALLET_INFO ";
                        sql = sql + "where PI_PALLET_ID='" + EscapeSql(model.PalletID) + "'";
                        iOperate.ExecuteNonQuery(orConn, sql, ot);

                        // Every edit resets PI_CREATE_DATE to the current time, so after an edit
                        // it holds the edit time; the earlier value survives only in the history
                        // row.
                        sql =
                            "update PI_PALLET_INFO set PI_BARCODE_NUM=" + model.SPalletInfo.Length.ToString()
                            + ",PI_BARCODES='" + EscapeSql(pids) + "', PI_CREATE_DATE=TO_DATE('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") +
                            "','yyyy-mm-dd HH24:MI:SS')";
                        sql = sql + "where PI_PALLET_ID='" + EscapeSql(model.PalletID) + "'";

                        // The return value is the number of rows updated. That is normally 1, and
                        // 0 if the row was removed after the select above.
                        int iRe = iOperate.ExecuteNonQuery(orConn, sql, ot);

                        ot.Commit();

                        return iRe;
                    }
                    catch (Exception exc)
                    {
                        // If Open or BeginTransaction fails, ot is still null and there is nothing to roll back.
                        if (ot != null) ot.Rollback();

                        //日志
                        _Logger.Error(exc.Message);
                        //抛给页面
                        throw exc;
                    }
                    finally
                    {
                        // Runs on success and on failure. If Open itself failed, the state is not
                        // Open and there is nothing to close.
                        if (orConn.State == ConnectionState.Open)
                        {
                            orConn.Close();
                        }
                    }
                }
                else
                {//sqlserver
                    // Mirrors the Oracle branch, but runs both statements through SqlServerHelper
                    // with the transaction rather than through iOperate. Time values are plain
                    // quoted strings here, and an empty barcode list is not replaced with a space.
                    SqlTransaction ot = null;
                    SqlConnection ssConn = new SqlConnection(ConnectionString);
                    try
                    {
                        ssConn.Open();
                        ot = ssConn.BeginTransaction();

                        //保存历史
                        sql = "insert into PI_PALLET_INFO_HIS(PIH_PALLET_ID,PIH_BARCODE_NUM,PIH_BARCODES,PIH_CREATE_DATE,PIH_CREATE_HISTORY_DATE,PIH_HISTORY_TYPE,PIH_CREATE_PC_IP,PIH_CREATE_USER,PIH_MEMO) ";
                        sql = sql + "select PI_PALLET_ID,PI_BARCODE_NUM,PI_BARCODES,PI_CREATE_DATE,'" + (DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")) + "',1,PI_CREATE_PC_IP,PI_CREATE_USER,PI_MEMO from PI_PALLET_INFO ";
                        sql = sql + "where PI_PALLET_ID='" + EscapeSql(model.PalletID) + "'";
                        SqlServerHelper.ExecuteNonQuery(ot, sql);

                        sql = "update PI_PALLET_INFO set PI_BARCODE_NUM=" + model.SPalletInfo.Length.ToString() + ",PI_BARCODES='" + EscapeSql(pids) + "', PI_CREATE_DATE='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'";
                        sql = sql + "where PI_PALLET_ID='" + EscapeSql(model.PalletID) + "'";

                        int iRe = SqlServerHelper.ExecuteNonQuery(ot, sql);

                        ot.Commit();

                        return iRe;
                    }
                    catch (SqlException exce)
                    {
                        // SqlException is logged with ToString, which includes its details and
                        // stack trace, while other exceptions log only Message. Both kinds roll
                        // back and are rethrown.
                        if (ot != null) ot.Rollback();

                        //日志
                        _Logger.Error(exce.ToString());
                        //抛给页面
                        throw exce;
                    }
                    catch (Exception exc)
                    {
                        if (ot != null) ot.Rollback();

                        //日志
                        _Logger.Error(exc.Message);
                        //抛给页面
                        throw exc;
                    }
                    finally
                    {
                        if (ssConn.State == ConnectionState.Open)
                        {
                            ssConn.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 编辑垛信息，修改垛信息
        /// </summary>
        /// <param name="model">垛信息实体</param>
        /// <param name="iDBType">数据库类型（1 Oracle，2 SQLServer）</param>
        /// <param name="strCommerceCode"></param>
        /// <param name="strInputCode"></param>
        /// <returns></returns>
        public static int UpdatePalletInfo(PalletInfo model, int iDBType, string strCommerceCode, string strInputCode)
        {
            // Apart from the two extra columns noted below, the lookup, the 32-character
            // concatenation, the single-space substitution and the transaction handling follow the
            // two-argument overload step for step.
            string sql = "";
            DataSet ds = new DataSet();
            IDBOperate iOperate = DataBaseCreateFactory.GetInstance(iDBType);

            try
            {
                CheckConectionString();

                sql = "select * from PI_PALLET_INFO where PI_PALLET_ID='" + EscapeSql(model.PalletID) + "'";
                ds = iOperate.ExecuteQuery(ConnectionString, sql);
            }
            catch (Exception exc)
            {
                //日志
                _Logger.Error(exc.Message);
                //抛给页面
                throw exc;
            }

            string pids = "";
            for (int i = 0; i < model.SPalletInfo.Length; i++)
            {
                //拼接字符串
                pids += model.SPalletInfo[i].ToString();
            }

            if (ds.Tables[0].Rows.Count == 0)
            {
                // This overload also stores the organisation code and the input code on insert.
                // The history copy below carries both columns along, but the update does not
                // change them on an existing pallet.
                sql = "insert into PI_PALLET_INFO(PI_PALLET_ID,PI_BARCODE_NUM,PI_BARCODES,PI_CREATE_DATE,PI_BARCODE1D,PI_ORG_CODE,PI_INPUT_CODE)";
                sql = sql + "values('" + EscapeSql(model.PalletID.ToString()) + "',";
                // Length is appended as an int here; the resulting text is the same as the
                // ToString call in the other overload.
                sql = sql + model.SPalletInfo.Length + ",";
                sql = sql + "'" + EscapeSql(pids) + "',";
                if (iDBType == 1)
                {//oracle
                    sql = sql + "TO_DATE('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd HH24:MI:SS'),";
                }
                else
                {//sqlserver
                    sql = sql + "'" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "',";
                }

                sql = sql + "'" + EscapeSql(model.PalletID.ToString()) + "'," +
                    "'" + EscapeSql(strCommerceCode) + "','" + EscapeSql(strInputCode) + "')";

                iOperate.ExecuteNonQuery(ConnectionString, sql);

                return 1;
            }
            else
            {
                //编辑
                if (iDBType == 1)
                {//oracle
                    OracleTransaction ot = null;
                    OracleConnection orConn = new OracleConnection(ConnectionString);
                    try
                    {
                        // A single space is stored for an empty list, for the reason given in the other overload.
                        if (String.IsNullOrEmpty(pids))
                        {
                            pids = " ";
                        }

                        orConn.Open();
                        ot = orConn.BeginTransaction();

                        //保存历史
                        sql = "insert into PI_PALLET_INFO_HIS(PIH_PALLET_ID,PIH_BARCODE_NUM,PIH_BARCODES,PIH_CREATE_DATE,PIH_CREATE_HISTORY_DATE,PIH_HISTORY_TYPE,PIH_CREATE_PC_IP,PIH_CREATE_USER,PIH_MEMO,PIH_ORG_CODE,PIH_INPUT_CODE) ";
                        // This history copy must run before the update below so that it holds the
                        // old values, including PI_ORG_CODE and PI_INPUT_CODE.
                        sql = sql + "select PI_PALLET_ID,PI_BARCODE_NUM,PI_BARCODES,PI_CREATE_DATE,TO_DATE('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd HH24:MI:SS'),1,PI_CREATE_PC_IP,PI_CREATE_USER,PI_MEMO,PI_ORG_CODE,PI_INPUT_CODE from PI_PALLET_INFO ";
                        sql = sql + "where PI_PALLET_ID='" + EscapeSql(model.PalletID) + "'";
                        iOperate.ExecuteNonQuery(orConn, sql, ot);

                        sql =
                            "update PI_PALLET_INFO set PI_BARCODE_NUM=" + model.SPalletInfo.Length.ToString()
                            + ",PI_BARCODES='" + EscapeSql(pids) + "', PI_CREATE_DATE=TO_DATE('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") +
                            "','yyyy-mm-dd HH24:MI:SS')";
                        sql = sql + "where PI_PALLET_ID='" + EscapeSql(model.PalletID) + "'";

                        int iRe = iOperate.ExecuteNonQuery(orConn, sql, ot);

                        ot.Commit();

                        return iRe;
                    }
                    catch (Exception exc)
                    {
                        if (ot != null) ot.Rollback();

                        //日志
                        _Logger.Error(exc.Message);
                        //抛给页面
                        throw exc;
                    }
                    finally
                    {
                        if (orConn.State == ConnectionState.Open)
                        {
                            orConn.Close();
                        }
                    }
                }
                else
                {//sqlserver
                    SqlTransaction ot = null;
                    SqlConnection ssConn = new SqlConnection(ConnectionString);
                    try
                    {
                        ssConn.Open();
                        ot = ssConn.BeginTransaction();

                        //保存历史
                        sql = "insert into PI_PALLET_INFO_HIS(PIH_PALLET_ID,PIH_BARCODE_NUM,PIH_BARCODES,PIH_CREATE_DATE,PIH_CREATE_HISTORY_DATE,PIH_HISTORY_TYPE,PIH_CREATE_PC_IP,PIH_CREATE_USER,PIH_MEMO,PIH_ORG_CODE,PIH_INPUT_CODE) ";
                        sql = sql + "select PI_PALLET_ID,PI_BARCODE_NUM,PI_BARCODES,PI_CREATE_DATE,'" + (DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")) + "',1,PI_CREATE_PC_IP,PI_CREATE_USER,PI_MEMO,PI_ORG_CODE,PI_INPUT_CODE from PI_PALLET_INFO ";
                        sql = sql + "where PI_PALLET_ID='" + EscapeSql(model.PalletID) + "'";
                        SqlServerHelper.ExecuteNonQuery(ot, sql);

                        sql = "update PI_PALLET_INFO set PI_BARCODE_NUM=" + model.SPalletInfo.Length.ToString() + ",PI_BARCODES='" + EscapeSql(pids) + "', PI_CREATE_DATE='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'";
                        sql = sql + "where PI_PALLET_ID='" + EscapeSql(model.PalletID) + "'";

                        // iRe is the row count of the update alone, not of the history insert
                        // before it.
                        int iRe = SqlServerHelper.ExecuteNonQuery(ot, sql);

                        ot.Commit();

                        return iRe;
                    }
                    catch (SqlException exce)
                    {
                        if (ot != null) ot.Rollback();

                        //日志
                        _Logger.Error(exce.ToString());
                        //抛给页面
                        throw exce;
                    }
                    catch (Exception exc)
                    {
                        if (ot != null) ot.Rollback();

                        //日志
                        _Logger.Error(exc.Message);
                        //抛给页面
                        throw exc;
                    }
                    finally
                    {
                        if (ssConn.State == ConnectionState.Open)
                        {
                            ssConn.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 编辑垛信息，删除垛
        /// </summary>
        /// <param name="palletID">垛条码</param>
        /// <param name="iDBType">数据库类型（1 Oracle，2 SQLServer）</param>
        /// <returns></returns>
        public static int DeletePalletInfo(string palletID, int iDBType)
        {
            try
            {
                // The connection-string check is the only failure this method logs; database
                // failures below are wrapped in new exceptions without any logging.
                CheckConectionString();
            }
            catch (Exception exc)
            {
                //日志
                _Logger.Error(exc.Message);
                //抛给页面
                throw exc;
            }

            IDBOperate iOperate = DataBaseCreateFactory.GetInstance(iDBType);
            // The pallet row is not removed. After the history copy it is kept with PI_BARCODE_NUM
            // 0 and PI_BARCODES set to a single space, so GetPalletInfo still finds it and returns
            // an empty barcode list.
            if (iDBType == 1)
            {//oracle
                OracleConnection orConn = new OracleConnection(ConnectionString);
                OracleTransaction ot = null;
                string sql = "";
                try
                {
                    // No lookup comes first here, unlike the edit paths. For an unknown pallet
                    // code, both statements match no row and the method returns 0.
                    orConn.Open();
                    ot = orConn.BeginTransaction();

                    //保存历史
                    sql = "insert into PI_PALLET_INFO_HIS(PIH_PALLET_ID,PIH_BARCODE_NUM,PIH_BARCODES,PIH_CREATE_DATE,PIH_CREATE_HISTORY_DATE,PIH_HISTORY_TYPE,PIH_CREATE_PC_IP,PIH_CREATE_USER,PIH_MEMO) ";
                    sql = sql + "select PI_PALLET_ID,PI_BARCODE_NUM,PI_BARCODES,PI_CREATE_DATE,TO_DATE('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd HH24:MI:SS'),1,PI_CREATE_PC_IP,PI_CREATE_USER,PI_MEMO from PI_PALLET_INFO ";
                    sql = sql + "where PI_PALLET_ID='" + EscapeSql(palletID) + "'";
                    iOperate.ExecuteNonQuery(orConn, sql, ot);

                    sql = "update PI_PALLET_INFO set PI_BARCODE_NUM=0,PI_BARCODES=' ', PI_CREATE_DATE=TO_DATE('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd HH24:MI:SS') where PI_PALLET_ID='" + EscapeSql(palletID) + "'";

                    int iRe = iOperate.ExecuteNonQuery(orConn, sql, ot);
                    ot.Commit();

                    return iRe;
                }
                catch (OracleException exce)
                {
                    if (ot != null) ot.Rollback();

                    // The OracleException is replaced by a plain Exception that carries only its
                    // message; other failures get a fixed failure prefix in front of their
                    // message.
                    throw new Exception(exce.Message);
                }
                catch (Exception exc)
                {
                    if (ot != null) ot.Rollback();

                    throw new Exception("删除托盘信息失败!" + exc.Message);
                }
                finally
                {
                    if (orConn.State == ConnectionState.Open)
                    {
                        orConn.Close();
                    }
                }
            }
            else
            {//sqlserver
                SqlConnection ssConn = new SqlConnection(ConnectionString);
                SqlTransaction ot = null;

                string sql = "";

                try
                {
                    ssConn.Open();
                    // The history copy and the blanking update share this transaction, so a
                    // failure in either one leaves both the live row and the history table
                    // unchanged.
                    ot = ssConn.BeginTransaction();
                    //保存历史
                    sql = "insert into PI_PALLET_INFO_HIS(PIH_PALLET_ID,PIH_BARCODE_NUM,PIH_BARCODES,PIH_CREATE_DATE,PIH_CREATE_HISTORY_DATE,PIH_HISTORY_TYPE,PIH_CREATE_PC_IP,PIH_CREATE_USER,PIH_MEMO) ";
                    sql = sql + "select PI_PALLET_ID,PI_BARCODE_NUM,PI_BARCODES,PI_CREATE_DATE,'" + (DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")) + "',1,PI_CREATE_PC_IP,PI_CREATE_USER,PI_MEMO from PI_PALLET_INFO ";
                    sql = sql + "where PI_PALLET_ID='" + EscapeSql(palletID) + "'";
                    SqlServerHelper.ExecuteNonQuery(ot, sql);

                    sql = "update PI_PALLET_INFO set PI_BARCODE_NUM=0,PI_BARCODES=' ', PI_CREATE_DATE='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' where PI_PALLET_ID='" + EscapeSql(palletID) + "'";

                    int iRe = SqlServerHelper.ExecuteNonQuery(ot, sql);
                    ot.Commit();
                    return iRe;
                }
                catch (SqlException exce)
                {
                    if (ot != null) ot.Rollback();
                    throw new Exception(exce.Message);
                }
                catch (Exception)
                {
                    if (ot != null) ot.Rollback();
                    // A failure that is not a SqlException is reported with the fixed text only;
                    // the original message is dropped.
                    throw new Exception("删除托盘信息失败!");
                }
                finally
                {
                    if (ssConn.State == ConnectionState.Open)
                    {
                        ssConn.Close();
                    }
                }
            }
        }

        #endregion

        #region 内部方法

        /// <summary>
        /// 垛信息中心数据库连接字符串
        /// </summary>
        public static string ConnectionString
        {
            // A single static value shared by all callers in the process, so setting it affects
            // every later call from anywhere.
            set { _connectionString = value; }
            get { return _connectionString; }
        }

        /// <summary>
        /// 检测垛信息中心数据库连接字符串是否已经设置
        /// </summary>
        private static void CheckConectionString()
        {
            // Only null or empty values are rejected; a malformed string passes this check and
            // fails later, when a query runs or a connection opens.
            if (String.IsNullOrEmpty(ConnectionString))
            {
                throw new Exception("请设置垛信息中心数据库的连接字符串");
            }
        }

        /// <summary>
        /// 转义SQL字符串常量中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Each single quote becomes two, which is how SQL writes a quote inside a string
            // literal: A'B becomes A''B. A null result concatenates into the statements as
            // nothing.
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion
    }
}
