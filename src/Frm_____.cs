/*
 * Builds one filter condition from an operator and a typed value. The caller sets `DataType`, and
 * `format` for dates, before showing the dialog. Setting `DataType` refills the operator list and
 * switches the value box's input mode. Clicking OK checks the chosen operator and the value text
 * against that type. The dialog closes with OK only when both pass, and the caller then reads the
 * public `cb_符号` and `txt_条件值`.
 */
using DevComponents.DotNetBar;
using Frame;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Common
{
    public class Frm_添加条件 : FrmBaseDialog
    {
        public int _iDgv当前列 = 0;
        public int _iDgv当前行 = 0;
        /// <summary>
        /// Only "T", "HH:mm:ss" and "hh:mm:ss" select time-only checking of a DateTime value. Any
        /// other value, null included, means yyyy-MM-dd checking.
        /// </summary>
        public String format;
        /// <summary>
        /// Every assignment rebuilds the operator list. A type other than decimal, int, double,
        /// string or DateTime leaves the list empty, so OK can never succeed.
        /// </summary>
        public Type DataType
        {
            set
            {
                _DataType = value;

                set控件数据类型();
            }
            get
            {
                return _DataType;
            }
        }

        private Type _DataType;


        public Frm_添加条件()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 控件数据类型
        /// </summary>
        private void set控件数据类型()
        {
            // Clearing first makes each assignment replace the designer's ten items, or the
            // previous type's items, instead of appending to them.
            this.cb_符号.Items.Clear();
            //数值
            if (_DataType == typeof(decimal) || _DataType == typeof(int) || _DataType == typeof(System.Double))
            {
                this.cb_符号.Items.AddRange(new object[] { this.等于_数值, this.大于, this.大于等于, this.小于, this.小于等于, this.不等于_数值 });
                this.txt_条件值.InputType = TextNumBox.enumInputType.Decimal;
            }
            //字符
            if (_DataType == typeof(string))
            {
                this.cb_符号.Items.AddRange(new object[] { this.包含, this.等于, this.开头, this.不等于 });
                this.txt_条件值.InputType = TextNumBox.enumInputType.String;
            }

            //日期
            if (_DataType == typeof(System.DateTime))
            {
                // Dates reuse the numeric comparison operators but keep String input, because the
                // text must hold dashes or colons.
                this.cb_符号.Items.AddRange(new object[] { this.等于_数值, this.大于, this.大于等于, this.小于, this.小于等于, this.不等于_数值 });
                this.txt_条件值.InputType = TextNumBox.enumInputType.String;
            }
        }

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            // The index is -1 when nothing is chosen or the list is empty.
            if (this.cb_符号.SelectedIndex < 0)
            {
                MessageBox.Show("请选择正确的符号");
                return;
            }

            //数字检查
            if (_DataType == typeof(decimal) || _DataType == typeof(int) || _DataType == typeof(System.Double))
            {
                try
                {
                    // int and double columns are also parsed as decimal, so "3.5" passes even for
                    // an int column. The parsed value is discarded; only the parse check matters.
                    decimal.Parse(this.txt_条件值.Text);
                }
                catch
                {
                    MessageBox.Show("请填写正确的数字");
                    return;
                }
            }
            //日期检查
            if (_DataType == typeof(System.DateTime))
            {
                try
                {
                    // Digit counts only: "2008-1-5" matches, while "2008/01/05" or "08-1-5" fail.
                    String pattern = @"^[0-9]{4}-[0-9]{1,2}-[0-9]{1,2}$";//yyyy-MM-dd
                    if (format == "T" || format == "HH:mm:ss" || format == "hh:mm:ss")	//HH:mm:ss\hh:mm:ss
                    {
                        pattern = @"^[0-9]{2}:[0-9]{2}:[0-9]{2}$";
                    }
                    if (!System.Text.RegularExpressions.Regex.IsMatch(this.txt_条件值.Text, pattern))
                    {
                        throw new Exception("日期格式错");
                    }
                    // Catches text that has the right shape but is no real value, such as
                    // "2008-13-40" or "25:00:00". The thrown exception falls into the catch below.
                    DateTime.Parse(this.txt_条件值.Text);
                    if (format == "T" || format == "HH:mm:ss" || format == "hh:mm:ss")	//HH:mm:ss\hh:mm:ss
                    {
                        if (!this.txt_条件值.Text.Contains(":"))
                        {
                            throw new Exception("日期格式错");
                        }
                    }
                    else
                    {
                        if (!this.txt_条件值.Text.Contains("-") || this.txt_条件值.Text.Contains("."))	//yyyy-MM-dd
                        {
                            throw new Exception("日期格式错");
                        }
                    }
                }
                catch
                {
                    // Every failure above lands here. The user gets an example in the expected
                    // shape, and the dialog stays open for correction.
                    if (format == "T" || format == "HH:mm:ss" || format == "hh:mm:ss")	//HH:mm:ss\hh:mm:ss
                    {
                        MessageBox.Show("请填写正确的日期，例如 14:16:03");
                    }
                    else
                    {
                        MessageBox.Show("请填写正确的日期，例如 2008-12-31");
                    }
                    return;
                }
            }

            // The designer gives `btn_Ok` DialogResult None, so this line is the only path that
            // closes the dialog with OK.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lb_列名 = new DevComponents.DotNetBar.LabelX();
            this.txt_条件值 = new Frame.TextNumBox();
            this.cb_符号 = new Common.MyComboBox();
            this.包含 = new DevComponents.Editors.ComboItem();
            this.等于 = new DevComponents.Editors.ComboItem();
            this.开头 = new DevComponents.Editors.ComboItem();
            this.不等于 = new DevComponents.Editors.ComboItem();
            this.等于_数值 = new DevComponents.Editors.ComboItem();
            this.不等于_数值 = new DevComponents.Editors.ComboItem();
            this.大于 = new DevComponents.Editors.ComboItem();
            this.大于等于 = new DevComponents.Editors.ComboItem();
            this.小于 = new DevComponents.Editors.ComboItem();
            this.小于等于 = new DevComponents.Editors.ComboItem();
            this.txt_dgv列名 = new Frame.TextNumBox();
            this.panel_Bottom.SuspendLayout();
            this.panel_BottomBtn.SuspendLayout();
            this.panel_Close.SuspendLayout();
            this.panel_Top.SuspendLayout();
            this.panel_Main.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(14, 3);
            this.btn_Cancel.Size = new System.Drawing.Size(52, 24);
            this.btn_Cancel.Visible = false;
            // 
            // btn_Ok
            // 
            this.btn_Ok.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_Ok.Location = new System.Drawing.Point(124, 3);
            this.btn_Ok.Size = new System.Drawing.Size(88, 24);
            this.btn_Ok.Text = "添加";
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // panel_Bottom
            // 
            this.panel_Bottom.Controls.Add(this.txt_dgv列名);
            this.panel_Bottom.Location = new System.Drawing.Point(0, 47);
            this.panel_Bottom.Size = new System.Drawing.Size(426, 38);
            this.panel_Bottom.Controls.SetChildIndex(this.panel_BottomBtn, 0);
            this.panel_Bottom.Controls.SetChildIndex(this.txt_dgv列名, 0);
            // 
            // panel_BottomBtn
            // 
            this.panel_BottomBtn.Location = new System.Drawing.Point(185, 0);
            this.panel_BottomBtn.Size = new System.Drawing.Size(241, 38);
            // 
            // btn_Close
            // 
            this.btn_Close.Size = new System.Drawing.Size(89, 0);
            // 
            // lb_Caption
            // 
            this.lb_Caption.Size = new System.Drawing.Size(426, 0);
            this.lb_Caption.Text = "添加条件";
            // 
            // panel_Close
            // 
            this.panel_Close.Location = new System.Drawing.Point(329, 0);
            this.panel_Close.Size = new System.Drawing.Size(97, 0);
            // 
            // panel_Top
            // 
            this.panel_Top.Size = new System.Drawing.Size(426, 0);
            this.panel_Top.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panel_Top.Style.BackColor1.Color = System.Drawing.Color.White;
            this.panel_Top.Style.BackColor2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.panel_Top.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panel_Top.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panel_Top.Style.GradientAngle = 90;
            // 
            // panel_Main
            // 
            this.panel_Main.Controls.Add(this.txt_条件值);
            this.panel_Main.Controls.Add(this.lb_列名);
            this.panel_Main.Controls.Add(this.cb_符号);
            this.panel_Main.Location = new System.Drawing.Point(0, 0);
            this.panel_Main.Size = new System.Drawing.Size(426, 85);
            this.panel_Main.Style.BackColorGradientType = DevComponents.DotNetBar.eGradientType.Linear;
            this.panel_Main.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panel_Main.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panel_Main.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panel_Main.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panel_Main.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panel_Main.Style.GradientAngle = 90;
            this.panel_Main.Controls.SetChildIndex(this.panel_Bottom, 0);
            this.panel_Main.Controls.SetChildIndex(this.cb_符号, 0);
            this.panel_Main.Controls.SetChildIndex(this.lb_列名, 0);
            this.panel_Main.Controls.SetChildIndex(this.txt_条件值, 0);
            // 
            // lb_列名
            // 
            this.lb_列名.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.lb_列名.BackgroundStyle.Class = "";
            this.lb_列名.ForeColor = System.Drawing.Color.Black;
            this.lb_列名.Location = new System.Drawing.Point(3, 23);
            this.lb_列名.Margin = new System.Windows.Forms.Padding(4);
            this.lb_列名.Name = "lb_列名";
            this.lb_列名.Size = new System.Drawing.Size(99, 19);
            this.lb_列名.TabIndex = 8;
            this.lb_列名.Text = "库存总数量";
            this.lb_列名.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // txt_条件值
            // 
            this.txt_条件值.allowDown = true;
            this.txt_条件值.allowEnter = true;
            this.txt_条件值.AllowNegative = true;
            this.txt_条件值.allowUp = true;
            // 
            // 
            // 
            this.txt_条件值.Border.Class = "TextBoxBorder";
            this.txt_条件值.DecimalPlaces = 4;
            this.txt_条件值.Input_字符输入控制 = Frame.TextNumBox.enum_字符输入控制.不限;
            this.txt_条件值.InputType = Frame.TextNumBox.enumInputType.String;
            this.txt_条件值.Location = new System.Drawing.Point(177, 19);
            this.txt_条件值.Margin = new System.Windows.Forms.Padding(4);
            this.txt_条件值.Name = "txt_条件值";
            this.txt_条件值.Size = new System.Drawing.Size(235, 23);
            this.txt_条件值.TabIndex = 6;
            // 
            // cb_符号
            // 
            this.cb_符号.Add_Space = false;
            this.cb_符号.add_全额欠款 = false;
            this.cb_符号.allowDown = true;
            this.cb_符号.allowEnter = true;
            this.cb_符号.allowUp = true;
            this.cb_符号.ContentType = Common.EnumContentType.none;
            this.cb_符号.DisplayMember = "Text";
            this.cb_符号.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_符号.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_符号.FormattingEnabled = true;
            this.cb_符号.ItemHeight = 17;
            this.cb_符号.Items.AddRange(new object[] {
            this.包含,
            this.等于,
            this.开头,
            this.不等于,
            this.等于_数值,
            this.不等于_数值,
            this.大于,
            this.大于等于,
            this.小于,
            this.小于等于});
            this.cb_符号.Location = new System.Drawing.Point(102, 19);
            this.cb_符号.Margin = new System.Windows.Forms.Padding(4);
            this.cb_符号.MaxDropDownItems = 16;
            this.cb_符号.Name = "cb_符号";
            this.cb_符号.option = "";
            this.cb_符号.shopID = 0;
            this.cb_符号.Size = new System.Drawing.Size(75, 23);
            this.cb_符号.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cb_符号.TabIndex = 7;
            // 
            // 包含
            // 
            this.包含.Text = "包含";
            // 
            // 等于
            // 
            this.等于.Text = "等于";
            // 
            // 开头
            // 
            this.开头.Text = "开头";
            // 
            // 不等于
            // 
            this.不等于.Text = "不等于";
            // 
            // 等于_数值
            // 
            this.等于_数值.Text = "=";
            // 
            // 不等于_数值
            // 
            this.不等于_数值.Text = "<>";
            // 
            // 大于
            // 
            this.大于.Text = ">";
            // 
            // 大于等于
            // 
            this.大于等于.Text = ">=";
            // 
            // 小于
            // 
            this.小于.Text = "<";
            // 
            // 小于等于
            // 
            this.小于等于.Text = "<=";
            // 
            // txt_dgv列名
            // 
            this.txt_dgv列名.allowDown = true;
            this.txt_dgv列名.allowEnter = true;
            this.txt_dgv列名.AllowNegative = true;
            this.txt_dgv列名.allowUp = true;
            // 
            // 
            // 
            this.txt_dgv列名.Border.Class = "TextBoxBorder";
            this.txt_dgv列名.DecimalPlaces = 0;
            this.txt_dgv列名.Input_字符输入控制 = Frame.TextNumBox.enum_字符输入控制.不限;
            this.txt_dgv列名.InputType = Frame.TextNumBox.enumInputType.String;
            this.txt_dgv列名.Location = new System.Drawing.Point(13, 4);
            this.txt_dgv列名.Margin = new System.Windows.Forms.Padding(4);
            this.txt_dgv列名.Name = "txt_dgv列名";
            this.txt_dgv列名.Size = new System.Drawing.Size(82, 23);
            this.txt_dgv列名.TabIndex = 7;
            this.txt_dgv列名.Visible = false;
            // 
            // Frm_添加条件
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.ClientSize = new System.Drawing.Size(426, 85);
            this.Font = new System.Drawing.Font("宋体", 10.5F);
            this.Name = "Frm_添加条件";
            this.Text = "添加条件";
            this.panel_Bottom.ResumeLayout(false);
            this.panel_Bottom.PerformLayout();
            this.panel_BottomBtn.ResumeLayout(false);
            this.panel_Close.ResumeLayout(false);
            this.panel_Top.ResumeLayout(false);
            this.panel_Main.ResumeLayout(false);
            this.panel_Main.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        public MyComboBox cb_符号;
        public DevComponents.DotNetBar.LabelX lb_列名;
        private DevComponents.Editors.ComboItem 等于;
        private DevComponents.Editors.ComboItem 大于;
        private DevComponents.Editors.ComboItem 大于等于;
        private DevComponents.Editors.ComboItem 小于;
        private DevComponents.Editors.ComboItem 小于等于;
        private DevComponents.Editors.ComboItem 不等于;
        private DevComponents.Editors.ComboItem 开头;
        private DevComponents.Editors.ComboItem 包含;
        public TextNumBox txt_条件值;
        public TextNumBox txt_dgv列名;
        private DevComponents.Editors.ComboItem 等于_数值;
        private DevComponents.Editors.ComboItem 不等于_数值;
    }
}
