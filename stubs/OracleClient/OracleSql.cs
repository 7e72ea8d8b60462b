// Part of the Oracle stand-in: rewrites the Oracle forms that MariaDB's ORACLE mode lacks.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace System.Data.OracleClient
{
    /// <summary>
    /// Rewrites a statement for MariaDB: `:name` binds, `SCHEMA.TABLE@LINK` as the database
    /// LINK_SCHEMA, `(+)` outer joins as LEFT JOIN in their own SELECT block, `VARCHAR2(n BYTE)`,
    /// `[name]` identifiers, TO_DATE with one argument, DELETE without FROM, date texts such as
    /// '01apr2000', TO_CHAR as the stand-in's, `date - date` as days and `date + n` as n days on.
    /// </summary>
    internal sealed class OracleSql
    {
        private enum Kind { Space, Text, Quoted, Word, Punct }

        private sealed class Tok
        {
            public Kind Kind;
            public string Text;
            public Tok(Kind kind, string text) { Kind = kind; Text = text; }
            public override string ToString() => Text;
        }

        private sealed class Group
        {
            public List<object> Items = new List<object>();
            public override string ToString() => "(" + Render(Items) + ")";
        }

        private readonly string defaultSchema;
        private readonly Func<string, string, string, bool> columnExists;

        /// <param name="columnExists">(schema, table, column): whether the catalogue has it.</param>
        public OracleSql(string defaultSchema, Func<string, string, string, bool> columnExists)
        {
            this.defaultSchema = defaultSchema;
            this.columnExists = columnExists;
        }

        public string Translate(string sql)
        {
            var toks = Tokenize(sql);
            toks = RewriteTokens(toks);
            int pos = 0;
            var items = Nest(toks, ref pos);
            // DELETE T -> DELETE FROM T
            int first = NextSignificant(items, 0);
            int second = NextSignificant(items, first + 1);
            if (first < items.Count && Is(items[first], "DELETE") && second < items.Count && !Is(items[second], "FROM"))
                items.Insert(first + 1, new Tok(Kind.Word, " FROM"));
            Process(items);
            return Render(items);
        }

        private static List<Tok> Tokenize(string s)
        {
            var toks = new List<Tok>();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                int start = i;
                if (char.IsWhiteSpace(c))
                {
                    while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
                    toks.Add(new Tok(Kind.Space, s.Substring(start, i - start)));
                }
                else if (c == '-' && i + 1 < s.Length && s[i + 1] == '-')
                {
                    while (i < s.Length && s[i] != '\n') i++;
                    toks.Add(new Tok(Kind.Space, " "));
                }
                else if (c == '/' && i + 1 < s.Length && s[i + 1] == '*')
                {
                    int end = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? s.Length : end + 2;
                    toks.Add(new Tok(Kind.Space, " "));
                }
                else if (c == '\'' || c == '"')
                {
                    // Oracle's q'[...]' quoting is not recognised: the q is read as a word before
                    // the quote, and what follows is scanned as an ordinary quoted text.
                    i++;
                    while (i < s.Length)
                    {
                        if (s[i] == c && i + 1 < s.Length && s[i + 1] == c) i += 2;
                        else if (s[i] == c) { i++; break; }
                        else i++;
                    }
                    toks.Add(new Tok(c == '\'' ? Kind.Text : Kind.Quoted, s.Substring(start, i - start)));
                }
                else if (char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '#')
                {
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '$' || s[i] == '#')) i++;
                    toks.Add(new Tok(Kind.Word, s.Substring(start, i - start)));
                }
                else
                {
                    i++;
                    toks.Add(new Tok(Kind.Punct, c.ToString()));
                }
            }
            return toks;
        }

        private static bool Is(object item, string text) =>
            item is Tok t && t.Kind != Kind.Text && t.Kind != Kind.Quoted && string.Equals(t.Text, text, StringComparison.OrdinalIgnoreCase);

        private static bool IsSpace(object item) => item is Tok t && t.Kind == Kind.Space;

        private static int NextSignificant<T>(List<T> list, int i)
        {
            while (i < list.Count && IsSpace(list[i])) i++;
            return i;
        }

        private static int PreviousSignificant<T>(List<T> list, int i)
        {
            while (i >= 0 && IsSpace(list[i])) i--;
            return i;
        }

        /// <summary>
        /// Only day-month-year texts with a four-digit year match, such as '01apr2000' or
        /// '1-APR-2000'; a two-digit year, as in Oracle's default DD-MON-RR form, is left as plain
        /// text. Every matching text becomes a DATE literal, even where Oracle would keep it as
        /// text, as when it is stored in a character column.
        /// </summary>
        private static readonly Text.RegularExpressions.Regex OracleDate = new Text.RegularExpressions.Regex(
            "^'([0-9]{1,2})-?(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC)-?([0-9]{4})'$", Text.RegularExpressions.RegexOptions.IgnoreCase);

        /// <summary>Binds, links, bracketed names, date texts and VARCHAR2(n BYTE), token by token.</summary>
        private List<Tok> RewriteTokens(List<Tok> toks)
        {
            var result = new List<Tok>();
            for (int i = 0; i < toks.Count; i++)
            {
                Tok t = toks[i];
                // [name] -> name
                if (Is(t, "[") && i + 2 < toks.Count && toks[i + 1].Kind == Kind.Word && Is(toks[i + 2], "]"))
                {
                    result.Add(toks[i + 1]);
                    i += 2;
                }
                // :name -> @name
                else if (Is(t, ":") && i + 1 < toks.Count && toks[i + 1].Kind == Kind.Word)
                {
                    result.Add(new Tok(Kind.Word, "@" + toks[i + 1].Text));
                    i++;
                }
                // [SCHEMA.]TABLE @LINK -> LINK_SCHEMA.TABLE
                else if (Is(t, "@") && i + 1 < toks.Count && toks[i + 1].Kind == Kind.Word)
                {
                    int last = PreviousSignificant(result, result.Count - 1);
                    string table = result[last].Text;
                    // A linked table named without a schema goes to LINK_SYSADM here, where Oracle
                    // resolves it in the schema of the user the link connects as. So EMP@PROD
                    // becomes PROD_SYSADM.EMP, and HR.EMP@PROD becomes PROD_HR.EMP.
                    string schema = "SYSADM";
                    int first = last;
                    if (last >= 2 && Is(result[last - 1], ".") && result[last - 2].Kind == Kind.Word)
                    {
                        schema = result[last - 2].Text;
                        first = last - 2;
                    }
                    result.RemoveRange(first, result.Count - first);
                    result.Add(new Tok(Kind.Word, toks[i + 1].Text + "_" + schema + "." + table));
                    i++;
                }
                // '01apr2000' -> DATE '2000-04-01': a text in Oracle's default date form, which
                // Oracle turns into a date where a date is wanted (MariaDB would store zeros)
                else if (t.Kind == Kind.Text && OracleDate.IsMatch(t.Text))
                {
                    var m = OracleDate.Match(t.Text);
                    int month = "JANFEBMARAPRMAYJUNJULAUGSEPOCTNOVDEC".IndexOf(m.Groups[2].Value.ToUpperInvariant()) / 3 + 1;
                    result.Add(new Tok(Kind.Word, "DATE"));
                    result.Add(new Tok(Kind.Space, " "));
                    result.Add(new Tok(Kind.Text, "'" + m.Groups[3].Value + "-" + month.ToString("00") + "-" + int.Parse(m.Groups[1].Value).ToString("00") + "'"));
                }
                // VARCHAR2(n BYTE) -> VARCHAR2(n)
                else if ((Is(t, "BYTE") || Is(t, "CHAR")) && result.Count > 0
                    && result[PreviousSignificant(result, result.Count - 1)].Text.All(char.IsDigit)
                    && NextSignificant(toks, i + 1) < toks.Count && Is(toks[NextSignificant(toks, i + 1)], ")"))
                {
                }
                else
                {
                    result.Add(t);
                }
            }
            return result;
        }

        private static List<object> Nest(List<Tok> toks, ref int pos)
        {
            var items = new List<object>();
            while (pos < toks.Count)
            {
                Tok t = toks[pos++];
                if (Is(t, "("))
                {
                    var group = new Group();
                    group.Items = Nest(toks, ref pos);
                    items.Add(group);
                }
                else if (Is(t, ")"))
                {
                    return items;
                }
                else
                {
                    items.Add(t);
                }
            }
            return items;
        }

        private static string Render(IEnumerable<object> items)
        {
            var sb = new StringBuilder();
            foreach (var item in items) sb.Append(item);
            return sb.ToString();
        }

        private static bool IsOuterMark(object item) =>
            item is Group g && g.Items.Where(x => !IsSpace(x)).Count() == 1 && g.Items.Any(x => Is(x, "+"));

        private static List<List<object>> Split(List<object> items, Func<object, bool> isSeparator)
        {
            var parts = new List<List<object>> { new List<object>() };
            foreach (var item in items)
            {
                if (isSeparator(item)) parts.Add(new List<object>());
                else parts[parts.Count - 1].Add(item);
            }
            return parts;
        }

        /// <summary>Inner groups first, then this level's TO_DATE calls and SELECT blocks.</summary>
        private void Process(List<object> items)
        {
            foreach (var group in items.OfType<Group>()) Process(group.Items);
            for (int i = 0; i < items.Count; i++)
            {
                int next = NextSignificant(items, i + 1);
                if ((Is(items[i], "TO_DATE") || Is(items[i], "TO_CHAR")) && next < items.Count && items[next] is Group args
                    && Split(args.Items, x => Is(x, ",")).Count == 1)
                {
                    args.Items.Add(new Tok(Kind.Punct, ","));
                    args.Items.Add(new Tok(Kind.Word, " NULL"));
                }
                // MariaDB's own TO_CHAR takes no numbers and writes MON as Dec.
                if (Is(items[i], "TO_CHAR") && next < items.Count && items[next] is Group)
                    items[i] = new Tok(Kind.Word, defaultSchema + ".TO_CHAR");
            }
            DateDifferences(items);
            var starts = new List<int>();
            for (int i = 0; i < items.Count; i++)
                if (Is(items[i], "SELECT")) starts.Add(i);
            for (int b = starts.Count - 1; b >= 0; b--)
            {
                int end = items.Count;
                for (int i = starts[b] + 1; i < items.Count; i++)
                    if (Is(items[i], "UNION") || Is(items[i], "MINUS") || Is(items[i], "INTERSECT") || Is(items[i], "SELECT")) { end = i; break; }
                RewriteOuterJoins(items, starts[b], end);
            }
        }

        /// <summary>
        /// `date - date` as the days between and `date + n` / `date - n` as n days later or
        /// earlier (MariaDB adds and subtracts them as numbers), where a date is TO_DATE, TRUNC
        /// or SYSDATE and n a whole number.
        /// </summary>
        private static void DateDifferences(List<object> items)
        {
            // Oracle also counts days for a DATE column minus a date, moves a DATE column by n
            // days and takes fractions of a day; here only the forms in the summary are rewritten,
            // and all else is left to MariaDB's number arithmetic. For example, SYSDATE - 7 is
            // rendered (SYSDATE- INTERVAL 7 DAY): the spaces around the sign are dropped, and
            // SYSDATE, the sign and the interval move into one group. Likewise, SYSDATE - TRUNC(d)
            // becomes ((TO_SECONDS(SYSDATE)-TO_SECONDS(TRUNC(d)))/86400e0).
            for (int i = 0; i < items.Count; i++)
            {
                if (!Is(items[i], "-") && !Is(items[i], "+")) continue;
                int leftEnd = PreviousSignificant(items, i - 1), rightStart = NextSignificant(items, i + 1);
                int leftStart = leftEnd, rightEnd = rightStart;
                if (leftEnd >= 0 && items[leftEnd] is Group) leftStart = PreviousSignificant(items, leftEnd - 1);
                if (leftStart >= 0 && IsDate(items, leftStart, leftEnd) && rightStart < items.Count
                    && items[rightStart] is Tok n && n.Kind == Kind.Word && n.Text.All(char.IsDigit))
                {
                    var moved = new Group { Items = items.GetRange(leftStart, leftEnd - leftStart + 1) };
                    moved.Items.AddRange(new object[] { items[i], new Tok(Kind.Word, " INTERVAL " + n.Text + " DAY") });
                    items.RemoveRange(leftStart, rightStart - leftStart + 1);
                    items.Insert(leftStart, moved);
                    i = leftStart;
                    continue;
                }
                if (!Is(items[i], "-")) continue;
                if (rightStart < items.Count && !Is(items[rightStart], "SYSDATE")) rightEnd = NextSignificant(items, rightStart + 1);
                if (leftStart < 0 || rightEnd >= items.Count || !IsDate(items, leftStart, leftEnd) || !IsDate(items, rightStart, rightEnd)) continue;
                var days = new Group();
                days.Items.Add(new Tok(Kind.Word, "TO_SECONDS"));
                days.Items.Add(new Group { Items = items.GetRange(leftStart, leftEnd - leftStart + 1) });
                days.Items.Add(new Tok(Kind.Punct, "-"));
                days.Items.Add(new Tok(Kind.Word, "TO_SECONDS"));
                days.Items.Add(new Group { Items = items.GetRange(rightStart, rightEnd - rightStart + 1) });
                var result = new Group();
                result.Items.AddRange(new object[] { days, new Tok(Kind.Punct, "/"), new Tok(Kind.Word, "86400e0") });
                items.RemoveRange(leftStart, rightEnd - leftStart + 1);
                items.Insert(leftStart, result);
                i = leftStart;
            }
        }

        /// <summary>Whether items[first..last] is SYSDATE or a TO_DATE or TRUNC call.</summary>
        private static bool IsDate(List<object> items, int first, int last) =>
            (first == last && Is(items[first], "SYSDATE"))
            || (first != last && (Is(items[first], "TO_DATE") || Is(items[first], "TRUNC")) && items[last] is Group);

        private sealed class TableRef
        {
            public List<object> Items;
            public string Key;
            public string Schema;
            public string Table;
            public List<List<object>> Conditions = new List<List<object>>();
        }

        /// <summary>
        /// In the block items[start..end): each WHERE condition holding a `(+)` column moves into
        /// the ON clause of a LEFT JOIN of that column's table.
        /// </summary>
        private void RewriteOuterJoins(List<object> items, int start, int end)
        {
            int from = -1, where = -1, whereEnd = end;
            for (int i = start; i < end; i++)
            {
                if (from < 0 && Is(items[i], "FROM")) from = i;
                else if (from >= 0 && where < 0 && Is(items[i], "WHERE")) where = i;
                else if (where >= 0 && (Is(items[i], "GROUP") || Is(items[i], "ORDER") || Is(items[i], "HAVING") || Is(items[i], "CONNECT")))
                {
                    whereEnd = i;
                    break;
                }
            }
            if (from < 0 || where < 0) return;
            var whereItems = items.GetRange(where + 1, whereEnd - where - 1);
            if (!HasOuterMark(whereItems)) return;

            var refs = Split(items.GetRange(from + 1, where - from - 1), x => Is(x, ",")).Select(ToTableRef).ToList();
            var conditions = SplitConditions(whereItems);
            var plain = new List<List<object>>();
            foreach (var condition in conditions)
            {
                TableRef optional = null;
                StripOuterMarks(condition, refs, ref optional);
                if (optional == null) plain.Add(condition);
                else optional.Conditions.Add(condition);
            }
            var outer = refs.Where(r => r.Conditions.Count > 0).ToList();
            var inner = refs.Where(r => r.Conditions.Count == 0).ToList();
            if (inner.Count == 0)
            {
                // No table to join to (one table alone): Oracle applies the conditions as filters.
                plain = conditions;
                outer.Clear();
                inner = refs;
            }

            var sb = new StringBuilder(" ");
            sb.Append(inner.Count > 1 ? "(" + string.Join(", ", inner.Select(r => Render(r.Items).Trim())) + ")" : Render(inner[0].Items).Trim());
            var joined = new HashSet<string>(inner.Select(r => r.Key), StringComparer.OrdinalIgnoreCase);
            while (outer.Count > 0)
            {
                var next = outer.FirstOrDefault(r => r.Conditions.All(c => ReferencedKeys(c, refs).All(k => joined.Contains(k) || k == r.Key))) ?? outer[0];
                outer.Remove(next);
                joined.Add(next.Key);
                sb.Append(" LEFT JOIN ").Append(Render(next.Items).Trim()).Append(" ON ")
                  .Append(string.Join(" AND ", next.Conditions.Select(c => "(" + Render(c).Trim() + ")")));
            }
            if (plain.Count > 0)
                sb.Append(" WHERE ").Append(string.Join(" AND ", plain.Select(c => "(" + Render(c).Trim() + ")")));
            sb.Append(' ');
            items.RemoveRange(from + 1, whereEnd - from - 1);
            items.Insert(from + 1, new Tok(Kind.Space, sb.ToString()));
        }

        private static bool HasOuterMark(List<object> items) =>
            items.Any(x => IsOuterMark(x) || (x is Group g && HasOuterMark(g.Items)));

        private TableRef ToTableRef(List<object> items)
        {
            var significant = items.Where(x => !IsSpace(x)).ToList();
            var tableRef = new TableRef { Items = items };
            var last = significant[significant.Count - 1] as Tok;
            bool aliased = significant.Count > 1 && last != null && last.Kind == Kind.Word && !(significant[significant.Count - 2] is Tok dot && dot.Text == ".");
            if (significant[0] is Tok)
            {
                var name = (aliased ? significant.Take(significant.Count - 1) : significant).Select(x => x.ToString()).ToList();
                string full = string.Concat(name);
                int dotAt = full.LastIndexOf('.');
                tableRef.Table = full.Substring(dotAt + 1);
                tableRef.Schema = dotAt < 0 ? defaultSchema : full.Substring(0, dotAt);
            }
            tableRef.Key = aliased ? last.Text : tableRef.Table;
            return tableRef;
        }

        /// <summary>The WHERE clause split at its top-level ANDs (not the AND of a BETWEEN).</summary>
        private static List<List<object>> SplitConditions(List<object> items)
        {
            // A condition built with OR is kept whole, so an OR that holds a (+) column moves as
            // one into the ON clause; Oracle rejects (+) inside an operand of OR.
            var parts = new List<List<object>> { new List<object>() };
            bool between = false;
            foreach (var item in items)
            {
                if (Is(item, "BETWEEN")) between = true;
                if (Is(item, "AND") && !between)
                {
                    parts.Add(new List<object>());
                    continue;
                }
                if (Is(item, "AND")) between = false;
                parts[parts.Count - 1].Add(item);
            }
            return parts;
        }

        /// <summary>
        /// Removes each `(+)` of the condition, at any depth, and names the table of its column:
        /// by the column's qualifier, or, unqualified, by the catalogue (the column is then
        /// qualified, as the ON clause sees several tables).
        /// </summary>
        private void StripOuterMarks(List<object> items, List<TableRef> refs, ref TableRef optional)
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i] is Group g && !IsOuterMark(g))
                {
                    StripOuterMarks(g.Items, refs, ref optional);
                    continue;
                }
                if (!IsOuterMark(items[i])) continue;
                items.RemoveAt(i);
                int column = PreviousSignificant(items, i - 1);
                if (column >= 2 && Is(items[column - 1], "."))
                {
                    string key = items[column - 2].ToString();
                    optional = refs.FirstOrDefault(r => string.Equals(r.Key, key, StringComparison.OrdinalIgnoreCase)) ?? optional;
                }
                else if (column >= 0)
                {
                    string name = items[column].ToString();
                    // A table given as a subquery has no Table, so an unqualified (+) column of it
                    // finds no owner. Unless another (+) of the same condition names a table, that
                    // condition stays in WHERE as a filter, where Oracle would outer-join it. A
                    // column that several tables have goes to the first of them, where Oracle
                    // rejects the name as ambiguous.
                    var owner = refs.FirstOrDefault(r => r.Table != null && columnExists(r.Schema, r.Table, name));
                    if (owner != null)
                    {
                        optional = owner;
                        items[column] = new Tok(Kind.Word, owner.Key + "." + name);
                    }
                }
                i--;
            }
        }

        private static IEnumerable<string> ReferencedKeys(List<object> items, List<TableRef> refs)
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i] is Group g)
                {
                    foreach (var key in ReferencedKeys(g.Items, refs)) yield return key;
                }
                else if (items[i] is Tok t && t.Kind == Kind.Word && i + 1 < items.Count && Is(items[i + 1], "."))
                {
                    var owner = refs.FirstOrDefault(r => string.Equals(r.Key, t.Text, StringComparison.OrdinalIgnoreCase));
                    if (owner != null) yield return owner.Key;
                }
                else if (items[i] is Tok w && w.Kind == Kind.Word && w.Text.Contains('.'))
                {
                    var owner = refs.FirstOrDefault(r => w.Text.StartsWith(r.Key + ".", StringComparison.OrdinalIgnoreCase));
                    if (owner != null) yield return owner.Key;
                }
            }
        }
    }
}
