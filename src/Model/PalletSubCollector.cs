namespace RFIDApplication.Common.Model
{
	/// <summary>
	/// 天线注册信息
	/// </summary>
	public class PalletSubCollector
	{
		public int ID { get; set; }
		public string Code { get; set; }             //天线编号
		public string SubCollecterName { get; set; } //天线名称
		public int CollecterId { get; set; }         //所属读写器
		public string State { get; set; }            //状态
		public string CompoInfo { get; set; }        //参数
		public string Memo { get; set; }             //备注
		public string UseState { get; set; }         //使用状态
	}
}
