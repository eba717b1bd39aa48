// Part of the stand-in for Microsoft SQL Server (see TdsServer.cs): the T-SQL forms this project
// sends, rewritten for SQLite.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    public static class SqlRewriter
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        /// <summary>Splits a batch on the semicolons that stand outside quotes and brackets.</summary>
        public static List<string> SplitStatements(string batch)
        {
            var statements = new List<string>();
            var current = new StringBuilder();
            char quote = '\0';
            foreach (var c in batch)
            {
                if (quote != '\0')
                {
                    if (c == quote) quote = '\0';
                }
                else if (c == '\'' || c == '"') quote = c;
                else if (c == '[') quote = ']';
                else if (c == ';')
                {
                    Add(statements, current);
                    continue;
                }
                current.Append(c);
            }
            Add(statements, current);
            return statements;
        }

        private static void Add(List<string> statements, StringBuilder current)
        {
            if (current.ToString().Trim().Length > 0) statements.Add(current.ToString());
            current.Clear();
        }

        public static string Rewrite(string sql)
        {
            // Only a literal number after top is moved to limit; a form like top (@n) is left as
            // it is, and SQLite rejects it.
            var top = Regex.Match(sql, @"^\s*select\s+(distinct\s+)?top\s+(\d+)\s+", Options);
            if (top.Success)
                sql = "select " + top.Groups[1].Value + sql.Substring(top.Length) + " limit " + top.Groups[2].Value;
            sql = Regex.Replace(sql, @"\s+output\s+inserted\.(\w+)\s+(values\s*\(.*\))\s*$", " $2 returning $1", Options);
            sql = Regex.Replace(sql, @"^\s*select\s+(.+?)\s+into\s+(\[?\w+\]?)\s+from\s+", "create table $2 as select $1 from ", Options);
            sql = Regex.Replace(sql, @"INFORMATION_SCHEMA\.TABLES", "(select name as TABLE_NAME from sqlite_master where type='table')", Options);
            // Only a + beside a quoted literal becomes ||. A + between two text columns stays, and
            // SQLite adds them as numbers where SQL Server joins them.
            sql = Regex.Replace(sql, @"\+\s*'", "|| '");
            sql = Regex.Replace(sql, @"'\s*\+", "' ||");
            sql = Regex.Replace(sql, @"=\s*'(true|false)'", m => m.Groups[1].Value.ToLowerInvariant() == "true" ? "=1" : "=0", Options);
            sql = Regex.Replace(sql, @"'(\d{4})/(\d{2})/(\d{2})", "'$1-$2-$3");
            sql = Regex.Replace(sql, @"\bint\s+identity\s*\(\s*1\s*,\s*1\s*\)", "integer primary key autoincrement", Options);
            return sql;
        }

        /// <summary>The parameter names a statement uses, as it spells them, outside quotes.</summary>
        public static HashSet<string> ParameterNames(string sql)
        {
            var unquoted = Regex.Replace(sql, @"'[^']*'", "''");
            var names = new HashSet<string>();
            foreach (Match m in Regex.Matches(unquoted, @"@(\w+)"))
                names.Add(m.Groups[1].Value);
            return names;
        }

        /// <summary>The database a "use" statement switches to, or null.</summary>
        public static string UseDatabase(string sql)
        {
            var m = Regex.Match(sql, @"^\s*use\s+\[?(\w+)\]?\s*$", Options);
            return m.Success ? m.Groups[1].Value : null;
        }
    }
}
