/*
 * Shows a selection as an underlined label and swaps in a drop-down combo over it while the
 * pointer is on it. When the pointer enters the label, the combo appears unless the control is
 * read-only. Leaving the closed combo, or picking an item, hides the combo again. Selection
 * changes, visibility changes and the value-setting methods all copy the combo's text into the
 * label, which keeps the two in step. Most public properties pass straight through to the inner
 * combo.
 */
using System;
using System.Windows.Forms;
using Frame;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar;

namespace Common
{
    public class MyComboxLabel : UserControl
    {
        #region 无关代码
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Visible display part; despite its name it is a label, and it shows the combo's text
        /// whenever the combo is hidden.
        /// </summary>
        private Frame.MyControls.LableLine txtBox;
        /// <summary>
        /// Starts hidden. It is added to Controls before the label and both fill the control, so
        /// when shown it covers the label exactly.
        /// </summary>
        private MyComboBox myCombox;
        #endregion

        #region  model fields
        /// <summary>
        /// When true the combo is never shown, so the value can only change through code.
        /// </summary>
        private bool _isReadState = false;//是否是只读状态

        /// <summary>
        /// Read only in the Load handler, so it must be set before the control first loads to have
        /// any effect.
        /// </summary>
        [System.ComponentModel.Description("true表示默认选中第一个")]
        private bool _isSetComboxDefaultIndex = false;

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

        #region 自动生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtBox = new Frame.MyControls.LableLine(this.components);
            this.myCombox = new Common.MyComboBox();
            this.SuspendLayout();
            // 
            // txtBox
            // 
            this.txtBox.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.txtBox.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.txtBox.BackgroundStyle.BorderBottomColor = System.Drawing.Color.Blue;
            this.txtBox.BackgroundStyle.BorderBottomWidth = 1;
            this.txtBox.BackgroundStyle.Class = "";
            this.txtBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtBox.LineColor = System.Drawing.Color.Blue;
            this.txtBox.Location = new System.Drawing.Point(0, 0);
            this.txtBox.Margin = new System.Windows.Forms.Padding(0);
            this.txtBox.Name = "txtBox";
            this.txtBox.PaddingLeft = 3;
            this.txtBox.PaddingTop = 2;
            this.txtBox.Size = new System.Drawing.Size(90, 23);
            this.txtBox.TabIndex = 9;
            this.txtBox.MouseEnter += new System.EventHandler(this.txtBox_MouseEnter);
            // 
            // myCombox
            // 
            this.myCombox.Add_Space = false;
            this.myCombox.allowDown = true;
            this.myCombox.allowEnter = true;
            this.myCombox.allowUp = true;
            this.myCombox.ContentType = EnumContentType.none;
            this.myCombox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myCombox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.myCombox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myCombox.FormattingEnabled = true;
            this.myCombox.ItemHeight = 17;
            this.myCombox.Location = new System.Drawing.Point(0, 0);
            this.myCombox.Margin = new System.Windows.Forms.Padding(0);
            this.myCombox.Name = "myCombox";
            this.myCombox.option = "";
            this.myCombox.shopID = 0;
            this.myCombox.Size = new System.Drawing.Size(90, 23);
            this.myCombox.TabIndex = 3;
            this.myCombox.Visible = false;
            this.myCombox.SelectedIndexChanged += new System.EventHandler(this.myCombox_SelectedIndexChanged);
            this.myCombox.VisibleChanged += new System.EventHandler(this.myCombox_VisibleChanged);
            this.myCombox.MouseLeave += new System.EventHandler(this.myCombox_MouseLeave);
            // 
            // MyComboxLabel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.myCombox);
            this.Controls.Add(this.txtBox);
            this.Name = "MyComboxLabel";
            this.Size = new System.Drawing.Size(90, 23);
            this.Load += new System.EventHandler(this.MyComboxLabel_Load);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        #region model API

        [System.ComponentModel.Description("是否只读状态;如果是只读则不显示下拉框")]
        public bool isReadState
        {
            // Turning read-only on hides an open combo at once. Turning it off does not show the
            // combo; that waits for the next pointer entry on the label.
            set { _isReadState = value; if (value) myCombox.Visible = false; }
            get { return _isReadState; }
        }

        /// <summary>
        /// 设置 Combox 的 Option
        /// </summary>
        [System.ComponentModel.Description("MyComBox 的Option设置")]
        public string comboxOption
        {
            get { return myCombox.option; }
            set { myCombox.option = value; }
        }

        /// <summary>
        /// 设置 Combox 的 ContentType
        /// </summary>
        [System.ComponentModel.Description("MyComBox 的ContentType设置")]
        public EnumContentType comboxContentType
        {
            get { return myCombox.ContentType; }
            set { myCombox.ContentType = value; }
        }

        /// <summary>
        /// 设置是否默认选中第一个
        /// </summary>
        public bool isSetComboxDefaultIndex
        {
            set { _isSetComboxDefaultIndex = value; }
            get { return _isSetComboxDefaultIndex; }
        }


        /// <summary>
        /// label 的背景色
        /// </summary>
        [System.ComponentModel.Description("label背景色")]
        public System.Drawing.Color labelBackColor
        {
            set { txtBox.BackColor = value; }
            get { return txtBox.BackColor; }
        }

        /// <summary>
        /// 设置 Combox SelectIndex
        /// </summary>
        [System.ComponentModel.Description("设置Combox SelectIndex")]
        public int comboxSelectIndex
        {
            set
            {
                // With no items the assignment is silently ignored. Otherwise the label is
                // refreshed directly, so it is current even while the combo stays hidden.
                if (myCombox.Items.Count != 0)
                {
                    myCombox.SelectedIndex = value;
                    setTextFromComBox();
                }
            }
            get { return myCombox.SelectedIndex; }
        }

        /// <summary>
        /// 设置下拉框的样式
        /// </summary>
        [System.ComponentModel.Description("设置下拉框的 DropDownStyle")]
        public ComboBoxStyle comboxDropDownStyle
        {
            get { return myCombox.DropDownStyle; }
            set { myCombox.DropDownStyle = value; }
        }
        #endregion

        #region API


        /// <summary>
        /// 获取ComBox对象
        /// </summary>
        /// <returns></returns>
        public MyComboBox getMyComBox()
        {
            return myCombox;
        }

        /// <summary>
        /// 获取SelectValue
        /// </summary>
        /// <returns></returns>
        public object getSelectValue() { return myCombox.SelectedValue; }

        /// <summary>
        /// SeleValue是否为Null
        /// </summary>
        /// <returns></returns>
        public bool isSelectValueNull()
        {
            if (myCombox.SelectedValue == null) return true;
            else return false;
        }

        /// <summary>
        /// 获取SelectObj；有时候使用MyComBox不是的DataSource并不是绑定的一个List;此时使用
        /// </summary>
        /// <returns></returns>
        public object getSelectObject()
        {
            return myCombox.SelectedItem;
        }

        /// <summary>
        /// 获取MyComboBox的文本框;可输入的文本框
        /// </summary>
        /// <returns></returns>
        public string getSelectText()
        {
            return myCombox.Text;
        }

        /// <summary>
        /// 设置SelectValue
        /// </summary>
        /// <param name="obj"></param>
        public void setSelectValue(object obj)
        {
            // Refreshes the label right away, because the combo is usually hidden and nothing else
            // would update the display until its visibility changes.
            myCombox.SelectedValue = obj;
            setTextFromComBox();
        }

        public void setText(string str)
        {
            // The label copies whatever text the combo ends up holding, which need not be str
            // itself if the combo rejects it.
            myCombox.Text = str;
            setTextFromComBox();
        }
        #endregion

        #region Init

        /// <summary>
        /// 构造函数
        /// </summary>
        public MyComboxLabel()
        {
            InitializeComponent();
        }
        #endregion

        #region 自定义函数
        /// <summary>
        /// Single place where the label takes the combo's text; every path that can change the
        /// shown value ends here.
        /// </summary>
        private void setTextFromComBox()
        {
            txtBox.Text = myCombox.Text;
        }
        #endregion

        #region 系统事件
        private void myCombox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing an item closes the combo so the label shows again; in read-only mode the
            // combo is already hidden.
            if (!isReadState)
                myCombox.Visible = false;
            setTextFromComBox();
        }

        private void MyComboxLabel_Load(object sender, EventArgs e)
        {
            // Selects the first item only when asked and only if items were loaded before Load.
            // For example, three items give index 0, while no items leave the selection empty.
            if (isSetComboxDefaultIndex && myCombox.Items.Count > 0)
            {
                myCombox.SelectedIndex = 0;
            }
            setTextFromComBox();
        }

        private void txtBox_MouseEnter(object sender, EventArgs e)
        {
            // Shown only on entry, so the label keeps covering the area until the pointer reaches
            // it.
            if (!isReadState)
                myCombox.Visible = true;
        }

        private void myCombox_MouseLeave(object sender, EventArgs e)
        {
            // While the list is open the pointer leaves the combo for the list, so it stays.
            if (!isReadState && !myCombox.DroppedDown)
                myCombox.Visible = false;

        }

        private void myCombox_VisibleChanged(object sender, EventArgs e)
        {
            // Refreshing on both show and hide keeps the label current even when the selection
            // changed through code while the combo was hidden.
            setTextFromComBox();
        }
        #endregion
    }
}
