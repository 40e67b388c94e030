// Part of the SQL Server stand-in (see Program.cs): turns the T-SQL forms that this project's
// pages and schema use into PostgreSQL, one statement at a time.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>One PostgreSQL statement with the names of the T-SQL parameters behind $1, $2, ...</summary>
class PgStatement
{
    public string Sql;
    public List<string> Params = new List<string>();
    /// <summary>Set for SET IDENTITY_INSERT table OFF: the table whose sequence must follow its ids.</summary>
    public string IdentityOff;
}

static class Translator
{
    enum Kind { Word, Param, Str, Space, Sym }

    record Token(Kind Kind, string Text);

    static readonly Regex IdentityInsert = new Regex(@"^\s*set\s+identity_insert\s+(\S+)\s+(on|off)\s*$", RegexOptions.IgnoreCase);
    static readonly Regex NoCount = new Regex(@"^\s*set\s+nocount\s+(on|off)\s*$", RegexOptions.IgnoreCase);

    public static List<PgStatement> Translate(string tsql)
    {
        var result = new List<PgStatement>();
        var current = new List<Token>();
        foreach (var t in Tokenize(tsql))
        {
            if (t.Kind == Kind.Sym && t.Text == ";")
            {
                Add(result, current);
                current = new List<Token>();
            }
            else current.Add(t);
        }
        Add(result, current);
        return result;
    }

    static void Add(List<PgStatement> result, List<Token> tokens)
    {
        string raw = string.Concat(tokens.Select(t => t.Text));
        if (raw.Trim().Length == 0 || NoCount.IsMatch(raw)) return;
        var m = IdentityInsert.Match(raw);
        if (m.Success)
        {
            // PostgreSQL takes explicit values in a serial column at any time; turning it off
            // moves the sequence past the ids that were written.
            if (m.Groups[2].Value.Equals("off", StringComparison.OrdinalIgnoreCase))
                result.Add(new PgStatement { IdentityOff = m.Groups[1].Value.Trim('[', ']').ToLowerInvariant() });
            return;
        }
        result.Add(Rewrite(tokens));
    }

    static PgStatement Rewrite(List<Token> tokens)
    {
        var st = new PgStatement();
        var sb = new StringBuilder();
        // select top N: the limit goes at the end of the select's own level of parentheses.
        var limits = new Stack<(int depth, string n)>();
        int depth = 0;
        for (int i = 0; i < tokens.Count; i++)
        {
            var t = tokens[i];
            switch (t.Kind)
            {
                case Kind.Param:
                    string name = t.Text.Substring(1).ToLowerInvariant();
                    int k = st.Params.IndexOf(name);
                    if (k < 0) { st.Params.Add(name); k = st.Params.Count - 1; }
                    sb.Append('$').Append(k + 1);
                    break;
                case Kind.Word:
                    string w = t.Text.ToLowerInvariant();
                    int next = NextSolid(tokens, i);
                    if (w == "select" && next >= 0 && tokens[next].Text.Equals("top", StringComparison.OrdinalIgnoreCase))
                    {
                        int n = NextSolid(tokens, next);
                        limits.Push((depth, tokens[n].Text));
                        sb.Append(t.Text);
                        i = n;
                    }
                    else if (w == "getdate" && next >= 0 && tokens[next].Text == "(")
                    {
                        sb.Append("localtimestamp(3)");
                        i = NextSolid(tokens, next);
                    }
                    else if (w == "int" && next >= 0 && tokens[next].Text.Equals("identity", StringComparison.OrdinalIgnoreCase))
                    {
                        sb.Append("serial");
                        i = tokens.FindIndex(next, x => x.Text == ")");
                    }
                    else if (w == "datetime") sb.Append("timestamp(3)");
                    else if (w == "nvarchar") sb.Append("varchar");
                    else if (w == "ntext") sb.Append("text");
                    else sb.Append(t.Text);
                    break;
                case Kind.Sym:
                    if (t.Text == "(") depth++;
                    if (t.Text == ")")
                    {
                        CloseLimits(sb, limits, depth);
                        depth--;
                    }
                    if (t.Text == "+" && (IsStr(tokens, PrevSolid(tokens, i)) || IsStr(tokens, NextSolid(tokens, i))))
                        sb.Append("||");
                    else sb.Append(t.Text);
                    break;
                default:
                    sb.Append(t.Text);
                    break;
            }
        }
        CloseLimits(sb, limits, 0);
        st.Sql = sb.ToString();
        return st;
    }

    static void CloseLimits(StringBuilder sb, Stack<(int depth, string n)> limits, int depth)
    {
        while (limits.Count > 0 && limits.Peek().depth >= depth)
            sb.Append(" limit ").Append(limits.Pop().n);
    }

    static bool IsStr(List<Token> tokens, int i) => i >= 0 && tokens[i].Kind == Kind.Str;

    static int NextSolid(List<Token> tokens, int i)
    {
        for (int j = i + 1; j < tokens.Count; j++) if (tokens[j].Kind != Kind.Space) return j;
        return -1;
    }

    static int PrevSolid(List<Token> tokens, int i)
    {
        for (int j = i - 1; j >= 0; j--) if (tokens[j].Kind != Kind.Space) return j;
        return -1;
    }

    static bool IsNameChar(char c) =>
        char.IsLetterOrDigit(c) || c == '_' || c == '#' ||
        char.GetUnicodeCategory(c) == UnicodeCategory.ConnectorPunctuation;

    static IEnumerable<Token> Tokenize(string s)
    {
        int i = 0;
        while (i < s.Length)
        {
            char c = s[i];
            int start = i;
            if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < s.Length && s[i + 1] == '\''))
            {
                i = s.IndexOf('\'', i) + 1;
                while (i < s.Length)
                {
                    if (s[i] == '\'' && i + 1 < s.Length && s[i + 1] == '\'') i += 2;
                    else if (s[i] == '\'') { i++; break; }
                    else i++;
                }
                yield return new Token(Kind.Str, s.Substring(start, i - start));
            }
            else if (c == '[')
            {
                int end = s.IndexOf(']', i);
                if (end < 0) end = s.Length - 1;
                // [name] is a quoted name in T-SQL; names are folded to lower case here.
                yield return new Token(Kind.Word, "\"" + s.Substring(i + 1, end - i - 1).ToLowerInvariant() + "\"");
                i = end + 1;
            }
            else if (c == '-' && i + 1 < s.Length && s[i + 1] == '-')
            {
                while (i < s.Length && s[i] != '\n') i++;
                yield return new Token(Kind.Space, " ");
            }
            else if (char.IsWhiteSpace(c))
            {
                while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
                yield return new Token(Kind.Space, s.Substring(start, i - start));
            }
            else if (c == '@' && i + 1 < s.Length && IsNameChar(s[i + 1]))
            {
                i++;
                while (i < s.Length && IsNameChar(s[i])) i++;
                yield return new Token(Kind.Param, s.Substring(start, i - start));
            }
            else if (IsNameChar(c))
            {
                while (i < s.Length && (IsNameChar(s[i]) || s[i] == '.')) i++;
                yield return new Token(Kind.Word, s.Substring(start, i - start));
            }
            else
            {
                i++;
                yield return new Token(Kind.Sym, c.ToString());
            }
        }
    }
}
