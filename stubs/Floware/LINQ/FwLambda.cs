// Stands in for the maker's Floware library (not available); written from its callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Floware.LINQ
{
    public static class FwLambda
    {
        /// <summary>Runs act on each item and returns the items as a list (the same list when given one), so calls chain.</summary>
        public static List<T> FwEach<T>(IEnumerable<T> list, Action<T> act)
        {
            var l = list as List<T> ?? list.ToList();
            foreach (var x in l) act(x);
            return l;
        }
    }

    public static class FwLinq
    {
        public static List<T> FwEach<T>(this IEnumerable<T> list, Action<T> act)
        {
            return FwLambda.FwEach(list, act);
        }

        /// <summary>Items grouped by key, keys in the order they first appear; items with a null key are left out.</summary>
        public static Dictionary<K, List<T>> FwGroupList<T, K>(this IEnumerable<T> list, Func<T, K> key)
        {
            var d = new Dictionary<K, List<T>>();
            foreach (var x in list)
            {
                var k = key(x);
                if (k == null) continue;
                List<T> l;
                if (!d.TryGetValue(k, out l)) d[k] = l = new List<T>();
                l.Add(x);
            }
            return d;
        }

        /// <summary>The distinct keys, in the order they first appear.</summary>
        public static List<K> FwGroupKey<T, K>(this IEnumerable<T> list, Func<T, K> key)
        {
            return list.Select(key).Distinct().ToList();
        }

        /// <summary>The selected values joined by sep, e.g. "R001,R002".</summary>
        public static string FwLog<T, V>(this IEnumerable<T> list, Func<T, V> sel, string sep)
        {
            return string.Join(sep, list.Select(sel));
        }
    }

    public static class FwNumber
    {
        /// <summary>A number or numeric text as int (rounded); def when null or not a number.</summary>
        public static int FwIntOf(this object v, int def = 0)
        {
            double d;
            if (v == null) return def;
            if (v is string)
                return double.TryParse((string)v, NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? (int)Math.Round(d, MidpointRounding.AwayFromZero) : def;
            return (int)Math.Round(Convert.ToDouble(v), MidpointRounding.AwayFromZero);
        }
    }

    public static class FwString
    {
        /// <summary>string.Format, except that text with no args is returned as it is.</summary>
        public static string FwFormat(this string fmt, params object[] args)
        {
            return args == null || args.Length == 0 ? fmt : string.Format(fmt, args);
        }

        public static bool FwEmpty(this string s)
        {
            return string.IsNullOrEmpty(s);
        }
    }
}
