/*
 * A DotNetBar button that lets the user pick a shop from a drop-down menu. Each click rebuilds the
 * menu with the current shop and an all-shops entry. When the shop query returns rows, a separator
 * and every returned shop follow. The menu opens at the button's right edge. Picking an item
 * stores the shop ID, or an empty string for all shops, in the value GetStrcond returns. It then
 * updates the caption and tooltip and raises afterclick so the owner can read the new value.
 */
using System;
using DevComponents.DotNetBar;
using System.Windows.Forms;
using System.ComponentModel;
using Frame;

namespace Common
{
    public class ShopButton : ButtonX
    {
        private System.ComponentModel.IContainer components;
        private ContextMenuStrip ShopMenu;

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
           this.components = new System.ComponentModel.Container();
			this.ShopMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.SuspendLayout();
			// 
			// ShopMenu
			// 
			this.ShopMenu.Name = "ShopMenu";
			this.ShopMenu.Size = new System.Drawing.Size(61, 4);
			this.ShopMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(ShopMenu_AfterClick);
			// 
			// ShopButton
			// 
			this.Text = "本店";
			this.Tooltip = "本店";
			this.Click += new System.EventHandler(this.ShopButton_Click);
			this.ResumeLayout(false);
        }
        public event AfterClickHanlder afterclick;

        /// <summary>
        /// Starts as the current shop's ID, so GetStrcond has a value before any menu choice.
        /// </summary>
        public string _GetStrcond = global_Set.iShopID.ToString();

        [Description("返回值：语句条件")]
        public string GetStrcond
        {
            get { return _GetStrcond; }
        }

        private string _option = "";


        public ShopButton()
        {
            InitializeComponent();
        }
        public ShopButton(IContainer container)
        {
            container.Add(this);

            InitializeComponent();
            // Only this constructor applies the check: the button is hidden when the user lacks
            // the shop-change right or the release is the 督导版 edition.
            if (!Parameters.biz_Right.isHaveRight(Parameters.Enum_权限.店铺更改) || global_Set.sVer_发布版本 == enum_发布版本.督导版)
            {
                this.Visible = false;
            }
        }



        private void MenueItemClicked()
        {
            if (afterclick != null)
                afterclick();
        }

        public string option
        {
            get { return _option; }
            set { _option = value; }
        }


        private void ShopButton_Click(object sender, EventArgs e)
        {

            // Clearing first keeps repeated clicks from stacking duplicate entries.
            ShopMenu.Items.Clear();
            ToolStripItem tsi = ShopMenu.Items.Add("本店");
            tsi.Tag = global_Set.iShopID;

            ToolStripItem ALLtsi = ShopMenu.Items.Add("所有店");
            ALLtsi.Tag = (int)0;



            Parameters.os_Shop os = Parameters.biz_Shop.Query_osByCond(" 1=1 ");
            if (os != null && os.objs != null && os.objs.Length >= 1)
            {
                ToolStripSeparator ss = new ToolStripSeparator();
                // 9999 marks the separator so the click handler can tell it apart from shop
                // entries.
                ss.Tag = (int)9999;
                ShopMenu.Items.Add(ss);
                foreach (Parameters.o_Shop o in os.objs)
                {
                    ToolStripItem i = ShopMenu.Items.Add(o.名称);
                    i.Tag = o.门店ID;
                }
            }
            ShopMenu.Show(this, this.Width, 0);
        }

        private void ShopMenu_AfterClick(object sender, ToolStripItemClickedEventArgs e)
        {          
            // This unboxing cast requires every menu item's Tag to be a boxed int. A click on the
            // separator changes nothing.
            int tag = (int)e.ClickedItem.Tag;
            if (tag == 9999)
            {
                return;
            }
            _GetStrcond = global_Set.iShopID.ToString();     
            string str = e.ClickedItem.ToString();
            // The all-shops case is chosen by caption text rather than by its tag of 0.
            if (str == "所有店")
            {
                _GetStrcond = "";
                this.Text  = str + " >";
                this.Tooltip = str;
            }
            else
            {
                _GetStrcond = tag.ToString();
                this.Text = str + " >";
                // A five-character name "ABCDE" shows as "ABC..>", while a name of up to three
                // characters shows as name plus " >". The tooltip always holds the full name.
                if (str.Length > 3)
                {
                    this.Text = str.Substring(0, 3) + "..>";
                }
                this.Tooltip = str;
            }
            // Raised last so handlers see the updated GetStrcond and caption.
            MenueItemClicked();
        }

        [Description("获取选择的门店名称")]
        public delegate void AfterClickHanlder();
    }
}
