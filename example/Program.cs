using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Common;
using Frame;
using Frame.Database.base_db;
using Parameters;

namespace Example
{
    /// <summary>
    /// A host program of Common.dll: it loads the settings and the rights of operator 1, then shows
    /// the goods with a MagicQuery, a ShopButton, a shop combo and a button that prints price labels.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The first use of global_Set reads Settings.ini beside the program (the database to use).
            Console.WriteLine("数据库: " + global_Set.DbHost + ":" + global_Set.DbPort + "/" + global_Set.DbName);
            biz_Right.os_NowOperatorRights = biz_Right.Query_osByCond("操作员ID=1");
            Application.Run(new Frm_商品());
        }
    }

    public class Frm_商品 : Form
    {
        private IContainer components = new Container();
        private Panel panel_Top = new Panel();
        private ShopButton btn_门店;
        private MyComboBox cb_门店 = new MyComboBox();
        private Button btn_打印价签 = new Button();
        private MagicQuery magicQuery = new MagicQuery();
        private DataGridView dgv_商品 = new DataGridView();

        public Frm_商品()
        {
            this.Text = "商品";
            this.Width = 900;
            this.Height = 480;
            // The designer's constructor: it hides the button without the right 店铺更改.
            this.btn_门店 = new ShopButton(this.components);
            this.btn_门店.SetBounds(8, 6, 90, 24);
            this.cb_门店.SetBounds(106, 7, 140, 24);
            this.cb_门店.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cb_门店.ContentType = EnumContentType.Shop;
            this.btn_打印价签.SetBounds(254, 6, 90, 24);
            this.btn_打印价签.Text = "打印价签";
            this.btn_打印价签.Click += new EventHandler(this.btn_打印价签_Click);
            this.panel_Top.Dock = DockStyle.Top;
            this.panel_Top.Height = 36;
            this.panel_Top.Controls.AddRange(new Control[] { this.btn_门店, this.cb_门店, this.btn_打印价签 });

            this.dgv_商品.Dock = DockStyle.Fill;
            this.dgv_商品.ReadOnly = true;
            this.dgv_商品.AllowUserToAddRows = false;
            this.dgv_商品.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv_商品.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.magicQuery.Dock = DockStyle.Left;
            this.magicQuery.Width = 240;
            this.magicQuery.dgv_Using = this.dgv_商品;
            this.magicQuery.MagicQuery查询事件 += new MagicQuery.NewCondQueryHanlder(this.magicQuery_查询);
            this.Controls.Add(this.dgv_商品);
            this.Controls.Add(this.magicQuery);
            this.Controls.Add(this.panel_Top);
            this.Load += new EventHandler(this.Frm_商品_Load);
        }

        private void Frm_商品_Load(object sender, EventArgs e)
        {
            this.fill_商品("1=1");
            // The add-condition menu lists the grid's columns, so it is built once they exist.
            this.magicQuery.refresh_Dgv所有列();
        }

        /// <summary>Fills the grid with the goods that meet cond; the columns are named after the fields.</summary>
        private void fill_商品(string cond)
        {
            DataSet ds = dbFunction.GetDataSet("select 商品ID, 款号, 品名, 品牌, 单位, 季节, 分类编号, 吊牌价, 批发价, 商品成份 from doc_Goods where " + cond + " order by 商品ID");
            if (ds == null)
            {
                MessageBox.Show("查询商品失败");
                return;
            }
            this.dgv_商品.DataSource = ds.Tables[0];
            foreach (DataGridViewColumn col in this.dgv_商品.Columns)
            {
                col.Name = col.DataPropertyName;
            }
            // PostgreSQL names the column 商品id (ASCII folds to lower case); the price label query
            // joins other tables that have it too.
            this.dgv_商品.Columns["商品id"].ToolTipText = "doc_Goods.商品ID";
            this.dgv_商品.Columns["吊牌价"].DefaultCellStyle.Format = "0.00";
            this.dgv_商品.Columns["批发价"].DefaultCellStyle.Format = "0.00";
        }

        private void magicQuery_查询()
        {
            this.fill_商品(this.magicQuery.getWhere());
        }

        private void btn_打印价签_Click(object sender, EventArgs e)
        {
            ToPrint.print_商品价签(this.magicQuery.getWhere());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
