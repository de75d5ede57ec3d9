// Stands in for Floware.SQL.StandAloneNss of the maker's base library (not available): FormBoot reads
// the PLC tag map (Config\Map_Desmear.xlsx) with InitXls(path) and then
// Nss.ListT<XlsB>("SELECT * FROM [B_EQ$]"). Each sheet becomes a table "<Sheet>$" of TEXT columns
// (header row = column names) in an in-memory SQLite database; the xlsx is read with MiniExcel.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;
using MiniExcelLibs;

namespace Floware.SQL
{
    public class StandAloneNss
    {
        SqliteConnection conn;

        /// <summary>Queries over the sheets loaded by InitXls.</summary>
        public Nss Nss { get; private set; }

        public void InitXls(string path)
        {
            // The program names the file Windows-style (Config\Map_Desmear.xlsx).
            if (Path.DirectorySeparatorChar != '\\') path = path.Replace('\\', Path.DirectorySeparatorChar);
            if (!File.Exists(path)) throw new FileNotFoundException("Excel file not found: " + Path.GetFullPath(path), path);

            conn?.Dispose();
            conn = new SqliteConnection("Data Source=:memory:");
            conn.Open();
            var nss = new Nss(conn);
            nss.Batch(() =>
            {
                foreach (var sheet in MiniExcel.GetSheetNames(path))
                {
                    var cols = (MiniExcel.GetColumns(path, true, sheet) ?? new string[0]).Select(c => c?.ToString() ?? "")
                        .Where(c => c.Length > 0).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
                    string table = Quote(sheet + "$");
                    if (cols.Count == 0)   // an empty sheet: a table with no rows
                    {
                        nss.Exec($"CREATE TABLE {table} (\"_\" TEXT)");
                        continue;
                    }
                    nss.Exec($"CREATE TABLE {table} ({string.Join(", ", cols.Select(c => Quote(c) + " TEXT"))})");
                    string insert = $"INSERT INTO {table} ({string.Join(", ", cols.Select(Quote))}) VALUES ({string.Join(", ", cols.Select((c, i) => "@p" + i))})";
                    foreach (object o in MiniExcel.Query(path, true, sheet))
                    {
                        var row = (IDictionary<string, object>)o;
                        var vals = cols.Select(c => row.TryGetValue(c, out object v) ? Text(v) : null).ToArray();
                        if (vals.All(string.IsNullOrEmpty)) continue;   // blank spacer row
                        nss.Exec(insert, vals.Cast<object>().ToArray());
                    }
                }
            });
            Nss = nss;
        }

        static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

        static string Text(object v)
        {
            if (v == null) return null;
            if (v is DateTime d) return d.ToString(Nss.DATE_FORMAT, CultureInfo.InvariantCulture);
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }
    }
}
