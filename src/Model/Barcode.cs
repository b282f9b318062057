using System;

namespace RFIDApplication.Common.Model
{
	/// <summary>
	/// 32位条码解析结果
	/// </summary>
	public class Barcode
	{
		public string Code { get; set; }          //条码
		public string ProductMethod { get; set; } //生产方式
		public DateTime ProductDate { get; set; } //生产日期
		public string Brand { get; set; }         //品牌
		public string Enterprise { get; set; }    //生产企业
	}
}
