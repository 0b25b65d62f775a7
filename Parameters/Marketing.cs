/*
 * Maps the promotion tables and finds the promotions in force at a given moment. The shared
 * condition 有效条件 reads the moment from @p0, so both Query_os_有效活动 and Select_促销_特价 pass `when` as
 * their first and only parameter. Caller filters are appended after that condition. Special prices
 * and covered goods are read from the Bargain and Detail tables, by condition or by promotion and
 * goods id.
 */
using System;
using System.Data;

namespace Parameters
{
    /// <summary>Promotion (Set_Marketing).</summary>
    public class o_Marketing
    {
        public int 促销ID { get; set; }
        public int 门店ID { get; set; }
        public int 促销类型 { get; set; }
        public string 类型说明 { get; set; }
        /// <summary>
        /// Compared with the literal '是' in 有效条件, so any other text, or NULL, leaves the promotion
        /// off.
        /// </summary>
        public string 是否启用 { get; set; }
        /// <summary>
        /// Only the value 1 makes the date range count; NULL is treated as 0 through coalesce.
        /// </summary>
        public int 是否启用日期 { get; set; }
        public DateTime 开始日期 { get; set; }
        public DateTime 结束日期 { get; set; }
        /// <summary>
        /// Only the time of day is compared. A column read back as a TimeSpan is mapped by
        /// RowMapper to DateTime.MinValue plus that span, so 09:30 becomes 0001-01-01 09:30.
        /// </summary>
        public DateTime 开始时段 { get; set; }
        public DateTime 结束时段 { get; set; }
        public string 是否积分 { get; set; }
        public decimal 参数1 { get; set; }
        public decimal 参数2 { get; set; }
        public decimal 参数3 { get; set; }
    }

    public class os_Marketing : os_Base<o_Marketing> { }

    /// <summary>Special price of a goods in a promotion (Set_Marketing_Bargain).</summary>
    public class o_Marketing_Bargain
    {
        public int 促销ID { get; set; }
        public int 商品ID { get; set; }
        public decimal 特价 { get; set; }
        public decimal 限量 { get; set; }
    }

    public class os_Marketing_Bargain : os_Base<o_Marketing_Bargain> { }

    /// <summary>Goods covered by a promotion (Set_Marketing_Detail).</summary>
    public class o_Marketing_Detail
    {
        public int 促销ID { get; set; }
        public int 商品ID { get; set; }
    }

    public class os_Marketing_Detail : os_Base<o_Marketing_Detail> { }

    /// <summary>A promotion that applies, with its multiple.</summary>
    public class Info_促销活动
    {
        public int int_倍数;
        public o_Marketing oMarketing;
    }

    public static class biz_Marketing
    {
        internal static readonly Table<o_Marketing> Table = new Table<o_Marketing>("Set_Marketing", "促销ID");

        /// <summary>Switched on, and when 是否启用日期 is 1 its dates include the day of @p0.</summary>
        internal const string 有效条件 = " Set_Marketing.是否启用 = '是' and (coalesce(Set_Marketing.是否启用日期, 0) <> 1"
            + " or cast(@p0 as date) between Set_Marketing.开始日期 and Set_Marketing.结束日期)"
            + " and cast(@p0 as time) between cast(Set_Marketing.开始时段 as time) and cast(Set_Marketing.结束时段 as time) ";

        public static o_Marketing Query_oByID(string id) { return Table.ById(id); }

        /// <summary>The promotions valid at `when`, narrowed by the " and ..." filter.</summary>
        public static os_Marketing Query_os_有效活动(string andFilter, DateTime when)
        {
            // andFilter must be empty or begin with " and", because it directly follows 有效条件. For
            // example, at 14:00 a switched-on promotion with 是否启用日期 0 and times 09:00–18:00 is
            // returned. A time window whose start is later than its end matches no time, since
            // between needs start ≤ end.
            return Table.Many<os_Marketing>("select * from Set_Marketing where " + 有效条件 + andFilter + " order by 促销ID", when);
        }
    }

    public static class biz_Marketing_Bargain
    {
        internal static readonly Table<o_Marketing_Bargain> Table = new Table<o_Marketing_Bargain>("Set_Marketing_Bargain", "促销ID");

        public static o_Marketing_Bargain Query_oByCond(string cond) { return Table.ByCond(cond); }
        public static os_Marketing_Bargain Query_osByCond(string cond) { return Table.ByCond<os_Marketing_Bargain>(cond); }

        /// <summary>
        /// Looks up by both ids, because 促销ID alone, the key given to the Table, does not single
        /// out one goods. Each id is parsed as an int, and text that is not a number becomes 0.
        /// </summary>
        public static o_Marketing_Bargain Query_oByID(string 促销ID, string 商品ID)
        {
            return Table.First("select * from Set_Marketing_Bargain where 促销ID = @p0 and 商品ID = @p1", Sql.Id(促销ID), Sql.Id(商品ID));
        }
    }

    public static class biz_Marketing_Detail
    {
        internal static readonly Table<o_Marketing_Detail> Table = new Table<o_Marketing_Detail>("Set_Marketing_Detail", "促销ID");

        public static os_Marketing_Detail Query_osByCond(string cond) { return Table.ByCond<os_Marketing_Detail>(cond); }
    }

    public class db_Marketing
    {
        /// <summary>
        /// The valid special-price rows (促销类型 1) at `when` under the " and ... order by ..."
        /// fragment: 限量, 是否启用日期, 开始日期, 促销ID, 是否积分, 特价. Null when there is none.
        /// </summary>
        public DataSet Select_促销_特价(string andCondOrderBy, DateTime when)
        {
            // Only type-1 promotions are selected. andCondOrderBy follows 有效条件, so it may add "
            // and ..." clauses before its order by, but it must not contain a second WHERE. The
            // quoted alias keeps the column name 促销ID as written, while the other columns come
            // back as PostgreSQL returns them.
            return Sql.Set(@"select Set_Marketing_Bargain.限量, Set_Marketing.是否启用日期, Set_Marketing.开始日期,
 Set_Marketing.促销ID as ""促销ID"", Set_Marketing.是否积分, Set_Marketing_Bargain.特价
from Set_Marketing inner join Set_Marketing_Bargain on Set_Marketing_Bargain.促销ID = Set_Marketing.促销ID
where Set_Marketing.促销类型 = 1 and " + biz_Marketing.有效条件 + andCondOrderBy, when);
        }

        /// <summary>Whether the promotion's detail table holds the goods.</summary>
        public bool is_促销包含商品(int 促销ID, int 商品ID)
        {
            // True for one or more matching detail rows. A NULL count result is read as 0, which
            // gives false.
            return Sql.Int("select count(*) from Set_Marketing_Detail where 促销ID = @p0 and 商品ID = @p1", 促销ID, 商品ID) > 0;
        }
    }
}
