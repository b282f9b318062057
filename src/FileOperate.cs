using System;
using System.Data;
using System.IO;
using System.Data.SqlClient;
using System.Text;
using Dorvilix.Commerce.Comlib;

namespace RFIDApplication.Common.Helper
{
	/// <summary>
	/// Summary description for FileOperate.
	/// </summary>
	internal class FileOperate
	{
		private FileToDataSet _fileToData=new FileToDataSet();
		private string _strConnection="";
		
		private bool m_check;


        public FileOperate()
        {

        }

        public FileToDataSet FileToSet
		{
			get
			{
				return _fileToData;
			}
		}

		public void ReadDataFile(string fileName)
		{
			_fileToData=new FileToDataSet();
			m_check=false;

			using(StreamReader sr=new StreamReader(fileName,Encoding.Default))
			{
				while (sr.Peek()>=0) 
				{
					string str=sr.ReadLine();
					CheckString(str);
				}
			}
		}

		private void CheckString(string str)
		{
			if (str.Equals("")) return;
			if (str.IndexOf("[ABNORMAL]")>=0) m_check=true;
			
			if (str[0]=='[')
			{
				str=str.Substring(1);
				string[] strTable=str.Split(']');
				_fileToData.CurrentTableName=strTable[0];
				
				if (strTable[0]=="CIG_BRAND")
				{
					_fileToData.LastUpdateTime[0]=Convert.ToDateTime(strTable[1]);
				}
				else if (strTable[0]=="ORG_CODE")
				{
					_fileToData.LastUpdateTime[2]=Convert.ToDateTime(strTable[1]);
				}
				else if (strTable[0]=="COUNTRY_CODE")
				{
					_fileToData.LastUpdateTime[1]=Convert.ToDateTime(strTable[1]);
				}
					
			}
			else 
			{
				if (_fileToData.CurrentTableName=="CIG_BRAND")
				{
					_fileToData.AddToCIG_BRAND(str);
					m_check=true;
				}
				else if (_fileToData.CurrentTableName=="ORG_CODE")
				{
					_fileToData.AddToORG_CODE(str);
					m_check=true;
				}
				else if (_fileToData.CurrentTableName=="COUNTRY_CODE")
				{
					_fileToData.AddToCOUNTRY_CODE(str);
					m_check=true;
				}
			}
		}


		public string ConnectionString
		{
			get
			{
				return _strConnection;
			}
			set
			{
				_strConnection =value;
			}
		}

		public bool CheckFile
		{
			get
			{
				return m_check;
			}
		}

		public void UpdateAllDataTable()
		{
			SqlConnection conn=new SqlConnection(_strConnection);
			try
			{
				conn.Open();

				InitialUpdateTime(conn);

				UpdateCIG_BRAND(conn);
				UpdateORG_CODE(conn);
				UpdateCOUNTRY_CODE(conn);
			}
			finally
			{
				// Closing also rolls back a table update that failed partway.
				conn.Close();
			}
		}

		private void InitialUpdateTime(SqlConnection conn)
		{
			string sql="select * from CL_INFO_UPDATE_TIME";

			SqlDataAdapter da=new SqlDataAdapter(sql,conn);
			DataTable dt=new DataTable();

			da.Fill(dt);
			if (!CheckInTable("CIG_BRAND",dt,"UT_CODE"))
			{
				sql="insert into CL_INFO_UPDATE_TIME(UT_CODE,UT_UPD_TIME)values('CIG_BRAND','1900-01-01 00:00:00')";
				SqlCommand cmd=new SqlCommand(sql,conn);
				cmd.ExecuteNonQuery();
			}

			if (!CheckInTable("ORG_CODE",dt,"UT_CODE"))
			{
				sql="insert into CL_INFO_UPDATE_TIME(UT_CODE,UT_UPD_TIME)values('ORG_CODE','1900-01-01 00:00:00')";
				SqlCommand cmd=new SqlCommand(sql,conn);
				cmd.ExecuteNonQuery();
			}

			if (!CheckInTable("COUNTRY_CODE",dt,"UT_CODE"))
			{
				sql="insert into CL_INFO_UPDATE_TIME(UT_CODE,UT_UPD_TIME)values('COUNTRY_CODE','1900-01-01 00:00:00')";
				SqlCommand cmd=new SqlCommand(sql,conn);
				cmd.ExecuteNonQuery();
			}
		}

		private bool CheckInTable(string str,DataTable t,string field)
		{
			foreach(DataRow r in t.Rows)
				if (r[field].ToString()==str) return true;
			return false;
		}

		private void UpdateCIG_BRAND(SqlConnection conn)
		{
#if !DEBUG
			if (_fileToData.ReDataTable("CIG_BRAND").Rows.Count>0)
			{
				string sql="delete from CL_CIG_BRAND";
				SqlCommand cmd=null;
				SqlTransaction tran=conn.BeginTransaction();
				if (_fileToData.ReDataTable("CIG_BRAND").Rows.Count>0) 
				{
					cmd=new SqlCommand(sql,conn,tran);
					cmd.ExecuteNonQuery();
				}
				
				for (int i=0;i<_fileToData.ReDataTable("CIG_BRAND").Rows.Count;i++) 
				{
					sql="insert into CL_CIG_BRAND(CB_CODE,CB_NAME,CB_SERIES_NAME,CB_FACT_CODE,CB_FACT_NAME,CB_PACKAMOUNT,CB_PACK_NUM,";
					sql+="CB_IS_STRANGE,CB_IS_PRINT,CB_MAX_PNUM,CB_IS_IMPORT,CB_BARCARRIER,CB_INNERBARCODE) values(";
					sql+="@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12)";
					cmd=new SqlCommand(sql,conn,tran);
					for (int j=0;j<13;j++)
					{
						cmd.Parameters.AddWithValue("@p"+j,_fileToData.ReDataTable("CIG_BRAND").Rows[i][j].ToString());
					}
					cmd.ExecuteNonQuery();
				}

				sql="update CL_INFO_UPDATE_TIME set UT_UPD_TIME='"+
					_fileToData.LastUpdateTime[0]+"' where UT_CODE='CIG_BRAND'";
				cmd=new SqlCommand(sql,conn,tran);
				cmd.ExecuteNonQuery();
				tran.Commit();
			}
#endif
		}

		private void UpdateORG_CODE(SqlConnection conn)
		{
#if !DEBUG
			if (_fileToData.ReDataTable("ORG_CODE").Rows.Count>0)
			{
				string sql="delete from CL_ORG_CODE";
				SqlCommand cmd=null;
				SqlTransaction tran=conn.BeginTransaction();
				if (_fileToData.ReDataTable("ORG_CODE").Rows.Count>0) 
				{
					cmd=new SqlCommand(sql,conn,tran);
					cmd.ExecuteNonQuery();
				}
				
				for (int i=0;i<_fileToData.ReDataTable("ORG_CODE").Rows.Count;i++) 
				{
					sql="insert into CL_ORG_CODE(OC_CODE,OC_NAME,OC_PROV_NAME,OC_TYPE) values(";
					sql+="@p0,@p1,@p2,@p3)";
					cmd=new SqlCommand(sql,conn,tran);
					for (int j=0;j<4;j++)
					{
						cmd.Parameters.AddWithValue("@p"+j,_fileToData.ReDataTable("ORG_CODE").Rows[i][j].ToString());
					}
					cmd.ExecuteNonQuery();
				}
				
				sql="update CL_INFO_UPDATE_TIME set UT_UPD_TIME='"+
					_fileToData.LastUpdateTime[2]+"' where UT_CODE='ORG_CODE'";
				cmd=new SqlCommand(sql,conn,tran);
				cmd.ExecuteNonQuery();
				tran.Commit();
			}
#endif
		}

		private void UpdateCOUNTRY_CODE(SqlConnection conn)
		{
#if !DEBUG
			if (_fileToData.ReDataTable("COUNTRY_CODE").Rows.Count>0)
			{
				string sql="delete from CL_COUNTRY_CODE";
				SqlCommand cmd=null;
				SqlTransaction tran=conn.BeginTransaction();
				if (_fileToData.ReDataTable("COUNTRY_CODE").Rows.Count>0) 
				{
					cmd=new SqlCommand(sql,conn,tran);
					cmd.ExecuteNonQuery();
				}
				
				for (int i=0;i<_fileToData.ReDataTable("COUNTRY_CODE").Rows.Count;i++) 
				{
					sql="insert into CL_COUNTRY_CODE(CC_CODE,CC_NAME) values(";
					sql+="@p0,@p1)";
					cmd=new SqlCommand(sql,conn,tran);
					for (int j=0;j<2;j++)
					{
						cmd.Parameters.AddWithValue("@p"+j,_fileToData.ReDataTable("COUNTRY_CODE").Rows[i][j].ToString());
					}
					cmd.ExecuteNonQuery();
				}
				
				sql="update CL_INFO_UPDATE_TIME set UT_UPD_TIME='"+
					_fileToData.LastUpdateTime[1]+"' where UT_CODE='COUNTRY_CODE'";
				cmd=new SqlCommand(sql,conn,tran);
				cmd.ExecuteNonQuery();
				tran.Commit();
			}
#endif
		}

        

	}

    internal class BusBaseCodeUpdate : Dorvilix.Commerce.Comlib.BaseCodeClient
    {
        public BusBaseCodeUpdate(bool auto, EnumOperType operType, string controlPCNo, string serverip, int serverport) :
            base(auto, operType, controlPCNo, serverip, serverport) { }

        public BusBaseCodeUpdate(bool auto, EnumOperType operType, string controlPCNo, string serverip, int serverport, LogLevel loglevel) :
            base(auto, operType, controlPCNo, serverip, serverport, loglevel) { }

        public BusBaseCodeUpdate(bool auto, EnumOperType operType, string controlPCNo, string serverip, int serverport, LogLevel loglevel, string directoryPath) :
            base(auto, operType, controlPCNo, serverip, serverport, loglevel, directoryPath) { }
    }
}
