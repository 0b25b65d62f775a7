/*
 * Tests the sale-pricing and ticket-check routines of Biz_销售 against real database rows. Each test
 * first empties the pricing, promotion, stock, ticket and customer tables through Clean. It then
 * builds only the rows it needs with the small insert helpers. Their fixed column values
 * (wholesale 60 and 55, member price 66, line price 100, cost 40) are the numbers the assertions
 * compare against. Results are read back through the biz_ query helpers, and tests that change
 * global_Set settings put them back in finally blocks.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Frame;
using Parameters;
using Xunit;

namespace Common.Tests
{
    /// <summary>Jobs 5-7: prices, promotions and the ticket checks of Biz_销售, against the test database.</summary>
    public class PriceTests
    {
        /// <summary>
        /// Child tables come before their parents in the list: lines before tickets, promotion
        /// detail tables before Set_Marketing. Each test then starts with none of these rows,
        /// whatever the previous test left.
        /// </summary>
        static void Clean() => Db.Clean("rec_Zhang_Out", "rec_Piao_Out", "rec_NowLib", "Set_Marketing_Bargain", "Set_Marketing_Detail", "Set_Marketing_Rebate",
                "Set_Marketing", "doc_ShopGoods_Price", "doc_Customer", "doc_CustomerType", "doc_Goods");

        /// <summary>
        /// Inserts goods with style K1 and fixed 批发价 60, 批发价2 55 and 会员价2 66, which Job5 and the
        /// member-price test expect; the new 商品ID comes from the returning clause. A 商品折扣 of 0 is
        /// the default, and the discount test treats 0 as no discount.
        /// </summary>
        static int Goods(decimal 吊牌价, decimal 商品折扣 = 0, string 品名 = "衬衫") => Db.Id("insert into doc_Goods (品名, 款号, 吊牌价, 商品折扣, 批发价, 批发价2, 会员价2) values (@p0, 'K1', @p1, @p2, 60, 55, 66) returning 商品ID",
            品名, 吊牌价, 商品折扣);

        /// <summary>
        /// Stock row in warehouse 1 with 进价 40; lines pass the returned 库存ID so their units count
        /// against this row's 库存数量.
        /// </summary>
        static int Stock(int 商品ID, decimal 库存数量) => Db.Id("insert into rec_NowLib (商品ID, 仓库ID, 库存数量, 进价) values (@p0, 1, @p1, 40) returning 库存ID", 商品ID, 库存数量);

        /// <summary>
        /// Ticket dated daysAgo days before today and flagged 是否促销 = 1. The date and 门店ID let the
        /// limit test place sales before the promotion's start or in another shop, and 销售方式 lets a
        /// wholesale-return ticket be built.
        /// </summary>
        static int Ticket(int 门店ID = 1, int daysAgo = 0, string 销售方式 = "POS销售") => Db.Id("insert into rec_Piao_Out (票号, 日期, 销售方式, 门店ID, 是否促销) values ('T', @p0, @p1, @p2, 1) returning 销售票ID",
            DateTime.Today.AddDays(-daysAgo), 销售方式, 门店ID);

        /// <summary>
        /// Sale line priced 100 with cost 40 and 销售金额 = 100 × 数量, so 2 units start at 200. 促销类型 is
        /// 1 whenever a 促销ID is given and 0 otherwise, and a 库存ID of 0 ties the line to no stock
        /// row.
        /// </summary>
        static int Line(int 票ID, int 商品ID, decimal 数量, int 库存ID = 0, int 促销ID = 0) => Db.Id(@"insert into rec_Zhang_Out (销售票ID, 库存ID, 商品ID, 数量, 吊牌价, 售价, 进价, 销售金额, 促销ID, 促销类型, 是否积分)
 values (@p0, @p1, @p2, @p3, 100, 100, 40, 100 * @p3, @p4, case when @p4 = 0 then 0 else 1 end, '是') returning 销售帐ID",
            票ID, 库存ID, 商品ID, 数量, 促销ID);

        /// <summary>A promotion of shop 1, on, all day, from 5 days ago to 5 days ahead.</summary>
        static int Promo(string 类型说明, int 促销类型, int 是否启用日期 = 0, decimal 参数1 = 0, decimal 参数2 = 0, decimal 参数3 = 0) => Db.Id(@"insert into Set_Marketing (门店ID, 促销类型, 类型说明, 是否启用, 是否启用日期, 开始日期, 结束日期, 开始时段, 结束时段, 是否积分, 参数1, 参数2, 参数3)
 values (1, @p0, @p1, '是', @p2, @p3, @p4, '2000-01-01 00:00:00', '2000-01-01 23:59:59', '否', @p5, @p6, @p7) returning 促销ID",
            促销类型, 类型说明, 是否启用日期, DateTime.Today.AddDays(-5), DateTime.Today.AddDays(5), 参数1, 参数2, 参数3);

        static o_Zhang_Out LineOf(int id) => biz_Zhang_Out.Query_oByID(id.ToString());
        /// <summary>
        /// The condition is built by concatenation; 票ID is always a number the test itself created.
        /// </summary>
        static os_Zhang_Out Lines(object 票ID) => biz_Zhang_Out.Query_osByCond("销售票ID=" + 票ID);
        /// <summary>
        /// Reads the ticket header's 销售金额, which the assertions expect to follow line price
        /// changes, for example 50 + 2 × 80 = 210.
        /// </summary>
        static decimal Total(int 票ID) => biz_Piao_Out.Query_oByID(票ID.ToString()).销售金额;

        [Fact]
        public void Job5_prices_use_the_shop_tag_price_the_discount_plan_and_the_wholesale_choice()
        {
            Clean();
            // Goods tagged 100 with a 0.9 discount; the shop-1 price row below raises the tag to
            // 120 but leaves its own discount at 0.
            int g = Goods(100, 0.9m);
            Db.Exec("insert into doc_ShopGoods_Price (门店ID, 商品ID, 吊牌价, 商品折扣) values (1, @p0, 120, 0)", g);
            // The customer's chosen price column is 批发价2, so the wholesale lookup is expected to
            // return 55 from that goods column, not 60 from 批发价.
            int 客 = Db.Id("insert into doc_Customer (顾客名称, 选定价格) values ('批发客', '批发价2') returning 顾客ID");

            Assert.Equal(120m, Biz_销售.Get_吊牌价(g, 1).吊牌价);
            // Shop 2 has no price row, so the passed-in 100 comes back unchanged.
            Assert.Equal(100m, Biz_销售.get门店售价(2, g, 100m));
            Info_销售_价格 p = Biz_销售.Get_GoodsSellPrice("", g.ToString(), false);
            Assert.Equal(108m, p._Price_售价);   // shop tag 120 x goods discount 0.9
            Assert.Null(p._oMarketing);
            // An unknown goods ID yields null rather than a price object.
            Assert.Null(Biz_销售.Get_GoodsSellPrice("", "999999", false));

            o_Goods goods = biz_Goods.Query_oByID(g.ToString());
            Assert.Equal(55m, Biz_销售.Get_批发价(biz_Customer.Query_oByID(客.ToString()), goods));
            // With no chosen column the plain 批发价 60 is used.
            Assert.Equal(60m, Biz_销售.Get_批发价(new o_Customer { 选定价格 = null }, goods));
        }

        [Fact]
        public void Job6_promotions_set_change_and_cancel_special_and_tiered_prices_on_a_ticket()
        {
            Clean();
            int g = Goods(100), h = Goods(100);
            // Valid special at 50 for goods g, inside its dates and all-day hours.
            int 特价 = Promo("特价促销", 1);
            Db.Exec("insert into Set_Marketing_Bargain values (@p0, @p1, 50, 0)", 特价, g);
            int 时段外 = Promo("特价促销", 1);   // newer, but its hours 00:00-00:00 exclude now
            Db.Exec("update Set_Marketing set 结束时段 = 开始时段 where 促销ID = @p0", 时段外);
            Db.Exec("insert into Set_Marketing_Bargain values (@p0, @p1, 40, 0)", 时段外, g);
            // Tiered promotion for goods h through Set_Marketing_Detail, with rates 0.9, 0.8 and
            // 0.7 in 参数1 to 参数3; in the assertions below 倍数 2 picks 0.8 and 倍数 3 picks 0.7.
            int 打折 = Promo("买xx件打xx折", 3, 0, 0.9m, 0.8m, 0.7m);
            Db.Exec("insert into Set_Marketing_Detail values (@p0, @p1)", 打折, h);

            // Goods g resolves to the 50 special. The newer 40 special is skipped because it lies
            // outside its hours, and Promo's 是否积分 '否' carries into _Is_积分.
            Info_销售_价格 p = Biz_销售.Get_GoodsSellPrice("", g.ToString(), true);
            Assert.Equal(50m, p._Price_售价);
            Assert.Equal(特价, p._oMarketing.促销ID);
            Assert.Equal("否", p._Is_积分);
            Assert.Equal(1, Biz_销售.Get_商品特价(p).int_倍数);
            o_Marketing m打折 = biz_Marketing.Query_oByID(打折.ToString());
            // 倍数 2 gives 100 × 0.8 = 80 and reports the 0.8 rate.
            Info_销售_价格 t = Biz_销售.Get_促销价(new Info_促销活动 { oMarketing = m打折, int_倍数 = 2 }, h, new Info_销售_价格());
            Assert.Equal(80m, t._Price_售价);
            Assert.Equal(0.8m, t.deci_促销折扣率);

            int 票 = Ticket();
            int lg = Line(票, g, 1), lh = Line(票, h, 2);
            // Applies promotions to both lines. g (1 unit) gets the 50 special and h (2 units)
            // reaches tier 2 at 80 each, so the header becomes 50 + 2 × 80 = 210.
            Assert.True(Biz_销售.update_销售票促销(票));
            Assert.Equal(50m, LineOf(lg).售价);
            Assert.Equal(特价, LineOf(lg).促销ID);
            Assert.Equal(80m, LineOf(lh).售价);   // 2 units: tier 2
            Assert.Equal(210m, Total(票));
            // An empty string means every promotion on the ticket is still valid.
            Assert.Equal("", Biz_销售.Check_促销有效(票.ToString()));

            // A third tier: only the tiered line changes, the special stays.
            Assert.Equal("", Biz_销售.改数量_更新促销活动信息(票.ToString(), new Info_促销活动 { oMarketing = m打折, int_倍数 = 3 }, false));
            // Tier 3 prices h at 70, giving 50 + 2 × 70 = 190, while the special line stays at 50.
            Assert.Equal(70m, LineOf(lh).售价);
            Assert.Equal(190m, Total(票));

            // Cancelling clears 促销ID on both lines and restores the 100 price, so the total
            // becomes 100 + 2 × 100 = 300.
            Assert.Equal("", Biz_销售.取消促销_回复售价(票.ToString()));
            Assert.Equal(new[] { 0, 0 }, new[] { LineOf(lg).促销ID, LineOf(lh).促销ID });
            Assert.Equal(300m, Total(票));
            // An unknown ticket ID returns a message instead of throwing.
            Assert.Equal("获取销售票信息失败", Biz_销售.取消促销_回复售价("999999"));
        }

        [Fact]
        public void Job7_ticket_checks_price_below_cost_whole_ticket_with_progress_and_shortage_dialog()
        {
            Clean();
            bool 提示 = false;
            // Price 8 under cost 10 is refused when below-cost sales are not allowed. With the
            // flag true the result is empty and the ref 提示 is set, so the caller can warn instead.
            Assert.Equal("售价低于进价，无法销售", Biz_销售.Check_售价是否低于进价(8, 10, false, "衬衫", ref 提示));
            Assert.Equal("", Biz_销售.Check_售价是否低于进价(8, 10, true, "衬衫", ref 提示));
            Assert.True(提示);
            // A negative price gives its own message even when below-cost sales are allowed.
            Assert.Equal("商品售价错误", Biz_销售.Check_售价是否低于进价(-1, 0, true, "衬衫", ref 提示));

            int g = Goods(100), s = Stock(g, 200);
            int 票 = Ticket();
            // 101 one-unit lines on the same stock row of 200; the check is expected to show its
            // progress window for this ticket.
            for (int i = 0; i < 101; i++) Line(票, g, 1, s);

            // The progress window lives only during the call: watch it from another thread.
            string caption = null;
            bool stop = false;
            // Polls Application.OpenForms every millisecond. Enumerating it off the UI thread can
            // throw InvalidOperationException when a form opens or closes meanwhile, which is
            // swallowed and retried on the next tick.
            Thread watcher = new Thread(() =>
            {
                for (; !stop; Thread.Sleep(1))
                    try { foreach (Form f in Application.OpenForms) if (f is Frm_进度条) caption = ((Frm_进度条)f).lb_Caption.Text; }
                    catch (InvalidOperationException) { }
            });
            watcher.Start();
            string re = Biz_销售.Check_整票是否满足条件(Lines(票).objs, false);
            // stop is set only after the check returns, and Join makes the last caption write
            // visible before the assertions read it.
            stop = true;
            watcher.Join();
            Assert.Equal("", re);
            Assert.Equal("正在检查销售情况...", caption);
            // The progress form is expected to be closed again by the time the check returns.
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is Frm_进度条);

            // 101 units against a stock of 100: the dialog only informs and saving stops.
            Db.Exec("update rec_NowLib set 库存数量 = 100");
            string text = null;
            bool cancelShown = true;
            int rows = 0;
            // The handler records the dialog's message, whether Cancel is visible and the grid's
            // row count, then presses OK. With negative stock not allowed, Cancel is expected
            // hidden.
            Ui.When<FrmD_整单提示>(f =>
            {
                text = Ui.Find<Label>(f, "lb_提示").Text;
                cancelShown = Ui.Find<Button>(f, "btn_Cancel").Visible;
                rows = Ui.Find<DataGridView>(f, "dgv_明细").Rows.Count;
                Ui.Click(f, "btn_Ok");
            });
            // The 101 lines share one stock row and show as a single dialog row; the result is
            // false even though OK was pressed.
            Assert.False(Biz_销售.Check销售票_数量超过库存(票.ToString()));
            Assert.Equal("以下商品库存不足,无法审核 ", text);
            Assert.False(cancelShown);
            Assert.Equal(1, rows);
        }

        [Fact]
        public void Discount_rules_take_the_lowest_or_multiply_a_shop_discount_overrides_and_member_prices_replace_them()
        {
            Clean();
            int g = Goods(100, 0.9m), plain = Goods(100);
            // Customer type with discount 0.8; the VIP customer below also names 会员价2 as its
            // member price column.
            int 类型 = Db.Id("insert into doc_CustomerType (类型名称, 折扣) values ('VIP', 0.8) returning 顾客类型ID");
            string vip = Db.Id("insert into doc_Customer (顾客名称, 顾客类型ID, 会员价) values ('VIP客', @p0, '会员价2') returning 顾客ID", 类型).ToString();
            string 散客 = Db.Id("insert into doc_Customer (顾客名称) values ('散客') returning 顾客ID").ToString();
            o_Goods goods = biz_Goods.Query_oByID(g.ToString());
            // Saved so the finally block can put the global pricing settings back for later tests.
            string 方案 = global_Set.str_售价方案, 规则 = global_Set.str_折扣规则;
            try
            {
                global_Set.str_售价方案 = "折扣计算";
                global_Set.str_折扣规则 = "取最低折扣";
                // Lowest discount: min(0.8, 0.9) = 0.8, so 100 × 0.8 = 80.
                Assert.Equal(80m, Biz_销售.Get_售价方案(goods, vip)._Price_售价);
                Assert.Equal(90m, Biz_销售.Get_售价方案(goods, 散客)._Price_售价);   // a type discount of 0 is none
                // No discounts and an empty customer ID leave the tag price 100.
                Assert.Equal(100m, Biz_销售.Get_售价方案(biz_Goods.Query_oByID(plain.ToString()), "")._Price_售价);
                global_Set.str_折扣规则 = "折上折";
                // Discount on discount: 100 × 0.9 × 0.8 = 72.
                Assert.Equal(72m, Biz_销售.Get_售价方案(goods, vip)._Price_售价);

                // The shop's discount replaces the goods discount.
                Db.Exec("insert into doc_ShopGoods_Price (门店ID, 商品ID, 吊牌价, 商品折扣) values (@p0, @p1, 100, 0.7)", global_Set.iShopID, g);
                // The shop's 0.7 replaces the goods' 0.9, so 100 × 0.7 × 0.8 = 56; under lowest
                // discount 0.7 beats 0.8, giving 70 below.
                Assert.Equal(56m, Biz_销售.Get_售价方案(goods, vip)._Price_售价);
                global_Set.str_折扣规则 = "取最低折扣";
                Assert.Equal(70m, Biz_销售.Get_售价方案(goods, vip)._Price_售价);

                global_Set.str_售价方案 = "会员价";
                // Member-price scheme: the VIP customer's column 会员价2 holds 66, and a customer
                // without one gets the tag 100.
                Assert.Equal(66m, Biz_销售.Get_售价方案(goods, vip)._Price_售价);
                Assert.Equal(100m, Biz_销售.Get_售价方案(goods, 散客)._Price_售价);
            }
            finally
            {
                global_Set.str_售价方案 = 方案;
                global_Set.str_折扣规则 = 规则;
            }
        }

        [Fact]
        public void Special_price_limit_counts_this_shops_sales_since_the_start_date()
        {
            Clean();
            // 是否启用日期 = 1 enforces the dates, and the bargain row below limits the special to 10
            // units.
            int g = Goods(100), 特价 = Promo("特价促销", 1, 1);
            Db.Exec("insert into Set_Marketing_Bargain values (@p0, @p1, 50, 10)", 特价, g);
            o_Marketing m = biz_Marketing.Query_oByID(特价.ToString());
            o_Goods goods = biz_Goods.Query_oByID(g.ToString());
            Line(Ticket(daysAgo: 10), g, 100, 0, 特价);   // before the start date
            Line(Ticket(门店ID: 2), g, 100, 0, 特价);      // another shop
            int 已售 = Ticket();
            // Of the sales made so far, only these 8 units fall in the same shop and inside the
            // dates.
            Line(已售, g, 8, 0, 特价);
            Db.Exec("update rec_Piao_Out set 票状态 = '已收款'");   // sold: paid tickets
            Line(Ticket(), g, 100, 0, 特价);                          // an open ticket is not sold yet

            // One more unit still fits the limit: 9 sold.
            Line(已售, g, 1, 0, 特价);
            // 9 sold is still under 10, so the special still applies.
            Assert.Equal(50m, Biz_销售.Get_GoodsSellPrice("", g.ToString(), true)._Price_售价);
            Assert.NotNull(Biz_销售.Get_商品特价(m, goods));
            Line(已售, g, 1, 0, 特价);   // 10 sold: the plain price again
            Info_销售_价格 p = Biz_销售.Get_GoodsSellPrice("", g.ToString(), true);
            Assert.Equal(100m, p._Price_售价);
            Assert.Null(p._oMarketing);
            Assert.Null(Biz_销售.Get_商品特价(m, goods));

            // At saving: a single line above the limit, then sold plus wanted above it.
            int 票 = Ticket();
            // A new open ticket wanting 11 units on its own already exceeds the limit of 10.
            int l = Line(票, g, 11, 0, 特价);
            Assert.StartsWith("\r\n衬衫K1, 超出了限量10", Biz_销售.Check_促销有效(票.ToString()));
            // With 3 wanted, 10 already sold plus 3 passes the limit and gives the second message.
            Db.Exec("update rec_Zhang_Out set 数量 = 3 where 销售帐ID = @p0", l);
            Assert.EndsWith(",无法再售卖", Biz_销售.Check_促销有效(票.ToString()));

            // Without enforced dates there is no limit.
            Db.Exec("update Set_Marketing set 是否启用日期 = 0");
            // Without enforced dates neither the save check nor the price lookup applies the
            // limit.
            Assert.Equal("", Biz_销售.Check_促销有效(票.ToString()));
            Assert.Equal(50m, Biz_销售.Get_GoodsSellPrice("", g.ToString(), true)._Price_售价);
        }

        [Fact]
        public void Promotion_validity_follows_the_switch_end_date_time_of_day_and_special_entry()
        {
            Clean();
            int g = Goods(100), 特价 = Promo("特价促销", 1);
            Db.Exec("insert into Set_Marketing_Bargain values (@p0, @p1, 50, 0)", 特价, g);
            // A ticket with no lines fails with the line-fetch message.
            Assert.Equal("获取销售帐信息失败", Biz_销售.Check_促销有效(Ticket().ToString()));
            int t = Ticket();
            Line(t, g, 1, 0, 特价);
            string 票 = t.ToString();
            // Applies an update to every Set_Marketing row (one here) and returns g's current
            // price: 50 while the special applies, 100 otherwise.
            Func<string, decimal> 改 = set => { Db.Exec("update Set_Marketing set " + set); return Biz_销售.Get_GoodsSellPrice("", g.ToString(), true)._Price_售价; };

            // A past end date counts only when the dates are enforced.
            Assert.Equal(50m, 改("结束日期 = current_date - 1"));
            Assert.Equal("", Biz_销售.Check_促销有效(票));
            Assert.Equal(100m, 改("是否启用日期 = 1"));
            Assert.Equal("\r\n衬衫K1,促销已经到结束日期", Biz_销售.Check_促销有效(票));
            Assert.Equal(50m, 改("结束日期 = current_date"));   // valid through the whole end date
            Assert.Equal("", Biz_销售.Check_促销有效(票));

            // Switching the promotion off drops the price back to 100 and reports it stopped.
            Assert.Equal(100m, 改("是否启用 = '否'"));
            Assert.EndsWith(",促销已经停用", Biz_销售.Check_促销有效(票));
            // Equal start and end times leave no valid hours.
            改("是否启用 = '是', 结束时段 = 开始时段");
            Assert.EndsWith(",不在促销时段内", Biz_销售.Check_促销有效(票));
            改("结束时段 = '2000-01-01 23:59:59'");
            // Deleting the bargain row keeps the promotion but ends the special for g.
            Db.Exec("delete from Set_Marketing_Bargain");
            Assert.EndsWith(",已经停止了特价", Biz_销售.Check_促销有效(票));
            // With no promotion row left, the line's 促销ID matches nothing.
            Db.Exec("delete from Set_Marketing");
            Assert.EndsWith(",无促销", Biz_销售.Check_促销有效(票));
        }

        [Fact]
        public void Whole_ticket_check_sums_lines_per_stock_and_reports_missing_goods_stock_and_invalid_promotions()
        {
            Clean();
            // Goods named 优惠返利 with a 0 tag and no stock; the expected result has no message for
            // its line.
            int g = Goods(100), h = Goods(100, 0, "裤子"), 返利 = Goods(0, 0, "优惠返利");
            int s = Stock(g, 6), sh = Stock(h, 10);
            // A disabled special without dates, reached only through its ID on the last line.
            int 停用 = Db.Id("insert into Set_Marketing (门店ID, 促销类型, 类型说明, 是否启用) values (1, 1, '特价促销', '否') returning 促销ID");
            int 票 = Ticket();
            // Lines of g on stock s are summed per stock row, 3 + 4 = 7 against 6, giving one
            // message.
            Line(票, g, 3, s); Line(票, h, -1, Stock(h, 1)); Line(票, g, 4, s);   // a return line after a short one has no message
            Line(票, 返利, 1);
            // Unknown goods and, next, a line of h with no stock row each add a message.
            Line(票, 999999, 1);
            Line(票, h, 1);
            Line(票, h, 1, sh, 停用);
            string re = Biz_销售.Check_整票是否满足条件(Lines(票).objs, false);
            // Messages come in line order, each prefixed by CRLF.
            Assert.Equal("\r\n衬衫 K1   开单数量7>库存数量6\r\n商品不存在,商品ID=999999\r\n商品无库存,库存ID=0\r\n裤子K1,促销已经停用", re);

            // A wholesale return of h with no stock row passes.
            int 退 = Ticket(销售方式: "批发退货");
            Line(退, h, -1);
            Assert.Equal("", Biz_销售.Check_整票是否满足条件(Lines(退).objs, false));
            // null is reported as an empty ticket.
            Assert.Equal("空票", Biz_销售.Check_整票是否满足条件(null, false));
        }

        [Fact]
        public void Shortage_dialog_asks_when_negative_stock_is_allowed_and_stays_closed_when_nothing_is_short()
        {
            Clean();
            int g = Goods(100), s = Stock(g, 3);
            int 票 = Ticket();
            Line(票, g, 2, s);
            bool done = false, shown = false;
            // The handler matches only while done is false, so it cannot catch a dialog from the
            // later part of the test; shown stays false when 2 units meet a stock of 3.
            Ui.When(f => !done && f is FrmD_整单提示, f => { shown = true; Ui.Click(f, "btn_Ok"); });
            Assert.True(Biz_销售.Check销售票_数量超过库存(票.ToString()));
            done = true;
            Assert.False(shown);

            Line(票, g, 2, s);   // 4 against 3
            bool allow = global_Set.Allow产生负库存;
            try
            {
                // Allowing negative stock turns the dialog into a question: Cancel returns false
                // and OK returns true.
                global_Set.Allow产生负库存 = true;
                string text = null;
                Ui.When<FrmD_整单提示>(f => { text = Ui.Find<Label>(f, "lb_提示").Text; Ui.Click(f, "btn_Cancel"); });
                Assert.False(Biz_销售.Check销售票_数量超过库存(票.ToString()));
                Assert.Equal("以下商品库存不足,是否继续？ ", text);
                Ui.When<FrmD_整单提示>(f => Ui.Click(f, "btn_Ok"));
                Assert.True(Biz_销售.Check销售票_数量超过库存(票.ToString()));
            }
            finally
            {
                global_Set.Allow产生负库存 = allow;
            }
        }
    }
}
