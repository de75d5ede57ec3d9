// Stands in for the maker's Floware library (not available); written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Floware.Logging;

namespace Floware.SQL
{
    /// <summary>
    /// Table access for one [NssModel] type; Nss must be set before use. Filters run in memory over the
    /// loaded rows; a row on which a filter throws (e.g. a null column) does not match. A "set" is an
    /// expression like x => x.A == a &amp;&amp; x.B == b: each == names a column and the value to write.
    /// </summary>
    public class NssTemplate<T> where T : new()
    {
        protected Logger logger = Logger.GetLogger();
        readonly NssMap map = NssMap.Of(typeof(T));

        public Nss Nss { get; set; }

        /// <summary>Makes sure the table exists.</summary>
        public virtual void AfterPropertiesSet()
        {
            Nss.TableAdd(typeof(T));
        }

        public List<T> All { get { return Load(null, null); } }

        public T this[object key] { get { return GetK(key); } }

        /// <summary>The row with this key, or null.</summary>
        protected virtual T GetK(object key)
        {
            return Nss.Rows<T>(Sql("SELECT * FROM [{0}] WHERE [{1}] = @p0"), null, KeyOf(key)).FirstOrDefault();
        }

        public List<T> ListN(Expression<Func<T, bool>> filter) { return Load(filter, null); }

        public T GetN(Expression<Func<T, bool>> filter) { return ListN(filter).FirstOrDefault(); }

        public bool HasN(Expression<Func<T, bool>> filter) { return ListN(filter).Count > 0; }

        public bool HasK(object key)
        {
            return Nss.Rows<T>(Sql("SELECT * FROM [{0}] WHERE [{1}] = @p0"), null, KeyOf(key)).Count > 0;
        }

        public void AddN(T item) { AddN(new List<T> { item }); }

        public void AddN(List<T> items)
        {
            var sql = string.Format("INSERT INTO [{0}] ({1}) VALUES ({2})", map.Table,
                string.Join(", ", map.Columns.Select(c => "[" + c.Name + "]")), string.Join(", ", map.Columns.Select((c, i) => "@p" + i)));
            Nss.Batch(() => items.ForEach(x => Nss.Exec(sql, map.Columns.Select(c => c.GetValue(x)).ToArray())));
        }

        /// <summary>Writes every column of item to the row with its key.</summary>
        public void ChgN(T item)
        {
            Update(map.Columns.Select(c => new KeyValuePair<PropertyInfo, object>(c, c.GetValue(item))).ToList(),
                "[" + map.Key.Name + "] = @p{0}", map.Key.GetValue(item));
        }

        /// <summary>Writes set to the rows matching filter (null: all rows).</summary>
        public void ChgN(Expression<Func<T, bool>> filter, Expression<Func<T, bool>> set)
        {
            var sets = Sets(set);
            Nss.Batch(() =>
            {
                var rids = new List<long>();
                Load(filter, rids);
                rids.ForEach(r => Update(sets, "rowid = @p{0}", r));
            });
        }

        public void ChgK(object key, Expression<Func<T, bool>> set)
        {
            Update(Sets(set), "[" + map.Key.Name + "] = @p{0}", KeyOf(key));
        }

        /// <summary>Loads the row with this key, lets act change it and writes it back.</summary>
        public void ChgK(object key, Action<T> act)
        {
            Nss.Batch(() =>
            {
                var row = Nss.Rows<T>(Sql("SELECT * FROM [{0}] WHERE [{1}] = @p0"), null, KeyOf(key)).FirstOrDefault();
                if (row == null) return;
                act(row);
                ChgN(row);
            });
        }

        /// <summary>Writes set to every row.</summary>
        public void ChgA(Expression<Func<T, bool>> set)
        {
            Update(Sets(set), null);
        }

        /// <summary>Deletes the rows matching filter (null: all rows).</summary>
        public void DelN(Expression<Func<T, bool>> filter)
        {
            if (filter == null)
            {
                Nss.Exec("DELETE FROM [" + map.Table + "]");
                return;
            }
            Nss.Batch(() =>
            {
                var rids = new List<long>();
                Load(filter, rids);
                rids.ForEach(r => Nss.Exec("DELETE FROM [" + map.Table + "] WHERE rowid = @p0", r));
            });
        }

        public void DelK(object key)
        {
            Nss.Exec(Sql("DELETE FROM [{0}] WHERE [{1}] = @p0"), KeyOf(key));
        }

        /// <summary>A new T with the values of src's same-named properties.</summary>
        public T Copy(object src)
        {
            var x = new T();
            foreach (var p in typeof(T).GetProperties().Where(p => p.CanWrite && p.GetIndexParameters().Length == 0))
            {
                var s = src.GetType().GetProperty(p.Name);
                if (s != null && s.CanRead && s.GetIndexParameters().Length == 0 && p.PropertyType.IsAssignableFrom(s.PropertyType))
                    p.SetValue(x, s.GetValue(src));
            }
            return x;
        }

        string Sql(string fmt)
        {
            return string.Format(fmt, map.Table, map.Key == null ? null : map.Key.Name);
        }

        object KeyOf(object key)
        {
            return Nss.To(key, map.Key.PropertyType);
        }

        /// <summary>Rows matching filter (all when null); their rowids go to rids when given.</summary>
        List<T> Load(Expression<Func<T, bool>> filter, List<long> rids)
        {
            var ids = new List<long>();
            var rows = Nss.Rows<T>("SELECT rowid AS __rid, * FROM [" + map.Table + "]", ids);
            var f = filter == null ? null : filter.Compile();
            var res = new List<T>();
            for (int i = 0; i < rows.Count; i++)
            {
                if (f != null && !Match(f, rows[i])) continue;
                res.Add(rows[i]);
                if (rids != null) rids.Add(ids[i]);
            }
            return res;
        }

        static bool Match(Func<T, bool> f, T row)
        {
            try { return f(row); }
            catch { return false; }
        }

        /// <summary>UPDATE of the given columns; where (with {0} for its parameter number) may be null for all rows.</summary>
        void Update(List<KeyValuePair<PropertyInfo, object>> sets, string where, object whereArg = null)
        {
            var sql = string.Format("UPDATE [{0}] SET {1}", map.Table, string.Join(", ", sets.Select((s, i) => "[" + s.Key.Name + "] = @p" + i)));
            var args = sets.Select(s => s.Value).ToList();
            if (where != null)
            {
                sql += " WHERE " + string.Format(where, args.Count);
                args.Add(whereArg);
            }
            Nss.Exec(sql, args.ToArray());
        }

        /// <summary>The columns and values named by a set expression (x.A == a &amp;&amp; x.B == b).</summary>
        static List<KeyValuePair<PropertyInfo, object>> Sets(Expression<Func<T, bool>> set)
        {
            var res = new List<KeyValuePair<PropertyInfo, object>>();
            Action<Expression> walk = null;
            walk = e =>
            {
                var b = (BinaryExpression)e;
                if (e.NodeType == ExpressionType.AndAlso || e.NodeType == ExpressionType.And)
                {
                    walk(b.Left);
                    walk(b.Right);
                    return;
                }
                var left = b.Left;
                while (left.NodeType == ExpressionType.Convert) left = ((UnaryExpression)left).Operand;
                var p = (PropertyInfo)((MemberExpression)left).Member;
                var v = Expression.Lambda<Func<object>>(Expression.Convert(b.Right, typeof(object))).Compile()();
                res.Add(new KeyValuePair<PropertyInfo, object>(p, Nss.To(v, p.PropertyType)));
            };
            walk(set.Body);
            return res;
        }
    }
}
