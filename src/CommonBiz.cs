using System;
using Frame;

namespace Common
{
    /// <summary>
    /// 通用业务规则
    /// </summary>
    public static class CommonBiz
    {
        /// <summary>
        /// 售价按 global_Set.售价小数位数 四舍五入（中点远离零）
        /// </summary>
        public static decimal Deal_售价按规则四舍五入(decimal price)
        {
            return Math.Round(price, global_Set.售价小数位数, MidpointRounding.AwayFromZero);
        }
    }
}
