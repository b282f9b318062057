/*
 * Builds an in-memory DataSet holding three empty tables (CIG_BRAND, COUNTRY_CODE, ORG_CODE) when
 * constructed, then fills them one comma-separated line at a time through the AddTo methods. Each
 * AddTo method looks its table up by name, so the constructor must have run first. The tables, a
 * current-table-name string and a three-slot date array are exposed through accessors for callers
 * to read or replace.
 */
using System;
using System.Data;

namespace RFIDApplication.Common.Helper
{
    public class FileToDataSet
    {
        /// <summary>
        /// Three slots, each DateTime.MinValue until set; the setter swaps in a whole array of any
        /// length, while the getter hands out this same array for in-place edits.
        /// </summary>
        private DateTime[] _lastUpdateTime = new DateTime[3];

        private DataSet _totalSet = new DataSet();

        private string _currentTableName = "";

        /// <summary>
        /// 构造方法，完成DataSet的初始化
        /// </summary>
        public FileToDataSet()
        {
            // Tables are added in this order, so they sit at indexes 0, 1 and 2; calling an Ini
            // method again adds a second table with the same name, which DataSet rejects with
            // DuplicateNameException.
            Ini_CIG_BRAND();
            Ini_COUNTRY_CODE();
            Ini_ORG_CODE();
        }

        /// <summary>
        /// 给初始化主表CIG_BRAND
        /// </summary>
        public void Ini_CIG_BRAND()
        {
            DataTable table = new DataTable("CIG_BRAND");
            
            table.Columns.Add(new DataColumn("CB_CODE", typeof(string)));
            table.Columns.Add(new DataColumn("CB_NAME", typeof(string)));
            table.Columns.Add(new DataColumn("CB_SERIES_NAME", typeof(string)));
            table.Columns.Add(new DataColumn("CB_FACT_CODE", typeof(string)));
            table.Columns.Add(new DataColumn("CB_FACT_NAME", typeof(string)));
            table.Columns.Add(new DataColumn("CB_PACKAMOUNT", typeof(int)));
            table.Columns.Add(new DataColumn("CB_PACK_NUM", typeof(int)));
            table.Columns.Add(new DataColumn("CB_IS_STRANGE", typeof(char)));
            table.Columns.Add(new DataColumn("CB_IS_PRINT", typeof(char)));
            table.Columns.Add(new DataColumn("CB_MAX_PNUM", typeof(int)));
            table.Columns.Add(new DataColumn("CB_IS_IMPORT", typeof(char)));
            table.Columns.Add(new DataColumn("CB_BARCARRIER", typeof(string)));
            table.Columns.Add(new DataColumn("CB_INNERBARCODE", typeof(string)));

            _totalSet.Tables.Add(table);
        }


        /// <summary>
        /// 初始化主表COUNTRY_CODE
        /// </summary>
        public void Ini_COUNTRY_CODE()
        {
            DataTable table = new DataTable("COUNTRY_CODE");

            table.Columns.Add(new DataColumn("CC_CODE", typeof(string)));
            table.Columns.Add(new DataColumn("CC_NAME", typeof(string)));
            
            _totalSet.Tables.Add(table);
        }


        /// <summary>
        /// 初始化主表ORG_CODE
        /// </summary>
        public void Ini_ORG_CODE()
        {
            DataTable table = new DataTable("ORG_CODE");

            table.Columns.Add(new DataColumn("OC_CODE", typeof(string)));
            table.Columns.Add(new DataColumn("OC_NAME", typeof(string)));
            table.Columns.Add(new DataColumn("OC_PROV_NAME", typeof(string)));
            table.Columns.Add(new DataColumn("OC_TYPE", typeof(string)));
            
            _totalSet.Tables.Add(table);
        }


        /// <summary>
        /// 读取CIG_BRAND的数据，添加到DataSet
        /// </summary>
        /// <param name="str"></param>
        public void AddToCIG_BRAND(string str)
        {
            string[] items = str.Split(',');
            // Lines without exactly 13 fields are silently skipped; a stray comma inside a value
            // changes the count and drops the line.
            if (items.Length != 13)
                return;
            // The row[0]..row[12] assignments below rely on the column order set in Ini_CIG_BRAND.
            DataRow row = _totalSet.Tables["CIG_BRAND"].NewRow();
            
            row[0] = items[0];
            row[1] = items[1];
            row[2] = items[2];
            row[3] = items[3];
            row[4] = items[4];
            // Unlike field 6, fields 5 and 9 have no empty check, so an empty or non-numeric value
            // throws FormatException and no row is added.
            row[5] = Convert.ToInt32(items[5]);
            if (items[6] == "")
                row[6] = DBNull.Value;
            else
                row[6] = Convert.ToInt32(items[6]);
            // Only the first character is stored, so "Yes" becomes 'Y'; an empty field becomes
            // DBNull.
            if (!items[7].Equals(""))
                row[7] = Convert.ToChar(items[7].Substring(0, 1));
            else
                row[7] = DBNull.Value;
            if (!items[8].Equals(""))
                row[8] = Convert.ToChar(items[8].Substring(0, 1));
            else
                row[8] = DBNull.Value;
            row[9] = Convert.ToInt32(items[9]);
            if (!items[10].Equals(""))
                row[10] = Convert.ToChar(items[10].Substring(0, 1));
            else
                row[10] = DBNull.Value; ;
            row[11] = items[11];
            // Drops the final character of the last field, so "A1;" becomes "A1"; an empty last
            // field gives Substring a length of -1 and it throws.
            row[12] = items[12].Substring(0, items[12].Length - 1);

            _totalSet.Tables["CIG_BRAND"].Rows.Add(row);
        }


        /// <summary>
        /// 读取COUNTRY_CODE的数据，添加到DataSet
        /// </summary>
        /// <param name="str"></param>
        public void AddToCOUNTRY_CODE(string str)
        {
            string[] items = str.Split(',');
            // Same scheme for two fields, e.g. "01,Name;" gives "01" and "Name"; any other count
            // is skipped.
            if (items.Length != 2)
                return;
            DataRow row = _totalSet.Tables["COUNTRY_CODE"].NewRow();
           
            row[0] = items[0];
            row[1] = items[1].Substring(0, items[1].Length - 1);

            _totalSet.Tables["COUNTRY_CODE"].Rows.Add(row);
        }


        /// <summary>
        /// 读取ORG_CODE的数据，添加到DataSet
        /// </summary>
        /// <param name="str"></param>
        public void AddToORG_CODE(string str)
        {
            string[] items = str.Split(',');
            // Four fields expected; as above, the last one loses its final character and must not
            // be empty.
            if (items.Length != 4)
                return;
            DataRow row = _totalSet.Tables["ORG_CODE"].NewRow();
           
            row[0] = items[0];
            row[1] = items[1];
            row[2] = items[2];
            row[3] = items[3].Substring(0, items[3].Length - 1);

            _totalSet.Tables["ORG_CODE"].Rows.Add(row);
        }



        /////////////////////////Get和Set
        /// <summary>
        /// 返回存有临时数据的DataSet
        /// </summary>
        public DataSet TotalDataSet
        {
            get 
            {
                // Returns the live DataSet, so changes made by callers show up here.
                return _totalSet;
            }
        }


        /// <summary>
        /// 通过表名返回其DataTable
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public DataTable ReDataTable(string tableName)
        {
            // Returns null when no table has that name.
            return _totalSet.Tables[tableName];
        }


        /// <summary>
        /// 返回当前操作表的名字
        /// </summary>
        public string CurrentTableName
        {
            get
            {
                // Nothing shown reads this value except through the property; it starts as an
                // empty string.
                return _currentTableName;
            }
            set
            {
                _currentTableName = value;
            }
        }


        /// <summary>
        /// 返回3个基础信息表的最后更新日期
        /// </summary>
        public DateTime[] LastUpdateTime
        {
            
            get
            {
                return _lastUpdateTime;
            }
            set
            {
                _lastUpdateTime = value;
            }
        }
    }
}
