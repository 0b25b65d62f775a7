/*
 * Reconciles stored supplier and customer balances against totals recomputed from
 * Parameters.db_YingSF_Rec, and lists all customers. Each check method asks a new db_YingSF_Rec
 * for a total for one ID and adds the opening balance where one applies. It writes that sum to the
 * ref argument and returns whether it exactly equals the stored figure, so a caller can still show
 * the recomputed value after a failed check.
 */
using System.Data;

namespace Common
{
    public static class CheckData
    {
        /// <summary>
        /// 不考虑预付款，查询期末值
        /// </summary>
        public static bool Check_应付_By付款记录(string str_供应商ID, decimal deci_应付额, decimal deci_期初应付额,ref decimal deci_统计金额)
        {
            //统计合计
            deci_统计金额 = new Parameters.db_YingSF_Rec().Select_供应商应付额(str_供应商ID);

            // The opening payable is added to the recorded total; for example, records of 300 plus
            // an opening 200 give 500, which must equal a stored 500 to return true.
            deci_统计金额 = deci_统计金额 + deci_期初应付额;
            if (deci_统计金额 != deci_应付额) return false;
            return true;
        }
        /// <summary>
        /// This follows the same pattern, but the total comes from Select_供应商应付额2 and the opening
        /// debt is added instead.
        /// </summary>
        public static bool Check_应付_By票(string str_供应商ID, decimal deci_应付额, decimal deci_期初欠款额, ref decimal deci_统计金额)
        {
            //统计合计
            deci_统计金额 = new Parameters.db_YingSF_Rec().Select_供应商应付额2(str_供应商ID);

            deci_统计金额 = deci_统计金额 + deci_期初欠款额;
            if (deci_统计金额 != deci_应付额) return false;
            return true;
        }

        /// <summary>
        /// No opening amount is added here; the recorded prepayment total alone must match exactly.
        /// </summary>
        public static bool Check_预付(string str_供应商ID, decimal deci_预付款, ref decimal deci_统计金额)
        {
            deci_统计金额 = new Parameters.db_YingSF_Rec().Select_预付款(str_供应商ID);
            if (deci_统计金额 != deci_预付款) return false;
            return true;
        }
        public static DataTable Get_全部顾客()
        {
            // The condition 1=1 selects every customer row, ordered by 顾客ID; a null DataSet gives
            // null, otherwise only the first table is returned.
            DataSet ds_顾客统计 = new Parameters.db_Customer().SelectByCond("1=1 order by 顾客ID");
            if (ds_顾客统计 == null)
                return null;
            return ds_顾客统计.Tables[0];
        }
        /// <summary>
        /// 不考虑预收款，查询期末值
        /// </summary>
        public static bool Check_应收_By收款记录(string str_顾客ID, decimal deci_顾客应收, decimal deci_期初应收额, ref decimal deci_统计金额)
        {
            //统计合计
            deci_统计金额 = new Parameters.db_YingSF_Rec().Select_顾客应收额(str_顾客ID);

            deci_统计金额 = deci_统计金额 + deci_期初应收额;
            if (deci_统计金额 != deci_顾客应收) return false;
            return true;
        }
        public static bool Check_应收_By票(string str_顾客ID, decimal deci_顾客应收, decimal deci_期初欠款额, ref decimal deci_统计金额)
        {
            //统计合计
            deci_统计金额 = new Parameters.db_YingSF_Rec().Select_顾客应收额2(str_顾客ID);

            deci_统计金额 = deci_统计金额 + deci_期初欠款额;
            if (deci_统计金额 != deci_顾客应收) return false;
            return true;
        }

        public static bool Check_预收(string str_顾客ID, decimal deci_预收款, ref decimal deci_统计金额)
        {
            deci_统计金额 = new Parameters.db_YingSF_Rec().Select_预收款(str_顾客ID);
            if (deci_统计金额 != deci_预收款) return false;
            return true;
        }
    }
    /// <summary>
    /// Holds one item's sale pricing inputs: price, whether points apply (default "是"), the member
    /// discount flag and rate, and the promotion rate.
    /// </summary>
    public class Info_销售_价格
    {
        public int _商品ID = 0;
        public Parameters.o_Marketing _oMarketing = null;
        public decimal _Price_售价 = 0;
        public string _Is_积分 = "是";
        public bool bl_会员折扣;
        public decimal deci_会员折扣率;
        public decimal deci_促销折扣率;
    }
}
