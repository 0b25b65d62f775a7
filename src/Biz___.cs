/*
 * Manages sale tickets (o_Piao_Out) and their lines (o_Zhang_Out). It creates, merges, edits and
 * deletes lines, prices goods from the tag price, discounts, member prices and promotions, and
 * reapplies promotions after a ticket changes. Price lookup (Get_GoodsSellPrice, which uses
 * Get_吊牌价, Get_商品特价 and Get_售价方案) feeds Get_销售帐, which builds an unsaved line for AddNew_销售票帐;
 * line edits go through Modify_数量及售价_throwException. Each writing path ends with Re_重新计算票金额 so the
 * ticket header totals follow its lines. The methods share the transaction on
 * Frame.Database.base_db.dbFunction and read shop ID and pricing settings from Frame.global_Set.
 * Most public methods return "" on success and otherwise return an error message after rolling
 * back.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// Static methods only and no fields; the only state involved is the shared database
    /// transaction and the global settings each method reads.
    /// </summary>
    public class Biz_销售
    {
        // 入口:添加销售帐
        public static string Add_销售帐(Parameters.o_Piao_Out oPiaoOut, Parameters.o_Goods oGoods, Parameters.o_NowLib oNowlib, Common.Info_销售_价格 Info_价格, decimal deci_数量, ref int AutoZhangID, bool is新增明细行, bool is允许超出库存数量 = false)
        {
            // Failures come back as message strings, never as exceptions. "" means success and
            // comes from AddNew_销售票帐 or Modify_数量售价_销售.
            if (oGoods == null || oNowlib == null || oPiaoOut == null)
            {
                return "参数传入不全，无法添加销售帐";
            }
            if (Info_价格 == null)
            {
                return "售价参数不正确";
            }
            Parameters.o_Zhang_Out o_Zhang_Out = null;
            // Only POS sales and POS returns look for an existing line to merge into; other sale
            // modes go straight to the new-line branch. Matching uses 库存ID alone, and the first
            // line on the ticket with the same stock row is the one reused.
            if (oPiaoOut.销售方式 == "POS销售" || oPiaoOut.销售方式 == "POS退货")
            {
                //根据库存查看是否已有明细帐
                Parameters.os_Zhang_Out os_Zhang_Out = null;
                // A 销售票ID of 0 means the ticket has not been saved, so there are no lines to
                // search and os_Zhang_Out stays null.
                if (oPiaoOut.销售票ID > 0)
                {
                    os_Zhang_Out = Parameters.biz_Zhang_Out.Query_osByCond(" 销售票ID=" + oPiaoOut.销售票ID);
                }
                if (os_Zhang_Out != null)
                {
                    foreach (Parameters.o_Zhang_Out o_Zhang_Out2 in os_Zhang_Out.objs)
                    {
                        if (o_Zhang_Out2.库存ID == oNowlib.库存ID)
                        {
                            o_Zhang_Out = o_Zhang_Out2;
                            break;
                        }
                    }
                }
            }
            // A new row is written when nothing matched or when is新增明细行 asks for a separate row.
            // Otherwise the quantity is added to the matched line; for example, a matched 数量 of 2
            // plus deci_数量 1 is stored as 3, and the stock is checked again unless is允许超出库存数量 is
            // true.
            if (o_Zhang_Out == null || is新增明细行)
            {
                int 退入仓库ID = 0;
                // Only POS销售 and 批发退货 pass the ticket's 退入仓库ID on. Every other mode passes 0, and
                // Get_销售帐 then leaves 帐退入仓库ID unset.
                if (oPiaoOut.销售方式 == "POS销售" || oPiaoOut.销售方式 == "批发退货")
                {
                    退入仓库ID = oPiaoOut.退入仓库ID;
                }
                Parameters.o_Zhang_Out oZhangOut = 
                    Biz_销售.Get_销售帐(oGoods, oNowlib, Info_价格, deci_数量, 退入仓库ID);
                if (oZhangOut == null)
                {
                    return "无法得到账";
                }
                // The new line is marked as not a gift, and 进价 and 成本金额 are set again from the
                // stock row, giving the same values Get_销售帐 computed.
                oZhangOut.赠品标志 = 0;
                oZhangOut.进价 = oNowlib.进价;
                oZhangOut.成本金额 = oZhangOut.进价 * oZhangOut.数量;
                // Inserts the ticket first if it is new, then the line, then recomputes the ticket
                // totals, all in one transaction; AutoZhangID receives the new line's ID.
                return Biz_销售.AddNew_销售票帐(oPiaoOut, oZhangOut, ref AutoZhangID);
            }
            // The merged quantity is recalculated with the line's stored 售价, so a different price
            // in Info_价格 does not reach an existing line.
            return Biz_销售.Modify_数量售价_销售(o_Zhang_Out.销售帐ID.ToString(), o_Zhang_Out.数量 + deci_数量, "数量", is允许超出库存数量);
        }

        //20140409封版前版本 入口：添加销售帐，根据进价 售价，处理帐是否重复，但没有检索库存。调用时注意检索数量是否大于现有库存。
        public static string add_销售帐(Parameters.o_Piao_Out oPiaoOut, Parameters.o_Zhang_Out oZhangout, ref int AutoZhangID)
        {
            // Works on an already built line rather than building one from stock and price info.
            if (oZhangout == null || oPiaoOut == null)
            {
                return "参数传入不全，无法添加销售帐";
            }
            Parameters.o_Zhang_Out o_Zhang_Out = null;
            Parameters.os_Zhang_Out os_Zhang_Out = null;
            if (oPiaoOut.销售票ID > 0)
            {
                os_Zhang_Out = Parameters.biz_Zhang_Out.Query_osByCond(" 销售票ID=" + oPiaoOut.销售票ID);
            }

            if (os_Zhang_Out != null)
            {
                foreach (Parameters.o_Zhang_Out o_Zhang_Out2 in os_Zhang_Out.objs)
                {
                    // Merges only when 库存ID, 进价, 售价 and 是否积分 all match, so the same stock at
                    // another price or points flag becomes its own line.
                    if (o_Zhang_Out2.库存ID == oZhangout.库存ID && o_Zhang_Out2.进价 == oZhangout.进价 && o_Zhang_Out2.售价 == oZhangout.售价 && oZhangout.是否积分 == o_Zhang_Out2.是否积分)
                    {
                        o_Zhang_Out = o_Zhang_Out2;
                        break;
                    }
                }
            }			

            // New lines are inserted without comparing 数量 to stock; only the merge path below
            // checks stock, through Modify_数量售价_销售 with is允许超出库存数量 left false.
            if (o_Zhang_Out == null)
            {
                return Biz_销售.AddNew_销售票帐(oPiaoOut, oZhangout, ref AutoZhangID);
            }
            return Biz_销售.Modify_数量售价_销售(o_Zhang_Out.销售帐ID.ToString(), o_Zhang_Out.数量 + oZhangout.数量, "数量");
        }

        //更新票及帐
        private static string AddNew_销售票帐(Parameters.o_Piao_Out oPiaoOut, Parameters.o_Zhang_Out oZhangOut, ref int AutoZhangID)
        {
            // Holds the incoming ticket ID so the caller's object can get it back if the
            // transaction is rolled back.
            int iRe = oPiaoOut.销售票ID;
            // One transaction covers the possible ticket insert, the busy state, the line insert
            // and the total recomputation, so a failure in any step undoes all of them.
            Frame.Database.base_db.dbFunction.BeginTransaction();
            try
            {
                // The ticket row has to exist before the line can reference it, so an unsaved
                // ticket (ID 0) is inserted here first.
                if (oPiaoOut.销售票ID == 0)
                {
                    int int_票ID = 0;
                    // If another ticket already uses this 票号, a fresh number for the current date
                    // is taken from SelectMaxNum before the insert.
                    if (Parameters.biz_Piao_Out.Query_oByCond("票号='" + oPiaoOut.票号 + "'") != null)
                    {
                        oPiaoOut.票号 = Parameters.Biz_Common.SelectMaxNum("销售票", Parameters.Biz_Common.CurrentDate());
                    }
                    if (!Parameters.biz_Piao_Out.Add(oPiaoOut, ref int_票ID))
                    {
                        throw new System.Exception("新增票信息出错!");
                    }
                    oPiaoOut.销售票ID = int_票ID;
                    // The busy state depends on 销售方式: 批发出库 gets 销售出库开单, 批发退货 gets 销售退货开单, and
                    // every other mode, POS退货 included, gets 收银开单.
                    Parameters.BusyState_功能 busyState_功能 = Parameters.BusyState_功能.收银开单;
                    if (oPiaoOut.销售方式 == "批发出库")
                    {
                        busyState_功能 = Parameters.BusyState_功能.销售出库开单;
                    }
                    if (oPiaoOut.销售方式 == "批发退货")
                    {
                        busyState_功能 = Parameters.BusyState_功能.销售退货开单;
                    }
                    if (oPiaoOut.销售方式 == "POS退货")
                    {
                        busyState_功能 = Parameters.BusyState_功能.收银开单;
                    }
                    // If the busy state cannot be set, the whole insert is aborted, so the new
                    // ticket does not remain without it.
                    if (!Parameters.My_System.忙状态控制.SetBusy_票(busyState_功能, oPiaoOut.销售票ID, false))
                    {
                        throw new System.Exception("设定新增票忙状态失败");
                    }
                }
                // The line gets the ticket ID after a possible insert above, so it points at the
                // newly created ticket.
                oZhangOut.销售票ID = oPiaoOut.销售票ID;
                if (!Parameters.biz_Zhang_Out.Add(oZhangOut, ref AutoZhangID))
                {
                    throw new System.Exception("新增失败");
                }
                // Runs inside the same transaction so the header totals include the new line; a
                // non-empty message is raised and rolls everything back.
                string text = Parameters.biz_Piao_Out.Re_重新计算票金额(oPiaoOut.销售票ID.ToString());
                if (text != "")
                {
                    throw new System.Exception(text);
                }
                Frame.Database.base_db.dbFunction.Commit();
                return "";
            }
            catch (System.Exception ex)
            {
                // Puts 销售票ID back so the caller does not keep the ID of a ticket row that was
                // rolled back; the 票号 possibly changed above is not put back.
                oPiaoOut.销售票ID = iRe;
                Frame.Database.base_db.dbFunction.RollBack(ex);
                return ex.Message;
            }
        }

        /// <summary>
        /// Builds an unsaved line from the goods, the stock row and the price info and writes
        /// nothing. Example: shop tag price 200, 售价 150, 数量 2, 进价 80 give 折扣 0.75, 销售金额 300, 成本金额
        /// 160 and 利润 140.
        /// </summary>
        private static Parameters.o_Zhang_Out Get_销售帐(Parameters.o_Goods oGoods, Parameters.o_NowLib oNowlib, Common.Info_销售_价格 Info_价格, decimal deci_数量, int int_退入仓库ID)
        {
            Parameters.o_Zhang_Out o_Zhang_Out = new Parameters.o_Zhang_Out();
            // The tag price is the current shop's own price from the shop-goods price table when
            // one exists, otherwise oGoods.吊牌价.
            o_Zhang_Out.吊牌价 = get门店售价(Frame.global_Set.iShopID, oGoods.商品ID, oGoods.吊牌价);
            o_Zhang_Out.数量 = deci_数量;
            o_Zhang_Out.帐仓库ID = oNowlib.仓库ID;
            // A positive return warehouse ID only turns this field on; the value stored is the
            // stock row's 仓库ID.
            if (int_退入仓库ID > 0)
            {
                o_Zhang_Out.帐退入仓库ID = oNowlib.仓库ID;
            }
            o_Zhang_Out.售价 = Info_价格._Price_售价;
            // A zero tag price gives 折扣 1, so the division never runs with a zero divisor.
            o_Zhang_Out.折扣 = o_Zhang_Out.吊牌价 == 0m ? 1m : (o_Zhang_Out.售价 / o_Zhang_Out.吊牌价);
            o_Zhang_Out.进价 = oNowlib.进价;
            o_Zhang_Out.商品ID = oGoods.商品ID;
            o_Zhang_Out.库存ID = oNowlib.库存ID;
            o_Zhang_Out.尺码ID = oNowlib.尺码ID;
            o_Zhang_Out.颜色ID = oNowlib.颜色ID;
            o_Zhang_Out.销售金额 = o_Zhang_Out.数量 * o_Zhang_Out.售价;
            o_Zhang_Out.成本金额 = oNowlib.进价 * o_Zhang_Out.数量;
            o_Zhang_Out.利润 = o_Zhang_Out.销售金额 - o_Zhang_Out.成本金额;
            o_Zhang_Out.是否积分 = Info_价格._Is_积分;
            // A promotion in the price info tags the line and overrides the points flag. 促销类型 1 is
            // labelled 特价促销, and every other type uses the promotion's own 类型说明.
            if (Info_价格._oMarketing != null)
            {
                o_Zhang_Out.促销 = ((Info_价格._oMarketing.促销类型 == 1) ? "特价促销" : Info_价格._oMarketing.类型说明);
                o_Zhang_Out.促销类型 = Info_价格._oMarketing.促销类型;
                o_Zhang_Out.促销ID = Info_价格._oMarketing.促销ID;
                o_Zhang_Out.是否积分 = Info_价格._oMarketing.是否积分;
            }
            return o_Zhang_Out;
        }

        /// <summary>
        /// Deletes a ticket and all its lines in one transaction. The lines are removed before the
        /// ticket row.
        /// </summary>
        public static string Delete_PiaoZhang_销售(string oPiaoOutID)
        {
            Frame.Database.base_db.dbFunction.BeginTransaction();
            try
            {
                Parameters.o_Piao_Out o_PiaoOutX = Parameters.biz_Piao_Out.Query_oByID(oPiaoOutID);
                if (o_PiaoOutX == null)
                {
                    // NoSendMessageException is still caught by the general catch below, so it
                    // also rolls back and is returned as a message.
                    throw new Frame.NoSendMessageException("获取ID为：" + oPiaoOutID + "的销售单失败");
                }
                // A ticket whose 票状态 is 已收款 is refused before anything is deleted.
                if (o_PiaoOutX.票状态 == "已收款")
                {
                    throw new System.Exception("已经收款无法删除");
                }
                if (!Parameters.biz_Zhang_Out.DeleteByPiao(oPiaoOutID))
                {
                    throw new System.Exception("删除票 " + o_PiaoOutX.票号 + " 的明细失败");
                }
                if (!Parameters.biz_Piao_Out.Delete(oPiaoOutID))
                {
                    throw new System.Exception("删除销售票 " + o_PiaoOutX.票号 + "失败");
                }
                Frame.Database.base_db.dbFunction.Commit();
                return "";
            }
            catch (System.Exception ex)
            {
                Frame.Database.base_db.dbFunction.RollBack(ex);
                return ex.Message;
            }
        }

        /// <summary>
        /// The ticket ID is not read from the line; the caller must pass the ticket the line
        /// belonged to, or the wrong ticket's totals are recomputed.
        /// </summary>
        public static string Delete_Zhang_销售(string oZhangoutID, string oPiaoOutID)
        {
            Frame.Database.base_db.dbFunction.BeginTransaction();
            try
            {
                if (!Parameters.biz_Zhang_Out.Delete(oZhangoutID))
                {
                    throw new System.Exception("删除帐失败");
                }
                string text = Parameters.biz_Piao_Out.Re_重新计算票金额(oPiaoOutID);
                if (text != "")
                {
                    throw new System.Exception(text);
                }
                Frame.Database.base_db.dbFunction.Commit();
                return "";
            }
            catch (System.Exception ex)
            {
                Frame.Database.base_db.dbFunction.RollBack(ex);
                return ex.Message;
            }
        }

        /// <summary>
        /// Sets a new customer on the ticket and reprices each non-gift line for that customer in
        /// one transaction. A customer ID of 0 is passed on as "", so Get_售价方案 prices the line
        /// without customer discounts or member prices.
        /// </summary>
        public static string Modify_更改顾客(string S_销售票ID, int int_顾客ID, bool is_重新计算售价)
        {
            Frame.Database.base_db.dbFunction.BeginTransaction();
            string result;
            try
            {
                Parameters.o_Piao_Out o_Piao_Out = Parameters.biz_Piao_Out.Query_oByID(S_销售票ID);
                if (o_Piao_Out == null)
                {
                    throw new System.Exception("票不存在");
                }
                // Lines are priced from int_顾客ID directly, because the header still holds the old
                // 顾客ID until the end of the method.
                Parameters.os_Zhang_Out os_Zhang_Out = Parameters.biz_Zhang_Out.Query_osByCond("销售票ID =" + S_销售票ID);
                Common.Info_销售_价格 info = null;
                foreach (Parameters.o_Zhang_Out o_Zhang_Out in os_Zhang_Out.objs)
                {
                    if (o_Zhang_Out.赠品标志 != 1)
                    {
                        // When the ticket's 是否促销 flag is 1, a current special price for the goods
                        // takes precedence over the normal price.
                        info = Biz_销售.Get_GoodsSellPrice((int_顾客ID == 0) ? "" : int_顾客ID.ToString(), o_Zhang_Out.商品ID.ToString(), o_Piao_Out.是否促销 == 1);
                        if (info == null)
                        {
                            throw new System.Exception("无法取到售价");
                        }
                        // With is_重新计算售价 false the stored 售价 is kept: Modify_数量及售价_throwException
                        // reloads the row from the database and, with is_计算售价 false, only
                        // recomputes 折扣 and the amounts from it.
                        if (is_重新计算售价)
                        {
                            o_Zhang_Out.售价 = info._Price_售价;
                        }
                        o_Zhang_Out.是否积分 = info._Is_积分;
                        if (info._oMarketing != null)
                        {
                            o_Zhang_Out.促销类型 = info._oMarketing.促销类型;
                            o_Zhang_Out.促销ID = info._oMarketing.促销ID;
                            o_Zhang_Out.促销 = info._oMarketing.类型说明;
                        }
                        // This helper has no transaction of its own and runs inside the one opened
                        // here; a non-empty message is raised so the whole customer change rolls
                        // back.
                        string text = Biz_销售.Modify_数量及售价_throwException(o_Zhang_Out.销售帐ID.ToString(), info._Price_售价, "售价", is_重新计算售价);
                        if (text != "")
                        {
                            throw new System.Exception(text);
                        }
                        // Written after the price update and limited to these columns, so the
                        // amounts that update produced are not overwritten. When the new price
                        // info has no promotion, the line keeps its old promotion columns.
                        string text2 = "赠品标志,是否积分";
                        o_Zhang_Out.赠品标志 = 0;
                        text2 += ((info._oMarketing != null) ? ",促销类型,促销ID,促销" : "");
                        if (!Parameters.biz_Zhang_Out.Modify(o_Zhang_Out, text2))
                        {
                            throw new System.Exception("更新赠品标识失败");
                        }
                    }
                }
                // The header is changed last, in the same transaction, after every line has been
                // repriced.
                o_Piao_Out.顾客ID = int_顾客ID;
                if (!Parameters.biz_Piao_Out.Modify(o_Piao_Out, "顾客ID"))
                {
                    throw new System.Exception("修改顾客失败");
                }
                Frame.Database.base_db.dbFunction.Commit();
                result = "";
            }
            catch (System.Exception ex)
            {
                Frame.Database.base_db.dbFunction.RollBack(ex);
                result = ex.Message;
            }
            return result;
        }

        #region  销售修改后 更新票信息(如修改数量等让原来无促销变有促销)
        /// <summary>
        /// 销售修改后 更新票信息(如修改数量等让原来无促销变有促销)
        /// </summary>
        /// <param name="osMarketing"></param>
        /// <param name="osZhang_Out"></param>
        /// <returns></returns>
        public static bool update_销售票促销(Parameters.os_Marketing osMarketing, Parameters.os_Zhang_Out osZhang_Out)
        {
            // No promotions or no lines is treated as success and nothing is changed.
            if (osMarketing == null || osMarketing.objs == null || osMarketing.objs.Length == 0) { return true; }
            if (osZhang_Out == null || osZhang_Out.objs == null || osZhang_Out.objs.Length == 0) { return true; }

            // All lines are assumed to be on one ticket; the ticket ID is taken from the first
            // line.
            int int_销售票ID = osZhang_Out.objs[0].销售票ID;

            // All promotions on the ticket are cleared first, so each one below is applied again
            // starting from plain prices. This runs in its own transaction, which commits before
            // any promotion is applied; when it fails, nothing is applied and false is returned.
            if (取消促销_回复售价(int_销售票ID.ToString()) != "") { return false; }

            //先执行特价促销 详见此规则：进销存\销售\收银开单\销售促销功能计算规则.txt
            IList<Parameters.o_Marketing> IList促销 = new List<Parameters.o_Marketing>();
            // Special prices go first and the other types follow, each group in its original
            // order. This way, on each line, every 特价促销 is tried before any other type can end the
            // method.
            foreach (Parameters.o_Marketing oMarketing in osMarketing.objs)
            {
                if (oMarketing.类型说明 == "特价促销")
                {
                    IList促销.Add(oMarketing);
                }
            }
            foreach (Parameters.o_Marketing oMarketing in osMarketing.objs)
            {
                if (oMarketing.类型说明 != "特价促销")
                {
                    IList促销.Add(oMarketing);
                }
            }

            // Set once a non-特价 promotion has been applied. The next non-特价 promotion met after
            // that, on this line or a later one, returns true at once, so a call applies at most
            // one such promotion.
            bool is_无阻碍行为 = false;
            foreach (Parameters.o_Zhang_Out zhang in osZhang_Out.objs)
            {
                foreach (Parameters.o_Marketing marketing in IList促销)
                {
                    if (marketing.类型说明 == "特价促销") //特价
                    {
                        // Each special price is checked line by line. Get_商品特价 returns null when
                        // the goods are not in the promotion or one more unit would exceed its
                        // limit; otherwise the result is wrapped with 倍数 1 and applied across the
                        // ticket.
                        Parameters.o_Goods oGoods = Parameters.biz_Goods.Query_oByID(zhang.商品ID.ToString());
                        Common.Info_销售_价格 Info_价格 = Common.Biz_销售.Get_商品特价(marketing, oGoods);
                        if (Info_价格 != null)
                        {
                            Parameters.Info_促销活动 info = Common.Biz_销售.Get_商品特价(Info_价格);
                            改数量_更新促销活动信息(int_销售票ID.ToString(), info, true);
                        }
                    }
                    else //其他促销
                    {
                        if (is_无阻碍行为)
                        {
                            return true;
                        }

                        Parameters.Info_促销活动 info = null;
                        // For 买xx件送xx件, 倍数 is the number of full 参数1 groups on the ticket for this
                        // promotion. Example: 参数1 3 and a total of 7 give 倍数 2; a total of 2 gives
                        // no info.
                        if (marketing.类型说明 == "买xx件送xx件")
                        {
                            // If the goods on this line are not in the promotion, the loop moves
                            // on to the next promotion before any counting.
                            if (!(new Parameters.db_Marketing()).is_促销包含商品(marketing.促销ID, zhang.商品ID))
                            { continue; }
                            decimal 商品总量 = (new Parameters.db_Zhang_Out()).Get_销售量_促销(int_销售票ID.ToString(), marketing.促销ID.ToString());
                            if (商品总量 >= marketing.参数1)
                            {
                                info = new Parameters.Info_促销活动();
                                info.oMarketing = marketing;
                                info.int_倍数 = (int)(商品总量 / marketing.参数1);
                            }
                        }
                        // For 买xx件打xx折, any positive total qualifies.
                        if (marketing.类型说明 == "买xx件打xx折")
                        {
                            if (!(new Parameters.db_Marketing()).is_促销包含商品(marketing.促销ID, zhang.商品ID))
                            { continue; }
                            decimal 商品总量 = (new Parameters.db_Zhang_Out()).Get_销售量_促销(int_销售票ID.ToString(), marketing.促销ID.ToString());
                            if (商品总量 > 0)
                            {
                                info = new Parameters.Info_促销活动();
                                info.oMarketing = marketing;

                                // 倍数 is the total capped at 3 and cut to an integer, so 2.5 gives
                                // 2 and 5 gives 3; 改数量_更新促销活动信息 later uses it to choose 参数1, 参数2
                                // or 参数3.
                                info.int_倍数 = (int)(商品总量 >= 3 ? 3 : 商品总量);
                            }
                        }
                        //赠品类型 
                        if (marketing.类型说明 == "买xx件送xx件(买A送B)")
                        {
                            if (!(new Parameters.db_Marketing()).is_促销包含商品(marketing.促销ID, zhang.商品ID))
                            { continue; }
                            decimal 商品总量 = (new Parameters.db_Zhang_Out()).Get_销售量_促销(int_销售票ID.ToString(), marketing.促销ID.ToString());
                            if (商品总量 >= marketing.参数1)
                            {
                                info = new Parameters.Info_促销活动();
                                info.oMarketing = marketing;
                                info.int_倍数 = (int)(商品总量 / marketing.参数1);
                            }
                        }

                        // Types that match none of the names above leave info null and are
                        // skipped.
                        if (info != null)
                        {
                            改数量_更新促销活动信息(int_销售票ID.ToString(), info, true);
                            is_无阻碍行为 = true;
                        }
                    }//其他促销
                }// 循环促销
            }//循环每张帐
            return true;
        }


        /// <summary>
        /// 销售修改后 更新票信息(如修改数量等让原来无促销变有促销)
        /// </summary>
        /// <returns></returns>
        public static bool update_销售票促销(int int_销售票ID)
        {
            // Selects promotions of the current shop that are valid now and list any goods on this
            // ticket in the bargain, detail or rebate table. The [销售票ID] placeholders are replaced
            // with the ticket ID before the query runs.
            string filter = " and 门店ID =" + Frame.global_Set.iShopID.ToString();
            filter += @" 
                and (促销ID in (select 促销ID from Set_Marketing_Bargain where 商品ID in (select 商品ID from rec_zhang_out where 销售票ID=[销售票ID]))
                or 
                促销ID in (select 促销ID from Set_Marketing_Detail where 商品ID in (select 商品ID from rec_zhang_out where 销售票ID=[销售票ID]))
                or 
                促销ID in (select 促销ID from Set_Marketing_Rebate where 商品ID in (select 商品ID from rec_zhang_out where 销售票ID=[销售票ID]))
                )";
            filter = filter.Replace("[销售票ID]", int_销售票ID.ToString());
            DateTime date = System.DateTime.Now;
            Parameters.os_Marketing osMarketing = Parameters.biz_Marketing.Query_os_有效活动(filter, date);
            Parameters.os_Zhang_Out osZhang_Out = Parameters.biz_Zhang_Out.Query_osByCond("销售票ID=" + int_销售票ID);
            return update_销售票促销(osMarketing, osZhang_Out);
        }
        /// <summary>
        /// 取消促销 回复售价。
        /// 搜索当前票，取消一切促销，回复售价，并重新计算票金额
        /// </summary>
        /// <param name="str_销售单ID"></param>
        /// <returns></returns>
        public static string 取消促销_回复售价(string str_销售单ID)
        {
            // Both lookups run before the transaction opens, so these early returns leave no
            // transaction to roll back.
            Parameters.o_Piao_Out oPiaoOut = Parameters.biz_Piao_Out.Query_oByID(str_销售单ID);
            if (oPiaoOut == null) { return "获取销售票信息失败"; }
            Parameters.os_Zhang_Out osZhangOut = Parameters.biz_Zhang_Out.Query_osByCond(" 销售票ID=" + str_销售单ID);
            if (osZhangOut == null || osZhangOut.objs == null || osZhangOut.objs.Length == 0) { return "获取销售明细失败"; }
            try
            {
                Frame.Database.base_db.dbFunction.BeginTransaction();

                foreach (Parameters.o_Zhang_Out oZhangOut in osZhangOut.objs)
                {
                    // Only lines with a promotion that are not gifts are reset; gift lines keep
                    // their zero price and flags.
                    if (oZhangOut.促销ID != 0 && oZhangOut.赠品标志 != 1)
                    {
                        // is促销 is false, so the normal price (shop tag price with discount rules,
                        // or a member price) is used and no special price can be picked up again.
                        Info_销售_价格 Info_价格 = Biz_销售.Get_GoodsSellPrice(oPiaoOut.顾客ID.ToString(), oZhangOut.商品ID.ToString(), false);
                        oZhangOut.售价 = Info_价格._Price_售价;
                        oZhangOut.是否积分 = "是";
                        oZhangOut.促销 = "";
                        oZhangOut.促销类型 = 0;
                        oZhangOut.促销ID = 0;
                        // The amounts follow the restored price. Example: 售价 120, 数量 2 and 进价 70
                        // give 销售金额 240 and 利润 100.
                        oZhangOut.销售金额 = oZhangOut.售价 * oZhangOut.数量;
                        oZhangOut.利润 = oZhangOut.销售金额 - oZhangOut.进价 * oZhangOut.数量;
                        oZhangOut.折扣 = (oZhangOut.吊牌价 == 0m ? 1m : oZhangOut.售价 / oZhangOut.吊牌价);

                        // Only the listed columns are written, so 数量 and 成本金额 keep their stored
                        // values.
                        if (!Parameters.biz_Zhang_Out.Modify(oZhangOut, "售价,是否积分,促销,促销类型,促销ID,销售金额,利润,折扣"))
                        {
                            throw new System.Exception("更新销售帐信息失败");
                        }
                    }
                }

                // Totals are recomputed once, after every line, inside the same transaction.
                string re = Parameters.biz_Piao_Out.Re_重新计算票金额(oPiaoOut.销售票ID.ToString());
                if (re != "") { throw new System.Exception(re); }

                Frame.Database.base_db.dbFunction.Commit();
                return "";
            }
            catch (System.Exception exc)
            {
                Frame.Database.base_db.dbFunction.RollBack(exc);
                return exc.Message;
            }
        }
        #endregion

        #region 销售修改后 根据销售票ID 对销售票售价处理(如修改数量等让原来无促销变有促销)
       
        /// <summary>
        /// 根据销售票ID 对销售票售价处理(如修改数量等让原来无促销变有促销)
        /// </summary>
        /// <returns></returns>
        public static string 改数量_更新促销活动信息(string str_销售票ID, Parameters.Info_促销活动 促销活动,bool is重算特价促销)
        {
            // 促销活动 may be null. marketing then stays null, no goods count as affected, and every
            // line goes through the branch for unaffected goods below.
            Parameters.o_Marketing marketing=null;

            if (促销活动 != null)
            {
                marketing = 促销活动.oMarketing;
            }

            Parameters.o_Piao_Out oPiaoOut = Parameters.biz_Piao_Out.Query_oByID(str_销售票ID);
            Parameters.os_Zhang_Out osZhangOut = Parameters.biz_Zhang_Out.Query_osByCond("销售票ID=" + str_销售票ID);

            #region  获取受影响的
            // Affected goods are collected as a delimited string such as ",,12,,15,". A lookup for
            // ",12," therefore cannot match goods 112 or 120.
            string 商品ID_受影响 = "";
            if (marketing != null)
            {
                商品ID_受影响 = ",";
                
                // Special-price promotions list their goods in the bargain table; every other type
                // lists them in the detail table.
                if (marketing.类型说明 == "特价促销")
                {
                    Parameters.os_Marketing_Bargain os = Parameters.biz_Marketing_Bargain.Query_osByCond("促销ID=" + marketing.促销ID);
                    if (os != null)
                    {
                        foreach (Parameters.o_Marketing_Bargain item in os.objs)
                        {
                            商品ID_受影响 += "," + item.商品ID + ",";
                        }
                    }

                }
                else
                {
                    Parameters.os_Marketing_Detail os = Parameters.biz_Marketing_Detail.Query_osByCond("促销ID=" + marketing.促销ID);
                    if (os != null)
                    {
                        foreach (Parameters.o_Marketing_Detail item in os.objs)
                        {
                            商品ID_受影响 += "," + item.商品ID + ",";
                        }
                    }
                }
            }
            #endregion

            // These checks run before the transaction begins, so returning here leaves nothing
            // open.
            if (oPiaoOut == null) { return "获取销售票信息失败"; }
            if (osZhangOut == null || osZhangOut.objs == null || osZhangOut.objs.Length == 0) { return "获取销售帐信息失败"; }
            try
            {
                Frame.Database.base_db.dbFunction.BeginTransaction();

                foreach (Parameters.o_Zhang_Out oZhangOut in osZhangOut.objs)
                {
                    if (oZhangOut.赠品标志 != 1)
                    {
                        // Lines whose goods belong to the passed promotion are moved onto it; all
                        // other lines are brought back to their current normal or promotional
                        // price.
                        if (商品ID_受影响.Contains("," + oZhangOut.商品ID + ","))
                        {
                            
                            // Lines already on a special price (促销类型 1) are skipped entirely; even
                            // their amounts are not rewritten.
                            if (oZhangOut.促销类型 == 1) 
                            {                            
                                continue; 
                            }

                            // The buy-N types only tag the line with the promotion. Of these, only
                            // 买xx件打xx折 also changes 售价.
                            if (marketing.类型说明 == "买xx件送xx件" || marketing.类型说明 == "买xx件打xx折" || marketing.类型说明 == "买xx件送xx件(买A送B)")
                            {
                                if (marketing.类型说明 =="买xx件打xx折" )
                                {
                                    Parameters.o_Goods oGoods = Get_吊牌价(oZhangOut.商品ID, oPiaoOut.门店ID);

                                    // 倍数 1, 2 or 3 and above selects 参数1, 参数2 or 参数3 as the
                                    // multiplier of the shop tag price. Example: tag 200, 倍数 2,
                                    // 参数2 0.8 give 160 before Deal_售价按规则四舍五入 applies its rounding.
                                    if (促销活动.int_倍数 == 1)
                                    {
                                        oZhangOut.售价 = CommonBiz.Deal_售价按规则四舍五入(oGoods.吊牌价 * marketing.参数1);
                                    }
                                    if (促销活动.int_倍数 == 2)
                                    {
                                        oZhangOut.售价 = CommonBiz.Deal_售价按规则四舍五入(oGoods.吊牌价 * marketing.参数2);
                                    }
                                    if (促销活动.int_倍数 >= 3)
                                    {
                                        oZhangOut.售价 = CommonBiz.Deal_售价按规则四舍五入(oGoods.吊牌价 * marketing.参数3);
                                    }
                                }

                                oZhangOut.是否积分 = marketing.是否积分;
                                oZhangOut.促销 = marketing.类型说明;
                                oZhangOut.促销类型 = marketing.促销类型;
                                oZhangOut.促销ID = marketing.促销ID;
                            }

                            // The special price is fetched again as the current shop's best
                            // special for the goods, not read from the passed promotion's own
                            // bargain row.
                            if (is重算特价促销 && marketing.类型说明 =="特价促销" )
                            {
                                Parameters.o_Goods oGoods =Parameters.biz_Goods.Query_oByID(oZhangOut.商品ID.ToString());
                                if (oGoods == null) { throw new System.Exception("获取商品信息失败"); }

                                Common.Info_销售_价格 Info_价格 = Common.Biz_销售.Get_商品特价(oGoods, Frame.global_Set.iShopID);
                                oZhangOut.售价 = Info_价格._Price_售价;

                                oZhangOut.是否积分 = marketing.是否积分;
                                oZhangOut.促销 = marketing.类型说明;
                                oZhangOut.促销类型 = marketing.促销类型;
                                oZhangOut.促销ID = marketing.促销ID;  
                            }
                        }
                        else
                        {
                            // Unless specials are being recalculated, an unaffected line that
                            // already holds a 促销类型 1 promotion keeps it unchanged.
                            if (!is重算特价促销 && oZhangOut.促销ID != 0)
                            {
                                Parameters.o_Marketing oMarketing = Parameters.biz_Marketing.Query_oByID(oZhangOut.促销ID.ToString());
                                if (oMarketing.促销类型 == 1)
                                { 
                                    continue; 
                                }
                            }

                            // A line that still has a promotion is priced again from scratch,
                            // which may give it another promotion or none. A line without one
                            // keeps its 售价 and only has its promotion fields cleared.
                            Parameters.o_Marketing oMarketingNow = null;
                            if(oZhangOut.促销ID!=0)
                            {
                                Info_销售_价格 Info_价格 = Biz_销售.Get_GoodsSellPrice((oPiaoOut.顾客ID == 0) ? "" : oPiaoOut.顾客ID.ToString(), oZhangOut.商品ID.ToString(), oPiaoOut.是否促销 == 1);
                                oZhangOut.售价 = Info_价格._Price_售价;
                                oMarketingNow = Info_价格._oMarketing;
                            }

                            if (oMarketingNow == null)
                            {
                                oZhangOut.是否积分 = "是";
                                oZhangOut.促销 = "";
                                oZhangOut.促销类型 = 0;
                                oZhangOut.促销ID = 0;
                            }
                            else
                            {
                                oZhangOut.是否积分 = oMarketingNow.是否积分;
                                oZhangOut.促销 = oMarketingNow.类型说明;
                                oZhangOut.促销类型 = oMarketingNow.促销类型;
                                oZhangOut.促销ID = oMarketingNow.促销ID;
                            }
                        }

                        // Amounts always follow 售价 and 数量 after either branch. Here a zero tag
                        // price gives 折扣 0.
                        oZhangOut.销售金额 = oZhangOut.售价 * oZhangOut.数量;
                        oZhangOut.利润 = oZhangOut.销售金额 - oZhangOut.进价 * oZhangOut.数量;
                        oZhangOut.折扣 = (oZhangOut.吊牌价 == 0 ? 0 : oZhangOut.售价 / oZhangOut.吊牌价);

                        // The whole line object is written here, not a column list as in the other
                        // writers.
                        if (!Parameters.biz_Zhang_Out.Modify(oZhangOut))
                        {
                            throw new System.Exception("更新销售票信息失败");
                        }
                    }
                }

                string re = Parameters.biz_Piao_Out.Re_重新计算票金额(str_销售票ID);
                if (re != "") { throw new System.Exception(re); }

                Frame.Database.base_db.dbFunction.Commit();
                return "";
            }
            catch (System.Exception exc)
            {
                Frame.Database.base_db.dbFunction.RollBack(exc);
                return exc.Message;
            }
        }
        #endregion
                
        #region 销售界面 修改 ,数量 售价 设为赠品 取消赠品 共用的接口函数 内部调用
        /// <summary>
        /// 编辑销售帐。
        /// </summary>
        /// <param name="S_销售帐ID"></param>
        /// <param name="deci_数值"></param>
        /// <param name="s_类型">数量，售价,设为赠品,取消赠品</param>
        /// <returns>如果类型是售价，意味着，重新计算了售价。没有改变售价。</returns>
        public static string Modify_数量售价_销售(string S_销售帐ID, decimal deci_数值, string s_类型, bool is允许超出库存数量 = false)
        {
            // Wraps the throwing helper in a transaction and raises its non-empty message so any
            // partial update rolls back. It passes is_计算售价 true, so a 售价 edit stores deci_数值 as
            // the new price.
            Frame.Database.base_db.dbFunction.BeginTransaction();
            try
            {
                string re = Biz_销售.Modify_数量及售价_throwException(S_销售帐ID, deci_数值, s_类型, true, is允许超出库存数量);
                if (re != "") { throw new System.Exception(re); }

                Frame.Database.base_db.dbFunction.Commit();
                return "";
            }
            catch (System.Exception exc)
            {
                Frame.Database.base_db.dbFunction.RollBack(exc);
                return exc.Message;
            }
        }

        /// <summary>
        /// 检测更改的销售数量, 是否超出库存。如果超出库存，则返回库存数量，或者没库存信息；否则返回空字符串
        /// </summary>
        /// <param name="oZhangOut"></param>
        /// <returns></returns>
        public static string Check_数量是否超出库存(Parameters.o_Zhang_Out oZhangOut, bool is允许超出库存数量 = false)
        {
            // Zero is refused before any setting is read, so even a shop that allows negative
            // stock cannot sell a quantity of 0.
            if (oZhangOut.数量 == 0)
            {
                return "数量为0,无法售卖";
            }

            // When negative stock is allowed system-wide, the quantity is not compared with stock
            // at all.
            if (Frame.global_Set.Allow产生负库存)
            {
                return "";
            }

            if (!is允许超出库存数量)
            {
                // Compares against the quantity of this single stock row. Example: 数量 5 against
                // stock 3 returns " 开单数量5>库存数量3", since "0.##" drops trailing zeros.
                decimal 库存数量 = Parameters.biz_NowLib.QueryShuLiang_ByCond("库存ID=" + oZhangOut.库存ID.ToString());
                if (oZhangOut.数量 > 库存数量)
                { return " 开单数量" + oZhangOut.数量.ToString("0.##") + ">库存数量" + 库存数量.ToString("0.##"); }
            }

            return "";
        }

        #endregion

        #region 检查售价是否低于进价 其他检查。
        /// <summary>
        /// 检查售价是否低于进价 如果低于进价，且bl_低于进价销售权为false，则返回“错误”；否则返回空字符串
        /// </summary>
        /// <param name="deci_售价"></param>
        /// <param name="deci_进价"></param>
        /// <param name="bl_低于进价销售权"></param>
        /// <returns></returns>
        public static string Check_售价是否低于进价(decimal deci_售价, decimal deci_进价, bool bl_低于进价销售权, string S_品名, ref bool is提示)
        {
            //计算售价是否低于进价
            if (deci_售价 < 0)
            {
                // A negative price is refused whatever the operator's rights.
                return "商品售价错误";
            }

            // Selling below cost is refused without the right. With the right the sale passes, but
            // is提示 is set to true so the caller can warn; it is never set back to false here.
            // Example: 售价 40, 进价 50.
            if (deci_售价 < deci_进价)
            {
                if (!bl_低于进价销售权)
                {
                    return "售价低于进价，无法销售";
                }
                is提示 = true;
            }

            return "";
        }

        /// <summary>
        /// 存盘前检查某张销售票是否满足条件以审核通过
        /// </summary>
        /// <param name="oZhangOut_Array">包含订单信息的销售帐</param>
        /// <param name="bl_低于进价销售权">操作员是否有低于进价销售的权限</param>
        /// <returns></returns>
        public static string Check_整票是否满足条件(Parameters.o_Zhang_Out[] oZhangOut_Array, bool bl_低于进价销售权)
        {
            // A null array fails at once; an empty array finds no ticket and fails with the ticket
            // message below.
            if (oZhangOut_Array == null) { return "空票"; }

            Parameters.o_Goods o_Goods = null;
            Parameters.o_NowLib o_Nowlib = null;
            Parameters.o_Piao_Out o_Piao_Out = null;
            if (oZhangOut_Array.Length != 0)
            {
                o_Piao_Out = Parameters.biz_Piao_Out.Query_oByID(oZhangOut_Array[0].销售票ID.ToString());
            }

            if (o_Piao_Out == null) { return "获取销售票信息失败"; }

            string re = "", ms = "";
            Frame.Frm_进度条 frm_进度条 = null;
            // A progress form is shown only for tickets with more than 100 lines, and it is closed
            // before returning.
            if (oZhangOut_Array.Length > 100)
            {
                frm_进度条 = new Frame.Frm_进度条();
                frm_进度条.lb_Caption.Text = "正在检查销售情况...";
                frm_进度条.Show();
                frm_进度条.Refresh();
            }

            // Stock rows already checked. Each 库存ID is checked once, against the sum of every line
            // that uses it.
            List<int> lst_库存ID = new List<int>();
            for (int i = 0; i < oZhangOut_Array.Length; i++)
            {
                Parameters.o_Zhang_Out oreZhang = oZhangOut_Array[i];

                o_Goods = Parameters.biz_Goods.Query_oByID(oreZhang.商品ID.ToString());
                // Lines whose goods have 品名 优惠返利 are skipped by every check.
                if (o_Goods != null && o_Goods.品名 == "优惠返利")
                { 
                    continue; 
                }
                if (o_Goods == null)
                {
                    ms += "\r\n商品不存在,商品ID=" + oreZhang.商品ID;
                    continue;
                }
                o_Nowlib = Parameters.biz_NowLib.Query_oByID(oreZhang.库存ID.ToString());
                // A missing stock row is reported as an error, except on 批发退货 tickets.
                if (o_Nowlib == null && o_Piao_Out.销售方式 !="批发退货" )
                {
                    ms += "\r\n商品无库存,库存ID=" + oreZhang.库存ID;
                    continue;
                }                    

                Parameters.o_Color o_Color = Parameters.biz_Color.Query_oByID(oreZhang.颜色ID.ToString());
                Parameters.o_Size o_Size = Parameters.biz_Size.Query_oByID(oreZhang.尺码ID.ToString());
                string 颜色 = (o_Color == null) ? "" : o_Color.颜色;
                string 尺码 = (o_Size == null) ? "" : o_Size.尺码;

                #region 考虑下面几点：1、同行商品没有合并，而且顺序的数量累计起来(可能造成库存不足)；2、最后一栏的数量不对，要去掉赠品这些数量
                re = "";
                // Only positive lines start a stock check, but the sum adds the other lines'
                // quantities whatever their sign. Example: lines of 2 and 3 on 库存ID 5 with stock 4
                // give 5 > 4, reported on the first line; the second line is then not checked
                // again.
                if (oreZhang.数量 > 0)
                {
                    Parameters.o_Zhang_Out oZhangOutX = new Parameters.o_Zhang_Out();
                    oZhangOutX.库存ID = oreZhang.库存ID;
                    oZhangOutX.数量 = oreZhang.数量;
                    if (!lst_库存ID.Contains(oZhangOutX.库存ID))
                    {
                        for (int k = 0; k < oZhangOut_Array.Length; k++)
                        {
                            Parameters.o_Zhang_Out oreZhang2 = oZhangOut_Array[k];
                            if (oreZhang2.库存ID == oZhangOutX.库存ID && oreZhang2 != oreZhang)
                            {
                                oZhangOutX.数量 += oreZhang2.数量;
                            }
                        }
                        lst_库存ID.Add(oZhangOutX.库存ID);
                        // Called with is允许超出库存数量 at its default of false, so only the global
                        // negative-stock setting can let an excess pass.
                        re = Biz_销售.Check_数量是否超出库存(oZhangOutX);
                    }
                    else
                    {
                        re = "";
                    }
                }
                #endregion
                if (re != "")
                {
                    ms += "\r\n" + o_Goods.品名 + " " + o_Goods.款号 + " " + 颜色 + " " + 尺码 + re;
                }
                else
                {
                    // Promotion validity is checked only on lines that passed the stock check. A
                    // failure skips the progress update for that line.
                    if (oreZhang.促销ID != 0)
                    {
                        re = Biz_销售.Check_促销有效(oreZhang, Frame.global_Set.iShopID.ToString());
                        if (re != "")
                        {
                            ms += "\r\n" + o_Goods.品名 + o_Goods.款号 + 颜色 + 尺码 + "," + re;
                            continue;
                        }
                    }

                    if (frm_进度条 != null)
                    { frm_进度条.AddValue(oZhangOut_Array.Length, i); }
                }


            }

            if (frm_进度条 != null)
            {
                frm_进度条.Close();
                frm_进度条 = null;
            }

            // "" means every line passed. Otherwise the result lists one problem per line, each
            // starting with a line break.
            return ms;
        }
        #endregion

        /// <summary>
        /// 检查判断此票所有明细的促销是否有效，如果无效，返回错误商品；否则返回空字符串。便于把无效促销取消
        /// </summary>
        /// <param name="str_销售票ID"></param>
        /// <returns></returns>
        public static string Check_促销有效(String str_销售票ID)
        {
            // "" means every promoted line is still valid. A non-empty result is either the lookup
            // failure (no lines) or one entry per invalid line with goods, colour and size.
            Parameters.os_Zhang_Out os = Parameters.biz_Zhang_Out.Query_osByCond("销售票ID=" + str_销售票ID);
            if (os == null || os.objs == null || os.objs.Length == 0) { return "获取销售帐信息失败"; }
            String 错误商品 = "";
            foreach (Parameters.o_Zhang_Out oZhangOut in os.objs)
            {
                if (oZhangOut.促销ID != 0)
                {
                    string result = Check_促销有效(oZhangOut, Frame.global_Set.iShopID.ToString());
                    if (result != "")
                    {
                        Parameters.o_Goods o_Goods = Parameters.biz_Goods.Query_oByID(oZhangOut.商品ID.ToString());
                        Parameters.o_Color o_Color = Parameters.biz_Color.Query_oByID(oZhangOut.颜色ID.ToString());
                        Parameters.o_Size o_Size = Parameters.biz_Size.Query_oByID(oZhangOut.尺码ID.ToString());
                        string 颜色 = (o_Color == null) ? "" : o_Color.颜色;
                        string 尺码 = (o_Size == null) ? "" : o_Size.尺码;

                        错误商品 += "\r\n" + o_Goods.品名 + o_Goods.款号 + 颜色 + 尺码 + "," + result;

                    }
                }
            }

            return 错误商品;
        }

        #region 修改帐数量及售价 修改帐，传入ID和修改类型
        /// <summary>
        /// 修改“销售帐”的数量及售价(只考虑数量大于0的情况，否则一律视为0,作非法订单处理)。如果成功，返回空字符串；否则返回错误信息
        /// </summary>
        /// <param name="S_销售帐ID"></param>
        /// <param name="deci_数值"></param>
        /// <param name="s_类型">“数量”或“售价”</param>
        /// <param name="is_计算售价">说明另一项也得被改变(数量、售价)</param>
        /// <returns></returns>
        private static string Modify_数量及售价_throwException(string S_销售帐ID, decimal deci_数值, string s_类型, bool is_计算售价, bool is允许超出库存数量 = false)
        {
            // Works on the stored row, reloaded by ID, not on any object the caller holds, so the
            // caller's in-memory changes do not reach it.
            string result = "";
            Parameters.o_Zhang_Out o_Zhang_Out = Parameters.biz_Zhang_Out.Query_oByID(S_销售帐ID);
            if (o_Zhang_Out == null)
            {
                return "帐空，无法修改数量";
            }
            // For 数量 the new value is stored. A stock violation throws NoSendMessageException
            // instead of returning, so callers must run this inside a try that rolls back.
            if (s_类型 == "数量")
            {
                o_Zhang_Out.数量 = deci_数值;
                // A zero or negative quantity skips the stock check and is stored as given.
                if (deci_数值 > 0)
                {
                    result = Biz_销售.Check_数量是否超出库存(o_Zhang_Out, is允许超出库存数量);
                }
                if (result != "")
                {
                    throw new Frame.NoSendMessageException(result);
                }
            }
            else
            {
                // For 售价, is_计算售价 decides whether deci_数值 becomes the new price; either way 折扣 is
                // recomputed from the resulting price, with a zero tag price giving 1.
                if (s_类型 == "售价")
                {
                    if (is_计算售价)
                    {
                        o_Zhang_Out.售价 = deci_数值;
                    }
                    o_Zhang_Out.折扣 = ((o_Zhang_Out.吊牌价 == 0m) ? 1 : o_Zhang_Out.售价 / o_Zhang_Out.吊牌价);
                }
            }
            // The amounts are recomputed for every type. Example: 售价 50, 进价 30, new 数量 4 give 销售金额
            // 200, 成本金额 120 and 利润 80.
            o_Zhang_Out.销售金额 = o_Zhang_Out.售价 * o_Zhang_Out.数量;
            o_Zhang_Out.成本金额 = o_Zhang_Out.进价 * o_Zhang_Out.数量;
            o_Zhang_Out.利润 = o_Zhang_Out.销售金额 - o_Zhang_Out.成本金额;
            // Making a line a gift sets price and 折扣 to zero, drops points and promotion, and sets
            // 赠品标志 1; 利润 becomes the negative of 成本金额.
            if (s_类型 == "设为赠品")
            {
                o_Zhang_Out.售价 = 0;
                o_Zhang_Out.折扣 = 0;
                o_Zhang_Out.销售金额 = o_Zhang_Out.售价 * o_Zhang_Out.数量;
                o_Zhang_Out.利润 = o_Zhang_Out.销售金额 - o_Zhang_Out.成本金额;
                o_Zhang_Out.是否积分 = "否";
                o_Zhang_Out.促销 = "";
                o_Zhang_Out.促销ID = 0;
                o_Zhang_Out.促销类型 = 0;
                o_Zhang_Out.赠品标志 = 1;
            }
            // Cancelling a gift takes deci_数值 as the restored price, turns points back on and
            // clears the gift flag.
            if (s_类型 == "取消赠品")
            {
                o_Zhang_Out.售价 = deci_数值;
                o_Zhang_Out.折扣 = ((o_Zhang_Out.吊牌价 == 0m) ? 1 : o_Zhang_Out.售价 / o_Zhang_Out.吊牌价);
                o_Zhang_Out.销售金额 = o_Zhang_Out.售价 * o_Zhang_Out.数量;
                o_Zhang_Out.利润 = o_Zhang_Out.销售金额 - o_Zhang_Out.成本金额;
                o_Zhang_Out.是否积分 = "是";
                o_Zhang_Out.促销 = "";
                o_Zhang_Out.促销ID = 0;
                o_Zhang_Out.促销类型 = 0;
                o_Zhang_Out.赠品标志 = 0;
            }
            // The column list decides what is saved: quantity edits save 数量 but not 售价 or 折扣,
            // other types save 折扣 and 售价, and the gift types use their own list, which leaves out
            // 成本金额.
            string text = "";
            if (s_类型 == "数量")
            {
                text = "销售金额,成本金额,利润,数量";
            }
            else
            {
                text = "销售金额,成本金额,利润,折扣,售价";
            }
            if (s_类型 == "设为赠品" || s_类型 == "取消赠品")
            {
                text = "售价,折扣,销售金额,利润,是否积分,促销,促销ID,促销类型,赠品标志";
            }
            // A failed write or total recomputation returns its message instead of throwing, so
            // the caller has to check the result.
            if (!Parameters.biz_Zhang_Out.Modify(o_Zhang_Out, text))
            {
                return "修改帐失败";
            }
            result = Parameters.biz_Piao_Out.Re_重新计算票金额(o_Zhang_Out.销售票ID.ToString());
            if (result != "")
            {
                return result;
            }
            return "";
        }
        #endregion

        

        #region 检查单据的相应商品的促销是否失效 
        /// <summary>
        /// 检查单据的相应商品的促销是否失效。返回“”表示，有效，否则返回失效原因
        /// </summary>
        /// <param name="oZhangOut"></param>
        /// <param name="str_门店ID"></param>
        /// <returns></returns>
        private static string Check_促销有效(Parameters.o_Zhang_Out oZhangOut, string str_门店ID)
        {
            int int_促销ID = oZhangOut.促销ID;
            // The first reason found is returned, in this order: no promotion, disabled (是否启用 否),
            // end date passed when 是否启用日期 is 1, outside today's time window, then the
            // special-price checks.
            Parameters.o_Marketing o_Marketing = Parameters.biz_Marketing.Query_oByID(int_促销ID.ToString());
            if (o_Marketing == null)
            {
                return "无促销";
            }
            if (o_Marketing.是否启用 == "否")
            {
                return "促销已经停用";
            }
            if (o_Marketing.是否启用日期 == 1 && o_Marketing.结束日期 < System.DateTime.Now.Date)
            {
                return "促销已经到结束日期";
            }
            DateTime time = System.DateTime.Now.Date;
            // The daily window is today's date joined with the time of day of 开始时段 and 结束时段.
            // Example: a 09:00–21:00 window checked at 21:30 returns 不在促销时段内.
            DateTime end = System.DateTime.Parse(time.ToString("yyyy-MM-dd") + " " + o_Marketing.结束时段.ToString("HH:mm:ss"));
            DateTime d = System.DateTime.Parse(time.ToString("yyyy-MM-dd") + " " + o_Marketing.开始时段.ToString("HH:mm:ss"));
            if (d > System.DateTime.Now || end < System.DateTime.Now)
            {
                return "不在促销时段内";
            }
            // For a special price the goods must still have a bargain row. When the promotion uses
            // dates and has a limit, this line's 数量 is checked against the remaining quantity.
            if (o_Marketing.促销类型 == 1)
            {
                int int_促销ID2 = o_Marketing.促销ID;
                Parameters.o_Marketing_Bargain o_Marketing_Bargain = Parameters.biz_Marketing_Bargain.Query_oByID(int_促销ID2.ToString(), oZhangOut.商品ID.ToString());
                if (o_Marketing_Bargain == null)
                {
                    return "已经停止了特价";
                }
                if (o_Marketing.是否启用日期 == 1 && o_Marketing_Bargain.限量 > 0)
                {
                    return Biz_销售.Check_限量是否超出(o_Marketing.开始日期.ToString("yyyy-MM-dd"), oZhangOut.商品ID.ToString(), str_门店ID, o_Marketing_Bargain.限量, o_Marketing.促销ID.ToString(), oZhangOut.数量);
                }
            }
            return "";
        }

        /// <summary>
        /// 检查特价商品的销售量加上欲售量是否超出限量。未超出返回空字符串，否则返回原因
        /// </summary>
        private static string Check_限量是否超出(string str_开始日期, string str_商品id, string str_门店Id, decimal deci_限量, string str_促销ID, decimal deci_欲售量)
        {
            // A single sale larger than the whole limit fails without querying sales.
            if (deci_欲售量 > deci_限量)
            {
                return " 超出了限量" + deci_限量.ToString();
            }
            // Sold quantity counts this goods, shop and promotion from the promotion's start date
            // on; the date goes into the condition between # marks. Example: limit 10, already
            // sold 8, selling 3 gives 11 > 10 and a refusal.
            string s_条件 = " and  商品id =" + str_商品id + " and 门店id =" + str_门店Id + " and 日期>=#" + Frame.DataType.ToDateTime(str_开始日期).ToString("yyyy-MM-dd") + "#  and 促销ID =" + str_促销ID;
            decimal 已售量 = (new Parameters.db_Zhang_Out()).Get_销售量(s_条件);
            if (已售量 + deci_欲售量 > deci_限量)
            {
                return " 已经销售了" + 已售量.ToString() + "，限量" + deci_限量.ToString() + ",无法再售卖";
            }
            return "";
        }
        #endregion

        #region 批发价计算
        public static decimal Get_批发价(Parameters.o_Customer oCustomer, Parameters.o_Goods oGoods)
        {
            decimal result = 0;
            // A missing customer or goods gives a price of 0 rather than an error.
            if (oCustomer == null || oGoods == null)
            {
                return 0;
            }
            string a_选定价格;
           // The customer's 选定价格 picks which price column is used; null or any value not listed
           // falls back to 批发价.
           if((a_选定价格=oCustomer.选定价格)!=null)
           {
               switch(a_选定价格)
                {
                    case "批发价" :
                        result = oGoods.批发价;
                        break;
                    case "批发价1" :
                        result = oGoods.批发价1;
                        break;
                    case "批发价2" :
                        result = oGoods.批发价2;
                        break;
                    case "批发价3" :
                        result = oGoods.批发价3;
                        break;
                    case "吊牌价" :
                        result = oGoods.吊牌价;
                        break;
                    default:
                        result = oGoods.批发价;
                        break;
                }
           }
            else
                result = oGoods.批发价;
            return result;
        }
        #endregion

        #region 门店吊牌价
        //运用此函数代替oGoods.吊牌价 作为Zhang_Out.吊牌价 有门店吊牌价就变门店吊牌价
        public static decimal get门店售价(int int_门店Id, int 商品ID, decimal 吊牌价)
        {
            // A shop-goods price row for this shop and goods overrides the goods' own tag price;
            // without one, the passed value is returned unchanged.
            string s_条件 = "门店ID=" + int_门店Id + " and 商品ID=" + 商品ID;
            Parameters.o_ShopGoods_Price o_ShopGoods_Price = Parameters.biz_ShopGoods_Price.Query_oByCond(s_条件);
            if (o_ShopGoods_Price != null)
            {
                return o_ShopGoods_Price.吊牌价;
            }
            return 吊牌价;
        }

        /// <summary>
        /// Loads the goods and replaces 吊牌价 on the loaded object with the shop price for 门店ID, so
        /// anything reading 吊牌价 from it gets the shop value.
        /// </summary>
        public static Parameters.o_Goods Get_吊牌价(int 商品ID, int 门店ID)
        { 
            Parameters.o_Goods oGoods = Parameters.biz_Goods.Query_oByID(商品ID.ToString());
            if (oGoods != null)
            {
                oGoods.吊牌价 = get门店售价(门店ID, oGoods.商品ID, oGoods.吊牌价);
            }
            return oGoods;
        }
        #endregion

        #region //计算售价 售价计算 只用来键入某一商品时 查询出统一的标准售价
        /// <summary>
        /// 售价计算 只用来键入某一商品时 查询出统一的标准售价
        /// 修改为售价唯一性数据(直接代替oGoods.吊牌价 作为Zhang_Out.吊牌价 有门店吊牌价就变门店吊牌价)
        /// </summary>
        /// <param name="goods"></param>
        /// <param name="sCustomerID"></param>
        /// <returns></returns>
        public static Common.Info_销售_价格 Get_售价方案(Parameters.o_Goods goods, string sCustomerID)
        {
            // Starting price is the goods' tag price, which already holds the shop price when the
            // goods came from Get_吊牌价.
            decimal price= goods.吊牌价;//  (15-8)为一件商品所有级别顾客的售价   (没走折扣计算时 只要对顾客单个  会员价1 2 3即可)

            // In 折扣计算 mode, a goods discount of 0 means no discount (1), and a non-zero discount
            // on the current shop's price row replaces the goods discount.
            if (Frame.global_Set.str_售价方案 == "折扣计算")
            {
                
                #region 走门店折扣计算方式:无折扣默认无折扣(无论是走商品价还是顾客价)                

                //商品折扣
                decimal 折扣;
                {
                    if (goods.商品折扣 == 0)
                    {
                        折扣 = 1;
                    }
                    else
                    {
                        折扣 = goods.商品折扣;
                    }
                    Parameters.o_ShopGoods_Price o_ShopGoodsPrice = Parameters.biz_ShopGoods_Price.Query_oByCond("商品ID=" + goods.商品ID + " and 门店ID=" + Frame.global_Set.iShopID);
                    if (o_ShopGoodsPrice != null && o_ShopGoodsPrice.商品折扣 != 0)
                    {
                        折扣 = o_ShopGoodsPrice.商品折扣;
                    }
                } 

                // The customer-type discount combines according to 折扣规则: 取最低折扣 keeps the lower
                // positive value, 折上折 multiplies the two. Example: goods 0.9, customer 0.8, tag
                // 100 give 80 under the first rule and 72 under the second, before rounding.
                decimal 顾客类型折扣 = 0;                
                if (sCustomerID != "")
                {
                    //顾客类型折扣
                    顾客类型折扣 = new Parameters.db_CustomerType().Select_折扣(sCustomerID);
                    //当两者都有折扣时，判断是“取最低折扣”还是“折上折”, 注意金额处理
                    if (Frame.global_Set.str_折扣规则 == "取最低折扣")
                    {
                        if (顾客类型折扣 > 0)
                        {
                            if (顾客类型折扣 < 折扣) 折扣 = 顾客类型折扣;
                        }
                    }
                    if (Frame.global_Set.str_折扣规则 == "折上折")
                    {
                        if (顾客类型折扣 > 0) 折扣 = 顾客类型折扣 * 折扣;
                    }
                }
                price = CommonBiz.Deal_售价按规则四舍五入(goods.吊牌价 * 折扣);
                #endregion
            }
            else//无折扣
            {
                #region 走发货类型指定售价方式，如果是零售客户，则依然走吊牌价
                // In the other mode, a real customer (ID not "" or "0") whose 会员价 is 会员价1, 2 or 3
                // pays that member price; everyone else pays the tag price.
                if (sCustomerID != "" && sCustomerID != "0")
                {
                    Parameters.o_Customer oCustomer = Parameters.biz_Customer.Query_oByID(sCustomerID);
                    if (oCustomer.会员价 == "会员价1")
                    {
                        price = CommonBiz.Deal_售价按规则四舍五入(goods.会员价1);
                    }
                    if (oCustomer.会员价 == "会员价2")
                    {
                        price = CommonBiz.Deal_售价按规则四舍五入(goods.会员价2);
                    }
                    if (oCustomer.会员价 == "会员价3")
                    {
                        price = CommonBiz.Deal_售价按规则四舍五入(goods.会员价3);
                    }
                }
                #endregion
            }
            // The result carries no promotion and always earns points, so promotions must come
            // from the special-price or promotion paths.
            Common.Info_销售_价格 Info_价格 = new Common.Info_销售_价格();
            Info_价格._Is_积分 = "是";
            Info_价格._商品ID = goods.商品ID;
            Info_价格._oMarketing = null;
            Info_价格._Price_售价 = price;
            return Info_价格;
        }

        /// <summary>
        /// 传递对应促销 销售价格程序
        /// </summary>
        /// <param name="int促销"></param>
        /// <param name="商品ID"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static Common.Info_销售_价格 Get_促销价(Parameters.Info_促销活动 int促销, int 商品ID, Common.Info_销售_价格 info)
        {
            // Works in two ways. 买xx件打xx折 returns a new price object; the buy-N-get types write
            // the promotion into the passed info and return null, so the caller has to read info,
            // not the result. Any other type returns null and changes nothing.
            int 门店ID = Frame.global_Set.iShopID;
            Parameters.o_Goods oGoods = Get_吊牌价(商品ID, 门店ID);
            if (oGoods == null)
            {
                return null;
            }
            Parameters.o_Marketing oMarketing = int促销.oMarketing;
            if (oMarketing.类型说明 == "买xx件打xx折")
            {
                Common.Info_销售_价格 Info_价格N = new Common.Info_销售_价格();
                Info_价格N._商品ID = oGoods.商品ID;
                // 倍数 picks the multiplier just as in 改数量_更新促销活动信息. Example: tag 100, 倍数 1, 参数1 0.9
                // give 90 after rounding.
                if (int促销.int_倍数 == 1)
                {
                    Info_价格N._Price_售价 = CommonBiz.Deal_售价按规则四舍五入(oGoods.吊牌价 * int促销.oMarketing.参数1);
                }
                if (int促销.int_倍数 == 2)
                {
                    Info_价格N._Price_售价 = CommonBiz.Deal_售价按规则四舍五入(oGoods.吊牌价 * int促销.oMarketing.参数2);
                }
                if (int促销.int_倍数 >= 3)
                {
                    Info_价格N._Price_售价 = CommonBiz.Deal_售价按规则四舍五入(oGoods.吊牌价 * int促销.oMarketing.参数3);
                }

                // deci_促销折扣率 is the rounded price divided by the shop tag price, so it reflects
                // any rounding.
                Info_价格N.deci_促销折扣率 = Info_价格N._Price_售价 / oGoods.吊牌价;
                Info_价格N._oMarketing = int促销.oMarketing;
                return Info_价格N;
            }
            else
            {
                if (oMarketing.类型说明 == "买xx件送xx件")
                {
                    info._oMarketing = int促销.oMarketing;
                }
                else
                {
                    if (oMarketing.类型说明 == "买xx件送xx件(买A送B)")
                    {
                        info._oMarketing = int促销.oMarketing;
                    }
                }
            }
            return null;
        }
                
        /// <summary>
        /// 获取商品售价
        /// </summary>
        /// <param name="sCustomerID"></param>
        /// <param name="sGoodsID"></param>
        /// <param name="is促销"></param>
        /// <returns></returns>
        public static Common.Info_销售_价格 Get_GoodsSellPrice(string sCustomerID, string sGoodsID, bool is促销)
        {
            // Goods are loaded with the current shop's tag price, so both the special price and
            // the normal scheme start from it.
            int int_门店ID = Frame.global_Set.iShopID;
            Parameters.o_Goods goods = Get_吊牌价(Frame.DataType.strToInt(sGoodsID), int_门店ID);
            if (goods == null)
                return null;
            //如果是特别促销则特价优先
            if (is促销)
            {
               
                // With is促销, a current special price wins; when none is found or its limit is
                // reached, the normal pricing scheme is used.
                Common.Info_销售_价格 info =  Get_商品特价(goods, int_门店ID);
                if (info != null)
                    return info;

            }
            return Get_售价方案(goods, sCustomerID);
        }
        #endregion

        #region 促销,优惠 特价活动

        /// <summary>
        /// 买几赠几 需要获得促销的数目时调用
        /// </summary>
        /// <param name="info">促销</param>
        /// <returns>促销活动信息</returns>
        public static Parameters.Info_促销活动 Get_商品特价(Info_销售_价格 info)
        {
            // Wraps the promotion of a price result with 倍数 1; a null input gives null.
            if (info == null) { return null; }
            Parameters.Info_促销活动 一项促销 = new Parameters.Info_促销活动();
            一项促销.oMarketing = info._oMarketing;
            一项促销.int_倍数 = 1;

            return 一项促销;
        }

        /// <summary>
        /// 获得是否有特价活动
        /// </summary>
        /// <param name="marketing"></param>
        /// <param name="goods"></param>
        /// <returns></returns>
        public static Info_销售_价格 Get_商品特价(Parameters.o_Marketing marketing, Parameters.o_Goods goods)
        {
            // Returns null when the goods are not in this promotion's bargain list.
            Parameters.o_Marketing_Bargain o_Marketing_Bargain = Parameters.biz_Marketing_Bargain.Query_oByCond("促销ID=" + marketing.促销ID + " and 商品ID=" + goods.商品ID);
            if (o_Marketing_Bargain == null)
                return null;
            string limitResutl = "";
            decimal decLimit = o_Marketing_Bargain.限量;
            // A dated promotion with a positive limit is rejected when one more unit would exceed
            // it; the limit is counted for the promotion's own 门店ID.
            if (decLimit > 0 && marketing.是否启用日期 == 1)
            {
                //有限量时判断是否超出限量
                limitResutl = Check_限量是否超出(marketing.开始日期.ToString("yyyy-MM-dd"), goods.商品ID.ToString(), marketing.门店ID.ToString(), decLimit, marketing.促销ID.ToString(), 1m);
                if (limitResutl != "")
                    return null;
            }
            Info_销售_价格 info = new Info_销售_价格();
            info._Is_积分 = marketing.是否积分;
            info._oMarketing = marketing;
            // The bargain's 特价 is rounded by the sale-price rule and returned with the promotion's
            // points flag.
            info._Price_售价 = CommonBiz.Deal_售价按规则四舍五入(o_Marketing_Bargain.特价);
            return info;
        }
        /// <summary>
        /// 获得商品对应门店商品活动特价
        /// </summary>
        /// <param name="oGoods"></param>
        /// <param name="int_门店ID"></param>
        /// <returns></returns>
        public static Info_销售_价格 Get_商品特价(Parameters.o_Goods oGoods, int int_门店ID)
        {
            if (oGoods == null) { return null; }
            DateTime dt = System.DateTime.Now;//定义当前时间
            if (dt == DateTime.MinValue) { return null; }
            // Rows come ordered by 促销类型 and then by newest 促销Id, and only the first row is used:
            // the lowest type wins, and among equals the highest ID.
            string sql = "   and 门店ID =" + int_门店ID + " and 商品ID = " + oGoods.商品ID + " order by 促销类型 ,set_marketing.促销Id desc";

            System.Data.DataSet ds = new Parameters.db_Marketing().Select_促销_特价(sql, dt);
            if (ds == null) { return null; }

            String limitResutl = "";
            // The limit is read as an integer, and it is checked only when 是否启用日期 is "1", using
            // one unit as the quantity to sell.
            decimal decLimit = Frame.DataType.int_from_obj(ds.Tables[0].Rows[0]["限量"]);
            if (decLimit > 0 && ds.Tables[0].Rows[0]["是否启用日期"].ToString() == "1")
            {
                limitResutl = Check_限量是否超出(ds.Tables[0].Rows[0]["开始日期"].ToString(), oGoods.商品ID.ToString(), int_门店ID.ToString(), decLimit, ds.Tables[0].Rows[0]["促销ID"].ToString(), 1m);
                if (limitResutl != "")
                {
                    return null; //日期适用但达到销售限量
                }
            }

            Info_销售_价格 Info_价格 = new Info_销售_价格();
            Info_价格._Is_积分 = ds.Tables[0].Rows[0]["是否积分"].ToString();
            // The promotion is reloaded by ID so the result carries the full o_Marketing, not just
            // the columns of the special-price query.
            Info_价格._oMarketing = Parameters.biz_Marketing.Query_oByID(ds.Tables[0].Rows[0]["促销ID"].ToString());
            decimal temp = Frame.DataType.decimal_from_obj(ds.Tables[0].Rows[0]["特价"]);
            Info_价格._Price_售价 = CommonBiz.Deal_售价按规则四舍五入(temp);


            return Info_价格;
        }
        #endregion

        #region 餐饮售卖 生成一张空销售单并生成一张入库(退货)单
        /// <summary>
        /// 生成一张餐饮出库，并复制生成一张入库单
        /// </summary>
        /// <param name="oPiaoOut">里面包含顾客ID和门店ID</param>
        /// <param name="oPiaoOutN">除ID之外其他信息和oPiaoOut一致</param>
        /// <returns></returns>
        public static string CreateAllPiaoOut_销售出库(Parameters.o_Piao_Out oPiaoOut, Parameters.o_Piao_Out oPiaoOutN)
        {
            // In one transaction, inserts oPiaoOutN as a new ticket, sets it to 销售出库开单 and copies
            // every line of oPiaoOut onto it with factor 1 and an empty ID list.
            Frame.Database.base_db.dbFunction.BeginTransaction();
            try
            {
                // The null check sits inside the try, so it is rolled back and returned as a
                // message like any other failure.
                if (oPiaoOut == null) { throw new System.Exception("用于生成复制销售单的入库单不能为空"); }

                int int_票ID = 0;
                if (!Parameters.biz_Piao_Out.Add(oPiaoOutN, ref int_票ID))
                {
                    throw new System.Exception("保存销售单失败");
                }
                oPiaoOutN.销售票ID = int_票ID;

                if (!Parameters.My_System.忙状态控制.SetBusy_票(Parameters.BusyState_功能.销售出库开单, oPiaoOutN.销售票ID, false))
                {
                    throw new System.Exception("设定新增票忙状态失败");
                }
                //直接把旧的的复制成为新的
                if (!(new Parameters.db_Zhang_Out()).Copy_Add_帐明细(int_票ID.ToString(), oPiaoOut.销售票ID.ToString(), 1, ""))
                {
                    throw new System.Exception("复制明细帐失败");
                }

                Frame.Database.base_db.dbFunction.Commit();
                return "";
            }
            catch (System.Exception exc)
            {
                Frame.Database.base_db.dbFunction.RollBack(exc);
                return exc.Message;
            }
        }
        /// <summary>
        /// 生成一张餐饮入库，并复制生成一张出库单
        /// </summary>
        /// <param name="oPiaoOut"></param>
        /// <param name="oPiaoOutN"></param>
        /// <returns></returns>
        public static string CreateAllPiaoOut_销售退货(Parameters.o_Piao_Out oPiaoOut, Parameters.o_Piao_Out oPiaoOutN, string str_销售帐IDs)
        {
            Frame.Database.base_db.dbFunction.BeginTransaction();
            try
            {
                if (oPiaoOut == null) { throw new System.Exception("用于生成退货单的出库单不能为空"); }

                int int_票ID = 0;
                oPiaoOutN.数量 = 0;
                // With an empty ID list only 数量 is reset to 0; the other header amounts stay as
                // passed in.
                if (str_销售帐IDs != "")
                {
                    Parameters.os_Zhang_Out os = Parameters.biz_Zhang_Out.Query_osByCond("销售帐ID in (" + str_销售帐IDs + ")");
                    if (os == null || os.objs == null || os.objs.Length == 0) { throw new System.Exception("获取销售帐失败"); }
                    
                    //去除计算过程里绝对金额的大小，都计算为负数
                    decimal 成本金额 = 0;
                    decimal 销售金额 = 0;
                    decimal 利润 = 0;

                    // The return header gets the negated sums of the selected lines. Example:
                    // lines with 数量 2 and 1 and 销售金额 100 and 50 give 数量 -3 and 销售金额 -150.
                    foreach (Parameters.o_Zhang_Out z in os.objs)
                    {
                        成本金额 += z.成本金额;
                        销售金额 += z.销售金额;
                        利润 += z.利润;
                        oPiaoOutN.数量 += z.数量 * -1;
                    }
                    oPiaoOutN.成本金额 = 成本金额 * -1;
                    oPiaoOutN.销售金额 = 销售金额 * -1;
                    oPiaoOutN.利润 = 利润 * -1;
                }


                if (!Parameters.biz_Piao_Out.Add(oPiaoOutN, ref int_票ID))
                {
                    throw new System.Exception("保存销售退货单失败");
                }
                // After the insert, the selected lines of oPiaoOut are copied onto the new ticket
                // with factor -1, limited to str_销售帐IDs.
                oPiaoOutN.销售票ID = int_票ID;

                if (!Parameters.My_System.忙状态控制.SetBusy_票(Parameters.BusyState_功能.销售退货开单, oPiaoOutN.销售票ID, false))
                {
                    throw new System.Exception("设定新增票忙状态失败");
                }
                //直接把旧的的复制成为新的
                if (!(new Parameters.db_Zhang_Out()).Copy_Add_帐明细(int_票ID.ToString(), oPiaoOut.销售票ID.ToString(), -1, str_销售帐IDs))
                {
                    throw new System.Exception("复制明细帐失败");
                }

                Frame.Database.base_db.dbFunction.Commit();
                return "";
            }
            catch (System.Exception exc)
            {
                Frame.Database.base_db.dbFunction.RollBack(exc);
                return exc.Message;
            }
        }
        #endregion

        #region 销售单审核极其相关的检索程序 检查销售票_数量超过库存
        /// <summary>
        /// 检查销售票_数量超过库存  离开窗口回执存盘前 用户对负库存表示可以忽略提示 继续执行
        /// </summary>
        /// <param name="piaoID"></param>
        /// <returns></returns>
        public static bool Check销售票_数量超过库存(string piaoID)
        {
            Parameters.db_Piao_Out db_销售 = new Parameters.db_Piao_Out();
            System.Data.DataSet ds = db_销售.Select负库存商品(piaoID);

            // A null dataset means no goods are short, and the ticket may proceed.
            if (ds == null) { return true; }

            FrmD_整单提示 frmD = new FrmD_整单提示();
            frmD._dt = ds.Tables[0];

            // With negative stock allowed the user is asked, and any answer except Cancel returns
            // true. Otherwise the short goods are only shown and false is returned.
            if (Frame.global_Set.Allow产生负库存)
            {
                frmD._str_提示 = @"以下商品库存不足,是否继续？ ";
                frmD._is_询问 = true;
                System.Windows.Forms.DialogResult result = frmD.ShowDialog();
                frmD.Dispose();
                if (result == System.Windows.Forms.DialogResult.Cancel)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                frmD._str_提示 = @"以下商品库存不足,无法审核 ";
                frmD._is_询问 = false;
                frmD.ShowDialog();
                frmD.Dispose();
                return false;
            }
        }
        #endregion
    }
}
