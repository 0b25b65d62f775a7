/*
 * Builds a fixed-size window with no taskbar entry, centred on its parent, with a 40-pixel caption
 * strip and a fill panel below it for derived forms.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace Frame
{
    /// <summary>
    /// Base window: the caption bar panel_Top (lb_Caption, and panel_Close holding btn_Close) and
    /// the body panel_Main that derived forms fill.
    /// </summary>
    public class FrmBaseFrame : Form
    {
        protected PanelEx panel_Top;
        protected Label lb_Caption;
        protected Panel panel_Close;
        protected ButtonX btn_Close;
        protected PanelEx panel_Main;

        public FrmBaseFrame()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.panel_Top = new PanelEx();
            this.lb_Caption = new Label();
            this.panel_Close = new Panel();
            this.btn_Close = new ButtonX();
            this.panel_Main = new PanelEx();
            this.panel_Top.SuspendLayout();
            this.panel_Close.SuspendLayout();
            this.SuspendLayout();

            this.btn_Close.Location = new Point(4, 8);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new Size(89, 24);
            this.btn_Close.TabStop = false;
            this.btn_Close.Text = "关闭";
            this.btn_Close.Click += new EventHandler(this.btn_Close_Click);

            this.panel_Close.BackColor = Color.Transparent;
            this.panel_Close.Controls.Add(this.btn_Close);
            this.panel_Close.Dock = DockStyle.Right;
            this.panel_Close.Name = "panel_Close";
            this.panel_Close.Size = new Size(97, 40);

            this.lb_Caption.BackColor = Color.Transparent;
            this.lb_Caption.Dock = DockStyle.Fill;
            this.lb_Caption.Font = new Font(SystemFonts.DefaultFont.FontFamily, 12F, FontStyle.Bold);
            this.lb_Caption.Name = "lb_Caption";
            this.lb_Caption.Padding = new Padding(10, 0, 0, 0);
            this.lb_Caption.TextAlign = ContentAlignment.MiddleLeft;

            // The fill control is added first so that the right-docked panel is laid out before it.
            this.panel_Top.Controls.Add(this.lb_Caption);
            this.panel_Top.Controls.Add(this.panel_Close);
            this.panel_Top.Dock = DockStyle.Top;
            this.panel_Top.Name = "panel_Top";
            this.panel_Top.Size = new Size(400, 40);

            this.panel_Main.Dock = DockStyle.Fill;
            this.panel_Main.Name = "panel_Main";
            this.panel_Main.Location = new Point(0, 40);
            this.panel_Main.Size = new Size(400, 260);
            this.panel_Main.TabIndex = 0;

            this.ClientSize = new Size(400, 300);
            this.Controls.Add(this.panel_Main);
            this.Controls.Add(this.panel_Top);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.panel_Close.ResumeLayout(false);
            this.panel_Top.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// A modal caller that is closed this way gets DialogResult.Cancel.
        /// </summary>
        private void btn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
