/*
 * Drives the WinForms controls of the Common library end to end. Each test hosts controls in a
 * shown form, seeds database tables through Db where needed, and acts on the controls by clicking
 * named buttons or by raising their protected On* handlers through reflection. Dialogs the
 * controls open are answered by handlers registered with Ui.When, so a registration must come
 * before the click that shows its dialog. Private fields are read with Field to check menus,
 * labels and tooltip text. global_Set.iShopID and the operator rights are static, so they are
 * saved and restored in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Frame;
using Parameters;
using Xunit;
using E = Common.EnumContentType;

namespace Common.Tests
{
    /// <summary>Jobs 19-27: the controls, hosted in a shown form; hover, clicks and keys go through the events they hook.</summary>
    public class ControlTests
    {
        private static Form Host(params Control[] cs)
        {
            // Showing the form and pumping pending messages once gives the controls handles and
            // processed layout before the test acts on them.
            Form f = new Form();
            f.Controls.AddRange(cs);
            f.Show();
            Application.DoEvents();
            return f;
        }

        /// <summary>Calls the protected On* method, as the framework does on the user's action.</summary>
        private static void Raise(object o, string on, EventArgs e)
        {
            // The overload is found by name and by the runtime type of e. If there is no match,
            // GetMethod returns null and the Invoke call throws.
            o.GetType().GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(o, new object[] { e });
        }

        private static T Field<T>(object o, string name)
        {
            // Public and non-public instance fields are both searched, so a field of either kind
            // can be read.
            const BindingFlags all = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
            Type t = o.GetType();
            while (t.GetField(name, all) == null) t = t.BaseType;
            return (T)t.GetField(name, all).GetValue(o);
        }

        /// <summary>Answers the next message box (a form under Mono) with OK and counts it.</summary>
        private static void Ok(int[] boxes)
        {
            // The count lives in a one-element array so the lambda can raise it and the caller can
            // read it afterwards. Callers call Ok before each action that is expected to show a
            // box.
            Ui.When(f => f.GetType().Name == "MessageBoxForm", f => { boxes[0]++; f.DialogResult = DialogResult.OK; });
        }

        private static string Shown(ComboBox cb)
        {
            // GetItemText yields each item's display text, and the texts are joined with '|'. An
            // empty item shows as nothing between separators, as in the expected "|双|件".
            return string.Join("|", cb.Items.Cast<object>().Select(cb.GetItemText));
        }

        private static MyComboBox Box(Form host, E type, string option = "", int shop = 0, bool space = false, bool owing = false)
        {
            // The flags are set in the initializer, and ContentType is assigned last. The tests
            // expect the items to be there right after ContentType is set, and that fill uses
            // option and shopID.
            MyComboBox cb = new MyComboBox { Add_Space = space, add_全额欠款 = owing };
            host.Controls.Add(cb);
            cb.option = option;
            cb.shopID = shop;
            cb.ContentType = type;
            return cb;
        }

        // 19
        private static void Cond(Form host, string button, string link, string name, string code, string value, Action<Form> look = null)
        {
            // A null link or name leaves that box as the dialog shows it. look sees the dialog
            // before anything in it is changed.
            Ui.When<FrmD_BuildCondition>(d =>
            {
                if (look != null) look(d);
                if (link != null) Ui.Find<ComboBox>(d, "cb_连接").SelectedItem = link;
                if (name != null) Ui.Find<ComboBox>(d, "cb_列名").SelectedItem = name;
                Ui.Find<ComboBox>(d, "cb_比较符").SelectedItem = code;
                Ui.Find<TextBox>(d, "txt_值").Text = value;
                Ui.Click(d, "btn_Ok");
            });
            Ui.Click(host, button);
        }

        [Fact]
        public void ConditionBuilder_adds_modifies_and_deletes_conditions_and_builds_the_string()
        {
            DataGridView g = new DataGridView();
            foreach (string c in new[] { "名称", "数量", "日期" })
                g.Columns.Add(new DataGridViewTextBoxColumn { Name = "col_" + c, DataPropertyName = c });
            ConditionBuilder cb = new ConditionBuilder { 数据列表 = g };
            Form host = Host(cb, g);
            // The value a'=b checks that the quote is doubled inside the like pattern.
            Cond(host, "btn_New", null, "col_名称", "包含", "a'=b");
            Cond(host, "btn_New", "或（联合）", "col_数量", ">=", "5");
            Cond(host, "btn_New", "并且", "col_日期", "<", "2024-01-31");
            // The 或（联合） link puts the first two conditions in parentheses, and 并且 joins the third
            // outside them.
            Assert.Equal("(名称 like '%a''=b%' or 数量 >= '5') and 日期 < '2024-01-31'", cb.条件字符串);

            ListBox list = Ui.Find<ListBox>(cb, "list_Condition");
            list.SelectedIndex = 2;
            string shown = null;
            // List items alternate condition and link, so index 2 is the 数量 condition. The dialog
            // opens filled with it, and changing the link to plain 或 removes the parentheses from
            // the expected string.
            Cond(host, "btn_Modify", "或", null, "<>", "7",
                d => shown = string.Join("|", new[] { "cb_连接", "cb_列名", "cb_比较符", "txt_值" }.Select(n => Ui.Find<Control>(d, n).Text)));
            Assert.Equal("或（联合）|col_数量|>=|5", shown);
            Assert.Equal("名称 like '%a''=b%' or 数量 <> '7' and 日期 < '2024-01-31'", cb.条件字符串);

            // Deleting the first condition (after confirming) takes the link after it too.
            list.SelectedIndex = 0;
            int[] boxes = { 0 };
            Ok(boxes);
            Ui.Click(host, "btn_Delete");
            // The list shows column names and raw values, while the built string uses data
            // property names and quoted values.
            Assert.Equal(new object[] { "col_数量 <> 7", "并且", "col_日期 < 2024-01-31" }, list.Items.Cast<object>().ToArray());
            Assert.Equal("数量 <> '7' and 日期 < '2024-01-31'", cb.条件字符串);
            host.Close();
        }

        // 20
        private static void Col(DataGridView g, string name, Type type, string format = "", string tip = "")
        {
            // Name, DataPropertyName and HeaderText all take the column name. The tests use the
            // tooltip as a marker, such as "[HAVING]expr" or "(禁止查询)".
            DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn { Name = name, DataPropertyName = name, HeaderText = name, ValueType = type, ToolTipText = tip };
            c.DefaultCellStyle.Format = format;
            g.Columns.Add(c);
        }

        /// <summary>
        /// The text of the separator item, which is the last entry of the add-condition menu.
        /// </summary>
        private const string Or = "加分隔: ---或---";

        /// <summary>The item of the add-condition menu or of the grid's right-click menu.</summary>
        private static ToolStripItem Item(MagicQuery mq, string text)
        {
            // Items of both menus are searched, and the first exact text match is taken. First
            // throws if there is none.
            return new[] { "menu_增加条件", "menu_Dgv右键菜单" }.SelectMany(m => Field<ContextMenuStrip>(mq, m).Items.Cast<ToolStripItem>()).First(i => i.Text == text);
        }

        /// <summary>Clicks the menu item and answers Frm_添加条件; null leaves the operator / value as shown.</summary>
        private static void Add(MagicQuery mq, string item, string op, string value, Action<Frm_添加条件> look = null)
        {
            Ui.When<Frm_添加条件>(f =>
            {
                if (look != null) look(f);
                if (op != null) f.cb_符号.Text = op;
                if (value != null) f.txt_条件值.Text = value;
                Ui.Click(f, "btn_Ok");
            });
            // The dialog handler is registered before the click that opens Frm_添加条件.
            Item(mq, item).PerformClick();
        }

        private static void RightClick(DataGridView g, int col)
        {
            g.CurrentCell = g.Rows[0].Cells[col];
            // The current cell is set first. A right-button mouse-down on row 0 of that column
            // then makes the grid's "本列查询" items act on this column.
            Raise(g, "OnCellMouseDown", new DataGridViewCellMouseEventArgs(col, 0, 2, 2, new MouseEventArgs(MouseButtons.Right, 1, 2, 2, 0)));
        }

        private static MagicQuery Query(DataGridView g)
        {
            // 编号 is listed in NoShowColumns, so it gets no add-condition item (see the menu
            // asserted in the next test).
            MagicQuery mq = new MagicQuery { NoShowColumns = "编号" };
            // The grid is hosted before dgv_Using is assigned and the column list is refreshed.
            Host(g, mq);
            mq.dgv_Using = g;
            mq.refresh_Dgv所有列();
            return mq;
        }

        [Fact]
        public void MagicQuery_builds_where_and_having_from_the_grid_and_raises_the_query()
        {
            DataGridView g = new DataGridView { AllowUserToAddRows = false };
            Col(g, "名称", typeof(string));
            // The N2 format makes 1234.5 appear as 1234.50, both in the dialog and in the where
            // string.
            Col(g, "数量", typeof(decimal), "N2");
            Col(g, "日期", typeof(DateTime), "yyyy-MM-dd HH:mm");
            // The [HAVING] tooltip moves this column's condition into getHaving, with sum(金额) in
            // place of the column name.
            Col(g, "金额", typeof(decimal), "", "[HAVING]sum(金额)");
            g.Rows.Add("a'b", 1234.5m, new DateTime(2024, 1, 5), 100m);
            MagicQuery mq = Query(g);
            int queries = 0;
            mq.MagicQuery查询事件 += () => queries++;
            Add(mq, "加条件: 名称", null, "a'b");
            // The separator placed after the first condition makes the next one join with or.
            Item(mq, Or).PerformClick();
            string seen = null;
            RightClick(g, 1);
            // With op and value null, the dialog's prefilled text is kept, and look records it.
            Add(mq, "本列查询 >=", null, null, f => seen = f.lb_列名.Text + "|" + f.cb_符号.Text + "|" + f.txt_条件值.Text);
            Assert.Equal("数量|>=|1234.50", seen);
            RightClick(g, 2);
            Add(mq, "本列查询 =", null, null, f => seen = f.txt_条件值.Text);
            // The date value is prefilled as date only, even though the column format includes
            // HH:mm.
            Assert.Equal("2024-01-05", seen);
            RightClick(g, 3);
            Add(mq, "本列查询 >", null, "50");

            string where = mq.getWhere();
            // The string is quoted with its quote doubled inside like, the decimal is left
            // unquoted, and the date is wrapped in #.
            Assert.Equal("( 1=1 and 名称 like '%a''b%' or 数量 >= 1234.50 and 日期 = #2024-01-05# )", where);
            // An "or" separator before any HAVING condition adds nothing there.
            Assert.Equal("( 1=1 and sum(金额) > 50 )", mq.getHaving());
            // Each of the four accepted conditions raised the query event once.
            Assert.Equal(4, queries);
            // On the database: the a'b row, and the row of that day with 数量 >= 1234.50.
            Assert.Equal(2, Db.Table("select count(*) from (values ('a''b', 1, date '2024-03-01'), ('x', 1300, date '2024-01-05'), " +
                "('y', 1300, date '2024-01-06'), ('z', 2, date '2024-01-05')) t(名称, 数量, 日期) where " + where).Rows[0][0]);

            // Enter in the first condition's value box and the 查询 button each raise one more
            // query: 4 + 2 = 6.
            Raise(((MagicCond)mq.Panel_Conds.Controls[0]).txt_条件值, "OnKeyPress", new KeyPressEventArgs('\r'));
            mq.btn_查询.PerformClick();
            Assert.Equal(6, queries);
            mq.FindForm().Close();
        }

        [Fact]
        public void MagicQuery_quotes_converts_and_drops_values_and_Frm_添加条件_refuses_bad_input()
        {
            DataGridView g = new DataGridView { AllowUserToAddRows = false };
            Col(g, "名称", typeof(string));
            Col(g, "数量", typeof(int));
            Col(g, "时间", typeof(DateTime), "T");
            Col(g, "状态", typeof(string));
            Col(g, "备注", typeof(string), "", "(禁止查询)");
            Col(g, "编号", typeof(string));
            Col(g, "折扣", typeof(double));
            g.Rows.Add("n", 1, DateTime.Now, "s", "r", "b", 0.5);
            MagicQuery mq = Query(g);
            // The starting height is kept to check that Clear_条件 restores it.
            int height = mq.Height;
            // The shown value 是 of 状态 maps to the stored 1, as 状态 ='1' in the where shows.
            mq.Add_列值转换("状态", "是", "1");
            int queries = 0;
            mq.MagicQuery查询事件 += () => queries++;
            // 编号 (NoShowColumns) and 备注 (禁止查询 tooltip) are absent. A blank separator item and the
            // Or item follow the columns.
            Assert.Equal(new[] { "加条件: 名称", "加条件: 数量", "加条件: 时间", "加条件: 状态", "加条件: 折扣", "", Or },
                Field<ContextMenuStrip>(mq, "menu_增加条件").Items.Cast<ToolStripItem>().Select(i => i.Text));

            Add(mq, "加条件: 名称", "开头", "x");
            Add(mq, "加条件: 名称", "不等于", "y");
            Item(mq, Or).PerformClick();
            // Two separators in a row still give only one or in the where.
            Item(mq, Or).PerformClick();
            // A bad number or a time without seconds gets a message and the dialog stays open.
            int[] boxes = { 0 };
            bool open = true;
            // refuse builds a look that puts in bad text, arms a box answer and clicks OK. It then
            // records whether the dialog stayed visible and restores the good text, so that Add's
            // own OK succeeds.
            Func<string, Action<Frm_添加条件>> refuse = bad => f =>
            {
                string good = f.txt_条件值.Text;
                f.txt_条件值.Text = bad;
                Ok(boxes);
                Ui.Click(f, "btn_Ok");
                open &= f.Visible;
                f.txt_条件值.Text = good;
            };
            Add(mq, "加条件: 数量", "<=", "3", refuse("abc"));
            Add(mq, "加条件: 时间", ">", "10:00:00", refuse("10:00"));
            Add(mq, "加条件: 状态", "等于", "是");
            // An empty value is refused for the double column.
            Add(mq, "加条件: 折扣", "<", "0.8", refuse(""));
            Item(mq, Or).PerformClick();
            // 备注 carries the (禁止查询) marker, so its right-click item shows a box instead of a
            // dialog. That box and the three refusals make four boxes.
            RightClick(g, 4);
            Ok(boxes);
            Item(mq, "本列查询 等于").PerformClick();
            Assert.True(open);
            Assert.Equal(4, boxes[0]);
            // Six conditions were accepted: two on 名称, then 数量, 时间, 状态 and 折扣.
            Assert.Equal(6, queries);
            // 开头 becomes like 'x%', and 不等于 becomes <>'y' with no space. The int is unquoted and
            // the time is quoted.
            Assert.Equal("( 1=1 and 名称 like 'x%' and 名称 <>'y' or 数量 <= 3 and 时间 > '10:00:00' and 状态 ='1' and 折扣 < 0.8 )", mq.getWhere());

            // A value that no longer fits its column is cleared and left out.
            MagicCond[] conds = mq.Panel_Conds.Controls.Cast<MagicCond>().ToArray();
            MagicCond 数量 = conds.First(c => c.lb_列名.Text == "数量");
            数量.txt_条件值.Text = "abc";
            Assert.Equal("( 1=1 and 名称 like 'x%' and 名称 <>'y' or 时间 > '10:00:00' and 状态 ='1' and 折扣 < 0.8 )", mq.getWhere());
            Assert.Equal("", 数量.txt_条件值.Text);
            // A press on the left edge of a condition's label removes it and queries again.
            Raise(conds.First(c => c.cb_符号.Text == "不等于").lb_列名, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            // The removal raised a seventh query.
            Assert.Equal(7, queries);
            Assert.Equal("( 1=1 and 名称 like 'x%' or 时间 > '10:00:00' and 状态 ='1' and 折扣 < 0.8 )", mq.getWhere());
            mq.Clear_条件();
            // Clearing the conditions brings the control back to its starting height.
            Assert.Equal(height, mq.Height);
            mq.FindForm().Close();
        }

        // 21
        [Fact]
        public void MyComboBox_fills_each_content_type_from_the_database_with_its_options()
        {
            // Every table the content types read is emptied first, so the expected item lists are
            // exact.
            Db.Clean("doc_small_items", "doc_SizeGroup", "doc_ColorGroup", "doc_Supplier", "doc_Customer", "doc_CustomerType", "sys_Operator",
                "doc_Finance_ZiChan", "doc_Color", "doc_Size", "doc_Lib", "doc_Shop", "doc_Employee", "sys_ComputerLogin");
            Db.Exec(@"insert into doc_small_items (类别, 名称, 序号) values ('单位', '件', 2), ('单位', '双', 1), ('品牌', 'X', 1);
insert into doc_SizeGroup (尺码组名称) values ('鞋码'); insert into doc_ColorGroup (颜色组名称) values ('常用色');
insert into doc_Supplier (名称) values ('供甲'), ('供乙'); insert into doc_Customer (顾客名称) values ('顾甲');
insert into doc_CustomerType (类型名称) values ('VIP'); insert into sys_Operator (姓名) values ('管理员');
insert into doc_Finance_ZiChan (名称, 收付类型) values ('现金', '收付'), ('应付', '付款'), ('银行', '收款');
insert into doc_Color (颜色, 颜色编码, 序号) values ('红', 'R', 2), ('蓝', 'B', 1); insert into doc_Size (尺码, 尺码编码, 序号) values ('M', '2', 2), ('S', '1', 1);
insert into sys_ComputerLogin (本机号) values ('PC1'), ('PC2')");
            int a = Db.Id("insert into doc_Shop (名称) values ('A店') returning 门店ID");
            int b = Db.Id("insert into doc_Shop (名称) values ('B店') returning 门店ID");
            Db.Exec("insert into doc_Lib (仓库名称, 门店ID, 序号, 是否停用) values ('仓1', @p0, 2, 0), ('仓2', @p0, 1, 0), ('停用', @p0, 3, 1), ('仓3', @p1, 1, 0);" +
                "insert into doc_Employee (姓名, 门店ID, 销售管理权) values ('张', @p0, 1), ('李', @p0, 0), ('王', @p1, 1)", a, b);
            Form host = Host();
            // The shop ID is static and is restored in finally. Libs and Employee are expected to
            // list only shop a's rows.
            int shop = global_Set.iShopID;
            try
            {
                global_Set.iShopID = a;
                // Add_Space puts an empty first item. Items follow 序号, so 双 comes before 件.
                Assert.Equal("|双|件", Shown(Box(host, E.SmallDoc, "单位", space: true)));
                // With add_全额欠款 also set, (全额欠款) takes the empty item's place.
                Assert.Equal("(全额欠款)|双|件", Shown(Box(host, E.SmallDoc, "单位", space: true, owing: true)));
                // For size groups, the space flag gives a (全部尺码) item.
                Assert.Equal("(全部尺码)|鞋码", Shown(Box(host, E.SizeGroup, space: true)));
                Assert.Equal("常用色", Shown(Box(host, E.ColorGroup)));
                Assert.Equal("供甲|供乙", Shown(Box(host, E.Supplier)));
                Assert.Equal("顾甲", Shown(Box(host, E.Customer)));
                Assert.Equal("VIP", Shown(Box(host, E.CustomerType)));
                Assert.Equal("管理员", Shown(Box(host, E.sys_operator)));
                // Option 收款 keeps the 收款 and 收付 items and leaves out the 付款 one.
                Assert.Equal("现金|银行", Shown(Box(host, E.FinanceItem, "收款")));
                MyComboBox colour = Box(host, E.Color);
                colour.SelectedIndex = 1;
                // Colours follow 序号. The SelectedValue of 红 is its code, R.
                Assert.Equal("蓝|红 R", Shown(colour) + " " + colour.SelectedValue);
                Assert.Equal("S|M", Shown(Box(host, E.size)));
                // Only shop a's active stores are listed, in 序号 order, with (全部仓库) added last.
                Assert.Equal("仓2|仓1|(全部仓库)", Shown(Box(host, E.Libs, "包含(全部仓库)选项", a)));
                Assert.Equal("(全部门店)|A店|B店", Shown(Box(host, E.Shop, "全部门店")));
                MyComboBox staff = Box(host, E.Employee, "业务员", space: true);
                // Option 业务员 lists only shop a's employees with 销售管理权 1, after the empty item. The
                // expected selected value is -1.
                Assert.Equal("|张 -1", Shown(staff) + " " + staff.SelectedValue);
                Assert.Equal("全部|PC1|PC2", Shown(Box(host, E.ComputerLogin, "全部")));
            }
            finally
            {
                global_Set.iShopID = shop;
                host.Close();
            }
        }

        [Fact]
        public void MyComboBox_Enter_and_arrows_move_the_focus_unless_turned_off()
        {
            // The TabIndex order is before, cb, after. after's text has three characters, so a
            // SelectionLength of 3 shows that all of it is selected when focus arrives.
            TextBox before = new TextBox { Text = "x" }, after = new TextBox { Text = "abc", TabIndex = 2 };
            MyComboBox cb = new MyComboBox { TabIndex = 1 };
            cb.Items.AddRange(new object[] { "a", "b" });
            Form host = Host(before, cb, after);
            cb.SelectedIndex = 0;
            // The combo is focused before each key so that every press starts from it. The form's
            // active control is returned.
            Func<Keys, Control> press = k => { cb.Select(); Raise(cb, "OnKeyDown", new KeyEventArgs(k)); return host.ActiveControl; };
            Assert.Same(after, press(Keys.Enter));
            Assert.Equal(3, after.SelectionLength);
            Assert.Same(before, press(Keys.Up));
            Assert.Same(after, press(Keys.Down));
            // Moving focus with the arrows leaves the combo's selection unchanged.
            Assert.Equal(0, cb.SelectedIndex);
            cb.allowEnter = cb.allowUp = false;
            // With allowEnter and allowUp off, focus stays on the combo.
            Assert.Same(cb, press(Keys.Enter));
            Assert.Same(cb, press(Keys.Up));
            host.Close();
        }

        // 22
        [Fact]
        public void Labels_show_the_value_and_put_an_editor_over_it_on_hover()
        {
            Db.Clean("doc_Shop");
            Db.Exec("insert into doc_Shop (名称) values ('A店')");
            int b = Db.Id("insert into doc_Shop (名称) values ('B店') returning 门店ID");
            // isSetComboxDefaultIndex selects the first shop, so the label starts at A店.
            MyComboxLabel cl = new MyComboxLabel { isSetComboxDefaultIndex = true, comboxContentType = E.Shop };
            MyTextBoxLine tl = new MyTextBoxLine { Top = 30 };
            MyDateTimeInput di = new MyDateTimeInput { Top = 60 };
            Form host = Host(cl, tl, di);
            Control label = Field<Control>(cl, "txtBox");
            MyComboBox cb = cl.getMyComBox();
            Assert.Equal("A店", label.Text);
            Raise(label, "OnMouseEnter", EventArgs.Empty);
            cb.DroppedDown = true;
            // While the list is dropped down, leaving the combo does not hide it.
            Raise(cb, "OnMouseLeave", EventArgs.Empty);
            Assert.True(cb.Visible);
            cb.SelectedIndex = 1;
            // Choosing an item hides the combo, updates the label and makes getSelectValue return
            // shop b's ID.
            Assert.Equal("False|B店|" + b, cb.Visible + "|" + label.Text + "|" + cl.getSelectValue());
            cl.isReadState = true;
            // In read state, hovering shows no editor.
            Raise(label, "OnMouseEnter", EventArgs.Empty);
            Assert.False(cb.Visible);

            label = Field<Control>(tl, "label");
            TextBox box = Field<TextBox>(tl, "txtBox");
            Raise(label, "OnMouseEnter", EventArgs.Empty);
            Assert.True(box.Visible);
            box.Text = "AbC";
            Raise(box, "OnMouseLeave", EventArgs.Empty);
            // The typed "AbC" comes back lowercased in both the label and getText.
            Assert.Equal("False|abc|abc", box.Visible + "|" + label.Text + "|" + tl.getText());

            label = Field<Control>(di, "txt_日期");
            var picker = Field<DevComponents.Editors.DateTimeAdv.DateTimeInput>(di, "dtp_日期");
            di.setDateTime(new DateTime(2024, 3, 5));
            // The label shows the date with spaced dashes, while getDateTime returns the plain
            // value.
            Assert.Equal("2024 - 03 - 05", label.Text);
            Raise(label, "OnMouseEnter", EventArgs.Empty);
            Assert.True(picker.Visible);
            picker.Value = new DateTime(2024, 4, 1);
            Raise(picker, "OnMouseLeave", EventArgs.Empty);
            Assert.Equal("False|2024 - 04 - 01|2024-04-01", picker.Visible + "|" + label.Text + "|" + di.getDateTime().ToString("yyyy-MM-dd"));
            host.Close();
        }

        // 23
        [Fact]
        public void MyChooseSupplier_chooses_by_pinyin_code_and_sets_the_balloon_text()
        {
            Db.Clean("doc_Supplier");
            Db.Exec("insert into doc_Supplier (名称, 拼音码, 供应商分类, 地址, 联系人, 联系电话, 应付额, 供应商备注) values " +
                "('张三鞋业', 'zsxy', '鞋类', '北京路1号', '张三', '138', 1234.5, '老客户'), ('李四服饰', 'lsfs', '', '', '', '', 0, '')");
            MyChooseSupplier ch = new MyChooseSupplier();
            Form host = Host(ch);
            TextBox ime = Field<TextBox>(ch, "txt_供应商IME");
            Control label = Field<Control>(ch, "txt_供应商");
            // With no supplier matching the code, OK is refused; cancelling keeps none and selects the code to retype.
            ime.Text = "zz";
            bool open = false;
            // After the refused OK, visibility is recorded before Cancel closes the dialog.
            Ui.When<FrmD_ChooseSupplier>(d => { Ui.Click(d, "btn_Ok"); open = d.Visible; Ui.Click(d, "btn_Cancel"); });
            Ui.Click(host, "btn_供应商");
            Assert.True(open);
            Assert.Null(ch.getSupplier());
            // SelectionLength 2 is the whole code "zz", selected to be typed again.
            Assert.Equal(2, ime.SelectionLength);

            ime.Text = "zs";
            int rows = -1;
            // The pinyin code zs filters the grid down to one supplier.
            Ui.When<FrmD_ChooseSupplier>(d => { rows = Ui.Find<DataGridView>(d, "dgv_供应商").Rows.Count; Ui.Click(d, "btn_Ok"); });
            Ui.Click(host, "btn_供应商");
            Assert.Equal(1, rows);
            // The label takes the supplier's name, and the IME box takes its pinyin code.
            Assert.Equal("张三鞋业|张三鞋业|zsxy", ch.getSupplier().名称 + "|" + label.Text + "|" + ime.Text);
            // The balloon text is kept in a private dictionary keyed by the control it belongs to.
            var texts = Field<Dictionary<Control, string>>(Field<object>(ch, "balloonTip_供应商"), "texts");
            // Captions are padded to one width, 应付额 gets two decimals, and each line ends with
            // CRLF.
            Assert.Equal("供应商名称：张三鞋业\r\n供应商分类：鞋类\r\n地址：      北京路1号\r\n联系人：    张三\r\n联系电话：  138\r\n" +
                "应付额：    1234.50\r\n备注：      老客户\r\n", texts[label]);
            host.Close();
        }

        // 24
        [Fact]
        public void ShopButton_menu_sets_the_shop_condition_and_needs_the_right()
        {
            Db.Clean("doc_Shop", "sys_Right");
            int big = Db.Id("insert into doc_Shop (名称) values ('旗舰店总部') returning 门店ID");
            Db.Exec("insert into doc_Shop (名称) values ('B店')");
            int shop = global_Set.iShopID;
            Form host = null;
            try
            {
                // With iShopID set to 7, picking 本店 yields the condition 7.
                global_Set.iShopID = 7;
                // This button is built before the 店铺更改 right is granted, and btn after it. Only
                // btn is expected to be visible.
                ShopButton hidden = new ShopButton(new Container());
                Db.Exec("insert into sys_Right (操作员ID, 权限组, 权限名称) values (1, '系统', '店铺更改')");
                biz_Right.os_NowOperatorRights = biz_Right.Query_osByCond("操作员ID=1");
                ShopButton btn = new ShopButton(new Container()) { Top = 30 };
                host = Host(hidden, btn);
                Assert.False(hidden.Visible);
                Assert.True(btn.Visible);

                int clicks = 0;
                btn.afterclick += () => clicks++;
                btn.PerformClick();
                ContextMenuStrip menu = Field<ContextMenuStrip>(btn, "ShopMenu");
                // The menu lists 本店, 所有店, a separator, then the shops in table order.
                Assert.Equal(new[] { "本店", "所有店", "", "旗舰店总部", "B店" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
                Func<int, string> pick = i =>
                {
                    Raise(menu, "OnItemClicked", new ToolStripItemClickedEventArgs(menu.Items[i]));
                    return btn.GetStrcond + "|" + btn.Text + "|" + btn.Tooltip;
                };
                // 所有店 gives an empty condition.
                Assert.Equal("|所有店 >|所有店", pick(1));
                // The long name is shortened in the button text, the tooltip keeps it whole, and
                // the condition is the shop's ID.
                Assert.Equal(big + "|旗舰店..>|旗舰店总部", pick(3));
                Assert.Equal("7|本店 >|本店", pick(0));
                // The three picks gave three afterclick raises. Opening the menu with PerformClick
                // added none.
                Assert.Equal(3, clicks);
                menu.Close();
            }
            finally
            {
                global_Set.iShopID = shop;
                // The rights are reset so that later code sees no operator rights.
                biz_Right.os_NowOperatorRights = null;
                if (host != null) host.Close();
            }
        }

        // 25
        [Fact]
        public void btn_SmallDoc_edits_one_small_data_class_and_reloads_the_combo()
        {
            Db.Clean("doc_small_items");
            Db.Exec("insert into doc_small_items (类别, 名称, 序号) values ('品牌', 'A牌', 1), ('单位', '件', 1)");
            MyComboBox cb = new MyComboBox { Top = 30 };
            btn_SmallDoc bs = new btn_SmallDoc { Set_资料分类 = Small_Class.商品品牌, Set_绑定MyComboBox = cb };
            Form host = Host(bs, cb);
            // option is set before ContentType, so the combo fills with 品牌 items.
            cb.option = "品牌";
            cb.ContentType = E.SmallDoc;
            cb.SelectedIndex = 0;
            string caption = null;
            int[] boxes = { 0 };
            Ui.When<Frm_小资料>(f =>
            {
                caption = f.Text;
                ListBox list = Ui.Find<ListBox>(f, "lst_名称");
                // act types a name and then clicks the given button.
                Action<string, string> act = (name, button) => { Ui.Find<TextBox>(f, "txt_名称").Text = name; Ui.Click(f, button); };
                act("B牌", "btn_添加");
                Ok(boxes);
                act("A牌", "btn_添加");   // a name already there is refused
                list.SelectedIndex = 1;
                act("C牌", "btn_修改");
                act("D牌", "btn_添加");
                list.SelectedIndex = 2;
                Ui.Click(f, "btn_删除");
                Ui.Click(f, "btn_Ok");
            });
            Ui.Click(host, "btn_小资料");
            Assert.Equal("品牌", caption);
            Assert.Equal(1, boxes[0]);
            // Only A牌 and C牌 remain in the table, in 序号 order.
            Assert.Equal(new[] { "A牌", "C牌" }, Db.Table("select 名称 from doc_small_items where 类别='品牌' order by 序号").Rows.Cast<DataRow>().Select(r => r[0]));
            // The bound combo was reloaded and kept A牌 as its text.
            Assert.Equal("A牌|C牌", Shown(cb));
            Assert.Equal("A牌", cb.Text);
            host.Close();
        }

        // 26
        [Fact]
        public void Ct_ColorSelect_shows_swatches_and_a_double_click_returns_colour_and_code()
        {
            Db.Clean("doc_Color");
            Db.Exec("insert into doc_Color (颜色, 颜色编码, 序号, 色彩) values ('红', 'R', 2, -65536), ('蓝', 'B', 1, -16776961)");
            Ct_ColorSelect cs = new Ct_ColorSelect();
            Form host = Host(cs);
            int picked = 0;
            cs.SelectColor += () => picked++;
            cs.LoadData();
            DataGridViewRow[] rows = Ui.Find<DataGridView>(cs, "dgv_color").Rows.Cast<DataGridViewRow>().ToArray();
            // Rows follow 序号, so 蓝 comes first.
            Assert.Equal(new[] { "蓝", "红" }, rows.Select(r => r.Cells["颜色"].Value));
            // Each swatch cell's back colour is the stored 色彩 value.
            Assert.Equal(new[] { -16776961, -65536 }, rows.Select(r => r.Cells["色彩_显示"].Style.BackColor.ToArgb()));
            DataGridView g = rows[1].DataGridView;
            g.CurrentCell = rows[1].Cells["颜色"];
            g.ClearSelection();
            rows[1].Selected = true;
            // Row 1 is made both current and selected before the double click, and the click's row
            // argument is also 1.
            Raise(g, "OnCellDoubleClick", new DataGridViewCellEventArgs(1, 1));
            // The double click returns 红 with its code R and raises SelectColor once.
            Assert.Equal("红|R|1", cs.Color_颜色 + "|" + cs.Color_编码 + "|" + picked);
            host.Close();
        }

        // 27
        [Fact]
        public void MyTypeTree_builds_the_category_tree_and_the_conditions_of_category_season_and_brand()
        {
            Db.Clean("doc_GoodsType", "doc_small_items", "doc_Goods");
            // The categories are inserted out of code order. The tree still nests them by code
            // prefix, as the expected full path shows.
            Db.Exec(@"insert into doc_GoodsType (分类编号, 名称) values ('0101', '上衣'), ('01', '服装'), ('010101', 'T恤'), ('02', '鞋');
insert into doc_small_items (类别, 名称, 序号) values ('季节', '春', 1), ('季节', '夏', 2), ('品牌', 'O''Neil', 1);
insert into doc_Goods (品名, 分类编号, 季节, 品牌) values ('g1', '010101', '春', 'O''Neil'), ('g2', '0101', '夏', 'O''Neil'), ('g3', '02', '春', 'O''Neil')");
            Common.自定控件.MyTypeTree t = new Common.自定控件.MyTypeTree();
            Form host = Host(t);
            t.Refresh_Tree(false);
            int events = 0;
            t.AfterSelect += (s, e) => events++;
            TreeNode root = t._Tree.Nodes[0], 上衣 = root.Nodes[0].Nodes[0];
            Assert.Equal("全部分类|服装|鞋", root.Text + "|" + root.Nodes[0].Text + "|" + root.Nodes[1].Text);
            Assert.Equal(@"全部分类\服装\上衣\T恤", t.getFullPathName(上衣.Nodes[0]));

            t._Tree.SelectedNode = 上衣;
            // With false, the condition is an exact match on the node's code. With true, it is a
            // prefix like that also takes subcategories.
            Assert.Equal("1=1 and 分类编号 = '0101'", t.get_当前条件(false));
            t._cb_季节.SelectedIndex = 1;
            t._cb_品牌.SelectedIndex = 1;
            string cond = t.get_当前条件(true);
            // The brand's quote is doubled in the condition.
            Assert.Equal("1=1 and 分类编号 like'0101%' and      季节='春' and       品牌='O''Neil'", cond);
            // get_当前分类 returns only the category part, without season or brand.
            Assert.Equal("1=1 and 分类编号 like'0101%'", t.get_当前分类(true));
            // Only g1 matches: g2 has season 夏 and g3 is in another category.
            Assert.Equal("g1", Db.Table("select 品名 from doc_Goods where " + cond).Rows.Cast<DataRow>().Single()[0]);
            // Selecting the node and changing the two combos give the three expected AfterSelect
            // raises.
            Assert.Equal(3, events);
            t._Tree.SelectedNode = root;
            // The root node adds no category condition.
            Assert.Equal("1=1", t.get_当前分类(true));
            t._Tree.SelectedNode = 上衣;
            t.Refresh_Tree(false);   // the old category's node is gone, and with it its condition
            Assert.DoesNotContain("分类编号", t.get_当前条件(false));
            host.Close();
        }
    }
}
