/*
 * Tests of the Frame library, run against the test database and WinForms. It checks how dbFunction
 * rewrites #date# literals and "top n" for PostgreSQL, how it binds @pN values, what types it
 * gives back, how it returns null when a query fails, and how it begins, rolls back and commits a
 * transaction. It also feeds keys to TextNumBox through the Probe subclass and checks DataType's
 * defaults. The database tests go through the static dbFunction, directly or via Db, so an open
 * transaction is shared state that a failing test must not leave behind.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Frame;
using Frame.Database.base_db;
using Xunit;

namespace Common.Tests
{
    public class FrameTests
    {
        [Fact]
        public void Sql_is_turned_into_PostgreSQL_date_literals_and_top_n()
        {
            // Biz_销售.Check_限量是否超出 and MagicQuery.getWhere build #-dates.
            Assert.Equal(" and 日期>='2024-01-01'  and 促销ID =3",
                dbFunction.ToPgSql(" and 日期>=#2024-01-01#  and 促销ID =3"));
            // The date text is copied as it stands, unpadded "2024-1-5 10:20:30" and slashes
            // included; only the # marks become quotes.
            Assert.Equal("( 日期 >= '2024-1-5 10:20:30' and 日期 < '2024/02/01' )",
                dbFunction.ToPgSql("( 日期 >= #2024-1-5 10:20:30# and 日期 < #2024/02/01# )"));
            // Inside quoted text nothing changes.
            Assert.Equal("select 1 where 备注 like '%#2024-01-01#%' or 备注='it''s #2024-01-01#'",
                dbFunction.ToPgSql("select 1 where 备注 like '%#2024-01-01#%' or 备注='it''s #2024-01-01#'"));

            // The size-across reports: leading whitespace, "select  top 10", trailing order by.
            Assert.Equal("\r\nselect  品名,款号\nfrom t\nwhere 1=1\norder by 品名\nlimit 10",
                dbFunction.ToPgSql("\r\nselect  top 10 品名,款号\nfrom t\nwhere 1=1\norder by 品名"));
            // With no "top n" the text comes back unchanged, and no limit is added even though
            // there is an order by.
            Assert.Equal("\r\nselect   品名 from t order by 品名", dbFunction.ToPgSql("\r\nselect   品名 from t order by 品名"));

            // GetDataSet applies the same rewrite before running the query: "top 2" becomes "limit
            // 2" after "order by g desc", so 5 and 4 of 1..5 come back, and #2000-01-01# becomes a
            // quoted literal compared with now().
            DataTable t = Db.Table("select top 2 g from generate_series(1,5) g where now() > #2000-01-01# order by g desc");
            Assert.Equal(new[] { 5, 4 }, new[] { Convert.ToInt32(t.Rows[0][0]), Convert.ToInt32(t.Rows[1][0]) });
        }

        [Fact]
        public void GetDataSet_reads_a_quoted_time_of_day_as_SQL_Server_does_and_gives_counts_as_int()
        {
            // MagicQuery quotes a T / HH:mm:ss column's value as '12:00:00'; a [HAVING] count(*) must be int for Frm_添加条件.
            DataTable t = dbFunction.GetDataSet("select count(*) as n, min(时间) as first from (values (timestamp '1900-01-01 09:00:00'),"
                + " ('1900-01-01 12:30:00'), ('1900-01-01 15:00:00')) v(时间) where 时间 > '12:00:00'").Tables[0];
            // count(*) is bigint in PostgreSQL, so GetDataSet must narrow it to int; ExecuteScalar
            // does not, as the 0L and 2L checks in the transaction test show.
            Assert.Equal(typeof(int), t.Columns["n"].DataType);
            // Of 09:00, 12:30 and 15:00 on 1900-01-01, only the last two pass, so n is 2. This
            // holds only if the bare '12:00:00' compares as a time on that same day.
            Assert.Equal(2, t.Rows[0]["n"]);
            Assert.Equal(new DateTime(1900, 1, 1, 12, 30, 0), t.Rows[0]["first"]);
        }

        [Fact]
        public void Values_bind_as_parameters_and_a_failing_query_gives_null()
        {
            // Arguments bind in order as @p0, @p1 and so on; the ::int casts make 40 + 2 = 42.
            Assert.Equal(42, Convert.ToInt32(dbFunction.ExecuteScalar("select @p0::int + @p1::int", 40, 2)));
            // The quote in a'b arrives as a parameter value, not as spliced SQL text, so it comes
            // back unchanged.
            Assert.Equal("a'b", dbFunction.GetDataSet("select @p0::text as s", "a'b").Tables[0].Rows[0]["s"]);
            // A query that yields no row gives null from ExecuteScalar.
            Assert.Null(dbFunction.ExecuteScalar("select 1 where false"));
            // A query error is not thrown; GetDataSet returns null instead.
            Assert.Null(dbFunction.GetDataSet("select * from frame_no_such_table"));
        }

        [Fact]
        public void RollBack_undoes_the_transaction_and_Commit_keeps_it()
        {
            // Dropping first lets create succeed even if an earlier aborted run left the table
            // behind.
            Db.Exec("drop table if exists frame_tx_test");
            Db.Exec("create table frame_tx_test (id serial primary key, name varchar(20))");
            try
            {
                dbFunction.BeginTransaction();
                Db.Exec("insert into frame_tx_test (name) values (@p0)", "x");
                // RollBack takes the exception behind it. The count of 0 proves the insert inside
                // the transaction was undone.
                dbFunction.RollBack(new Exception("test rollback"));
                Assert.Equal(0L, dbFunction.ExecuteScalar("select count(*) from frame_tx_test"));

                dbFunction.BeginTransaction();
                int id = Db.Id("insert into frame_tx_test (name) values (@p0) returning id", "a");
                // A failing query inside the transaction gives null and leaves the transaction usable.
                Assert.Null(dbFunction.GetDataSet("select * from frame_no_such_table"));
                // This insert, and the read-back that follows, only work if the failed query above
                // left the transaction usable.
                Db.Exec("insert into frame_tx_test (name) values (@p0)", "b");
                Assert.Equal("a", Db.Table("select name from frame_tx_test where id=@p0", id).Rows[0][0]);
                dbFunction.Commit();
                // Both 'a' and 'b' survive the commit, so the count is 2.
                Assert.Equal(2L, dbFunction.ExecuteScalar("select count(*) from frame_tx_test"));
            }
            catch (Exception ex)
            {
                dbFunction.RollBack(ex);   // leave no transaction open for the other tests
                throw;
            }
            finally
            {
                // The table is dropped whether the test passed or failed.
                Db.Exec("drop table if exists frame_tx_test");
            }
        }

        /// <summary>
        /// Subclassing gives the test access to the protected OnKeyPress, so the control's own key
        /// filter can be driven without a window.
        /// </summary>
        private class Probe : TextNumBox
        {
            /// <summary>Types c at the caret (replacing the selection) the way a key press does; true when accepted.</summary>
            /// <remarks>A control key is only offered, not applied.</remarks>
            public bool Type(char c)
            {
                KeyPressEventArgs e = new KeyPressEventArgs(c);
                OnKeyPress(e);
                // Handled set by the filter means the key was refused, and nothing is inserted.
                if (e.Handled) return false;
                if (char.IsControl(c)) return true;
                int at = SelectionStart;
                // KeyChar is inserted rather than c, because the filter may replace the character;
                // the full-width digit check relies on this. The selection is replaced, then the
                // caret moves past the new character.
                Text = Text.Remove(at, SelectionLength).Insert(at, e.KeyChar.ToString());
                SelectionStart = at + 1;
                return true;
            }
        }

        [Fact]
        public void TextNumBox_decimal_input_takes_one_point_a_leading_minus_and_DecimalPlaces_decimals()
        {
            // Two decimals with a minus allowed: "-12.34" is the longest value this box takes.
            Probe box = new Probe { InputType = TextNumBox.enumInputType.Decimal, DecimalPlaces = 2, AllowNegative = true };
            foreach (char c in "-12.34") Assert.True(box.Type(c));
            // A third decimal is refused because DecimalPlaces is 2.
            Assert.False(box.Type('5'));      // third decimal
            Assert.False(box.Type('.'));      // second point
            Assert.False(box.Type('a'));
            // Backspace is accepted, but Type does not apply control keys, so the text stays
            // "-12.34", as checked below.
            Assert.True(box.Type('\b'));      // control keys pass
            box.SelectionStart = 0;
            // A second minus is refused even at the front.
            Assert.False(box.Type('-'));      // minus only once, in front
            Assert.Equal("-12.34", box.Text);

            // With no negatives and DecimalPlaces 0, both the minus and the point are refused.
            Probe positive = new Probe { InputType = TextNumBox.enumInputType.数值, DecimalPlaces = 0, AllowNegative = false };
            Assert.False(positive.Type('-'));
            Assert.True(positive.Type('7'));
            Assert.False(positive.Type('.'));  // no decimals allowed

            // 不限 turns the number filter off, so letters, points and repeated minus signs all
            // pass.
            Probe text = new Probe { InputType = TextNumBox.enumInputType.不限 };
            foreach (char c in "a-.-x") Assert.True(text.Type(c));
        }

        [Fact]
        public void TextNumBox_lower_cases_and_turns_full_width_half_width()
        {
            Probe lower = new Probe { Input_字符输入控制 = TextNumBox.enum_字符输入控制.小写字母 };
            lower.Type('A');
            Assert.Equal("a", lower.Text);
            // Lower-casing also applies when Text is assigned, not only when a key is pressed.
            lower.Text = "AbC-12";                       // pasted or assigned text too
            Assert.Equal("abc-12", lower.Text);

            Probe half = new Probe { Input_字符输入控制 = TextNumBox.enum_字符输入控制.全角转半角 };
            // Full-width letters, digits, point and the ideographic space all become their ASCII
            // forms.
            half.Text = "ＡＢ１２．５　ｘ";
            Assert.Equal("AB12.5 x", half.Text);

            // A full-width digit typed into a number box counts as the digit.
            Probe num = new Probe { InputType = TextNumBox.enumInputType.Decimal, Input_字符输入控制 = TextNumBox.enum_字符输入控制.全角转半角 };
            // The full-width digit is converted before the decimal check, so it is accepted and
            // stored as "3".
            Assert.True(num.Type('３'));
            Assert.Equal("3", num.Text);

            // With 不限, full-width text is left as it is.
            Probe none = new Probe { Input_字符输入控制 = TextNumBox.enum_字符输入控制.不限 };
            none.Text = "ＡB";
            Assert.Equal("ＡB", none.Text);
        }

        [Fact]
        public void DataType_gives_zero_or_MinValue_for_null_DBNull_and_empty()
        {
            // Each converter returns 0 or DateTime.MinValue for null, "" and DBNull instead of
            // throwing; other values convert normally.
            Assert.Equal(0, DataType.strToInt(null));
            Assert.Equal(0, DataType.strToInt(""));
            Assert.Equal(12, DataType.strToInt("12"));
            Assert.Equal(0m, DataType.strToDecimal(null));
            Assert.Equal(0m, DataType.strToDecimal(""));
            Assert.Equal(1.5m, DataType.strToDecimal("1.5"));
            Assert.Equal(DateTime.MinValue, DataType.ToDateTime(null));
            Assert.Equal(DateTime.MinValue, DataType.ToDateTime(""));
            Assert.Equal(new DateTime(2024, 1, 2), DataType.ToDateTime("2024-01-02"));
            Assert.Equal(0, DataType.int_from_obj(null));
            Assert.Equal(0, DataType.int_from_obj(DBNull.Value));
            Assert.Equal(0, DataType.int_from_obj(""));
            // A negative int passes through int_from_obj unchanged.
            Assert.Equal(-65536, DataType.int_from_obj(-65536));
            Assert.Equal(0m, DataType.decimal_from_obj(null));
            Assert.Equal(0m, DataType.decimal_from_obj(DBNull.Value));
            Assert.Equal(0m, DataType.decimal_from_obj(""));
            Assert.Equal(2.25m, DataType.decimal_from_obj("2.25"));
            // A boxed long converts to decimal 3.
            Assert.Equal(3m, DataType.decimal_from_obj(3L));
        }
    }
}
