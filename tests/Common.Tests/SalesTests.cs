using System;
using System.Linq;
using Frame;
using Parameters;
using Xunit;

namespace Common.Tests
{
    /// <summary>Jobs 1-4 and 8: sale lines and tickets of Biz_销售 (add, merge, delete, modify, customer, copies), against the test database.</summary>
    public class SalesTests
    {
        private static int 商品, 库存;

        /// <summary>Goods with tag 200 (goods discount as given) and a stock of it: cost 90, quantity as given.</summary>
        private static void Setup(decimal 库存数量, decimal 商品折扣 = 0.75m)
        {
            Db.Clean("rec_Zhang_Out", "rec_Piao_Out", "rec_NowLib", "doc_ShopGoods_Price", "doc_Customer", "doc_CustomerType", "doc_Goods", "sys_BusyState");
            商品 = Db.Id("insert into doc_Goods (品名, 款号, 吊牌价, 商品折扣) values ('衬衫', 'K1', 200, @p0) returning 商品ID", 商品折扣);
            库存 = Db.Id("insert into rec_NowLib (商品ID, 仓库ID, 库存数量, 进价) values (@p0, 1, @p1, 90) returning 库存ID", 商品, 库存数量);
        }

        private static o_Piao_Out NewTicket(string 销售方式 = "POS销售", string 票号 = "P0001")
        {
            return new o_Piao_Out { 票号 = 票号, 日期 = DateTime.Today, 销售方式 = 销售方式, 门店ID = 1, 仓库ID = 1, 票状态 = "未收款" };
        }

        /// <summary>Adds a line of the setup's stock at the price plan's price for no customer, as the sales screen does.</summary>
        private static string Add(o_Piao_Out p, decimal 数量, bool 新增明细行 = false, bool 允许超出 = false, Info_销售_价格 info = null)
        {
            o_Goods g = biz_Goods.Query_oByID(商品.ToString());
            int zid = 0;
            return Biz_销售.Add_销售帐(p, g, biz_NowLib.Query_oByID(库存.ToString()), info ?? Biz_销售.Get_售价方案(g, ""), 数量, ref zid, 新增明细行, 允许超出);
        }

        private static o_Zhang_Out[] Lines(int 票ID)
        {
            os_Zhang_Out os = biz_Zhang_Out.Query_osByCond("销售票ID=" + 票ID + " order by 销售帐ID");
            return os == null ? new o_Zhang_Out[0] : os.objs;
        }

        private static o_Piao_Out Ticket(int 票ID) { return biz_Piao_Out.Query_oByID(票ID.ToString()); }

        private static string Busy(int 票ID)
        {
            return string.Join(",", Db.Table("select 功能 from sys_BusyState where 票ID = @p0", 票ID).Rows.Cast<System.Data.DataRow>().Select(r => r[0]));
        }

        // Job 1: a new POS ticket is saved with its first line and marked busy; a second add of the same stock merges;
        // the older add_销售帐 merges only on the same stock, cost, price and points flag.
        [Fact]
        public void Job1_add_saves_a_new_busy_ticket_and_merges_lines()
        {
            Setup(10);
            o_Piao_Out p = NewTicket();
            Assert.Equal("", Add(p, 2));
            Assert.True(p.销售票ID > 0);
            Assert.Equal("收银开单", Busy(p.销售票ID));
            o_Zhang_Out l = Lines(p.销售票ID).Single();
            Assert.Equal(new[] { 2m, 150m, 0.75m, 180m, 120m }, new[] { l.数量, l.售价, l.折扣, l.成本金额, l.利润 });
            Assert.Equal("是", l.是否积分);

            Assert.Equal("", Add(p, 3));
            Assert.Equal(5m, Lines(p.销售票ID).Single().数量);
            Assert.Equal(750m, Ticket(p.销售票ID).销售金额);

            int zid = 0;
            o_Zhang_Out same = biz_Zhang_Out.Query_oByID(l.销售帐ID.ToString());
            same.数量 = 1;
            Assert.Equal("", Biz_销售.add_销售帐(p, same, ref zid));
            same.售价 = 140; same.销售金额 = 140;
            Assert.Equal("", Biz_销售.add_销售帐(p, same, ref zid));
            Assert.Equal(new[] { 6m, 1m }, Lines(p.销售票ID).Select(x => x.数量));
            Assert.Equal(6 * 150m + 140m, Ticket(p.销售票ID).销售金额);
        }

        // Job 2: a paid ticket is not deleted; deleting a line recomputes the totals; an unpaid ticket goes with its lines.
        [Fact]
        public void Job2_delete_refuses_a_paid_ticket_and_recomputes_after_a_line()
        {
            Setup(10);
            int t = Db.Id("insert into rec_Piao_Out (票号, 销售方式, 票状态, 数量, 销售金额) values ('P1', '批发出库', '已收款', 3, 450) returning 销售票ID");
            int a = Db.Id("insert into rec_Zhang_Out (销售票ID, 库存ID, 数量, 售价, 销售金额, 成本金额, 利润) values (@p0, @p1, 1, 150, 150, 90, 60) returning 销售帐ID", t, 库存);
            Db.Exec("insert into rec_Zhang_Out (销售票ID, 库存ID, 数量, 售价, 销售金额, 成本金额, 利润) values (@p0, @p1, 2, 150, 300, 180, 120)", t, 库存);

            Assert.Equal("已经收款无法删除", Biz_销售.Delete_PiaoZhang_销售(t.ToString()));
            Assert.Equal(2, Lines(t).Length);

            Assert.Equal("", Biz_销售.Delete_Zhang_销售(a.ToString(), t.ToString()));
            o_Piao_Out p = Ticket(t);
            Assert.Equal(new[] { 2m, 300m, 180m, 120m }, new[] { p.数量, p.销售金额, p.成本金额, p.利润 });

            Db.Exec("update rec_Piao_Out set 票状态 = '未收款' where 销售票ID = @p0", t);
            Assert.Equal("", Biz_销售.Delete_PiaoZhang_销售(t.ToString()));
            Assert.Null(Ticket(t));
            Assert.Empty(Lines(t));
            Assert.Equal("获取ID为：" + t + "的销售单失败", Biz_销售.Delete_PiaoZhang_销售(t.ToString()));
        }

        // Job 3: quantity and price of a line change with its amounts, discount and the ticket totals.
        [Fact]
        public void Job3_modify_quantity_and_price_recomputes_line_and_ticket()
        {
            Setup(10);
            o_Piao_Out p = NewTicket();
            Add(p, 2);
            string id = Lines(p.销售票ID)[0].销售帐ID.ToString();

            Assert.Equal("", Biz_销售.Modify_数量售价_销售(id, 4, "数量"));
            Assert.Equal("", Biz_销售.Modify_数量售价_销售(id, 120, "售价"));
            o_Zhang_Out l = biz_Zhang_Out.Query_oByID(id);
            Assert.Equal(new[] { 4m, 120m, 0.6m, 480m, 360m, 120m }, new[] { l.数量, l.售价, l.折扣, l.销售金额, l.成本金额, l.利润 });
            o_Piao_Out t = Ticket(p.销售票ID);
            Assert.Equal(new[] { 4m, 480m, 120m }, new[] { t.数量, t.销售金额, t.利润 });
            Assert.Equal("帐空，无法修改数量", Biz_销售.Modify_数量售价_销售("999999", 1, "数量"));
        }

        // Job 4: the customer's type discount reprices the non-gift lines; without repricing the price stays.
        [Fact]
        public void Job4_change_customer_reprices_lines_but_not_gifts()
        {
            Setup(10, 0);
            int 类型 = Db.Id("insert into doc_CustomerType (类型名称, 折扣) values ('VIP', 0.8) returning 顾客类型ID");
            int 顾客 = Db.Id("insert into doc_Customer (顾客名称, 顾客类型ID) values ('甲', @p0) returning 顾客ID", 类型);
            o_Piao_Out p = NewTicket("批发出库");
            Add(p, 2);
            Add(p, 1);
            o_Zhang_Out[] ls = Lines(p.销售票ID);
            Assert.Equal(200m, ls[0].售价);
            Biz_销售.Modify_数量售价_销售(ls[1].销售帐ID.ToString(), 0, "设为赠品");

            Assert.Equal("", Biz_销售.Modify_更改顾客(p.销售票ID.ToString(), 顾客, true));
            ls = Lines(p.销售票ID);
            Assert.Equal(new[] { 160m, 0.8m, 320m }, new[] { ls[0].售价, ls[0].折扣, ls[0].销售金额 });
            Assert.Equal(new[] { 0m, 1m }, new[] { ls[1].售价, ls[1].赠品标志 });
            Assert.Equal(顾客, Ticket(p.销售票ID).顾客ID);
            Assert.Equal(320m, Ticket(p.销售票ID).销售金额);

            Db.Exec("update rec_Zhang_Out set 是否积分 = '否' where 销售帐ID = @p0", ls[0].销售帐ID);
            Assert.Equal("", Biz_销售.Modify_更改顾客(p.销售票ID.ToString(), 0, false));
            Assert.Equal(160m, Lines(p.销售票ID)[0].售价);
            Assert.Equal("是", Lines(p.销售票ID)[0].是否积分);   // the price plan earns points again
            Assert.Equal(0, Ticket(p.销售票ID).顾客ID);
            Assert.Equal("票不存在", Biz_销售.Modify_更改顾客("999999", 顾客, true));
        }

        // Job 8: the issue copy keeps every line; the return copy takes the chosen lines negated with negated totals; both busy.
        [Fact]
        public void Job8_copies_a_ticket_as_issue_and_as_negated_return()
        {
            Setup(10);
            o_Piao_Out src = NewTicket("批发出库");
            Add(src, 2);
            Add(src, 1);
            o_Zhang_Out[] ls = Lines(src.销售票ID);

            o_Piao_Out n = NewTicket("批发出库", "C1");
            Assert.Equal("", Biz_销售.CreateAllPiaoOut_销售出库(src, n));
            Assert.Equal(new[] { 2m, 1m }, Lines(n.销售票ID).Select(x => x.数量));
            Assert.Equal("销售出库开单", Busy(n.销售票ID));

            o_Piao_Out r = NewTicket("批发退货", "R1");
            Assert.Equal("", Biz_销售.CreateAllPiaoOut_销售退货(src, r, ls[0].销售帐ID.ToString()));
            o_Zhang_Out back = Lines(r.销售票ID).Single();
            Assert.Equal(new[] { -2m, -300m, -180m, -120m }, new[] { back.数量, back.销售金额, back.成本金额, back.利润 });
            Assert.Equal(new[] { 150m, 库存 }, new[] { back.售价, back.库存ID });
            o_Piao_Out t = Ticket(r.销售票ID);
            Assert.Equal(new[] { -2m, -300m, -180m, -120m }, new[] { t.数量, t.销售金额, t.成本金额, t.利润 });
            Assert.Equal("销售退货开单", Busy(r.销售票ID));

            int before = Db.Table("select * from rec_Piao_Out").Rows.Count;
            Assert.Equal("用于生成复制销售单的入库单不能为空", Biz_销售.CreateAllPiaoOut_销售出库(null, NewTicket()));
            Assert.Equal("获取销售帐失败", Biz_销售.CreateAllPiaoOut_销售退货(src, NewTicket(), "999999"));
            Assert.Equal(before, Db.Table("select * from rec_Piao_Out").Rows.Count);
        }

        // The stock check runs on the merged quantity of a POS line, passes with the allow flag or negative stock allowed;
        // a new line (forced, or any non-POS sale) is not merged and not checked; a zero quantity is never sold.
        [Fact]
        public void Merged_quantity_is_checked_against_stock_unless_allowed()
        {
            Setup(5);
            o_Piao_Out p = NewTicket();
            Assert.Equal("", Add(p, 3));
            Assert.Equal(" 开单数量6>库存数量5", Add(p, 3));
            Assert.Equal(3m, Lines(p.销售票ID).Single().数量);
            Assert.Equal(450m, Ticket(p.销售票ID).销售金额);
            Assert.Equal("", Add(p, 3, 允许超出: true));
            Assert.Equal(6m, Lines(p.销售票ID).Single().数量);

            int zid = 0;
            o_Zhang_Out same = Lines(p.销售票ID)[0];
            same.数量 = 1;
            Assert.Equal(" 开单数量7>库存数量5", Biz_销售.add_销售帐(p, same, ref zid));
            bool old = global_Set.Allow产生负库存;
            try
            {
                global_Set.Allow产生负库存 = true;
                Assert.Equal("", Add(p, 1));
                Assert.Equal("数量为0,无法售卖", Biz_销售.Check_数量是否超出库存(new o_Zhang_Out { 库存ID = 库存 }));
            }
            finally { global_Set.Allow产生负库存 = old; }
            Assert.Equal(7m, Lines(p.销售票ID).Single().数量);

            Assert.Equal("", Add(p, 9, 新增明细行: true));
            Assert.Equal(new[] { 7m, 9m }, Lines(p.销售票ID).Select(x => x.数量));
            o_Piao_Out w = NewTicket("批发出库", "W1");
            Add(w, 1);
            Add(w, 1);
            Assert.Equal(2, Lines(w.销售票ID).Length);
        }

        // A new ticket whose number is taken gets the next number of the day; when its first line fails, the ticket is undone.
        [Fact]
        public void New_ticket_takes_the_next_number_and_is_undone_with_a_failed_line()
        {
            Setup(10);
            o_Piao_Out a = NewTicket(), b = NewTicket();
            Add(a, 1);
            Assert.Equal("", Add(b, 1));
            Assert.Equal(DateTime.Today.ToString("yyyyMMdd") + "0001", Ticket(b.销售票ID).票号);

            o_Piao_Out c = NewTicket("POS销售", "P9");
            Assert.Equal("新增失败", Add(c, 1, info: new Info_销售_价格 { _Price_售价 = 1e14m }));
            Assert.Equal(0, c.销售票ID);
            Assert.Null(biz_Piao_Out.Query_oByCond("票号='P9'"));
            Assert.Equal(2, Db.Table("select * from sys_BusyState").Rows.Count);
        }

        // Setting a gift zeroes price, discount and sales, drops points and promotion and keeps the cost as a loss;
        // cancelling it prices the line with the given value.
        [Fact]
        public void Gift_is_free_without_points_or_promotion_and_cancel_prices_it_again()
        {
            Setup(10);
            o_Piao_Out p = NewTicket();
            Add(p, 2);
            string id = Lines(p.销售票ID)[0].销售帐ID.ToString();
            Db.Exec("update rec_Zhang_Out set 促销 = '特价促销', 促销ID = 5, 促销类型 = 1 where 销售帐ID = @p0", int.Parse(id));

            Assert.Equal("", Biz_销售.Modify_数量售价_销售(id, 0, "设为赠品"));
            o_Zhang_Out l = biz_Zhang_Out.Query_oByID(id);
            Assert.Equal(new[] { 0m, 0m, 0m, -180m }, new[] { l.售价, l.折扣, l.销售金额, l.利润 });
            Assert.Equal(new object[] { "否", "", 0, 0, 1 }, new object[] { l.是否积分, l.促销, l.促销ID, l.促销类型, l.赠品标志 });
            Assert.Equal(-180m, Ticket(p.销售票ID).利润);

            Assert.Equal("", Biz_销售.Modify_数量售价_销售(id, 120, "取消赠品"));
            l = biz_Zhang_Out.Query_oByID(id);
            Assert.Equal(new[] { 120m, 0.6m, 240m, 60m }, new[] { l.售价, l.折扣, l.销售金额, l.利润 });
            Assert.Equal(new object[] { "是", 0 }, new object[] { l.是否积分, l.赠品标志 });
            Assert.Equal(240m, Ticket(p.销售票ID).销售金额);
        }
    }
}
