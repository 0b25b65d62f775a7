/*
 * Shows a date as text and swaps in a date picker while the mouse is over it, unless read-only.
 * Hovering the text shows the picker, leaving the picker hides it, and each picker change rewrites
 * the text. The picker's value is the only stored date; the text is display only.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Frame;
using Common;
namespace Common
{
    public partial class MyDateTimeInput : UserControl
    {
        public MyDateTimeInput()
        {
            InitializeComponent();
        }

        private bool _isReadState;
        [Description("是否只读状态;如果是只读则不显示下拉框")]
        public bool isReadState
        {
            get { return _isReadState; }
            set
            {
                // Setting true hides a shown picker, since the leave handler then skips hiding.
                _isReadState = value;
                if (value)
                {
                    this.dtp_日期.Visible = false;
                }
            }
        }

        /// <summary>
        /// 控件加载时初始化
        /// </summary>
        private void MyDateTimeInput_Load(object sender, EventArgs e)
        {

        }

        public DateTime getDateTime()
        {
            // The picker keeps its value while hidden, so this works in either display state.
            return this.dtp_日期.Value;
        }

        public void setDateTime(DateTime dt)
        {
            this.dtp_日期.Value = dt;
            // Refreshes the text directly as well, not relying only on the ValueChanged handler.
            setTextFromPicker();
        }

        #region 界面事件
        private void txt_日期_MouseEnter(object sender, EventArgs e)
        {
            if (!this.isReadState)
            {
                this.dtp_日期.Visible = true;
            }
        }

        private void dtp_日期_MouseLeave(object sender, EventArgs e)
        {
            if (!this.isReadState)
            {
                this.dtp_日期.Visible = false;
            }
        }


        #endregion

        private void dtp_日期_ValueChanged(object sender, EventArgs e)
        {
            setTextFromPicker();
        }

        private void setTextFromPicker()
        {
            // Pads month and day to two digits with spaced hyphens, unlike the picker's unspaced
            // format.
            this.txt_日期.Text = this.dtp_日期.Value.ToString("yyyy - MM - dd");
        }
    }
}
