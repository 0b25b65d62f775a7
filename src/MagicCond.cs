/*
 * Builds one filter condition as a column label, an operator combo box and a value box. Setting
 * columnMsg rebuilds the operator list for the column's data type and switches the value box
 * between numeric and free input. Setting is_OR hides the operator, value and arrow overlay, so
 * the row shows only the "---或---" label. Hovering the label shows a delete icon, and clicking its
 * left edge removes and disposes the row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace Common
{
    public partial class MagicCond : UserControl
    {
        private columnMsg _columnMsg;
        public columnMsg columnMsg
        {
            set
            {
                this._columnMsg = value;
                // The field is stored first because set控件数据类型 reads _columnMsg.
                set控件数据类型(); 
            }
            get
            {
                return this._columnMsg;
            }
        }
        private bool _is_OR;
        public bool is_OR
        {
            set
            {
                _is_OR = value;
                set控件_或状态(_is_OR);
            }
            get
            {
                return _is_OR;
            }
        }
        public MagicCond()
        {
            InitializeComponent();
            // Selects the first designer item, 包含, so the combo box does not start with no
            // selection.
            cb_符号.SelectedIndex = 0;

        }
        void set控件_或状态(bool isOR)
        {
            // Clearing the OR state does not restore the label text; only the three controls
            // become visible again.
            if (isOR)
            {
                this.lb_列名.Text = "---或---";
            }
            this.cb_符号.Visible = !isOR;
            this.txt_条件值.Visible = !isOR;
            this.lb_盖住cb.Visible = !isOR;
        }
        void set控件数据类型()
        {
            cb_符号.Items.Clear();
            // DateTime reuses the numeric operators but keeps free input. Any other type leaves
            // the list empty and InputType unchanged, and the selection step is skipped.
            if ((_columnMsg.data_Type == typeof(decimal))
                   || (_columnMsg.data_Type == typeof(int))
                   || (_columnMsg.data_Type == typeof(double)))
            {
                this.cb_符号.Items.AddRange(new object[] { 
                   等于_数值,
                   大于,大于等于,
                   小于,小于等于,
                   不等于_数值});
                this.txt_条件值.InputType = Frame.TextNumBox.enumInputType.数值;
            }
            if ((_columnMsg.data_Type == typeof(string)))
            {
                this.cb_符号.Items.AddRange(new object[] { 
                   包含, 
                   等于,
                   开头, 
                   不等于});
                this.txt_条件值.InputType = Frame.TextNumBox.enumInputType.不限;
            }
            if ((_columnMsg.data_Type == typeof(DateTime)))
            {
                this.cb_符号.Items.AddRange(new object[] { 
                   等于_数值,
                   大于,大于等于,
                   小于,小于等于,
                   不等于_数值});
                this.txt_条件值.InputType = Frame.TextNumBox.enumInputType.不限;
            }
            if (cb_符号.Items.Count>0)
            {
                cb_符号.SelectedIndex = 0;
            }
        }

        private void lb_列名_MouseEnter(object sender, EventArgs e)
        {
            btn_删除条件.Visible = true;

        }

        private void lb_列名_MouseLeave(object sender, EventArgs e)
        {
            btn_删除条件.Visible = false;
        }

        private void lb_列名_MouseDown(object sender, MouseEventArgs e)
        {
            // X up to 16 covers the delete icon, which sits at x 3 to 17.
            if (e.X <= 16)
            {
                this.Parent.Controls.Remove(this);
                this.Dispose();                
            }
        }

        private void lb_盖住cb_MouseDown(object sender, MouseEventArgs e)
        {
            // The ▼ label covers the combo box's own arrow, so it opens the list in code.
            this.cb_符号.DroppedDown = true;
        }

    }
}
