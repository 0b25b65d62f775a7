using System;
using System.Collections.Generic;
using Frame.Database.base_db;

namespace Parameters
{
    /// <summary>Right ids, checked by name against the loaded rights.</summary>
    public enum Enum_权限 { 店铺更改 }

    /// <summary>The functions a ticket can be open in.</summary>
    public enum BusyState_功能 { 收银开单, 销售出库开单, 销售退货开单 }

    /// <summary>One right of an operator (sys_Right).</summary>
    public class o_Right
    {
        public int 权限ID { get; set; }
        public int 操作员ID { get; set; }
        public string 权限组 { get; set; }
        public string 权限名称 { get; set; }
    }

    public class os_Right : os_Base<o_Right>
    {
        public bool HaveRight(string group, string right)
        {
            if (objs == null) return false;
            foreach (o_Right o in objs)
            {
                if (o.权限组 == group && o.权限名称 == right) return true;
            }
            return false;
        }
    }

    public static class biz_Right
    {
        internal static readonly Table<o_Right> Table = new Table<o_Right>("sys_Right", "权限ID");

        /// <summary>The current operator's rights; null until the program loads them.</summary>
        public static os_Right os_NowOperatorRights;

        public static os_Right Query_osByCond(string cond) { return Table.ByCond<os_Right>(cond); }

        /// <summary>Whether a loaded right has the right's name; false when none are loaded.</summary>
        public static bool isHaveRight(Enum_权限 right)
        {
            os_Right os = os_NowOperatorRights;
            if (os == null || os.objs == null) return false;
            foreach (o_Right o in os.objs)
            {
                if (o.权限名称 == right.ToString()) return true;
            }
            return false;
        }
    }

    public static class Biz_Common
    {
        private static readonly Dictionary<string, string> 票表 = new Dictionary<string, string> { { "销售票", "rec_Piao_Out" } };

        public static DateTime CurrentDate()
        {
            return DateTime.Today;
        }

        /// <summary>The next free 票号 of the date: yyyyMMdd and a 4-digit sequence after the highest one.</summary>
        public static string SelectMaxNum(string 票类型, DateTime date)
        {
            string table;
            if (!票表.TryGetValue(票类型, out table)) throw new ArgumentException("未知票类型：" + 票类型);
            string prefix = date.ToString("yyyyMMdd");
            object max = dbFunction.ExecuteScalar("select max(票号) from " + table + " where 票号 ~ @p0", "^" + prefix + "[0-9]{4}$");
            int next = (max == null || max is DBNull) ? 1 : int.Parse(max.ToString().Substring(8)) + 1;
            return prefix + next.ToString("0000");
        }
    }

    /// <summary>Records in sys_BusyState which tickets are open in which function.</summary>
    public class BusyStateControl
    {
        /// <summary>
        /// flag false: the ticket is open in the function; true: it is free again. True when written.
        /// </summary>
        public bool SetBusy_票(BusyState_功能 function, int 票ID, bool flag)
        {
            try
            {
                if (flag)
                {
                    dbFunction.ExecuteSql("delete from sys_BusyState where 功能 = @p0 and 票ID = @p1", function.ToString(), 票ID);
                }
                else
                {
                    dbFunction.ExecuteSql(@"insert into sys_BusyState (功能, 票ID, 时间) values (@p0, @p1, localtimestamp)
 on conflict (功能, 票ID) do update set 时间 = localtimestamp", function.ToString(), 票ID);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    public static class My_System
    {
        public static readonly BusyStateControl 忙状态控制 = new BusyStateControl();
    }
}
