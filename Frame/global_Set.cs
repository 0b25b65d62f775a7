using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace Frame
{
    /// <summary>发布版本</summary>
    public enum enum_发布版本
    {
        标准版,
        简版,
        督导版
    }

    /// <summary>
    /// 全局设置. The fields load from Settings.ini beside the program (lines name=value, the names
    /// are the field names) the first time global_Set is used; SaveAll_LocalSetting writes them back.
    /// </summary>
    public static class global_Set
    {
        /// <summary>程序所在文件夹, ends with a separator. Not read from or written to the file.</summary>
        public static string AppStartPath = WithSeparator(AppDomain.CurrentDomain.BaseDirectory);

        // Database connection (PostgreSQL).
        public static string DbHost = "127.0.0.1";
        public static string DbPort = "";
        public static string DbName = "retail";
        public static string DbUser = "postgres";
        public static string DbPassword = "";

        public static int iShopID = 1;
        public static enum_发布版本 sVer_发布版本 = enum_发布版本.标准版;
        /// <summary>Folder of the report templates, ends with a separator.</summary>
        public static string ReportPath = DefaultReportPath();
        public static string sReportStyle = "A4纸";
        public static int sReportType = 0;
        public static string sReportFootnote1 = "";
        public static string printCompanyName = "";
        public static bool IsHave_表格工具使用权 = false;
        /// <summary>"折扣计算" or another plan (发货类型指定售价).</summary>
        public static string str_售价方案 = "折扣计算";
        /// <summary>"取最低折扣" or "折上折".</summary>
        public static string str_折扣规则 = "取最低折扣";
        public static bool Allow产生负库存 = false;
        /// <summary>Decimals of a sale price (CommonBiz.Deal_售价按规则四舍五入).</summary>
        public static int 售价小数位数 = 2;
        public static string reg_code = "";
        /// <summary>How the registration check passed ("dog", "code", ...); set at run time, not kept in the file.</summary>
        public static string reg_type = "";

        private const string FileName = "Settings.ini";

        static global_Set()
        {
            string file = AppStartPath + FileName;
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
            {
                int eq = line.IndexOf('=');
                if (eq < 1) continue;
                FieldInfo f = SettingField(line.Substring(0, eq).Trim());
                if (f == null) continue;
                try
                {
                    string value = line.Substring(eq + 1).Trim();
                    f.SetValue(null, f.FieldType.IsEnum
                        ? Enum.Parse(f.FieldType, value)
                        : Convert.ChangeType(value, f.FieldType, CultureInfo.InvariantCulture));
                }
                catch
                {
                    // A value that does not convert leaves the default.
                }
            }
        }

        /// <summary>Writes every setting to Settings.ini (ReportPath only when it is not the default).</summary>
        public static void SaveAll_LocalSetting()
        {
            StringBuilder sb = new StringBuilder();
            foreach (FieldInfo f in typeof(global_Set).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (SettingField(f.Name) == null) continue;
                object v = f.GetValue(null);
                if (f.Name == "ReportPath" && (string)v == DefaultReportPath()) continue;
                sb.Append(f.Name).Append('=').Append(Convert.ToString(v, CultureInfo.InvariantCulture)).Append("\r\n");
            }
            File.WriteAllText(AppStartPath + FileName, sb.ToString(), new UTF8Encoding(false));
        }

        private static FieldInfo SettingField(string name)
        {
            if (name == "AppStartPath" || name == "reg_type") return null;
            FieldInfo f = typeof(global_Set).GetField(name, BindingFlags.Public | BindingFlags.Static);
            return (f == null || f.IsLiteral || f.IsInitOnly) ? null : f;
        }

        private static string DefaultReportPath()
        {
            return AppStartPath + "Reports" + Path.DirectorySeparatorChar;
        }

        private static string WithSeparator(string path)
        {
            if (path.EndsWith("\\") || path.EndsWith("/")) return path;
            return path + Path.DirectorySeparatorChar;
        }
    }
}
