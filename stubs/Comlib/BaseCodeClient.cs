// Stand-in for the vendor library's base-code update client (outside code). Nothing in the
// project runs it: only the constructors and the overridable members its subclasses use.
namespace Dorvilix.Commerce.Comlib
{
	public enum EnumOperType
	{
		Download,
		Upload
	}

	public class BaseCodeClient
	{
		public BaseCodeClient(bool isAutoUpdata, EnumOperType operType, string controlPCNo, string serverip, int serverport)
			: this(isAutoUpdata, operType, controlPCNo, serverip, serverport, LogLevel.INFO)
		{
		}

		public BaseCodeClient(bool isAutoUpdata, EnumOperType operType, string controlPCNo, string serverip, int serverport, LogLevel loglevel)
			: this(isAutoUpdata, operType, controlPCNo, serverip, serverport, loglevel, ".")
		{
		}

		public BaseCodeClient(bool isAutoUpdata, EnumOperType operType, string controlPCNo, string serverip, int serverport, LogLevel loglevel, string directoryPath)
		{
		}

		public virtual string GetConnectString()
		{
			return "";
		}

		public virtual void HandleUpdataErro(string lineContent)
		{
		}

		public virtual bool SetCustomInfo(string content)
		{
			return false;
		}

		public virtual bool SetAbnormalInfo(string content)
		{
			return false;
		}
	}
}
