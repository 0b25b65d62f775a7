namespace Common
{
    partial class Frm_EditReport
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
            this.btn_编辑报表 = new DevComponents.DotNetBar.ButtonX();
            this.btn_恢复报表 = new DevComponents.DotNetBar.ButtonX();
            this.label1 = new System.Windows.Forms.Label();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.panel_Close.SuspendLayout();
            this.panel_Top.SuspendLayout();
            this.panel_Main.SuspendLayout();
            this.SuspendLayout();
            // 
            // lb_Caption
            // 
            this.lb_Caption.Size = new System.Drawing.Size(515, 40);
            this.lb_Caption.Text = "设计报表";
            // 
            // panel_Close
            // 
            this.panel_Close.Location = new System.Drawing.Point(418, 0);
            // 
            // panel_Top
            // 
            this.panel_Top.Size = new System.Drawing.Size(515, 40);
            this.panel_Top.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panel_Top.Style.BackColor1.Color = System.Drawing.Color.White;
            this.panel_Top.Style.BackColor2.Color = System.Drawing.Color.FromArgb(227, 239, 255);
            this.panel_Top.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panel_Top.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panel_Top.Style.GradientAngle = 90;
            // 
            // panel_Main
            // 
            this.panel_Main.Controls.Add(this.listBox1);
            this.panel_Main.Controls.Add(this.label1);
            this.panel_Main.Controls.Add(this.btn_恢复报表);
            this.panel_Main.Controls.Add(this.btn_编辑报表);
            this.panel_Main.Size = new System.Drawing.Size(515, 278);
            this.panel_Main.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panel_Main.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panel_Main.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panel_Main.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panel_Main.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panel_Main.Style.GradientAngle = 90;
            this.panel_Main.Click += new System.EventHandler(this.panel_Main_Click);
            // 
            // btn_编辑报表
            // 
            this.btn_编辑报表.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_编辑报表.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_编辑报表.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btn_编辑报表.Location = new System.Drawing.Point(394, 27);
            this.btn_编辑报表.Name = "btn_编辑报表";
            this.btn_编辑报表.Size = new System.Drawing.Size(104, 30);
            this.btn_编辑报表.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btn_编辑报表.TabIndex = 0;
            this.btn_编辑报表.Text = "编辑报表...";
            this.btn_编辑报表.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.btn_编辑报表.Click += new System.EventHandler(this.btn_编辑报表_Click);
            // 
            // btn_恢复报表
            // 
            this.btn_恢复报表.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_恢复报表.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_恢复报表.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btn_恢复报表.Location = new System.Drawing.Point(394, 63);
            this.btn_恢复报表.Name = "btn_恢复报表";
            this.btn_恢复报表.Size = new System.Drawing.Size(104, 30);
            this.btn_恢复报表.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btn_恢复报表.TabIndex = 0;
            this.btn_恢复报表.Text = "恢复默认报表";
            this.btn_恢复报表.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.btn_恢复报表.Click += new System.EventHandler(this.btn_恢复默认报表_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(25, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(91, 14);
            this.label1.TabIndex = 2;
            this.label1.Text = "选择报表模板";
            // 
            // listBox1
            // 
            this.listBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 14;
            this.listBox1.Items.AddRange(new object[] {
            "采购单",
            "销售单(A4纸)",
            "销售单(A4纸批发)",
            "销售单(纸宽80mm)",
            "销售单(纸宽58mm)",
            "调库单",
            "库存调整单",
            "付款单",
            "商品价签",
            "",
            "",
            ""});
            this.listBox1.Location = new System.Drawing.Point(28, 27);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(349, 242);
            this.listBox1.TabIndex = 4;
            // 
            // Frm_EditReport
            // 
            this.ClientSize = new System.Drawing.Size(515, 318);
            this.Font = new System.Drawing.Font("宋体", 10.5F);
            this.Name = "Frm_EditReport";
            this.Load += new System.EventHandler(this.Frm_EditReport_Load);
            this.panel_Close.ResumeLayout(false);
            this.panel_Top.ResumeLayout(false);
            this.panel_Main.ResumeLayout(false);
            this.panel_Main.PerformLayout();
            this.ResumeLayout(false);

        }

        private DevComponents.DotNetBar.ButtonX btn_恢复报表;
        private DevComponents.DotNetBar.ButtonX btn_编辑报表;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox listBox1;
    }
}
