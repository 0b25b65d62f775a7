/*
 * Holds record types for purchase tickets, purchase orders and stock transfers, plus static
 * lookups that each bind one type to its database table. Each biz_ class builds one shared Table
 * for a table name and key column, and its Query_oByID passes the id string straight to that
 * Table. db_Piao_In has no state and counts whole tables.
 */
using System;

namespace Parameters
{
    /// <summary>Purchase / stock-in ticket header (rec_Piao_In).</summary>
    public class o_Piao_In
    {
        public int 入库票ID { get; set; }
        public string 票号 { get; set; }
        public DateTime 日期 { get; set; }
        public DateTime 时间 { get; set; }
        /// <summary>
        /// 供应商ID and 仓库ID are the integer keys of the ticket's supplier and warehouse.
        /// </summary>
        public int 供应商ID { get; set; }
        public int 仓库ID { get; set; }
        public string 操作员 { get; set; }
        public string 票状态 { get; set; }
        public string 付款方式 { get; set; }
        public string 备注 { get; set; }
        public decimal 入库金额 { get; set; }
        public decimal 付款额 { get; set; }
        public decimal 欠款额 { get; set; }
        public decimal 优惠额 { get; set; }
    }

    /// <summary>Purchase order header (rec_Piao_In_Order).</summary>
    public class o_Piao_In_Order
    {
        public int 订单票ID { get; set; }
        public string 票号 { get; set; }
        public string 操作员 { get; set; }
        public string 经办人 { get; set; }
        public string 状态 { get; set; }
        public string 备注 { get; set; }
        public DateTime 录入日期 { get; set; }
        public DateTime 交货日期 { get; set; }
        /// <summary>
        /// 品种数 is a decimal here, while the ID fields are int.
        /// </summary>
        public decimal 品种数 { get; set; }
        public int 供应商ID { get; set; }
        public int 仓库ID { get; set; }
    }

    /// <summary>Stock transfer header (rec_Piao_To).</summary>
    public class o_Piao_To
    {
        public int 调库票ID { get; set; }
        public string 票号 { get; set; }
        public DateTime 日期 { get; set; }
        public decimal 品种数 { get; set; }
        public decimal 调库金额 { get; set; }
        public string 操作员 { get; set; }
        public string 审核状态 { get; set; }
        public string 备注 { get; set; }
        /// <summary>
        /// The transfer keeps two warehouse keys: 从仓库ID for where goods leave and 到仓库ID for where
        /// they arrive.
        /// </summary>
        public int 从仓库ID { get; set; }
        public int 到仓库ID { get; set; }
    }

    public static class biz_Piao_In
    {
        /// <summary>
        /// The key column name passed here is the same text as the 入库票ID property, and the Table is
        /// created once, when the class is first used.
        /// </summary>
        internal static readonly Table<o_Piao_In> Table = new Table<o_Piao_In>("rec_Piao_In", "入库票ID");

        public static o_Piao_In Query_oByID(string id) { return Table.ById(id); }
    }

    public static class biz_Piao_In_Order
    {
        internal static readonly Table<o_Piao_In_Order> Table = new Table<o_Piao_In_Order>("rec_Piao_In_Order", "订单票ID");

        public static o_Piao_In_Order Query_oByID(string id) { return Table.ById(id); }
    }

    public static class biz_Piao_To
    {
        internal static readonly Table<o_Piao_To> Table = new Table<o_Piao_To>("rec_Piao_To", "调库票ID");

        public static o_Piao_To Query_oByID(string id) { return Table.ById(id); }
    }

    /// <summary>
    /// Both counts cover every row of the table, with no filter on date or status. GetCountLines
    /// counts rec_Zhang_In rather than the ticket table.
    /// </summary>
    public class db_Piao_In
    {
        /// <summary>The number of purchase tickets.</summary>
        public int GetCount() { return Sql.Int("select count(*) from rec_Piao_In"); }

        /// <summary>The number of purchase lines.</summary>
        public int GetCountLines() { return Sql.Int("select count(*) from rec_Zhang_In"); }
    }
}
