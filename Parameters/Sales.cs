/*
 * Holds record types and table wrappers for sales tickets, sales lines, sales orders and current
 * stock, plus the sales queries that work across them. The biz_ classes pass through to one shared
 * Table per type for lookups, adds, updates and deletes. Re_重新计算票金额 rewrites a ticket's totals
 * from its lines in rec_Zhang_Out. db_Piao_Out lists goods on a ticket that exceed stock.
 * db_Zhang_Out sums sold quantities and copies lines from one ticket to another with a sign.
 */
using System;
using System.Data;
using System.Linq;
using Frame.Database.base_db;

namespace Parameters
{
    /// <summary>Sales ticket header (rec_Piao_Out).</summary>
    public class o_Piao_Out
    {
        public int 销售票ID { get; set; }
        public string 票号 { get; set; }
        public DateTime 日期 { get; set; }
        public DateTime 时间 { get; set; }
        public string 销售方式 { get; set; }
        public string 票状态 { get; set; }
        public int 门店ID { get; set; }
        public int 仓库ID { get; set; }
        public int 退入仓库ID { get; set; }
        public int 顾客ID { get; set; }
        public int 是否促销 { get; set; }
        public string 操作员 { get; set; }
        public string 业务员 { get; set; }
        public string 收款员 { get; set; }
        public string 付款方式 { get; set; }
        public string 付款说明 { get; set; }
        public string 备注 { get; set; }
        public decimal 数量 { get; set; }
        public decimal 销售金额 { get; set; }
        public decimal 成本金额 { get; set; }
        public decimal 利润 { get; set; }
        public decimal 收银 { get; set; }
        public decimal 收款额 { get; set; }
        public decimal 优惠额 { get; set; }
        public decimal 欠款额 { get; set; }
    }

    /// <summary>Sales line (rec_Zhang_Out).</summary>
    public class o_Zhang_Out
    {
        public int 销售帐ID { get; set; }
        public int 销售票ID { get; set; }
        public int 库存ID { get; set; }
        public int 商品ID { get; set; }
        public int 颜色ID { get; set; }
        public int 尺码ID { get; set; }
        public int 帐仓库ID { get; set; }
        public int 帐退入仓库ID { get; set; }
        public decimal 数量 { get; set; }
        public decimal 吊牌价 { get; set; }
        public decimal 售价 { get; set; }
        public decimal 折扣 { get; set; }
        public decimal 进价 { get; set; }
        public decimal 销售金额 { get; set; }
        public decimal 成本金额 { get; set; }
        public decimal 利润 { get; set; }
        public string 是否积分 { get; set; }
        public int 赠品标志 { get; set; }
        public string 促销 { get; set; }
        public int 促销类型 { get; set; }
        public int 促销ID { get; set; }
    }

    /// <summary>
    /// This is the collection type that biz_Zhang_Out.Query_osByCond asks Table.ByCond to build.
    /// </summary>
    public class os_Zhang_Out : os_Base<o_Zhang_Out> { }

    /// <summary>Sales order header (rec_Piao_Out_Order).</summary>
    public class o_Piao_Out_Order
    {
        public int 订单票ID { get; set; }
        public string 票号 { get; set; }
        public string 业务员 { get; set; }
        public string 状态 { get; set; }
        public string 备注 { get; set; }
        public DateTime 录入日期 { get; set; }
        public int 顾客ID { get; set; }
        public decimal 订单金额 { get; set; }
    }

    /// <summary>Current stock (rec_NowLib).</summary>
    public class o_NowLib
    {
        public int 库存ID { get; set; }
        public int 商品ID { get; set; }
        public int 颜色ID { get; set; }
        public int 尺码ID { get; set; }
        public int 仓库ID { get; set; }
        public decimal 库存数量 { get; set; }
        public decimal 进价 { get; set; }
    }

    public static class biz_Piao_Out
    {
        internal static readonly Table<o_Piao_Out> Table = new Table<o_Piao_Out>("rec_Piao_Out", "销售票ID");

        public static o_Piao_Out Query_oByID(string id) { return Table.ById(id); }
        /// <summary>
        /// cond is handed unchanged to Table.ByCond, and one record comes back, unlike the os_
        /// collection form used for lines.
        /// </summary>
        public static o_Piao_Out Query_oByCond(string cond) { return Table.ByCond(cond); }
        /// <summary>
        /// newID is passed by ref so Table.Add can hand back the new key. The bool reports success.
        /// </summary>
        public static bool Add(o_Piao_Out o, ref int newID) { return Table.Add(o, ref newID); }
        public static bool Modify(o_Piao_Out o, string fields) { return Table.Modify(o, fields); }
        public static bool Delete(string id) { return Table.Delete(id); }

        /// <summary>
        /// Sets the ticket's 数量, 销售金额, 成本金额 and 利润 to the sums over its lines. "" on success,
        /// else the message.
        /// </summary>
        public static string Re_重新计算票金额(string 销售票ID)
        {
            try
            {
                // Each of the four subqueries sums one column over the ticket's lines, and all of
                // them use the same @p0. coalesce turns "no lines" into 0 instead of null. For
                // example, lines with 数量 2 and 3 and 销售金额 100 and 150 give the ticket 数量 5 and
                // 销售金额 250.
                int n = dbFunction.ExecuteSql(@"update rec_Piao_Out set
 数量 = (select coalesce(sum(数量), 0) from rec_Zhang_Out where 销售票ID = @p0),
 销售金额 = (select coalesce(sum(销售金额), 0) from rec_Zhang_Out where 销售票ID = @p0),
 成本金额 = (select coalesce(sum(成本金额), 0) from rec_Zhang_Out where 销售票ID = @p0),
 利润 = (select coalesce(sum(利润), 0) from rec_Zhang_Out where 销售票ID = @p0)
 where 销售票ID = @p0", Sql.Id(销售票ID));
                // n is tested against 0. When no ticket row was touched, the id is reported as
                // missing rather than as success.
                return n > 0 ? "" : "重新计算票金额失败：销售票 " + 销售票ID + " 不存在";
            }
            catch (Exception ex)
            {
                // Failures come back as text, not as exceptions, so callers test the result
                // against "".
                return "重新计算票金额失败：" + ex.Message;
            }
        }
    }

    public static class biz_Zhang_Out
    {
        /// <summary>
        /// The line table is keyed on 销售帐ID. Lines belong to a ticket through their 销售票ID column.
        /// </summary>
        internal static readonly Table<o_Zhang_Out> Table = new Table<o_Zhang_Out>("rec_Zhang_Out", "销售帐ID");

        public static o_Zhang_Out Query_oByID(string id) { return Table.ById(id); }
        public static os_Zhang_Out Query_osByCond(string cond) { return Table.ByCond<os_Zhang_Out>(cond); }
        public static bool Add(o_Zhang_Out o, ref int newID) { return Table.Add(o, ref newID); }
        /// <summary>
        /// This overload passes no field list to Table.Modify, unlike the one below.
        /// </summary>
        public static bool Modify(o_Zhang_Out o) { return Table.Modify(o); }
        public static bool Modify(o_Zhang_Out o, string fields) { return Table.Modify(o, fields); }
        public static bool Delete(string id) { return Table.Delete(id); }

        /// <summary>Deletes every line of the ticket (a ticket without lines is fine).</summary>
        public static bool DeleteByPiao(string 销售票ID) { return Table.DeleteWhere("销售票ID = @p0", Sql.Id(销售票ID)); }
    }

    public static class biz_Piao_Out_Order
    {
        internal static readonly Table<o_Piao_Out_Order> Table = new Table<o_Piao_Out_Order>("rec_Piao_Out_Order", "订单票ID");

        public static o_Piao_Out_Order Query_oByID(string id) { return Table.ById(id); }
    }

    public static class biz_NowLib
    {
        internal static readonly Table<o_NowLib> Table = new Table<o_NowLib>("rec_NowLib", "库存ID");

        public static o_NowLib Query_oByID(string id) { return Table.ById(id); }

        /// <summary>The sum of 库存数量 of the matching stock rows, 0 when none.</summary>
        public static decimal QueryShuLiang_ByCond(string cond)
        {
            // cond is appended after "where" as it stands, so it must be a complete SQL condition.
            // When no stock row matches, coalesce returns 0.
            return Sql.Dec("select coalesce(sum(库存数量), 0) from rec_NowLib where " + cond);
        }
    }

    public class db_Piao_Out
    {
        /// <summary>The number of sale tickets.</summary>
        public int GetCount() { return Sql.Int("select count(*) from rec_Piao_Out"); }

        /// <summary>The number of sale lines.</summary>
        public int GetCountLines() { return Sql.Int("select count(*) from rec_Zhang_Out"); }

        /// <summary>
        /// The ticket's goods whose quantity, summed per stock record, exceeds the stock: 品名, 款号,
        /// 颜色, 尺码, 数量, 库存数量. Null when nothing is short.
        /// </summary>
        public DataSet Select负库存商品(string 销售票ID)
        {
            // Subquery z adds up the ticket's lines per stock record, goods, colour and size. Two
            // lines of the same stock record with 3 and 4 are therefore checked as 7 against the
            // stock. The left join to rec_NowLib treats a missing stock row as stock 0, so any
            // positive quantity there is listed. For example, stock 5 against 7 sold gives a row
            // with 数量 7 and 库存数量 5.
            return Sql.Set(@"select doc_Goods.品名, doc_Goods.款号, doc_Color.颜色, doc_Size.尺码, z.数量,
 coalesce(rec_NowLib.库存数量, 0) as 库存数量
from (select 库存ID, 商品ID, 颜色ID, 尺码ID, sum(数量) as 数量 from rec_Zhang_Out
      where 销售票ID = @p0 group by 库存ID, 商品ID, 颜色ID, 尺码ID) z
left join rec_NowLib on rec_NowLib.库存ID = z.库存ID
left join doc_Goods on doc_Goods.商品ID = z.商品ID
left join doc_Color on doc_Color.颜色ID = z.颜色ID
left join doc_Size on doc_Size.尺码ID = z.尺码ID
where z.数量 > coalesce(rec_NowLib.库存数量, 0)
order by z.库存ID", Sql.Id(销售票ID));
        }
    }

    public class db_Zhang_Out
    {
        /// <summary>
        /// Σ 数量 of the lines of paid sale tickets (票状态 已收款) under the given " and ..." condition
        /// (商品ID, 门店ID, 日期, 促销ID); the open ticket being checked adds its own quantity.
        /// </summary>
        public decimal Get_销售量(string andCond)
        {
            // andCond is appended after the 已收款 filter, so it must start with " and". An empty
            // string sums every paid ticket. Open tickets are never counted here.
            return Sql.Dec(@"select coalesce(sum(rec_Zhang_Out.数量), 0) from rec_Zhang_Out
 inner join rec_Piao_Out on rec_Piao_Out.销售票ID = rec_Zhang_Out.销售票ID where rec_Piao_Out.票状态 = '已收款' " + andCond);
        }

        /// <summary>Σ 数量 of the ticket's non-gift lines whose goods the promotion covers.</summary>
        public decimal Get_销售量_促销(string 销售票ID, string 促销ID)
        {
            // A null 赠品标志 counts as 0, so only lines flagged exactly 1 are left out as gifts.
            // Goods count only when Set_Marketing_Detail lists them under this 促销ID.
            return Sql.Dec(@"select coalesce(sum(数量), 0) from rec_Zhang_Out
 where 销售票ID = @p0 and coalesce(赠品标志, 0) <> 1
 and 商品ID in (select 商品ID from Set_Marketing_Detail where 促销ID = @p1)", Sql.Id(销售票ID), Sql.Id(促销ID));
        }

        /// <summary>
        /// Copies the lines of 原票ID (only those of the ID list when it is not "") onto 新票ID,
        /// 数量 and the amounts times 符号.
        /// </summary>
        public bool Copy_Add_帐明细(string 新票ID, string 原票ID, int 符号, string 销售帐IDs)
        {
            try
            {
                // The column list comes from the Table mapping of o_Zhang_Out. This keeps the
                // insert list and the select list in the same order.
                string[] cols = biz_Zhang_Out.Table.Columns.Select(p => p.Name).ToArray();
                // 销售票ID takes the new ticket id, and the four quantity and amount columns are
                // multiplied by 符号. Every other column is copied as it stands. With 符号 -1, a line
                // of 数量 2 and 销售金额 200 becomes -2 and -200.
                string[] values = cols.Select(c =>
                    c == "销售票ID" ? "@p0"
                    : (c == "数量" || c == "销售金额" || c == "成本金额" || c == "利润") ? c + " * @p2"
                    : c).ToArray();
                // 销售帐IDs is placed raw inside "in (...)", so it must be a comma list such as
                // "5,7". Null or "" copies all lines of the original ticket, inserted in the order
                // of 销售帐ID.
                string sql = "insert into rec_Zhang_Out (" + string.Join(", ", cols) + ") select " + string.Join(", ", values)
                    + " from rec_Zhang_Out where 销售票ID = @p1"
                    + (string.IsNullOrEmpty(销售帐IDs) ? "" : " and 销售帐ID in (" + 销售帐IDs + ")")
                    + " order by 销售帐ID";
                // The parameter order matches the SQL: @p0 is the new ticket, @p1 is the original
                // and @p2 is the sign.
                dbFunction.ExecuteSql(sql, Sql.Id(新票ID), Sql.Id(原票ID), 符号);
                return true;
            }
            catch (Exception)
            {
                // Any exception gives false with no message, so the caller cannot tell what
                // failed.
                return false;
            }
        }
    }
}
