/*
 * Renders an orange "..." button that opens Frm_小资料 for one category and then refreshes a bound
 * MyComboBox. On click, the category enum chosen through Set_资料分类 is mapped to a category string,
 * and the form is shown modally with that string. Once the dialog closes, the bound combo box gets
 * that string as its option, while the text it showed before the dialog is kept. Set_绑定MyComboBox
 * must be assigned first, or clicking does nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
namespace Common
{
    public class btn_SmallDoc : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.ButtonX btn_小资料;
        /// <summary>
        /// Starts as 单位, the same value as the DefaultValue attribute on Set_资料分类, so the designer
        /// does not serialize it unless changed.
        /// </summary>
        private Small_Class _showSmall_Class = Small_Class.单位;
        /// <summary>
        /// Stays null until assigned through Set_绑定MyComboBox.
        /// </summary>
        private MyComboBox _myComboBox_Using;

        public btn_SmallDoc()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btn_小资料 = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // btn_小资料
            // 
            this.btn_小资料.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_小资料.BackColor = System.Drawing.Color.Transparent;
            this.btn_小资料.ColorTable = DevComponents.DotNetBar.eButtonColor.Orange;
            this.btn_小资料.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_小资料.Location = new System.Drawing.Point(0, 0);
            this.btn_小资料.Name = "btn_小资料";
            this.btn_小资料.Size = new System.Drawing.Size(28, 23);
            this.btn_小资料.TabIndex = 56;
            this.btn_小资料.TabStop = false;
            this.btn_小资料.Text = "...";
            this.btn_小资料.Click += new System.EventHandler(this.btn_小资料_Click);
            // 
            // btn_SmallDoc
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.btn_小资料);
            this.Name = "btn_SmallDoc";
            this.Size = new System.Drawing.Size(28, 23);
            this.ResumeLayout(false);
        }

        private void btn_小资料_Click(object sender, EventArgs e)
        {
            if (_myComboBox_Using == null)
            {
                return;
            }

            // The same category string serves as the form's class and its caption.
            string var_小资料 = getSmall_CalssName(_showSmall_Class);
            // Captured before the dialog and written back after option is reset, so the combo box
            // keeps showing its previous text.
            string var_联动文本框的原值 = _myComboBox_Using.Text;

            Frm_小资料 frm = new Frm_小资料();
            frm._strSmallClass = var_小资料;
            frm._strCaptionName = var_小资料;
            frm.ShowDialog();
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            frm.Dispose();

            _myComboBox_Using.ContentType = EnumContentType.SmallDoc;
            _myComboBox_Using.option = var_小资料;
            _myComboBox_Using.Text = var_联动文本框的原值;
        }

        /// <summary>
        /// 商品品牌 maps to "品牌" rather than to its own name, and any enum value without a case returns
        /// an empty string.
        /// </summary>
        private string getSmall_CalssName(Small_Class smallClass)
        {
            string var = "";
            switch (smallClass)
            {
                case Small_Class.单位:
                    var = "单位";
                    break;
                case Small_Class.供应商分类:
                    var = "供应商分类";
                    break;
                case Small_Class.商品品牌:
                    var = "品牌";
                    break;
                case Small_Class.所属区域:
                    var = "所属区域";
                    break;
                case Small_Class.摘要_财务:
                    var = "摘要-财务";
                    break;
                case Small_Class.摘要_采购:
                    var = "摘要-采购";
                    break;
                case Small_Class.摘要_盘点:
                    var = "摘要-盘点";
                    break;
                case Small_Class.摘要_损溢:
                    var = "摘要-损溢";
                    break;
                case Small_Class.摘要_销售:
                    var = "摘要-销售";
                    break;
                case Small_Class.摘要_调库:
                    var = "摘要-调库";
                    break;
                case Small_Class.季节:
                    var = "季节";
                    break;
                case Small_Class.摘要_请货:
                    var = "摘要_请货";
                    break;

            }
            return var;
        }

        //定义控件的公共属性
        [DefaultValue(Small_Class.单位)]
        [Category("自定义属性")]
        [Description("设置小资料类别")]
        public Small_Class Set_资料分类
        {
            get { return _showSmall_Class; }
            set { _showSmall_Class = value; }
        }

        [DefaultValue("")]
        [Category("自定义属性")]
        [Description("绑定MyComboBox下拉列表")]
        public MyComboBox Set_绑定MyComboBox
        {
            get { return _myComboBox_Using; }
            set { _myComboBox_Using = value; }
        }
    }
}
