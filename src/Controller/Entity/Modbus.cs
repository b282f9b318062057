namespace RFIDApplication.Common.Helper.Controller.Entity
{
	/// <summary>
	/// Modbus 的摘要说明。
	/// </summary>
	internal class Modbus
	{
		/// <summary>
		/// Modbus 实体
		/// </summary>
			
		private string code;					//pk	varchar(10)	Unchecked 
		/// <summary>
		/// These comments give each backing column's type and length, and Checked marks nullable
		/// columns. Values longer than these lengths are not cut here. Port is a string even though
		/// it holds a number.
		/// </summary>
		private string name;					//	varchar(20)	Unchecked 
		private string ip;						//	varchar(15)	Unchecked 
		private string port;					//	varchar(15)	Unchecked 
		private int status;						//	int	Unchecked 
		private string remark;					//	varchar(100)	Unchecked 
		private string inputNum;				//	varchar(10)	Checked 
		private string outputNum;				//	varchar(10)	Checked 
			
		public string Code 	
		{
			get { return code; }
			set { code = value; }
		}

		public string Name 	
		{
			get { return name; }
			set { name = value; }
		}

		public string IP 	
		{
			get { return ip; }
			set { ip = value; }
		}

		public string Port 	
		{
			get { return port; }
			set { port = value; }
		}

		public int Status 	
		{
			get { return status; }
			set { status = value; }
		}

		public string Remark 	
		{
			get { return remark; }
			set { remark = value; }
		}

		public string InputNum 	
		{
			get { return inputNum; }
			set { inputNum = value; }
		}

		public string OutputNum 	
		{
			get { return outputNum; }
			set { outputNum = value; }
		}
	}
}
