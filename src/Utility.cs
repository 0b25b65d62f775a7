/*
 * Copies a DataTable into a report's detail recordset with one Append and Post per row, setting
 * each report field that matches a column. Fields with no matching column keep what Append left.
 */
using System;
using System.Data;

namespace Common
{
    /// <summary>
    /// 报表辅助方法
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// 把 table 的每一行作为一条明细记录填入报表：字段按名称（不分大小写）取同名列的值。
        /// </summary>
        public static void FillRecordToReport(grproLib.GridppReport report, DataTable table)
        {
            // 模板没有明细列时无处可填
            if (report.DetailGrid == null || table == null)
            {
                return;
            }
            grproLib.IGRRecordset rs = report.DetailGrid.Recordset;
            foreach (DataRow row in table.Rows)
            {
                rs.Append();
                foreach (grproLib.IGRField field in rs.Fields)
                {
                    // DataColumnCollection 按名称查找时不分大小写
                    if (table.Columns.Contains(field.Name))
                    {
                        object value = row[field.Name];
                        // DBNull becomes null so the report gets an empty field rather than a
                        // DBNull object.
                        field.Value = (value == DBNull.Value) ? null : value;
                    }
                }
                rs.Post();
            }
        }
    }
}
