using System;
using System.Drawing;
using System.Windows.Forms;

namespace Frame
{
    /// <summary>Small progress window: lb_Caption above a bar that AddValue moves.</summary>
    public class Frm_进度条 : Form
    {
        public Label lb_Caption;
        private ProgressBar progressBar;

        public Frm_进度条()
        {
            this.lb_Caption = new Label();
            this.progressBar = new ProgressBar();
            this.SuspendLayout();
            this.lb_Caption.Location = new Point(12, 10);
            this.lb_Caption.Name = "lb_Caption";
            this.lb_Caption.Size = new Size(336, 20);
            this.progressBar.Location = new Point(12, 36);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(336, 20);
            this.Controls.Add(this.lb_Caption);
            this.Controls.Add(this.progressBar);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.Text = "请稍候";
            // Last: under Mono the border style and the caption text change the window frame.
            this.ClientSize = new Size(360, 68);
            this.ResumeLayout(false);
        }

        /// <summary>Shows line index i (0-based) of total as done and repaints at once.</summary>
        public void AddValue(int total, int i)
        {
            progressBar.Maximum = Math.Max(total, 1);
            progressBar.Value = Math.Max(0, Math.Min(i + 1, progressBar.Maximum));
            lb_Caption.Refresh();
            progressBar.Refresh();
        }
    }
}
