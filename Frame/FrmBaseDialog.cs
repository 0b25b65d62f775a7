/*
 * Adds an OK/Cancel bar to the base window. Each button sets DialogResult, so a click closes a
 * dialog shown modally and returns that result to the caller.
 */
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace Frame
{
    /// <summary>
    /// Dialog: FrmBaseFrame with a button bar panel_Bottom docked at the bottom of panel_Main,
    /// holding panel_BottomBtn with btn_Ok (DialogResult OK) and btn_Cancel (Cancel).
    /// </summary>
    public class FrmBaseDialog : FrmBaseFrame
    {
        protected Panel panel_Bottom;
        protected Panel panel_BottomBtn;
        protected ButtonX btn_Ok;
        protected ButtonX btn_Cancel;

        public FrmBaseDialog()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.panel_Bottom = new Panel();
            this.panel_BottomBtn = new Panel();
            this.btn_Ok = new ButtonX();
            this.btn_Cancel = new ButtonX();
            this.panel_Main.SuspendLayout();
            this.panel_Bottom.SuspendLayout();
            this.panel_BottomBtn.SuspendLayout();
            this.SuspendLayout();

            this.btn_Ok.DialogResult = DialogResult.OK;
            this.btn_Ok.Location = new Point(52, 8);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new Size(88, 26);
            this.btn_Ok.TabIndex = 0;
            this.btn_Ok.Text = "确定 &O";

            this.btn_Cancel.DialogResult = DialogResult.Cancel;
            this.btn_Cancel.Location = new Point(146, 8);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new Size(88, 26);
            this.btn_Cancel.TabIndex = 1;
            this.btn_Cancel.Text = "取消 &C";

            this.panel_BottomBtn.BackColor = Color.Transparent;
            this.panel_BottomBtn.Controls.Add(this.btn_Ok);
            this.panel_BottomBtn.Controls.Add(this.btn_Cancel);
            this.panel_BottomBtn.Dock = DockStyle.Right;
            this.panel_BottomBtn.Name = "panel_BottomBtn";
            this.panel_BottomBtn.Size = new Size(241, 44);

            this.panel_Bottom.BackColor = Color.Transparent;
            this.panel_Bottom.Controls.Add(this.panel_BottomBtn);
            this.panel_Bottom.Dock = DockStyle.Bottom;
            this.panel_Bottom.Name = "panel_Bottom";
            this.panel_Bottom.Location = new Point(0, 216);
            this.panel_Bottom.Size = new Size(400, 44);
            this.panel_Bottom.TabIndex = 100;

            this.panel_Main.Controls.Add(this.panel_Bottom);
            this.panel_BottomBtn.ResumeLayout(false);
            this.panel_Bottom.ResumeLayout(false);
            this.panel_Main.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
