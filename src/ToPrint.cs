/*
 * Builds and shows printable reports for stock, sales, purchase, order, stock-count, transfer,
 * payment and price-label documents. Each method constructs a Frm_PrintBase over a named .grf
 * template and print mode, then fills its detail rows with fill_From_SQL. The SQL is built by
 * replacing placeholders or concatenating ids and condition text. Header values are set afterwards
 * through set_控件赋值 and Set_报表参数值, using records fetched by the biz_* Query_oByID helpers. Settings
 * are read from global_Set, and one report also checks the current operator's rights. The dialog
 * is shown modally last.
 */
using System;
using System.Windows.Forms;

using Frame;

using System.Data;
using Parameters;


namespace Common
{
    public static class ToPrint
    {

        /// <summary>
        /// Forwards to print_采购打印 with global_Set.sReportFootnote1 read at call time, so the
        /// footnote follows the current global setting.
        /// </summary>
        public static void  print_入库单(int PiaoInID,string function)
        {
            print_采购打印(PiaoInID, global_Set.sReportFootnote1, function);
        }





        /// <summary>
        /// Prints stock quantities summed per 品名, 款号, 颜色 and 尺码 (plus 品牌 and the size 序号) across
        /// all matching rec_nowlib rows. The joins to type, warehouse and barcode tables add no
        /// columns of their own; they let str_cond filter on columns from those tables.
        /// </summary>
        public static void  print_库存尺码横排(string str_cond,string top)
        {

            Frm_PrintBase fpb = new Frm_PrintBase("入库商品横排.grf", "", printType.prType_预览_打印);
            fpb.Is_显示工具条 = true;

            string sql = @"
select  [top] 品名,款号,颜色,尺码,sum(rec_nowlib.库存数量) as  数量,doc_goods.品牌,doc_Size.序号
from ((((((rec_nowlib
left join doc_size on rec_nowlib.尺码id= doc_size.尺码id)
left join doc_color on rec_nowlib.颜色id= doc_color.颜色id)
left join doc_goods on rec_nowlib.商品id=doc_goods.商品id)
left join doc_goodstype on doc_goods.分类编号=doc_goodstype.分类编号)
left join doc_lib on doc_lib.仓库id=rec_nowlib.仓库id)
left join doc_tiaoma on rec_nowlib.商品id=doc_tiaoma.商品id and rec_nowlib.颜色id=doc_tiaoma.颜色id  and rec_nowlib.尺码id =doc_tiaoma.尺码id)
where [cond]
group by 品名,款号,颜色,尺码,doc_goods.品牌,doc_Size.序号
order by 品名";

            // top is pasted verbatim between select and the column list, so it must be empty or a
            // complete clause such as "top 100".
            sql = sql.Replace("[top]", top);
            // An empty condition becomes "1=1" so the where clause stays valid and every row is
            // included; any other text is inserted unchanged as the whole condition.
            sql = sql.Replace("[cond]", (str_cond == "") ? "1=1" : str_cond);

            // Detail rows must be loaded before ShowDialog, because the dialog call blocks until
            // the user closes the preview.
            fpb.fill_From_SQL(sql);

            fpb.ShowDialog();
            // A form shown with ShowDialog is hidden rather than disposed when it closes, so it is
            // released explicitly here.
            fpb.Dispose();

            

        }


        /// <summary>
        /// Sums order-line quantities per goods, colour and size. The order-header and customer
        /// joins exist so str_cond can filter on columns such as 顾客ID or customer fields. Results
        /// are sorted by 品名 and then by the size 序号, so sizes keep their defined order within each
        /// product.
        /// </summary>
        public static void print_销售订单明细_尺码横排(string str_cond,string top)
        {

            Frm_PrintBase fpb = new Frm_PrintBase("销售订单商品横排.grf", "", printType.prType_预览_打印);
            fpb.Is_显示工具条 = true;

            string sql = @"
select  [top] 品名,款号,颜色,尺码,sum(rec_Zhang_Out_Order.数量) as  数量,doc_Size.序号
from rec_Zhang_Out_Order
	left join rec_Piao_Out_Order on rec_Piao_Out_Order.订单票ID=rec_Zhang_Out_Order.订单票ID
	left join doc_size on rec_Zhang_Out_Order.尺码id= doc_size.尺码id
	left join doc_color on rec_Zhang_Out_Order.颜色id= doc_color.颜色id
	left join doc_goods on rec_Zhang_Out_Order.商品id=doc_goods.商品id
	left join doc_goodstype on doc_goods.分类编号=doc_goodstype.分类编号
	left join doc_Customer on doc_Customer.顾客ID=rec_Piao_Out_Order.顾客ID
	left join doc_tiaoma on rec_Zhang_Out_Order.商品id=doc_tiaoma.商品id 
				and rec_Zhang_Out_Order.颜色id=doc_tiaoma.颜色id  
				and rec_Zhang_Out_Order.尺码id =doc_tiaoma.尺码id
where [cond]
group by 品名,款号,颜色,尺码,doc_Size.序号
order by 品名,doc_Size.序号";

            sql = sql.Replace("[top]", top);
            sql = sql.Replace("[cond]", (str_cond == "") ? "1=1" : str_cond);

            fpb.fill_From_SQL(sql);

            fpb.ShowDialog();
            fpb.Dispose();

            

        }



        /// <summary>
        /// Sums purchase-entry quantities from rec_Zhang_In per goods, colour and size. The
        /// warehouse and supplier joins make those columns available to str_cond. It uses the same
        /// template as the sales-order version, so the selected columns match that layout.
        /// </summary>
        public static void  print_采购入库查询_尺码横排(string str_cond,string top)
        {
           

            Frm_PrintBase fpb = new Frm_PrintBase("销售订单商品横排.grf", "", printType.prType_预览_打印);
            fpb.Is_显示工具条 = true;

            string sql = @"
select  [top] 品名,款号,颜色,尺码,sum(rec_Zhang_In.数量) as  数量 ,doc_Size.序号
from rec_Zhang_In
	left join rec_Piao_In on rec_Piao_In.入库票ID=rec_Zhang_In.入库票ID
	left join doc_size on rec_Zhang_In.尺码id= doc_size.尺码id
	left join doc_color on rec_Zhang_In.颜色id= doc_color.颜色id
	left join doc_goods on rec_Zhang_In.商品id=doc_goods.商品id
	left join doc_goodstype on doc_goods.分类编号=doc_goodstype.分类编号
	left join doc_tiaoma on (rec_Zhang_In.商品id=doc_tiaoma.商品id 
				and rec_Zhang_In.颜色id=doc_tiaoma.颜色id  
				and rec_Zhang_In.尺码id =doc_tiaoma.尺码id)
	left join doc_Lib on doc_Lib.仓库ID=rec_Piao_In.仓库ID
	left join doc_Supplier on rec_Piao_In.供应商ID=doc_Supplier.供应商ID
where [cond]
group by 品名,款号,颜色,尺码,doc_Size.序号
order by 品名";


            sql = sql.Replace("[top]", top);
            sql = sql.Replace("[cond]", (str_cond == "") ? "1=1" : str_cond);

            fpb.fill_From_SQL(sql);

            fpb.ShowDialog();
            fpb.Dispose();

            

        }


        /// <summary>
        /// Sums sales-line quantities per goods, colour and size. doc_lib is joined twice: once for
        /// the shipping warehouse, and once under the alias 退货仓库 for the return-to warehouse, so
        /// str_cond can refer to either one.
        /// </summary>
        public static void print_销售出库查询_尺码横排(string str_cond,string top)
        {
           

            Frm_PrintBase fpb = new Frm_PrintBase("销售订单商品横排.grf", "", printType.prType_预览_打印);
            fpb.Is_显示工具条 = true;

            string sql = @"
select  [top] 品名,款号,颜色,尺码,sum(rec_Zhang_Out.数量) as  数量 ,doc_Size.序号
from rec_Zhang_Out
	left join rec_Piao_Out on rec_Piao_Out.销售票ID=rec_Zhang_Out.销售票ID
	left join doc_size on rec_Zhang_Out.尺码id= doc_size.尺码id
	left join doc_color on rec_Zhang_Out.颜色id= doc_color.颜色id
	left join doc_goods on rec_Zhang_Out.商品id=doc_goods.商品id
	left join doc_goodstype on doc_goods.分类编号=doc_goodstype.分类编号
	left join doc_tiaoma on (rec_Zhang_Out.商品id=doc_tiaoma.商品id 
				and rec_Zhang_Out.颜色id=doc_tiaoma.颜色id  
				and rec_Zhang_Out.尺码id =doc_tiaoma.尺码id)
	left join doc_lib on rec_piao_out.仓库id=doc_lib.仓库id
	left join doc_lib as 退货仓库 on rec_piao_out.退入仓库id=退货仓库.仓库id
	left join doc_Shop on doc_Shop.门店ID=rec_Piao_Out.门店ID
where [cond]
group by 品名,款号,颜色,尺码,doc_Size.序号
order by 品名,doc_Size.序号";


            sql = sql.Replace("[top]", top);
            sql = sql.Replace("[cond]", (str_cond == "") ? "1=1" : str_cond);

            fpb.fill_From_SQL(sql);

            fpb.ShowDialog();
            fpb.Dispose();

            

        }

        
        /// <summary>
        /// Prints one purchase-entry ticket. The lines come from rec_zhang_in, and the header,
        /// supplier and warehouse details come from separate lookups. function supplies the
        /// document title.
        /// </summary>
        public static void print_采购打印(int PiaoInID,string sReportFootnote1, string function)
        {

            // Negative ids return without printing; zero and positive ids continue.
            if (PiaoInID < 0)
            {
                return;
            }

            
            Frm_PrintBase fpb = new Frm_PrintBase("storage_In_report.grf", "", printType.prType_预览_打印);

 
            // Where no stored barcode exists, one is assembled from codes: with 款号 "A1", 颜色编码 "01"
            // and 尺码编码 "M", format '0' gives "A101M" and any other format gives "A1M01". 吊牌金额 is
            // 吊牌价 times the line quantity, for example 99 × 3 = 297.
            string sql = @"
select rec_zhang_in.*,尺码,颜色,品名,款号,单位,品牌,
 isnull(条码,case 条码格式 when '0' then 款号+颜色编码+尺码编码 else 款号+尺码编码+颜色编码 end ) as 条码,吊牌价,吊牌价*rec_zhang_in.数量 as  吊牌金额,doc_Goods.商品成份,doc_goodstype.名称 as 商品分类
,doc_size.序号 as 尺码序号,rec_piao_in.时间,rec_piao_in.付款方式,doc_Goods.备注 as 商品备注
from  ((((((rec_zhang_in
left join  doc_Goods on rec_zhang_In.商品Id=doc_goods.商品ID)
left join doc_size on rec_zhang_In.尺码id =doc_size.尺码ID )
left join doc_color on rec_zhang_In.颜色id =doc_color.颜色id)
left join doc_Tiaoma on rec_zhang_In.商品ID=doc_tiaoma.商品ID and rec_zhang_In.颜色ID=doc_tiaoma.颜色ID  and rec_zhang_In.尺码Id =doc_tiaoma.尺码ID)
left join doc_goodstype on doc_goods.分类编号=doc_goodstype.分类编号)
left join rec_piao_in on rec_piao_in.入库票ID=rec_zhang_in.入库票ID)

where rec_zhang_in.入库票ID=" + PiaoInID.ToString() + "  order by 入库帐ID";


            fpb.fill_From_SQL(sql);


            // The header is looked up separately from the detail SQL. If no ticket is found, none
            // of the header, supplier or warehouse boxes below are set.
            o_Piao_In oPiaoIn = biz_Piao_In.Query_oByID(PiaoInID.ToString());

            if (oPiaoIn != null)
            {
                fpb.set_控件赋值("StaticBox_票号", oPiaoIn.票号);
                fpb.set_控件赋值("StaticBox_日期", oPiaoIn.日期.ToString("yyyy-MM-dd"));
                fpb.set_控件赋值("StaticBox_操作员", oPiaoIn.操作员);

                // Amounts use "0.00", so 1234.5 prints as "1234.50". Only this line and the paid
                // amount omit the space before 元.
                fpb.set_控件赋值("StaticBox_入库金额", oPiaoIn.入库金额.ToString("0.00") + " 元");
                fpb.set_控件赋值("StaticBox_付款额", oPiaoIn.付款额.ToString("0.00") + "元");
                fpb.set_控件赋值("StaticBox_票状态", "票状态:  " + oPiaoIn.票状态);
                fpb.set_控件赋值("StaticBox_欠款额", oPiaoIn.欠款额.ToString("0.00") + " 元");
                fpb.set_控件赋值("StaticBox_优惠额", oPiaoIn.优惠额.ToString("0.00") + " 元");

                fpb.set_控件赋值("StaticBox_备注", oPiaoIn.备注);


                // The footnote box is written only for a non-empty footnote; otherwise it is left
                // untouched.
                if (sReportFootnote1 != "")
                {
                    fpb.set_控件赋值("StaticBox_脚注1", sReportFootnote1);
                }




                // A missing supplier leaves every supplier box, including the payable and prepaid
                // amounts, as an empty string instead of "0.00".
                o_Supplier oSupplier = biz_Supplier.Query_oByID(oPiaoIn.供应商ID.ToString());
                fpb.set_控件赋值("StaticBox_供应商名称", (oSupplier != null) ? oSupplier.名称 : "");
                fpb.set_控件赋值("StaticBox_联系人", (oSupplier != null) ? oSupplier.联系人 : "");
                fpb.set_控件赋值("StaticBox_联系电话", (oSupplier != null) ? oSupplier.联系电话 : "");
                fpb.set_控件赋值("StaticBox_应付额", (oSupplier != null) ? oSupplier.应付额.ToString("0.00") : "");
                fpb.set_控件赋值("StaticBox_预付额", (oSupplier != null) ? oSupplier.预付款.ToString("0.00") : "");

                o_Lib oLib = biz_Lib.Query_oByID(oPiaoIn.仓库ID.ToString());
                fpb.set_控件赋值("StaticBox_仓库", (oLib != null) ? oLib.仓库名称 : "");
                
            }





            // This is set whether or not the ticket was found. For example, a function of "采购入库"
            // produces the title "采购入库单".
            fpb.set_控件赋值("TagName", function + "单");




            fpb.ShowDialog();

        }


        /// <summary>
        /// Prints a stock-adjustment document from the same rec_zhang_in lines as a purchase entry,
        /// keyed by the same 入库票ID.
        /// </summary>
        public static void Pring_库存调整单(int PiaoInID)
        {
            if (PiaoInID < 0)
            {
                return;
            }

            Frm_PrintBase fpb = new Frm_PrintBase("库存调整单.grf", "", printType.prType_预览_打印);

            // Here the generated barcode column is named 商品条码 rather than 条码, and 吊牌金额 uses 数量
            // unqualified, because only rec_zhang_in among the joined tables supplies it in this
            // query.
            string sql = @"select  rec_zhang_in.*,尺码,颜色,品名,款号,单位,品牌,
 isnull(条码,case 条码格式 when '0' then 款号+颜色编码+尺码编码 else 款号+尺码编码+颜色编码 end ) as 商品条码,吊牌价,吊牌价*数量 as  吊牌金额,doc_size.序号 as 尺码序号
from  ((((rec_zhang_in
left join  doc_Goods on rec_zhang_In.商品Id=doc_goods.商品ID)
left join doc_size on rec_zhang_In.尺码id =doc_size.尺码ID )
left join doc_color on rec_zhang_In.颜色id =doc_color.颜色id)
left join doc_Tiaoma on rec_zhang_In.商品ID=doc_tiaoma.商品ID and rec_zhang_In.颜色ID=doc_tiaoma.颜色ID  and rec_zhang_In.尺码Id =doc_tiaoma.尺码ID)
where rec_zhang_in.入库票ID=" + PiaoInID.ToString();

            fpb.fill_From_SQL(sql);

            o_Piao_In oPiaoIn = biz_Piao_In.Query_oByID(PiaoInID.ToString());
            if (oPiaoIn != null)
            {
                fpb.set_控件赋值("StaticBox_票号", oPiaoIn.票号);
                fpb.set_控件赋值("StaticBox_日期", oPiaoIn.日期.ToString("yyyy-MM-dd"));
                fpb.set_控件赋值("StaticBox_票状态", "票状态:  " + oPiaoIn.票状态);
                fpb.set_控件赋值("StaticBox_操作员", oPiaoIn.操作员);
                // This reads the global footnote directly, unlike print_采购打印, which takes it as a
                // parameter.
                if (global_Set.sReportFootnote1 != "")
                {
                    fpb.set_控件赋值("StaticBox_脚注1", global_Set.sReportFootnote1);
                }

            }



            // Without the 进价利润查看权 right, the cost columns are hidden in the report. The data is
            // still loaded by the query above.
            if (biz_Right.os_NowOperatorRights.HaveRight("业务", "进价利润查看权") == false)
            {
                fpb.set_隐藏或显示列("成本金额", false);
                fpb.set_隐藏或显示列("成本价", false);
            }




            fpb.ShowDialog();

        }





        /// <summary>
        /// Prints a list of sale lines for one or more sale tickets. str_销售票IDs is inserted into an
        /// IN list, so it is expected to be comma-separated numeric ids such as "12,15".
        /// </summary>
        public static void print_销售清单(string str_销售票IDs)
        {
            // An empty id list would produce "in ()" and invalid SQL, so the method returns before
            // building the form.
            if (str_销售票IDs == "")
            {
                return;
            }

            // 折前售价 divides the sale price by the discount unless the discount is 0 or null: 售价 80
            // with 折扣 0.8 gives 100, and 折扣 0 keeps 80. Colour and size come through rec_nowlib's
            // ids, not the sale line's, so a line without a matching stock row gets no colour,
            // size or generated barcode.
            string sql = @"
select doc_Goods.品牌,品名,款号,单位
	,doc_Color.颜色,颜色编码,doc_Size.尺码,尺码编码
	,rec_zhang_out.吊牌价,售价,rec_zhang_out.数量,折扣,rec_zhang_out.销售金额,促销
	,(case when 折扣 = 0 or 折扣 is null then 售价 else 售价/折扣 end) as 折前售价
	,isnull(doc_tiaoma.条码,case 条码格式 when '0' then 款号+颜色编码+尺码编码 else 款号+尺码编码+颜色编码 end ) as 条码
	,rec_piao_out.票号,rec_piao_out.日期,rec_piao_out.操作员,rec_piao_out.业务员,doc_customer.条码 as 顾客卡号,doc_customer.应收额,rec_piao_out.备注,rec_piao_out.优惠额,rec_piao_out.欠款额
	,doc_customer.顾客名称,doc_customer.联系人,doc_customer.联系电话,doc_customer.联系方式2,doc_customer.顾客地址,doc_lib.仓库名称 as 发货仓库	
from (((((((( rec_zhang_out 
left join rec_nowlib on rec_zhang_out.库存id=rec_nowlib.库存ID )
left join rec_piao_out on rec_piao_out.销售票ID=rec_zhang_out.销售票ID)
left join doc_customer on  doc_customer.顾客ID=rec_piao_out.顾客ID)
left join doc_goods on rec_zhang_out.商品ID=doc_goods.商品ID)
left join doc_color on rec_nowlib.颜色ID=doc_color.颜色ID)
left join doc_size on rec_nowlib.尺码ID=doc_size.尺码ID)
left join doc_lib on doc_lib.仓库ID=rec_piao_out.仓库ID)
left join doc_tiaoma on doc_goods.商品id=doc_tiaoma.商品id and rec_nowlib.颜色id=doc_tiaoma.颜色id  and rec_nowlib.尺码id =doc_tiaoma.尺码id)
 where  rec_zhang_out.销售票ID in ([ids])
order by  rec_Zhang_Out.销售帐ID";

            sql = sql.Replace("[ids]", str_销售票IDs);

            Frm_PrintBase fpb = new Frm_PrintBase("销售清单.grf", "", printType.prType_预览_打印);

            fpb.fill_From_SQL(sql);

            fpb.ShowDialog();

            // Disposal is guarded by IsDisposed, since the form may already be disposed when
            // ShowDialog returns.
            if (!fpb.IsDisposed)
            {
                fpb.Dispose();
            }
        }




        /// <summary>
        /// 根据销售票打印小票。
        /// </summary>
        /// <param name="PiaoOutID">要打印的销售票ID。</param>
        public static void print_销售打印(int PiaoOutID,string sReportTitle1, string sReportTitle2, string sReportTitle3, string sReportFootnote1, string sReportFootnote2,  bool IsPrintAmountInWords, bool IsRepeat, bool IsDirectPrint,  string str_报表样式, bool is_Pos销售)
        {
            // Negative ids return at once. A zero id still builds the form and runs the query.
            if (PiaoOutID < 0)
            {
                return;
            }


 
            
            
            string str_rpt = "";

            // A non-null str_报表样式 overrides the global style. An empty string is not null, so it
            // overrides too and falls to the default case.
            string str_Reportstyle = global_Set.sReportStyle;
            if (str_报表样式 != null)
            {
                str_Reportstyle = str_报表样式;
            }



            // Each named paper style maps to its own template, and any unrecognised style uses the
            // 58mm template.
            switch (str_Reportstyle)
            {
                case "A4纸":
                    str_rpt = "sell_report.grf";
                    break;
                case "A4批发":
                    str_rpt = "sell_report_p.grf";
                    break;
                case "POS机纸宽58mm":
                    str_rpt = "sell_report58mm.grf";
                    break;
                case "POS机纸宽80mm":
                    str_rpt = "sell_report80mm.grf";
                    break;
                default:
                    str_rpt = "sell_report58mm.grf";
                    break;
            }


            Frm_PrintBase fpb = null;
            
            // Non-POS sales always preview with printing enabled. For POS sales, sReportType 1
            // previews without printing, and any value other than 0 or 1 prints directly.
            if (Frame.global_Set.sReportType == 0 || is_Pos销售 == false)
            {
                fpb = new Frm_PrintBase(str_rpt, "", printType.prType_预览_打印);
            }
            else if (Frame.global_Set.sReportType == 1)
            {
                fpb = new Frm_PrintBase(str_rpt, "", printType.prType_预览_不打印);
            }
            //小票
            else
            {
                fpb = new Frm_PrintBase(str_rpt, "", printType.prType_直接打印);
            }




            // The customer DataSet is queried only when the ticket exists. Otherwise it stays null
            // and the three customer strings below remain empty.
            o_Piao_Out oPiaoOut = biz_Piao_Out.Query_oByID(PiaoOutID.ToString());
            //根据顾客ID查找顾客信息
            DataSet dsCustomer = (oPiaoOut != null) ? new db_Customer().SelectCustomerByCond("顾客id=" + oPiaoOut.顾客ID.ToString()) : null;

            string rsReceivable = "";
            string rsCustomerCard = "";
            string rsReceiveAccount = "";


            // Only the first row is read. The values are kept as strings because they are placed
            // as text into both the SQL and the report boxes.
            if (dsCustomer != null && dsCustomer.Tables[0].Rows.Count > 0)
            {
                rsReceivable = dsCustomer.Tables[0].Rows[0]["应收额"].ToString();       //应收金额
                rsCustomerCard = dsCustomer.Tables[0].Rows[0]["条码"].ToString();
                rsReceiveAccount = dsCustomer.Tables[0].Rows[0]["预收款"].ToString();      //储值金额

                fpb.set_控件赋值("StaticBox_顾客类型", dsCustomer.Tables[0].Rows[0]["顾客类型"].ToString());




            }

            // 尺码2 pads the size 序号 to three digits in brackets: 7 becomes "[007]" and 1234 becomes
            // "[234]", because right() keeps only the last three characters. The [顾客信息]
            // placeholder becomes an extra unnamed column.
            string sql = @"
select doc_Goods.商品ID,doc_Goods.品牌,品名,款号,单位,doc_size.序号,'['+right('000'+cast(doc_size.序号 as varchar(10)),3)+']' as 尺码2
	,doc_Color.颜色,颜色编码,doc_Size.尺码,尺码编码
	,rec_zhang_out.吊牌价,售价,rec_zhang_out.数量,折扣,rec_zhang_out.销售金额,促销
	,(case when 折扣 = 0 or 折扣 is null then 售价 else 售价/折扣 end) as 折前售价
	,isnull(条码,case 条码格式 when '0' then 款号+颜色编码+尺码编码 else 款号+尺码编码+颜色编码 end ) as 条码,doc_Goods.商品成份,doc_goodstype.名称 as 商品分类,doc_size.序号 as 尺码序号,rec_piao_out.时间
	,[顾客信息]
from ((((((( rec_zhang_out 
left join rec_nowlib on rec_zhang_out.库存id=rec_nowlib.库存ID )
left join doc_goods on rec_zhang_out.商品ID=doc_goods.商品ID)
left join doc_color on rec_zhang_out.颜色ID=doc_color.颜色ID)
left join doc_size on rec_zhang_out.尺码ID=doc_size.尺码ID)
left join doc_tiaoma on doc_goods.商品id=doc_tiaoma.商品id and rec_nowlib.颜色id=doc_tiaoma.颜色id  and rec_nowlib.尺码id =doc_tiaoma.尺码id)
left join doc_goodstype on doc_goods.分类编号=doc_goodstype.分类编号)
left join rec_piao_out on rec_piao_out.销售票ID=rec_zhang_out.销售票ID)
 where  rec_zhang_out.销售票ID = [票ID]";

            // The customer's receivable text is inlined as a literal column value, for example
            // ",120.50". Without a customer record it becomes '' so the select list stays valid.
            sql = sql.Replace("[顾客信息]", (rsReceivable == "") ? "''" : rsReceivable);
            sql = sql.Replace("[票ID]", PiaoOutID.ToString());

            fpb.fill_From_SQL(sql);


 

            // All header, customer, points and title fields depend on the ticket. A missing ticket
            // prints the detail rows only.
            if (oPiaoOut != null)
            {


                // The ticket status box is filled only for the A4纸 style. The other templates
                // leave it as it is.
                if (str_Reportstyle == "A4纸")
                {
                    fpb.set_控件赋值("StaticBox_票状态", oPiaoOut.票状态);
                }
                
                fpb.set_控件赋值("StaticBox_票号", oPiaoOut.票号);
                // Date and time come from two separate ticket fields and are joined with a space,
                // for example "2020-01-02 13:05:09".
                fpb.set_控件赋值("StaticBox_日期", oPiaoOut.日期.ToString("yyyy-MM-dd") + " " + oPiaoOut.时间.ToString("HH:mm:ss"));
                fpb.set_控件赋值("StaticBox_收款员", oPiaoOut.收款员);
                fpb.set_控件赋值("StaticBox_业务员", oPiaoOut.业务员);
                fpb.set_控件赋值("StaticBox_操作员", oPiaoOut.操作员);

                fpb.set_控件赋值("StaticBox_顾客卡号", rsCustomerCard);


                // The warehouse name goes into a report box here. The same lookup is repeated
                // further down to fill the 发货仓库 report parameter.
                o_Lib oLib = biz_Lib.Query_oByID(oPiaoOut.仓库ID.ToString());
                if (oLib != null)
                {
                    fpb.set_控件赋值("StaticBox_发货仓库", oLib.仓库名称);
                }


                fpb.set_控件赋值("StaticBox_顾客应收额", rsReceivable);

                fpb.set_控件赋值("StaticBox_备注", oPiaoOut.备注);
                fpb.set_控件赋值("StaticBox_储值额", rsReceiveAccount);






                // Report parameters are set alongside controls, so templates can bind either way.
                // These amounts use default decimal formatting rather than "0.##".
                fpb.Set_报表参数值("欠款金额", oPiaoOut.欠款额.ToString());
                fpb.Set_报表参数值("顾客储值额", rsReceiveAccount);


                // A second lookup by the same 顾客ID yields a typed customer object, which feeds the
                // named parameters. Nothing is set when it returns null.
                o_Customer oCustomer = biz_Customer.Query_oByID(oPiaoOut.顾客ID.ToString());

                if (oCustomer != null)
                {
                    fpb.Set_报表参数值("顾客名称", oCustomer.顾客名称.ToString());
                    fpb.Set_报表参数值("联系人", oCustomer.联系人);
              
                    fpb.Set_报表参数值("顾客应收额", oCustomer.应收额.ToString());
                    fpb.Set_报表参数值("储值额", oCustomer.预收款.ToString());
                    fpb.Set_报表参数值("联系电话", oCustomer.联系电话.ToString());
                    fpb.Set_报表参数值("联系方式2", oCustomer.联系方式2.ToString());
                    fpb.Set_报表参数值("顾客地址", oCustomer.顾客地址);
                    fpb.Set_报表参数值("顾客备注", oCustomer.顾客备注);

                }




                //业务员电话
                o_Employee oEmployee = biz_Employee.Query_oByCond("姓名='" + escape_SQL(oPiaoOut.业务员) + "'");
                if (oEmployee != null)
                {
                    fpb.set_控件赋值("StaticBox_业务员电话", oEmployee.联系电话);
                }




                o_Lib oLib1 = biz_Lib.Query_oByID(oPiaoOut.仓库ID.ToString());
                if (oLib1 != null)
                {
                    fpb.Set_报表参数值("发货仓库", oLib1.仓库名称.ToString());
                }


                


                // Amount received is 收银 − 收款额 − 优惠额, with negative results clamped to 0. For
                // example, 100 − 20 − 5 = 75, while 10 − 20 − 0 = −10 prints as 0.
                decimal curAmount_Real = oPiaoOut.收银 - oPiaoOut.收款额 - oPiaoOut.优惠额;
                if (curAmount_Real <= 0)
                {
                    curAmount_Real = 0;
                }
                // "0.##" drops trailing zeros, so 75.00 shows as "75" and 75.50 as "75.5". With
                // IsPrintAmountInWords set, the amount is written instead as Chinese money text
                // from CommFun.ToChineseMoney.
                string str_实收 = curAmount_Real.ToString("0.##");
                if (IsPrintAmountInWords)
                {
                    str_实收 = CommFun.ToChineseMoney(curAmount_Real, false);
                }


                fpb.set_控件赋值("StaticBox_销售金额", oPiaoOut.销售金额.ToString("0.##"));
                fpb.set_控件赋值("StaticBox_实收金额", str_实收);

                fpb.set_控件赋值("StaticBox_收银", oPiaoOut.收银.ToString("0.##"));
                fpb.set_控件赋值("StaticBox_欠款额", oPiaoOut.欠款额.ToString("0.##"));
                fpb.set_控件赋值("StaticBox_收款额", oPiaoOut.收款额.ToString("0.##"));
                fpb.set_控件赋值("StaticBox_顾客应收额", rsReceivable);
                // Previous debt is the customer's current receivable minus this ticket's debt. For
                // example, a receivable of 300 with 50 owed on this ticket shows 250.
                fpb.set_控件赋值("StaticBox_上期欠款", (DataType.strToDecimal(rsReceivable) - oPiaoOut.欠款额).ToString());
                fpb.set_隐藏或显示控件("IsPrintAmountInWords", IsRepeat);

                //积分详情;

                string str_积分 = oPiaoOut.付款说明;

                // A non-empty payment note gets a line break and a space appended, and is written
                // to the 积分 rich-text box before any points totals are added.
                if (str_积分 != "")
                {
                    str_积分 = str_积分 + "\r\n ";
                    fpb.set_综合文本框值("积分", str_积分);
                }



                // Points rows are fetched only for tickets with a positive customer id, so walk-in
                // sales skip this block.
                if (oPiaoOut.顾客ID > 0)
                {
                    DataSet ds_jifen = new db_Customer_JiFen().Select_会员积分情况(" 销售票ID=" + oPiaoOut.销售票ID);
                    if (ds_jifen != null && ds_jifen.Tables[0].Rows.Count > 0)
                    {
                        decimal dec_总积分 = 0;
                        decimal dec_消分 = 0;
                        decimal dec_积分 = 0;

                        // The total comes from the first row only. In the loop, each later row of
                        // the same type overwrites the earlier value, so the last 销售积分 row and the
                        // last 积分折现 row win.
                        dec_总积分 = DataType.decimal_from_obj(ds_jifen.Tables[0].Rows[0]["总分"]);
                        foreach (DataRow var_Row in ds_jifen.Tables[0].Rows)
                        {
                            if (var_Row["积分类型"].ToString() == "销售积分")
                            {
                                dec_积分 = DataType.decimal_from_obj(var_Row["积分变化"]);
                            }
                            if (var_Row["积分类型"].ToString() == "积分折现")
                            {
                                dec_消分 = DataType.decimal_from_obj(var_Row["积分变化"]);
                            }
                        }
                        // The summary is appended to the payment note, for example
                        // ",总积分:500\n本次积分:20 本次消分:0". Without points rows the note is printed
                        // unchanged.
                        str_积分 = str_积分 + ",总积分:" + dec_总积分.ToString() + "\n本次积分:" + dec_积分.ToString() + " 本次消分:" + dec_消分.ToString();


                        fpb.Set_报表参数值("总积分", dec_总积分.ToString("0.##"));
                        fpb.Set_报表参数值("本次积分", dec_积分.ToString("0.##"));
                        fpb.Set_报表参数值("本次消分", dec_消分.ToString("0.##"));

                    }


                }
                fpb.set_控件赋值("StaticBox_积分详情", str_积分);



                // Sale types ending in 退货 use title 3, and all others use title 1. A blank title
                // falls back to the sale type plus 单, so "零售退货" prints "零售退货单".
                if (oPiaoOut.销售方式.EndsWith("退货") == true)
                {
                    if (sReportTitle3.Trim() == "")
                    {
                        fpb.set_控件赋值("TagName", oPiaoOut.销售方式 + "单");
                    }
                    else
                    {
                        fpb.set_控件赋值("TagName", sReportTitle3);
                    }
                 
                }
                else
                {
                    if (sReportTitle1.Trim() == "")
                    {
                        fpb.set_控件赋值("TagName", oPiaoOut.销售方式 + "单");
                    }
                    else
                    {
                        fpb.set_控件赋值("TagName", sReportTitle1);
                    }

                }






                // The shop name and both footnotes are written only when non-empty, so empty
                // arguments leave those boxes untouched.
                if (sReportTitle2 != "")
                {
                    fpb.set_控件赋值("StaticBox_店铺名称", sReportTitle2);
                }

                if (sReportFootnote1 != "")
                {
                    fpb.set_控件赋值("StaticBox_脚注1", sReportFootnote1);
                }
                if (sReportFootnote2 != "")
                {
                    fpb.set_控件赋值("StaticBox_脚注2", sReportFootnote2);
                }


 

            }




            fpb.ShowDialog();

            if (!fpb.IsDisposed)
            {
                fpb.Dispose();
            }

        }






        /// <summary>
        /// 根据销售订单打印。
        /// </summary>
        /// <param name="PiaoOutID">要打印的销售订单ID。</param>
        public static void print_销售订单打印(int PiaoOutID)
        {
            // Prints one sales order using a fixed wholesale-order template in preview-and-print
            // mode, with "销售订单" passed to the form as its second argument.
            if (PiaoOutID < 0)
            {
                return;
            }

            string str_rpt = "批发销售订单.grf";

            Frm_PrintBase fpb = new Frm_PrintBase(str_rpt, "销售订单", printType.prType_预览_打印);

            o_Piao_Out_Order oPiaoOut = biz_Piao_Out_Order.Query_oByID(PiaoOutID.ToString());
            //根据顾客ID查找顾客信息
            DataSet dsCustomer = (oPiaoOut != null) ? new db_Customer().SelectCustomerByCond("顾客id=" + oPiaoOut.顾客ID.ToString()) : null;


            string rsCustomerCard = "";
            string rsReceiveAccount = "";
            // Unlike print_销售打印, no receivable is read here; only the card number and the
            // stored-value balance are taken from the first customer row.
            if (dsCustomer != null && dsCustomer.Tables[0].Rows.Count > 0)
            {
                rsCustomerCard = dsCustomer.Tables[0].Rows[0]["条码"].ToString();
                rsReceiveAccount = dsCustomer.Tables[0].Rows[0]["预收款"].ToString();      //储值金额

                fpb.set_控件赋值("StaticBox_顾客类型", dsCustomer.Tables[0].Rows[0]["顾客类型"].ToString());




            }

            // 订单金额 is computed per line as 售价 × 数量, for example 50 × 2 = 100. The header total
            // printed further down comes from the order record instead.
            string sql = @"
select doc_Goods.品牌,品名,款号,单位
	,doc_Color.颜色,颜色编码,doc_Size.尺码,尺码编码
	,rec_zhang_out_Order.售价,数量, rec_zhang_out_Order.售价*数量 as 订单金额
	,isnull(条码,case 条码格式 when '0' then 款号+颜色编码+尺码编码 else 款号+尺码编码+颜色编码 end ) as 条码,doc_size.序号 as 尺码序号
from (((( rec_zhang_out_Order 
left join doc_goods on rec_zhang_out_Order.商品ID=doc_goods.商品ID)
left join doc_color on rec_zhang_out_Order.颜色ID=doc_color.颜色ID)
left join doc_size on rec_zhang_out_Order.尺码ID=doc_size.尺码ID)
left join doc_tiaoma on doc_goods.商品id=doc_tiaoma.商品id 
		and rec_zhang_out_Order.颜色id=doc_tiaoma.颜色id 
		and rec_zhang_out_Order.尺码id =doc_tiaoma.尺码id)
 where  rec_zhang_out_Order.订单票ID = [票ID]
order by rec_zhang_out_Order.订单票ID";

            sql = sql.Replace("[票ID]", PiaoOutID.ToString());

            fpb.fill_From_SQL(sql);


            if (oPiaoOut != null)
            {

                // Status comes from the order's 状态 field, and the date from 录入日期.
                fpb.set_控件赋值("StaticBox_票状态", oPiaoOut.状态);


                fpb.set_控件赋值("StaticBox_票号", oPiaoOut.票号);
                fpb.set_控件赋值("StaticBox_日期", oPiaoOut.录入日期.ToString("yyyy-MM-dd"));
                fpb.set_控件赋值("StaticBox_业务员", oPiaoOut.业务员);

                fpb.set_控件赋值("StaticBox_顾客卡号", rsCustomerCard);


                fpb.set_控件赋值("StaticBox_备注", oPiaoOut.备注);


                fpb.set_控件赋值("StaticBox_储值额", rsReceiveAccount);

                o_Customer oCustomer = biz_Customer.Query_oByID(oPiaoOut.顾客ID.ToString());

                if (oCustomer != null)
                {
                    fpb.Set_报表参数值("顾客名称", oCustomer.顾客名称.ToString());
                    fpb.Set_报表参数值("联系人", oCustomer.联系人);
                  
                    fpb.Set_报表参数值("顾客应收额", oCustomer.应收额.ToString());
                    fpb.Set_报表参数值("储值额", oCustomer.预收款.ToString());
                    fpb.Set_报表参数值("联系电话", oCustomer.联系电话.ToString());
                    fpb.Set_报表参数值("联系方式2", oCustomer.联系方式2.ToString());
                    fpb.Set_报表参数值("顾客地址", oCustomer.顾客地址);
                }

                //业务员电话
                o_Employee oEmployee = biz_Employee.Query_oByCond("姓名='" + escape_SQL(oPiaoOut.业务员) + "'");
                if (oEmployee != null)
                {
                    fpb.set_控件赋值("StaticBox_业务员电话", oEmployee.联系电话);
                }




                // The header total uses "0.##", so 200.00 prints as "200".
                fpb.set_控件赋值("StaticBox_销售金额", oPiaoOut.订单金额.ToString("0.##"));
            }



            fpb.ShowDialog();


            if (!fpb.IsDisposed)
            {
                fpb.Dispose();
            }



        }



        /// <summary>
        /// Prints a stock-count sheet. Each detail row pairs the book quantity, the counted
        /// quantity and their difference for one goods, colour and size.
        /// </summary>
        public static void print_盘点单(int 盘点ID)
        {
            

            if (盘点ID < 0)
            {
                return;
            }

 

            Frm_PrintBase fpb = new Frm_PrintBase("pandian_report.grf", "盘点单", printType.prType_预览_打印);

            string sql = "";
            // The header columns (operator, start date, warehouse) repeat on every detail row.
            // Rows are sorted by 品名 descending.
            sql = @"
select rec_PanDian.操作员,rec_PanDian.开始日期,doc_lib.仓库名称 as 仓库,
rec_PanDianDetail.库存数量,rec_PanDianDetail.盘点数量,rec_PanDianDetail.差异数量,
doc_goods.品名,doc_goods.款号,doc_goods.单位,doc_Color.颜色,doc_Size.尺码,doc_goods.品牌,doc_GoodsType.名称 as 分类
, isnull(条码,case 条码格式 when '0' then 款号+颜色编码+尺码编码 else 款号+尺码编码+颜色编码 end ) as 条码
from rec_PanDian
left join rec_PanDianDetail on rec_PanDianDetail.盘点ID=rec_PanDian.盘点ID
left join doc_goods on doc_goods.商品ID=rec_PanDianDetail.商品ID
left join doc_Color on doc_Color.颜色ID=rec_PanDianDetail.颜色ID
left join doc_Size on doc_Size.尺码ID=rec_PanDianDetail.尺码ID
left join doc_lib on doc_lib.仓库ID=rec_PanDian.仓库ID
Left Join doc_GoodsType on doc_Goods.分类编号=doc_GoodsType.分类编号
left join doc_Tiaoma on rec_pandiandetail.商品ID=doc_tiaoma.商品ID and rec_pandiandetail.颜色ID=doc_tiaoma.颜色ID and rec_pandiandetail.尺码ID=doc_tiaoma.尺码ID
where rec_PanDian.盘点ID=[盘点ID]
order by doc_goods.品名 desc 
";

            sql = sql.Replace("[盘点ID]", 盘点ID.ToString());


            fpb.fill_From_SQL(sql);


          
            fpb.ShowDialog();


        }



        /// <summary>
        /// 打印单位的 付款单.
        /// </summary>
        public static void print_收付款(o_YingSF_Rec oRec)
        {
            // Null records and 单位ID values below 1 return without printing.
            if (oRec == null)
            {
                return;
            }


            if (oRec.单位ID < 1)
            {
                return;
            }

            string rsCompanyName = "";
            string rstag="";
            string rsCustomerCard = "";
            decimal rdec = 0;
            // The direction text picks the counterparty table: 收款 reads a customer, 付款 reads a
            // supplier, and any other value reads a customer while still titling the form 付款单.
            switch (oRec.收款或付款)
            {
                case "收款":
                    rstag = "收款单";
                    // The ?? falls back to a new empty object, so the field reads below do not
                    // fail when the lookup returns null.
                    o_Customer fk1 = biz_Customer.Query_oByID(oRec.单位ID.ToString()) ?? new o_Customer();
                    rsCompanyName = fk1.顾客名称;
                    rsCustomerCard = fk1.条码;
                    rdec = fk1.预收款;
                    break;
                case "付款":
                    rstag = "付款单";
                    // Suppliers supply only a name, so the card number stays "" and the
                    // stored-value total stays 0 for payments.
                    o_Supplier fk2 = biz_Supplier.Query_oByID(oRec.单位ID.ToString()) ?? new o_Supplier();
                    rsCompanyName = fk2.名称;
                    break;
                default:
                    rstag = "付款单";
                    o_Customer fk = biz_Customer.Query_oByID(oRec.单位ID.ToString()) ?? new o_Customer();
                    rsCompanyName = fk.顾客名称;
                    rsCustomerCard = fk.条码;
                    rdec = fk.预收款;
                    break;
            }
           
            // All three print_收付款 overloads share this template. Only the title argument and the
            // values written into its boxes differ.
            Frm_PrintBase fpb = new Frm_PrintBase("应付_付款单.grf", rstag, printType.prType_预览_打印);

            fpb.set_控件赋值("StaticBox_单位名称", rsCompanyName);
            fpb.set_控件赋值("StaticBox_单据号", oRec.单据号);
            fpb.set_控件赋值("StaticBox_付款日期", oRec.日期.ToString("yyyy-MM-dd"));
            fpb.set_控件赋值("StaticBox_付款人", oRec.付款人);
            fpb.set_控件赋值("StaticBox_收款人", oRec.收款人);
            fpb.set_控件赋值("StaticBox_付款方式", oRec.付款方式);
            fpb.set_控件赋值("StaticBox_付款金额", oRec.金额.ToString("0.00"));
            // The amount appears twice, as "0.00" digits and as Chinese money text produced by
            // CommFun.ToChineseMoney.
            fpb.set_控件赋值("StaticBox_金额大写", CommFun.ToChineseMoney(oRec.金额, false));
            fpb.set_控件赋值("StaticBox_备注", oRec.备注);
            fpb.set_控件赋值("StaticBox_操作员", oRec.操作员);

            fpb.set_控件赋值("StaticBox_顾客卡号", rsCustomerCard);
            fpb.set_控件赋值("StaticBox_总储值额", rdec.ToString("0.00"));


            fpb.ShowDialog();

        }



        
        /// <summary>
        /// 打印采购票，付款信息。
        /// </summary>
        /// <param name="pi"></param>
        public static void print_收付款(o_Piao_In pi)
        {
            // Prints a payment slip for a purchase ticket. Null tickets and supplier ids below 1
            // return early.
            if (pi == null)
            {
                return;
            }


            if (pi.供应商ID < 1)
            {
                return;
            }

            string rsCompanyName = "";

            Frm_PrintBase fpb = new Frm_PrintBase("应付_付款单.grf", "付款单", printType.prType_预览_打印);

            o_Supplier fk = biz_Supplier.Query_oByID(pi.供应商ID.ToString()) ?? new o_Supplier();
            rsCompanyName = fk.名称;



            fpb.set_控件赋值("StaticBox_单位名称", "");
            fpb.set_控件赋值("StaticBox_单据号", pi.票号);
            fpb.set_控件赋值("StaticBox_付款日期", pi.日期.ToString("yyyy-MM-dd"));
            fpb.set_控件赋值("StaticBox_单位名称", rsCompanyName);
            // The ticket's operator fills both the payee box and the operator box.
            fpb.set_控件赋值("StaticBox_收款人", pi.操作员);
           
            fpb.set_控件赋值("StaticBox_付款方式", pi.付款方式);
            // The printed amount is the ticket's entry total, 入库金额, not its 付款额 field.
            fpb.set_控件赋值("StaticBox_付款金额", pi.入库金额.ToString("0.00"));
            fpb.set_控件赋值("StaticBox_金额大写", CommFun.ToChineseMoney(pi.入库金额, false));
            fpb.set_控件赋值("StaticBox_备注", pi.备注);
            fpb.set_控件赋值("StaticBox_操作员", pi.操作员);

            // The customer-only boxes are hidden because a supplier has no card number or
            // stored-value total.
            fpb.set_隐藏或显示控件("StaticBox_顾客卡号", false);
            fpb.set_隐藏或显示控件("StaticBox_总储值额", false);



            fpb.ShowDialog();

        }



        /// <summary>
        /// 零售付款单
        /// </summary>
        /// <param name="oPiaoOut"></param>
        public static void print_收付款(o_Piao_Out oPiaoOut)
        {
            // Prints a receipt slip for a retail sale ticket. Null tickets and customer ids below
            // 1 return early.
            if (oPiaoOut  == null)
            {
                return;
            }


            if (oPiaoOut.顾客ID < 1)
            {
                return;
            }

            string rsCompanyName = "";

            Frm_PrintBase fpb = new Frm_PrintBase("应付_付款单.grf", "收款单", printType.prType_预览_打印);

            o_Customer fk = biz_Customer.Query_oByID(oPiaoOut.顾客ID.ToString()) ?? new o_Customer();
            rsCompanyName = fk.顾客名称;



            fpb.set_控件赋值("StaticBox_单位名称", "");
            fpb.set_控件赋值("StaticBox_单据号", oPiaoOut.票号);
            fpb.set_控件赋值("StaticBox_付款日期", oPiaoOut.日期.ToString("yyyy-MM-dd"));
            fpb.set_控件赋值("StaticBox_单位名称", rsCompanyName);
            fpb.set_控件赋值("StaticBox_收款人", oPiaoOut.收款员);
            fpb.set_控件赋值("StaticBox_付款方式", oPiaoOut.付款方式);
            // The slip shows the ticket's 收款额 as the received amount, in "0.00" digits and in
            // Chinese money text.
            fpb.set_控件赋值("StaticBox_付款金额", oPiaoOut.收款额.ToString("0.00"));
            fpb.set_控件赋值("StaticBox_金额大写", CommFun.ToChineseMoney(oPiaoOut.收款额, false));
            fpb.set_控件赋值("StaticBox_备注", oPiaoOut.备注);
            fpb.set_控件赋值("StaticBox_操作员", oPiaoOut.操作员);

            fpb.set_隐藏或显示控件("StaticBox_顾客卡号", false);
            fpb.set_隐藏或显示控件("StaticBox_总储值额", false);


            fpb.ShowDialog();

        }





        /// <summary>
        /// Prints a stock-transfer ticket. Source and destination warehouse names come from two
        /// aliased joins on doc_lib.
        /// </summary>
        public static void print_调库单(int PiaoToID)
        {

            if (PiaoToID < 0)
            {
                return;
            }

     
            string printGrfPath = "transfer_report.grf";

            Frm_PrintBase fpb = new Frm_PrintBase(printGrfPath, "调库单", printType.prType_预览_打印);



            // 吊牌价金额 is the goods' 吊牌价 times the transferred quantity, for example 120 × 4 = 480.
            // Lines are sorted by 调库帐ID, so they print in the order they were recorded.
            string sql = @"
select 票号,日期,品种数,操作员,调库金额,数量,进价,金额,品名,款号,颜色,尺码,单位,
fromlib.仓库名称 as 从仓库,tolib.仓库名称 as 到仓库
,isnull(条码,case 条码格式 when '0' then 款号+颜色编码+尺码编码 else 款号+尺码编码+颜色编码 end ) as 条码,doc_goods.吊牌价,doc_goods.吊牌价*rec_zhang_to.数量 as 吊牌价金额,doc_size.序号 as 尺码序号
from (((((((rec_zhang_to 
left join rec_piao_to on rec_zhang_to.调库票ID = rec_piao_to.调库票ID) 
left join doc_goods on doc_goods.商品ID = rec_zhang_to.商品ID) 
left join doc_color on rec_zhang_to.颜色ID = doc_color.颜色ID)
left join doc_size on rec_zhang_to.尺码ID = doc_size.尺码ID)
left join doc_lib as fromlib on fromlib.仓库ID = rec_piao_to.从仓库ID) 
left join doc_lib as tolib on tolib.仓库ID = rec_piao_to.到仓库ID) 
left join doc_tiaoma on doc_goods.商品id=doc_tiaoma.商品id and rec_zhang_to.颜色id=doc_tiaoma.颜色id  and rec_zhang_to.尺码id =doc_tiaoma.尺码id)
where rec_piao_to.调库票ID = " + PiaoToID.ToString() + " order by rec_zhang_to.调库帐ID asc";

            fpb.fill_From_SQL(sql);

            o_Piao_To oPiao_To = biz_Piao_To.Query_oByID(PiaoToID.ToString());
            if (oPiao_To != null)
            {
                fpb.set_控件赋值("StaticBox_票号", oPiao_To.票号);
                fpb.set_控件赋值("StaticBox_备注", oPiao_To.备注);
                fpb.set_控件赋值("StaticBox_日期", oPiao_To.日期.ToString("yyyy-MM-dd"));
                // The transfer's approval state, 审核状态, is shown in the status box.
                fpb.set_控件赋值("StaticBox_票状态", "票状态：" + oPiao_To.审核状态);
                fpb.set_控件赋值("StaticBox_操作员", oPiao_To.操作员);
                fpb.set_控件赋值("StaticBox_调库金额", oPiao_To.调库金额.ToString("0.00"));
                // "0.##" shows a whole count of 5 as "5".
                fpb.set_控件赋值("StaticBox_品种数", oPiao_To.品种数.ToString("0.##"));
            }




            fpb.ShowDialog();

            
        }


        /// <summary>
        /// Prints a purchase order with goods pictures, the supplier and the warehouse. Negative
        /// ids return early.
        /// </summary>
        public static void print_采购订单打印(int PiaoInOrderID)
        {
            
            if (PiaoInOrderID < 0)
            {
                return;
            }


            // Despite its name, this variable holds the global footnote text. The footnote is
            // written to the report only when it is non-empty.
            string printGrfPath = global_Set.sReportFootnote1;

            Frm_PrintBase fpb = new Frm_PrintBase("采购订单.grf", "", printType.prType_预览_打印);


            // Pictures are matched by name to the goods id as text: str() right-justifies 42 to a
            // padded string, and ltrim turns it back into "42". Orders with no matching warehouse
            // show 全部仓库.
            string sql = @"
select 品名,款号,单位,数量,进价,数量*进价 as 金额,doc_Supplier.名称 as 供应商,品牌
	,isnull(仓库名称,'全部仓库') as 仓库,doc_pic.数据 as 图片
	,doc_color.颜色,doc_size.尺码,doc_Goods.备注 as 商品备注
from (((((((rec_zhang_in_order 
	left join rec_piao_in_order on rec_zhang_in_order.订单票ID = rec_piao_in_order.订单票ID)
	left join doc_Goods on doc_Goods.商品ID = rec_zhang_in_order.商品ID)
	left join (select * from doc_Picture where  doc_Picture.分组='商品资料') as doc_pic on doc_Pic.名称=ltrim(str(doc_goods.商品ID)))
	left join doc_Lib on doc_Lib.仓库ID = rec_piao_in_order.仓库ID)
	left join doc_color on rec_zhang_in_order.颜色id = doc_color.颜色id )
	left join doc_size on rec_zhang_in_order.尺码id = doc_size.尺码id )
left join doc_Supplier on doc_Supplier.供应商ID = rec_Piao_In_order.供应商ID)
[cond] ";

            // The [cond] placeholder is replaced by a full where clause limited to this order id.
            sql = sql.Replace("[cond]", " where rec_piao_in_order.订单票ID = " + PiaoInOrderID.ToString());
            fpb.fill_From_SQL(sql);

             
            o_Piao_In_Order oPiaoOut = biz_Piao_In_Order.Query_oByID(PiaoInOrderID.ToString());
            if (oPiaoOut != null)
            {
                fpb.set_控件赋值("StaticBox_票号", oPiaoOut.票号);
                fpb.set_控件赋值("StaticBox_日期", oPiaoOut.录入日期.ToString("yyyy-MM-dd"));
                fpb.set_控件赋值("StaticBox_操作员", oPiaoOut.操作员);
                fpb.set_控件赋值("StaticBox_经办人", oPiaoOut.经办人);
                fpb.set_控件赋值("StaticBox_品种数", oPiaoOut.品种数.ToString("0.##") + " 种");
                fpb.set_控件赋值("StaticBox_票状态", "票状态:  " + oPiaoOut.状态 );

                fpb.set_控件赋值("StaticBox_备注", oPiaoOut.备注);
                fpb.set_控件赋值("StaticBox_交货日期", oPiaoOut.交货日期.ToString("yyyy-MM-dd"));

                if (printGrfPath != "")
                {
                    fpb.set_控件赋值("StaticBox_脚注1", printGrfPath);
                }

                fpb.set_控件赋值("TagName", "采购订单");



                o_Supplier oSupplier = biz_Supplier.Query_oByID(oPiaoOut.供应商ID.ToString());
                fpb.set_控件赋值("StaticBox_供应商名称", (oSupplier != null) ? oSupplier.名称 : "");
                fpb.set_控件赋值("StaticBox_联系人", (oSupplier != null) ? oSupplier.联系人 : "");
                fpb.set_控件赋值("StaticBox_联系电话", (oSupplier != null) ? oSupplier.联系电话 : "");
                fpb.set_控件赋值("StaticBox_地址", (oSupplier != null) ? oSupplier.地址 : "");

                // This one-row query joins the order header with its supplier and is handed to
                // FillParameters_From_SQL. It runs only when the order record was found.
                string sql_parameters = @"
select rec_piao_in_order.*
	,doc_Supplier.*
from rec_piao_in_order 
left join doc_Supplier on doc_Supplier.供应商ID = rec_piao_in_order.供应商ID
where 订单票ID=" + PiaoInOrderID.ToString();
                fpb.FillParameters_From_SQL(sql_parameters);


                }




            // The toolbar flag is set just before showing the dialog, after the data and values
            // have been filled.
            fpb.Is_显示工具条 = true;
            fpb.ShowDialog();


        }



        /// <summary>
        /// Prints price labels for goods sizes and colours. and_cond is appended after "where 1=1
        /// and ", so it must be a complete, non-empty condition.
        /// </summary>
        public static void print_商品价签(string and_cond)
        {
            
            Frm_PrintBase fpb = new Frm_PrintBase("商品价签.grf", "", printType.prType_预览_打印);


            // The two inner joins pair every size of a goods with every colour of the same goods.
            // For example, 3 sizes and 2 colours give 6 label rows, and goods missing either list
            // give none.
            string sql = @"select 品牌,品名,款号,吊牌价,颜色,尺码,doc_goods.备注,isnull(条码,case 条码格式 when '0' then 款号+颜色编码+尺码编码 else 款号+尺码编码+颜色编码 end ) as 条码
,批发价,批发价1,批发价2,批发价3,doc_goods.商品成份,doc_size.序号 as 尺码序号,会员价1,会员价2,会员价3, 商品折扣
from (((((doc_goods
inner join doc_goods_sizes  on doc_goods.商品Id=doc_Goods_sizes.商品ID)
inner join doc_goods_colors on doc_goods.商品id=doc_goods_colors.商品Id)
left join doc_size on doc_Goods_sizes.尺码id =doc_size.尺码ID )
left join doc_color on doc_color.颜色id =doc_goods_colors.颜色id)
left join doc_Tiaoma on doc_goods.商品ID=doc_tiaoma.商品ID and doc_goods_colors.颜色ID=doc_tiaoma.颜色ID  and doc_goods_sizes.尺码Id =doc_tiaoma.尺码ID)
where 1=1 and  ";

            sql += and_cond;


            fpb.fill_From_SQL(sql);




            //没有数据时不显示报表
            if (fpb.isReportDetailGridDataEmpty() == false)
            {
                System.Windows.Forms.MessageBox.Show("没有要找印的颜色尺码");
                // The form is disposed here because it is never shown on this path.
                fpb.Dispose();
                return;
            }





            fpb.ShowDialog();

        }




        /// <summary>
        /// Prints purchase lines for several entry tickets together. sPiaoIDs is pasted into the IN
        /// list as is, so it must be comma-separated numeric ids.
        /// </summary>
        public static void print_采购清单打印(string sPiaoIDs)
        {
           

            Frm_PrintBase fpb = new Frm_PrintBase("采购清单.grf", "", printType.prType_预览_打印);


            // Supplier, warehouse, date and ticket number are selected per line so the list can
            // span several tickets, and lines are sorted by 入库帐ID.
            string sql = @"
select rec_zhang_in.*,尺码,颜色,品名,款号,单位,品牌,
 isnull(条码,case 条码格式 when '0' then 款号+颜色编码+尺码编码 else 款号+尺码编码+颜色编码 end ) as 条码,吊牌价,吊牌价*rec_zhang_in.数量 as  吊牌金额,doc_Goods.商品成份,doc_goodstype.名称 as 商品分类
,doc_size.序号 as 尺码序号,doc_Supplier.名称 as 供应商,doc_Supplier.地址,doc_Supplier.联系人,doc_Supplier.联系电话,rec_piao_in.日期,rec_piao_in.票号,doc_lib.仓库名称,rec_piao_in.操作员
from  ((((((((rec_zhang_in
left join  doc_Goods on rec_zhang_In.商品Id=doc_goods.商品ID)
left join doc_size on rec_zhang_In.尺码id =doc_size.尺码ID )
left join doc_color on rec_zhang_In.颜色id =doc_color.颜色id)
left join doc_Tiaoma on rec_zhang_In.商品ID=doc_tiaoma.商品ID and rec_zhang_In.颜色ID=doc_tiaoma.颜色ID  and rec_zhang_In.尺码Id =doc_tiaoma.尺码ID)
left join doc_goodstype on doc_goods.分类编号=doc_goodstype.分类编号)
left join rec_piao_in on rec_piao_in.入库票ID=rec_zhang_in.入库票ID)
left join doc_Supplier on doc_Supplier.供应商ID=rec_piao_in.供应商ID)
left join doc_lib on doc_lib.仓库ID=rec_piao_in.仓库ID)
where rec_zhang_in.入库票ID in (" + sPiaoIDs + ")  order by 入库帐ID";


            fpb.fill_From_SQL(sql);


            fpb.ShowDialog();


        }



        /// <summary>
        /// Doubles single quotes so a name can sit inside a quoted SQL literal, for example O'Neil
        /// becomes O''Neil. A null value is returned as null.
        /// </summary>
        private static string escape_SQL(string value)
        {
            return (value == null) ? null : value.Replace("'", "''");
        }

    }
}
