/*
 * A user control for picking a supplier. The "..." button opens a chooser dialog seeded with the
 * typed pinyin code. A supplier picked there, or one passed to setSupplier, is stored, shown as
 * its name and pinyin code, and turned into balloon-tip text that appears when the mouse enters
 * the name field. getSupplier returns the last stored supplier, or null until one is set.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Frame;
using Parameters;

namespace Common
{
    public partial class MyChooseSupplier : UserControl
    {
        /// <summary>
        /// This is read only in the Load handler, so it must be set before the control loads to
        /// disable the button.
        /// </summary>
        [Description("是否只读状态;如果是只读则不显示下拉框")]
        public bool isReadState
        {
            get { return _isReadState; }
            set { _isReadState = value; }
        } bool _isReadState = false;

        o_Supplier _oSupplier = null;

        public void setSupplier(o_Supplier su)
        {
            // A supplier with an empty name is ignored, leaving the previous selection and texts
            // unchanged.
            if (su.名称=="")
            {
                return;
            }

            _oSupplier = su;
            txt_供应商.Text = _oSupplier.名称;
            txt_供应商IME.Text = _oSupplier.拼音码;
            SetSupplierInfo();
        }

        public o_Supplier getSupplier()
        {
            return _oSupplier;
        }

        public MyChooseSupplier()
        {
            InitializeComponent();
           
       }
  
        private void btn_供应商_Click(object sender, EventArgs e)
        {
            
            FrmD_ChooseSupplier fm = new FrmD_ChooseSupplier();
            fm.sPIM = txt_供应商IME.Text;

            // On cancel the previous supplier stays, and the pinyin text is selected and focused
            // for retyping.
            if (fm.ShowDialog() == DialogResult.OK)
            {
                _oSupplier = fm.oSupplier;

                //显示供应商
                txt_供应商.Text = _oSupplier.名称;
                txt_供应商IME.Text = _oSupplier.拼音码;

                SetSupplierInfo();
            }
            else
            {
                txt_供应商IME.SelectAll();
                txt_供应商IME.Focus();
            }
            fm.Dispose();
        }

        private void MyChooseSupplier_Load(object sender, EventArgs e)
        {
            if (isReadState)
            {
                btn_供应商.Enabled = false;
            }
        }

        private void SetSupplierInfo()
        {
            if (this._oSupplier == null)
            {
                return;
            }
            // IDs below 1 still update both text fields but give no balloon text.
            if (_oSupplier.供应商ID < 1)
            {
                return;
            }

            balloonTip_供应商.SetBalloonCaption(txt_供应商, "供应商信息            .");
            string s = "";
            s += "供应商名称：" + _oSupplier.名称 + "\r\n";
            s += "供应商分类：" + _oSupplier.供应商分类 + "\r\n";
            s += "地址：      " + _oSupplier.地址 + "\r\n";
            s += "联系人：    " + _oSupplier.联系人 + "\r\n";
            s += "联系电话：  " + _oSupplier.联系电话 + "\r\n";
            // The amount payable always shows two decimals, so 12.5 becomes "12.50".
            s += "应付额：    " + _oSupplier.应付额.ToString("0.00") + "\r\n";
            s += "备注：      " + _oSupplier.供应商备注 + "\r\n";

            balloonTip_供应商.SetBalloonText(txt_供应商, s);
        }

        private void txt_供应商_MouseEnter(object sender, EventArgs e)
        {
            this.balloonTip_供应商.ShowBalloon(this.txt_供应商);
        }

    }
}
