/*
 * Rebuilds the tree from doc_GoodsType under a single root node. Rows are sorted by code and each
 * code's node is kept in a dictionary, so a parent's node already exists when its children look it
 * up.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Frame.Database.base_db;

namespace Common.自定控件
{
    /// <summary>
    /// 商品分类树：根节点（第 0 层）下是各商品分类，分类挂在以其分类编号开头的最长的另一编号之下；
    /// 每个分类节点的 Tag 是它的 Parameters.o_GoodsType。
    /// </summary>
    public class GoodsTree : TreeView
    {
        public GoodsTree(IContainer container)
        {
            // Adding itself to the designer's container lets that container dispose the tree along
            // with the form.
            container.Add(this);
        }

        /// <summary>true = 允许右键菜单编辑分类</summary>
        [DefaultValue(false)]
        public bool canEditTree { get; set; }

        /// <summary>
        /// 从 doc_GoodsType 重建分类树
        /// </summary>
        public void Refresh_Tree()
        {
            this.BeginUpdate();
            this.SelectedNode = null;
            this.Nodes.Clear();
            TreeNode root = this.Nodes.Add("全部分类");

            DataSet ds = dbFunction.GetDataSet("select 分类编号, 名称 from doc_GoodsType");
            if (ds != null)
            {
                // 按编号排序后，上级编号（前缀）总在下级之前
                List<DataRow> rows = new List<DataRow>();
                foreach (DataRow r in ds.Tables[0].Rows)
                {
                    rows.Add(r);
                }
                rows.Sort((a, b) => string.CompareOrdinal(a["分类编号"].ToString(), b["分类编号"].ToString()));

                Dictionary<string, TreeNode> nodes = new Dictionary<string, TreeNode>();
                foreach (DataRow r in rows)
                {
                    string code = r["分类编号"].ToString();
                    Parameters.o_GoodsType o = new Parameters.o_GoodsType();
                    o.分类编号 = code;
                    o.名称 = r["名称"].ToString();
                    TreeNode parent = root;
                    // Tries prefixes from longest to shortest; for code 01020 it tries 0102, 010,
                    // 01 and 0, and the first hit becomes the parent. TryGetValue sets parent to
                    // null on a miss, hence the reset to root each round. A one-character code
                    // skips the loop and stays under root.
                    for (int len = code.Length - 1; len > 0; len--)
                    {
                        if (nodes.TryGetValue(code.Substring(0, len), out parent))
                        {
                            break;
                        }
                        parent = root;
                    }
                    TreeNode node = parent.Nodes.Add(o.名称);
                    node.Tag = o;
                    // A duplicate code overwrites the entry, so later children attach to the last
                    // node with that code.
                    nodes[code] = node;
                }
            }
            root.Expand();
            this.EndUpdate();
        }

        /// <summary>
        /// 从根节点到 node 的各级名称（以 PathSeparator 分隔）
        /// </summary>
        public string getFullPathName(TreeNode node)
        {
            // FullPath starts with the root text 全部分类 as its first segment.
            return (node == null) ? "" : node.FullPath;
        }
    }
}
