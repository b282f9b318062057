// Stand-in for an RFID reader driver DLL (outside code, a device's driver): the ISO18000-6B control
// adapter that FrmPalletRegister loads through Configuration\DeviceConfiguration.xml. It talks to no device.
using System.Windows.Forms;
using RFIDApplication.Common.Model;

namespace RFIDReader.ISO180006B
{
	public class ReaderControlAdapter : IRFIDISO180006BControlAdapter
	{
		public IRFIDParam GetRFIDParamCtl()
		{
			return new ReaderParamControl();
		}
	}

	/// <summary>
	/// 读写器参数控件：地址、端口，参数形如 "127.0.0.1:6000"
	/// </summary>
	public class ReaderParamControl : UserControl, IRFIDParam
	{
		private TextBox txtAddress = new TextBox();
		private TextBox txtPort = new TextBox();

		public ReaderParamControl()
		{
			Label lblAddress = new Label();
			lblAddress.Text = "地址：";
			lblAddress.AutoSize = true;
			lblAddress.SetBounds(0, 8, 40, 12);
			txtAddress.Name = "txtAddress";
			txtAddress.SetBounds(40, 4, 170, 21);
			Label lblPort = new Label();
			lblPort.Text = "端口：";
			lblPort.AutoSize = true;
			lblPort.SetBounds(220, 8, 40, 12);
			txtPort.Name = "txtPort";
			txtPort.SetBounds(260, 4, 80, 21);
			Controls.AddRange(new Control[] { lblAddress, txtAddress, lblPort, txtPort });
			Size = new System.Drawing.Size(392, 33);
		}

		public string GetParam()
		{
			if (txtAddress.Text.Trim() == "" || txtPort.Text.Trim() == "")
			{
				return "";
			}
			return txtAddress.Text.Trim() + ":" + txtPort.Text.Trim();
		}

		public void SetParam(string param)
		{
			string[] parts = param.Split(':');
			txtAddress.Text = parts[0];
			txtPort.Text = parts.Length > 1 ? parts[1] : "";
		}
	}
}
