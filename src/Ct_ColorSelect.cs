/*
 * Lists colors from a database table in a grid and reports the one the user double-clicks.
 * LoadData fetches every row ordered by 序号, binds the first table and paints each row's swatch
 * cell from the integer in the hidden 色彩 column. A double-click copies the selected row's 颜色 and
 * 颜色编码 into the read-only properties, then raises SelectColor so subscribers can read them.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Common
{
    /// <summary>
    /// 颜色选择
    /// </summary>
    public partial class Ct_ColorSelect : UserControl
    {
        #region 属性（Attribute）
        /// <summary>
        /// Empty until the first double-click on a selected row; afterwards holds the last picked
        /// value.
        /// </summary>
        [Description("返回值：颜色")]
        public string Color_颜色
        {
            get { return _Color_颜色; }
        }
        private string _Color_颜色 = "";

        [Description("返回值：编码")]
        public string Color_编码
        {
            get { return _Color_编码; }
        }
        private string _Color_编码 = "";
        #endregion

        #region 构造（Constructor）

        public Ct_ColorSelect()
            : base()
        {
            InitializeComponent();
        }
        #endregion

        #region 事件（Event）

        public delegate void SelectColorHanlder();

        /// <summary>
        /// Backing delegate for the custom event accessors; null while nobody subscribes.
        /// </summary>
        private SelectColorHanlder selectColorHandler;
        /// <summary>
        /// 颜色选择 SelectColor
        /// </summary>
        [Description("颜色选择 SelectColor")]
        [Category("颜色选择 事件")]
        public event SelectColorHanlder SelectColor
        {
            add { selectColorHandler += value; }
            remove { selectColorHandler -= value; }
        }

        #endregion

        #region 方法（Method ）

        private void ClickDgvRow()
        {
            if (selectColorHandler != null)
                selectColorHandler();
        }
        /// <summary>
        /// LoadData
        /// </summary>
        public void LoadData()
        {
            this.dgv_color.AutoGenerateColumns = false;
            // "1=1" matches every row, so only the ordering narrows nothing.
            string SqlC = " 1=1 order by 序号";
            DataSet ds = new Parameters.db_Color().SelectByCond(SqlC);

            // On a null or empty result the grid keeps its previous data and nothing is repainted.
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                this.dgv_color.DataSource = ds.Tables[0];
                Draw_dgv();
            }
        }

        private void Draw_dgv()
        {
            if (this.dgv_color.RowCount < 1) return;

            foreach (DataGridViewRow Dr in this.dgv_color.Rows)
            {
                // 色彩 is read as an ARGB int, e.g. -65536 gives opaque red; the matching selection
                // color keeps the swatch visible when its row is selected.
                Dr.Cells["色彩_显示"].Style.BackColor = Color.FromArgb(Frame.DataType.int_from_obj(Dr.Cells["色彩"].Value));
                Dr.Cells["色彩_显示"].Style.SelectionBackColor = Dr.Cells["色彩_显示"].Style.BackColor;
                Dr.Cells["颜色"].Style.SelectionBackColor = Color.White;
                Dr.Cells["颜色编码"].Style.SelectionBackColor = Color.White;
            }
        }
        #endregion

        /// <summary>
        /// 双击行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgv_color_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            #region 返回选中的颜色，颜色编码
            // FullRowSelect with MultiSelect off leaves at most one selected row.
            if (dgv_color.RowCount > 0 && dgv_color.SelectedRows.Count > 0)
            {
                _Color_颜色 = dgv_color.SelectedRows[0].Cells["颜色"].Value.ToString();
                _Color_编码 = dgv_color.SelectedRows[0].Cells["颜色编码"].Value.ToString();
            }
            #endregion

            // Raised even when no row was selected, so handlers may see the earlier values.
            ClickDgvRow();
        }
    }
}
