using RFIDApplication.Common.Model;

namespace RFIDApplication.Common.Helper
{
    /// <summary>
    /// 扫描器适配器的检测天线登记窗体：与 FrmPalletSubRegister 相同，数据保存在 CL_SUB_ADAPTER_INFO
    /// </summary>
    public class FrmScannerSubRegister : FrmPalletSubRegister
    {
        public FrmScannerSubRegister()
        {
        }

        public FrmScannerSubRegister(string id)
            : base(id)
        {
        }

        protected override void BindCollectors()
        {
            this.cmbCollector.DisplayMember = "SAG_COMPO_NAME";
            this.cmbCollector.ValueMember = "SAG_ID";
            this.cmbCollector.DataSource = new ScannerAdapterRegister(strSqlConnectin).GetList().Tables[0];
        }

        protected override PalletSubCollector GetSubDevice(int id)
        {
            return new ScannerSubAdapterRegister(strSqlConnectin).GetModel(id);
        }

        protected override bool SubDeviceExists(string code)
        {
            return new ScannerSubAdapterRegister(strSqlConnectin).Exists(code);
        }

        protected override void AddSubDevice(PalletSubCollector model)
        {
            new ScannerSubAdapterRegister(strSqlConnectin).Add(model);
        }

        protected override void UpdateSubDevice(PalletSubCollector model)
        {
            new ScannerSubAdapterRegister(strSqlConnectin).Update(model);
        }
    }
}
