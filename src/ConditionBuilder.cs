/*
 * Lets a user build a filter as a list of conditions and turns that list into an SQL-style
 * condition string over the columns of an attached DataGridView. The ListBox list_Condition holds
 * all the state: even indices are conditions written as "name operator value", and odd indices are
 * the link words 并且, 或 or 或（联合） that join a condition to the one before it. The New, Modify and
 * Delete buttons edit this list through the FrmD_BuildCondition dialog while keeping that
 * alternation. GetConditionStr walks the list, and GetLinkCond splits each condition apart again
 * and maps its column name to the grid column's DataPropertyName.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace Common
{
    public class ConditionBuilder : UserControl
    {
        /// <summary>
        /// GetColumns, GetLinkCond and so the New and Modify buttons dereference this grid, so it
        /// must be set through 数据列表 before they run, or a NullReferenceException follows.
        /// </summary>
        private DataGridView dgv_Main;
        [Description("用于查询数据的列表")]
        public DataGridView 数据列表
        {
            set { dgv_Main = value; }
            get { return dgv_Main; }
        }
        /// <summary>
        /// Holds only the last string the 条件字符串 getter produced; nothing else reads it.
        /// </summary>
        private string str_Condition;
        [Description("生成的查询字符串"), ]
        public string 条件字符串
        {
            get
            {
                // The string is rebuilt from the current list on every read, so it always reflects
                // the latest edits.
                str_Condition = GetConditionStr();
                return str_Condition;
            }
        }

        public ConditionBuilder()
        {
            InitializeComponent();
        }

        private void ConditionBuilder_Load(object sender, EventArgs e)
        {
            // Owner drawing is switched on here rather than in InitializeComponent, so
            // list_DrawItem only takes effect once the control has loaded.
            list_Condition.DrawMode = DrawMode.OwnerDrawFixed;
        }

        private void btn_New_Click(object sender, EventArgs e)
        {
            FrmD_BuildCondition frmD;

            frmD = new FrmD_BuildCondition();

            frmD.列名 = GetColumns();
            // With an empty list the new entry becomes the first condition, which has no link
            // before it, so the dialog gets isEnable set to false.
            if (list_Condition.Items.Count < 1)
                frmD.isEnable = false;
            DialogResult result = frmD.ShowDialog();
            frmD.Dispose();
            if (result == DialogResult.Cancel)
                return;
            // The dialog's values are read after Dispose, so AddNewCond relies on those properties
            // still holding what the user entered.
            AddNewCond(frmD.sType, frmD.sName, frmD.sCode, frmD.sText);
        }

        private void AddNewCond(string sType, string sName, string sCode, string sText)
        {
            // The first condition is stored alone; every later one is preceded by its link word,
            // keeping conditions at even indices and links at odd ones.
            if (list_Condition.Items.Count < 1)
            {
                list_Condition.Items.Add(sName + " " + sCode + " " + sText);
                return;
            }
            list_Condition.Items.Add(sType);
            list_Condition.Items.Add(sName + " " + sCode + " " + sText);
        }

        private void btn_Delete_Click(object sender, EventArgs e)
        {
            if (list_Condition.SelectedItems.Count < 1)
                return;
            // Odd indices are link words, which cannot be deleted on their own.
            if (list_Condition.SelectedIndex % 2 == 1)
                return;
            if (MessageBox.Show("确定删除该选定条件吗",
                "询问", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                return;
            // Removing the first condition also removes the link that has shifted to index 0, so
            // the next condition becomes a linkless first entry. Example: [A, 并且, B] becomes [B].
            if (list_Condition.SelectedIndex == 0)
            {
                list_Condition.Items.Remove(list_Condition.SelectedItem);
                if (list_Condition.Items.Count > 0)
                    list_Condition.Items.RemoveAt(0);
            }
            else
            {
                // A later condition goes together with the link before it, removed higher index
                // first. Example: [A, 并且, B, 或, C] with B selected becomes [A, 或, C].
                int iRemIndex = list_Condition.SelectedIndex;
                list_Condition.Items.RemoveAt(iRemIndex);
                list_Condition.Items.RemoveAt(iRemIndex - 1);
            }
        }

        private void btn_Modify_Click(object sender, EventArgs e)
        {
            FrmD_BuildCondition frmD;

            if (list_Condition.SelectedItems.Count < 1)
                return;
            if (list_Condition.SelectedIndex % 2 == 1)
                return;

            frmD = new FrmD_BuildCondition();
            frmD.列名 = GetColumns();

            // The operator is the first one that stands between spaces, so "a >= 1" matches ">="
            // rather than ">", and an operator inside the value is not taken.
            string[] strLinkCode = { ">=", "<=", "<>", ">", "<", "=", "Like", "包含" };
            int iLinkCode = -1;
            string strCode = "";
            foreach (string code in strLinkCode)
            {
                int i = list_Condition.SelectedItem.ToString().IndexOf(" " + code + " ");
                // On equal positions the operator listed earlier keeps the match, because the
                // comparison is strict.
                if (i != -1 && (iLinkCode == -1 || i + 1 < iLinkCode))
                {
                    iLinkCode = i + 1;
                    strCode = code;
                }
            }
            if (iLinkCode == -1)
            {
                MessageBox.Show("分析查询条件出错", "错误", MessageBoxButtons.OK,MessageBoxIcon.Error);
                return;
            }
            if (list_Condition.SelectedIndex == 0)
            {
                frmD.sType = "并且";
                frmD.isEnable = false;
            }
            else
                frmD.sType = list_Condition.Items[list_Condition.SelectedIndex - 1].ToString();
            // iLinkCode is where the operator starts, so the name ends one character before it.
            // Example: "Age >= 18" has " >= " at 3, so iLinkCode is 4, the name is "Age" and the
            // value starts at 4 + 3 = 7, giving "18".
            frmD.sName = list_Condition.SelectedItem.ToString().Substring(0, iLinkCode - 1);
            frmD.sCode = strCode;
            if (strCode.Length == 1)    //单字符连接符
                frmD.sText = list_Condition.SelectedItem.ToString().Substring(iLinkCode + 2);
            if (strCode.Length == 2)    //双字符连接符
                frmD.sText = list_Condition.SelectedItem.ToString().Substring(iLinkCode + 3);
            // Only "Like" has four characters; "包含" has two and takes the two-character branch
            // above.
            if (strCode.Length == 4)    //四字符连接符
                frmD.sText = list_Condition.SelectedItem.ToString().Substring(iLinkCode + 5);
            DialogResult result = frmD.ShowDialog();
            frmD.Dispose();
            if (result == DialogResult.Cancel)
                return;
            // The first condition has no link to write back, so only the condition text is
            // replaced.
            if (list_Condition.SelectedIndex == 0)
                list_Condition.Items[list_Condition.SelectedIndex]
                    = frmD.sName + " " + frmD.sCode + " " + frmD.sText;
            else
            {
                list_Condition.Items[list_Condition.SelectedIndex - 1] = frmD.sType;
                list_Condition.Items[list_Condition.SelectedIndex] =
                    frmD.sName + " " + frmD.sCode + " " + frmD.sText;
            }
        }

        /// <summary>
        /// 或（联合） joins conditions into one parenthesised OR group. Example: [A, 并且, B, 或（联合）, C]
        /// gives "a" at i = 0, then "a and (b)", then the closing ")" is cut and " or c)" added,
        /// giving "a and (b or c)". An empty list returns a single space.
        /// </summary>
        string GetConditionStr()
        {
            string strCondition = " ";

            for (int i = 0; i < list_Condition.Items.Count; i += 2)
            {
                if (i == 0)    //首条件项
                {
                    if (i + 1 < list_Condition.Items.Count)   //下一个是连接项
                    {
                        strCondition = (list_Condition.Items[i + 1].ToString() == "或（联合）")
                                       ? "(" + GetLinkCond(list_Condition.Items[i].ToString()) + ")"
                                       : GetLinkCond(list_Condition.Items[i].ToString());
                    }
                    else        //仅一条件项
                        strCondition = GetLinkCond(list_Condition.Items[i].ToString());
                    continue;
                }
                if (list_Condition.Items[i - 1].ToString() == "或（联合）")
                {
                    // This relies on the text so far ending with the ")" that closed the previous
                    // condition's group, which is reopened here.
                    strCondition = strCondition.Substring(0, strCondition.Length - 1);
                    strCondition = strCondition + " or " + GetLinkCond(list_Condition.Items[i].ToString()) + ")";
                    continue;
                }
                if (i + 1 < list_Condition.Items.Count)        //最后项不是连接项
                {
                    if (list_Condition.Items[i + 1].ToString() == "或（联合）")
                        strCondition = strCondition + GetLinkCode(list_Condition.Items[i - 1].ToString()) 
                                + "(" + GetLinkCond(list_Condition.Items[i].ToString()) + ")";
                    else
                        strCondition = strCondition + GetLinkCode(list_Condition.Items[i - 1].ToString()) 
                                + GetLinkCond(list_Condition.Items[i].ToString());
                }
                else
                    strCondition = strCondition + GetLinkCode(list_Condition.Items[i - 1].ToString()) 
                            + GetLinkCond(list_Condition.Items[i].ToString());
            }
            return strCondition;
        }
        /// <summary>
        /// 获取连接代码
        /// </summary>
        /// <param name="sLinkCode"></param>
        /// <returns>连接代码</returns>
        string GetLinkCode(string sLinkCode)
        {
            // 或（联合） is not mapped here; GetConditionStr handles it before calling this method.
            if (sLinkCode == "并且")
                return " and ";
            if (sLinkCode == "或")
                return " or ";

            return "";
        }
        /// <summary>
        /// 获取连接项的条件
        /// </summary>
        /// <param name="sLinkCond"></param>
        /// <returns></returns>
        string GetLinkCond(string sLinkCond)
        {
            string strLinkCond = "";
            string[] strLinkCode = { ">=", "<=", "<>", ">", "<", "=", "Like", "包含" };
            int iLinkCode = -1;
            string strCode = "";
            
            // As in btn_Modify_Click: the first operator between spaces, not one inside the value.
            foreach (string code in strLinkCode)
            {
                int i = sLinkCond.IndexOf(" " + code + " ");
                if (i != -1 && (iLinkCode == -1 || i + 1 < iLinkCode))
                {
                    iLinkCode = i + 1;
                    strCode = code;
                }
            }
            if (iLinkCode == -1)
            {
                MessageBox.Show("分析查询条件出错", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
            // The text before the operator is a grid column Name as offered by GetColumns, and the
            // indexer looks that column up by name to write its DataPropertyName instead.
            strLinkCond += dgv_Main.Columns[sLinkCond.Substring(0, iLinkCode - 1)].DataPropertyName;
            if (strCode == "包含")
                strLinkCond = strLinkCond + " like '%" + sLinkCond.Substring(iLinkCode + 3).Replace("'", "''") + "%'";
            else if (strCode == "Like")
                strLinkCond = strLinkCond + " like '" + sLinkCond.Substring(iLinkCode + 5).Replace("'", "''") + "'";
            else if (strCode == ">=")                   //注意：>=包含了大于号＞，所以要先判断大于等于
                strLinkCond = strLinkCond + " " + strCode + " '" + sLinkCond.Substring(iLinkCode + 3).Replace("'", "''") + "'";
            else if (strCode == "<=")                   //注意：<=包含了小于号＜，所以要先判断小于等于
                strLinkCond = strLinkCond + " " + strCode + " '" + sLinkCond.Substring(iLinkCode + 3).Replace("'", "''") + "'";
            else if (strCode == "<>")
                strLinkCond = strLinkCond + " " + strCode + " '" + sLinkCond.Substring(iLinkCode + 3).Replace("'", "''") + "'";
            else
                strLinkCond = strLinkCond + " " + strCode + " '" + sLinkCond.Substring(iLinkCode + 2).Replace("'", "''") + "'";

            return strLinkCond;
        }
        /// <summary>
        /// The dialog offers these names in grid column order, and GetLinkCond maps them back to
        /// the grid.
        /// </summary>
        string[] GetColumns()
        {
            string[] strColumns = new string[dgv_Main.Columns.Count];

            for (int i = 0; i < dgv_Main.Columns.Count; i++)
                strColumns[i] = dgv_Main.Columns[i].Name;

            return strColumns;
        }

        private void list_Condition_DrawItem(object sender, DrawItemEventArgs e)
        {
            // DrawItem can be raised with index -1, for example when the list is empty.
            if (e.Index < 0)
                return;
            string strItem = list_Condition.Items[e.Index].ToString();
            if ((e.State & DrawItemState.Selected) == 0)
            {
                e.Graphics.FillRectangle(Brushes.White, e.Bounds);
                // Link items are drawn in green, conditions in the control's ForeColor.
                if (e.Index % 2 == 1)
                    e.Graphics.DrawString(strItem, Font, Brushes.Green, e.Bounds);
                else
                    using (SolidBrush brush = new SolidBrush(ForeColor))
                        e.Graphics.DrawString(strItem, Font, brush, e.Bounds);
                return;
            }
            // A selected link is drawn exactly like an unselected one, so only conditions, the
            // items Delete and Modify accept, show a gray highlight.
            if (e.Index % 2 == 1)
            {
                e.Graphics.FillRectangle(Brushes.White, e.Bounds);
                e.Graphics.DrawString(strItem, Font, Brushes.Green, e.Bounds);
            }
            else
            {
                e.Graphics.FillRectangle(Brushes.Gray, e.Bounds);
                e.Graphics.DrawString(strItem, Font, Brushes.White, e.Bounds);
            }
        }

        private void list_Condition_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A right-button double click shows the string GetConditionStr currently produces.
            if (e.Button == MouseButtons.Right)
                MessageBox.Show(GetConditionStr(), "SQL");
        }

        private IContainer components;
        private ListBox list_Condition;
        private Button btn_New;
        private Button btn_Modify;
        private Button btn_Delete;
        private Panel panel1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The list fills the control and the panel with the three buttons docks along its bottom
        /// edge.
        /// </summary>
        private void InitializeComponent()
        {
            list_Condition = new ListBox();
            btn_New = new Button();
            btn_Modify = new Button();
            btn_Delete = new Button();
            panel1 = new Panel();
            panel1.SuspendLayout();
            SuspendLayout();
            //
            // list_Condition
            //
            list_Condition.Dock = DockStyle.Fill;
            list_Condition.Font = new Font("宋体", 10.5f, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            list_Condition.FormattingEnabled = true;
            list_Condition.ItemHeight = 14;
            list_Condition.Location = new Point(0, 0);
            list_Condition.Margin = new Padding(0);
            list_Condition.Name = "list_Condition";
            list_Condition.Size = new Size(223, 144);
            list_Condition.TabIndex = 0;
            list_Condition.MouseDoubleClick += new MouseEventHandler(list_Condition_MouseDoubleClick);
            list_Condition.DrawItem += new DrawItemEventHandler(list_Condition_DrawItem);
            //
            // btn_New
            //
            btn_New.FlatStyle = FlatStyle.Popup;
            btn_New.Location = new Point(0, 1);
            btn_New.Name = "btn_New";
            btn_New.Size = new Size(56, 23);
            btn_New.TabIndex = 1;
            btn_New.Text = "新增...";
            btn_New.UseVisualStyleBackColor = true;
            btn_New.Click += new EventHandler(btn_New_Click);
            //
            // btn_Modify
            //
            btn_Modify.FlatStyle = FlatStyle.Popup;
            btn_Modify.Location = new Point(56, 1);
            btn_Modify.Name = "btn_Modify";
            btn_Modify.Size = new Size(56, 23);
            btn_Modify.TabIndex = 2;
            btn_Modify.Text = "修改...";
            btn_Modify.UseVisualStyleBackColor = true;
            btn_Modify.Click += new EventHandler(btn_Modify_Click);
            //
            // btn_Delete
            //
            btn_Delete.FlatStyle = FlatStyle.Popup;
            btn_Delete.Location = new Point(112, 1);
            btn_Delete.Name = "btn_Delete";
            btn_Delete.Size = new Size(58, 23);
            btn_Delete.TabIndex = 3;
            btn_Delete.Text = "删除...";
            btn_Delete.UseVisualStyleBackColor = true;
            btn_Delete.Click += new EventHandler(btn_Delete_Click);
            //
            // panel1
            //
            panel1.Controls.Add(btn_New);
            panel1.Controls.Add(btn_Delete);
            panel1.Controls.Add(btn_Modify);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new Point(0, 145);
            panel1.Name = "panel1";
            panel1.Size = new Size(223, 25);
            panel1.TabIndex = 4;
            //
            // ConditionBuilder
            //
            AutoScaleDimensions = new SizeF(6f, 12f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(list_Condition);
            Controls.Add(panel1);
            Margin = new Padding(0);
            Name = "ConditionBuilder";
            Size = new Size(223, 170);
            Load += new EventHandler(ConditionBuilder_Load);
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
