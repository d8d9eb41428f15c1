// Replacement for the outside catalogue database library (IDbRootLib), written from its callers in
// 014_REXContentGenerator: the queries they run ("SELECT [TOP n] * FROM table [WHERE condition]").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace IDbRootLib
{
    internal class DbQuery
    {
        public string Table = "";
        public int Top = -1;
        private List<string> tokens = new List<string>();
        private int pos;
        private DbTable table;
        private object[] row;

        /// <summary>
        /// Reads the query; "WHERE" may be missing, and a condition of "*" or nothing keeps every row.
        /// </summary>
        public static DbQuery Parse(string sql)
        {
            DbQuery query = new DbQuery();
            List<string> all = Tokens(sql);
            int i = 0;
            if (i >= all.Count || !Is(all[i], "SELECT"))
                throw new ArgumentException("Not a query: " + sql);
            i++;
            if (i < all.Count && Is(all[i], "TOP"))
            {
                query.Top = int.Parse(all[i + 1], CultureInfo.InvariantCulture);
                i += 2;
            }
            while (i < all.Count && !Is(all[i], "FROM"))
                i++;
            if (i + 1 >= all.Count)
                throw new ArgumentException("No table in: " + sql);
            query.Table = all[i + 1];
            i += 2;
            if (i < all.Count && Is(all[i], "WHERE"))
                i++;
            query.tokens = all.GetRange(i, all.Count - i);
            if (query.tokens.Count == 1 && query.tokens[0] == "*")
                query.tokens.Clear();
            return query;
        }

        public bool Matches(DbTable table, object[] row)
        {
            if (tokens.Count == 0)
                return true;
            this.table = table;
            this.row = row;
            pos = 0;
            bool result = Or();
            if (pos != tokens.Count)
                throw new ArgumentException("Unexpected '" + tokens[pos] + "' in condition.");
            return result;
        }

        private bool Or()
        {
            bool value = And();
            while (pos < tokens.Count && Is(tokens[pos], "OR"))
            {
                pos++;
                bool right = And();
                value = value || right;
            }
            return value;
        }

        private bool And()
        {
            bool value = Primary();
            while (pos < tokens.Count && Is(tokens[pos], "AND"))
            {
                pos++;
                bool right = Primary();
                value = value && right;
            }
            return value;
        }

        private bool Primary()
        {
            if (tokens[pos] == "(" && !IsFunction(pos - 1))
            {
                int save = pos;
                pos++;
                bool inner = Or();
                if (pos < tokens.Count && tokens[pos] == ")")
                {
                    pos++;
                    return inner;
                }
                pos = save;
            }
            object left = Operand();
            string op = tokens[pos++];
            object right = Operand();
            int compared = Compare(left, right);
            switch (op)
            {
                case "=": return compared == 0;
                case "<>": case "><": return compared != 0;
                case "<": return compared < 0;
                case ">": return compared > 0;
                case "<=": return compared <= 0;
                case ">=": return compared >= 0;
            }
            throw new ArgumentException("Unknown operator '" + op + "'.");
        }

        private bool IsFunction(int index)
        {
            return index >= 0 && Is(tokens[index], "UCASE");
        }

        /// <summary>
        /// A column (of the table, or table.column), a number, a quoted text or UCase(operand).
        /// </summary>
        private object Operand()
        {
            string token = tokens[pos++];
            if (Is(token, "UCASE") && pos < tokens.Count && tokens[pos] == "(")
            {
                pos++;
                object inner = Operand();
                pos++;
                return Convert.ToString(inner, CultureInfo.InvariantCulture).ToUpperInvariant();
            }
            if (token.StartsWith("'"))
                return token.Substring(1, token.Length - 2).Replace("''", "'");
            double number;
            if (double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                return number;
            string column = token.Contains(".") ? token.Substring(token.LastIndexOf('.') + 1) : token;
            int index = table.IndexOf(column);
            if (index < 0)
                throw new ArgumentException("No column " + token + " in " + table.Name + ".");
            return row[index];
        }

        private static int Compare(object left, object right)
        {
            if (IsNumber(left) && IsNumber(right))
                return Convert.ToDouble(left, CultureInfo.InvariantCulture).CompareTo(Convert.ToDouble(right, CultureInfo.InvariantCulture));
            return string.CompareOrdinal(Convert.ToString(left, CultureInfo.InvariantCulture), Convert.ToString(right, CultureInfo.InvariantCulture));
        }

        private static bool IsNumber(object value)
        {
            return value is double || value is int;
        }

        private static bool Is(string token, string word)
        {
            return string.Compare(token, word, StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        /// Splits into words, numbers, quoted texts, parentheses and operators (with "> =" read as ">=").
        /// </summary>
        private static List<string> Tokens(string sql)
        {
            List<string> result = new List<string>();
            int i = 0;
            while (i < sql.Length)
            {
                char ch = sql[i];
                if (char.IsWhiteSpace(ch) || ch == ',')
                {
                    i++;
                }
                else if (ch == '\'')
                {
                    StringBuilder text = new StringBuilder("'");
                    i++;
                    while (i < sql.Length)
                    {
                        if (sql[i] == '\'' && i + 1 < sql.Length && sql[i + 1] == '\'')
                        {
                            text.Append("''");
                            i += 2;
                            continue;
                        }
                        if (sql[i] == '\'')
                            break;
                        text.Append(sql[i++]);
                    }
                    i++;
                    result.Add(text.Append('\'').ToString());
                }
                else if (ch == '(' || ch == ')' || ch == '*')
                {
                    result.Add(ch.ToString());
                    i++;
                }
                else if (ch == '<' || ch == '>' || ch == '=')
                {
                    string op = ch.ToString();
                    i++;
                    while (i < sql.Length && char.IsWhiteSpace(sql[i]))
                        i++;
                    if (i < sql.Length && (sql[i] == '=' || (sql[i] == '>' && ch == '<') || (sql[i] == '<' && ch == '>')) && ch != '=')
                        op += sql[i++];
                    result.Add(op);
                }
                else
                {
                    int start = i;
                    while (i < sql.Length && !char.IsWhiteSpace(sql[i]) && "()'<>=,*".IndexOf(sql[i]) < 0)
                        i++;
                    result.Add(sql.Substring(start, i - start));
                }
            }
            return result;
        }
    }
}
