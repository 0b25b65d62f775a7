/*
 * Builds a SQL-style filter string from a stack of condition controls in Panel_Conds and raises
 * MagicQuery查询事件 when the conditions change or the user asks to query. Conditions come in two
 * ways, and both open the shared _Frm_新条件 dialog and call Add_新条件 on OK. One is the 加条件 button's
 * menu, which refresh_Dgv所有列 fills from the attached grid's columns. The other is the grid's
 * right-click menu, which pre-fills the dialog from the clicked cell. getWhere and getHaving walk
 * the conditions in the order they were added and join them with and/or, keeping only those whose
 * columnMsg.is_HavingSql matches the clause asked for. The control grows as conditions are added
 * and shrinks back when they are removed, along the axis chosen by is横向.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace Common
{
    public class MagicQuery : UserControl
    {
        /// <summary>
        /// The grid whose columns and cells supply conditions; assign it through dgv_Using, which
        /// also hooks its CellMouseDown and context menu.
        /// </summary>
        private DataGridView _dgv_Using;
        /// <summary>
        /// One dialog is reused for every new condition: Add_新条件 copies the operator, value and
        /// label out of it after ShowDialog returns OK. It also carries the right-clicked row and
        /// column from dgv_CellMouseDown to 本列查询等于_Click.
        /// </summary>
        private Frm_添加条件 _Frm_新条件;
        private bool _is横向;
        private IContainer components;
        private ContextMenuStrip menu_增加条件;
        private ContextMenuStrip menu_Dgv右键菜单;
        private ToolStripMenuItem 本列查询等于;
        private ToolStripMenuItem 本列查询大于;
        private ToolStripMenuItem 本列查询小于;
        private ToolStripMenuItem 本列查询大于等于;
        private ToolStripMenuItem 本列查询小于等于;
        private ToolStripMenuItem 本列查询不等于;
        private ToolStripMenuItem 本列查询包含;
        private ToolStripMenuItem 本列查询开头;
        private ToolStripSeparator toolStripSeparator1;
        public Panel Panel_Conds;
        public Panel panel_Bottom;
        public ButtonX btn_查询;
        public ButtonX btn_添加条件;
        public Panel panel_Right;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem 加入条件或;
        private ToolStripMenuItem 本列查询等于_数值;
        private ToolStripMenuItem 本列查询不等于_数值;
        private bool _is显示查询按钮 = true;
        /// <summary>
        /// Comma-separated column names that IsCanEditColumn excludes from the add-condition menu;
        /// each piece is compared exactly, so spaces around commas become part of a name.
        /// </summary>
        private string _NoShowColumns = "";
        private bool _is显示鼠标右键菜单 = true;
        /// <summary>
        /// Holds "column|old|new" strings added by Add_列值转换 and searched by fun_检查值转换表.
        /// </summary>
        private ArrayList _ColumnValChange = new ArrayList();
        /// <summary>
        /// The control's size when the first condition was added; Panel_Conds_ControlRemoved never
        /// shrinks below it.
        /// </summary>
        private Size _原始大小;

        public DataGridView dgv_Using
        {
            set
            {
                this._dgv_Using = value;
                if (this._dgv_Using != null)
                {
                    this._dgv_Using.ContextMenuStrip = this._is显示鼠标右键菜单 ? this.menu_Dgv右键菜单 : null;
                    this._dgv_Using.CellMouseDown += new DataGridViewCellMouseEventHandler(this.dgv_CellMouseDown);
                    // Cell tooltips are turned off; the columns' ToolTipText instead carries query
                    // data, read by getColumnMsg, refresh_Dgv所有列 and 本列查询等于_Click.
                    this._dgv_Using.ShowCellToolTips = false;
                }
            }
            get
            {
                return this._dgv_Using;
            }
        }

        [DefaultValue(true), Category("自定义属性"), Description("是否显示查询按钮")]
        public bool is显示查询按钮
        {
            set
            {
                this._is显示查询按钮 = value;
                this.btn_查询.Visible = this._is显示查询按钮;
                // Only the horizontal layout uses the right panel; the vertical one keeps it at 0.
                if (this._is横向)
                {
                    this.panel_Right.Width = this._is显示查询按钮 ? 170 : 63;
                }
            }
            get
            {
                return this._is显示查询按钮;
            }
        }

        [DefaultValue((string) null), Category("自定义属性"), Description("显示效果是否横向")]
        public bool is横向
        {
            get
            {
                return this._is横向;
            }
            // Moves both buttons between the bottom panel (stacked layout) and the right panel
            // (side-by-side layout), and sizes whichever panel is unused to 0.
            set
            {
                // 24 pixels is the height of the bottom button row in the stacked layout and of
                // the whole control in the side-by-side layout; it matches the 查询 button's
                // designed height of 0x18.
                int height = 24;
                this._is横向 = value;
                if (!this._is横向)
                {
                    this.panel_Right.Width = 0;
                    this.panel_Bottom.Height = height;
                    this.btn_查询.Parent = this.panel_Bottom;
                    this.btn_添加条件.Parent = this.panel_Bottom;
                    // Centers 查询 horizontally: at the designed width of 0x10d (269) with a 95-wide
                    // button, Left is (269-95)/2 = 87.
                    this.btn_查询.Left = (base.Width - this.btn_查询.Width) / 2;
                }
                else
                {
                    this.panel_Bottom.Height = 0;
                    // 63 pixels holds only btn_添加条件 (Left 5, width 56, ending at 61). 170 also
                    // fits 查询, which is placed at Left 0x43 (67) and ends at 162.
                    this.panel_Right.Width = this._is显示查询按钮 ? 170 : 63;
                    this.btn_查询.Parent = this.panel_Right;
                    this.btn_添加条件.Parent = this.panel_Right;
                    // In this layout the control is a single 24-pixel row, so added conditions
                    // widen it instead of making it taller.
                    base.Height = height;
                    this.btn_查询.Left = 0x43;
                }
            }
        }

        [DefaultValue((string) null), Category("自定义属性"), Description("用来指定哪些列不出现在隐藏列的列表中,以“ ,”号进行分割")]
        public string NoShowColumns
        {
            set
            {
                this._NoShowColumns = value;
            }
            get
            {
                return this._NoShowColumns;
            }
        }

        /// <summary>
        /// Raised after a condition is added, after one is removed, on Enter in a value box and on
        /// the 查询 button. Adding an or-separator does not raise it.
        /// </summary>
        [Category("行为"), Description("用户更改查询条件产生的事件"), DefaultValue((string) null)]
        public event NewCondQueryHanlder MagicQuery查询事件;

        [Category("自定义属性"), Description("显示鼠标右键菜单"), DefaultValue(true)]
        public bool is显示鼠标右键菜单
        {
            // Applies the setting to the current grid immediately; a grid assigned later picks it
            // up in the dgv_Using setter.
            set
            {
                this._is显示鼠标右键菜单 = value;
                if (this._dgv_Using != null)
                {
                    this._dgv_Using.ContextMenuStrip = this._is显示鼠标右键菜单 ? this.menu_Dgv右键菜单 : null;
                }
            }
            get
            {
                return this._is显示鼠标右键菜单;
            }
        }

        public MagicQuery()
        {
            this.InitializeComponent();
            // Applies the stacked layout: the right panel gets width 0 and both buttons move into
            // the bottom panel.
            this.is横向 = false;
            this._Frm_新条件 = new Frm_添加条件();
        }

        /// <summary>
        /// Registers a value substitution. When a condition on the SQL column name str_列名 has
        /// exactly the text str_旧值, str_新值 is put into the SQL instead. The three parts are joined
        /// with '|', so none of them may contain one.
        /// </summary>
        public void Add_列值转换(string str_列名, string str_旧值, string str_新值)
        {
            this._ColumnValChange.Add(str_列名 + "|" + str_旧值 + "|" + str_新值);
        }

        public void Clear_条件()
        {
            this.Panel_Conds.Controls.Clear();
        }

        private string fun_检查值转换表(string columnName, string oldVal)
        {
            // Entries are checked in the order added and the first match wins. For example, after
            // Add_列值转换("flag","Yes","1"), a condition flag 等于 Yes produces flag ='1'.
            if (this._ColumnValChange.Count < 1)
            {
                return oldVal;
            }
            string str = "";
            string str2 = "";
            string str3 = "";
            foreach (string str4 in this._ColumnValChange)
            {
                str = str4.Split(new char[] { '|' })[0];
                str2 = str4.Split(new char[] { '|' })[1];
                str3 = str4.Split(new char[] { '|' })[2];
                if ((columnName == str) && (oldVal == str2))
                {
                    return str3;
                }
            }
            return oldVal;
        }

        /// <summary>
        /// Returns false when the text cannot be used for the column type; getWhereOrHaving then
        /// clears that condition's value box and skips it.
        /// </summary>
        private bool get验证数据结果(Type dataType, string value, string format)
        {
            // int columns are checked with decimal.Parse too, so "3.5" passes for an int column.
            if ((dataType == typeof(decimal)) || (dataType == typeof(int)))
            {
                try
                {
                    decimal.Parse(value);
                }
                catch
                {
                    return false;
                }
            }
            if (dataType == typeof(DateTime))
            {
                try
                {
                    // Time formats need exactly two-digit hh:mm:ss. Any other DateTime format
                    // needs year-month-day with a four-digit year. A value must match its pattern
                    // and then also pass DateTime.Parse, so a month 2, day 30 text matches the
                    // pattern but fails.
                    if ((format == "T") || (format == "HH:mm:ss") || (format == "hh:mm:ss"))
                    {
                        if (!System.Text.RegularExpressions.Regex.IsMatch(value, "^[0-9]{2}:[0-9]{2}:[0-9]{2}$"))
                        {
                            return false;
                        }
                    }
                    else if (!System.Text.RegularExpressions.Regex.IsMatch(value, @"^[0-9]{4}-[0-9]{1,2}-[0-9]{1,2}$"))
                    {
                        return false;
                    }
                    DateTime.Parse(value);
                }
                catch
                {
                    return false;
                }
            }
            // Types other than decimal, int and DateTime are always accepted.
            return true;
        }

        /// <summary>
        /// Word operators are always accepted. Symbolic operators need either a quote character for
        /// the column type or a value that parses as a decimal. Any other operator text, such as an
        /// empty combo box, drops the condition.
        /// </summary>
        private bool fun_检查条件符号(string op, string quote, string value)
        {
            switch (op)
            {
                case "包含":
                case "开头":
                case "等于":
                case "不等于":
                    return true;
                case "=":
                case "<>":
                case ">":
                case ">=":
                case "<":
                case "<=":
                    decimal num;
                    return (quote != "") || decimal.TryParse(value, out num);
                default:
                    return false;
            }
        }

        public string getHaving()
        {
            return this.getWhereOrHaving(true);
        }

        public string getWhere()
        {
            return this.getWhereOrHaving(false);
        }

        /// <summary>
        /// Starts from "1=1" so that each condition can be prefixed with " and ". Walks the
        /// controls from the highest index down: BringToFront puts each new condition at index 0,
        /// so this visits them oldest first. For example, name 包含 x, then an or-separator, then qty
        /// &gt; 3 gives "( 1=1 and name like '%x%' or qty &gt; 3 )".
        /// </summary>
        private string getWhereOrHaving(bool isHaving)
        {
            string str = "1=1";
            string str2 = "";
            string str3 = "";
            string str4 = "";
            for (int i = this.Panel_Conds.Controls.Count - 1; i >= 0; i--)
            {
                MagicCond cond = (MagicCond) this.Panel_Conds.Controls[i];
                if (cond.is_OR)
                {
                    // A run of several separators adds only one " or ", and a condition after an "
                    // or " skips the " and " prefix. A separator before any usable condition adds
                    // nothing, as "1=1 or" would let every row through.
                    if (!str.EndsWith(" or ") && (str != "1=1"))
                    {
                        str = str + " or ";
                    }
                }
                else
                {
                    columnMsg columnMsg = cond.columnMsg;
                    if (isHaving == columnMsg.is_HavingSql)
                    {
                        // A value that fails validation is erased from the condition's box on
                        // screen, and the condition is left out of the result.
                        if (!this.get验证数据结果(columnMsg.data_Type, cond.txt_条件值.Text, columnMsg.format))
                        {
                            cond.txt_条件值.Text = "";
                        }
                        else
                        {
                            str2 = "";
                            // The quote character depends on the type: ' for strings, # for dates,
                            // ' for the time-only formats and nothing for numbers.
                            if (columnMsg.data_Type == typeof(string))
                            {
                                str2 = "'";
                            }
                            if (columnMsg.data_Type == typeof(DateTime))
                            {
                                str2 = "#";
                                if (((columnMsg.format == "T") || (columnMsg.format == "HH:mm:ss")) || (columnMsg.format == "hh:mm:ss"))
                                {
                                    str2 = "'";
                                }
                            }
                            // The SQL name is the column's ToolTipText without a leading
                            // "[HAVING]", or DataPropertyName when that leaves nothing. For
                            // example, "[HAVING]sum(qty)" becomes sum(qty), and the condition goes
                            // only into getHaving.
                            str3 = columnMsg.other_name;
                            if (str3.StartsWith("[HAVING]"))
                            {
                                str3 = str3.Substring("[HAVING]".Length);
                            }
                            str4 = (str3 == "") ? columnMsg.db_name : str3;
                            string str6 = cond.cb_符号.Text;
                            // Value substitution is keyed on the SQL name, not the header or the
                            // grid column name.
                            string str7 = this.fun_检查值转换表(str4, cond.txt_条件值.Text);
                            if (this.fun_检查条件符号(str6, str2, str7))
                            {
                                // Right after an " or " the condition joins without " and ".
                                if (!str.EndsWith(" or "))
                                {
                                    str = str + " and ";
                                }
                                // Single quotes are doubled after substitution, so O'Neil becomes
                                // O''Neil.
                                string str5 = str7.Replace("'", "''");
                                if (str6 == "包含")
                                {
                                    str = str + str4 + " like '%" + str5 + "%'";
                                }
                                else if (str6 == "开头")
                                {
                                    str = str + str4 + " like '" + str5 + "%'";
                                }
                                else if (str6 == "等于")
                                {
                                    // 等于 and 不等于 always quote with ' whatever the column type; the
                                    // symbolic = and <> use the type's quote character instead.
                                    str = str + str4 + " ='" + str5 + "'";
                                }
                                else if (str6 == "不等于")
                                {
                                    str = str + str4 + " <>'" + str5 + "'";
                                }
                                else
                                {
                                    // Symbolic operators use the type's quote character, e.g. qty
                                    // >= 5 for a number or name > 'b' for a string.
                                    str = str + str4 + " " + str6 + " " + str2 + str5 + str2;
                                }
                            }
                        }
                    }
                }
            }
            // Drops a trailing " or " left by a final separator, or by a separator whose following
            // conditions were all skipped.
            if (str.EndsWith(" or "))
            {
                str = str.Substring(0, str.Length - 4);
            }
            // The result is parenthesized so callers can combine it with other terms; with no
            // usable conditions it is "( 1=1 )".
            return ("( " + str + " )");
        }

        /// <summary>
        /// Every column-operator item in menu_Dgv右键菜单 shares 本列查询等于_Click, which reads the operator
        /// from the item text. dgv_CellMouseDown later hides the items that do not suit the clicked
        /// column's type.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.Panel_Conds = new Panel();
            this.panel_Bottom = new Panel();
            this.btn_添加条件 = new ButtonX();
            this.btn_查询 = new ButtonX();
            this.menu_增加条件 = new ContextMenuStrip(this.components);
            this.menu_Dgv右键菜单 = new ContextMenuStrip(this.components);
            this.本列查询包含 = new ToolStripMenuItem();
            this.本列查询等于 = new ToolStripMenuItem();
            this.本列查询开头 = new ToolStripMenuItem();
            this.本列查询不等于 = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.本列查询大于 = new ToolStripMenuItem();
            this.本列查询大于等于 = new ToolStripMenuItem();
            this.本列查询小于 = new ToolStripMenuItem();
            this.本列查询小于等于 = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.加入条件或 = new ToolStripMenuItem();
            this.panel_Right = new Panel();
            this.本列查询等于_数值 = new ToolStripMenuItem();
            this.本列查询不等于_数值 = new ToolStripMenuItem();
            this.panel_Bottom.SuspendLayout();
            this.menu_Dgv右键菜单.SuspendLayout();
            base.SuspendLayout();
            this.Panel_Conds.Dock = DockStyle.Fill;
            this.Panel_Conds.Location = new System.Drawing.Point(0, 0);
            this.Panel_Conds.Name = "Panel_Conds";
            this.Panel_Conds.Size = new System.Drawing.Size(0xd8, 0x57);
            this.Panel_Conds.TabIndex = 1;
            this.Panel_Conds.ControlRemoved += new ControlEventHandler(this.Panel_Conds_ControlRemoved);
            this.panel_Bottom.BackColor = Color.Transparent;
            this.panel_Bottom.Controls.Add(this.btn_添加条件);
            this.panel_Bottom.Controls.Add(this.btn_查询);
            this.panel_Bottom.Dock = DockStyle.Bottom;
            this.panel_Bottom.Location = new System.Drawing.Point(0, 0x57);
            this.panel_Bottom.Name = "panel_Bottom";
            this.panel_Bottom.Size = new System.Drawing.Size(0x10d, 0x18);
            this.panel_Bottom.TabIndex = 2;
            this.btn_添加条件.AccessibleRole = AccessibleRole.PushButton;
            this.btn_添加条件.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_添加条件.Font = new System.Drawing.Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.btn_添加条件.Location = new System.Drawing.Point(5, 1);
            this.btn_添加条件.Name = "btn_添加条件";
            this.btn_添加条件.Size = new System.Drawing.Size(0x38, 20);
            this.btn_添加条件.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.btn_添加条件.TabIndex = 1;
            this.btn_添加条件.Text = "加条件 >";
            this.btn_添加条件.Click += new EventHandler(this.btn_添加条件_Click);
            this.btn_查询.AccessibleRole = AccessibleRole.PushButton;
            this.btn_查询.Anchor = AnchorStyles.Top;
            this.btn_查询.Location = new System.Drawing.Point(0x57, 0);
            this.btn_查询.Name = "btn_查询";
            this.btn_查询.Size = new System.Drawing.Size(0x5f, 0x18);
            this.btn_查询.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.btn_查询.TabIndex = 0;
            this.btn_查询.Text = "查询";
            this.btn_查询.Click += new EventHandler(this.btn_查询_Click);
            this.menu_增加条件.Name = "menu_增加条件";
            this.menu_增加条件.Size = new System.Drawing.Size(0x3d, 4);
            this.menu_Dgv右键菜单.Items.AddRange(new ToolStripItem[] { this.本列查询包含, this.本列查询等于, this.本列查询不等于, this.本列查询开头, this.本列查询等于_数值, this.本列查询不等于_数值, this.toolStripSeparator1, this.本列查询大于, this.本列查询大于等于, this.本列查询小于, this.本列查询小于等于, this.toolStripSeparator2, this.加入条件或 });
            this.menu_Dgv右键菜单.Name = "menu_增加条件";
            this.menu_Dgv右键菜单.Size = new System.Drawing.Size(0xab, 280);
            this.本列查询包含.Name = "本列查询包含";
            this.本列查询包含.Size = new System.Drawing.Size(170, 0x16);
            this.本列查询包含.Text = "本列查询 包含";
            this.本列查询包含.Click += new EventHandler(this.本列查询等于_Click);
            this.本列查询等于.Name = "本列查询等于";
            this.本列查询等于.Size = new System.Drawing.Size(170, 0x16);
            this.本列查询等于.Text = "本列查询 等于";
            this.本列查询等于.Click += new EventHandler(this.本列查询等于_Click);
            this.本列查询开头.Name = "本列查询开头";
            this.本列查询开头.Size = new System.Drawing.Size(170, 0x16);
            this.本列查询开头.Text = "本列查询 开头";
            this.本列查询开头.Click += new EventHandler(this.本列查询等于_Click);
            this.本列查询不等于.Name = "本列查询不等于";
            this.本列查询不等于.Size = new System.Drawing.Size(170, 0x16);
            this.本列查询不等于.Text = "本列查询 不等于";
            this.本列查询不等于.Click += new EventHandler(this.本列查询等于_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(0xa7, 6);
            this.本列查询大于.Name = "本列查询大于";
            this.本列查询大于.Size = new System.Drawing.Size(170, 0x16);
            this.本列查询大于.Text = "本列查询 >";
            this.本列查询大于.Click += new EventHandler(this.本列查询等于_Click);
            this.本列查询大于等于.Name = "本列查询大于等于";
            this.本列查询大于等于.Size = new System.Drawing.Size(170, 0x16);
            this.本列查询大于等于.Text = "本列查询 >=";
            this.本列查询大于等于.Click += new EventHandler(this.本列查询等于_Click);
            this.本列查询小于.Name = "本列查询小于";
            this.本列查询小于.Size = new System.Drawing.Size(170, 0x16);
            this.本列查询小于.Text = "本列查询 <";
            this.本列查询小于.Click += new EventHandler(this.本列查询等于_Click);
            this.本列查询小于等于.Name = "本列查询小于等于";
            this.本列查询小于等于.Size = new System.Drawing.Size(170, 0x16);
            this.本列查询小于等于.Text = "本列查询 <=";
            this.本列查询小于等于.Click += new EventHandler(this.本列查询等于_Click);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(0xa7, 6);
            this.加入条件或.Name = "加入条件或";
            this.加入条件或.Size = new System.Drawing.Size(170, 0x16);
            this.加入条件或.Text = "加入分隔 ---或---";
            this.加入条件或.Click += new EventHandler(this.menu_添加分隔_或_Click);
            this.panel_Right.BackColor = Color.Transparent;
            this.panel_Right.Dock = DockStyle.Right;
            this.panel_Right.Location = new System.Drawing.Point(0xd8, 0);
            this.panel_Right.Name = "panel_Right";
            this.panel_Right.Size = new System.Drawing.Size(0x35, 0x57);
            this.panel_Right.TabIndex = 3;
            this.本列查询等于_数值.Name = "本列查询等于_数值";
            this.本列查询等于_数值.Size = new System.Drawing.Size(170, 0x16);
            this.本列查询等于_数值.Text = "本列查询 =";
            this.本列查询等于_数值.Click += new EventHandler(this.本列查询等于_Click);
            this.本列查询不等于_数值.Name = "本列查询不等于_数值";
            this.本列查询不等于_数值.Size = new System.Drawing.Size(170, 0x16);
            this.本列查询不等于_数值.Text = "本列查询 <>";
            this.本列查询不等于_数值.Click += new EventHandler(this.本列查询等于_Click);
            base.AutoScaleDimensions = new System.Drawing.SizeF(7f, 14f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            base.Controls.Add(this.Panel_Conds);
            base.Controls.Add(this.panel_Right);
            base.Controls.Add(this.panel_Bottom);
            this.Font = new System.Drawing.Font("宋体", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            base.Name = "MagicQuery";
            base.Size = new System.Drawing.Size(0x10d, 0x6f);
            this.panel_Bottom.ResumeLayout(false);
            this.menu_Dgv右键菜单.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        private void magicCond_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in a condition's value box reruns the query; Add_新条件 hooks this only on real
            // conditions, not on separators.
            if (e.KeyChar == '\r')
            {
                this.NewCondQuery_Active();
            }
        }

        private void menu_添加动态条件_Click(object sender, EventArgs e)
        {
            // The item's Tag is the columnMsg built by refresh_Dgv所有列, whose data_Type may have
            // been inferred from the cell format.
            ToolStripMenuItem item = (ToolStripMenuItem) sender;
            this._Frm_新条件.DataType = ((columnMsg) item.Tag).data_Type;
            // The label is the item text after its first space, i.e. the header text after "加条件:",
            // kept whole even if the header itself contains spaces.
            this._Frm_新条件.lb_列名.Text = item.Text.Substring(item.Text.IndexOf(" ") + 1);
            this._Frm_新条件.cb_符号.SelectedIndex = 0;
            this._Frm_新条件.txt_条件值.Text = "";
            this._Frm_新条件.txt_条件值.Select();
            this._Frm_新条件.format = ((columnMsg) item.Tag).format;
            if (this._Frm_新条件.ShowDialog() == DialogResult.OK)
            {
                this.Add_新条件((columnMsg) item.Tag);
            }
        }

        /// <summary>
        /// Adds an or-separator: a MagicCond with is_OR set and an empty columnMsg. It is sized
        /// like the condition label, and no query event is raised.
        /// </summary>
        private void menu_添加分隔_或_Click(object sender, EventArgs e)
        {
            MagicCond item = new MagicCond();
            int left = item.lb_列名.Width;
            item.columnMsg = new columnMsg();
            item.Dock = this._is横向 ? DockStyle.Right : DockStyle.Top;
            item.is_OR = true;
            if (!this._is横向)
            {
                item.lb_列名.Width = left;
            }
            if (this._is横向)
            {
                item.Width = left;
            }
            this.Panel_Conds.Controls.Add(item);
            item.BringToFront();
            // With the first condition in the panel, records the size to which later removals may
            // shrink the control.
            if (this.Panel_Conds.Controls.Count == 1)
            {
                this._原始大小 = base.Size;
            }
            // Grows the control so the new item fits. For example, in the stacked layout an item
            // ending at 110 with a 24-high bottom panel makes Height 110+24+4 = 138.
            if (!this._is横向 && ((item.Top + item.Height) > this.Panel_Conds.Height))
            {
                base.Height = ((item.Top + item.Height) + this.panel_Bottom.Height) + 4;
            }
            else if (this._is横向 && ((item.Left + item.Width) > this.Panel_Conds.Width))
            {
                base.Width = ((item.Left + item.Width) + this.panel_Right.Width) + 4;
            }
        }

        private void NewCondQuery_Active()
        {
            // With no subscribers, nothing happens.
            if (this.MagicQuery查询事件 != null)
            {
                this.MagicQuery查询事件();
            }
        }

        /// <summary>
        /// Rebuilds the add-condition menu from the grid and does nothing if no grid is set.
        /// Columns listed in NoShowColumns, hidden columns and columns whose ToolTipText contains
        /// "(禁止查询)" get no item. The separator and the or-separator item are always appended, even
        /// when no column qualifies.
        /// </summary>
        public void refresh_Dgv所有列()
        {
            if (this._dgv_Using != null)
            {
                this.btn_查询.SubItems.Clear();
                this.menu_增加条件.Items.Clear();
                for (int i = 0; i < this._dgv_Using.ColumnCount; i++)
                {
                    if (this.IsCanEditColumn(this._dgv_Using.Columns[i].Name) && this._dgv_Using.Columns[i].Visible)
                    {
                        columnMsg columnMsg = this.getColumnMsg(this._dgv_Using.Columns[i]);
                        if (!this._dgv_Using.Columns[i].ToolTipText.Contains("(禁止查询)"))
                        {
                            DataGridViewCellStyle defaultCellStyle;
                            // A column without a ValueType gets a type from its format. Formats
                            // containing yyyy, HH, hh or T become DateTime, so "T" and
                            // "yyyy-MM-dd" do. Any other non-empty format, such as "N2", becomes
                            // decimal, and an empty format becomes string.
                            if (columnMsg.data_Type == null)
                            {
                                defaultCellStyle = this._dgv_Using.Columns[i].DefaultCellStyle;
                                if (defaultCellStyle != null)
                                {
                                    if (((defaultCellStyle.Format.Contains("yyyy") || defaultCellStyle.Format.Contains("HH")) || defaultCellStyle.Format.Contains("hh")) || defaultCellStyle.Format.Contains("T"))
                                    {
                                        columnMsg.data_Type = typeof(DateTime);
                                    }
                                    else if (defaultCellStyle.Format.Length > 0)
                                    {
                                        columnMsg.data_Type = typeof(decimal);
                                    }
                                    else
                                    {
                                        columnMsg.data_Type = typeof(string);
                                    }
                                }
                            }
                            ToolStripMenuItem menuItem = new ToolStripMenuItem();
                            menuItem.Name = "MenuItem_" + i.ToString();
                            menuItem.Text = "加条件: " + this._dgv_Using.Columns[i].HeaderText;
                            menuItem.Click += new EventHandler(this.menu_添加动态条件_Click);
                            menuItem.Tag = columnMsg;
                            this.menu_增加条件.Items.Add(menuItem);
                        }
                    }
                }
                ToolStripSeparator item = new ToolStripSeparator();
                this.menu_增加条件.Items.Add(item);
                ToolStripMenuItem item2 = new ToolStripMenuItem();
                item2.Name = "MenuItem_或";
                item2.Text = "加分隔: ---或---";
                item2.Click += new EventHandler(this.menu_添加分隔_或_Click);
                this.menu_增加条件.Items.Add(item2);
            }
        }

        private bool IsCanEditColumn(string columnName)
        {
            // Each comma-separated piece is compared to the grid column's Name, not its header.
            foreach (string str in this._NoShowColumns.Split(new char[] { ',' }))
            {
                if (columnName == str)
                {
                    return false;
                }
            }
            return true;
        }

        private void Add_新条件(columnMsg myCol)
        {
            // Copies the operator, value and label out of the dialog, which must still hold what
            // the user confirmed.
            MagicCond item = new MagicCond();
            item.columnMsg = myCol;
            item.cb_符号.Text = this._Frm_新条件.cb_符号.Text;
            item.txt_条件值.Text = this._Frm_新条件.txt_条件值.Text;
            item.lb_列名.Text = this._Frm_新条件.lb_列名.Text;
            item.Dock = this._is横向 ? DockStyle.Right : DockStyle.Top;
            item.txt_条件值.KeyPress += new KeyPressEventHandler(this.magicCond_KeyPress);
            this.Panel_Conds.Controls.Add(item);
            item.BringToFront();
            if (this.Panel_Conds.Controls.Count == 1)
            {
                this._原始大小 = base.Size;
            }
            // Grows the control only along the layout axis and only when the new item overflows
            // Panel_Conds, using the same arithmetic as menu_添加分隔_或_Click.
            if (!this._is横向)
            {
                if ((item.Top + item.Height) > this.Panel_Conds.Height)
                {
                    base.Height = ((item.Top + item.Height) + this.panel_Bottom.Height) + 4;
                }
            }
            else if ((item.Left + item.Width) > this.Panel_Conds.Width)
            {
                base.Width = ((item.Left + item.Width) + this.panel_Right.Width) + 4;
            }
            this.NewCondQuery_Active();
        }

        /// <summary>
        /// The control shrinks by the removed condition's size, but not below its size before the
        /// first condition, and the query runs again. Clear_条件 therefore triggers this once per
        /// condition.
        /// </summary>
        private void Panel_Conds_ControlRemoved(object sender, ControlEventArgs e)
        {
            if (!this._is横向)
            {
                base.Height = Math.Max(base.Height - e.Control.Height, this._原始大小.Height);
            }
            else
            {
                base.Width = Math.Max(base.Width - e.Control.Width, this._原始大小.Width);
            }
            this.NewCondQuery_Active();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            if (disposing)
            {
                // Also detaches CellMouseDown so that the grid no longer calls into this disposed
                // control.
                this._Frm_新条件.Dispose();
                if (this._dgv_Using != null)
                {
                    this._dgv_Using.CellMouseDown -= new DataGridViewCellMouseEventHandler(this.dgv_CellMouseDown);
                }
            }
            base.Dispose(disposing);
        }

        private void dgv_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // When the right-click menu is switched off the handler does nothing, and the grid
            // keeps the null menu set by is显示鼠标右键菜单.
            if (((this._dgv_Using != null) && (this._dgv_Using.CurrentCell != null)) && this.is显示鼠标右键菜单)
            {
                // While this control is hidden, the grid loses the menu, so a right-click there
                // shows nothing.
                if (!this.Visible)
                {
                    this._dgv_Using.ContextMenuStrip = null;
                    return;
                }
                this._dgv_Using.ContextMenuStrip = this.menu_Dgv右键菜单;
                // Only a right-click on a data cell, not a header, makes the cell current and
                // stores its position for 本列查询等于_Click.
                if (((e.Button == MouseButtons.Right) && (e.RowIndex >= 0)) && (e.ColumnIndex >= 0))
                {
                    this._dgv_Using.Rows[e.RowIndex].Selected = true;
                    this._dgv_Using.CurrentCell = this._dgv_Using.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    this._Frm_新条件._iDgv当前行 = e.RowIndex;
                    this._Frm_新条件._iDgv当前列 = e.ColumnIndex;
                    // String columns offer 包含, 开头, 等于 and 不等于; all other types, including a null
                    // ValueType, offer =, <>, >, >=, < and <=.
                    bool flag = this._dgv_Using.Columns[e.ColumnIndex].ValueType == typeof(string);
                    this.本列查询大于.Visible = !flag;
                    this.本列查询大于等于.Visible = !flag;
                    this.本列查询小于.Visible = !flag;
                    this.本列查询小于等于.Visible = !flag;
                    this.本列查询开头.Visible = flag;
                    this.本列查询包含.Visible = flag;
                    this.toolStripSeparator2.Visible = !flag;
                    this.本列查询不等于_数值.Visible = !flag;
                    this.本列查询等于_数值.Visible = !flag;
                    this.本列查询等于.Visible = flag;
                    this.本列查询不等于.Visible = flag;
                }
            }
        }

        /// <summary>
        /// Shared by all column-operator items; the operator is the item text after its first
        /// space, so "本列查询 &gt;=" gives "&gt;=". It works on the row and column stored by the last
        /// right-click, and does nothing if that cell's value is null.
        /// </summary>
        private void 本列查询等于_Click(object sender, EventArgs e)
        {
            if ((this._dgv_Using != null) && (this._dgv_Using.CurrentCell != null))
            {
                string text = ((ToolStripMenuItem) sender).Text;
                int index = this._Frm_新条件._iDgv当前行;
                int num2 = this._Frm_新条件._iDgv当前列;
                if (this._dgv_Using.Columns[num2].ToolTipText.Contains("(禁止查询)"))
                {
                    string str2 = (this._dgv_Using.Columns[num2].HeaderText == "") ? "该" : this._dgv_Using.Columns[num2].HeaderText;
                    MessageBox.Show(str2 + "列不能作为查询条件使用");
                }
                else if (this._dgv_Using.Rows[index].Cells[num2].Value != null)
                {
                    // Here the type comes straight from the column's ValueType, without the format
                    // inference of refresh_Dgv所有列.
                    this._Frm_新条件.DataType = this._dgv_Using.Columns[num2].ValueType;
                    this._Frm_新条件.cb_符号.Text = text.Substring(text.IndexOf(" ") + 1);
                    this._Frm_新条件.lb_列名.Text = this._dgv_Using.Columns[num2].HeaderText;
                    this._Frm_新条件.txt_dgv列名.Text = this._dgv_Using.Columns[num2].Name;
                    this._Frm_新条件.format = this._dgv_Using.Columns[num2].DefaultCellStyle.Format;
                    if (this._dgv_Using.Rows[index].Cells[num2].Value != null)
                    {
                        string str3 = this._dgv_Using.Rows[index].Cells[num2].Value.ToString();
                        // Decimal cells are shown in the column's format so the value matches what
                        // the grid displays, without group separators, which the SQL can't take.
                        if ((this._Frm_新条件.DataType == typeof(decimal)) && (this._Frm_新条件.format != ""))
                        {
                            str3 = Frame.DataType.decimal_from_obj(str3).ToString(this._Frm_新条件.format).Replace(System.Globalization.NumberFormatInfo.CurrentInfo.NumberGroupSeparator, "");
                        }
                        // For example, a decimal 1234.5 with format N2, where ',' is the group
                        // separator, becomes 1234.50.
                        this._Frm_新条件.txt_条件值.Text = str3;
                    }
                    else
                    {
                        this._Frm_新条件.txt_条件值.Text = "";
                    }
                    if (this._Frm_新条件.DataType == typeof(DateTime))
                    {
                        try
                        {
                            // Dates are shown as yyyy-MM-dd, and the time-only formats that
                            // get验证数据结果 checks as times switch to HH:mm:ss. These are the two
                            // shapes it accepts. If the cast fails, the ToString text is kept.
                            string str4 = "yyyy-MM-dd";
                            if ((this._Frm_新条件.format == "T") || (this._Frm_新条件.format == "HH:mm:ss") || (this._Frm_新条件.format == "hh:mm:ss"))
                            {
                                str4 = "HH:mm:ss";
                            }
                            this._Frm_新条件.txt_条件值.Text = ((DateTime) this._dgv_Using.Rows[index].Cells[num2].Value).ToString(str4);
                        }
                        catch
                        {
                        }
                    }
                    this._Frm_新条件.txt_条件值.SelectAll();
                    this._Frm_新条件.txt_条件值.Select();
                    if (this._Frm_新条件.ShowDialog() == DialogResult.OK)
                    {
                        // The condition's columnMsg is rebuilt from the column, while the operator
                        // and value are whatever the user left in the dialog.
                        columnMsg myCol = this.getColumnMsg(this._dgv_Using.Columns[num2]);
                        this.Add_新条件(myCol);
                    }
                }
            }
        }

        /// <summary>
        /// Fills every field of the struct. other_name keeps the whole ToolTipText, including any
        /// "[HAVING]" prefix, which getWhereOrHaving strips.
        /// </summary>
        private columnMsg getColumnMsg(DataGridViewColumn dgvCol)
        {
            columnMsg msg;
            msg.db_name = dgvCol.DataPropertyName;
            msg.show_name = dgvCol.HeaderText;
            msg.other_name = dgvCol.ToolTipText;
            msg.is_HavingSql = dgvCol.ToolTipText.StartsWith("[HAVING]");
            msg.data_Type = dgvCol.ValueType;
            msg.format = dgvCol.DefaultCellStyle.Format;
            return msg;
        }

        private void btn_添加条件_Click(object sender, EventArgs e)
        {
            // Opens the add-condition menu beside the button's right edge.
            this.menu_增加条件.Show(this.btn_添加条件, this.btn_添加条件.Width, 0);
        }

        private void btn_查询_Click(object sender, EventArgs e)
        {
            this.NewCondQuery_Active();
        }

        /// <summary>
        /// The event carries no data; handlers read the filter through getWhere or getHaving.
        /// </summary>
        public delegate void NewCondQueryHanlder();
    }
}
