/*
 * Lets the user register a new IO sub-device or edit an existing one: it collects code, name,
 * type, module and remark, then maps the device to free ports of the chosen module and saves it
 * through BusSubModbusRegister. Port lists come from InitPortsDataSource, which fetches the
 * module's unused input or output ports and, when editing, adds back the device's own ports. The
 * BindPortsDataSource overloads put a fresh copy of those lists into each combo box. For an alarm
 * light, cboPort_SelectedIndexChanged then filters each combo so no two combos can hold the same
 * port. _needSelectedIndexChangedFlag and _firstLoadFlag hold back event handlers while the code
 * itself changes selections, types or panel visibility.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Dorvilix.Commerce.Comlib;
using RFIDApplication.Common.Helper.Controller.Bussiness;
using RFIDApplication.Common.Helper.Controller.Entity;

namespace RFIDApplication.Common.Helper.Controller.UI
{
    public partial class FrmSubModbusRegister_New : Form
    {
        /// <summary>
        /// Unused input ports of the selected module, reloaded on every bind; callers only ever
        /// bind copies of it.
        /// </summary>
        private DataTable _dtAllNotUsedInPorts;
        /// <summary>
        /// Unused output ports of the selected module, reloaded and copied the same way as the
        /// input table.
        /// </summary>
        private DataTable _dtAllNotUsedOutPorts;
        /// <summary>
        /// Port value currently chosen in each port combo, keyed by the combo's Name; it is cleared
        /// whenever all the lists are rebound.
        /// </summary>
        private Dictionary<string, string> _curSelectedPorts = new Dictionary<string, string>();
        /// <summary>
        /// While false, cboPort_SelectedIndexChanged ignores events, so rebinding a combo cannot
        /// set off another round of filtering.
        /// </summary>
        private bool _needSelectedIndexChangedFlag = true;
        private Logger _logger;
        /// <summary>
        /// True when an existing sub-device code was passed in; it switches the form to edit mode.
        /// </summary>
        private bool _modifyFlag = false;
        private string _subModbusCode = null;
        /// <summary>
        /// Module the edited device was saved under; it is set only in edit mode, and every read of
        /// it is behind a _modifyFlag check.
        /// </summary>
        private string _modbusCode = null;
        /// <summary>
        /// True until Shown, and set again while Load is replayed; it keeps the type, module and
        /// panel-visibility handlers from reacting to changes made by code.
        /// </summary>
        private bool _firstLoadFlag=true;

        public FrmSubModbusRegister_New(Logger logger)
            : this(logger,"")
        {
        }

        /// <summary>
        /// A null or empty code leaves the form in add mode; any other value is loaded in Load as
        /// the device to edit.
        /// </summary>
        public FrmSubModbusRegister_New(Logger logger, string subModbusCode)
        {
            InitializeComponent();
            _logger = logger;
            if (!string.IsNullOrEmpty(subModbusCode))
            {
                _subModbusCode = subModbusCode;
                _modifyFlag = true;
            }
        }

        /// <summary>
        /// Builds no list itself; it refreshes one of the two cached tables. If the fetch throws,
        /// the error is logged and the field keeps whatever table it held before.
        /// </summary>
        private void InitPortsDataSource(bool inFlag, string modbusCode)
        {
            try
            {
                if (inFlag)
                {
                    _dtAllNotUsedInPorts = BusSubModbusRegister.GetAllNotUsedPorts(inFlag, modbusCode);
                    //编辑操作时将当前修改的子设备的输入端口加回去
                    if (_modifyFlag && _modbusCode.Equals(cboModbus.SelectedValue))
                    {
                       string param= BusSubModbusRegister.GetSubModbus(_subModbusCode).Param;
                       SortedList<string,int> usedPorts= BusSubModbusRegister.GetUsedPorts(param);
                       foreach (int val in usedPorts.Values)
                       {
                           DataRow dr= _dtAllNotUsedInPorts.NewRow();
                           dr[0] = "IO输入" + val;
                           dr[1] = val;
                           _dtAllNotUsedInPorts.Rows.Add(dr);
                       }
                    }
                }
                else
                {
                    _dtAllNotUsedOutPorts = BusSubModbusRegister.GetAllNotUsedPorts(inFlag, modbusCode);
                    //编辑操作时将当前修改的子设备的输出端口加回去
                    if (_modifyFlag && _modbusCode.Equals(cboModbus.SelectedValue))
                    {
                        string param = BusSubModbusRegister.GetSubModbus(_subModbusCode).Param;
                        SortedList<string, int> usedPorts = BusSubModbusRegister.GetUsedPorts(param);
                        foreach (int val in usedPorts.Values)
                        {
                            DataRow dr = _dtAllNotUsedOutPorts.NewRow();
                            dr[0] = "IO输出" + val;
                            dr[1] = val;
                            _dtAllNotUsedOutPorts.Rows.Add(dr);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(this.Name, ex);
            }
        }

        /// <summary>
        /// Rebinds every port combo for the current type. Selection events are held back and
        /// remembered picks are cleared, because the new lists no longer match the old choices.
        /// </summary>
        private void BindPortsDataSource()
        {
            _needSelectedIndexChangedFlag = false;
            _curSelectedPorts.Clear();
            // Index 0 is the first type item; it shows the panel, and all six combos draw from
            // output ports. The other types use cboLinkPort alone, with input or output ports
            // chosen by the type text.
            if (cboType.SelectedIndex == 0)
            {
                pnlParameter.Visible = true;               
                lbLinkPort.Text = "红灯：";
                BindPortsDataSource(cboLinkPort, false, "", null);
                BindPortsDataSource(cboYellow, false, "", null); 
                BindPortsDataSource(cboGreen, false, "",null);
                BindPortsDataSource(cboAlarm, false, "",null);
                BindPortsDataSource(cboOn, false, "",null);
                BindPortsDataSource(cboBlink, false, "",null); 
            }
            else
            {
                pnlParameter.Visible = false;
                lbLinkPort.Text = "所接端口：";
                if (cboType.Text.Equals("PLC输入"))
                {
                    BindPortsDataSource(cboLinkPort, true, "",null);
                }
                else if (cboType.Text.Equals("PLC输出"))
                {
                    BindPortsDataSource(cboLinkPort, false, "", null);
                }
            }
            _needSelectedIndexChangedFlag = true;
        }

        /// <summary>
        /// Each call fetches the port table again and binds a copy, so every combo owns its own
        /// filter and sort. A null default selects "-1", which CheckInput and btnAdd_Click treat as
        /// no port chosen.
        /// </summary>
        private void BindPortsDataSource(ComboBox cboPort, bool inFlag, string filter,object defalutValue)
        {
            try
            {
                _needSelectedIndexChangedFlag = false;
                DataTable curDt;
                if (inFlag)
                {
                    InitPortsDataSource(true, cboModbus.SelectedValue.ToString());
                    curDt = _dtAllNotUsedInPorts.Copy();
                }
                else
                {
                    InitPortsDataSource(false,cboModbus.SelectedValue.ToString());
                    curDt = _dtAllNotUsedOutPorts.Copy();
                }
                if (!string.IsNullOrEmpty(filter))
                {
                    // The filter is a DataView RowFilter expression; the combo shows the view, so
                    // rows it excludes disappear from the list.
                    curDt.DefaultView.RowFilter = filter;
                }
                curDt.DefaultView.Sort = "Value asc";
                cboPort.DataSource = curDt;
                cboPort.DisplayMember = "Text";
                cboPort.ValueMember = "Value";
                if (defalutValue != null)
                {
                    cboPort.SelectedValue = defalutValue;
                }
                else
                {
                    cboPort.SelectedValue = "-1";
                }
                // Turns events back on after each combo, so a caller binding several combos
                // depends on every call switching them off again at its start.
                _needSelectedIndexChangedFlag = true;
            }
            catch (Exception ex)
            {
                _logger.Error(this.Name, ex);
            }
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, which shows a message and focuses the
        /// offending field.
        /// </summary>
        private bool CheckInput()
        {
            if (string.IsNullOrEmpty(txtCode.Text.Trim()))
            {
                MessageHelper.MsgInfo("请输入设备编号！");
                txtCode.Select();
                txtCode.SelectAll();
                return false;
            }
            if (string.IsNullOrEmpty(txtName.Text.Trim()))
            {
                MessageHelper.MsgInfo("请输入设备名称！");
                txtName.Select();
                txtName.SelectAll();
                return false;
            }
            // Single quotes are refused in code and name; later, quotes in the code and name are
            // doubled before they are stored.
            if (txtCode.Text.IndexOf("'") >= 0)
            {
                MessageHelper.MsgInfo("设备编号中不允许含有英文单引号！");
                txtCode.Select();
                txtCode.SelectAll();
                return false;
            }
            if (txtName.Text.IndexOf("'") >= 0)
            {
                MessageHelper.MsgInfo("设备名称中不允许含有英文单引号！");
                txtName.Select();
                txtName.SelectAll();
                return false;
            }
            //验证设备编号是否已经使用过
            if (!_modifyFlag && BusSubModbusRegister.IsExistSubModus(txtCode.Text.Trim().Replace("'", "''")))
            {
                MessageHelper.MsgInfo("该子设备编号已经被注册！");
                txtCode.Select();
                txtCode.SelectAll();
                return false;
            }         
            if (cboLinkPort.SelectedValue.ToString().Equals("-1"))
            {
                MessageHelper.MsgInfo("请选择一个可用端口！");
                cboLinkPort.Select();
                cboLinkPort.SelectAll();
                return false;
            }
            // cboYellow, cboGreen and cboAlarm report Visible only while the panel is shown, so
            // these three ports are required just for the alarm-light type; cboOn and cboBlink may
            // stay at "-1". Focus always goes to cboYellow.
            if ((cboYellow.Visible && cboYellow.SelectedValue.ToString().Equals("-1"))
                || (cboGreen.Visible && cboGreen.SelectedValue.ToString().Equals("-1"))
                ||(cboAlarm.Visible&&cboAlarm.SelectedValue.ToString().Equals("-1")))
            {
                MessageHelper.MsgInfo("请选择一个可用端口！");
                cboYellow.Select();
                cboYellow.SelectAll();
                return false;
            }
            return true;
        }

        //加载
        private void FrmSubModbusRegister_New_Load(object sender, EventArgs e)
        {
            //加载Modbus数据源
            cboModbus.DataSource = BusSubModbusRegister.GetAllModbus();
            cboModbus.DisplayMember = "Text";
            cboModbus.ValueMember = "Value";
            // Binding cboModbus and setting cboType here fire their change handlers, which return
            // early because _firstLoadFlag is still true.
            if (_modifyFlag)
            {
                this.btnAdd.Text = "修改";
                this.Text = "修改IO子设备";
                this.txtCode.Enabled = false;
                this.cboType.Enabled = false;
                SubModbus subModbus =BusSubModbusRegister.GetSubModbus(_subModbusCode);
                this.cboType.Text = subModbus.Type;
                this.cboStatus.SelectedIndex = subModbus.Status;
                cboModbus.SelectedValue = subModbus.Modbus;
                this._modbusCode = subModbus.Modbus;
                this.txtCode.Text = subModbus.Code;
                this.txtName.Text = subModbus.Name;
                this.txtRemark.Text = subModbus.Remark;
                // Builds the lists first, since a saved port can only be selected once it is a row
                // in the combo's data source.
                BindPortsDataSource();
                pnlParameter.Visible = subModbus.Type.Equals("报警灯");
                // Reads the saved Param string into port values keyed by combo Tag.
                SortedList<string, int> usedPorts = BusSubModbusRegister.GetUsedPorts(subModbus.Param);
                if (pnlParameter.Visible)
                {
                    // cboLinkPort is the only combo placed directly in grpParameter. Its Tag is
                    // looked up without a presence check, so the saved Param must hold that key;
                    // the panel combos below are set only when their key exists.
                    foreach (Control ctl in grpParameter.Controls)
                    {
                        if (ctl.Name.Contains("cbo"))
                        {
                            ComboBox cbo = (ComboBox)ctl;
                            cbo.SelectedValue = usedPorts[ctl.Tag.ToString()];
                        }
                    }
                    foreach (Control ctl in pnlParameter.Controls)
                    {
                        if (ctl.Name.Contains("cbo"))
                        {
                            ComboBox cbo = (ComboBox)ctl;
                            if (usedPorts.ContainsKey(ctl.Tag.ToString()))
                            {
                                // With events enabled, each selection that changes the index runs
                                // cboPort_SelectedIndexChanged, which records the port and
                                // refilters the other combos.
                                cbo.SelectedValue = usedPorts[ctl.Tag.ToString()];
                            }
                        }
                    }
                }
                else
                {
                    // Values are ordered by key, so a single saved port is simply the first value.
                    cboLinkPort.SelectedValue = usedPorts.Values[0];
                }
            }
            else
            {
                // Add mode starts on the first type with status index 0; the binding is called
                // here because the type handler was suppressed.
                this.cboType.SelectedIndex = 0;
                this.cboStatus.SelectedIndex = 0;
                BindPortsDataSource();
            }
        }

        /// <summary>
        /// The designer layout includes the panel, and resizing was off while loading. So when the
        /// panel ended up hidden, the form is shrunk here once, after _firstLoadFlag is cleared.
        /// </summary>
        private void FrmSubModbusRegister_New_Shown(object sender, EventArgs e)
        {
            _firstLoadFlag = false;
            if (cboType.SelectedIndex != 0)
            {
                pnlParameter_VisibleChanged(null, null);
            }
        }

        /// <summary>
        /// Records the changed combo's value. For an alarm light, it then rebinds every port combo
        /// on output ports, excluding values picked in the other combos. Example: with other picks
        /// "3" and "5", the filter starts as " Value &lt;&gt;'3' And Value &lt;&gt;'5' And" and
        /// drops its trailing "And". Values of "-1" are never excluded, so the no-port row stays
        /// available everywhere.
        /// </summary>
        private void cboPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (_needSelectedIndexChangedFlag)
                {
                    ComboBox cbo = (ComboBox)sender;
                    if (cbo.SelectedValue != null)
                    {
                        string value = cbo.SelectedValue.ToString();
                        if (!_curSelectedPorts.ContainsKey(cbo.Name))
                        {
                            _curSelectedPorts.Add(cbo.Name, value);
                        }
                        else
                        {
                            _curSelectedPorts[cbo.Name] = value;
                        }
                    }
                    if (pnlParameter.Visible)
                    {
                        foreach (Control ctl in grpParameter.Controls)
                        {
                            if (ctl.Name.Contains("cbo"))
                            {
                                ComboBox curCbo = (ComboBox)ctl;
                                string filterCondition = string.Empty;
                                foreach (KeyValuePair<string, string> kvp in _curSelectedPorts)
                                {
                                    if (!kvp.Key.Equals(ctl.Name) && !kvp.Value.Equals("-1"))
                                    {
                                        filterCondition += " Value <>'" + kvp.Value + "' And";
                                    }
                                }
                                if (!string.IsNullOrEmpty(filterCondition))
                                {
                                    filterCondition = filterCondition.Substring(0, filterCondition.Length - 3);
                                }
                                // The combo's current value is passed as the default, so its
                                // selection survives the rebind while its list shrinks.
                                BindPortsDataSource(curCbo, false, filterCondition, curCbo.SelectedValue);
                            }
                        }
                        foreach (Control ctl in pnlParameter.Controls)
                        {
                            if (ctl.Name.Contains("cbo"))
                            {
                                ComboBox curCbo = (ComboBox)ctl;
                                string filterCondition = string.Empty;
                                foreach (KeyValuePair<string, string> kvp in _curSelectedPorts)
                                {
                                    if (!kvp.Key.Equals(ctl.Name) && !kvp.Value.Equals("-1"))
                                    {
                                        filterCondition += " Value <>'" + kvp.Value + "' And";
                                    }
                                }
                                if (!string.IsNullOrEmpty(filterCondition))
                                {
                                    filterCondition = filterCondition.Substring(0, filterCondition.Length - 3);
                                }
                                BindPortsDataSource(curCbo, false, filterCondition, curCbo.SelectedValue);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageHelper.MsgError(ex.ToString());
                _logger.Error(this.Name, ex);
            }
        }

        //添加
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                if (CheckInput())
                {
                    // For an alarm light, each combo with a port adds "Tag-value;", starting with
                    // cboLinkPort and then the panel combos in their Controls order. Example: red
                    // 3, alarm 6, green 5, yellow 4 gives "红灯-3;蜂鸣-6;绿灯-5;黄灯-4;". Other types
                    // store just "value;", such as "7;". Load reads the same format back through
                    // GetUsedPorts.
                    string param = string.Empty;
                    if (pnlParameter.Visible)
                    {
                        foreach (Control ctl in grpParameter.Controls)
                        {
                            if (ctl.Name.Contains("cbo"))
                            {
                                ComboBox curCbo = (ComboBox)ctl;
                                if (!"-1".Equals(curCbo.SelectedValue.ToString()))
                                {
                                    param += curCbo.Tag + "-" + curCbo.SelectedValue + ";";
                                }
                            }
                        }
                        foreach (Control ctl in pnlParameter.Controls)
                        {
                            if (ctl.Name.Contains("cbo"))
                            {
                                ComboBox curCbo = (ComboBox)ctl;
                                if (!"-1".Equals(curCbo.SelectedValue.ToString()))
                                {
                                    param += curCbo.Tag + "-" + curCbo.SelectedValue + ";";
                                }
                            }
                        }
                    }
                    else
                    {
                        param = cboLinkPort.SelectedValue.ToString() + ";";
                    }
                    SubModbus subModbus = new SubModbus();
                    subModbus.Code = txtCode.Text.Trim().Replace("'", "''");
                    subModbus.Name = txtName.Text.Trim().Replace("'", "''");
                    subModbus.Type = cboType.Text.Trim();
                    // Status is stored as 1 for the assigned item and 0 otherwise.
                    subModbus.Status = this.cboStatus.Text.Equals("已分配") ? 1 : 0;
                    subModbus.Modbus = cboModbus.SelectedValue.ToString();
                    subModbus.Remark = this.txtRemark.Text.Trim();
                    subModbus.Param = param;
                    bool flag = false;
                    if (_modifyFlag)
                    {
                        flag = BusSubModbusRegister.UpdateSubModbus(subModbus);
                    }
                    else
                    {
                        flag = BusSubModbusRegister.InsertSubModbus(subModbus);
                    }

                    // If the insert or update returns false, the dialog stays open with no
                    // message.
                    if (flag)
                    {
                        MessageHelper.MsgInfo(this.btnAdd.Text + "IO子设备成功！");
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(this.Name, ex);
                MessageHelper.MsgError(ex.Message);
            }
        }

        //取消
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Showing or hiding the panel grows or shrinks the group box, the form and the button
        /// positions by the panel height minus 10. With the designer's 160-high panel, that is 150,
        /// so the buttons move from Y 469 to 319 when it is hidden.
        /// </summary>
        private void pnlParameter_VisibleChanged(object sender, EventArgs e)
        {
            if (_firstLoadFlag)
            {
                return;
            }
            if (pnlParameter.Visible)
            {
                int height= pnlParameter.Height - 10;
                grpParameter.Height += height;
                this.Height += height;
                btnAdd.Location = new Point(btnAdd.Location.X, btnAdd.Location.Y + height);
                btnCancel.Location = new Point(btnCancel.Location.X, btnCancel.Location.Y + height);
             }
            else
            {
                int height = pnlParameter.Height - 10;
                grpParameter.Height -= height;
                this.Height -= height;
                btnAdd.Location = new Point(btnAdd.Location.X, btnAdd.Location.Y - height);
                btnCancel.Location = new Point(btnCancel.Location.X, btnCancel.Location.Y - height);
            }
        }

        /// <summary>
        /// Type changes made by code during load are ignored; later ones rebind all port lists.
        /// </summary>
        private void cboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_firstLoadFlag)
            {
                return;
            }
            BindPortsDataSource();
        }

        private void cboModbus_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_firstLoadFlag)
            {
                return;
            }          
            // When editing, a return to the saved module replays Load with _firstLoadFlag set.
            // That restores the saved ports, because InitPortsDataSource adds them back only for
            // that module.
            if (_modifyFlag)
            {
                if (_modbusCode.Equals(cboModbus.SelectedValue.ToString()))
                {
                    _firstLoadFlag = true;
                    FrmSubModbusRegister_New_Load(null, null);
                    _firstLoadFlag = false;
                    return;
                }
               // Moving to another module drops the saved ports. If the user says no, the original
               // module and its saved settings are loaded again, with the flag set so the change is
               // ignored.
               if(MessageHelper.Question("切换所属IO模块将使原设置参数无效！\n确定要切换所属IO模块？")==DialogResult.No)
               {
                   _firstLoadFlag = true;
                   FrmSubModbusRegister_New_Load(null, null);
                   _firstLoadFlag = false;
                   return;
               }
            }
            // In add mode, and after the user confirms a switch, the lists are rebound for the
            // newly selected module.
            BindPortsDataSource();
        }
    }
}
