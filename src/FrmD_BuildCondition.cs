/*
 * Edits one query condition: the connector, a column name, a comparison operator and a value. The
 * constructor adds three drop-down lists and a text box to panel_Main. Load shows the public
 * fields, falling back to defaults for values missing from the lists. FormClosing copies the
 * choices back only when the result is OK and a column is chosen. The caller therefore sets 列名,
 * and optionally the four s fields, before showing the dialog, and reads the fields after OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Frame;

namespace Common
{
    /// <summary>
    /// ConditionBuilder 的条件对话框：连接方式、列名、比较符和值。
    /// 显示前赋的 sType/sName/sCode/sText 显示在控件里（修改时），确定后写回这四个字段。
    /// </summary>
    public class FrmD_BuildCondition : FrmBaseDialog
    {
        /// <summary>可选的列名（数据列表各列的 Name）</summary>
        public string[] 列名;
        /// <summary>false = 第一个条件，连接方式不可选</summary>
        public bool isEnable = true;
        /// <summary>连接方式：并且 / 或 / 或（联合）</summary>
        public string sType = "并且";
        /// <summary>列名</summary>
        public string sName = "";
        /// <summary>比较符</summary>
        public string sCode = "=";
        /// <summary>值</summary>
        public string sText = "";

        private ComboBox cb_连接;
        private ComboBox cb_列名;
        private ComboBox cb_比较符;
        private TextBox txt_值;

        public FrmD_BuildCondition()
        {
            // The rows sit at tops 12, 44, 76 and 108, spaced 32 pixels apart, and each label uses
            // the same top.
            this.cb_连接 = NewCombo("cb_连接", new string[] { "并且", "或", "或（联合）" }, 12);
            // The column list starts empty and is filled from 列名 at Load, so 列名 has to be set
            // before the dialog is shown.
            this.cb_列名 = NewCombo("cb_列名", new string[0], 44);
            this.cb_比较符 = NewCombo("cb_比较符", new string[] { ">=", "<=", "<>", ">", "<", "=", "Like", "包含" }, 76);
            this.txt_值 = new TextBox();
            this.txt_值.Name = "txt_值";
            this.txt_值.Location = new Point(90, 108);
            this.txt_值.Size = new Size(220, 21);
            this.panel_Main.Controls.Add(NewLabel("连接方式", 12));
            this.panel_Main.Controls.Add(NewLabel("列名", 44));
            this.panel_Main.Controls.Add(NewLabel("比较符", 76));
            this.panel_Main.Controls.Add(NewLabel("值", 108));
            this.panel_Main.Controls.Add(this.txt_值);

            this.lb_Caption.Text = "查询条件";
            this.Text = "查询条件";
            this.ClientSize = new Size(340, 230);
            this.Load += new EventHandler(this.FrmD_BuildCondition_Load);
            this.FormClosing += new FormClosingEventHandler(this.FrmD_BuildCondition_FormClosing);
        }

        private Label NewLabel(string text, int top)
        {
            Label lb = new Label();
            lb.Text = text;
            lb.AutoSize = true;
            // The extra 3 pixels line the label text up with its combo box.
            lb.Location = new Point(16, top + 3);
            return lb;
        }

        private ComboBox NewCombo(string name, string[] items, int top)
        {
            ComboBox cb = new ComboBox();
            cb.Name = name;
            // DropDownList keeps each Text equal to a listed item or empty, and FormClosing relies
            // on that.
            cb.DropDownStyle = ComboBoxStyle.DropDownList;
            cb.Items.AddRange(items);
            cb.Location = new Point(90, top);
            cb.Size = new Size(220, 20);
            // NewCombo adds the combo box to panel_Main itself, while labels and the text box are
            // added by the constructor.
            this.panel_Main.Controls.Add(cb);
            return cb;
        }

        private void FrmD_BuildCondition_Load(object sender, EventArgs e)
        {
            if (this.列名 != null)
            {
                this.cb_列名.Items.AddRange(this.列名);
            }
            this.cb_连接.SelectedItem = this.sType;
            // When sType matches no item, the index check falls back to the first connector, 并且.
            if (this.cb_连接.SelectedIndex < 0)
            {
                this.cb_连接.SelectedIndex = 0;
            }
            // With isEnable false the connector cannot be changed, but its text is still written
            // back on OK.
            this.cb_连接.Enabled = this.isEnable;
            this.cb_列名.SelectedItem = this.sName;
            // An unknown sName falls back to the first column only when columns exist. With no
            // columns the list stays empty, and OK is refused below.
            if (this.cb_列名.SelectedIndex < 0 && this.cb_列名.Items.Count > 0)
            {
                this.cb_列名.SelectedIndex = 0;
            }
            this.cb_比较符.SelectedItem = this.sCode;
            if (this.cb_比较符.SelectedIndex < 0)
            {
                // An operator not in the list falls back to "=".
                this.cb_比较符.SelectedItem = "=";
            }
            this.txt_值.Text = this.sText;
        }

        private void FrmD_BuildCondition_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK)
            {
                // Cancel or the close box leave all four fields exactly as they were before the
                // dialog.
                return;
            }
            // 没有选列名时不能确定
            if (this.cb_列名.SelectedIndex < 0)
            {
                // Setting e.Cancel keeps the dialog open so the user can still choose a column.
                e.Cancel = true;
                MessageBox.Show("请选择列名", "提示");
                return;
            }
            // These four fields are written only after the column check has passed, so they are
            // never half updated.
            this.sType = this.cb_连接.Text;
            this.sName = this.cb_列名.Text;
            this.sCode = this.cb_比较符.Text;
            this.sText = this.txt_值.Text;
        }
    }
}
