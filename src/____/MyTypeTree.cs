/*
 * Wraps a goods-category tree (GoodsTree) together with brand and season drop-down lists, and
 * turns what is selected in them into SQL WHERE text. Refresh_Tree reloads the tree and refills
 * both lists from Parameters.biz_small_items, keeping a grey placeholder item at index 0.
 * Selecting a tree node, brand or season all raise the one AfterSelect event, so a host can
 * re-query on any filter change. get_当前条件 and get_当前分类 then read the current selections.
 */
using System;

using System.Windows.Forms;
using System.ComponentModel;

namespace Common.自定控件
{
    public partial class MyTypeTree : UserControl
    {
        /// <summary>
        /// Same signature as TreeViewEventHandler, so the tree's own arguments pass straight
        /// through.
        /// </summary>
        public delegate void AfterSelectHanlder(object sender, TreeViewEventArgs e);
        [Description("用户用键盘或鼠标选中节点时产生的事件")]
        [DefaultValue(null), Category("行为")]
        public event AfterSelectHanlder AfterSelect;

        private void Tree_GoodsType_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (AfterSelect != null)
            {
                AfterSelect(sender, e);
            }
        }

        /// <summary>
        /// Sender is the combo box, not the tree, and the node in the arguments is the tree's
        /// current selection, which may be null.
        /// </summary>
        private void cb_品牌_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (AfterSelect != null)
            {
                AfterSelect(sender, new TreeViewEventArgs(Tree_GoodsType.SelectedNode, TreeViewAction.Unknown));
            }
        }

        private void cb_季节_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (AfterSelect != null)
            {
                AfterSelect(sender, new TreeViewEventArgs(Tree_GoodsType.SelectedNode, TreeViewAction.Unknown));
            }
        }
         
        public MyTypeTree()
        {
            InitializeComponent();
        }

        public void Refresh_Tree(bool IsShowSizeGroup)
        {
            // In the designer it returns before anything is loaded.
            if (this.DesignMode)
            {
                return;
            }

            this.Tree_GoodsType.Refresh_Tree();

            cb_季节.Items.Clear();
            // Index 0 is the placeholder; get_当前条件 treats index 0 as "no season filter", so it
            // must stay first.
            cb_季节.Items.Add(new DevComponents.Editors.ComboItem("(季节)", System.Drawing.SystemColors.GrayText));
            Parameters.os_small_items oo = Parameters.biz_small_items.QueryByClass("季节");
            // When no items are found, the list holds only the placeholder.
            if (oo != null)
            {
                for (int n = 0; n < oo.objs.Length; n++)
                {
                    cb_季节.Items.Add(new DevComponents.Editors.ComboItem(oo.objs[n].名称, System.Drawing.SystemColors.WindowText));
                }
            }
            // After Clear the index is -1, so setting 0 raises SelectedIndexChanged and therefore
            // AfterSelect.
            cb_季节.SelectedIndex = 0;

            cb_品牌.Items.Clear();
            cb_品牌.Items.Add(new DevComponents.Editors.ComboItem("(品牌)", System.Drawing.SystemColors.GrayText));
            oo = Parameters.biz_small_items.QueryByClass("品牌");
            if (oo != null)
            {
                for (int n = 0; n < oo.objs.Length; n++)
                {
                    cb_品牌.Items.Add(new DevComponents.Editors.ComboItem(oo.objs[n].名称, System.Drawing.SystemColors.WindowText));
                }
            }
            cb_品牌.SelectedIndex = 0;
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside a '...' literal, e.g. O'Neil becomes
        /// O''Neil; null stays null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 返回当前选择分类及品牌、季节
        /// </summary>
        public string get_当前条件(bool isLike分类编号)
        {
            // Starting from "1=1" lets every filter be appended as " and ..." whichever ones
            // apply; with nothing selected the result is just "1=1".
            string str条件 = "1=1";

            // Level 0 is the root and adds no category filter. The node's Tag must be an
            // o_GoodsType. With code 0102 and isLike分类编号 true, the filter becomes 分类编号
            // like'0102%', which also matches child categories whose codes start with 0102.
            if (Tree_GoodsType.SelectedNode != null && Tree_GoodsType.SelectedNode.Level > 0)
            {
                if (isLike分类编号)
                {
                    str条件 += " and 分类编号 like'" + EscapeSql(((Parameters.o_GoodsType)Tree_GoodsType.SelectedNode.Tag).分类编号) + "%'";
                }
                else
                {
                    str条件 += " and 分类编号 = '" + EscapeSql(((Parameters.o_GoodsType)Tree_GoodsType.SelectedNode.Tag).分类编号) + "'";
                }
            }
            // Index above 0 skips the placeholder; the filter uses the item's displayed text.
            if (cb_季节.SelectedIndex > 0)
            {
                str条件 += " and      季节='" + EscapeSql(cb_季节.Text) + "'";
            }

            if (cb_品牌.SelectedIndex > 0)
            {
                str条件 += " and       品牌='" + EscapeSql(cb_品牌.Text) + "'";
            }
            return str条件;
        }

        /// <summary>
        /// 返回当前选择的分类
        /// </summary>
        public string get_当前分类(bool isLike分类编号)
        {
            string str条件 = "1=1";
            // Same category filter as get_当前条件, without brand or season.
            if (Tree_GoodsType.SelectedNode != null && Tree_GoodsType.SelectedNode.Level > 0)
            {
                if (isLike分类编号)
                {
                    str条件 += " and 分类编号 like'" + EscapeSql(((Parameters.o_GoodsType)Tree_GoodsType.SelectedNode.Tag).分类编号) + "%'";
                }
                else
                {
                    str条件 += " and 分类编号 = '" + EscapeSql(((Parameters.o_GoodsType)Tree_GoodsType.SelectedNode.Tag).分类编号) + "'";
                }
            }
            return str条件;
        }

        /// <summary>
        /// 返回包含树根名称的路径
        /// </summary>
        /// <param name="tnNow">要查询节点</param>
        /// <returns></returns>
        public string getFullPathName(TreeNode tnNow)
        {
            return Tree_GoodsType.getFullPathName(tnNow);
        }

        [Description("控件中包含的商品分类树")]
        [DefaultValue(null), Category("自定义属性")]
        public GoodsTree _Tree { get { return Tree_GoodsType; } }

        [Description("品牌下拉列表 ComboBox")]
        [DefaultValue(null), Category("自定义属性")]
        public DevComponents.DotNetBar.Controls.ComboBoxEx _cb_品牌 { get { return this.cb_品牌; } }

        [Description("季节下拉列表 ComboBox")]
        [DefaultValue(null), Category("自定义属性")]
        public DevComponents.DotNetBar.Controls.ComboBoxEx _cb_季节 { get { return this.cb_季节; } }

        [Description("分类树当前选择的节点")]
        [DefaultValue(null), Category("自定义属性")]
        public TreeNode SelectedNode { get { return Tree_GoodsType.SelectedNode; } }

        [Description("true = 允许右键菜单编辑分类")]
        [DefaultValue(false), Category("自定义属性")]
        public bool canEditTree
        {
            // Reads and writes the tree's own setting; nothing is stored here.
            get { return _Tree.canEditTree; }
            set { _Tree.canEditTree = value; }
        }

        /// <summary>
        /// The grey ▼ label sits over the list's arrow, so pressing it opens the list.
        /// </summary>
        private void lb_盖住品牌_MouseDown(object sender, MouseEventArgs e)
        {
            cb_品牌.DroppedDown = true;
        }

        private void lb_盖住季节_MouseDown(object sender, MouseEventArgs e)
        {
            cb_季节.DroppedDown = true;
        }
    }
}
