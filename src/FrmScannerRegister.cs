using System.Data;
using RFIDApplication.Common.Model;

namespace RFIDApplication.Common.Helper
{
    /// <summary>
    /// 扫描器适配器（电子标签读写器）登记窗体：与 FrmPalletRegister 相同，数据保存在 CL_SCANNER_ADAPTER_REG
    /// </summary>
    public class FrmScannerRegister : FrmPalletRegister
    {
        public FrmScannerRegister()
        {
        }

        public FrmScannerRegister(string id)
            : base(id)
        {
        }

        protected override PalletCollector GetDevice(int id)
        {
            ScannerAdapterRegister saRegister = new ScannerAdapterRegister(strSqlConnectin);
            DataSet ds = saRegister.GetList(" where SAG_ID=" + id.ToString());
            if (ds.Tables[0].Rows.Count != 1)
            {
                return null;
            }
            DataRow dr = ds.Tables[0].Rows[0];
            PalletCollector model = new PalletCollector();
            model.CompoName = dr["SAG_COMPO_NAME"].ToString();
            model.CompoCode = dr["SAG_COMPO_CODE"].ToString();
            model.CompoDllName = dr["SAG_COMPO_DLLNAME"].ToString();
            model.CompoInfo = dr["SAG_COMPONENT_INFO"].ToString();
            model.CompoControlDllName = dr["SAG_COMPO_CONTROL_DLLNAME"].ToString();
            model.DeviceControlFullClassName = dr["SAG_DEVICE_CONTROL_FULLCLASSNAME"].ToString();
            model.Memo = dr["SAG_MEMO"].ToString();
            model.State = dr["SAG_STATE"].ToString();
            return model;
        }

        protected override bool AddDevice(PalletCollector model)
        {
            // Add returns -1 when the code or the name is already registered.
            if (new ScannerAdapterRegister(strSqlConnectin).Add(model) == -1)
            {
                MessageHelper.Warning("此读写器编号或名称已经存在！");
                return false;
            }
            return true;
        }

        protected override bool UpdateDevice(PalletCollector model)
        {
            // Update returns -1 when another reader already has the code or the name.
            if (new ScannerAdapterRegister(strSqlConnectin).Update(model) == -1)
            {
                MessageHelper.Warning("此读写器编号或名称已经存在！");
                return false;
            }
            return true;
        }
    }
}
