namespace RFIDApplication.Common.Model
{
	/// <summary>
	/// 读写器（扫描器适配器）注册信息
	/// </summary>
	public class PalletCollector
	{
		public int ID { get; set; }
		public string CompoCode { get; set; }                  //编号
		public string CompoName { get; set; }                  //名称
		public string CompoDllName { get; set; }               //设备DLL
		public string DeviceFullClassName { get; set; }        //设备类名
		public string CompoControlDllName { get; set; }        //参数控件DLL
		public string DeviceControlFullClassName { get; set; } //参数控件类名
		public string CompoInfo { get; set; }                  //设备参数
		public string Memo { get; set; }                       //备注
		public string State { get; set; }                      //状态 1启用 0停用
	}
}
