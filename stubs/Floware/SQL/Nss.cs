// Stands in for the maker's Floware library (not available); written from its callers.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Floware.Logging;

namespace Floware.SQL
{
    /// <summary>Marks a model class as a table: Table name and Key column (no Key: the table has no key).</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class NssModelAttribute : Attribute
    {
        public string Table { get; set; }
        public string Key { get; set; }
    }

    /// <summary>
    /// SQL over one open connection (SQLite). Every call holds a lock on this object, so DAOs can be
    /// called from several threads. Values are stored as: enum/bool/integers INTEGER, float/double REAL,
    /// string TEXT, DateTime TEXT "yyyy-MM-dd HH:mm:ss.fffffff" (local time, exact to the tick).
    /// </summary>
    public class Nss
    {
        public const string DATE_FORMAT = "yyyy-MM-dd HH:mm:ss.fffffff";
        static readonly Logger logger = Logger.GetLogger();
        DbTransaction tx;

        public DbConnection Connection { get; private set; }

        public Nss(DbConnection openConnection)
        {
            Connection = openConnection;
        }

        /// <summary>Rows of any query; columns go to public settable properties of the same name (any case).</summary>
        public List<T> ListT<T>(string sql) where T : new()
        {
            return Rows<T>(sql, null);
        }

        public void TableAdd(Type t)
        {
            var m = NssMap.Of(t);
            Exec(string.Format("CREATE TABLE IF NOT EXISTS [{0}] ({1})", m.Table, string.Join(", ",
                m.Columns.Select(c => string.Format("[{0}] {1}{2}", c.Name, SqlType(c.PropertyType), c == m.Key ? " PRIMARY KEY" : "")))));
        }

        /// <summary>Adds the model's columns that the table lacks.</summary>
        public void TableAlter(Type t)
        {
            var m = NssMap.Of(t);
            var have = ColumnsOf(m.Table);
            foreach (var c in m.Columns.Where(c => !have.Contains(c.Name)))
                Exec(string.Format("ALTER TABLE [{0}] ADD COLUMN [{1}] {2}", m.Table, c.Name, SqlType(c.PropertyType)));
        }

        /// <summary>Logs, for each model under ns, whether its table and columns are all there.</summary>
        public void TableChk(string ns)
        {
            foreach (var t in NssUtils.ListNssModel(ns))
            {
                var m = NssMap.Of(t);
                var have = ColumnsOf(m.Table);
                var miss = m.Columns.Where(c => !have.Contains(c.Name)).Select(c => c.Name).ToList();
                if (miss.Count == 0) logger.I("Table OK, {0}", m.Table);
                else logger.W("Table {0} lacks columns: {1}", m.Table, string.Join(",", miss));
            }
        }

        HashSet<string> ColumnsOf(string table)
        {
            var list = Rows<ColumnName>("SELECT name FROM pragma_table_info(@p0)", null, table);
            return new HashSet<string>(list.Select(x => x.Name), StringComparer.OrdinalIgnoreCase);
        }

        class ColumnName { public string Name { get; set; } }

        /// <summary>Runs one statement; args are bound as @p0, @p1, ...</summary>
        public int Exec(string sql, params object[] args)
        {
            lock (this)
            {
                using (var cmd = Cmd(sql, args))
                    return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>Runs act inside one transaction (all or nothing).</summary>
        public void Batch(Action act)
        {
            lock (this)
            {
                if (tx != null) { act(); return; }
                tx = Connection.BeginTransaction();
                try { act(); tx.Commit(); }
                catch { tx.Rollback(); throw; }
                finally { tx.Dispose(); tx = null; }
            }
        }

        /// <summary>Rows of a query as T; a column named __rid goes to rids instead (when given).</summary>
        public List<T> Rows<T>(string sql, List<long> rids, params object[] args) where T : new()
        {
            lock (this)
            {
                using (var cmd = Cmd(sql, args))
                using (var r = cmd.ExecuteReader())
                {
                    var props = new PropertyInfo[r.FieldCount];
                    int rid = -1;
                    for (int i = 0; i < r.FieldCount; i++)
                    {
                        if (r.GetName(i) == "__rid") rid = i;
                        else props[i] = typeof(T).GetProperties().FirstOrDefault(p => p.CanWrite && p.GetIndexParameters().Length == 0
                            && string.Equals(p.Name, r.GetName(i), StringComparison.OrdinalIgnoreCase));
                    }
                    var list = new List<T>();
                    while (r.Read())
                    {
                        var x = new T();
                        for (int i = 0; i < props.Length; i++)
                            if (props[i] != null) props[i].SetValue(x, To(r.GetValue(i), props[i].PropertyType));
                        if (rid >= 0 && rids != null) rids.Add(Convert.ToInt64(r.GetValue(rid)));
                        list.Add(x);
                    }
                    return list;
                }
            }
        }

        DbCommand Cmd(string sql, object[] args)
        {
            var cmd = Connection.CreateCommand();
            cmd.CommandText = sql;
            cmd.Transaction = tx;
            for (int i = 0; i < args.Length; i++)
            {
                var p = cmd.CreateParameter();
                p.ParameterName = "@p" + i;
                p.Value = ToDb(args[i]);
                cmd.Parameters.Add(p);
            }
            return cmd;
        }

        static string SqlType(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            if (t == typeof(float) || t == typeof(double) || t == typeof(decimal)) return "REAL";
            if (t.IsEnum || t == typeof(bool) || t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(byte)) return "INTEGER";
            return "TEXT";
        }

        /// <summary>A value as it is stored.</summary>
        public static object ToDb(object v)
        {
            if (v == null) return DBNull.Value;
            if (v is Enum) return Convert.ToInt64(v);
            if (v is bool) return (bool)v ? 1L : 0L;
            if (v is DateTime) return ((DateTime)v).ToString(DATE_FORMAT, CultureInfo.InvariantCulture);
            if (v is float || v is double || v is decimal) return Convert.ToDouble(v, CultureInfo.InvariantCulture);
            if (v is int || v is long || v is short || v is byte) return Convert.ToInt64(v);
            return v.ToString();
        }

        /// <summary>A stored (or any) value converted to type t; null or empty gives the default (strings keep "").</summary>
        public static object To(object v, Type t)
        {
            var u = Nullable.GetUnderlyingType(t);
            if (v == null || v is DBNull) return u != null || !t.IsValueType ? null : Activator.CreateInstance(t);
            if (t == typeof(string)) return Convert.ToString(v, CultureInfo.InvariantCulture);
            t = u ?? t;
            if (t.IsInstanceOfType(v)) return v;
            var s = v as string;
            if (s == null)
            {
                if (t.IsEnum) return Enum.ToObject(t, Convert.ToInt64(v));
                if (t == typeof(bool)) return Convert.ToDouble(v) != 0;
                return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
            }
            s = s.Trim();
            if (s.Length == 0) return Activator.CreateInstance(t);
            long n;
            if (t.IsEnum) return long.TryParse(s, out n) ? Enum.ToObject(t, n) : Enum.Parse(t, s, true);
            if (t == typeof(bool)) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
            if (t == typeof(DateTime))
            {
                DateTime d;
                return DateTime.TryParseExact(s, DATE_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out d)
                    ? d : DateTime.Parse(s, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal);
            }
            if (t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(byte))
                return Convert.ChangeType(double.Parse(s, CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture);
            return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Table, key and mapped columns (public non-virtual get/set properties) of a model type.</summary>
    class NssMap
    {
        static readonly Dictionary<Type, NssMap> cache = new Dictionary<Type, NssMap>();
        public string Table;
        public PropertyInfo Key;
        public List<PropertyInfo> Columns;

        public static NssMap Of(Type t)
        {
            lock (cache)
            {
                NssMap m;
                if (cache.TryGetValue(t, out m)) return m;
                var a = (NssModelAttribute)t.GetCustomAttribute(typeof(NssModelAttribute));
                m = new NssMap { Table = a.Table };
                m.Columns = t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.GetGetMethod() != null && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0
                        && !(p.GetGetMethod().IsVirtual && !p.GetGetMethod().IsFinal)).ToList();
                m.Key = m.Columns.FirstOrDefault(p => p.Name == a.Key);
                return cache[t] = m;
            }
        }
    }

    public static class NssUtils
    {
        /// <summary>The [NssModel] types of the loaded assemblies whose namespace starts with ns.</summary>
        public static List<Type> ListNssModel(string ns)
        {
            return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a =>
            {
                try { return a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); }
            }).Where(t => t.Namespace != null && t.Namespace.StartsWith(ns) && t.IsDefined(typeof(NssModelAttribute), false)).ToList();
        }
    }
}
