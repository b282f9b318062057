/*
 * A WinForms user control that shows one date in a read-only text box between a back button and a
 * forward button, and each button moves the date by one day. Every assignment goes through the
 * Value setter, which clamps the date into the MinDate to MaxDate range and then rewrites the text
 * box. When MinDate or MaxDate moves past the current date, it pulls Value back inside, so the
 * three properties stay consistent in whatever order they are set.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace RFIDApplication.Common.Helper.Controls
{
    public class DatePicker : UserControl
    {
        /// <summary>
        /// These are the outer limits for MinDate and MaxDate. The setters clamp requested bounds
        /// to these limits before checking them against each other.
        /// </summary>
        private static readonly DateTime DefaultMinDate = new DateTime(1753, 1, 1);
        private static readonly DateTime DefaultMaxDate = new DateTime(9998, 12, 31, 23, 59, 59);

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox dateTextBox;
        private System.Windows.Forms.Button subtractButton;
        private System.Windows.Forms.Button addButton;
        public DatePicker() : this(DateTime.Today) { }
        public DatePicker(DateTime currentDate) : this(currentDate, DefaultMinDate, DefaultMaxDate) { }

        DateTime _value;

        /// <summary>
        /// This custom format puts literal characters around the date parts, and ddd is the
        /// abbreviated day name of the current culture. Changing DateFormat does not refresh the
        /// text box until the next Value assignment.
        /// </summary>
        string _dateFormat = "yyyy年MM月dd日 星期ddd";
        DateTime _minDate = DefaultMinDate;
        DateTime _maxDate = DefaultMaxDate;
        public DatePicker(DateTime currentDate, DateTime minDate, DateTime maxDate)
        {
            // This call must run first. The MinDate assignment below raises the still-default
            // _value (DateTime.MinValue) to the new minimum, which calls ShowDate and needs
            // dateTextBox to exist. MinDate is set before MaxDate so that it is checked against
            // the default maximum.
            InitializeComponent();
            MinDate = minDate;
            MaxDate = maxDate;
            Value = currentDate;
        }
        [Description("日期格式"), Category("Customized Property")]
        public string DateFormat
        {
            get { return _dateFormat; }
            set { _dateFormat = value; }
        }

        [Description("控件的当前日期"), Category("Customized Property")]
        public DateTime Value
        {
            get { return _value; }
            set
            {
                // Out-of-range dates are clamped, not rejected. With MinDate at today and MaxDate
                // a week later, assigning a date ten days ahead stores the MaxDate value.
                if (value > _maxDate)
                {
                    value = MaxDate;
                }
                else if (value < _minDate)
                {
                    value = _minDate;
                }

                _value = value;
                ShowDate();
            }
        }

        [Description("可选择的最小日期"), Category("Customized Property")]
        public DateTime MinDate
        {
            get { return _minDate; }
            set
            {
                if (value < DefaultMinDate)
                {
                    value = DefaultMinDate;
                }
                // Raising MinDate above the current Value moves Value up to it.
                if (value > _maxDate)
                {
                    throw new Exception("MinDate must smaller than or equal to MaxDate.");
                }

                _minDate = value;
                if (_value < _minDate) Value = _minDate;
            }
        }

        [Description("可选择的最大日期"), Category("Customized Property")]
        public DateTime MaxDate
        {
            get { return _maxDate; }
            set
            {
                if (value > DefaultMaxDate)
                {
                    value = DefaultMaxDate;
                }
                if (value < _minDate)
                {
                    throw new Exception("MaxDate must greater than or equal to MinDate.");
                }

                _maxDate = value;
                if (_value > _maxDate) Value = _maxDate;
            }
        }

        [Category("Sub Controls")]
        public TextBox DateTextBox
        {
            get { return dateTextBox; }
        }

        [Category("Sub Controls")]
        public Button AddButton
        {
            get { return addButton; }
        }

        [Category("Sub Controls")]
        public Button SubtractButton
        {
            get { return subtractButton; }
        }

        void ShowDate()
        {
            dateTextBox.Text = Value.ToString(_dateFormat);
        }

        private void subtractButton_Click(object sender, EventArgs e)
        {
            // This moves back one day. At MinDate the setter clamps the result back to MinDate, so
            // the date stays where it is.
            Value = Value.AddDays(-1);
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            Value = Value.AddDays(1);
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.dateTextBox = new System.Windows.Forms.TextBox();
            this.subtractButton = new System.Windows.Forms.Button();
            this.addButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.dateTextBox.BackColor = System.Drawing.SystemColors.Window;

            this.dateTextBox.Font = new System.Drawing.Font("SimSun", 15F);

            this.dateTextBox.Location = new System.Drawing.Point(41, 3);
            this.dateTextBox.Multiline = true;
            this.dateTextBox.Name = "dateTextBox";
            this.dateTextBox.ReadOnly = true;
            this.dateTextBox.Size = new System.Drawing.Size(219, 29);
            this.dateTextBox.TabIndex = 0;
            this.subtractButton.Location = new System.Drawing.Point(0, 0);
            this.subtractButton.Name = "subtractButton";
            this.subtractButton.Size = new System.Drawing.Size(34, 34);
            this.subtractButton.TabIndex = 1;
            this.subtractButton.Text = "<-";
            this.subtractButton.UseVisualStyleBackColor = true;
            this.subtractButton.Click += new System.EventHandler(this.subtractButton_Click);
            this.addButton.Location = new System.Drawing.Point(267, 0);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(34, 34);
            this.addButton.TabIndex = 2;
            this.addButton.Text = "->";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;


            this.Controls.Add(this.addButton);
            this.Controls.Add(this.subtractButton);
            this.Controls.Add(this.dateTextBox);
            this.Name = "DatePicker";
            this.Size = new System.Drawing.Size(302, 36);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
