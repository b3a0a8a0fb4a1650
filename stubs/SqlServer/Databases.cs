// Part of the SQL Server stand-in: one SQLite file per database, and the T-SQL forms that this
// project's script and Entity Framework send, turned into SQLite.
namespace SqlServerStandIn
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;
    using Microsoft.Data.Sqlite;

    /// <summary>
    /// Keeps each database as a SQLite file named after its lowercased name in the given folder,
    /// and rewrites T-SQL batches into SQLite statements split on semicolons outside quotes.
    /// </summary>
    public class Databases
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase;
        private readonly string folder;

        public Databases(string folder)
        {
            this.folder = folder;
            Directory.CreateDirectory(folder);
        }

        public bool Exists(string name)
        {
            return name.Equals("master", StringComparison.OrdinalIgnoreCase) || File.Exists(PathOf(name));
        }

        public SqliteConnection Open(string name)
        {
            var builder = new SqliteConnectionStringBuilder { DataSource = PathOf(name), ForeignKeys = true, Pooling = false };
            var connection = new SqliteConnection(builder.ToString());
            connection.Open();
            return connection;
        }

        private string PathOf(string name)
        {
            return Path.Combine(folder, name.ToLowerInvariant() + ".db");
        }

        // The statements of a batch, each in SQLite's words.
        public IEnumerable<string> Translate(string sql)
        {
            var exists = Regex.Match(sql, @"db_id\(N'([^']*)'\)", Options);
            if (exists.Success)
            {
                // A batch that contains db_id(N'name') is replaced entirely by SELECT 1 or SELECT
                // 0, whereas SQL Server's DB_ID returns the database id or NULL and the rest of
                // the batch still runs.
                sql = Exists(exists.Groups[1].Value) ? "SELECT 1" : "SELECT 0";
            }
            sql = sql.Replace("[dbo].", "");
            sql = Regex.Replace(sql, @"(?<![\w'])N'", "'");
            sql = Regex.Replace(sql, @"\bINT\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)", "INTEGER", Options);
            sql = Regex.Replace(sql, @"\bINSERT\s+(?!INTO\b)", "INSERT INTO ", Options);
            sql = Regex.Replace(sql, @"\bDELETE\s+(?!FROM\b)", "DELETE FROM ", Options);
            sql = Regex.Replace(sql, @"(\bVALUES\s*\([^)]*\))\s*(?=SELECT\b)", "$1;\n", Options);
            sql = Regex.Replace(sql, @"@@ROWCOUNT", "changes()", Options);
            sql = Regex.Replace(sql, @"\bscope_identity\(\)", "last_insert_rowid()", Options);
            Match top;
            while ((top = Regex.Match(sql, @"\bSELECT\s+TOP\s*\(\s*(\d+)\s*\)", Options)).Success)
            {
                int end = EndOfScope(sql, top.Index + top.Length);
                sql = sql.Substring(0, end) + " LIMIT " + top.Groups[1].Value + sql.Substring(end);
                sql = sql.Remove(top.Index + 6, top.Length - 6);
            }
            return Split(sql);
        }

        // Where the query that starts before position ends: its closing parenthesis, a ';' or the end.
        private static int EndOfScope(string sql, int position)
        {
            int depth = 0;
            bool quoted = false;
            for (int i = position; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'')
                {
                    quoted = !quoted;
                }
                else if (!quoted && c == '(')
                {
                    depth++;
                }
                else if (!quoted && ((c == ')' && depth-- == 0) || (c == ';' && depth == 0)))
                {
                    return i;
                }
            }
            return sql.TrimEnd().Length;
        }

        private static IEnumerable<string> Split(string sql)
        {
            var statement = new StringBuilder();
            bool quoted = false;
            foreach (char c in sql + ";")
            {
                if (c == ';' && !quoted)
                {
                    if (statement.ToString().Trim().Length > 0)
                    {
                        yield return statement.ToString().Trim();
                    }
                    statement.Clear();
                    continue;
                }
                quoted ^= c == '\'';
                statement.Append(c);
            }
        }
    }
}
