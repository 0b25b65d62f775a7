using System;
using System.Data;

namespace Parameters
{
    /// <summary>A receipt (收款, 单位ID = 顾客ID) or payment (付款, 单位ID = 供应商ID) of rec_YingSF_Rec.</summary>
    public class o_YingSF_Rec
    {
        public int 记录ID { get; set; }
        public int 单位ID { get; set; }
        public string 收款或付款 { get; set; }
        public string 单据号 { get; set; }
        public DateTime 日期 { get; set; }
        public string 付款人 { get; set; }
        public string 收款人 { get; set; }
        public string 付款方式 { get; set; }
        public decimal 金额 { get; set; }
        public string 操作员 { get; set; }
        public string 备注 { get; set; }
    }

    /// <summary>Finance item (doc_Finance_ZiChan); 收付类型 says for which kind it is usable.</summary>
    public class o_Finance_ZiChan
    {
        public int 资产分类ID { get; set; }
        public string 名称 { get; set; }
        public string 收付类型 { get; set; }

        /// <summary>Fills the object from a row.</summary>
        public void Mapping(DataRow row)
        {
            RowMapper.Fill(this, row);
        }
    }

    public static class Biz_FinanceManage
    {
        public enum enum_收付款方式 { 收款, 付款 }

        /// <summary>The finance items (资产分类ID, 名称) usable for the kind; null when none.</summary>
        public static DataSet Do_收付款方式_查询(enum_收付款方式 kind)
        {
            return Sql.Set("select 资产分类ID, 名称 from doc_Finance_ZiChan where 收付类型 = @p0 or 收付类型 = '收付' order by 资产分类ID",
                kind.ToString());
        }
    }

    /// <summary>Sums over the receipts-and-payments ledger rec_YingSF_Rec and the tickets.</summary>
    public class db_YingSF_Rec
    {
        /// <summary>Σ 金额 of the supplier's 付款 rows booked as 全额欠款, less Σ 金额 of its other 付款 rows (供应商预付款 aside).</summary>
        public decimal Select_供应商应付额(string 供应商ID)
        {
            return 欠款余额("付款", "全额欠款", "供应商预付款", 供应商ID);
        }

        /// <summary>Σ 欠款额 of the supplier's purchase tickets.</summary>
        public decimal Select_供应商应付额2(string 供应商ID)
        {
            return Sql.Dec("select coalesce(sum(欠款额), 0) from rec_Piao_In where 供应商ID = @p0", Sql.Id(供应商ID));
        }

        /// <summary>Σ 金额 of the supplier's 付款 rows paid as 供应商预付款.</summary>
        public decimal Select_预付款(string 供应商ID)
        {
            return 合计("付款", "供应商预付款", 供应商ID);
        }

        /// <summary>Σ 金额 of the customer's 收款 rows booked as 欠款, less Σ 金额 of its other 收款 rows (顾客预收款 aside).</summary>
        public decimal Select_顾客应收额(string 顾客ID)
        {
            return 欠款余额("收款", "欠款", "顾客预收款", 顾客ID);
        }

        /// <summary>Σ 欠款额 of the customer's sale tickets.</summary>
        public decimal Select_顾客应收额2(string 顾客ID)
        {
            return Sql.Dec("select coalesce(sum(欠款额), 0) from rec_Piao_Out where 顾客ID = @p0", Sql.Id(顾客ID));
        }

        /// <summary>Σ 金额 of the customer's 收款 rows paid as 顾客预收款.</summary>
        public decimal Select_预收款(string 顾客ID)
        {
            return 合计("收款", "顾客预收款", 顾客ID);
        }

        private static decimal 欠款余额(string 收付, string 欠款方式, string 预付方式, string 单位ID)
        {
            return Sql.Dec(@"select coalesce(sum(case when 付款方式 = @p2 then 金额 else -金额 end), 0) from rec_YingSF_Rec
 where 收款或付款 = @p0 and 单位ID = @p1 and coalesce(付款方式, '') <> @p3", 收付, Sql.Id(单位ID), 欠款方式, 预付方式);
        }

        private static decimal 合计(string 收付, string 付款方式, string 单位ID)
        {
            return Sql.Dec("select coalesce(sum(金额), 0) from rec_YingSF_Rec where 收款或付款 = @p0 and 单位ID = @p1 and 付款方式 = @p2",
                收付, Sql.Id(单位ID), 付款方式);
        }
    }

    public class db_Customer_JiFen
    {
        /// <summary>
        /// The points changes (积分类型, 积分变化) matching cond, each with the customer's total as 总分;
        /// null when none.
        /// </summary>
        public DataSet Select_会员积分情况(string cond)
        {
            return Sql.Set(@"select rec_Customer_JiFen.*,
 (select coalesce(sum(j.积分变化), 0) from rec_Customer_JiFen j where j.顾客ID = rec_Customer_JiFen.顾客ID) as 总分
 from rec_Customer_JiFen where " + cond);
        }
    }
}
