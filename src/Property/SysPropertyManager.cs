/*
 * Reads and writes two-level XML configuration files (root, then a level-one element, then a
 * level-two element whose text is the value). GetPara(two keys) and SetPara work on the static
 * PATH, which must be set first; the other methods take a path. Those two methods and the
 * four-argument GetPara match names case-insensitively after trimming, while CreateNode and
 * AddPara match exactly. The four-argument GetPara hands misses to AddPara, which appends the
 * default. Each method loads the file afresh and, when it writes, saves the whole document back.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;


namespace RFIDApplication.Common.Helper.Property
{
	/// <summary>
	/// SysPropertyManager 的摘要说明。
	/// </summary>
	public class SysPropertyManager
	{
		public static string PATH="";
		public static string InstallPath=".";

		/// <summary>
		/// 获取配置文件路径，如果当前安装路径没有则在本执行程序下找并复制到安装目录
		/// </summary>
		/// <param name="configFileName"></param>
		/// <returns></returns>
		public static string GetConfigFile(string configFileName)
		{
			// InstallPath defaults to ".", so "sys.xml" resolves to ".\sys.xml" relative to the
			// working directory.
			string configPath= InstallPath+ "\\"+  configFileName;
			if (!File.Exists(configPath))
			{
				if (!File.Exists(Application.StartupPath + "\\" + configFileName))
				{
					throw new Exception("配置文件不存在！");
				}
				// Runs only when the install copy is missing, so an existing file there is never
				// overwritten. Callers still get the install path back.
				File.Copy(Application.StartupPath + "\\" + configFileName,InstallPath+ "\\" + configFileName);
			}
			return configPath;
		}

		/// <summary>
		/// 从配置文件获取特定的配置值
		/// </summary>
		/// <param name="keyLevelOne">一级节点名称</param>
		/// <param name="keyLevelTwo">二级节点名称</param>
		/// <returns></returns>
		public static string GetPara(string keyLevelOne,string keyLevelTwo)
		{
			try
			{
				if(File.Exists(PATH))
				{
					XmlDocument xmlDoc = new XmlDocument();
					// With no resolver, external resources such as DTDs referenced by the file are
					// not fetched during Load.
					xmlDoc.XmlResolver = null;
					xmlDoc.Load(PATH);
					XmlNode xn = xmlDoc.DocumentElement;
					//取得一级节点的第一个子节点
					xn=xn.FirstChild;
					while(xn!=null)
					{
						// Both names are trimmed and lower-cased, so "Database" matches "
						// database". Only the first matching level-one element is searched. A miss
						// inside it throws rather than trying later elements with the same name.
						if(xn.Name.Trim().ToLower().Equals(keyLevelOne.ToLower().Trim()))
						{
							xn=xn.FirstChild;
							//遍历配置值选项
							while(xn!=null)
							{
								//找到该配置值
								if(xn.Name.Trim().ToLower().Equals(keyLevelTwo.ToLower().Trim()))
								{
									// InnerText joins the text of all descendants, so a nested
									// element returns its combined text.
									return xn.InnerText;
								}
								xn=xn.NextSibling;
							}
							//没找到二级节点
							throw new Exception("二级节点不存在！节点名："+keyLevelTwo +"\n请检查配置文件。");
						}
						xn=xn.NextSibling;
					}
					//没找到一级节点
					throw new Exception("一级节点不存在！节点名："+keyLevelOne +"\n请检查配置文件。");
				}
				else
				{
					throw new Exception("配置文件不存在！");
				}
			}
			catch(Exception ex)
			{
				// Every failure, including the not-found exceptions thrown above, is rewrapped
				// with this prefix. Only the message is kept, not the inner exception.
				throw new Exception("读取配置文件错误！错误信息："+ex.Message);
			}
		}
		
		/// <summary>
		/// 为配置文件设置特定的配置值
		/// </summary>
		/// <param name="keyLevelOne">一级节点名称</param>
		/// <param name="keyLevelTwo">二级节点名称</param>
		/// <param name="value">配置值</param>
		public static void SetPara(string keyLevelOne,string keyLevelTwo,string value)
		{
			try
			{
				if(File.Exists(PATH))
				{
					XmlDocument xmlDoc = new XmlDocument();
					xmlDoc.XmlResolver = null;
					xmlDoc.Load(PATH);
					XmlNode xn = xmlDoc.DocumentElement;
					//取得一级节点的第一个子节点
					xn=xn.FirstChild;
					while(xn!=null)
					{
						if(xn.Name.Trim().ToLower().Equals(keyLevelOne.ToLower().Trim()))
						{
							xn=xn.FirstChild;
							//遍历配置值选项
							while(xn!=null)
							{
								//找到该配置值
								if(xn.Name.Trim().ToLower().Equals(keyLevelTwo.ToLower().Trim()))
								{
									xn.InnerText=value;
									// Saves only after a match. On any miss, the file is left as
									// it was.
									xmlDoc.Save(PATH);
									return;
								}
								xn=xn.NextSibling;
							}
							//没找到二级节点
							throw new Exception("二级节点不存在！节点名："+keyLevelTwo +"\n请检查配置文件。");
						}
						xn=xn.NextSibling;
					}
					//没找到一级节点
					throw new Exception("一级节点不存在！节点名："+keyLevelOne +"\n请检查配置文件。");
				}
				else
				{
					throw new Exception("配置文件不存在！");
				}
			}
			catch(Exception ex)
			{
				// Write failures are reported with the same read-error prefix as GetPara.
				throw new Exception("读取配置文件错误！错误信息："+ex.Message);
			}
		}
		
		/// <summary>
		/// 根据一级节点，二级节点，创建节点
		/// </summary>
		/// <param name="keyLevelOne"></param>
		/// <param name="keyLevelTwo"></param>
		/// <param name="defaultValue"></param>
		/// <param name="path"></param>
		/// <returns></returns>
		public static bool CreateNode(string keyLevelOne,string keyLevelTwo,string defaultValue,string path)
		{			
			//先判断有没有父节点

			if(File.Exists(path))
			{
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.XmlResolver = null;
				
				try
				{
					xmlDoc.Load(path);
				}
				catch
				{
					throw new Exception("打开配置文件时出错！");
				}
				try
				{
					XmlNode xn = xmlDoc.DocumentElement;
					XmlElement xe=null;
					bool isExsist=false;
					int k;
					for(k=0;k<xn.ChildNodes.Count;k++)
					{
						// Exact, case-sensitive comparison, unlike GetPara and SetPara. "Database"
						// and "database" count as different nodes here.
						if(xn.ChildNodes[k].Name==keyLevelOne)
						{
							xe=(XmlElement)xn.ChildNodes[k];
							isExsist=true;
							break;
						}
					}
					//如果没有，创建
					if(!isExsist)
					{
						xe = xmlDoc.CreateElement(keyLevelOne);
					}
					for(k=0;k<xe.ChildNodes.Count;k++)
					{
						if(xe.ChildNodes[k].Name==keyLevelTwo)
						{
							// The level-two node already exists, so the method returns false
							// without saving, and the file is unchanged.
							return false;
						}
					}
					XmlElement xeLevelTwo = xmlDoc.CreateElement(keyLevelTwo);			
					xeLevelTwo.InnerText = defaultValue;
					xe.AppendChild(xeLevelTwo);
					// When xe already sits under the root, AppendChild first removes it and then
					// adds it back, so an existing level-one element moves to the end of the root.
					xn.AppendChild(xe);
					xmlDoc.Save(path);
					return true;
				}
				catch
				{
					// Any failure after loading, including Save, becomes this message naming both
					// keys. The original message is dropped.
					throw new Exception("创建配置文件节点错误！一级节点："+keyLevelOne+"；二级节点："+keyLevelTwo);
				}
			}
			else
			{
				throw new Exception("配置文件不存在！");
			}
		}
		/// <summary>
		/// Looks up a value like the two-key GetPara but in the given file. A miss never throws: it
		/// appends the default through AddPara and returns null.
		/// </summary>
		public static string GetPara( string strFilePath,string strLevelOne, string strLevelTwo,string strDefaultValue)
		{
			try
			{
				if(File.Exists(strFilePath))
				{
					XmlDocument xmlDoc = new XmlDocument();
					xmlDoc.XmlResolver = null;
					xmlDoc.Load(strFilePath);
					XmlNode xn = xmlDoc.DocumentElement;
					//取得一级节点的第一个子节点
					xn=xn.FirstChild;
					while(xn!=null)
					{
						if(xn.Name.Trim().ToLower().Equals(strLevelOne.ToLower().Trim()))
						{
							// AddPara matches names exactly, so it is given the node's own name.
							strLevelOne=xn.Name;
							xn=xn.FirstChild;
							//遍历配置值选项
							while(xn!=null)
							{
								//找到该配置值
								if(xn.Name.Trim().ToLower().Equals(strLevelTwo.ToLower().Trim()))
								{
									return xn.InnerText;
								}
								xn=xn.NextSibling;
							}
							// Stops after the first matching level-one element, even when its
							// level-two key is missing, and goes on to AddPara.
							break;
						}
						xn=xn.NextSibling;
					}
					//未找到配置值，以默认值增加后返回null
					AddPara(strFilePath,strLevelOne,strLevelTwo,strDefaultValue);
					// Null means the default was written rather than read. The first call returns
					// null, and later calls return the stored default.
					return null;
				}
				else
				{
					throw new Exception("配置文件不存在！");
				}

			}
			catch(Exception ex)
			{
				// Rewraps with the same message only; the exception type and stack are not kept.
				throw new Exception(ex.Message);
			}
		}

		public static void AddPara(string strFilePath,string strLevelOne, string strLevelTwo,string strDefaultValue)
		{
			try
			{
				if(File.Exists(strFilePath))
				{
					XmlDocument xmlDoc = new XmlDocument();
					xmlDoc.XmlResolver = null;
					xmlDoc.Load(strFilePath);
					XmlNode xn = xmlDoc.DocumentElement;
					// GetElementsByTagName searches every depth with an exact name, so the first
					// element with that name in document order is used, even if it is nested.
					XmlNodeList xnList=xmlDoc.GetElementsByTagName(strLevelOne);
					if(xnList.Count==0)
					{	
						XmlElement xeLevelOne=xmlDoc.CreateElement(strLevelOne);
						XmlElement xeLevelTwo=xmlDoc.CreateElement(strLevelTwo);
						xeLevelTwo.InnerText=strDefaultValue;
						xeLevelOne.AppendChild(xeLevelTwo);
						xmlDoc.DocumentElement.AppendChild(xeLevelOne);
					}
					else
					{
						XmlElement xeLevelTwo=xmlDoc.CreateElement(strLevelTwo);
						xeLevelTwo.InnerText=strDefaultValue;
						// No check for an existing level-two element of that name, so each call
						// adds another one.
						xnList[0].AppendChild(xeLevelTwo);
					}
					
					
					

					xmlDoc.Save(strFilePath);
				}
				else
				{
					throw new Exception("配置文件不存在！");
				}

			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			
		}
	}
}
