/*
 * Shows text as an underlined label that turns into an editable text box while the pointer is over
 * it. When the pointer enters the label, the hidden box appears on top of it, and leaving the box
 * hides it again. Every text change in the box, including one made through setText, is copied to
 * the label.
 */
using System;
using System.Windows.Forms;
using Frame;
using DevComponents.DotNetBar;

namespace Common
{
    /// <summary>
    /// 显示文本
    /// </summary>
    ///
    public class MyTextBoxLine : UserControl
    {
        #region 无关代码
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Visible part when not editing; its text is set only from txtBox.
        /// </summary>
        private Frame.MyControls.LableLine label;
        private Frame.TextNumBox txtBox;
        #endregion

        #region  API

        /// <summary>
        /// 获取TEXT
        /// </summary>
        /// <returns></returns>
        public string getText()
        {
            return txtBox.Text;
        }

        /// <summary>
        /// 设置Text
        /// </summary>
        /// <param name="str"></param>
        /// 
        public void setText(string str)
        {
            txtBox.Text = str;
            setLableTextFromTextBox();
        }

        #endregion

        #region  Init
        /// <summary>
        /// 构造函数
        /// </summary>
        public MyTextBoxLine()
        {
            InitializeComponent();
        }
        #endregion

        #region 自定义函数
        private void txtBox_MouseLeave(object sender, EventArgs e)
        {
            // Hides the box whenever the pointer leaves, whether or not it still has focus.
            txtBox.Visible = false;
        }

        private void setLableTextFromTextBox()
        {
            label.Text = txtBox.Text;
        }
        #endregion

        #region  系统事件
        //设置TEXT
        private void txtBox_TextChanged(object sender, EventArgs e)
        {
            // Copies each change as it happens, so the label is already current when the box
            // hides.
            label.Text = txtBox.Text;
        }

        //显示文本控件
        private void label_MouseEnter(object sender, System.EventArgs e)
        {
            // The box is added to Controls before the label, so it appears on top of the label in
            // the same filled area.
            txtBox.Visible = true;
        }
        #endregion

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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label = new Frame.MyControls.LableLine(this.components);
            this.txtBox = new Frame.TextNumBox();
            this.SuspendLayout();
            // 
            // label
            // 
            this.label.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.label.BackgroundStyle.BorderBottomColor = System.Drawing.Color.Blue;
            this.label.BackgroundStyle.BorderBottomWidth = 1;
            this.label.BackgroundStyle.Class = "";
            this.label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label.LineColor = System.Drawing.Color.Blue;
            this.label.Location = new System.Drawing.Point(0, 0);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(80, 23);
            this.label.TabIndex = 34;
            this.label.MouseEnter += new System.EventHandler(this.label_MouseEnter);
            // 
            // txtBox
            // 
            this.txtBox.allowDown = true;
            this.txtBox.allowEnter = true;
            this.txtBox.AllowNegative = true;
            this.txtBox.allowUp = true;
            // 
            // 
            // 
            this.txtBox.Border.Class = "TextBoxBorder";
            this.txtBox.DecimalPlaces = 0;
            this.txtBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtBox.FocusHighlightEnabled = true;
            this.txtBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtBox.Input_字符输入控制 = Frame.TextNumBox.enum_字符输入控制.小写字母;
            this.txtBox.InputType = Frame.TextNumBox.enumInputType.None;
            this.txtBox.Location = new System.Drawing.Point(0, 0);
            this.txtBox.MaxLength = 20;
            this.txtBox.Name = "txtBox";
            this.txtBox.Size = new System.Drawing.Size(80, 21);
            this.txtBox.TabIndex = 36;
            this.txtBox.Visible = false;
            this.txtBox.MouseLeave += new System.EventHandler(this.txtBox_MouseLeave);
            this.txtBox.TextChanged += new System.EventHandler(this.txtBox_TextChanged);
            // 
            // MyTextBoxLine
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtBox);
            this.Controls.Add(this.label);
            this.Name = "MyTextBoxLine";
            this.Size = new System.Drawing.Size(80, 23);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
