using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Frame.Database.base_db;

namespace Parameters
{
    /// <summary>A set of rows: os_X holds o_X[] objs.</summary>
    public class os_Base<T>
    {
        public T[] objs;
    }

    /// <summary>
    /// Fills row objects from DataRows by property name. Names match without regard to case, since
    /// PostgreSQL folds the ASCII letters of unquoted names (颜色ID comes back as 颜色id).
    /// DBNull gives 0, "" or DateTime.MinValue.
    /// </summary>
    internal static class RowMapper
    {
        private static readonly Dictionary<Type, PropertyInfo[]> _props = new Dictionary<Type, PropertyInfo[]>();

        /// <summary>The public read/write properties of a row class, in declaration order.</summary>
        public static PropertyInfo[] Props(Type t)
        {
            lock (_props)
            {
                PropertyInfo[] ps;
                if (!_props.TryGetValue(t, out ps))
                {
                    ps = t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                          .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
                          .OrderBy(p => p.MetadataToken).ToArray();
                    _props[t] = ps;
                }
                return ps;
            }
        }

        public static void Fill(object o, DataRow row)
        {
            DataColumnCollection cols = row.Table.Columns;
            foreach (PropertyInfo p in Props(o.GetType()))
            {
                for (int i = 0; i < cols.Count; i++)
                {
                    if (string.Equals(cols[i].ColumnName, p.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        p.SetValue(o, To(row[i], p.PropertyType), null);
                        break;
                    }
                }
            }
        }

        public static T[] MapAll<T>(DataTable table) where T : new()
        {
            T[] objs = new T[table.Rows.Count];
            for (int i = 0; i < objs.Length; i++)
            {
                objs[i] = new T();
                Fill(objs[i], table.Rows[i]);
            }
            return objs;
        }

        private static object To(object v, Type t)
        {
            if (v == null || v is DBNull)
            {
                if (t == typeof(string)) return "";
                return t.IsValueType ? Activator.CreateInstance(t) : null;
            }
            if (t == typeof(string)) return Convert.ToString(v, CultureInfo.InvariantCulture);
            if (t == typeof(DateTime) && v is TimeSpan) return DateTime.MinValue + (TimeSpan)v;
            return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Runs new SQL with its values as parameters (@p0, @p1, ...).</summary>
    internal static class Sql
    {
        /// <summary>An ID passed as text; 0 (no row has it) when it is not a number.</summary>
        public static int Id(string id)
        {
            int i;
            int.TryParse((id ?? "").Trim(), out i);
            return i;
        }

        /// <summary>The DataSet, or null when the statement fails or gives no row.</summary>
        public static DataSet Set(string sql, params object[] args)
        {
            DataSet ds = dbFunction.GetDataSet(sql, args);
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) return null;
            return ds;
        }

        public static decimal Dec(string sql, params object[] args)
        {
            object v = dbFunction.ExecuteScalar(sql, args);
            return (v == null || v is DBNull) ? 0m : Convert.ToDecimal(v, CultureInfo.InvariantCulture);
        }

        public static int Int(string sql, params object[] args)
        {
            object v = dbFunction.ExecuteScalar(sql, args);
            return (v == null || v is DBNull) ? 0 : Convert.ToInt32(v, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// One table of row class T: select by key or by a given condition, insert returning the
    /// generated key, update of all or the listed columns, delete. New values go as parameters;
    /// given conditions go into the WHERE as they are.
    /// </summary>
    internal sealed class Table<T> where T : new()
    {
        public readonly string Name;
        public readonly string Key;
        private readonly PropertyInfo _key;

        public Table(string name, string key)
        {
            Name = name;
            Key = key;
            _key = Prop(key);
        }

        /// <summary>The columns other than the key.</summary>
        public PropertyInfo[] Columns
        {
            get { return RowMapper.Props(typeof(T)).Where(p => p != _key).ToArray(); }
        }

        public string SelectSql(string cond)
        {
            return "select * from " + Name + " where " + cond;
        }

        public T[] All(string sql, params object[] args)
        {
            DataSet ds = Sql.Set(sql, args);
            return ds == null ? null : RowMapper.MapAll<T>(ds.Tables[0]);
        }

        public T First(string sql, params object[] args)
        {
            T[] objs = All(sql, args);
            return objs == null ? default(T) : objs[0];
        }

        /// <summary>The rows as the set class, null when there is none.</summary>
        public TOs Many<TOs>(string sql, params object[] args) where TOs : os_Base<T>, new()
        {
            T[] objs = All(sql, args);
            return objs == null ? null : new TOs { objs = objs };
        }

        public T ById(string id)
        {
            return First("select * from " + Name + " where " + Key + " = @p0", KeyValue(id));
        }

        public T ByCond(string cond)
        {
            return First(SelectSql(cond));
        }

        public TOs ByCond<TOs>(string cond) where TOs : os_Base<T>, new()
        {
            return Many<TOs>(SelectSql(cond));
        }

        public TOs QueryAll<TOs>() where TOs : os_Base<T>, new()
        {
            return Many<TOs>("select * from " + Name + " order by " + Key);
        }

        /// <summary>The table's rows matching a given condition as a DataSet, null when none.</summary>
        public DataSet Set(string cond)
        {
            return Sql.Set(SelectSql(cond));
        }

        /// <summary>Inserts every column but the generated key and gives the new key.</summary>
        public bool Add(T o, ref int newID)
        {
            try
            {
                PropertyInfo[] cols = Columns;
                string sql = "insert into " + Name + " (" + string.Join(", ", cols.Select(p => p.Name)) + ") values ("
                    + string.Join(", ", cols.Select((p, i) => "@p" + i)) + ") returning " + Key;
                newID = Convert.ToInt32(dbFunction.ExecuteScalar(sql, Values(o, cols)), CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Writes every column, or only those of the comma list, of the row with o's key.</summary>
        public bool Modify(T o, string fields = null)
        {
            try
            {
                PropertyInfo[] cols = fields == null ? Columns
                    : fields.Split(',').Select(f => f.Trim()).Where(f => f != "").Select(Prop).ToArray();
                if (cols.Length == 0) return false;
                List<object> args = Values(o, cols).ToList();
                args.Add(_key.GetValue(o, null));
                string sql = "update " + Name + " set " + string.Join(", ", cols.Select((p, i) => p.Name + " = @p" + i))
                    + " where " + Key + " = @p" + cols.Length;
                return dbFunction.ExecuteSql(sql, args.ToArray()) > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Deletes the row with this key; false when there is none.</summary>
        public bool Delete(string id)
        {
            try
            {
                return dbFunction.ExecuteSql("delete from " + Name + " where " + Key + " = @p0", KeyValue(id)) > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Deletes the matching rows (none is fine).</summary>
        public bool DeleteWhere(string where, params object[] args)
        {
            try
            {
                dbFunction.ExecuteSql("delete from " + Name + " where " + where, args);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private object KeyValue(string id)
        {
            if (_key.PropertyType == typeof(int)) return Sql.Id(id);
            return id ?? "";
        }

        private static object[] Values(T o, PropertyInfo[] cols)
        {
            return cols.Select(p => p.GetValue(o, null) ?? DBNull.Value).ToArray();
        }

        private static PropertyInfo Prop(string name)
        {
            PropertyInfo p = RowMapper.Props(typeof(T))
                .FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
            if (p == null) throw new ArgumentException(typeof(T).Name + " has no column " + name);
            return p;
        }
    }
}
