/*
 * Tests of the Parameters layer's biz_ and db_ classes against the test database. The Ticket and
 * Line helpers insert rec_Piao_Out and rec_Zhang_Out rows through Db.Id and return their keys.
 * Each test first empties the tables it reads, so counts and first rows depend only on its own
 * inserts. The tests cover the object mapper (Add, Modify, Delete, queries), SelectMaxNum
 * numbering, sys_BusyState rows, promotion lookups, sold-quantity sums, copying lines, and the
 * listing of goods short of stock.
 */
using System;
using System.Data;
using Parameters;
using Xunit;

namespace Common.Tests
{
    /// <summary>The rules of the Parameters layer that the jobs rest on, against the test database.</summary>
    public class ParametersTests
    {
        /// <summary>
        /// Inserts a ticket for today with 销售方式 'POS销售' and 门店ID 1, and returns its 销售票ID.
        /// </summary>
        private static int Ticket(string 票号 = "T1", int 顾客ID = 0, decimal 欠款额 = 0)
        {
            return Db.Id("insert into rec_Piao_Out (票号, 日期, 销售方式, 门店ID, 顾客ID, 欠款额) values (@p0, @p1, 'POS销售', 1, @p2, @p3) returning 销售票ID",
                票号, DateTime.Today, 顾客ID, 欠款额);
        }

        private static int Line(int 票ID, int 商品ID, decimal 数量, decimal 金额, int 库存ID = 0, int 促销ID = 0, int 赠品标志 = 0)
        {
            // Fixes 售价 at 10 and sets 成本金额 and 利润 each to half of 金额 in SQL, so 金额 100 gives 50
            // and 50, as the copy checks expect.
            return Db.Id(@"insert into rec_Zhang_Out (销售票ID, 库存ID, 商品ID, 数量, 售价, 销售金额, 成本金额, 利润, 促销ID, 赠品标志)
 values (@p0, @p1, @p2, @p3, 10, @p4, @p4 / 2, @p4 / 2, @p5, @p6) returning 销售帐ID", 票ID, 库存ID, 商品ID, 数量, 金额, 促销ID, 赠品标志);
        }

        [Fact]
        public void Lines_map_by_name_without_case_and_Add_Modify_Delete_write_the_row()
        {
            Db.Clean("rec_Zhang_Out", "rec_Piao_Out");
            int 票ID = Ticket();
            o_Zhang_Out o = new o_Zhang_Out { 销售票ID = 票ID, 商品ID = 5, 颜色ID = 7, 尺码ID = 9, 数量 = 2, 售价 = 15.5m, 是否积分 = "是" };
            int id = 0;
            // Add reports success and gives the new key through ref.
            Assert.True(biz_Zhang_Out.Add(o, ref id));
            Assert.True(id > 0);

            // PostgreSQL gives the column back as 颜色id; the mapper still fills 颜色ID.
            Assert.Equal("颜色id", Db.Table("select 颜色ID from rec_Zhang_Out").Columns[0].ColumnName);
            o_Zhang_Out back = biz_Zhang_Out.Query_oByID(id.ToString());
            Assert.Equal(7, back.颜色ID);
            Assert.Equal(9, back.尺码ID);
            Assert.Equal(15.5m, back.售价);
            // A NULL text column comes back as "", not null.
            Assert.Equal("", back.促销);   // NULL text comes back as ""

            // Only the listed columns are written.
            back.售价 = 20; back.数量 = 99;
            // Only 售价 is written, so the 数量 of 99 never reaches the row and 2 is read back.
            Assert.True(biz_Zhang_Out.Modify(back, "售价"));
            o_Zhang_Out after = biz_Zhang_Out.Query_osByCond("销售票ID=" + 票ID).objs[0];
            Assert.Equal(20m, after.售价);
            Assert.Equal(2m, after.数量);

            // Without a list every column is written; an unknown column fails.
            after.数量 = 3;
            Assert.True(biz_Zhang_Out.Modify(after));
            Assert.Equal(3m, biz_Zhang_Out.Query_oByID(id.ToString()).数量);
            // An unknown column name makes Modify return false rather than throw.
            Assert.False(biz_Zhang_Out.Modify(after, "没有这列"));

            Assert.True(biz_Zhang_Out.Delete(id.ToString()));
            // Deleting a row that is already gone returns false.
            Assert.False(biz_Zhang_Out.Delete(id.ToString()));
            Assert.Null(biz_Zhang_Out.Query_oByID(id.ToString()));
            // An empty result gives null, not an empty list.
            Assert.Null(biz_Zhang_Out.Query_osByCond("销售票ID=" + 票ID));
            // DeleteByPiao returns true even when the ticket has no lines left.
            Assert.True(biz_Zhang_Out.DeleteByPiao(票ID.ToString()));
        }

        [Fact]
        public void SelectMaxNum_gives_the_next_number_of_the_date()
        {
            Db.Clean("rec_Zhang_Out", "rec_Piao_Out");
            DateTime d = new DateTime(2024, 5, 1);
            // With no ticket on the date, the number is yyyyMMdd followed by 0001.
            Assert.Equal("202405010001", Biz_Common.SelectMaxNum("销售票", d));
            Ticket("202405010007");
            Ticket("202405020009");
            Ticket("20240501x");
            // The highest number for 2024-05-01 is ...0007, so ...0008 is next. Neither the 05-02
            // number nor "20240501x" changes the result.
            Assert.Equal("202405010008", Biz_Common.SelectMaxNum("销售票", d));
            Assert.Equal(DateTime.Today, Biz_Common.CurrentDate());
        }

        [Fact]
        public void SetBusy_票_records_and_frees_the_ticket()
        {
            Db.Clean("sys_BusyState");
            Assert.True(My_System.忙状态控制.SetBusy_票(BusyState_功能.收银开单, 12, false));
            // Repeating the same 功能 and 票ID adds no second row.
            Assert.True(My_System.忙状态控制.SetBusy_票(BusyState_功能.收银开单, 12, false));
            Assert.True(My_System.忙状态控制.SetBusy_票(BusyState_功能.销售出库开单, 12, false));
            // The count of 2 shows there is one row per 功能 for the same ticket.
            Assert.Equal(2, Db.Table("select * from sys_BusyState where 票ID = 12").Rows.Count);

            // Passing true removes only the row of that 功能; the other one stays.
            Assert.True(My_System.忙状态控制.SetBusy_票(BusyState_功能.收银开单, 12, true));
            DataTable t = Db.Table("select 功能 from sys_BusyState where 票ID = 12");
            Assert.Equal(1, t.Rows.Count);
            Assert.Equal("销售出库开单", t.Rows[0][0]);
        }

        private static int Promotion(string 是否启用, int 是否启用日期, DateTime 开始, DateTime 结束, int 促销类型 = 1, int 门店ID = 1)
        {
            // 开始时段 and 结束时段 cover the whole day, so only the date fields decide these tests.
            return Db.Id(@"insert into Set_Marketing (门店ID, 促销类型, 类型说明, 是否启用, 是否启用日期, 开始日期, 结束日期, 开始时段, 结束时段, 是否积分)
 values (@p0, @p1, '特价促销', @p2, @p3, @p4, @p5, '2000-01-01 00:00:00', '2000-01-01 23:59:59', '否') returning 促销ID", 门店ID, 促销类型, 是否启用, 是否启用日期, 开始, 结束);
        }

        [Fact]
        public void Query_os_有效活动_keeps_switched_on_promotions_in_their_dates()
        {
            Db.Clean("Set_Marketing");
            DateTime when = new DateTime(2024, 5, 10, 15, 30, 0);
            // 2024-05-10 15:30 still falls inside an end date of 2024-05-10, so the end date
            // counts as a whole day.
            int inDates = Promotion("是", 1, new DateTime(2024, 5, 1), new DateTime(2024, 5, 10));
            Promotion("是", 1, new DateTime(2024, 5, 11), new DateTime(2024, 5, 20));
            // With 是否启用日期 0 the dates are ignored, and this 2020 promotion still counts.
            int undated = Promotion("是", 0, new DateTime(2020, 1, 1), new DateTime(2020, 1, 2));
            Promotion("否", 0, when, when);
            int otherShop = Promotion("是", 0, when, when, 1, 2);

            os_Marketing os = biz_Marketing.Query_os_有效活动("", when);
            // Results follow the order the rows were inserted, which is also ascending 促销ID here.
            // The not-yet-started and switched-off promotions are left out.
            Assert.Equal(new[] { inDates, undated, otherShop }, Array.ConvertAll(os.objs, o => o.促销ID));
            Assert.Equal(new DateTime(2024, 5, 10), os.objs[0].结束日期);

            os = biz_Marketing.Query_os_有效活动(" and 门店ID =2", when);
            Assert.Equal(otherShop, os.objs[0].促销ID);
            Assert.Single(os.objs);
            // No matching promotion gives null.
            Assert.Null(biz_Marketing.Query_os_有效活动(" and 门店ID =3", when));
        }

        [Fact]
        public void Select_促销_特价_gives_valid_special_prices_and_is_促销包含商品_reads_the_detail()
        {
            Db.Clean("Set_Marketing", "Set_Marketing_Bargain", "Set_Marketing_Detail");
            DateTime when = new DateTime(2024, 5, 10, 9, 0, 0);
            int old = Promotion("是", 1, new DateTime(2024, 5, 1), new DateTime(2024, 5, 31));
            int newer = Promotion("是", 1, new DateTime(2024, 5, 2), new DateTime(2024, 5, 31));
            int expired = Promotion("是", 1, new DateTime(2024, 4, 1), new DateTime(2024, 4, 30));
            // 促销类型 2 is used to check that only type 1 rows appear in the special-price result.
            int notSpecial = Promotion("是", 0, when, when, 2);
            foreach (int p in new[] { old, newer, expired, notSpecial })
                Db.Exec("insert into Set_Marketing_Bargain (促销ID, 商品ID, 特价, 限量) values (@p0, 5, @p1, 10)", p, 50m + p);

            // The condition text carries its own order by; 促销Id desc puts the newer promotion
            // first.
            DataSet ds = new db_Marketing().Select_促销_特价("   and 门店ID =1 and 商品ID = 5 order by 促销类型 ,set_marketing.促销Id desc", when);
            DataRow r = ds.Tables[0].Rows[0];
            // Only old and newer remain: expired is outside its dates, and notSpecial has the
            // wrong 促销类型.
            Assert.Equal(2, ds.Tables[0].Rows.Count);
            Assert.Equal(newer.ToString(), r["促销ID"].ToString());
            Assert.Equal(50m + newer, (decimal)r["特价"]);
            Assert.Equal(10m, (decimal)r["限量"]);
            Assert.Equal("1", r["是否启用日期"].ToString());
            Assert.Equal(new DateTime(2024, 5, 2), (DateTime)r["开始日期"]);
            Assert.Equal("否", r["是否积分"]);
            Assert.Null(new db_Marketing().Select_促销_特价(" and 商品ID = 6", when));

            Db.Exec("insert into Set_Marketing_Detail (促销ID, 商品ID) values (@p0, 5)", notSpecial);
            Assert.True(new db_Marketing().is_促销包含商品(notSpecial, 5));
            Assert.False(new db_Marketing().is_促销包含商品(notSpecial, 6));
            // is_促销包含商品 reads Set_Marketing_Detail only: old has a Bargain row for 商品 5 but no
            // detail row, so it is false.
            Assert.False(new db_Marketing().is_促销包含商品(old, 5));
        }

        [Fact]
        public void Sales_quantities_and_copying_lines()
        {
            Db.Clean("rec_Zhang_Out", "rec_Piao_Out", "Set_Marketing_Detail");
            int 票ID = Ticket();
            Db.Exec("update rec_Piao_Out set 日期 = '2024-05-03', 票状态 = '已收款' where 销售票ID = @p0", 票ID);
            int a = Line(票ID, 5, 2, 100, 1, 7);
            int b = Line(票ID, 6, 3, 60, 2, 7);
            Line(票ID, 5, 1, 0, 1, 7, 1);      // gift
            Line(票ID, 9, 4, 40, 3, 0);
            int other = Ticket("T2");
            Db.Exec("update rec_Piao_Out set 日期 = '2024-04-30', 门店ID = 1, 票状态 = '已收款' where 销售票ID = @p0", other);
            Line(other, 5, 10, 100, 1, 7);
            // This ticket is never given 已收款, and its 50 is left out of both sums below.
            Line(Ticket("T4"), 5, 50, 100, 1, 7);   // open ticket: not sold yet
            Db.Exec("insert into Set_Marketing_Detail (促销ID, 商品ID) values (7, 5), (7, 6)");

            db_Zhang_Out db = new db_Zhang_Out();
            // From 2024-05-01, 商品 5 with 促销 7 has line a (2) and the gift line (1), giving 3.
            Assert.Equal(3m, db.Get_销售量(" and  商品id =5 and 门店id =1 and 日期>=#2024-05-01#  and 促销ID =7"));
            // From 2024-04-01, the other ticket's 10 is added: 3 + 10 = 13.
            Assert.Equal(13m, db.Get_销售量(" and  商品id =5 and 门店id =1 and 日期>=#2024-04-01#  and 促销ID =7"));
            // Lines a (2) and b (3) give 5; the gift line's 1 is not counted here, although
            // Get_销售量 counted it.
            Assert.Equal(5m, db.Get_销售量_促销(票ID.ToString(), "7"));
            // A promotion with no lines gives 0, not null.
            Assert.Equal(0m, db.Get_销售量_促销(票ID.ToString(), "8"));

            int copy = Ticket("T3");
            // Copies only lines a and b, times -1: 数量 2 becomes -2, 销售金额 100 becomes -100, and
            // 成本金额 and 利润 become -50. 售价 and 促销ID are kept.
            Assert.True(db.Copy_Add_帐明细(copy.ToString(), 票ID.ToString(), -1, a + "," + b));
            os_Zhang_Out os = biz_Zhang_Out.Query_osByCond("销售票ID=" + copy + " order by 商品ID");
            Assert.Equal(2, os.objs.Length);
            Assert.Equal(-2m, os.objs[0].数量);
            Assert.Equal(-100m, os.objs[0].销售金额);
            Assert.Equal(-50m, os.objs[0].成本金额);
            Assert.Equal(-50m, os.objs[0].利润);
            Assert.Equal(10m, os.objs[0].售价);
            Assert.Equal(7, os.objs[0].促销ID);
            Assert.Equal(-3m, os.objs[1].数量);

            int copyAll = Ticket("T4");
            // An empty id list copies all four lines of the source ticket, and the source keeps
            // its own four.
            Assert.True(db.Copy_Add_帐明细(copyAll.ToString(), 票ID.ToString(), 1, ""));
            Assert.Equal(4, biz_Zhang_Out.Query_osByCond("销售票ID=" + copyAll).objs.Length);
            Assert.Equal(4, biz_Zhang_Out.Query_osByCond("销售票ID=" + 票ID).objs.Length);
        }

        [Fact]
        public void Select负库存商品_lists_goods_short_of_stock()
        {
            Db.Clean("rec_Zhang_Out", "rec_Piao_Out", "rec_NowLib", "doc_Goods", "doc_Color", "doc_Size");
            int g = Db.Id("insert into doc_Goods (品名, 款号) values ('T恤', 'K1') returning 商品ID");
            int c = Db.Id("insert into doc_Color (颜色) values ('红') returning 颜色ID");
            int s = Db.Id("insert into doc_Size (尺码) values ('M') returning 尺码ID");
            int lib1 = Db.Id("insert into rec_NowLib (商品ID, 颜色ID, 尺码ID, 库存数量) values (@p0, @p1, @p2, 4) returning 库存ID", g, c, s);
            int lib2 = Db.Id("insert into rec_NowLib (商品ID, 颜色ID, 尺码ID, 库存数量) values (@p0, @p1, @p2, 10) returning 库存ID", g, c, s);
            int 票ID = Ticket();
            // lib1 gets 3 + 2 = 5 against a stock of 4. lib2 gets 10 against a stock of 10.
            foreach (int[] l in new[] { new[] { lib1, 3 }, new[] { lib1, 2 }, new[] { lib2, 10 } })
                Db.Exec("insert into rec_Zhang_Out (销售票ID, 库存ID, 商品ID, 颜色ID, 尺码ID, 数量) values (@p0, @p1, @p2, @p3, @p4, @p5)",
                    票ID, l[0], g, c, s, (decimal)l[1]);

            // Lines are summed per 库存ID. Only lib1 is over its stock, so one row is listed.
            DataTable t = new db_Piao_Out().Select负库存商品(票ID.ToString()).Tables[0];
            Assert.Equal(1, t.Rows.Count);
            Assert.Equal("T恤", t.Rows[0]["品名"]);
            Assert.Equal("K1", t.Rows[0]["款号"]);
            Assert.Equal("红", t.Rows[0]["颜色"]);
            Assert.Equal("M", t.Rows[0]["尺码"]);
            Assert.Equal(5m, (decimal)t.Rows[0]["数量"]);
            Assert.Equal(4m, (decimal)t.Rows[0]["库存数量"]);

            // At 5 against 5 nothing is over stock, and the result is null.
            Db.Exec("update rec_NowLib set 库存数量 = 5 where 库存ID = @p0", lib1);
            Assert.Null(new db_Piao_Out().Select负库存商品(票ID.ToString()));
        }
    }
}
