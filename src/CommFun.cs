/*
 * Spells a decimal amount as Chinese uppercase money text. It first rounds to fen, then splits off
 * the integer part and the 角 and 分 digits. The integer is written through nested helpers: 亿以上
 * splits at 10^8, 万以上 at 10^4, and 四位 spells each group of up to four digits. Each helper inserts
 * a single 零 where a higher group leaves a gap.
 */
using System;

namespace Common
{
    /// <summary>
    /// 通用函数
    /// </summary>
    public static class CommFun
    {
        /// <summary>
        /// The digit characters are indexed by digit value 0–9, and 位 is indexed by the digit's
        /// position inside a four-digit group.
        /// </summary>
        private const string 数字 = "零壹贰叁肆伍陆柒捌玖";
        private static readonly string[] 位 = { "", "拾", "佰", "仟" };

        /// <summary>
        /// 金额的中文大写，如 1234.56 → 壹仟贰佰叁拾肆元伍角陆分（先四舍五入到分）。
        /// flag：调用方都传 false，不作区分。
        /// </summary>
        public static string ToChineseMoney(decimal amount, bool flag)
        {
            // Rounding first ensures the fraction has at most two digits, so 分数 stays within 0–99.
            amount = Math.Round(amount, 2, MidpointRounding.AwayFromZero);
            string sign = amount < 0 ? "负" : "";
            amount = Math.Abs(amount);
            decimal 整数 = Math.Floor(amount);
            // For example, 1234.56 gives 整数 1234 and 分数 56, which become 角 5 and 分 6.
            int 分数 = (int)((amount - 整数) * 100);
            int 角 = 分数 / 10;
            int 分 = 分数 % 10;

            // An amount that rounds to zero returns 零元整 with no sign.
            if (整数 == 0 && 分数 == 0)
            {
                return "零元整";
            }
            string s = "";
            if (整数 > 0)
            {
                s = 亿以上(整数) + "元";
            }
            if (分数 == 0)
            {
                return sign + s + "整";
            }
            if (角 > 0)
            {
                s += 数字[角] + "角";
            }
            else if (整数 > 0)
            {
                s += "零";
            }
            if (分 > 0)
            {
                s += 数字[分] + "分";
            }
            return sign + s;
        }

        private static string 亿以上(decimal n)
        {
            if (n < 100000000m)
            {
                return 万以上(n);
            }
            // For n of 10^16 or more, 高 recurses, so 亿 repeats.
            decimal 高 = Math.Floor(n / 100000000m);
            decimal 低 = n % 100000000m;
            string s = 亿以上(高) + "亿";
            if (低 == 0)
            {
                return s;
            }
            // A lower part below 10^7 has an empty thousand-万 digit and needs a 零. For example,
            // 100050000 gives 壹亿零伍万.
            return s + (低 < 10000000m ? "零" : "") + 万以上(低);
        }

        private static string 万以上(decimal n)
        {
            if (n < 10000m)
            {
                return 四位((int)n);
            }
            // Callers only pass n below 10^8, so both int casts fit.
            int 高 = (int)Math.Floor(n / 10000m);
            int 低 = (int)(n % 10000m);
            string s = 四位(高) + "万";
            if (低 == 0)
            {
                return s;
            }
            // For example, 10005 gives 壹万 plus 零伍.
            return s + (低 < 1000 ? "零" : "") + 四位(低);
        }

        /// <summary>0 &lt; n &lt; 10000，中间的连续零读一个“零”，末尾的零不读</summary>
        private static string 四位(int n)
        {
            string s = "";
            bool 有零 = false;
            for (int i = 3; i >= 0; i--)
            {
                // Math.Pow returns a double, but the powers 1 to 1000 are exact, so the cast to
                // int is safe.
                int d = n / (int)Math.Pow(10, i) % 10;
                if (d == 0)
                {
                    // A zero raises 有零 only after a non-zero digit has been written. Leading zeros
                    // are therefore dropped, and trailing zeros never print because no later digit
                    // flushes them. For example, 1005 gives 壹仟零伍, 1200 gives 壹仟贰佰, and 10 gives
                    // 壹拾.
                    有零 = s != "";
                    continue;
                }
                if (有零)
                {
                    s += "零";
                    有零 = false;
                }
                s += 数字[d] + 位[i];
            }
            return s;
        }
    }
}
