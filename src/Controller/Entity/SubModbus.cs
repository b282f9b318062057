/*
 * Holds one Modbus sub-entry's code, name, type, parameter text, Modbus definition, status and
 * remark. Each property reads and writes its own backing field with no validation or conversion,
 * so any value, null strings included, is stored as given.
 */
using System;
namespace RFIDApplication.Common.Helper.Controller.Entity
{
    class SubModbus
    {
        private string code;
        /// <summary>
        /// 编码
        /// </summary>
        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        private string name;//MODBUS名称
        /// <summary>
        /// MODBUS名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string type;
        /// <summary>
        /// 类型
        /// </summary>
        public string Type
        {
            get { return type; }
            set { type = value; }
        }
        private string param;//属性
        /// <summary>
        /// 属性
        /// </summary>
        public string Param
        {
            get { return param; }
            set { param = value; }
        }
        /// <summary>
        /// Kept as one undivided string; nothing here parses or checks the block definitions it
        /// holds.
        /// </summary>
        private string modbus;
        /// <summary>
        /// Modbus定义，包含数据块和数据块映射
        /// </summary>
        public string Modbus
        {
            get { return modbus; }
            set { modbus = value; }
        }
        /// <summary>
        /// A plain int that is 0 until set; no range is enforced here.
        /// </summary>
        private int status;//状态
        /// <summary>
        /// 状态
        /// </summary>
        public int Status
        {
            get { return status; }
            set { status = value; }
        }

        private string remark;//备注
        /// <summary>
        ///备注
        /// </summary>
        public string Remark
        {
            get { return remark; }
            set { remark = value; }
        }

    }
}
