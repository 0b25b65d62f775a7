/*
 * Edits the names of one category in doc_small_items through a list box, a name text box and three
 * buttons. Every write goes through Execute, which shows a database error in a message box and
 * then rebuilds the list from biz_small_items.QueryByClass. After each change the list box
 * therefore shows what that query returns. Load reads _strSmallClass and _strCaptionName, so
 * callers must set both before showing the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Frame;
using Frame.Database.base_db;
using Parameters;

namespace Common
{
    /// <summary>
    /// 小资料编辑：增加、改名、删除类别为 _strSmallClass 的小资料（doc_small_items），标题为 _strCaptionName。
    /// 每项修改立即存盘。
    /// </summary>
    public class Frm_小资料 : FrmBaseDialog
    {
        /// <summary>小资料类别（单位、品牌、摘要-采购 ……）</summary>
        public string _strSmallClass = "";
        /// <summary>窗体标题</summary>
        public string _strCaptionName = "";

        private ListBox lst_名称;
        private TextBox txt_名称;
        private Button btn_添加;
        private Button btn_修改;
        private Button btn_删除;

        public Frm_小资料()
        {
            this.lst_名称 = new ListBox();
            this.lst_名称.Name = "lst_名称";
            // DisplayMember shows the 名称 property of each o_small_items added by Reload, while
            // SelectedItem stays the whole object, so its MainID is still at hand for update and
            // delete.
            this.lst_名称.DisplayMember = "名称";
            this.lst_名称.Location = new Point(12, 12);
            this.lst_名称.Size = new Size(200, 250);
            this.lst_名称.SelectedIndexChanged += new EventHandler(this.lst_名称_SelectedIndexChanged);

            this.txt_名称 = new TextBox();
            this.txt_名称.Name = "txt_名称";
            this.txt_名称.Location = new Point(224, 12);
            this.txt_名称.Size = new Size(140, 21);

            this.btn_添加 = NewButton("btn_添加", "增加", 44);
            this.btn_修改 = NewButton("btn_修改", "修改", 76);
            this.btn_删除 = NewButton("btn_删除", "删除", 108);
            this.btn_添加.Click += new EventHandler(this.btn_添加_Click);
            this.btn_修改.Click += new EventHandler(this.btn_修改_Click);
            this.btn_删除.Click += new EventHandler(this.btn_删除_Click);

            this.panel_Main.Controls.Add(this.lst_名称);
            this.panel_Main.Controls.Add(this.txt_名称);

            // Nothing is pending when the form closes, so OK only closes it and Cancel is hidden.
            this.btn_Ok.Text = "关闭";
            this.btn_Cancel.Visible = false;
            this.ClientSize = new Size(380, 360);
            this.Load += new EventHandler(this.Frm_小资料_Load);
        }

        /// <summary>
        /// Places the button at x 224, the text box's column, and adds it to panel_Main itself, so
        /// callers only need to wire Click.
        /// </summary>
        private Button NewButton(string name, string text, int top)
        {
            Button btn = new Button();
            btn.Name = name;
            btn.Text = text;
            btn.Location = new Point(224, top);
            btn.Size = new Size(80, 24);
            this.panel_Main.Controls.Add(btn);
            return btn;
        }

        private void Frm_小资料_Load(object sender, EventArgs e)
        {
            this.Text = this._strCaptionName;
            this.lb_Caption.Text = this._strCaptionName;
            Reload();
        }

        private void Reload()
        {
            // Clearing first keeps entries from doubling. A null result or null objs leaves the
            // list empty rather than throwing.
            this.lst_名称.Items.Clear();
            os_small_items os = biz_small_items.QueryByClass(this._strSmallClass);
            if (os != null && os.objs != null)
            {
                foreach (o_small_items o in os.objs)
                {
                    this.lst_名称.Items.Add(o);
                }
            }
        }

        private void lst_名称_SelectedIndexChanged(object sender, EventArgs e)
        {
            o_small_items o = this.lst_名称.SelectedItem as o_small_items;
            if (o != null)
            {
                this.txt_名称.Text = o.名称;
            }
        }

        /// <summary>名称不能为空，也不能与本类别的其他项重复</summary>
        private string Check名称(o_small_items self)
        {
            string name = this.txt_名称.Text.Trim();
            if (name == "")
            {
                MessageBox.Show("请输入名称", "提示");
                return null;
            }
            // Duplicates are checked against the list box (the last reload) by exact,
            // case-sensitive comparison of the trimmed name. Self is skipped by reference, so
            // renaming an item to its own name passes; passing null (adding) compares against
            // every item.
            foreach (o_small_items o in this.lst_名称.Items)
            {
                if (o != self && o.名称 == name)
                {
                    MessageBox.Show("名称已存在：" + name, "提示");
                    return null;
                }
            }
            return name;
        }

        /// <summary>
        /// Errors are shown, not rethrown, and the list is reloaded either way, so after a failed
        /// write it still shows what the query returns.
        /// </summary>
        private void Execute(string sql, params object[] args)
        {
            try
            {
                dbFunction.ExecuteSql(sql, args);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误");
            }
            Reload();
        }

        private void btn_添加_Click(object sender, EventArgs e)
        {
            string name = Check名称(null);
            if (name == null)
            {
                return;
            }
            // 序号 becomes the category's current maximum plus one, or 1 for an empty category
            // because coalesce turns the null max into 0. @p0 serves both as the inserted 类别 and
            // as the filter.
            Execute("insert into doc_small_items (类别, 名称, 序号) select @p0, @p1, coalesce(max(序号), 0) + 1 from doc_small_items where 类别 = @p0",
                this._strSmallClass, name);
        }

        private void btn_修改_Click(object sender, EventArgs e)
        {
            o_small_items o = this.lst_名称.SelectedItem as o_small_items;
            if (o == null)
            {
                MessageBox.Show("请选择要修改的项", "提示");
                return;
            }
            string name = Check名称(o);
            if (name == null)
            {
                return;
            }
            // The row is found by MainID, so only 名称 changes; 类别 and 序号 stay as they were.
            Execute("update doc_small_items set 名称 = @p0 where MainID = @p1", name, o.MainID);
        }

        private void btn_删除_Click(object sender, EventArgs e)
        {
            o_small_items o = this.lst_名称.SelectedItem as o_small_items;
            if (o == null)
            {
                MessageBox.Show("请选择要删除的项", "提示");
                return;
            }
            Execute("delete from doc_small_items where MainID = @p0", o.MainID);
            // Reload clears the list, and with nothing selected the selection handler leaves the
            // text alone, so the deleted name has to be cleared here.
            this.txt_名称.Text = "";
        }
    }
}
