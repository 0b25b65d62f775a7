/*
 * Maps database tables to row classes. Each biz_X class holds one Table<o_X>, bound to a table
 * name and a key column, and exposes lookups that return either a single row object or an os_X set
 * wrapping an array of them; both come back null when nothing matches. Values reach the properties
 * through RowMapper, which matches column names to property names without regard to case, so a
 * property renamed away from its column stays at its default. The db_X classes skip the objects
 * and return raw DataSets, and some of them join a second table.
 */
using System.Data;

namespace Parameters
{
    /// <summary>Goods (doc_Goods).</summary>
    public class o_Goods
    {
        /// <summary>
        /// The key column named by biz_Goods.Table. Table.Add leaves it out of the insert and
        /// returns the value the database generates for it.
        /// </summary>
        public int 商品ID { get; set; }
        public string 品名 { get; set; }
        public string 款号 { get; set; }
        public string 单位 { get; set; }
        public string 品牌 { get; set; }
        public string 季节 { get; set; }
        public string 分类编号 { get; set; }
        public string 条码格式 { get; set; }
        /// <summary>
        /// A price column that is NULL in the database arrives here as 0, not as an error.
        /// </summary>
        public decimal 吊牌价 { get; set; }
        public decimal 批发价 { get; set; }
        public decimal 批发价1 { get; set; }
        public decimal 批发价2 { get; set; }
        public decimal 批发价3 { get; set; }
        public decimal 会员价1 { get; set; }
        public decimal 会员价2 { get; set; }
        public decimal 会员价3 { get; set; }
        public decimal 商品折扣 { get; set; }
        public string 商品成份 { get; set; }
        public string 备注 { get; set; }
    }

    /// <summary>Goods category (doc_GoodsType).</summary>
    public class o_GoodsType
    {
        public string 分类编号 { get; set; }
        public string 名称 { get; set; }
    }

    /// <summary>Colour (doc_Color).</summary>
    public class o_Color
    {
        /// <summary>
        /// Key of doc_Color. ById parses the given text as an int, so "  7 " finds row 7.
        /// </summary>
        public int 颜色ID { get; set; }
        public string 颜色 { get; set; }
        public string 颜色编码 { get; set; }
        public int 序号 { get; set; }
        public int 色彩 { get; set; }
    }

    /// <summary>Size (doc_Size).</summary>
    public class o_Size
    {
        public int 尺码ID { get; set; }
        public string 尺码 { get; set; }
        public string 尺码编码 { get; set; }
        public int 序号 { get; set; }
    }

    /// <summary>Size group (doc_SizeGroup).</summary>
    public class o_SizeGroup
    {
        public int 尺码组ID { get; set; }
        public string 尺码组名称 { get; set; }
    }

    /// <summary>
    /// Set classes like this one come back null rather than with an empty objs array when no row
    /// matches, so callers test the result itself for null.
    /// </summary>
    public class os_SizeGroup : os_Base<o_SizeGroup> { }

    /// <summary>Colour group (doc_ColorGroup).</summary>
    public class o_ColorGroup
    {
        public int 颜色组ID { get; set; }
        public string 颜色组名称 { get; set; }
    }

    public class os_ColorGroup : os_Base<o_ColorGroup> { }

    /// <summary>Location / warehouse (doc_Lib).</summary>
    public class o_Lib
    {
        public int 仓库ID { get; set; }
        public string 仓库名称 { get; set; }
        public int 门店ID { get; set; }
        public int 序号 { get; set; }
        /// <summary>
        /// Kept as an int and not a bool, so RowMapper converts the column's numeric value
        /// directly.
        /// </summary>
        public int 是否停用 { get; set; }
    }

    public class os_Lib : os_Base<o_Lib> { }

    /// <summary>Shop (doc_Shop).</summary>
    public class o_Shop
    {
        public int 门店ID { get; set; }
        public string 名称 { get; set; }
    }

    public class os_Shop : os_Base<o_Shop> { }

    /// <summary>Customer (doc_Customer).</summary>
    public class o_Customer
    {
        public int 顾客ID { get; set; }
        public string 顾客名称 { get; set; }
        public string 联系人 { get; set; }
        public string 联系电话 { get; set; }
        public string 联系方式2 { get; set; }
        public string 顾客地址 { get; set; }
        public string 顾客备注 { get; set; }
        public string 条码 { get; set; }
        public string 选定价格 { get; set; }
        public string 会员价 { get; set; }
        public decimal 应收额 { get; set; }
        public decimal 预收款 { get; set; }
        public int 顾客类型ID { get; set; }
    }

    public class os_Customer : os_Base<o_Customer> { }

    /// <summary>Customer type (doc_CustomerType).</summary>
    public class o_CustomerType
    {
        public int 顾客类型ID { get; set; }
        public string 类型名称 { get; set; }
        public decimal 折扣 { get; set; }
    }

    public class os_CustomerType : os_Base<o_CustomerType> { }

    /// <summary>Supplier (doc_Supplier).</summary>
    public class o_Supplier
    {
        public int 供应商ID { get; set; }
        public string 名称 { get; set; }
        public string 联系人 { get; set; }
        public string 联系电话 { get; set; }
        public string 地址 { get; set; }
        public string 拼音码 { get; set; }
        public string 供应商分类 { get; set; }
        public string 供应商备注 { get; set; }
        public decimal 应付额 { get; set; }
        public decimal 预付款 { get; set; }
    }

    public class os_Supplier : os_Base<o_Supplier> { }

    /// <summary>Employee (doc_Employee).</summary>
    public class o_Employee
    {
        public int 员工ID { get; set; }
        public string 姓名 { get; set; }
        public string 联系电话 { get; set; }
        public int 门店ID { get; set; }
        public int 销售管理权 { get; set; }
    }

    public class os_Employee : os_Base<o_Employee> { }

    /// <summary>A shop's own tag price and discount of a goods (doc_ShopGoods_Price).</summary>
    public class o_ShopGoods_Price
    {
        public int 门店ID { get; set; }
        public int 商品ID { get; set; }
        public decimal 吊牌价 { get; set; }
        public decimal 商品折扣 { get; set; }
    }

    /// <summary>Small-data item of a class (doc_small_items).</summary>
    public class o_small_items
    {
        /// <summary>
        /// The key doc_small_items is declared with. The only shown query here selects by 类别
        /// instead.
        /// </summary>
        public int MainID { get; set; }
        public string 类别 { get; set; }
        public string 名称 { get; set; }
        public int 序号 { get; set; }
    }

    public class os_small_items : os_Base<o_small_items> { }

    /// <summary>Operator (sys_Operator).</summary>
    public class o_Operator
    {
        public int 操作员ID { get; set; }
        public string 姓名 { get; set; }
    }

    public class os_Operator : os_Base<o_Operator> { }

    /// <summary>Terminal (sys_ComputerLogin).</summary>
    public class o_ComputerLogin
    {
        /// <summary>
        /// The key of sys_ComputerLogin is text, so Table.ById would pass the given id as it is
        /// (null becomes "") and not parse it as a number.
        /// </summary>
        public string 本机号 { get; set; }
    }

    public class os_ComputerLogin : os_Base<o_ComputerLogin> { }

    public static class biz_Goods
    {
        /// <summary>
        /// The Table constructor looks up the key property by name and throws ArgumentException if
        /// it is missing. Because this is a static readonly field, that error would surface as a
        /// TypeInitializationException on the first use of biz_Goods.
        /// </summary>
        internal static readonly Table<o_Goods> Table = new Table<o_Goods>("doc_Goods", "商品ID");

        /// <summary>
        /// Returns the first row whose 商品ID equals the parsed id, or null. Text that is not a
        /// number becomes 0, so "abc" looks up 商品ID = 0.
        /// </summary>
        public static o_Goods Query_oByID(string id) { return Table.ById(id); }
    }

    public static class biz_Color
    {
        internal static readonly Table<o_Color> Table = new Table<o_Color>("doc_Color", "颜色ID");

        public static o_Color Query_oByID(string id) { return Table.ById(id); }
    }

    public static class biz_Size
    {
        internal static readonly Table<o_Size> Table = new Table<o_Size>("doc_Size", "尺码ID");

        public static o_Size Query_oByID(string id) { return Table.ById(id); }
    }

    public static class biz_SizeGroup
    {
        internal static readonly Table<o_SizeGroup> Table = new Table<o_SizeGroup>("doc_SizeGroup", "尺码组ID");

        /// <summary>
        /// All rows ordered by 尺码组ID, or null when the table is empty.
        /// </summary>
        public static os_SizeGroup QueryAll() { return Table.QueryAll<os_SizeGroup>(); }
    }

    public static class biz_ColorGroup
    {
        internal static readonly Table<o_ColorGroup> Table = new Table<o_ColorGroup>("doc_ColorGroup", "颜色组ID");

        public static os_ColorGroup QueryAll() { return Table.QueryAll<os_ColorGroup>(); }
    }

    public static class biz_Lib
    {
        internal static readonly Table<o_Lib> Table = new Table<o_Lib>("doc_Lib", "仓库ID");

        public static o_Lib Query_oByID(string id) { return Table.ById(id); }
        /// <summary>
        /// cond is placed after WHERE unchanged. For example, "门店ID = 3" gives "select * from
        /// doc_Lib where 门店ID = 3". Its values are not parameters, so the caller must write them as
        /// SQL literals.
        /// </summary>
        public static os_Lib Query_osByCond(string cond) { return Table.ByCond<os_Lib>(cond); }
    }

    public static class biz_Shop
    {
        internal static readonly Table<o_Shop> Table = new Table<o_Shop>("doc_Shop", "门店ID");

        public static os_Shop QueryAll() { return Table.QueryAll<os_Shop>(); }
        /// <summary>
        /// Same pattern as biz_Lib: cond is inserted after WHERE as is, and the result is null when
        /// no shop matches.
        /// </summary>
        public static os_Shop Query_osByCond(string cond) { return Table.ByCond<os_Shop>(cond); }
    }

    public static class biz_Customer
    {
        internal static readonly Table<o_Customer> Table = new Table<o_Customer>("doc_Customer", "顾客ID");

        public static o_Customer Query_oByID(string id) { return Table.ById(id); }
        public static os_Customer QueryAll() { return Table.QueryAll<os_Customer>(); }
    }

    public static class biz_CustomerType
    {
        internal static readonly Table<o_CustomerType> Table = new Table<o_CustomerType>("doc_CustomerType", "顾客类型ID");

        public static os_CustomerType QueryAll() { return Table.QueryAll<os_CustomerType>(); }
    }

    public static class biz_Supplier
    {
        internal static readonly Table<o_Supplier> Table = new Table<o_Supplier>("doc_Supplier", "供应商ID");

        public static o_Supplier Query_oByID(string id) { return Table.ById(id); }
        public static os_Supplier QueryAll() { return Table.QueryAll<os_Supplier>(); }
    }

    public static class biz_Employee
    {
        internal static readonly Table<o_Employee> Table = new Table<o_Employee>("doc_Employee", "员工ID");

        /// <summary>
        /// When cond matches several employees, only the first row the database returns is kept,
        /// and no order is imposed.
        /// </summary>
        public static o_Employee Query_oByCond(string cond) { return Table.ByCond(cond); }
        public static os_Employee Query_osByCond(string cond) { return Table.ByCond<os_Employee>(cond); }
    }

    public static class biz_ShopGoods_Price
    {
        internal static readonly Table<o_ShopGoods_Price> Table = new Table<o_ShopGoods_Price>("doc_ShopGoods_Price", "门店ID");

        /// <summary>
        /// Only a condition lookup is offered. A row belongs to both a shop and a goods, so cond
        /// should name both 门店ID and 商品ID. Otherwise the first of several rows comes back.
        /// </summary>
        public static o_ShopGoods_Price Query_oByCond(string cond) { return Table.ByCond(cond); }
    }

    public static class biz_small_items
    {
        internal static readonly Table<o_small_items> Table = new Table<o_small_items>("doc_small_items", "MainID");

        /// <summary>The items of the class, ordered by 序号.</summary>
        public static os_small_items QueryByClass(string 类别)
        {
            // A null 类别 is sent as "", so a null class matches only rows stored with an empty 类别.
            // Ordering by 序号 and then MainID gives items with equal 序号 a fixed order.
            return Table.Many<os_small_items>("select * from doc_small_items where 类别 = @p0 order by 序号, MainID", 类别 ?? "");
        }
    }

    public static class biz_Operator
    {
        internal static readonly Table<o_Operator> Table = new Table<o_Operator>("sys_Operator", "操作员ID");

        public static os_Operator QueryAll() { return Table.QueryAll<os_Operator>(); }
    }

    public static class biz_ComputerLogin
    {
        internal static readonly Table<o_ComputerLogin> Table = new Table<o_ComputerLogin>("sys_ComputerLogin", "本机号");

        /// <summary>
        /// Every terminal row, ordered by the text key 本机号, so the order is string order and not
        /// numeric.
        /// </summary>
        public static os_ComputerLogin QueryAll() { return Table.QueryAll<os_ComputerLogin>(); }
    }

    public class db_Color
    {
        /// <summary>
        /// Returns the matching doc_Color rows as a DataSet, without mapping to o_Color. Returns
        /// null when no row comes back.
        /// </summary>
        public DataSet SelectByCond(string cond) { return biz_Color.Table.Set(cond); }
    }

    public class db_Size
    {
        public DataSet SelectByCond(string cond) { return biz_Size.Table.Set(cond); }
    }

    public class db_Customer
    {
        public DataSet SelectByCond(string cond) { return biz_Customer.Table.Set(cond); }

        /// <summary>Customers matching cond, with their type's name as 顾客类型.</summary>
        public DataSet SelectCustomerByCond(string cond)
        {
            // The left join keeps customers whose 顾客类型ID has no matching type; their 顾客类型 column
            // is DBNull. Both tables have 顾客类型ID, so a cond using that column must qualify it with
            // a table name to avoid an ambiguous reference.
            return Sql.Set(@"select doc_Customer.*, doc_CustomerType.类型名称 as 顾客类型 from doc_Customer
 left join doc_CustomerType on doc_CustomerType.顾客类型ID = doc_Customer.顾客类型ID where " + cond);
        }
    }

    public class db_CustomerType
    {
        /// <summary>The discount of the customer's type, 0 when none.</summary>
        public decimal Select_折扣(string 顾客ID)
        {
            // Returns 0 when the customer does not exist, when its type has no row (because of the
            // inner join), or when 折扣 is NULL. A non-numeric 顾客ID is parsed to 0.
            return Sql.Dec(@"select doc_CustomerType.折扣 from doc_Customer
 inner join doc_CustomerType on doc_CustomerType.顾客类型ID = doc_Customer.顾客类型ID where doc_Customer.顾客ID = @p0", Sql.Id(顾客ID));
        }
    }
}
