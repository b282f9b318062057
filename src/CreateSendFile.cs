/*
 * Builds a request file under .\RequestFile\ and writes a soft-type header into it, followed by up
 * to three tagged timestamps taken from the second column of the first three ListView rows. The
 * machine-number constructor fixes the path. WriteSendFile opens the file and passes the writer to
 * WriteFile, which reads bit flags in number to choose which tags to write.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Dorvilix.Commerce.Comlib;

namespace RFIDApplication.Common.Helper
{
	/// <summary>
	/// CreateSendFile 的摘要说明。
	/// </summary>
	public class CreateSendFile
	{
		
		private string _filePath;//文件名称
		
		public CreateSendFile()
		{
		}

		/// <summary>
		/// 构造摘要说明。
		/// </summary>
		/// <param name="machineNumber"></param>
        public CreateSendFile(string machineNumber)
		{
			// The name is the machine number, a yyyyMMddHHmmss timestamp and four random letters.
			// Each letter is A through Y, because the upper bound of Next is exclusive.
			Random mRandom = new Random();
			string mUUID = "";
			int i;
			for(i = 0;i<4;i++)
			{
                mUUID += ((char)mRandom.Next(65, 90)).ToString();
			}
			this._filePath = @".\RequestFile\" + machineNumber  + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") +"_"+ mUUID + ".QDMXX";
		}

        /// <summary>
        /// 写入请求文件
        /// </summary>
        /// <param name="type"></param>
        /// <param name="number"></param>
        /// <param name="lv"></param>
		public void WriteSendFile(EnumOperType type, int number, ListView lv)
		{
			try
			{
				// Overwrites any existing file using the system default encoding. The relative
				// path resolves against the working directory, and its RequestFile folder must
				// already exist.
				using(StreamWriter sw = new StreamWriter(this._filePath,false,System.Text.Encoding.Default))
				{
					sw.Write("[SOFT_TYPE]CORP_SCAN"+"\n");
					this.WriteFile(number,sw,lv);
				}
			}
			catch
			{
				throw new Exception("生成请求文件失败！"); 
			}
		}

        /// <summary>
        /// 请求文件文件路径
        /// </summary>
		public string FilePath
		{
			get
			{
				return this._filePath;
			}
		}

        /// <summary>
        /// 写入请求文件内容
        /// </summary>
        /// <param name="number"></param>
        /// <param name="sw"></param>
        /// <param name="lv"></param>
		private void WriteFile(int number , StreamWriter sw,ListView lv)
		{
			try
			{
				string[] lines = new string[3];
				lines[0] = lines[1] = lines[2] = "";
				string theDate = "";
				// number holds bit flags: 4 writes ORG_CODE from row 2, 2 writes COUNTRY_CODE from
				// row 1, and 1 writes CIG_BRAND from row 0. For example, 5 writes ORG_CODE and
				// leaves 1 for CIG_BRAND.
				if(number >= 4)
				{
					theDate = lv.Items[2].SubItems[1].Text;
					if(!theDate.Equals(""))
					{
						lines[1] ="[ORG_CODE]"+ Convert.ToDateTime(theDate).ToString("yyyy-MM-dd HH:mm:ss")+"\n";
					}
					else
					{
						// A blank cell falls back to this date. Text that is not a date makes
						// ToDateTime throw, and that surfaces as the message below.
						lines[1] ="[ORG_CODE]"+"1900-01-01 00:00:00"+"\n";
					}
					number -=4;
				}
				if(number >=2)
				{
					theDate = lv.Items[1].SubItems[1].Text;
					if(!theDate.Equals(""))
					{
						lines[2] ="[COUNTRY_CODE]"+ Convert.ToDateTime(theDate).ToString("yyyy-MM-dd HH:mm:ss")+"\n";
					}
					else
					{
						lines[2] ="[COUNTRY_CODE]"+"1900-01-01 00:00:00"+"\n";
					}
					number -= 2;
				}

				if(number >=1)
				{
					theDate = lv.Items[0].SubItems[1].Text;
					if(!theDate.Equals(""))
					{
						lines[0] ="[CIG_BRAND]"+ Convert.ToDateTime(theDate).ToString("yyyy-MM-dd HH:mm:ss")+"\n";
					}
					else
					{
						lines[0] ="[CIG_BRAND]"+"1900-01-01 00:00:00"+"\n";
					}
				}

				// Lines come out as CIG_BRAND, ORG_CODE, COUNTRY_CODE whatever the flag order.
				// Unselected slots hold empty strings and write nothing.
				for(int i =0; i<lines.Length;i++)
				{
					if(!lines.Equals(""))
					{
						sw.Write(lines[i]);
					}
				}
			}
			catch
			{
				throw new Exception("提取上次更新时间出现错误!");
			}
		}
	}
}
