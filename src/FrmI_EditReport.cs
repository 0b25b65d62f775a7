// Stands in for the host of the Grid++Report designer (the designer belongs to the report engine):
// the plain template text at _reportPath in a text box, written back on OK.
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Frame;

namespace Common
{
    /// <summary>
    /// 报表模板编辑：编辑 _reportPath 的模板文字，确定后写回。
    /// </summary>
    public class FrmI_EditReport : FrmBaseDialog
    {
        /// <summary>模板文件的完整路径</summary>
        public string _reportPath = "";

        private TextBox txt_模板;

        public FrmI_EditReport()
        {
            this.txt_模板 = new TextBox();
            this.txt_模板.Name = "txt_模板";
            this.txt_模板.Multiline = true;
            this.txt_模板.AcceptsReturn = true;
            this.txt_模板.ScrollBars = ScrollBars.Both;
            this.txt_模板.WordWrap = false;
            this.txt_模板.Dock = DockStyle.Fill;
            this.panel_Main.Controls.Add(this.txt_模板);
            this.txt_模板.BringToFront();

            this.ClientSize = new Size(600, 480);
            this.Load += new EventHandler(this.FrmI_EditReport_Load);
            this.FormClosing += new FormClosingEventHandler(this.FrmI_EditReport_FormClosing);
        }

        private void FrmI_EditReport_Load(object sender, EventArgs e)
        {
            this.lb_Caption.Text = this.Text;
            this.txt_模板.Text = File.ReadAllText(this._reportPath, Encoding.UTF8);
        }

        private void FrmI_EditReport_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                File.WriteAllText(this._reportPath, this.txt_模板.Text, new UTF8Encoding(false));
            }
        }
    }
}
