/*
 * Loads a two-level XML file into a shared static table that maps each entry's "id" attribute to
 * its text, then turns codes into messages from that table. Init must run before GetMessage, and
 * each call to Init replaces the whole table.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;


namespace RFIDApplication.Common.Helper
{
    /// <summary>
    /// 异常转换帮助类
    /// </summary>
    public class ExceptionHelper
    {
        /// <summary>
        /// 异常映射信息
        /// </summary>
        public static Hashtable _mapping;

        /// <summary>
        /// 初始化错误信息
        /// </summary>
        /// <param name="exceptionInfoFilePath">错误映射文件路径</param>
        public static void Init(string exceptionInfoFilePath)
        {
            // The table is replaced before the file is read, so a failed load leaves it empty or
            // partly filled, and a repeat call drops all earlier entries.
            _mapping = new Hashtable();

            try
            {
                //如果文件异常配置文件存在
                if (File.Exists(exceptionInfoFilePath))
                {
                    XmlDocument xmlDocument = new XmlDocument();

                    xmlDocument.Load(exceptionInfoFilePath);

                    XmlNode root = xmlDocument.DocumentElement;

                    // The root's children are treated as groups and their children as entries; a
                    // repeated id makes Hashtable.Add throw, as does an entry without an id
                    // attribute, and both are reported through the catch below.
                    foreach (XmlNode level1Node in root.ChildNodes)
                    {
                        foreach (XmlNode level2Node in level1Node)
                        {
                            _mapping.Add(level2Node.Attributes["id"].Value, level2Node.InnerText);
                        }
                    }
                }

                else
                {
                    // This is thrown inside the try block, so the catch below wraps it again with
                    // the read-error prefix.
                    throw new Exception("配置文件" + exceptionInfoFilePath + "不存在！");
                }
            }
            catch (Exception ex)
            {
                throw new Exception("读取配置文件错误！错误信息：" + ex.Message);
            }
        }

        /// <summary>
        /// 按代码获取异常信息
        /// </summary>
        /// <param name="code">异常代码</param>
        /// <returns></returns>
        public static string GetMessage(string code)
        {
            // A code not in the table gives null, which Convert.ToString turns into an empty
            // string, so unknown codes and entries with empty text both fall back to the generic
            // message.
            string msg = Convert.ToString(_mapping[code]);

 			if (msg != null && !"".Equals(msg))
                return msg;
            else
                return "无法识别的异常！";  
        }
    }
}
