/*
 * Lets the user pick a supplier from a grid filtered by pinyin code or name. Load fetches every
 * supplier once into _all and copies sPIM into the filter box. Fill then rebuilds the grid from
 * _all in memory on each text change, without going back to the database. A double-click or OK
 * closes with OK, and FormClosing stores the current row's bound supplier in oSupplier, refusing
 * to close when no supplier row is selected.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Frame;
using Parameters;

namespace Common
{
    /// <summary>
    /// 选择供应商：列出拼音码或名称包含 sPIM 的供应商，确定后所选的为 oSupplier。
    /// </summary>
    public class FrmD_ChooseSupplier : FrmBaseDialog
    {
        /// <summary>拼音码（预先的过滤条件）</summary>
        public string sPIM = "";
        /// <summary>选中的供应商（确定后有效）</summary>
        public o_Supplier oSupplier;

        /// <summary>
        /// Starting from an empty array lets Fill run even when the query returns nothing.
        /// </summary>
        private o_Supplier[] _all = new o_Supplier[0];
        private TextBox txt_拼音码;
        private DataGridView dgv_供应商;

        public FrmD_ChooseSupplier()
        {
            this.txt_拼音码 = new TextBox();
            this.txt_拼音码.Name = "txt_拼音码";
            this.txt_拼音码.Dock = DockStyle.Top;
            this.txt_拼音码.TextChanged += new EventHandler(this.txt_拼音码_TextChanged);

            this.dgv_供应商 = new DataGridView();
            this.dgv_供应商.Name = "dgv_供应商";
            this.dgv_供应商.Dock = DockStyle.Fill;
            // Turning off automatic columns shows only the five columns below. Each is bound
            // through DataPropertyName to the supplier property of the same name.
            this.dgv_供应商.AutoGenerateColumns = false;
            this.dgv_供应商.ReadOnly = true;
            this.dgv_供应商.AllowUserToAddRows = false;
            this.dgv_供应商.AllowUserToDeleteRows = false;
            this.dgv_供应商.MultiSelect = false;
            this.dgv_供应商.RowHeadersVisible = false;
            this.dgv_供应商.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            foreach (string col in new string[] { "名称", "拼音码", "联系人", "联系电话", "地址" })
            {
                DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn();
                c.Name = col;
                c.HeaderText = col;
                c.DataPropertyName = col;
                this.dgv_供应商.Columns.Add(c);
            }
            this.dgv_供应商.CellDoubleClick += new DataGridViewCellEventHandler(this.dgv_供应商_CellDoubleClick);

            this.panel_Main.Controls.Add(this.txt_拼音码);
            this.panel_Main.Controls.Add(this.dgv_供应商);
            // Bringing the grid to the front makes docking lay it out after the top-docked text
            // box, so the grid fills only the space that is left.
            this.dgv_供应商.BringToFront();

            this.lb_Caption.Text = "选择供应商";
            this.Text = "选择供应商";
            this.ClientSize = new Size(560, 400);
            this.Load += new EventHandler(this.FrmD_ChooseSupplier_Load);
            this.FormClosing += new FormClosingEventHandler(this.FrmD_ChooseSupplier_FormClosing);
        }

        private void FrmD_ChooseSupplier_Load(object sender, EventArgs e)
        {
            // Suppliers are read once per showing of the dialog, and later typing filters only
            // this in-memory copy.
            os_Supplier os = biz_Supplier.QueryAll();
            if (os != null && os.objs != null)
            {
                this._all = os.objs;
            }
            this.txt_拼音码.Text = this.sPIM;
            // The explicit Fill covers an empty sPIM. In that case setting Text changes nothing,
            // so TextChanged would not fill the grid.
            Fill(this.txt_拼音码.Text);
        }

        private void txt_拼音码_TextChanged(object sender, EventArgs e)
        {
            Fill(this.txt_拼音码.Text);
        }

        /// <summary>拼音码或名称包含 s（不分大小写）的供应商</summary>
        private void Fill(string s)
        {
            // The filter is trimmed and lower-cased, and an empty filter lists every supplier. For
            // example, "ab" matches a pinyin code "XABC".
            s = (s == null) ? "" : s.Trim().ToLowerInvariant();
            List<o_Supplier> list = new List<o_Supplier>();
            foreach (o_Supplier o in this._all)
            {
                // A null 拼音码 or 名称 is treated as "", so such suppliers match only an empty filter.
                if (s == "" || (o.拼音码 ?? "").ToLowerInvariant().Contains(s) || (o.名称 ?? "").ToLowerInvariant().Contains(s))
                {
                    list.Add(o);
                }
            }
            // Each call binds a new list, so the grid's rows always mirror the latest filter.
            this.dgv_供应商.DataSource = list;
        }

        private void dgv_供应商_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A RowIndex of -1 is the header row. Any data row closes the dialog with OK, which
            // runs the check in FormClosing.
            if (e.RowIndex >= 0)
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        private void FrmD_ChooseSupplier_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK)
            {
                return;
            }
            DataGridViewRow row = this.dgv_供应商.CurrentRow;
            // The current row is preferred, and the first selected row is used when there is no
            // current row.
            if (row == null && this.dgv_供应商.SelectedRows.Count > 0)
            {
                row = this.dgv_供应商.SelectedRows[0];
            }
            // 没有选中供应商时不能确定
            if (row == null || !(row.DataBoundItem is o_Supplier))
            {
                // With no supplier bound to the row, the dialog stays open and oSupplier keeps its
                // earlier value.
                e.Cancel = true;
                return;
            }
            // oSupplier is the item the grid row is bound to, taken from the list built in Fill.
            this.oSupplier = (o_Supplier)row.DataBoundItem;
        }
    }
}
