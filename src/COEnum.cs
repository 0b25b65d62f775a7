/*
 * Declares shared enumerations for print modes, payment parties, pay types, small-class
 * categories, key actions, business and goods-selection modes, barcode entry styles and content
 * types, plus a struct that describes a display column. The explicit integer values belong to each
 * type's meaning, so renumbering changes what any stored number maps to.
 */
using System;

namespace Common
{
    #region "第";

    public enum printType
    {
        /// <summary>
        /// "预览打印"
        /// </summary>
        prType_预览_打印 = 0,
        /// <summary>
        /// 预览 不打印
        /// </summary>
        prType_预览_不打印 = 1,
        /// <summary>
        /// 直接打印
        /// </summary>
        prType_直接打印 = 2
    }
    /// <summary>
    /// 收款方式 付款  收款方式
    /// </summary>
    public enum EnmuPayTypeObject
    {
        none = 0,

        Supplier = 1,
        Customer = 2,
        Express = 3
    }

    public enum EnmuSupplierPayType
    {
        none = 0,
        供应商预付款 = -1,
        全额欠款 = -2,
    }

    public enum EnmuCustomerPayType
    {
        none = 0,
        /// <summary>
        /// Customer pay types run from -3 to -1, and -2 also appears in the supplier enum as 全额欠款,
        /// so an int must be cast to the right enum.
        /// </summary>
        顾客预收款 = -3,
        欠款 = -2,
        积分折现 = -1,
    }

    public enum Small_Class
    {
        //  小类      IDName
        摘要_采购 = 1,
        /// <summary>
        /// Later members count up from 1, so this one is 2 and 摘要_请货 is 12.
        /// </summary>
        摘要_销售,
        摘要_损溢,
        摘要_盘点,
        摘要_财务,
        单位,
        商品品牌,
        供应商分类,
        所属区域,
        摘要_调库,
        季节,
        摘要_请货
    }

    public enum KeyEnterNumber
    {
        Refresh = 1,
        SelectGoods = 2
    }
    /// <summary>
    /// 业务类型
    /// </summary>
    public enum Type_JingYing
    {
        /// <summary>
        /// With no explicit values, 未设置 is 0, the default of an unassigned field.
        /// </summary>
        未设置,
        支出_采购支出,
        收入_销售收入,
    }


    public enum Type_商品选择方式
    {
        未设置,
        按商品树,
        按编码
    }

    /// <summary>
    /// 自定义条码的 录入方式
    /// </summary>
    public enum FrmD_商品自定义条码_Enum
    {
        /// <summary>
        /// Numbering starts at 1, so a default value of 0 matches no member.
        /// </summary>
        表格式录入 = 1,
        逐条式录入 = 2
    }


    public enum EnumContentType
    {
        none = 0,
        SmallDoc = 1,
        Libs = 2,
        Shop = 3,
        /// <summary>
        /// Value 4 has no member.
        /// </summary>
        sys_operator = 5,
        Supplier = 6,
        Customer = 7,
        CustomerType = 8,
        FinanceItem = 9,
        SizeGroup = 10,
        size = 11,
        Color = 12,
        ColorGroup = 13,
        Employee = 14,
        ComputerLogin = 15,
        Max_None = 9999
    }
    #endregion

    /// <summary>
    /// Because this is a struct, assigning it copies all six fields.
    /// </summary>
    public struct columnMsg
    {
        public string db_name;
        public string show_name;
        public string other_name;
        public bool is_HavingSql;
        public Type data_Type;
        public string format;
    }
}
