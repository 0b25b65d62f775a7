/*
 * A combo box that fills its own list from business-layer queries, chosen by ContentType and
 * refined by option and shopID. Setting ContentType, option or shopID each reloads the list
 * through IniAlldata at once, using whatever the other settings hold at that moment, and any
 * exception from loading is discarded. Add_Space and add_全额欠款 do not reload, so they only take
 * effect on the next load. A KeyDown handler moves focus along the parent's tab order on Enter,
 * Down or Up, each gated by its own flag. refresh_data reloads on demand with the current
 * settings.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using Parameters;
using Frame;


namespace Common

{

    public class MyComboBox : DevComponents.DotNetBar.Controls.ComboBoxEx
    {
        private System.ComponentModel.IContainer components = null;

        

        /// <summary>
        /// Its meaning depends on ContentType: a class filter for SmallDoc, an enum member name for
        /// FinanceItem, a placeholder keyword for Libs, Shop and ComputerLogin, and "业务员" or an
        /// extra SQL condition for Employee.
        /// </summary>
        private string _option = "";
        /// <summary>
        /// Read only by the Libs branch, where 0 means no shop filter.
        /// </summary>
        private int _shopID = 0;
        /// <summary>
        /// 选项型
        /// </summary>
        public string option
        {
            get { return _option; }
            set
            {
                _option = value;
                // The field keeps the new value even when loading throws, because the exception is
                // caught and dropped here.
                try
                {
                    IniAlldata();
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// 选项型
        /// </summary>
        public int shopID
        {
            get { return _shopID; }
            set
            {
                _shopID = value;
                try
                {
                    IniAlldata();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// When true, SmallDoc, SizeGroup, ColorGroup and Employee put an extra entry before the
        /// queried items.
        /// </summary>
        private bool _add_space = false;
        /// <summary>
        /// Read only by the SmallDoc branch, where it takes precedence over _add_space if both are
        /// true.
        /// </summary>
        private bool _add_全额欠款 = false;
        /// <summary>
        /// Setting this does not reload, so set it before ContentType or option, or call
        /// refresh_data afterwards.
        /// </summary>
        public bool add_全额欠款
        {
            set { _add_全额欠款 = value; }
            get { return _add_全额欠款; }
        }


        /// <summary>
        /// Together with _allowDown and _allowUp, this is checked by MyComboBox_KeyDown to decide
        /// whether a key moves focus.
        /// </summary>
        private bool _allowEnter = true;
        public bool allowEnter
        {
            set
            {
                _allowEnter = value;
            }
            get
            {
                return _allowEnter;
            }
        }



        private bool _allowDown = true;
        public bool allowDown
        {
            set
            {
                _allowDown = value;
            }
            get
            {
                return _allowDown;
            }
        }
        private bool _allowUp = true;
        public bool allowUp
        {
            set
            {
                _allowUp = value;
            }
            get
            {
                return _allowUp;
            }
        }
        public bool Add_Space
        {
            get
            {
                return _add_space;
            }
            set
            {
                _add_space = value;
            }
        }

        public MyComboBox()
        {

            //This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // At construction the control has no site yet, so DesignMode is normally false here
            // and the handler is attached; IniAlldata does its own DesignMode check before
            // loading.
            if (DesignMode) return;
           
            // The control subscribes to its own KeyDown event, which base.OnKeyDown raises from
            // the override below.
            this.KeyDown += new KeyEventHandler(MyComboBox_KeyDown);
        }

        //Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private EnumContentType _ContentType = EnumContentType.none;
        public EnumContentType ContentType
        {
            get
            {
                return _ContentType;
            }
            set
            {
                _ContentType = value;
                try
                {
                    IniAlldata();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Up and Down are flagged Handled before the base call raises KeyDown, so
        /// MyComboBox_KeyDown still receives them; Enter is not flagged.
        /// </summary>
        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            if ((e.KeyCode == System.Windows.Forms.Keys.Up) || (e.KeyCode == System.Windows.Forms.Keys.Down))
            {
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }

        private void MyComboBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter and Down share the forward move. If allowDown is false, Down does nothing here
            // but is still flagged Handled by OnKeyDown.
            if ((e.KeyCode == System.Windows.Forms.Keys.Enter && _allowEnter) || (e.KeyCode == System.Windows.Forms.Keys.Down && _allowDown))
            {
                //just go down
                Control ct = (Control)this.Parent;
                // GetNextControl with true walks forward through the parent's tab order starting
                // from this control; null means there is no next control, and then nothing
                // happens.
                Control c = ct.GetNextControl(this, true);
                if (c != null)
                {
                    c.Select();
                    // CommonX is asked to run a method named SelectAll on the target, so the call
                    // can be made through a plain Control reference.
                    CommonX.RunMethod(c, "SelectAll");
                }
            }
            if (e.KeyCode == System.Windows.Forms.Keys.Up && _allowUp)
            {
                //just go Upon
                Control ct = (Control)this.Parent;
                // false walks the tab order backwards to the previous control.
                Control c = ct.GetNextControl(this, false);
                if (c != null)
                {
                    c.Select();
                    CommonX.RunMethod(c, "SelectAll");
                }
            }

        }


        /// <summary>
        /// 在COMBOX初始化装载后，如果需要重新刷新,可以调用该方法
        /// 该方法没有参数,刷新方式根据已初始化的方式进行数据刷新
        /// 
        /// </summary>
        public void refresh_data()
        {
            // It reloads with the current ContentType, option and shopID, just as their setters
            // do.
            this.IniAlldata();
        }
        /// <summary>
        /// The branches are separate if blocks, but ContentType holds one value, so at most one
        /// runs; for none or any unlisted type nothing changes. Most branches set DataSource and
        /// then DisplayMember and ValueMember so the bound items show a name and yield an ID.
        /// </summary>
        private void IniAlldata()
        {
            if (this.DesignMode) return;

            if (_ContentType == EnumContentType.SmallDoc)
            {
                #region  当操作类型是小票分类时
                if (_option == "")
                {
                    // The replacement is written back to the field, so later reloads and the
                    // option getter see " -1" instead of the empty string.
                    _option = " -1";
                }
                os_small_items os = biz_small_items.QueryByClass(_option);
                if (os != null)
                {
                    // The extra entry goes at index 0 and the queried items are copied from index
                    // 1. With 3 items, a 4-slot array holds the "(全额欠款)" entry (MainID 0, 序号 -1)
                    // followed by the 3 items.
                    if (this._add_全额欠款)
                    {
                        o_small_items[] objs_extern = new o_small_items[os.objs.Length + 1];
                        os.objs.CopyTo(objs_extern, 1);
                        o_small_items o = new o_small_items();
                        o.MainID = 0;
                        o.序号 = -1;
                        o.名称 = "(全额欠款)";
                        o.类别 = _option;
                        objs_extern[0] = o;
                        this.DataSource = objs_extern;
                    }
                    else if (this._add_space)
                    {
                        // The same layout as above, but the extra entry has an empty name, which
                        // gives a blank first choice.
                        o_small_items[] objs_extern = new o_small_items[os.objs.Length + 1];
                        os.objs.CopyTo(objs_extern, 1);
                        o_small_items o = new o_small_items();
                        o.MainID = 0;
                        o.序号 = -1;
                        o.名称 = "";
                        o.类别 = _option;
                        objs_extern[0] = o;
                        this.DataSource = objs_extern;
                    }
                    else
                    {
                        this.DataSource = os.objs;
                    }

                }
                else
                {
                    this.DataSource = null;
                }
                // These member names apply to the arrays above and have no effect when DataSource
                // is null.
                this.DisplayMember = "名称";
                this.ValueMember = "MainID";
                #endregion
            }
            if (_ContentType == EnumContentType.SizeGroup)
            {
                #region 当操作类型是尺码组时
                os_SizeGroup os = biz_SizeGroup.QueryAll();
                // A null result is replaced with an empty container, whose objs may itself be
                // null; the branches below allow for that.
                if (os == null)
                {
                    os = new os_SizeGroup();
                }
                if (this._add_space)
                {
                    int lengthInt = 0;
                    if (os.objs != null)
                    {
                        lengthInt = os.objs.Length;
                    }
                    o_SizeGroup[] objs_extern = new o_SizeGroup[lengthInt + 1];
                    // With no items, the new array has one slot and holds only the "(全部尺码)" entry
                    // with ID 0; assigning it to os.objs only changes the local container.
                    if (os.objs == null)
                    {
                        os.objs = objs_extern;
                    }
                    else
                    {
                        os.objs.CopyTo(objs_extern, 1);
                    }
                    o_SizeGroup o = new o_SizeGroup();
                    o.尺码组ID = 0;
                    o.尺码组名称 = "(全部尺码)";
                    objs_extern[0] = o;

                    this.DataSource = objs_extern;
                }
                else
                {
                    // Without Add_Space, objs is bound as it is, which may be null.
                    this.DataSource = os.objs;
                }


                this.DisplayMember = "尺码组名称";
                this.ValueMember = "尺码组ID";
                #endregion
            }
            if (_ContentType == EnumContentType.ColorGroup)
            {
                #region 当操作类型是颜色组时
                // This mirrors the SizeGroup branch, with "(全部颜色)" as the ID-0 entry.
                os_ColorGroup os = biz_ColorGroup.QueryAll();
                if (os == null)
                {
                    os = new os_ColorGroup();
                }
                if (this._add_space)
                {
                    int lengthInt = 0;
                    if (os.objs != null)
                    {
                        lengthInt = os.objs.Length;
                    }
                    o_ColorGroup[] objs_extern = new o_ColorGroup[lengthInt + 1];
                    if (os.objs == null)
                    {
                        os.objs = objs_extern;
                    }
                    else
                    {
                        os.objs.CopyTo(objs_extern, 1);
                    }
                    o_ColorGroup o = new o_ColorGroup();
                    o.颜色组ID = 0;
                    o.颜色组名称 = "(全部颜色)";
                    objs_extern[0] = o;
                    this.DataSource = objs_extern;
                }
                else
                {
                    this.DataSource = os.objs;
                }


                this.DisplayMember = "颜色组名称";
                this.ValueMember = "颜色组ID";
                #endregion
            }
            if (_ContentType == EnumContentType.Supplier)
            {
                #region 当类型是厂商列表
                // Suppliers are bound straight from the query, with no extra entry.
                os_Supplier os = biz_Supplier.QueryAll();

                this.DataSource = os.objs;

                this.DisplayMember = "名称";
                this.ValueMember = "供应商ID";
                #endregion
            }
            if (_ContentType == EnumContentType.Customer)
            {
                #region 当类型是客户列表

                // Customers are bound straight from the query, with no extra entry.
                os_Customer os = biz_Customer.QueryAll();

                this.DataSource = os.objs;

                this.DisplayMember = "顾客名称";
                this.ValueMember = "顾客ID";
                #endregion
            }
            if (_ContentType == EnumContentType.CustomerType)
            {
                #region  当类型是客户类型选项列表时
                os_CustomerType os = biz_CustomerType.QueryAll();
                // A null result binds null, which leaves the list empty.
                this.DataSource = os == null ? null : os.objs;
                this.DisplayMember = "类型名称";
                this.ValueMember = "顾客类型ID";
                #endregion
            }
            if (_ContentType == EnumContentType.sys_operator)
            {
                #region  当类型是操作员选项列表时
                // A bound list can't be cleared, so the binding of the last load goes first.
                this.DataSource = null;
                this.Items.Clear();
                os_Operator os = biz_Operator.QueryAll();
                this.DataSource = os.objs;
                this.DisplayMember = "姓名";
                this.ValueMember = "操作员ID";
                #endregion
            }
            if (_ContentType == EnumContentType.FinanceItem)
            {
                #region 当类型是资产项目时
                // This branch fills Items by hand instead of binding DataSource, so each
                // o_Finance_ZiChan object becomes one entry.
                this.Items.Clear();
                if (_option != "")
                {
                    // option is taken as the name of an enum_收付款方式 member and converted by
                    // biz_Enum.GetType; an empty option skips the query and leaves the list empty.
                    Parameters.Biz_FinanceManage.enum_收付款方式 tt = (Parameters.Biz_FinanceManage.enum_收付款方式)
                                                            Frame.biz_Enum.GetType(typeof(Parameters.Biz_FinanceManage.enum_收付款方式),
                                                            _option);

                    DataSet ds = Parameters.Biz_FinanceManage.Do_收付款方式_查询(tt);
                    if (ds != null)
                    {
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {

                            o_Finance_ZiChan oe = new o_Finance_ZiChan();
                            // Mapping copies one DataRow into the object before it is added.
                            oe.Mapping(ds.Tables[0].Rows[i]);
                            this.Items.Add(oe);
                        }
                    }
                }
                // These members are read from the hand-added objects, so the list shows 名称 and
                // yields 资产分类ID.
                this.DisplayMember = "名称";
                this.ValueMember = "资产分类ID";
                #endregion
            }
            if (_ContentType == EnumContentType.Color)
            {
                // The condition " 1=1 order by 序号" selects every row sorted by 序号, and the first
                // table of the set is bound.
                DataSet ds = (new db_Color()).SelectByCond(" 1=1 order by 序号");
                this.DataSource = ds == null ? null : ds.Tables[0];
                this.DisplayMember = "颜色";
                this.ValueMember = "颜色编码";
            }
            if (_ContentType == EnumContentType.size)
            {
                // The size list is loaded the same way as colors, ordered by 序号.
                DataSet ds = (new db_Size()).SelectByCond(" 1=1 order by 序号");
                this.DataSource = ds == null ? null : ds.Tables[0];
                this.DisplayMember = "尺码";
                this.ValueMember = "尺码编码";
            }
            if (_ContentType == EnumContentType.Libs)
            {
                #region 当操作类型是库位时

                // Only active locations are listed. With shopID 5 the condition becomes " 是否停用=0
                // and 门店ID=5 order by doc_Lib.门店ID,doc_Lib.序号"; with 0 there is no shop clause.
                string strCond = " 是否停用=0 ";
                if (_shopID != 0)
                {
                    strCond += " and 门店ID=" + this._shopID;
                }

                strCond += " order by doc_Lib.门店ID,doc_Lib.序号";

                os_Lib os = biz_Lib.Query_osByCond(strCond);
                if (os == null)
                {
                    this.DataSource = null;
                    // The early return skips the DisplayMember and ValueMember settings below.
                    return;
                }

                // Each keyword appends one entry with 仓库ID 0 at the end of the list through
                // addNewRow. The first two keywords show the name in parentheses; "全部仓库" shows it
                // without.
                if (this._option == "包含(全部仓库)选项")
                {
                    this.DataSource = this.addNewRow(os, "(全部仓库)", 0);
                }
                else if (this._option == "包含(原发货仓库)选项")
                {
                    this.DataSource = this.addNewRow(os, "(原发货仓库)", 0);
                }
                else if (this._option == "全部仓库")
                {
                    this.DataSource = this.addNewRow(os, "全部仓库", 0);
                }
                else if (os != null)
                {
                    this.DataSource = os.objs;
                }
                this.DisplayMember = "仓库名称";
                this.ValueMember = "仓库ID";
                #endregion
            }
            if (_ContentType == EnumContentType.Shop)
            {
                #region 当操作类型是门店时
                string CondStr = "1=1";
                if (_option != "")
                {
                    CondStr = CondStr + " and 门店ID <> " + _option + "";
                }
                // Every shop is queried. The keywords below put an entry with 门店ID 0 at index 0,
                // named "(全部门店)", blank or "(未指定门店)".
                os_Shop os = biz_Shop.QueryAll();
                if (os != null)
                {
                    if (_option == "全部门店")
                    {
                        o_Shop[] objs_extern = new o_Shop[os.objs.Length + 1];
                        os.objs.CopyTo(objs_extern, 1);
                        o_Shop o = new o_Shop();
                        o.门店ID = 0;
                        o.名称 = "(全部门店)";
                        objs_extern[0] = o;
                        this.DataSource = objs_extern;
                    }
                    else if (_option == "新增空白行")
                    {
                        o_Shop[] objs_extern = new o_Shop[os.objs.Length + 1];
                        os.objs.CopyTo(objs_extern, 1);
                        o_Shop o = new o_Shop();
                        o.门店ID = 0;
                        o.名称 = "";
                        objs_extern[0] = o;
                        this.DataSource = objs_extern;
                    }
                    else if (_option == "新增未指定门店")
                    {
                        o_Shop[] objs_extern = new o_Shop[os.objs.Length + 1];
                        os.objs.CopyTo(objs_extern, 1);
                        o_Shop o = new o_Shop();
                        o.门店ID = 0;
                        o.名称 = "(未指定门店)";
                        objs_extern[0] = o;
                        this.DataSource = objs_extern;
                    }
                    else
                    {
                        this.DataSource = os.objs;
                    }
                    // Display and value members are set only when the query returned a result,
                    // unlike most other branches.
                    this.DisplayMember = "名称";
                    this.ValueMember = "门店ID";
                }
                else
                {
                    this.DataSource = null;
                }
                #endregion
            }
            if (_ContentType == EnumContentType.Employee)
            {
                // Employees are limited to the shop in Frame.global_Set.iShopID. "业务员" adds
                // 销售管理权=1, and any other non-blank option is added as a raw condition: with shop 3
                // and option "X=1" the condition becomes "门店ID=3 and X=1".
                string CondStr = "门店ID=" + Frame.global_Set.iShopID;
                if (this._option == "业务员")
                {
                    CondStr += " and 销售管理权=1";
                }
                else
                {
                    if (this._option.Trim() != "")
                    {
                        CondStr = CondStr + " and " + _option;
                    }
                }
                os_Employee os = biz_Employee.Query_osByCond(CondStr);
                if (os != null)
                {
                    if (_add_space)
                    {
                        o_Employee[] objs_extern = new o_Employee[os.objs.Length + 1];
                        os.objs.CopyTo(objs_extern, 1);
                        o_Employee o = new o_Employee();
                        o.姓名 = "";
                        // This extra entry uses ID -1, not the 0 used by the other branches.
                        o.员工ID = -1;
                        objs_extern[0] = o;
                        this.DataSource = objs_extern;
                    }
                    else
                    {
                        this.DataSource = os.objs;
                    }
                }
                else
                {
                    this.DataSource = null;
                }
                this.DisplayMember = "姓名";
                this.ValueMember = "员工ID";
            }
            if (_ContentType == EnumContentType.ComputerLogin)
            {
                // The list is filled with plain strings of each 本机号, and an optional "全部" comes
                // first; no DisplayMember or ValueMember is set, so the strings show as they are.
                this.Items.Clear();

                os_ComputerLogin os = biz_ComputerLogin.QueryAll();
                if (os != null)
                {
                    if (_option == "全部")
                    {
                        this.Items.Add("全部");
                    }
                    for (int i = 0; i < os.objs.Length; i++)
                    {
                        this.Items.Add(os.objs[i].本机号.ToString());
                    }
                }
                else
                {
                    // Items were already cleared above, so a null result leaves the list empty.
                    this.DataSource = null;
                }
            }
        }

        /// <summary>
        /// The extra location goes at the end, at index os1.objs.Length, not at the front as in the
        /// other branches. With 2 locations, the result has 3 entries and the new one, with the
        /// given ID and name, is at index 2.
        /// </summary>
        private o_Lib[] addNewRow(os_Lib os1, string addName, int LibID)
        {
            o_Lib[] objs_extern1 = new o_Lib[os1.objs.Length + 1];
            os1.objs.CopyTo(objs_extern1, 0);
            objs_extern1[os1.objs.Length] = new o_Lib();
            objs_extern1[os1.objs.Length].仓库ID = LibID;
            objs_extern1[os1.objs.Length].仓库名称 = addName;

            return objs_extern1;
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

    }
}
