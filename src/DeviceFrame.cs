/*
 * Two plain data holders describing a device type and a device, each naming a DLL and a full class
 * name. ToString returns the display name, which is the text WinForms list controls show.
 */
namespace RFIDApplication.Common.Helper
{
	/// <summary>
	/// DeviceType 的摘要说明。
	/// </summary>
	internal class DeviceType
	{
		public string name;
		public string dllName;
		public string fullClassName;

		public override string ToString()
		{
			return name.ToString();
		}
	}
	/// <summary>
	/// Device 的摘要说明。
	/// </summary>
	internal class Device
	{
		public int parentID; //查询系统ID
		public string dllName;
		public string fullClassName;
		
		public string deviceName;
		public string standType; //标准类型
		
		public override string ToString()
		{
			return deviceName;
		}
	}
}
