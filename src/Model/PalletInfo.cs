using System;

namespace RFIDApplication.Common.Model
{
	/// <summary>
	/// 垛信息
	/// </summary>
	public class PalletInfo
	{
		public string PalletID { get; set; }          //垛号
		public DateTime PalletDateTime { get; set; }  //组垛时间
		public string[] SPalletInfo { get; set; }     //垛内条码
	}
}
