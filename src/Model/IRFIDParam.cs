namespace RFIDApplication.Common.Model
{
	/// <summary>
	/// 读写器驱动的参数控件（UserControl）实现此接口
	/// </summary>
	public interface IRFIDParam
	{
		/// <summary>
		/// 返回设备参数，参数不合法时返回空字符串
		/// </summary>
		string GetParam();
		void SetParam(string param);
	}

	/// <summary>
	/// ISO18000-6B 标准读写器驱动的控件适配器
	/// </summary>
	public interface IRFIDISO180006BControlAdapter
	{
		IRFIDParam GetRFIDParamCtl();
	}

	/// <summary>
	/// EPC Gen2 标准读写器驱动的控件适配器
	/// </summary>
	public interface IRFIDEPC2ControlAdapter
	{
		IRFIDParam GetRFIDParamCtl(int iDBType);
	}

	/// <summary>
	/// EPC 标准读写器驱动的控件适配器
	/// </summary>
	public interface IRFIDEPCControlAdapter
	{
		IRFIDParam GetRFIDParamCtl(int iDBType);
	}
}
