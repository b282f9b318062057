/*
 * Decodes a 32-character barcode into a Barcode with its product date, production method, brand
 * name and enterprise name, looking the names up in two static dictionaries that are loaded from
 * the database on first use. GetCigBrand reads the brand table into a new Hashtable on every call.
 * Both paths set SqlServerHelper.SysConnectionString before querying, so the helper keeps the last
 * string passed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RFIDApplication.Common.Model;
using System.Data;

namespace RFIDApplication.Common.Helper
{
    public static class BarcodeHelper
    {
        /// <summary>
        /// Keyed by the untrimmed CB_CODE text; Transfer32CodeToBarcode looks it up with a
        /// 13-character code made of the fixed prefix plus six barcode characters.
        /// </summary>
        public static Dictionary<string, string> brandHash;
        public static Dictionary<string, string> enterpriceHash;

        /// <summary>
        /// 获取香烟品牌信息
        /// </summary>
        /// <param name="SqlConnectionString"></param>
        /// <returns></returns>
        public static  Hashtable GetCigBrand(string sqlConnectionString)
        {
            Hashtable returnHashtable = new Hashtable();
            try
            {
                SqlServerHelper.SysConnectionString = sqlConnectionString;
                DataSet cigBrand = SqlServerHelper.Query("select CB_CODE,CB_NAME from CL_CIG_BRAND");
                for (int i = 0; i < cigBrand.Tables[0].Rows.Count; i++)
                {
                    // Keys are trimmed, and for a repeated code only the first row is kept.
                    if (returnHashtable[cigBrand.Tables[0].Rows[i]["CB_CODE"].ToString().Trim()] == null)
                    {
                        returnHashtable.Add(cigBrand.Tables[0].Rows[i]["CB_CODE"].ToString().Trim(), cigBrand.Tables[0].Rows[i]["CB_NAME"].ToString().Trim());
                    }
                }
            }
            catch (Exception err)
            {
                throw new Exception(err.Message);
            }
            return returnHashtable;
        }

        public static Barcode Transfer32CodeToBarcode(string code, string connectionString)
        {
            if (code.Length != 32) throw new Exception("输入的条码不是32位！");

            try
            {
                Barcode result = new Barcode();
                result.Code = code;
                // Characters 0–1 are skipped; characters 2–7 follow a fixed prefix to form the
                // brand key.
                string brandCode = "6901028" + code.Substring(2, 6);
                string enterpriseCode = code.Substring(8, 8);
                // Characters 16–21 are the date as yyMMdd and character 22 is the production
                // method; characters 23–31 are not read.
                string productDate = code.Substring(16, 6);
                string productMethodCode = code.Substring(22, 1);
                result.ProductMethod = GetProductMethod(productMethodCode);

                int produceYear = int.Parse(productDate.Substring(0, 2));
                // Years above 50 go to the 1900s and the rest to the 2000s: 51 gives 1951, 50
                // gives 2050.
                if (produceYear > 50)
                {
                    produceYear = 1900 + produceYear;
                }
                else
                {
                    produceYear = 2000 + produceYear;
                }
                // A bad month or day, or a non-digit date, throws here and reaches the caller as
                // the generic bad-barcode message.
                result.ProductDate = new DateTime(produceYear, int.Parse(productDate.Substring(2, 2)), int.Parse(productDate.Substring(4, 2))); 

                // Loading happens only while either dictionary is null, so both tables are read
                // once per process unless a load fails midway.
                if (brandHash == null || enterpriceHash == null)
                {
                    LoadBarcodeTable(connectionString);
                }

                result.Brand = brandHash.ContainsKey(brandCode) ? brandHash[brandCode] : "未知";
                result.Enterprise = enterpriceHash.ContainsKey(enterpriseCode) ? enterpriceHash[enterpriseCode] : "未知";

                return result;
            }
            catch (System.Data.SqlClient.SqlException)
            {
                // Database errors pass through unchanged rather than being reported as a bad
                // barcode.
                throw;
            }
            catch
            {
                throw new Exception("输入的条码有误！");
            }
        }

        /// <summary>
        /// Unlike GetCigBrand, keys are not trimmed; a repeated code keeps its first row.
        /// </summary>
        private static  void LoadBarcodeTable(string connectionString)
        {
            SqlServerHelper.SysConnectionString = connectionString;
            DataSet dsSub = SqlServerHelper.Query("select CB_CODE,CB_NAME from CL_CIG_BRAND");

            brandHash = new Dictionary<string, string>();
            foreach (DataRow row in dsSub.Tables[0].Rows)
            {
                if (!brandHash.ContainsKey(row[0].ToString()))
                {
                    brandHash.Add(row[0].ToString(), row[1].ToString());
                }
            }

           
            dsSub = SqlServerHelper.Query("select OC_CODE,OC_NAME from CL_ORG_CODE");

            enterpriceHash = new Dictionary<string, string>();
            foreach (DataRow row in dsSub.Tables[0].Rows)
            {
                if (!enterpriceHash.ContainsKey(row[0].ToString()))
                {
                    enterpriceHash.Add(row[0].ToString(), row[1].ToString());
                }
            }
        }

        /// <summary>
        /// Digits 0–5 map to labels; any other character gives 未知.
        /// </summary>
        private static string GetProductMethod(string method)
        {
            switch (method)
            {
                case "0":
                    return "自产自销";
                case "1":
                    return "省内联营";
                case "2":
                    return "省外联营";
                case "3":
                    return "来牌来料";
                case "4":
                    return "供应出口";
                case "5":
                    return "出口";

                default:
                    return "未知";
            }
        }
  
    }
}
