namespace Common.自定控件
{
    partial class MyTypeTree
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.lb_盖住品牌 = new System.Windows.Forms.Label();
            this.cb_品牌 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.lb_盖住季节 = new System.Windows.Forms.Label();
            this.cb_季节 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.Tree_GoodsType = new GoodsTree(this.components);
            this.Menu_右键菜单 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.Menu_新增商品 = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_详细信息 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.Menu_新增分类 = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_修改分类 = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_删除分类 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.panelEx1.SuspendLayout();
            this.Menu_右键菜单.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx1.Controls.Add(this.lb_盖住品牌);
            this.panelEx1.Controls.Add(this.cb_品牌);
            this.panelEx1.Controls.Add(this.lb_盖住季节);
            this.panelEx1.Controls.Add(this.cb_季节);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(225, 23);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.Color = System.Drawing.SystemColors.Window;
            this.panelEx1.Style.BackColor2.Color = System.Drawing.SystemColors.Window;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.Color = System.Drawing.Color.Silver;
            this.panelEx1.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.Bottom;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 3;
            // 
            // lb_盖住品牌
            // 
            this.lb_盖住品牌.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lb_盖住品牌.ForeColor = System.Drawing.Color.Silver;
            this.lb_盖住品牌.Location = new System.Drawing.Point(137, 1);
            this.lb_盖住品牌.Name = "lb_盖住品牌";
            this.lb_盖住品牌.Size = new System.Drawing.Size(16, 21);
            this.lb_盖住品牌.TabIndex = 2;
            this.lb_盖住品牌.Text = "▼";
            this.lb_盖住品牌.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lb_盖住品牌.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lb_盖住品牌_MouseDown);
            // 
            // cb_品牌
            // 
            this.cb_品牌.DisplayMember = "Text";
            this.cb_品牌.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cb_品牌.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_品牌.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_品牌.ItemHeight = 17;
            this.cb_品牌.Location = new System.Drawing.Point(0, 0);
            this.cb_品牌.Name = "cb_品牌";
            this.cb_品牌.Size = new System.Drawing.Size(153, 23);
            this.cb_品牌.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cb_品牌.TabIndex = 1;
            this.cb_品牌.WatermarkText = "(品牌)";
            this.cb_品牌.SelectedIndexChanged += new System.EventHandler(this.cb_品牌_SelectedIndexChanged);
            // 
            // lb_盖住季节
            // 
            this.lb_盖住季节.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lb_盖住季节.ForeColor = System.Drawing.Color.Silver;
            this.lb_盖住季节.Location = new System.Drawing.Point(209, 2);
            this.lb_盖住季节.Name = "lb_盖住季节";
            this.lb_盖住季节.Size = new System.Drawing.Size(14, 19);
            this.lb_盖住季节.TabIndex = 3;
            this.lb_盖住季节.Text = "▼";
            this.lb_盖住季节.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lb_盖住季节.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lb_盖住季节_MouseDown);
            // 
            // cb_季节
            // 
            this.cb_季节.DisplayMember = "Text";
            this.cb_季节.Dock = System.Windows.Forms.DockStyle.Right;
            this.cb_季节.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cb_季节.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_季节.ItemHeight = 17;
            this.cb_季节.Location = new System.Drawing.Point(153, 0);
            this.cb_季节.Name = "cb_季节";
            this.cb_季节.Size = new System.Drawing.Size(72, 23);
            this.cb_季节.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cb_季节.TabIndex = 0;
            this.cb_季节.WatermarkText = "(季节)";
            this.cb_季节.SelectedIndexChanged += new System.EventHandler(this.cb_季节_SelectedIndexChanged);
            // 
            // Tree_GoodsType
            // 
            this.Tree_GoodsType.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Tree_GoodsType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Tree_GoodsType.HideSelection = false;
            this.Tree_GoodsType.ImageIndex = 0;
            this.Tree_GoodsType.ItemHeight = 20;
            this.Tree_GoodsType.Location = new System.Drawing.Point(0, 23);
            this.Tree_GoodsType.Name = "Tree_GoodsType";
            this.Tree_GoodsType.SelectedImageIndex = 0;
            this.Tree_GoodsType.Size = new System.Drawing.Size(225, 281);
            this.Tree_GoodsType.TabIndex = 0;
            this.Tree_GoodsType.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.Tree_GoodsType_AfterSelect);
            // 
            // Menu_右键菜单
            // 
            this.Menu_右键菜单.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_新增商品,
            this.Menu_详细信息,
            this.toolStripSeparator1,
            this.Menu_新增分类,
            this.Menu_修改分类,
            this.Menu_删除分类,
            this.toolStripSeparator2});
            this.Menu_右键菜单.Name = "Menu_右键菜单";
            this.Menu_右键菜单.Size = new System.Drawing.Size(153, 148);
            // 
            // Menu_新增商品
            // 
            this.Menu_新增商品.Name = "Menu_新增商品";
            this.Menu_新增商品.Size = new System.Drawing.Size(152, 22);
            this.Menu_新增商品.Text = "新增商品 &A...";
            // 
            // Menu_详细信息
            // 
            this.Menu_详细信息.Name = "Menu_详细信息";
            this.Menu_详细信息.Size = new System.Drawing.Size(152, 22);
            this.Menu_详细信息.Text = "详细信息 &F...";
            this.Menu_详细信息.Visible = false;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(149, 6);
            // 
            // Menu_新增分类
            // 
            this.Menu_新增分类.Name = "Menu_新增分类";
            this.Menu_新增分类.Size = new System.Drawing.Size(152, 22);
            this.Menu_新增分类.Text = "新增分类 &D...";
            // 
            // Menu_修改分类
            // 
            this.Menu_修改分类.Name = "Menu_修改分类";
            this.Menu_修改分类.Size = new System.Drawing.Size(152, 22);
            this.Menu_修改分类.Text = "修改分类 &E...";
            // 
            // Menu_删除分类
            // 
            this.Menu_删除分类.Name = "Menu_删除分类";
            this.Menu_删除分类.Size = new System.Drawing.Size(152, 22);
            this.Menu_删除分类.Text = "删除分类 &S";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(149, 6);
            // 
            // MyTypeTree
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.Tree_GoodsType);
            this.Controls.Add(this.panelEx1);
            this.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "MyTypeTree";
            this.Size = new System.Drawing.Size(225, 304);
            this.panelEx1.ResumeLayout(false);
            this.Menu_右键菜单.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cb_品牌;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cb_季节;
        private System.Windows.Forms.Label lb_盖住季节;
        private System.Windows.Forms.Label lb_盖住品牌;
        public GoodsTree Tree_GoodsType;
        private System.Windows.Forms.ContextMenuStrip Menu_右键菜单;
        private System.Windows.Forms.ToolStripMenuItem Menu_新增商品;
        private System.Windows.Forms.ToolStripMenuItem Menu_详细信息;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem Menu_新增分类;
        private System.Windows.Forms.ToolStripMenuItem Menu_修改分类;
        private System.Windows.Forms.ToolStripMenuItem Menu_删除分类;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    }
}
