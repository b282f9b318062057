/*
 * Records, checks and removes pallet rows in the PI_PALLET_INFO table, keyed by pallet ID, with
 * the pallet's product codes kept in PI_BARCODES as one string joined with no separator. Each
 * database call builds its SQL text by concatenation, first running the values through
 * EscapeSqlText, and sends it through the IDBOperate instance chosen in the constructor. The write
 * and scan methods read the pallet row first and then update it or insert a new one. The sort-scan
 * methods instead try an update and insert only when it touched no rows. The stored database type
 * picks the date syntax, and BInsertBarcodesToPIDB must be set before calling the overloads that
 * read it.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using RFIDApplication.Common.Helper.DBOperateHelper;
using RFIDApplication.Common.Model;

namespace RFIDApplication.Common.Helper
{
    /// <summary>
    /// 更新Pallet Info帮助类
    /// </summary>
    public class UpdatePalletInfo
    {
        /// <summary>
        /// 包装检测扫描将已读到的Barcodes也加到PI_BARCODES表
        /// </summary>
        private bool _bInsertBarcodesToPIDB = false;

        /// <summary>
        /// Read only by the WriteRFIDToPalletInfo and ScanRFIDToPalletInfo overloads that take
        /// commerceCode and inputCode, and by the UpdateSortScanStatus overload that takes
        /// commerceCode; every other write always stores the barcodes. When false, those overloads
        /// leave PI_BARCODES out of the SQL entirely, so an update keeps whatever barcodes the row
        /// already has and an insert gives that column no value from this code.
        /// </summary>
        public bool BInsertBarcodesToPIDB
        {
            get
            {
                return _bInsertBarcodesToPIDB;
            }
            set
            {
                _bInsertBarcodesToPIDB = value;
            }
        }

        /// <summary>
        /// 作用与PalletHelper中的DBOperateHelper一样。数据库类型。1:Oracle;2:Sql Server
        /// </summary>
        private IDBOperate _idboperate;
        /// <summary>
        /// Compared with 1 in each method that writes a date, to choose between TO_DATE with an
        /// explicit pattern and the plain DateTime.Now text. The parameterless constructor never
        /// assigns it, so it stays 0 and those instances always take the non-1 branch.
        /// </summary>
        private int _iDBType;

        /// <summary>
        /// 带参构造函数
        /// </summary>
        /// <param name="iDBType"></param>
        public UpdatePalletInfo(int iDBType)
        {
            // Stored before the factory call so that one value decides both the IDBOperate
            // implementation and the date syntax used later in the SQL text.
            this._iDBType = iDBType;
            // Every database call in the class goes through this one instance, so the class works
            // against a single database type for its whole life.
            _idboperate = DataBaseCreateFactory.GetInstance(iDBType);
        }

        /// <summary>
        /// 无参构造函数
        /// </summary>
        public UpdatePalletInfo()
        {
            // _iDBType has not been assigned at this point, so the factory receives 0 and the
            // field keeps 0 for the later date-syntax checks.
            _idboperate = DataBaseCreateFactory.GetInstance(_iDBType);
        }

        #region 更新Pallet信息

        /// <summary>
        /// Upserts the row for palletID. Only sqlConnection.ConnectionString is read; the
        /// connection object itself is neither opened nor used, so the helper works with the string
        /// alone. It returns true after either the UPDATE or the INSERT branch. It returns false,
        /// with the stack trace in errorDesc, on any exception, including a null palletinfo.
        /// </summary>
        public bool WriteRFIDToPalletInfo(SqlConnection sqlConnection, string palletID, string[] palletinfo, ref string errorDesc)
        {
            try
            {
                // count is the number of code entries and is stored as PI_BARCODE_NUM; it is not
                // the length of the joined string. For example, {"A1","B22"} gives count 2 and
                // barcodes "A1B22".
                int count = palletinfo.Length;
                string barcodes = "";
                for (int i = 0; i < count; i++)
                {
                    // Codes are joined with no separator, so the stored text can only be split
                    // apart again by a fixed width, as GetPalletInfoByBarcode does with
                    // 32-character pieces. A null element adds nothing to the string.
                    barcodes += palletinfo[i];
                }
                // Escaping runs once on the whole joined string, so each quote is doubled exactly
                // once; for example, O'K becomes O''K inside the literal.
                barcodes = EscapeSqlText(barcodes);
                palletID = EscapeSqlText(palletID);

                // The existence check uses the pallet ID alone; the barcodes play no part in
                // choosing between UPDATE and INSERT.
                string strsql = "SELECT * FROM PI_PALLET_INFO WHERE (PI_PALLET_ID = '" + palletID + "')";
                DataSet ds = new DataSet();

                // The table name "Table1" given here is the name the following check reads back
                // from the DataSet.
                _idboperate.FillDataSet(sqlConnection.ConnectionString, strsql.ToString(), ds, "Table1");

                // Any number of matching rows above zero sends control to the UPDATE, which then
                // rewrites every row with that pallet ID.
                if (ds != null && ds.Tables["Table1"] != null && ds.Tables["Table1"].Rows.Count > 0)
                {
                    // Type 1 wraps the timestamp in TO_DATE with a matching format mask, so the
                    // text is parsed with exactly the pattern it was written in.
                    if (this._iDBType == 1)
                    {
                        // Besides overwriting the count, the barcodes and PI_CREATE_DATE, this
                        // resets PI_SORT_STATUS to 0. Rewriting a pallet therefore clears a sort
                        // mark set earlier by UpdateSortScanStatus.
                        strsql = "UPDATE PI_PALLET_INFO SET PI_BARCODE_NUM = " + count + ",PI_BARCODES='" + barcodes + "',PI_CREATE_DATE=" 
                            + "TO_DATE('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd HH24:MI:SS'),PI_SORT_STATUS=" + 0 + " WHERE PI_PALLET_ID='" + palletID + "'";
                    }
                    else
                    {
                        // DateTime.Now is turned into text with the current culture's default
                        // format here, so the text the server receives depends on the client
                        // machine's culture settings.
                        strsql = "UPDATE PI_PALLET_INFO SET PI_BARCODE_NUM = " + count + ",PI_BARCODES='" + barcodes + "',PI_CREATE_DATE='"
                            + DateTime.Now + "',PI_SORT_STATUS=" + 0 + " WHERE PI_PALLET_ID='" + palletID + "'";
                    }
                    _idboperate.ExecuteNonQuery(sqlConnection.ConnectionString, strsql.ToString());
                }
                else
                {
                    if (this._iDBType == 1)
                    {
                        // The INSERT does not name PI_SORT_STATUS, so a new row's sort status
                        // comes from the table definition rather than from this code.
                        strsql = "INSERT INTO PI_PALLET_INFO(PI_PALLET_ID, PI_BARCODE_NUM, PI_BARCODES, PI_CREATE_DATE) VALUES ("
                            + "'" + palletID + "'," + count + ",'" + barcodes + "',TO_DATE('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd HH24:MI:SS'))";
                    }
                    else
                    {
                        strsql = "INSERT INTO PI_PALLET_INFO(PI_PALLET_ID, PI_BARCODE_NUM, PI_BARCODES, PI_CREATE_DATE) VALUES ("
                           + "'" + palletID + "'," + count + ",'" + barcodes + "','" + DateTime.Now + "')";
                    }
                    _idboperate.ExecuteNonQuery(sqlConnection.ConnectionString, strsql.ToString());
                }
                return true;
            }
            catch (Exception e)
            {
                // Only the stack trace is handed back, not the exception message, and the caller
                // sees false.
                errorDesc = e.StackTrace;
                return false;
            }
        }

        /// <summary>
        /// 更新垛信息
        /// </summary>
        /// <param name="sqlConnectionString"></param>
        /// <param name="palletID">垛条码</param>
        /// <param name="palletinfo">产品条码</param>
        /// <param name="errorDesc">字符串处理信息</param>
        /// <returns></returns>
        public bool WriteRFIDToPalletInfo(string sqlConnectionString, string palletID, string[] palletinfo, ref string errorDesc)
        {
            // Same upsert as the SqlConnection overload, including the reset of PI_SORT_STATUS to
            // 0, but it takes the connection string directly.
            try
            {
                // Example: three codes give PI_BARCODE_NUM 3, whatever the combined length of
                // their text.
                int count = palletinfo.Length;
                string barcodes = "";
                for (int i = 0; i < count; i++)
                {
                    barcodes += palletinfo[i];
                }
                barcodes = EscapeSqlText(barcodes);
                palletID = EscapeSqlText(palletID);

                string strsql = "SELECT * FROM PI_PALLET_INFO WHERE (PI_PALLET_ID = '" + palletID + "')";
                DataSet ds = new DataSet();

                _idboperate.FillDataSet(sqlConnectionString, strsql.ToString(), ds, "Table1");

                // One or more existing rows for the pallet lead to the UPDATE; otherwise a new row
                // is inserted without a sort status.
                if (ds != null && ds.Tables["Table1"] != null && ds.Tables["Table1"].Rows.Count > 0)
                {
                    if (this._iDBType == 1)
                    {
                        strsql = "UPDATE PI_PALLET_INFO SET PI_BARCODE_NUM = " + count + ",PI_BARCODES='" + barcodes + "',PI_CREATE_DATE="
                            + "TO_DATE('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd HH24:MI:SS'), PI_SORT_STATUS=" + 0 + " WHERE PI_PALLET_ID='" + palletID + "'";
                    }
                    else
                    {
                        strsql = "UPDATE PI_PALLET_INFO SET PI_BARCODE_NUM = " + count + ",PI_BARCODES='" + barcodes + "',PI_CREATE_DATE='"
                            + DateTime.Now + "',PI_SORT_STATUS=" + 0 + " WHERE PI_PALLET_ID='" + palletID + "'";
                    }
                    _idboperate.ExecuteNonQuery(sqlConnectionString, strsql.ToString());
                }
                else
                {
                    if (this._iDBType == 1)
                    {
                        strsql = "INSERT INTO PI_PALLET_INFO(PI_PALLET_ID, PI_BARCODE_NUM, PI_BARCODES, PI_CREATE_DATE) VALUES ("
                            + "'" + palletID + "'," + count + ",'" + barcodes + "',TO_DATE('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd HH24:MI:SS'))";
                    }
                    else
                    {
                        strsql = "INSERT INTO PI_PALLET_INFO(PI_PALLET_ID, PI_BARCODE_NUM, PI_BARCODES, PI_CREATE_DATE) VALUES ("
                           + "'" + palletID + "'," + count + ",'" + barcodes + "','" + DateTime.Now + "')";
                    }
                    _idboperate.ExecuteNonQuery(sqlConnectionString, strsql.ToString());
                }
                return true;
            }
            catch (Exception e)
            {
                // Any failure, from a null array to a database error, ends here with false and the
                // stack trace.
                errorDesc = e.StackTrace;
                return false;
            }
        }

        /// <summary>
        /// 更新垛信息入库单位信息
        /// </summary>
        /// <param name="sqlConnectionString"></param>
        /// <param name="palletID">垛条码</param>
        /// <param name="palletinfo">产品条码</param>
        /// <param name="errorDesc">字符串处理信息</param>
        /// <returns></returns>
        public bool WriteRFIDToPalletInfo(string sqlConnectionString, string palletID, string[] palletinfo,string commerceCode,string inputCode, ref string errorDesc)
        {
            // Upsert that also stores PI_ORG_CODE and PI_INPUT_CODE and writes the barcodes only
            // when BInsertBarcodesToPIDB is true.
            try
            {
                // count comes from the array even when the flag is off, so PI_BARCODE_NUM is still
                // written while PI_BARCODES is skipped.
                int count = palletinfo.Length;
                string barcodes = "";
                if (this.BInsertBarcodesToPIDB)
                {
                    for (int i = 0; i < count; i++)
                    {
                        barcodes += palletinfo[i];
                    }
                }
                // With the flag off, barcodes stays empty; it is escaped but never placed in the
                // SQL.
                barcodes = EscapeSqlText(barcodes);
                palletID = EscapeSqlText(palletID);
                // A null commerceCode or inputCode stays null through EscapeSqlText and then
                // concatenates as empty text, giving '' in the statement.
                commerceCode = EscapeSqlText(commerceCode);
                inputCode = EscapeSqlText(inputCode);

                string strsql = "SELECT * FROM PI_PALLET_INFO WHERE (PI_PALLET_ID = '" + palletID + "')";
                DataSet ds = new DataSet();

                _idboperate.FillDataSet(sqlConnectionString, strsql.ToString(), ds, "Table1");

                if (ds != null && ds.Tables["Table1"] != null && ds.Tables["Table1"].Rows.Count > 0)
                {
                    if (this._iDBType == 1)
                    {
                        // The trailing comma is needed because at least PI_CREATE_DATE always
                        // follows, whether or not PI_BARCODES is added.
                        strsql = "UPDATE PI_PALLET_INFO SET PI_BARCODE_NUM = " + count + ",";
                        // Leaving the column out entirely, rather than writing '', keeps the
                        // barcodes already stored when the flag is off.
                        if (this.BInsertBarcodesToPIDB)
                        {
                            strsql += "PI_BARCODES='" + barcodes + "',";
                        }
                        // Like the four-argument overloads, this UPDATE resets PI_SORT_STATUS to
                        // 0, and it also overwrites the organisation and input codes.
                        strsql += "PI_CREATE_DATE = TO_DATE('" 
                            + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd HH24:MI:SS'), PI_SORT_STATUS=" + 0 + ",PI_ORG_CODE = '" + commerceCode + "',PI_INPUT_CODE = '" + inputCode 
                            + "' WHERE PI_PALLET_ID='" + palletID + "'";
                    }
                    else
                    {
                        strsql = "UPDATE PI_PALLET_INFO SET PI_BARCODE_NUM = " + count + ",";
                        if (this.BInsertBarcodesToPIDB)
                        {
                            strsql += "PI_BARCODES='" + barcodes + "',";
                        }
                        // Non-1 branch: same columns as above, with the date as DateTime.Now's
                        // default text instead of TO_DATE.
                        strsql += "PI_CREATE_DATE='"
                            + DateTime.Now + "',PI_SORT_STATUS=" + 0 + ",PI_ORG_CODE = '" + commerceCode + "',PI_INPUT_CODE = '" + inputCode + "' WHERE PI_PALLET_ID='" + palletID + "'";
                    }
                    _idboperate.ExecuteNonQuery(sqlConnectionString, strsql.ToString());
                }
                else
                {
                    if (this._iDBType == 1)
                    {
                        // The flag is tested twice, once for the column list and once for the
                        // values. Both tests must stay in step, or the number of columns and
                        // values would differ.
                        strsql = "INSERT INTO PI_PALLET_INFO(PI_PALLET_ID, PI_BARCODE_NUM, ";
                        if (this.BInsertBarcodesToPIDB)
                        {
                            strsql += "PI_BARCODES, ";
                        }
                        // The column list closes with the three fixed columns, and the VALUES list
                        // opens with the pallet ID and count.
                        strsql += "PI_CREATE_DATE,PI_ORG_CODE,PI_INPUT_CODE) VALUES ("
                            + "'" + palletID + "'," + count + ",";
                        if (this.BInsertBarcodesToPIDB)
                        {
                            strsql += "'" + barcodes + "',";
                        }
                        // The closing values follow the same order as the column list: date, then
                        // organisation code, then input code.
                        strsql += "TO_DATE('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd HH24:MI:SS'),'" + commerceCode + "','" + inputCode + "')";
                    }
                    else
                    {
                        strsql = "INSERT INTO PI_PALLET_INFO(PI_PALLET_ID, PI_BARCODE_NUM, ";
                        if (this.BInsertBarcodesToPIDB)
                        {
                            strsql += "PI_BARCODES, ";
                        }
                        strsql += "PI_CREATE_DATE,PI_ORG_CODE,PI_INPUT_CODE) VALUES ("
                            + "'" + palletID + "'," + count + ",";
                        if (this.BInsertBarcodesToPIDB)
                        {
                            strsql += "'" + barcodes + "',";
                        }
                        // Same INSERT as the type-1 branch, with the date as DateTime.Now's
                        // default text.
                        strsql += "'" + DateTime.Now + "','" + commerceCode + "','" + inputCode + "')";
                    }
                    _idboperate.ExecuteNonQuery(sqlConnectionString, strsql.ToString());
                }
                return true;
            }
            catch (Exception e)
            {
                errorDesc = e.StackTrace;
                return false;
            }
        }

        #endregion

        #region 判断该垛是否存在

        /// <summary>
        /// 判断该垛是否存在
        /// </summary>
        /// <param name="sqlConnection"></param>
        /// <param name="palletID"></param>
        /// <param name="palletinfo"></param>
        /// <returns></returns>
        public bool IsExistPalletInfo(SqlConnection sqlConnection, string palletID, string[] palletinfo)
        {

            // Returns true only when a row matches both the pallet ID and the exact joined barcode
            // string. The same codes in a different order form a different string and give false.
            int count = palletinfo.Length;
            string strPalletinfo = "";
            for (int i = 0; i < count; i++)
            {
                strPalletinfo += palletinfo[i];
            }
            strPalletinfo = EscapeSqlText(strPalletinfo);
            palletID = EscapeSqlText(palletID);

            // PI_BARCODES is compared with = against the whole joined string, so a partial list of
            // codes does not match.
            string strsql = "SELECT * FROM PI_PALLET_INFO WHERE ("
                + "PI_PALLET_ID = '" + palletID + "'" + " AND " + "PI_BARCODES=" + "'" + strPalletinfo + "')";
            DataSet ds = new DataSet();

            _idboperate.FillDataSet(sqlConnection.ConnectionString, strsql.ToString(), ds, "Table1");

            // Any matching row counts; with no match, or an empty result, the method returns
            // false.
            if (ds != null && ds.Tables["Table1"] != null && ds.Tables["Table1"].Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断该垛是否存在
        /// </summary>
        /// <param name="sqlConnectionString"></param>
        /// <param name="palletID"></param>
        /// <param name="palletinfo"></param>
        /// <returns></returns>
        public bool IsExistPalletInfo(string sqlConnectionString, string palletID, string[] palletinfo)
        {

            // Same check as the SqlConnection overload, taking the connection string directly; no
            // exception is caught here, so database errors reach the caller.
            int count = palletinfo.Length;
            string strPalletinfo = "";
            for (int i = 0; i < count; i++)
            {
                strPalletinfo += palletinfo[i];
            }
            strPalletinfo = EscapeSqlText(strPalletinfo);
            palletID = EscapeSqlText(palletID);

            string strsql = "SELECT * FROM PI_PALLET_INFO WHERE ("
                + "PI_PALLET_ID = '" + palletID + "'" + " AND " + "PI_BARCODES=" + "'" + strPalletinfo + "')";
            DataSet ds = new DataSet();

            _idboperate.FillDataSet(sqlConnectionString, strsql.ToString(), ds, "Table1");

            if (ds != null && ds.Tables["Table1"] != null && ds.Tables["Table1"].Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        #endregion 判断该垛是否存在

        #region 扫描Pallet信息

        /// <summary>
        /// 扫描Pallet信息
        /// </summary>
        /// <param name="sqlConnection"></param>
        /// <param name="palletID"></param>
        /// <param name="palletinfo"></param>
        /// <param name="errorDesc"></param>
        /// <returns></returns>
        public bool ScanRFIDToPalletInfo(SqlConnection sqlConnection, string palletID, string[] palletinfo, ref string errorDesc)
        {
            // Joining and escaping run before the try, so a null palletinfo throws to the caller
            // instead of returning false.
            int count = palletinfo.Length;
            string barcodes = "";
            for (int i = 0; i < count; i++)
            {
                barcodes += palletinfo[i];
            }
            barcodes = EscapeSqlText(barcodes);
            palletID = EscapeSqlText(palletID);

            try
            {
                string strsql = "SELECT * FROM PI_PALLET_INFO WHERE (PI_PALLET_ID = '" + palletID + "')";
                DataSet ds = new DataSet();

                _idboperate.FillDataSet(sqlConnection.ConnectionString, strsql.ToString(), ds, "Table1");

                if (ds != null && ds.Tables["Table1"] != null && ds.Tables["Table1"].Rows.Count > 0)
                {
                    // Unlike WriteRFIDToPalletInfo, this UPDATE leaves PI_SORT_STATUS untouched,
                    // so a scan keeps any existing sort mark.
                    if (this._iDBType == 1)
                    {
                        // Rewrites the count, the barcodes and PI_CREATE_DATE for every row with
                        // this pallet ID.
                        strsql = "UPDATE PI_PALLET_INFO SET PI_BARCODE_NUM = " + count + ",PI_BARCODES='" + barcodes + "',PI_CREATE_DATE="
                            + "TO_DATE('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd HH24:MI:SS') WHERE PI_PALLET_ID='" + palletID + "'";
                    }
                    else
                    {
                        strsql = "UPDATE PI_PALLET_INFO SET PI_BARCODE_NUM = " + count + ",PI_BARCODES='" + barcodes + "',PI_CREATE_DATE='"
                            + DateTime.Now + "' WHERE PI_PALLET_ID='" + palletID + "'";
                    }
                    _idboperate.ExecuteNonQuery(sqlConnection.ConnectionString, strsql.ToString());
                }
                else
                {
                    if (this._iDBType == 1)
                    {
                        // A new row gets no sort status from this code, as in the write methods.
                        strsql = "INSERT INTO PI_PALLET_INFO(PI_PALLET_ID, PI_BARCODE_NUM, PI_BARCODES, PI_CREATE_DATE) VALUES ("
                            + "'" + palletID + "'," + count + ",'" + barcodes + "',TO_DATE('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd HH24:MI:SS'))";
                    }
                    else
                    {
                        strsql = "INSERT INTO PI_PALLET_INFO(PI_PALLET_ID, PI_BARCODE_NUM, PI_BARCODES, PI_CREATE_DATE) VALUES ("
                          + "'" + palletID + "'," + count + ",'" + barcodes + "','" + DateTime.Now + "')";
                    }
                    _idboperate.ExecuteNonQuery(sqlConnection.ConnectionString, strsql.ToString());
                }
                return true;
            }
            catch (Exception e)
            {
                errorDesc = e.StackTrace;
                return false;
            }
        }

        /// <summary>
        /// 扫描Pallet信息
        /// </summary>
        /// <param name="sqlConnectionString"></param>
        /// <param name="palletID"></param>
        /// <param name="palletinfo"></param>
        /// <param name="errorDesc"></param>
        /// <returns></returns>
        public bool ScanRFIDToPalletInfo(string sqlConnectionString, string palletID, string[] palletinfo, ref string errorDesc)
        {
            // Same scan upsert as the SqlConnection overload; sort status is kept on update, and a
            // null array throws before the try.
            int count = palletinfo.Length;
            string barcodes = "";
            for (int i = 0; i < count; i++)
            {
                barcodes += palletinfo[i];
            }
            barcodes = EscapeSqlText(barcodes);
            palletID = EscapeSqlText(palletID);

            try
            {
                string strsql = "SELECT * FROM PI_PALLET_INFO WHERE (PI_PALLET_ID = '" + palletID + "')";
                DataSet ds = new DataSet();

                _idboperate.FillDataSet(sqlConnectionString, strsql.ToString(), ds, "Table1");

                // Existing rows are updated in place; otherwise a new row is inserted.
                if (ds != null && ds.Tables["Table1"] != null && ds.Tables["Table1"].Rows.Count > 0)
                {
                    if (this._iDBType == 1)
                    {
                        strsql = "UPDATE PI_PALLET_INFO SET PI_BARCODE_NUM = " + count + ",PI_BARCODES='" + barcodes + "',PI_CREATE_DATE="
                            + "TO_DATE('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd HH24:MI:SS') WHERE PI_PALLET_ID='" + palletID + "'";
                    }
                    else
                    {
                        strsql = "UPDATE PI_PALLET_INFO SET PI_BARCODE_NUM = " + count + ",PI_BARCODES='" + barcodes + "',PI_CREATE_DATE='"
                            + DateTime.Now + "' WHERE PI_PALLET_ID='" + palletID + "'";
                    }
                    _idboperate.ExecuteNonQuery(sqlConnectionString, strsql.ToString());
                }
                else
                {
                    if (this._iDBType == 1)
                    {
                        strsql = "INSERT INTO PI_PALLET_INFO(PI_PALLET_ID, PI_BARCODE_NUM, PI_BARCODES, PI_CREATE_DATE) VALUES ("
                            + "'" + palletID + "'," + count + ",'" + barcodes + "',TO_DATE('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd HH24:MI:SS'))";
                    }
                    else
                    {
                        strsql = "INSERT INTO PI_PALLET_INFO(PI_PALLET_ID, PI_BARCODE_NUM, PI_BARCODES, PI_CREATE_DATE) VALUES ("
                          + "'" + palletID + "'," + count + ",'" + barcodes + "','" + DateTime.Now + "')";
                    }
                    _idboperate.ExecuteNonQuery(sqlConnectionString, strsql.ToString());
                }
                return true;
            }
            catch (Exception e)
            {
                errorDesc = e.StackTrace;
                return false;
            }
        }

        /// <summary>
        /// 扫描Pallet信息
        /// </summary>
        /// <param name="sqlConnectionString"></param>
        /// <param name="palletID"></param>
        /// <param name="palletinfo"></param>
        /// <param name="errorDesc"></param>
        /// <returns></returns>
        public bool ScanRFIDToPalletInfo(string sqlConnectionString, string palletID, string[] palletinfo,
            string commerceCode, string inputCode, ref string errorDesc)
        {
            // Here the codes are always joined, even when BInsertBarcodesToPIDB is false; the flag
            // only decides whether they reach the SQL.
            int count = palletinfo.Length;
            string barcodes = "";
            for (int i = 0; i < count; i++)
            {
                barcodes += palletinfo[i];
            }
            barcodes = EscapeSqlText(barcodes);
            palletID = EscapeSqlText(palletID);
            // A null code stays null and is written as '' by the concatenation below.
            commerceCode = EscapeSqlText(commerceCode);
            inputCode = EscapeSqlText(inputCode);

            try
            {
                string strsql = "SELECT * FROM PI_PALLET_INFO WHERE (PI_PALLET_ID = '" + palletID + "')";
                DataSet ds = new DataSet();

                _idboperate.FillDataSet(sqlConnectionString, strsql.ToString(), ds, "Table1");

                if (ds != null && ds.Tables["Table1"] != null && ds.Tables["Table1"].Rows.Count > 0)
                {
                    if (this._iDBType == 1)
                    {
                        // Unlike its WriteRFIDToPalletInfo counterpart, this UPDATE does not touch
                        // PI_SORT_STATUS, though it does overwrite the organisation and input
                        // codes.
                        strsql = "UPDATE PI_PALLET_INFO SET PI_BARCODE_NUM = " + count + ",";
                        if (this.BInsertBarcodesToPIDB)
                        {
                            strsql += "PI_BARCODES='" + barcodes + "',";
                        }
                        strsql += "PI_CREATE_DATE = TO_DATE('"
                            + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd HH24:MI:SS'),PI_ORG_CODE = '" + commerceCode + "',PI_INPUT_CODE = '" + inputCode
                            + "' WHERE PI_PALLET_ID='" + palletID + "'";
                    }
                    else
                    {
                        // Non-1 branch: same columns, with the date as the culture-formatted
                        // DateTime.Now text.
                        strsql = "UPDATE PI_PALLET_INFO SET PI_BARCODE_NUM = " + count + ",";
                        if (this.BInsertBarcodesToPIDB)
                        {
                            strsql += "PI_BARCODES='" + barcodes + "',";
                        }
                        strsql += "PI_CREATE_DATE='" 
                            + DateTime.Now + "',PI_ORG_CODE = '" + commerceCode + "',PI_INPUT_CODE = '" + inputCode
                            + "' WHERE PI_PALLET_ID='" + palletID + "'";
                    }
                    _idboperate.ExecuteNonQuery(sqlConnectionString, strsql.ToString());
                }
                else
                {
                    if (this._iDBType == 1)
                    {
                        // As in the write overload, the column list and the value list each test
                        // the flag, and they must agree on whether PI_BARCODES is present.
                        strsql = "INSERT INTO PI_PALLET_INFO(PI_PALLET_ID, PI_BARCODE_NUM, ";
                        if (this.BInsertBarcodesToPIDB)
                        {
                            strsql += "PI_BARCODES, ";
                        }
                        strsql += "PI_CREATE_DATE,PI_ORG_CODE,PI_INPUT_CODE) VALUES ("
                            + "'" + palletID + "'," + count + ",";
                        if (this.BInsertBarcodesToPIDB)
                        {
                            strsql += "'" + barcodes + "',";
                        }
                        strsql += "TO_DATE('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd HH24:MI:SS'),'" + commerceCode + "','" + inputCode + "')";
                    }
                    else
                    {
                        strsql = "INSERT INTO PI_PALLET_INFO(PI_PALLET_ID, PI_BARCODE_NUM, ";
                        if (this.BInsertBarcodesToPIDB)
                        {
                            strsql += "PI_BARCODES, ";
                        }
                        strsql += "PI_CREATE_DATE,PI_ORG_CODE,PI_INPUT_CODE) VALUES ("
                            + "'" + palletID + "'," + count + ",";
                        if (this.BInsertBarcodesToPIDB)
                        {
                            strsql += "'" + barcodes + "',";
                        }
                        // The value order must follow the column order above: date, organisation
                        // code, input code.
                        strsql += "'" + DateTime.Now + "','" + commerceCode + "','" + inputCode + "')";
                    }
                    _idboperate.ExecuteNonQuery(sqlConnectionString, strsql.ToString());
                }
                return true;
            }
            catch (Exception e)
            {
                errorDesc = e.StackTrace;
                return false;
            }
        }


        /// <summary>
        /// Same scan upsert as the four-argument string overload, and it also hands back through
        /// strSQL the UPDATE or INSERT text that was executed, not the SELECT.
        /// </summary>
        public bool ScanRFIDToPalletInfo(string sqlConnectionString, string palletID, string[] palletinfo, ref string errorDesc,ref string strSQL)
        {
            int count = palletinfo.Length;
            string barcodes = "";
            for (int i = 0; i < count; i++)
            {
                barcodes += palletinfo[i];
            }
            barcodes = EscapeSqlText(barcodes);
            palletID = EscapeSqlText(palletID);

            try
            {
                string strsql = "SELECT * FROM PI_PALLET_INFO WHERE (PI_PALLET_ID = '" + palletID + "')";
                DataSet ds = new DataSet();

                _idboperate.FillDataSet(sqlConnectionString, strsql.ToString(), ds, "Table1");

                if (ds != null && ds.Tables["Table1"] != null && ds.Tables["Table1"].Rows.Count > 0)
                {
                    if (this._iDBType == 1)
                    {
                        strsql = "UPDATE PI_PALLET_INFO SET PI_BARCODE_NUM = " + count + ",PI_BARCODES='" + barcodes + "',PI_CREATE_DATE="
                            + "TO_DATE('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd HH24:MI:SS') WHERE PI_PALLET_ID='" + palletID + "'";
                    }
                    else
                    {
                        strsql = "UPDATE PI_PALLET_INFO SET PI_BARCODE_NUM = " + count + ",PI_BARCODES='" + barcodes + "',PI_CREATE_DATE='"
                            + DateTime.Now + "' WHERE PI_PALLET_ID='" + palletID + "'";
                    }
                    _idboperate.ExecuteNonQuery(sqlConnectionString, strsql.ToString());
                }
                else
                {
                    if (this._iDBType == 1)
                    {
                        strsql = "INSERT INTO PI_PALLET_INFO(PI_PALLET_ID, PI_BARCODE_NUM, PI_BARCODES, PI_CREATE_DATE) VALUES ("
                            + "'" + palletID + "'," + count + ",'" + barcodes + "',TO_DATE('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd HH24:MI:SS'))";
                    }
                    else
                    {
                        strsql = "INSERT INTO PI_PALLET_INFO(PI_PALLET_ID, PI_BARCODE_NUM, PI_BARCODES, PI_CREATE_DATE) VALUES ("
                          + "'" + palletID + "'," + count + ",'" + barcodes + "','" + DateTime.Now + "')";
                    }
                    _idboperate.ExecuteNonQuery(sqlConnectionString, strsql.ToString());
                }
                // strSQL is assigned only on success; on an exception the caller's variable keeps
                // whatever value it had before.
                strSQL = strsql;
                return true;
            }
            catch (Exception e)
            {
                errorDesc = e.StackTrace;
                return false;
            }
        }

        #endregion 扫描Pallet信息

        #region 公共

        /// <summary>
        /// 根据连接字符串获取连接对象
        /// </summary>
        /// <param name="sqlConnectionString">连接字符串</param>
        /// <returns>连接对象</returns>
        private SqlConnection GetLocalConnection(string sqlConnectionString)
        {
            // On success the caller owns the returned connection, which is already open, and is
            // responsible for closing or disposing it.
            SqlConnection sqlConnection = null;
            try
            {
                sqlConnection = new SqlConnection(sqlConnectionString);
                sqlConnection.Open();
            }
            catch (Exception sqlEx)
            {
                throw sqlEx;
            }

            return sqlConnection;
        }

        /// <summary>
        /// 将单引号成对转义，以便作为SQL字符串常量使用
        /// </summary>
        /// <param name="value">原始字符串</param>
        /// <returns>转义后的字符串</returns>
        private static string EscapeSqlText(string value)
        {
            // Doubling each single quote lets the value sit inside a '...' SQL literal; for
            // example, A'B becomes A''B. A null value is returned unchanged.
            return value == null ? value : value.Replace("'", "''");
        }

        #endregion 公共

        #region 判断是否是分拣扫描

        /// <summary>
        /// 判断是否是分拣扫描
        /// </summary>
        /// <param name="sqlConnectionString"></param>
        /// <param name="palletID"></param>
        /// <param name="palletinfo"></param>
        /// <returns></returns>
        public bool IsSortScan(string sqlConnectionString, string palletID, string[] palletinfo)
        {
            // Returns true only when the row matching both the pallet ID and the exact joined
            // barcodes has PI_SORT_STATUS equal to 1.
            int count = palletinfo.Length;
            string strPalletinfo = "";
            for (int i = 0; i < count; i++)
            {
                strPalletinfo += palletinfo[i];
            }
            strPalletinfo = EscapeSqlText(strPalletinfo);
            palletID = EscapeSqlText(palletID);

            // Only the status column is read, so the check below can use column index 0.
            string strsql = "SELECT PI_SORT_STATUS FROM PI_PALLET_INFO WHERE ("
                + "PI_PALLET_ID = '" + palletID + "'" + " AND " + "PI_BARCODES=" + "'" + strPalletinfo + "')";
            DataSet ds = new DataSet();

            _idboperate.FillDataSet(sqlConnectionString, strsql.ToString(), ds, "Table1");

            if (ds != null && ds.Tables["Table1"] != null && ds.Tables["Table1"].Rows.Count > 0)
            {
                // Only the first row's first column is examined, compared as text. A DBNull value
                // turns into an empty string and so gives false, like 0.
                if (ds.Tables["Table1"].Rows[0][0].ToString() == "1")
                {
                    return true;
                }
            }

            // Reached when no row matches or the status is anything other than "1".
            return false;
        }

        /// <summary>
        /// 更新分拣扫描状态
        /// </summary>
        /// <param name="sqlConnectionString"></param>
        /// <param name="palletID"></param>
        /// <param name="palletinfo"></param>
        /// <param name="errorDesc"></param>
        /// <returns></returns>
        public bool UpdateSortScanStatus(string sqlConnectionString, string palletID, string[] palletinfo, ref string errorDesc)
        {
            // Marks the pallet as sorted. It tries an UPDATE first and inserts a row with status 1
            // only when the UPDATE affected no rows.
            try
            {
                int count = palletinfo.Length;
                string barcodes = "";
                for (int i = 0; i < count; i++)
                {
                    barcodes += palletinfo[i];
                }
                barcodes = EscapeSqlText(barcodes);
                palletID = EscapeSqlText(palletID);

                // The status is written here as the quoted text '1', while the INSERT below writes
                // an unquoted 1.
                string strsql = "UPDATE PI_PALLET_INFO SET PI_SORT_STATUS='" + 1 + "' WHERE PI_PALLET_ID='" + palletID + "'";

                // Both the pallet ID and the exact joined barcode string must match. The same
                // pallet with different codes is treated as absent, and a new row is inserted.
                strsql += " AND PI_BARCODES='" + barcodes + "'";

                // The affected-row count stands in for a separate existence query.
                int iActiveNum = _idboperate.ExecuteNonQuery(sqlConnectionString, strsql.ToString());

                // Using <= 0 covers both zero rows and any negative count the helper may return.
                if (iActiveNum <= 0)
                {
                    if (this._iDBType == 1)
                    {
                        // After this INSERT, or after a successful UPDATE, a row with sort status
                        // 1 exists for this pallet and barcode string.
                        strsql = "INSERT INTO PI_PALLET_INFO(PI_PALLET_ID,PI_BARCODE_NUM,PI_BARCODES,PI_SORT_STATUS,PI_CREATE_DATE) VALUES('" + palletID + "'," 
                            +count+ ",'" + barcodes + "'," + 1 + ",TO_DATE('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd HH24:MI:SS'))";
                    }
                    else
                    {
                        strsql = "INSERT INTO PI_PALLET_INFO(PI_PALLET_ID,PI_BARCODE_NUM,PI_BARCODES,PI_SORT_STATUS,PI_CREATE_DATE) VALUES('" + palletID
                            + "'," + count + ",'" + barcodes + "'," + 1 + ",'" + DateTime.Now + "')";
                    }
                    _idboperate.ExecuteNonQuery(sqlConnectionString, strsql.ToString());
                }
                return true;
            }
            catch (Exception e)
            {
                errorDesc = e.StackTrace;
                return false;
            }
        }

        /// <summary>
        /// 更新出库分拣扫描状态
        /// </summary>
        /// <param name="sqlConnectionString"></param>
        /// <param name="palletID"></param>
        /// <param name="palletinfo"></param>
        /// <param name="commerceCode">出库企业码</param>
        /// <param name="errorDesc"></param>
        /// <returns></returns>
        public bool UpdateSortScanStatus(string sqlConnectionString, string palletID, string[] palletinfo,string commerceCode, ref string errorDesc)
        {
            // Outbound variant: sets the sort status and the organisation code, matching on the
            // pallet ID alone.
            try
            {
                int count = palletinfo.Length;
                string barcodes = "";
                for (int i = 0; i < count; i++)
                {
                    barcodes += palletinfo[i];
                }
                barcodes = EscapeSqlText(barcodes);
                palletID = EscapeSqlText(palletID);
                commerceCode = EscapeSqlText(commerceCode);

                // Unlike the four-argument overload, the WHERE clause ignores the barcodes, and
                // PI_BARCODES is not rewritten, so every row with this pallet ID is marked.
                string strsql = "UPDATE PI_PALLET_INFO SET PI_SORT_STATUS='" + 1 + "',PI_ORG_CODE = '" + commerceCode
                    + "' WHERE PI_PALLET_ID='" + palletID + "'";
                
                // If no row has this pallet ID, the count is 0 and a new row is inserted below.
                int iActiveNum = _idboperate.ExecuteNonQuery(sqlConnectionString, strsql.ToString());

                if (iActiveNum <= 0)
                {
                    if (this._iDBType == 1)
                    {
                        // Even on insert, PI_BARCODES is written only when BInsertBarcodesToPIDB
                        // is true. PI_BARCODE_NUM still gets the array length.
                        strsql = "INSERT INTO PI_PALLET_INFO(PI_PALLET_ID, PI_BARCODE_NUM, ";
                        if (this.BInsertBarcodesToPIDB)
                        {
                            strsql += "PI_BARCODES, ";
                        }
                        strsql += "PI_SORT_STATUS,PI_CREATE_DATE,PI_ORG_CODE) VALUES ("
                            + "'" + palletID + "'," + count + ",";
                        if (this.BInsertBarcodesToPIDB)
                        {
                            strsql += "'" + barcodes + "',";
                        }
                        // The empty string only keeps the expression as string concatenation; the
                        // status value is the unquoted 1.
                        strsql += "" + 1 + ",TO_DATE('"
                            + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-mm-dd HH24:MI:SS'),'" + commerceCode + "')";
                    }
                    else
                    {
                        strsql = "INSERT INTO PI_PALLET_INFO(PI_PALLET_ID, PI_BARCODE_NUM, ";
                        if (this.BInsertBarcodesToPIDB)
                        {
                            strsql += "PI_BARCODES, ";
                        }
                        strsql += "PI_SORT_STATUS,PI_CREATE_DATE,PI_ORG_CODE) VALUES ("
                            + "'" + palletID + "'," + count + ",";
                        if (this.BInsertBarcodesToPIDB)
                        {
                            strsql += "'" + barcodes + "',";
                        }
                        // Non-1 branch: the same values, with the date as DateTime.Now's default
                        // text.
                        strsql += "" + 1 + ",'"
                            + DateTime.Now + "','" + commerceCode + "')";
                    }
                    _idboperate.ExecuteNonQuery(sqlConnectionString, strsql.ToString());
                }
                return true;
            }
            catch (Exception e)
            {
                errorDesc = e.StackTrace;
                return false;
            }
        }

        #endregion 判断是否是分拣扫描

        #region 废置垛

        /// <summary>
        /// 矿证号废置垛
        /// </summary>
        /// <param name="_palletinfo">垛信息</param>
        /// <returns></returns>
        public bool DeletePalletInfo(string strConnectionString, PalletInfo _palletinfo, ref string strErrString)
        {
            // ret stays false unless the try block completes.
            bool ret = false;
            try
            {
                // A null _palletinfo throws here, and the catch turns it into false with the
                // message.
                string strPalletID = EscapeSqlText(_palletinfo.PalletID);

                string strSQL = "select * from PI_PALLET_INFO where PI_PALLET_ID='" + strPalletID + "'";
                // ExecuteQuery returns its own DataSet, which is read through Tables[0] rather
                // than a named table.
                DataSet ds = _idboperate.ExecuteQuery(strConnectionString, strSQL);
                // When no row exists, nothing is deleted but the method still returns true, so
                // true means "no such pallet row remains" rather than "a row was removed".
                if (ds != null && ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
                {
                    // Removes every row with this pallet ID, whatever barcodes or status they
                    // hold.
                    strSQL = "delete from PI_PALLET_INFO where PI_PALLET_ID='" + strPalletID + "'";
                    _idboperate.ExecuteNonQuery(strConnectionString, strSQL);
                }
                ret = true;
            }
            catch (Exception ex)
            {
                // Unlike the other methods, this reports the exception message instead of the
                // stack trace.
                strErrString = ex.Message;
                ret = false;
            }
            return ret;
        }

        #endregion

        #region 根据条码获取垛信息

        /// <summary>
        /// 根据条码获取垛信息
        /// </summary>
        /// <param name="strConnectString"></param>
        /// <param name="strBarcode">条码</param>
        /// <param name="strErrString"></param>
        /// <returns></returns>
        public PalletInfo GetPalletInfoByBarcode(string strConnectString, string strBarcode, ref string strErrString)
        {
            // A PalletInfo is always returned; when nothing is found it keeps its default fields,
            // and callers must check strErrString. On success strErrString is left as the caller
            // passed it.
            PalletInfo palletInfo = new PalletInfo();
            try
            {
                // LIKE '%code%' matches the code anywhere inside the joined string; for example,
                // ABC matches a stored XXABCYY. Only quotes are escaped, so % or _ in the code
                // still act as LIKE wildcards.
                string strSQL = string.Format("select PI_PALLET_ID,PI_BARCODES from PI_PALLET_INFO where PI_BARCODES like '%{0}%'", EscapeSqlText(strBarcode));
                DataSet ds = _idboperate.ExecuteQuery(strConnectString, strSQL);
                // Zero rows, or no result, leaves the returned object empty and sets the not-found
                // message.
                if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count < 1)
                {
                    strErrString = "不存在对应的垛信息！";
                }
                else if (ds.Tables[0].Rows.Count == 1)
                {
                    palletInfo.PalletID = ds.Tables[0].Rows[0][0].ToString();
                    string strtemp = ds.Tables[0].Rows[0][1].ToString();
                    // The stored string is cut into 32-character pieces, and any remainder shorter
                    // than 32 is dropped. For example, a 70-character string gives 2 pieces, and
                    // its last 6 characters are lost.
                    int iCount = strtemp.Length / 32;
                    string[] strSInfo = new string[iCount];

                    for (int j = 0; j < iCount; j++)
                    {
                        // Piece j covers characters j*32 to j*32+31.
                        strSInfo[j] = strtemp.Substring(j * 32, 32);
                    }

                    palletInfo.SPalletInfo = strSInfo;
                }
                else if (ds.Tables[0].Rows.Count > 1)
                {
                    // More than one matching pallet is reported as an error, and the returned
                    // object stays empty.
                    strErrString = "查询到的垛信息不止1垛！";
                }
                else
                {
                    strErrString = "获取垛信息失败！";
                }

            }
            catch (Exception ex)
            {
                // Only the message is reported; the returned object keeps whatever fields were set
                // before the exception.
                strErrString = ex.Message;
            }

            return palletInfo;
        }

        #endregion
    }
}
