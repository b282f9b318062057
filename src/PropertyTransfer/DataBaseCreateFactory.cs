/*
 * Picks an ILISData implementation from a database type name, which is either read from a
 * configuration file or passed in. It also reads a single value from a two-level XML configuration
 * file. Both file-based paths depend on the static path field being set beforehand.
 */
using System;
using System.Xml;
using System.IO;
using RFIDApplication.Common.Helper.Property;

namespace RFIDApplication.Common.Helper.PropertyTransfer
{
	/// <summary>
	/// DataBaseCreateFactory 的摘要说明 LIS数据库链接类生产工厂
	/// </summary>
	public static class DataBaseCreateFactory
	{
		public static String path;

		/// <summary>
		/// 通过配置文件生产对应的数据库类型
		/// </summary>
		/// <returns>两种（数据库类型由配置文件确定）</returns>		
		public static ILISData GetInstance()
		{
            string DBType = "";
            try
            {
                // The shared path is handed to SysPropertyManager before the LISDBType/DBType
                // entry is read. An unrecognised type name yields null, and only the overload that
                // takes a string knows DB2.
                SysPropertyManager.PATH = path;
                DBType = SysPropertyManager.GetPara("LISDBType", "DBType");
            }
            catch (Exception ex)
            { 
                throw ex;
            }
			if(DBType=="ORACLE9i")
			{
				return new ORACLEBase();
			}
			else if(DBType=="SQLSERVER")
			{
				return new SqlServerBase();
			}
			return null;
		}

		/// <summary>
		/// 32位LIS接口服务调用
		/// </summary>
		/// <param name="strDBType"></param>
		/// <returns></returns>
		public static ILISData GetInstance(string strDBType)
		{
			if(strDBType=="ORACLE9i")
			{
				return new ORACLEBase();
			}
			else if(strDBType=="SQLSERVER")
			{
				return new SqlServerBase();
			}
			else if (strDBType == "DB2")
			{
				return new DB2Base();
			}
			return null;
		}

        public static string GetPara(string keyLevelOne, string keyLevelTwo)
        {
            try
            {
                if (!File.Exists(path))
                {
                    throw new Exception("配置文件不存在！");
                }
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(path);
                XmlNode firstNode = doc.DocumentElement;
                // The search starts at the root element and steps through its siblings. In effect,
                // keyLevelOne is compared with the root element's name and keyLevelTwo with that
                // root's direct children, both trimmed and case-insensitive. For a root LISDBType
                // holding a DBType element with text SQLSERVER, GetPara("LISDBType", "DBType")
                // returns "SQLSERVER".
                while (firstNode != null)
                {
                    if (firstNode.Name.Trim().ToLower().Equals(keyLevelOne.ToLower().Trim()))
                    {
                        XmlNode secondNode = firstNode.FirstChild;
                        while (secondNode != null)
                        {
                            if (secondNode.Name.Trim().ToLower().Equals(keyLevelTwo.ToLower().Trim()))
                            {
                                return secondNode.InnerText;
                            }
                            secondNode = secondNode.NextSibling;
                        }
                        throw new Exception("二级节点不存在！节点名：" + keyLevelTwo + "\n请检查配置文件。");
                    }
                    firstNode = firstNode.NextSibling;
                }
                throw new Exception("一级节点不存在！节点名：" + keyLevelOne + "\n请检查配置文件。");
            }
            catch (Exception ex)
            {
                // Every failure, including the not-found exceptions thrown above, is rewrapped
                // into a plain Exception whose message carries only the inner message.
                throw new Exception("读取配置文件错误！错误信息：" + ex.Message);
            }
        }
	}
}
