/*
 * Tests the static print routines of ToPrint and the forms Frm_PrintBase and Frm_EditReport by
 * reading back the printed text. Printed deletes the output file under the directory named by
 * GRPP_PRINT_DIR, optionally answers the print form with OK, runs the job and returns the file's
 * text, and the assertions match fragments of it. The fixture methods truncate and refill the
 * goods, stock and document tables with fixed rows, and the expected fragments are built from
 * those values. The constructor takes a snapshot of every writable static field of global_Set.
 * Dispose writes them back and drops the loaded rights, so no test's settings reach the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Frame;
using Parameters;
using Xunit;
using static Common.ToPrint;

namespace Common.Tests
{
    /// <summary>Printing (ToPrint), the print form Frm_PrintBase, template management Frm_EditReport.</summary>
    public class PrintTests : IDisposable
    {
        /// <summary>
        /// Full path of the file the print jobs are expected to write; if the variable is unset,
        /// Path.Combine throws during type initialisation.
        /// </summary>
        private static readonly string Out = Path.Combine(Environment.GetEnvironmentVariable("GRPP_PRINT_DIR"), "default.txt");

        /// <summary>
        /// Taken at construction; xUnit makes a new instance for each test, so each test gets its
        /// own snapshot. Readonly and const fields are skipped because they cannot be set back.
        /// </summary>
        private readonly Dictionary<FieldInfo, object> saved = typeof(global_Set).GetFields().Where(f => !f.IsInitOnly && !f.IsLiteral).ToDictionary(f => f, f => f.GetValue(null));

        // After each test: the settings and rights as they were.
        public void Dispose()
        {
            // Writes every saved value back, then drops any rights a test loaded through Rights.
            foreach (var s in saved) s.Key.SetValue(null, s.Value);
            biz_Right.os_NowOperatorRights = null;
        }

        // Runs a job (answering its print form with 打印) and gives what was printed.
        private static string Printed(Action job, bool answer = true)
        {
            // Deleting first means an empty result shows that nothing was printed, not an earlier
            // job's text.
            File.Delete(Out);
            // Tests that expect no print form, or register their own handler, pass false.
            if (answer) Ui.When<Frm_PrintBase>(f => Ui.Click(f, "btn_Ok"));
            job();
            return File.Exists(Out) ? File.ReadAllText(Out) : "";
        }

        private static void Has(string text, params string[] parts)
        {
            foreach (string p in parts) Assert.Contains(p, text);
        }

        /// <summary>
        /// Recognises message boxes by "MessageBox" in their type name.
        /// </summary>
        private static bool IsMessage(Form f) { return f.GetType().Name.Contains("MessageBox"); }

        private static string Text(Form box)
        {
            // Reads the message text from the box's non-public instance field msgbox_text.
            return (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
        }

        private static void Rights(string group, string name)
        {
            // Replaces all rights with a single one for operator 1 and loads it as the current
            // operator's rights.
            Db.Clean("sys_Right");
            Db.Exec("insert into sys_Right (操作员ID, 权限组, 权限名称) values (1, @p0, @p1)", group, name);
            biz_Right.os_NowOperatorRights = biz_Right.Query_osByCond("操作员ID=1");
        }

        private static string TempDir(string name)
        {
            // CreateDirectory leaves an existing directory as it is; the trailing separator lets
            // callers append file names directly.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), name)).FullName + Path.DirectorySeparatorChar;
        }

        // No tickets; goods 1 (barcode row 6900001), goods 2 (none, format '1'), supplier 1, stores 1 and 2, customer 1.
        private static void Goods()
        {
            // One truncate clears goods, documents, stock and points together before the fixture
            // rows go in.
            Db.Exec(@"truncate doc_Goods, doc_Color, doc_Size, doc_Tiaoma, doc_GoodsType, doc_Supplier, doc_Lib, doc_Customer, doc_CustomerType, doc_Goods_Sizes, doc_Goods_Colors,
 rec_Piao_In, rec_Zhang_In, rec_Piao_In_Order, rec_Zhang_In_Order, rec_Piao_Out, rec_Zhang_Out, rec_Piao_Out_Order, rec_Zhang_Out_Order, rec_NowLib, rec_Customer_JiFen,
 rec_PanDian, rec_PanDianDetail, rec_Piao_To, rec_Zhang_To");
            // Goods 2 has no barcode row. The expected texts show generated codes built from
            // style, colour code and size: K002L02 for goods 2 (format '1') and K00101L for goods
            // 1 (format '0').
            Db.Exec(@"insert into doc_GoodsType values ('01', '上衣'); insert into doc_CustomerType values (1, '金卡');
insert into doc_Goods values (1, '衬衫', 'K001', '件', '甲牌', null, '01', '0', 100), (2, '长裤', 'K002', '条', '乙牌', null, '01', '1', 80);
insert into doc_Color values (1, '红', '01'), (2, '蓝', '02'); insert into doc_Size values (1, 'M', 'M', 2), (2, 'L', 'L', 3);
insert into doc_Tiaoma values (1, 1, 1, 1, '6900001'); insert into doc_Lib values (1, '总仓'), (2, '分仓');
insert into doc_Supplier values (1, '甲供应商', '张三', '138', '北京路1号');
insert into doc_Customer (顾客ID, 顾客名称, 联系人, 条码, 应收额, 预收款, 顾客类型ID) values (1, '李四', '李', 'VIP001', 150, 88, 1)");
        }

        // Job 10: purchase ticket, purchase list, purchase order with parameters from SQL.
        [Fact]
        public void Purchase_TicketListAndOrder()
        {
            Goods();
            // Purchase 1 is in warehouse 1 with amount 200 and two lines; purchase 2 is in
            // warehouse 2.
            Db.Exec("insert into rec_Piao_In (入库票ID, 票号, 供应商ID, 仓库ID, 操作员, 入库金额) values (1, 'P001', 1, 1, '王五', 200), (2, 'P002', 1, 2, '', 80)");
            Db.Exec("insert into rec_Zhang_In (入库票ID, 商品ID, 颜色ID, 尺码ID, 数量) values (1, 1, 1, 1, 2), (1, 2, 2, 2, 1), (2, 2, 2, 2, 1)");
            global_Set.sReportFootnote1 = "谢谢惠顾";
            // The goods-1 line prints price 100 × 2 units = 200 with its barcode 6900001, and the
            // footnote setting appears as _脚注1.
            Has(Printed(() => print_入库单(1, "采购入库")), "TagName: 采购入库单\n", "_入库金额: 200.00 元", "_脚注1: 谢谢惠顾", "_供应商名称: 甲供应商",
                "_仓库: 总仓", "\t甲牌\t6900001\t100.0000\t200.00000000\t\t上衣\t", "\t乙牌\tK002L02\t");

            // Comma-separated ticket IDs print both purchases with the supplier's details.
            Has(Printed(() => print_采购清单打印("1,2")), "\t甲供应商\t北京路1号\t张三\t138\t", "\tP001\t总仓\t王五\n", "\tP002\t分仓\t");

            Db.Exec(@"insert into rec_Piao_In_Order (订单票ID, 票号, 交货日期, 供应商ID) values (1, 'PO1', '2024-06-01', 1);
insert into rec_Zhang_In_Order (订单票ID, 商品ID, 颜色ID, 尺码ID, 数量, 进价) values (1, 1, 1, 2, 3, 50)");
            // The order line is 3 × 50 = 150; with no warehouse the list shows 全部仓库.
            Has(Printed(() => print_采购订单打印(1)), "TagName: 采购订单\n", "_交货日期: 2024-06-01", "\n票号 = PO1\n", "\n名称 = 甲供应商\n",
                "\t150.00000000\t甲供应商\t甲牌\t全部仓库\t\t红\tL\t\n");
        }

        // Ticket 1 of customer 1 (points on it and ticket 9); return ticket 2.
        private static void SaleTickets()
        {
            Goods();
            // Ticket 1 for customer 1 has 收银 200, 收款额 60, 优惠额 11.5 and 欠款额 20; ticket 2 is a
            // return with no customer.
            Db.Exec(@"insert into rec_Piao_Out (销售票ID, 票号, 销售方式, 票状态, 仓库ID, 顾客ID, 付款说明, 收银, 收款额, 优惠额, 欠款额) values
 (1, 'S001', '零售', '已结', 1, 1, '积分抵现5元', 200, 60, 11.5, 20), (2, 'S002', '零售退货', '', 2, 0, '', 0, 0, 0, 0)");
            // Points are +10 and −5 on ticket 1 and +20 on ticket 9, so the total is 25 while this
            // ticket shows 10 and −5.
            Db.Exec(@"insert into rec_NowLib values (1, 1, 1, 1), (2, 2, 2, 2);
insert into rec_Zhang_Out (销售票ID, 库存ID, 商品ID, 颜色ID, 尺码ID, 数量, 售价, 折扣) values (1, 1, 1, 1, 1, 2, 90, 0.9), (2, 2, 2, 2, 2, -1, 80, 1);
insert into rec_Customer_JiFen (顾客ID, 销售票ID, 积分类型, 积分变化) values (1, 1, '销售积分', 10), (1, 1, '积分折现', -5), (1, 9, '销售积分', 20)");
        }

        // Job 11: A4 sales ticket with customer, points and amount in words; sales list; sales order.
        [Fact]
        public void Sales_TicketListAndOrder()
        {
            SaleTickets();
            // The A4 style selects the A4 layout; the amount in words is printed, but no
            // IsPrintAmountInWords marker appears.
            global_Set.sReportStyle = "A4纸";
            string text = Printed(() => print_销售打印(1, "", "", "退货单", "", "", true, false, false, null, false));
            // The expected _上期欠款 of 130 equals the customer's 150 receivable less the 20 owed on
            // this ticket.
            Has(text, "TagName: 零售单\n", "_票状态: 已结", "_顾客卡号: VIP001", "_上期欠款: 130.0000", "_实收金额: 壹佰贰拾捌元伍角",
                "_积分详情: 积分抵现5元\r\n ,总积分:25.0000\n本次积分:10.0000 本次消分:-5.0000", "顾客名称 = 李四", "顾客储值额 = 88.0000", "本次消分 = -5",
                "\t衬衫\tK001\t件\t2\t[002]\t红\t01\tM\tM\t0.0000\t90.0000\t2.0000\t0.9000\t0.0000\t\t100.0000");
            Assert.DoesNotContain("IsPrintAmountInWords:", text);

            // The list prints the customer's card, receivable, discount and debt for ticket 1, and
            // the generated code for ticket 2's line.
            Has(Printed(() => print_销售清单("1,2")), "\tVIP001\t150.0000\t\t11.5000\t20.0000\t李四\t李\t\t\t\t总仓\n", "\tK002L02\tS002\t");

            Db.Exec(@"insert into rec_Piao_Out_Order (订单票ID, 顾客ID, 订单金额) values (1, 1, 270);
insert into rec_Zhang_Out_Order (订单票ID, 商品ID, 颜色ID, 尺码ID, 数量, 售价) values (1, 1, 1, 1, 3, 90)");
            // The order line is 3 × 90 = 270, matching the header 订单金额 of 270.
            Has(Printed(() => print_销售订单打印(1)), "TagName: 销售订单\n", "_销售金额: 270\n", "顾客名称 = 李四",
                "\tM\t90.0000\t3.0000\t270.00000000\t6900001\t2\n");
        }

        // Jobs 11, 14: template by style; preview-and-print, or for POS sales preview only (OK prints nothing) or direct print by sReportType.
        [Fact]
        public void Sales_StyleAndPrintModes()
        {
            SaleTickets();
            string dir = TempDir("print_styles");
            // The templates go to a temp directory and carry their own names as box names, so the
            // output shows which one was chosen.
            foreach (string n in new[] { "sell_report", "sell_report_p", "sell_report58mm", "sell_report80mm" })
                File.WriteAllText(dir + n + ".grf", "StaticBox TagName\nStaticBox " + n + "\nStaticBox StaticBox_票号\n");
            Action<int, string, string, bool> sell = (id, title3, style, pos) => print_销售打印(id, "", "", title3, "", "", false, false, false, style, pos);
            global_Set.ReportPath = dir;
            global_Set.sReportStyle = "POS机纸宽80mm";
            // sReportType 2 prints directly without the form, and the 80mm style picks
            // sell_report80mm.
            global_Set.sReportType = 2;
            Assert.Equal("TagName: 零售单\nsell_report80mm: \nStaticBox_票号: S001\n", Printed(() => sell(1, "", null, false)));
            // For POS sales the style argument picks the template: A4批发 gives sell_report_p and an
            // unknown style gives the 58mm one.
            Assert.Contains("\nsell_report_p: ", Printed(() => sell(1, "", "A4批发", true), false));
            Assert.Contains("\nsell_report58mm: ", Printed(() => sell(2, "", "?", true), false));

            global_Set.sReportType = 1;
            global_Set.sReportStyle = "A4纸";
            string shown = null;
            // Type 1 is preview only: the handler copies the preview text and presses OK, yet the
            // file stays empty.
            Assert.Equal("", Printed(() =>
            {
                Ui.When<Frm_PrintBase>(f => { shown = f.grid_view.Controls[0].Text; Ui.Click(f, "btn_Ok"); });
                sell(2, "退货单", null, true);
            }, false));
            // Preview text uses CRLF, unlike the file output, and the 退货单 title replaces the
            // heading.
            Assert.Equal("TagName: 退货单\r\nsell_report: \r\nStaticBox_票号: S002\r\n", shown);

            global_Set.sReportType = 0;
            // For a blank title the expected heading is the ticket's 销售方式 零售退货 followed by 单.
            Assert.StartsWith("TagName: 零售退货单\nsell_report: ", Printed(() => sell(2, " ", null, true)));
        }

        // Job 12: sums per goods, colour and size under the condition; "top 10" limits the rows.
        [Fact]
        public void SizeAcrossReports_SumPerSizeUnderCondition()
        {
            Goods();
            // Sizes 3 to 11 bring the total to 11, each holding one unit of goods 1 in warehouse
            // 1.
            Db.Exec("insert into doc_Size (尺码ID, 尺码) select g, 'S' || g from generate_series(3, 11) g");
            Db.Exec("insert into rec_NowLib (商品ID, 颜色ID, 尺码ID, 仓库ID, 库存数量) select 1, 1, g, 1, 1 from generate_series(1, 11) g union all select 2, 2, 2, 2, 7");
            // top 10 cuts the 11 goods-1 rows to 10.
            Assert.Equal(10, Printed(() => print_库存尺码横排("rec_nowlib.仓库id=1", "top 10")).Split('\n').Count(l => l.StartsWith("衬衫\tK001\t红\t")));

            Db.Exec(@"insert into rec_Piao_Out_Order (订单票ID, 顾客ID) values (1, 1), (2, 0); insert into rec_Piao_In (入库票ID, 供应商ID) values (1, 1), (2, 0);
insert into rec_Piao_Out (销售票ID, 仓库ID) values (1, 1), (2, 2)");
            // Each detail table gets 3 and 2 units on document 1 and 9 on document 2. Document 2
            // has customer 0, supplier 0 or warehouse 2, so each condition keeps only 3 + 2 = 5.
            foreach (string t in new[] { "rec_Zhang_Out_Order (订单票ID", "rec_Zhang_In (入库票ID", "rec_Zhang_Out (销售票ID" })
                Db.Exec("insert into " + t + ", 商品ID, 颜色ID, 尺码ID, 数量) values (1, 1, 1, 1, 3), (1, 1, 1, 1, 2), (2, 1, 1, 1, 9)");
            string five = "\n衬衫\tK001\t红\tM\t5.0000\t2\n";
            Assert.EndsWith(five, Printed(() => print_销售订单明细_尺码横排("doc_Customer.顾客名称='李四'", "")));
            Assert.EndsWith(five, Printed(() => print_采购入库查询_尺码横排("doc_Supplier.名称='甲供应商'", "top 10")));
            Assert.EndsWith(five, Printed(() => print_销售出库查询_尺码横排("doc_lib.仓库名称='总仓'", "")));
        }

        // Job 13: stock adjustment (cost columns need 业务/进价利润查看权), stock-take, transfer.
        [Fact]
        public void StockDocuments_AdjustmentStockTakeTransfer()
        {
            Goods();
            Db.Exec(@"insert into rec_Piao_In (入库票ID) values (1);
insert into rec_Zhang_In (入库票ID, 商品ID, 颜色ID, 尺码ID, 数量, 成本价, 成本金额) values (1, 2, 2, 2, -3, 40, -120)");
            // −3 units at cost 40 give −120, and at tag price 80 give −240.
            string line = "\t-3.0000\t40.0000\t-120.0000\tL\t蓝\t长裤\tK002\t条\t乙牌\tK002L02\t80.0000\t-240.00000000\t3\n";
            Rights("业务", "进价利润查看权");
            // With the cost right both cost columns print; with another right they are removed
            // from the same line.
            Assert.EndsWith(line, Printed(() => Pring_库存调整单(1)));
            Rights("菜单", "其他");
            Assert.EndsWith(line.Replace("\t40.0000\t-120.0000", ""), Printed(() => Pring_库存调整单(1)));

            Db.Exec("insert into rec_PanDian values (1, 2, '王五'); insert into rec_PanDianDetail values (1, 1, 2, 2, 2, 5, 4, -1), (2, 2, 1, 1, 1, 9, 9, 0)");
            Db.Exec("insert into doc_Tiaoma values (2, 2, 1, 1, '6900002')");   // another colour and size of the counted goods
            // A single counted row prints: 5 booked, 4 counted, difference −1, with the generated
            // code rather than the added barcode.
            Assert.Equal("TagName: 盘点单\nCompanyName: \ntxt_标题: 盘点单\n王五\t\t分仓\t5.0000\t4.0000\t-1.0000\t长裤\tK002\t条\t蓝\tL\t乙牌\t上衣\tK002L02\n",
                Printed(() => print_盘点单(1)));

            Db.Exec(@"insert into rec_Piao_To (调库票ID, 调库金额, 审核状态, 从仓库ID, 到仓库ID) values (1, 120, '已审核', 1, 2);
insert into rec_Zhang_To (调库票ID, 商品ID, 颜色ID, 尺码ID, 数量) values (1, 1, 1, 1, 2)");
            string transfer = Printed(() => print_调库单(1));
            Has(transfer, "TagName: 调库单\n", "_票状态: 票状态：已审核\n", "_调库金额: 120.00\n");
            // 2 units × 100 = 200, moved from warehouse 1 to 2.
            Assert.EndsWith("\tM\t件\t总仓\t分仓\t6900001\t100.0000\t200.00000000\t2\n", transfer);
        }

        // Job 13: price labels (a message when nothing matches); the three forms of payment/receipt voucher.
        [Fact]
        public void LabelsAndVouchers()
        {
            Goods();
            // Goods 1 has sizes M and L in red; goods 2 has a size but no colour, so no label
            // combination exists for it.
            Db.Exec("insert into doc_Goods_Sizes values (1, 1), (1, 2), (2, 2); insert into doc_Goods_Colors values (1, 1)");
            string labels = Printed(() => print_商品价签("doc_goods.款号='K001'"));
            // M uses its barcode row 6900001; L has none and shows the code K00101L.
            Has(labels, "\tK001\t100.0000\t红\tM\t\t6900001\t", "\tK001\t100.0000\t红\tL\t\tK00101L\t");
            string message = null;
            // The handler records the message text and closes the box; nothing is printed.
            Ui.When(IsMessage, m => { message = Text(m); m.Close(); });
            Assert.Equal("", Printed(() => print_商品价签("doc_goods.款号='K002'"), false));
            Assert.Equal("没有要找印的颜色尺码", message);

            // 1234.5 prints in words; a receipt looks up the customer, a payment the supplier.
            var rec = new o_YingSF_Rec { 单位ID = 1, 收款或付款 = "收款", 日期 = new DateTime(2024, 5, 6), 金额 = 1234.5m };
            Has(Printed(() => print_收付款(rec)), "收款单\nStaticBox_单位名称: 李四\n", "_付款日期: 2024-05-06\n",
                "大写: 壹仟贰佰叁拾肆元伍角\n", "_顾客卡号: VIP001\nStaticBox_总储值额: 88.00\n");
            rec.收款或付款 = "付款";
            Assert.Contains("付款单\nStaticBox_单位名称: 甲供应商\n", Printed(() => print_收付款(rec)));

            // A purchase ticket becomes a payment voucher with 操作员 as payee and no customer card;
            // a sale ticket becomes a receipt with 收款员 and no stored value.
            string purchase = Printed(() => print_收付款(new o_Piao_In { 供应商ID = 1, 操作员 = "王五", 入库金额 = 200 }));
            Has(purchase, "付款单\nStaticBox_单位名称: 甲供应商\n", "_收款人: 王五\n", "大写: 贰佰元整\n");
            Assert.DoesNotContain("顾客卡号", purchase);
            string sale = Printed(() => print_收付款(new o_Piao_Out { 顾客ID = 1, 收款员 = "钱七", 收款额 = 60 }));
            Has(sale, "收款单\nStaticBox_单位名称: 李四\n", "_收款人: 钱七\n", "大写: 陆拾元整\n");
            Assert.DoesNotContain("总储值额", sale);
        }

        // Job 14: settings made before showing shape the report; the design button needs 菜单/设计报表; Esc cancels.
        [Fact]
        public void PrintBase_SettingsDesignButtonAndEsc()
        {
            string dir = TempDir("print_base");
            string main = "StaticBox TagName\nStaticBox CompanyName\nStaticBox txt_标题\nStaticBox b\nStaticBox hide\nStaticBox title\n"
                + "MemoBox memo\nSubReport sub\nParameter p\nColumn n\nColumn q\nColumn cost\n";
            File.WriteAllText(dir + "main.grf", main);
            File.WriteAllText(dir + "sub.grf", "StaticBox sb\nColumn n\n");
            global_Set.ReportPath = dir;
            global_Set.printCompanyName = "某公司";
            using (var plain = new Frm_PrintBase("main.grf", "", printType.prType_预览_打印))
            {
                plain.Show();
                // The design button stays hidden while no 菜单/设计报表 right is loaded.
                Assert.False(Ui.Find<Button>(plain, "btn_设计报表").Visible);
            }

            var sub = new Frm_PrintBase("sub.grf", "", printType.prType_预览_打印);
            sub.set_控件赋值("sb", "子报表");
            sub.fill_From_SQL("select 'x' as n");
            // Later calls shape the main report: the second 'b' value wins, 'hide' and column
            // 'cost' are left out, and only parameter p is used since the template declares no
            // 'other'.
            var fpb = new Frm_PrintBase("main.grf", "报表", printType.prType_预览_打印);
            fpb.fill_From_SQL("select 'y' as n, 2 as q, 30 as cost");
            fpb.set_隐藏或显示列("cost", false);
            fpb.set_隐藏或显示控件("hide", false);
            fpb.set_控件赋值("b", "1");
            fpb.set_控件赋值("b", "2");
            fpb.set_综合文本框值("memo", "m\nm");
            fpb.set_列标题("title", "件数");
            Assert.True(fpb.set_子报表(sub, "sub"));
            fpb.FillParameters_From_SQL("select 3 as p, 4 as other");
            Rights("菜单", "设计报表");
            string shown = null, editor = null;
            Assert.Equal("", Printed(() =>
            {
                Ui.When<Frm_PrintBase>(f =>
                {
                    shown = f.grid_view.Controls[0].Text;
                    Ui.When<FrmI_EditReport>(e => { editor = e.Text + ":" + Ui.Find<TextBox>(e, "txt_模板").Text; Ui.Click(e, "btn_Cancel"); });
                    Ui.Click(f, "btn_设计报表");
                    // Sends Esc through the protected OnKeyDown; the form is expected to close
                    // with Cancel after the editor was opened and cancelled.
                    typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { new KeyEventArgs(Keys.Escape) });
                });
                Assert.Equal(DialogResult.Cancel, fpb.ShowDialog());
            }, false));
            // The heading joins the company name and the title, the sub-report text follows, and
            // the row prints as y and 2 without cost.
            Assert.Equal("TagName: 某公司报表\nCompanyName: \ntxt_标题: 报表\nb: 2\ntitle: 件数\nmemo: m\nm\nsb: 子报表\nx\np = 3\ny\t2\n".Replace("\n", "\r\n"), shown);
            // The editor shows the main template with Environment.NewLine line breaks.
            Assert.Equal("报表:" + main.Replace("\n", Environment.NewLine), editor);
        }

        // Job 15: edit a template, restore it from backup/ only after confirming; 简版 hides two templates.
        [Fact]
        public void EditReport_EditAndRestoreTemplate()
        {
            // Works on the real template under ReportPath; the finally block writes its original
            // text back.
            string path = global_Set.ReportPath + "storage_In_report.grf", original = File.ReadAllText(path), shown = null, message = null;
            // Registers a handler that records a message box's text and clicks its button with the
            // given caption.
            Action<string> answer = text => Ui.When(IsMessage, m => { message = Text(m); m.Controls.OfType<Button>().First(b => b.Text == text).PerformClick(); });
            try
            {
                using (var f = new Frm_EditReport())
                {
                    f.Show();
                    Ui.Find<ListBox>(f, "listBox1").SelectedItem = "采购单";
                    // Appends X in the editor and confirms; the next assertions expect the edit
                    // saved to disk.
                    Ui.When<FrmI_EditReport>(e => { TextBox box = Ui.Find<TextBox>(e, "txt_模板"); shown = e.Text + ":" + box.Text; box.Text += "X"; Ui.Click(e, "btn_Ok"); });
                    Ui.Click(f, "btn_编辑报表");
                    Assert.Equal("修改采购单报表:" + original.Replace("\n", Environment.NewLine), shown);
                    Assert.EndsWith("\nX", File.ReadAllText(path));
                    // Cancel at the confirmation leaves the edited file as it is.
                    answer("Cancel");
                    Ui.Click(f, "btn_恢复报表");
                    Assert.Equal("对 采购单 所做的修改将被恢复,确认恢复么?", message);
                    Assert.EndsWith("\nX", File.ReadAllText(path));
                    // The handler confirms with OK and sets up answer("OK") for the success
                    // message that follows, so message ends up holding that text.
                    Ui.When(IsMessage, m => { answer("OK"); m.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick(); });
                    Ui.Click(f, "btn_恢复报表");
                    Assert.Equal("恢复报表成功", message);
                    // Restoring copies the template back from backup/.
                    Assert.Equal(File.ReadAllText(global_Set.ReportPath + "backup/storage_In_report.grf"), File.ReadAllText(path));
                }
                // The 简版 edition lists fewer templates, with blank entries at the end of the list.
                global_Set.sVer_发布版本 = enum_发布版本.简版;
                using (var f = new Frm_EditReport())
                {
                    f.Show();
                    Assert.Equal(new[] { "采购单", "销售单(A4纸)", "销售单(纸宽80mm)", "销售单(纸宽58mm)", "库存调整单", "付款单", "商品价签", "", "", "" },
                        Ui.Find<ListBox>(f, "listBox1").Items.Cast<string>());
                }
            }
            finally { File.WriteAllText(path, original); }
        }
    }
}
