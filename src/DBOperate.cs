/*
 * Loads base-code tables for brand specifications, organisations and countries into SQL Server,
 * and queries them back. Text data must pass a CRC32 check and is then split into records. Each
 * record is split on ';' and its fields are bound to a stored procedure, with one call per record.
 * The three-argument InsertBaseCode clears the target table itself and reports record failures in
 * message boxes. The four-argument overload splits on a marker, does not clear the table, and
 * stops with an exception at the first failed record; DeleteDBBaseCode clears a table through
 * SqlServerHelper. All inserts and queries share the single Conn built in the constructor, which
 * each method opens and closes itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Dorvilix.Commerce.Comlib;
using RFIDApplication.Common.Helper.IndustryBaseCode.Bussiness;

namespace RFIDApplication.Common.Helper
{
    /// <summary>
    /// 主要数据库更新操作、主数据操作类。
    /// </summary>
    public class DBOperate
    {
        /// <summary>
        /// The one connection used by every insert and query of an instance. It stays null when the
        /// constructor gets an empty string or cannot build it, and then those methods fail when
        /// they touch it.
        /// </summary>
        private SqlConnection Conn;
        private string strConnection = "";
        private UpdateBCOperate ubcoperate = new UpdateBCOperate();
        /// <summary>
        /// Every log call here first checks this field for null, so setting Logger to null silences
        /// all logging from this class.
        /// </summary>
        private Logger _logger = PublicLogger.Log;
        public Logger Logger
        {
            get { return _logger; }
            set { _logger = value; }
        }

        public DBOperate(string SqlConnection)//数据库连接字符串
        {
            this.strConnection = SqlConnection;
            // An empty string leaves Conn null. Errors from building the connection, such as a
            // malformed string, are shown in a message box rather than thrown.
            if (strConnection != "")
            {
                try
                {
                    Conn = new SqlConnection(strConnection);

                }
                catch (Exception err)
                {
                    MessageHelper.MsgError(err.ToString());
                }
            }
        }

        /// <summary>
        /// 将得到的基础代码数据进行CRC32检验后，写回数据库
        /// </summary>
        /// <param name="data">基础代码数据</param>
        /// <param name="type">类型 2 品牌规格 3 组织机构 4 国家地区</param>
        /// <param name="StrBrand"></param>
        public void InsertBaseCode(string data, int type, string StrBrand)
        {
            if (_logger != null)
                _logger.Info("In InsertBaseCode —— 将得到的基础代码数据进行CRC32检验后，写回数据库");

            // Nothing is written unless CRC32.CheckResult accepts the data. A type other than 2, 3
            // or 4 also writes nothing and never opens the connection.
            if (CRC32.CheckResult(data))
            {

                // A record is the text before each "\r\n". Text after the last one is dropped, so
                // the final record needs its own line break to be loaded.
                ArrayList all = ConvertStrToList(data, "\r\n");//将数据转换为以行分离的数组，每行为一个数据，数据之间以";"分割
                // One command object is reused: first for the table delete as plain text, then for
                // the stored procedure. The parameters are added once, and only their values
                // change per record.
                SqlCommand InsBrandCmd = new SqlCommand();//写入品牌规格命令
                InsBrandCmd.Connection = Conn;
                switch (type)
                {
                    case 2://添加品牌规格
                        if (_logger != null)
                            _logger.Info("InsertBaseCode —— 准备将得到的品牌规格数据写入数据库！");

                        // The whole table is cleared before loading, so afterwards it holds only
                        // the records that were inserted successfully. The delete and the inserts
                        // are separate statements with no transaction around them.
                        string strDelBrandSQL = "DELETE FROM CL_CIG_BRAND";
                        InsBrandCmd.CommandText = strDelBrandSQL;
                        InsBrandCmd.CommandType = CommandType.Text;
                        try
                        {
                            // The connection opened here for the delete stays open for all the
                            // inserts below.
                            InsBrandCmd.Connection.Open();
                            InsBrandCmd.ExecuteNonQuery();
                        }
                        catch (Exception)
                        {
                            MessageHelper.MsgError("删除表数据出错!牌号规格表！");
                            InsBrandCmd.Connection.Close();
                            return;
                        }
                        InsBrandCmd.CommandType = CommandType.StoredProcedure;
                        InsBrandCmd.CommandText = "CL_CIG_BRAND_PRO";

                        InsBrandCmd.Parameters.Add(new SqlParameter("@CB_CODE", SqlDbType.VarChar, 13));
                        InsBrandCmd.Parameters.Add(new SqlParameter("@CB_NAME", SqlDbType.VarChar, 100));
                        InsBrandCmd.Parameters.Add(new SqlParameter("@CB_USEAGE", SqlDbType.Char, 1));
                        InsBrandCmd.Parameters.Add(new SqlParameter("@CB_PACKAMOUNT", SqlDbType.Int, 4));
                        for (int i = 0; i < all.Count; i++) //依次写入数据库中，每行数据以";"作为分割符。
                        {
                            string strBrand = all[i].ToString();
                            // The appended ';' gives the last field a separator after it, which
                            // ConvertStrToList needs in order to keep that field. Field 0 is not
                            // stored. Example: "X;A01;Foo;1;20" with StrBrand "69" gives CB_CODE
                            // "69A01", CB_NAME "Foo", CB_USEAGE "1" and CB_PACKAMOUNT 20. A record
                            // with fewer than four fields after field 0 throws out of the method
                            // from the ArrayList indexer.
                            strBrand += ";";
                            ArrayList BrandInfo = ConvertStrToList(strBrand, ";");
                            InsBrandCmd.Parameters["@CB_CODE"].Value = StrBrand + BrandInfo[1];
                            InsBrandCmd.Parameters["@CB_NAME"].Value = BrandInfo[2];
                            InsBrandCmd.Parameters["@CB_USEAGE"].Value = BrandInfo[3];
                            try
                            {
                                // A pack amount that is not an integer, including an empty field,
                                // skips the whole record with no log entry or message.
                                Convert.ToInt32(BrandInfo[4]);
                            }
                            catch
                            {
                                continue;
                            }
                            InsBrandCmd.Parameters["@CB_PACKAMOUNT"].Value = Convert.ToInt32(BrandInfo[4]);
                            InsBrandCmd.UpdatedRowSource = UpdateRowSource.None;
                            try
                            {
                                // A failed record is logged and shown to the user, and the loop
                                // goes on with the next record.
                                InsBrandCmd.ExecuteNonQuery();
                                if (_logger != null)
                                    _logger.Info("InsertBaseCode —— 将得到的品牌规格数据（" + strBrand + "）写入数据库成功！");

                            }
                            catch (Exception erra)
                            {
                                if (_logger != null)
                                    _logger.Error("InsertBaseCode —— 将得到的品牌规格数据（" + strBrand + "）写入数据库失败！");

                                MessageHelper.MsgError(erra.Message);
                            }
                        }
                        // Closed after the loop, so also when the last line is skipped or fails
                        // or there are no lines.
                        InsBrandCmd.Connection.Close();
                        break;
                    case 3://添加组织机构
                        if (_logger != null)
                            _logger.Info("InsertBaseCode —— 准备将得到的组织机构数据写入数据库！");

                        // Same delete-then-insert pattern as the brand case. Fields 1 and 2 are
                        // the code and the name, with no StrBrand prefix, and field 0 is ignored.
                        string strDelOrgSQL = "DELETE FROM CL_ORG_CODE";
                        InsBrandCmd.CommandText = strDelOrgSQL;
                        InsBrandCmd.CommandType = CommandType.Text;
                        try
                        {
                            InsBrandCmd.Connection.Open();
                            InsBrandCmd.ExecuteNonQuery();
                        }
                        catch (Exception)
                        {
                            MessageHelper.MsgError("删除表数据出错!组织机构表！");
                            InsBrandCmd.Connection.Close();
                            return;
                        }
                        InsBrandCmd.CommandType = CommandType.StoredProcedure;
                        InsBrandCmd.CommandText = "CL_ORG_CODE_PRO";

                        InsBrandCmd.Parameters.Add(new SqlParameter("@CB_ORG_CODE", SqlDbType.VarChar, 8));
                        InsBrandCmd.Parameters.Add(new SqlParameter("@CB_ORG_NAME", SqlDbType.VarChar, 100));
                        for (int i = 0; i < all.Count; i++) //依次写入数据库中，每行数据以";"作为分割符。
                        {
                            string strOrg = all[i].ToString();
                            strOrg += ";";
                            ArrayList BrandInfo = ConvertStrToList(strOrg, ";");
                            InsBrandCmd.Parameters["@CB_ORG_CODE"].Value = BrandInfo[1];
                            InsBrandCmd.Parameters["@CB_ORG_NAME"].Value = BrandInfo[2];
                            InsBrandCmd.UpdatedRowSource = UpdateRowSource.None;
                            try
                            {
                                InsBrandCmd.ExecuteNonQuery();
                                if (_logger != null)
                                    _logger.Info("InsertBaseCode —— 将得到的组织机构数据（" + strOrg + "）写入数据库成功！");

                            }
                            catch (Exception errb)
                            {
                                if (_logger != null)
                                    _logger.Error("InsertBaseCode —— 将得到的组织机构数据（" + strOrg + "）写入数据库失败！");

                                MessageHelper.MsgError(errb.Message);
                            }
                        }
                        InsBrandCmd.Connection.Close();
                        break;
                    case 4://添加国家地区
                        if (_logger != null)
                            _logger.Info("InsertBaseCode —— 准备将得到的国家地区数据写入数据库！");

                        // Same pattern again for countries, with fields 1 and 2 as the code and
                        // the name.
                        string strDelCountrySQL = "DELETE FROM CL_COUNTRY_CODE";
                        InsBrandCmd.CommandText = strDelCountrySQL;
                        InsBrandCmd.CommandType = CommandType.Text;
                        try
                        {
                            InsBrandCmd.Connection.Open();
                            InsBrandCmd.ExecuteNonQuery();
                        }
                        catch (Exception)
                        {
                            // As in the brand and organisation cases, a failed delete leaves the
                            // country table as it was and nothing is inserted.
                            MessageHelper.MsgError("删除表数据出错!国家地区表！");
                            InsBrandCmd.Connection.Close();
                            return;
                        }
                        InsBrandCmd.CommandType = CommandType.StoredProcedure;
                        InsBrandCmd.CommandText = "CL_COUNTRY_CODE_PRO";

                        InsBrandCmd.Parameters.Add(new SqlParameter("@CC_CODE", SqlDbType.VarChar, 8));
                        InsBrandCmd.Parameters.Add(new SqlParameter("@CC_NAME", SqlDbType.VarChar, 100));
                        for (int i = 0; i < all.Count; i++) //依次写入数据库中，每行数据以";"作为分割符。
                        {
                            string strCountry = all[i].ToString();
                            strCountry += ";";
                            ArrayList BrandInfo = ConvertStrToList(strCountry, ";");
                            InsBrandCmd.Parameters["@CC_CODE"].Value = BrandInfo[1];
                            InsBrandCmd.Parameters["@CC_NAME"].Value = BrandInfo[2];
                            InsBrandCmd.UpdatedRowSource = UpdateRowSource.None;
                            try
                            {
                                InsBrandCmd.ExecuteNonQuery();
                                if (_logger != null)
                                    _logger.Info("InsertBaseCode —— 将得到的国家地区数据（" + strCountry + "）写入数据库成功！");

                            }
                            catch (Exception errb)
                            {
                                if (_logger != null)
                                    _logger.Error("InsertBaseCode —— 将得到的国家地区数据（" + strCountry + "）写入数据库失败！");

                                MessageHelper.MsgError(errb.Message);
                            }
                        }
                        InsBrandCmd.Connection.Close();
                        break;
                }
            }

            if (_logger != null)
                _logger.Info("Out InsertBaseCode —— 将得到的基础代码数据进行CRC32检验后，写回数据库");

        }

        /// <summary>
        /// 更新代码前，先将数据库中原有的基础代码数据删除
        /// </summary>
        /// <param name="flag">0、品牌规格；1、组织机构；2、国家地区</param>
        /// <param name="DBConnection">DBOperate类中不需要赋任何值，但在使用该方法中，必须用ADO类。SqlServerHelper.SysConnectionString = DBConnection;去赋值</param>
        public void DeleteDBBaseCode(int flag, string DBConnection)
        {
            if (_logger != null)
                _logger.Info("In DeleteDBBaseCode —— 更新代码前，先将原来数据库中的删除！");

            string strSQL = "";
            // The flag numbering here is 0 for brand, 1 for organisation and 2 for country, unlike
            // InsertBaseCode's 2, 3 and 4. Any other flag deletes nothing and still logs entry and
            // exit.
            switch (flag)
            {
                case 0:
                    strSQL = "delete from CL_CIG_BRAND";
                    // The string is stored in SqlServerHelper's static SysConnectionString, so it
                    // stays set for any later SqlServerHelper use, not only this delete. This
                    // instance's Conn is not used here.
                    SqlServerHelper.SysConnectionString = DBConnection;
                    try
                    {
                        SqlServerHelper.ExecuteNonQuery(strSQL);
                        if (_logger != null)
                            _logger.Info("In DeleteDBBaseCode —— 更新代码前，删除品牌规格信息成功！");
                    }
                    catch
                    {
                        if (_logger != null)
                            _logger.Info("In DeleteDBBaseCode —— 更新代码前，删除品牌规格信息失败！");

                        // The caught exception is replaced by one with a fixed message, and the
                        // failure is logged at Info level rather than Error.
                        throw new Exception("删除数据库中品牌规格失败！");
                    }
                    break;
                case 1:
                    strSQL = "delete from CL_ORG_CODE";
                    SqlServerHelper.SysConnectionString = DBConnection;
                    try
                    {
                        SqlServerHelper.ExecuteNonQuery(strSQL);
                        if (_logger != null)
                            _logger.Info("In DeleteDBBaseCode —— 更新代码前，删除组织机构信息成功！");
                    }
                    catch
                    {
                        if (_logger != null)
                            _logger.Info("In DeleteDBBaseCode —— 更新代码前，删除组织机构信息失败！");

                        throw new Exception("删除数据库中组织机构失败！");
                    }
                    break;
                case 2:
                    strSQL = "delete from CL_COUNTRY_CODE";
                    SqlServerHelper.SysConnectionString = DBConnection;
                    try
                    {
                        SqlServerHelper.ExecuteNonQuery(strSQL);
                        if (_logger != null)
                            _logger.Info("In DeleteDBBaseCode —— 更新代码前，删除国际地区信息成功！");
                    }
                    catch
                    {
                        if (_logger != null)
                            _logger.Info("In DeleteDBBaseCode —— 更新代码前，删除国际地区信息失败！");

                        throw new Exception("删除数据库中国家地区失败！");
                    }
                    break;
            }

            if (_logger != null)
                _logger.Info("Out DeleteDBBaseCode —— 更新代码前，先将原来数据库中的删除！");
        }

        /// <summary>
        /// 将得到的基础代码数据进行CRC32检验后，写回数据库
        /// </summary>
        /// <param name="data">基础代码数据</param>
        /// <param name="type">类型 2 品牌规格 3 组织机构 4 国家地区</param>
        /// <param name="StrBrand">品牌</param>
        /// <param name="strMark">新数据标记</param>
        public void InsertBaseCode(string data, int type, string StrBrand, string strMark)
        {
            if (_logger != null)
                _logger.Info("In InsertBaseCode（U盘方式更新） —— 将得到的基础代码数据进行CRC32检验后，写回数据库");

            // Same CRC32 gate and type codes as the other overload, but the table is not cleared
            // first, so the stored procedure runs against whatever rows the table already holds.
            if (CRC32.CheckResult(data))
            {

                // Records are cut out by the strMark marker from the end of data backwards, so
                // they are inserted in reverse order. Each record starts with the marker, which
                // ends up in field 0, and field 0 is not stored.
                ArrayList all = ConvertStrToList(data, strMark, 1);//将数据转换为以行分离的数组，每行为一个数据，数据之间以";"分割
                SqlCommand InsBrandCmd = new SqlCommand();//写入品牌规格命令
                InsBrandCmd.Connection = Conn;
                switch (type)
                {
                    case 2://添加品牌规格
                        if (_logger != null)
                            _logger.Info("InsertBaseCode（U盘方式更新） —— 准备将得到的品牌规格数据写入数据库！");

                        InsBrandCmd.CommandType = CommandType.StoredProcedure;
                        InsBrandCmd.CommandText = "CL_CIG_BRAND_PRO";

                        InsBrandCmd.Parameters.Add(new SqlParameter("@CB_CODE", SqlDbType.VarChar, 13));
                        InsBrandCmd.Parameters.Add(new SqlParameter("@CB_NAME", SqlDbType.VarChar, 100));
                        InsBrandCmd.Parameters.Add(new SqlParameter("@CB_USEAGE", SqlDbType.Char, 1));
                        InsBrandCmd.Parameters.Add(new SqlParameter("@CB_PACKAMOUNT", SqlDbType.Int, 4));
                        for (int i = 0; i < all.Count; i++) //依次写入数据库中，每行数据以";"作为分割符。
                        {
                            string strBrand = all[i].ToString();
                            strBrand += ";";
                            ArrayList BrandInfo = ConvertStrToList(strBrand, ";");
                            InsBrandCmd.Parameters["@CB_CODE"].Value = StrBrand + BrandInfo[1];
                            InsBrandCmd.Parameters["@CB_NAME"].Value = BrandInfo[2];
                            InsBrandCmd.Parameters["@CB_USEAGE"].Value = BrandInfo[3];
                            // Unlike the other overload, a non-integer pack amount is not skipped
                            // here: Convert.ToInt32 throws a FormatException out of the method,
                            // before the connection is opened, which ends the load at that record.
                            InsBrandCmd.Parameters["@CB_PACKAMOUNT"].Value = Convert.ToInt32(BrandInfo[4]);
                            InsBrandCmd.UpdatedRowSource = UpdateRowSource.None;

                            // The connection is opened and closed for each record. A failed insert
                            // is closed in the finally block and then throws, so records already
                            // inserted stay and the remaining ones are not written.
                            Conn.Open();
                            try
                            {
                                InsBrandCmd.ExecuteNonQuery();

                                if (_logger != null)
                                    _logger.Info("InsertBaseCode（U盘方式更新） —— 将得到的品牌规格数据（" + strBrand + "）写入数据库成功！");
                            }
                            catch (Exception)
                            {
                                if (_logger != null)
                                    _logger.Error("InsertBaseCode（U盘方式更新） —— 将得到的品牌规格数据（" + strBrand + "）写入数据库失败！");

                                // The exception message carries the record text itself, including
                                // its appended ';'.
                                throw new Exception("写入第" + strBrand + "失败！");
                            }
                            finally
                            {
                                Conn.Close();
                            }
                        }
                        break;
                    case 3://添加组织机构
                        if (_logger != null)
                            _logger.Info("InsertBaseCode（U盘方式更新） —— 准备将得到的组织机构数据写入数据库！");


                        InsBrandCmd.CommandType = CommandType.StoredProcedure;
                        InsBrandCmd.CommandText = "CL_ORG_CODE_PRO";

                        InsBrandCmd.Parameters.Add(new SqlParameter("@CB_ORG_CODE", SqlDbType.VarChar, 8));
                        InsBrandCmd.Parameters.Add(new SqlParameter("@CB_ORG_NAME", SqlDbType.VarChar, 100));
                        for (int i = 0; i < all.Count; i++) //依次写入数据库中，每行数据以";"作为分割符。
                        {
                            string strOrg = all[i].ToString();
                            strOrg += ";";
                            ArrayList BrandInfo = ConvertStrToList(strOrg, ";");
                            InsBrandCmd.Parameters["@CB_ORG_CODE"].Value = BrandInfo[1];
                            InsBrandCmd.Parameters["@CB_ORG_NAME"].Value = BrandInfo[2];
                            InsBrandCmd.UpdatedRowSource = UpdateRowSource.None;


                            // Same per-record open and close, and the same stop on the first
                            // failure, as in the brand case.
                            Conn.Open();
                            try
                            {
                                InsBrandCmd.ExecuteNonQuery();
                                if (_logger != null)
                                    _logger.Info("InsertBaseCode（U盘方式更新） —— 将得到的组织机构数据（" + strOrg + "）写入数据库成功！");
                            }
                            catch (Exception)
                            {
                                if (_logger != null)
                                    _logger.Error("InsertBaseCode（U盘方式更新） —— 将得到的组织机构数据（" + strOrg + "）写入数据库失败！");

                                throw new Exception("写入第" + strOrg + "失败！");
                            }
                            finally
                            {
                                Conn.Close();
                            }
                        }
                        break;
                    case 4://添加国家地区
                        if (_logger != null)
                            _logger.Info("InsertBaseCode（U盘方式更新） —— 准备将得到的国家地区数据写入数据库！");


                        InsBrandCmd.CommandType = CommandType.StoredProcedure;
                        InsBrandCmd.CommandText = "CL_COUNTRY_CODE_PRO";

                        InsBrandCmd.Parameters.Add(new SqlParameter("@CC_CODE", SqlDbType.VarChar, 8));
                        InsBrandCmd.Parameters.Add(new SqlParameter("@CC_NAME", SqlDbType.VarChar, 100));
                        for (int i = 0; i < all.Count; i++) //依次写入数据库中，每行数据以";"作为分割符。
                        {
                            string strCountry = all[i].ToString();
                            strCountry += ";";
                            ArrayList BrandInfo = ConvertStrToList(strCountry, ";");
                            // Fields 1 and 2 are the country code and name; field 0 holds the
                            // marker.
                            InsBrandCmd.Parameters["@CC_CODE"].Value = BrandInfo[1];
                            InsBrandCmd.Parameters["@CC_NAME"].Value = BrandInfo[2];
                            InsBrandCmd.UpdatedRowSource = UpdateRowSource.None;


                            Conn.Open();
                            try
                            {
                                InsBrandCmd.ExecuteNonQuery();
                                if (_logger != null)
                                    _logger.Info("InsertBaseCode（U盘方式更新） —— 将得到的国家地区数据（" + strCountry + "）写入数据库成功！");
                            }
                            catch (Exception)
                            {
                                if (_logger != null)
                                    _logger.Error("InsertBaseCode（U盘方式更新） —— 将得到的国家地区数据（" + strCountry + "）写入数据库失败！");

                                throw new Exception("写入第" + strCountry + "失败！");
                            }
                            finally
                            {
                                Conn.Close();
                            }
                        }
                        break;
                }
            }

            if (_logger != null)
                _logger.Info("Out InsertBaseCode（U盘方式更新） —— 将得到的基础代码数据进行CRC32检验后，写回数据库");
        }

        #region 主数据查询

        #region 主数据查询方法

        private DataSet BrandQuery(string strCode, string strName)
        {
            DataSet dsdata = new DataSet();//组织机构表数据集
            // "WHERE 1=1" lets each optional filter be appended as "AND ...", whether or not the
            // other filter is present.
            string strBrandSQL = "select CB_CODE , CB_NAME  ,CB_IS_PRINT , CB_PACKAMOUNT from CL_CIG_BRAND WHERE 1=1  "; //查询语句


            // An empty string adds no filter, so two empty arguments return every row. A null
            // argument is not equal to "", so it adds a filter whose value, "%" + null + "%", is
            // "%%" and matches every non-null value.
            if (strCode != "")
            {
                strBrandSQL += "AND CB_CODE LIKE @CB_CODE";
            }

            if (strName != "")
            {
                strBrandSQL += " AND CB_NAME LIKE @CB_NAME";
            }

            SqlCommand cmdBrand = new SqlCommand(strBrandSQL);//品牌规格操作
            cmdBrand.Connection = Conn;
            // Values are wrapped in % for a substring match, so "A1" becomes "%A1%". A % or _
            // inside the argument still acts as a LIKE wildcard.
            if (strCode != "")
                cmdBrand.Parameters.AddWithValue("@CB_CODE", "%" + strCode + "%");
            if (strName != "")
                cmdBrand.Parameters.AddWithValue("@CB_NAME", "%" + strName + "%");
            SqlDataAdapter sadBrand = new SqlDataAdapter(cmdBrand);
            // Open is outside the try, so a failed open throws without reaching Close. If Fill
            // fails, finally closes the connection and the exception propagates. Rows land in the
            // adapter's default table name, "Table".
            Conn.Open();
            try
            {
                sadBrand.Fill(dsdata);
            }
            finally
            {
                Conn.Close();
            }
            return dsdata;

        }


        private DataSet OrgQuery(string strCode, string strName)
        {
            DataSet dsdata = new DataSet();//组织机构表数据集
            string strOrgSQL = "select OC_CODE , OC_NAME	 from CL_ORG_CODE  WHERE 1=1 "; //查询语句

            // Same optional filters as BrandQuery, on OC_CODE and OC_NAME.
            if (strCode != "")
            {
                strOrgSQL += "AND OC_CODE LIKE @OC_CODE";
            }

            if (strName != "")
            {
                strOrgSQL += " AND OC_NAME LIKE @OC_NAME";
            }

            SqlCommand cmdOrg = new SqlCommand(strOrgSQL);//组织机构命令
            cmdOrg.Connection = Conn;
            if (strCode != "")
                cmdOrg.Parameters.AddWithValue("@OC_CODE", "%" + strCode + "%");
            if (strName != "")
                cmdOrg.Parameters.AddWithValue("@OC_NAME", "%" + strName + "%");
            SqlDataAdapter sadOrg = new SqlDataAdapter(cmdOrg);
            Conn.Open();
            try
            {
                sadOrg.Fill(dsdata);
            }
            finally
            {
                Conn.Close();
            }
            return dsdata;

        }

        private DataSet CountryQuery(string strCode, string strName)
        {
            DataSet dsdata = new DataSet();//组织机构表数据集
            string strCountrySQL = "select CC_CODE , CC_NAME from CL_COUNTRY_CODE WHERE 1=1  "; //查询语句

            // Same optional filters, on CC_CODE and CC_NAME.
            if (strCode != "")
            {
                strCountrySQL += "AND CC_CODE LIKE @CC_CODE";
            }

            if (strName != "")
            {
                strCountrySQL += " AND CC_NAME LIKE @CC_NAME";
            }

            SqlCommand cmdCountry = new SqlCommand(strCountrySQL);//品牌规格操作
            cmdCountry.Connection = Conn;
            if (strCode != "")
                cmdCountry.Parameters.AddWithValue("@CC_CODE", "%" + strCode + "%");
            if (strName != "")
                cmdCountry.Parameters.AddWithValue("@CC_NAME", "%" + strName + "%");
            SqlDataAdapter sadCountry = new SqlDataAdapter(cmdCountry);
            Conn.Open();
            try
            {
                sadCountry.Fill(dsdata);
            }
            finally
            {
                Conn.Close();
            }
            return dsdata;

        }


        /// <summary>
        /// 查询数据主数据
        /// </summary>
        /// <param name="strCode">标签图号或组织机构代码或国家地区代码</param>
        /// <param name="strName">标签名称或组织机构名称或国家地区名称</param>
        /// <param name="type">1、品牌规格 2、组织机构 3、国家地区</param>
        /// <returns></returns>
        public DataSet DataQuery(string strCode, string strName, int type)
        {
            DataSet dsGetData = new DataSet();
            // This is a third numbering, different from both InsertBaseCode and DeleteDBBaseCode.
            // Any other type returns an empty DataSet with no tables.
            switch (type)
            {
                case 1:
                    //查询品牌子码表
                    dsGetData = BrandQuery(strCode, strName);
                    break;
                case 2:
                    // 查询组织机构
                    dsGetData = OrgQuery(strCode, strName);
                    break;
                case 3:
                    //查询国家地区
                    dsGetData = CountryQuery(strCode, strName);
                    break;
            }
            return dsGetData;
        }
        #endregion

        #endregion

        #region   通用方法
        /// <summary>
        /// 把字符串按sp分割并返回一个列表
        /// </summary>
        /// <param name="str">字符串</param>
        /// <param name="sp">分割符</param>
        /// <returns>返回分割后的ArrayList</returns>
        private ArrayList ConvertStrToList(string str, string sp)
        {
            ArrayList alReturn = new ArrayList();
            int beginIndex = 0;
            int index = 0;
            while (index != -1)
            {
                // Each pass takes the text before the first separator and removes it together with
                // the separator, so beginIndex stays 0. Text after the last separator is never
                // added, and empty fields are kept. Example: "a;;b;c" with ";" gives "a", "" and
                // "b", and "c" is dropped.
                index = str.IndexOf(sp);
                if (index != -1)
                {
                    string temp = str.Substring(beginIndex, index);//截取的字符串
                    int removeLength = temp.Length + sp.Length;//截取的字符串+分割符的长度
                    str = str.Remove(beginIndex, removeLength);//移除截取的字符
                    alReturn.Add(temp);
                }
            }
            return alReturn;
        }

        /// <summary>
        /// 把字符串按sp分割并返回一个列表
        /// </summary>
        /// <param name="str">字符串</param>
        /// <param name="sp">分割符</param>
        /// <param name="ur">区分一个还是多个</param>
        /// <returns>返回分割后的ArrayList</returns>
        private ArrayList ConvertStrToList(string str, string sp, int ur)
        {
            ArrayList alReturn = new ArrayList();
            int beginIndex = 0;
            while (str.Length != 0)
            {
                // Works backwards: each pass takes everything from the last occurrence of sp to
                // the end, with the marker included, cuts it at its first "~", and removes it from
                // str. Text before the first marker is discarded, and the list comes out in
                // reverse order. Example with sp "#": "pre#1;A;B~z#2;C;D" yields "#2;C;D" and then
                // "#1;A;B".
                beginIndex = str.LastIndexOf(sp);
                if (beginIndex != -1)
                {
                    string temp = str.Substring(beginIndex);
                    if (temp.Contains("~")) //把U盘数据包组合字符在处理时删除
                    {
                        int b = temp.IndexOf("~");
                        temp = temp.Remove(b);
                    }
                    str = str.Remove(beginIndex);
                    alReturn.Add(temp);
                }
                else
                {
                    break;
                }
            }
            return alReturn;
        }

        #endregion
    }

    /// <summary>
    /// The members after ORG count up from it: CIG is 2, AREA is 3 and BASEINF is 4.
    /// </summary>
    enum EnumBasetype { ORG = 1, CIG, AREA, BASEINF }
}
