/*
 * Shows the rows of _dt in a read-only grid under the message _str_提示, either as a notice or as a
 * continue-or-stop choice. The constructor builds a label docked to the top and a grid filling the
 * rest of panel_Main. The Load handler then binds the caller's fields to these controls and trims
 * the buttons.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Frame;

namespace Common
{
    /// <summary>
    /// 整单提示：在 _dt 表格上方显示 _str_提示。
    /// _is_询问 = true 时询问（确定继续 / 取消停止），否则只提示（一个按钮）。
    /// </summary>
    public class FrmD_整单提示 : FrmBaseDialog
    {
        /// <summary>要列出的明细（如库存不足的商品）</summary>
        public DataTable _dt;
        /// <summary>提示文字</summary>
        public string _str_提示 = "";
        /// <summary>true = 询问，false = 只提示</summary>
        public bool _is_询问 = false;

        private Label lb_提示;
        private DataGridView dgv_明细;

        public FrmD_整单提示()
        {
            this.lb_提示 = new Label();
            this.lb_提示.Name = "lb_提示";
            this.lb_提示.Dock = DockStyle.Top;
            this.lb_提示.Height = 30;
            this.lb_提示.TextAlign = ContentAlignment.MiddleLeft;

            this.dgv_明细 = new DataGridView();
            this.dgv_明细.Name = "dgv_明细";
            this.dgv_明细.Dock = DockStyle.Fill;
            this.dgv_明细.ReadOnly = true;
            this.dgv_明细.AllowUserToAddRows = false;
            this.dgv_明细.AllowUserToDeleteRows = false;
            this.dgv_明细.RowHeadersVisible = false;

            this.panel_Main.Controls.Add(this.lb_提示);
            this.panel_Main.Controls.Add(this.dgv_明细);
            // 填充的表格最后停靠，排在底部按钮栏和提示之后
            this.dgv_明细.BringToFront();

            this.lb_Caption.Text = "提示";
            this.Text = "提示";
            this.ClientSize = new Size(600, 400);
            this.Load += new EventHandler(this.FrmD_整单提示_Load);
        }

        private void FrmD_整单提示_Load(object sender, EventArgs e)
        {
            // The fields are read only here, at Load, so callers must set them before showing the
            // dialog; later changes are not shown.
            this.lb_提示.Text = this._str_提示;
            this.dgv_明细.DataSource = this._dt;
            if (!this._is_询问)
            {
                // With Cancel hidden, making btn_Ok both the AcceptButton and the CancelButton
                // means Enter and Esc both press OK.
                this.btn_Cancel.Visible = false;
                this.AcceptButton = this.btn_Ok;
                this.CancelButton = this.btn_Ok;
            }
        }
    }
}
