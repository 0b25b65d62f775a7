using System;
using System.Data;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;

namespace Frame.Database.base_db
{
    /// <summary>
    /// Runs SQL on the PostgreSQL database named in global_Set (DbHost, DbPort, DbName, DbUser,
    /// DbPassword). Values are bound as @p0, @p1, ... in the order given. Between BeginTransaction
    /// and Commit/RollBack every statement runs in the one open transaction.
    /// </summary>
    public static class dbFunction
    {
        private static NpgsqlConnection _conn;
        private static NpgsqlTransaction _tran;

        private static readonly Regex DateLiteral = new Regex(
            @"#\s*([0-9]{4}[-/.][0-9]{1,2}[-/.][0-9]{1,2}(?:[ T]+[0-9]{1,2}:[0-9]{1,2}(?::[0-9]{1,2}(?:\.[0-9]+)?)?)?)\s*#");
        private static readonly Regex TimeLiteral = new Regex(@"^'([0-9]{1,2}:[0-9]{2}:[0-9]{2})'$");
        private static readonly Regex LeadingTop = new Regex(@"^(\s*select\s+)top\s+([0-9]+)\s+", RegexOptions.IgnoreCase);

        private static string ConnectionString
        {
            get
            {
                NpgsqlConnectionStringBuilder b = new NpgsqlConnectionStringBuilder();
                b.Host = global_Set.DbHost;
                if (!string.IsNullOrEmpty(global_Set.DbPort)) b.Port = int.Parse(global_Set.DbPort, CultureInfo.InvariantCulture);
                b.Database = global_Set.DbName;
                b.Username = global_Set.DbUser;
                if (!string.IsNullOrEmpty(global_Set.DbPassword)) b.Password = global_Set.DbPassword;
                return b.ConnectionString;
            }
        }

        /// <summary>
        /// The statement as PostgreSQL takes it: Access-style date literals #2024-01-01# (with an
        /// optional time) outside quoted text become '2024-01-01', a quoted time of day '12:00:00'
        /// becomes '1900-01-01 12:00:00' as SQL Server reads it, and a leading "select top N"
        /// becomes the select with a trailing "limit N". Nothing else changes.
        /// </summary>
        public static string ToPgSql(string sql)
        {
            if (string.IsNullOrEmpty(sql)) return sql;
            StringBuilder sb = new StringBuilder(sql.Length);
            int i = 0;
            while (i < sql.Length)
            {
                int q = sql.IndexOf('\'', i);
                if (q < 0) q = sql.Length;
                sb.Append(DateLiteral.Replace(sql.Substring(i, q - i), "'$1'"));
                if (q == sql.Length) break;
                // Copy the quoted text as it is; '' inside it is a quote.
                int end = q + 1;
                while (end < sql.Length)
                {
                    if (sql[end] == '\'')
                    {
                        if (end + 1 < sql.Length && sql[end + 1] == '\'') { end += 2; continue; }
                        end++;
                        break;
                    }
                    end++;
                }
                sb.Append(TimeLiteral.Replace(sql.Substring(q, end - q), "'1900-01-01 $1'"));
                i = end;
            }
            string s = sb.ToString();

            Match m = LeadingTop.Match(s);
            if (m.Success)
            {
                s = m.Groups[1].Value + s.Substring(m.Length).TrimEnd(' ', '\t', '\r', '\n', ';') + "\nlimit " + m.Groups[2].Value;
            }
            return s;
        }

        /// <summary>
        /// The result of the query, or null when the statement fails (it is then logged). Bigint
        /// columns (count(*), sums of int) come back as int, as SQL Server gives them.
        /// </summary>
        public static DataSet GetDataSet(string sql, params object[] args)
        {
            // Inside a transaction a failed statement would abort the whole transaction in
            // PostgreSQL, so the query runs under a savepoint and a failure only undoes that.
            bool savepoint = false;
            try
            {
                if (_tran != null)
                {
                    _tran.Save("getdataset");
                    savepoint = true;
                }
                DataSet ds = Run(sql, args, cmd =>
                {
                    DataSet d = new DataSet();
                    using (NpgsqlDataAdapter da = new NpgsqlDataAdapter(cmd))
                    {
                        da.Fill(d);
                    }
                    foreach (DataTable t in d.Tables) BigintToInt(t);
                    return d;
                });
                if (savepoint) _tran.Release("getdataset");
                return ds;
            }
            catch (Exception ex)
            {
                if (savepoint)
                {
                    try { _tran.Rollback("getdataset"); } catch { }
                }
                SaveLog.Write_App("GetDataSet: " + ex.Message + "\r\n" + sql, true);
                return null;
            }
        }

        /// <summary>Runs the statement and gives the rows affected; throws when it fails.</summary>
        public static int ExecuteSql(string sql, params object[] args)
        {
            return Run(sql, args, cmd => cmd.ExecuteNonQuery());
        }

        /// <summary>First column of the first row; null when there is no row or the value is NULL. Throws when it fails.</summary>
        public static object ExecuteScalar(string sql, params object[] args)
        {
            object o = Run(sql, args, cmd => cmd.ExecuteScalar());
            return o is DBNull ? null : o;
        }

        /// <summary>Opens the connection and transaction that the statements up to Commit/RollBack run in.</summary>
        public static void BeginTransaction()
        {
            try
            {
                _conn = new NpgsqlConnection(ConnectionString);
                _conn.Open();
                _tran = _conn.BeginTransaction();
            }
            catch
            {
                Close();
                throw;
            }
        }

        /// <summary>Commits and closes the connection.</summary>
        public static void Commit()
        {
            if (_tran == null) return;
            try
            {
                _tran.Commit();
            }
            finally
            {
                Close();
            }
        }

        /// <summary>Undoes the whole transaction, closes the connection and logs ex.</summary>
        public static void RollBack(Exception ex)
        {
            try
            {
                if (_tran != null) _tran.Rollback();
            }
            catch
            {
            }
            finally
            {
                Close();
            }
            SaveLog.Write_App("RollBack: " + (ex == null ? "" : ex.ToString()), true);
        }

        /// <summary>Replaces each bigint column of t by an int column of the same name and place.</summary>
        private static void BigintToInt(DataTable t)
        {
            for (int k = 0; k < t.Columns.Count; k++)
            {
                DataColumn c = t.Columns[k];
                if (c.DataType != typeof(long)) continue;
                DataColumn n = t.Columns.Add(c.ColumnName + "\u0001", typeof(int));
                foreach (DataRow r in t.Rows) r[n] = r[c] is DBNull ? (object)DBNull.Value : Convert.ToInt32(r[c]);
                t.Columns.Remove(c);
                n.ColumnName = c.ColumnName;
                n.SetOrdinal(k);
            }
            t.AcceptChanges();
        }

        private static void Close()
        {
            if (_tran != null) { _tran.Dispose(); _tran = null; }
            if (_conn != null) { _conn.Dispose(); _conn = null; }
        }

        private static T Run<T>(string sql, object[] args, Func<NpgsqlCommand, T> body)
        {
            if (_tran != null) return Execute(_conn, sql, args, body);
            using (NpgsqlConnection conn = new NpgsqlConnection(ConnectionString))
            {
                conn.Open();
                return Execute(conn, sql, args, body);
            }
        }

        private static T Execute<T>(NpgsqlConnection conn, string sql, object[] args, Func<NpgsqlCommand, T> body)
        {
            using (NpgsqlCommand cmd = new NpgsqlCommand(ToPgSql(sql), conn, _tran))
            {
                if (args != null)
                {
                    for (int i = 0; i < args.Length; i++)
                    {
                        cmd.Parameters.AddWithValue("p" + i, args[i] ?? DBNull.Value);
                    }
                }
                return body(cmd);
            }
        }
    }
}
