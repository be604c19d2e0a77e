// Sustituto de SQL Server para este proyecto (ejecuciones locales y pruebas); NO es parte del producto.
// Reescribe el T-SQL en línea que envían los repositorios (BombasRepository, ClienteRepository,
// DespachoRepository) para que PostgreSQL lo ejecute con los resultados de SQL Server. Atiende justo lo
// que usan: sugerencias de tabla (NOLOCK), TOP n, alias como literal de cadena 'Alias',
// CONVERT(tipo, expr[, estilo]), CAST(expr AS DATETIME) y LIKE sin distinguir mayúsculas (la
// intercalación _CI_ habitual de SQL Server). ISNULL, + entre cadenas, datetime - n y LIKE sobre una
// columna int los atiende compat.sql; los marcadores @nombre se quedan (Npgsql enlaza parámetros con nombre).
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

static class TSql
{
    const RegexOptions I = RegexOptions.IgnoreCase;
    static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "SELECT", "WHEN", "THEN", "ELSE", "CASE", "LIKE", "AND", "OR", "NOT", "IN", "IS", "ON", "WHERE", "BY", "RETURN" };

    public static string Rewrite(string sql)
    {
        sql = Regex.Replace(sql, @"\s*\(\s*NOLOCK\s*\)", "", I);
        sql = Aliases(sql);
        string top = null;
        sql = Regex.Replace(sql, @"^(\s*SELECT\s+)TOP\s+(\d+)\s", m => { top = m.Groups[2].Value; return m.Groups[1].Value; }, I);
        sql = Functions(sql);
        sql = Regex.Replace(sql, @"\bLIKE\b", "ILIKE", I);   // la intercalación habitual de SQL Server (CI) no distingue mayúsculas
        if (top != null) sql = sql.TrimEnd().TrimEnd(';') + "\nLIMIT " + top;
        return sql;
    }

    // Un literal de cadena que sigue a una expresión y cierra un elemento del select es un alias de columna: 'X' -> "X".
    static string Aliases(string sql)
    {
        var sb = new StringBuilder();
        int i = 0;
        while (i < sql.Length)
        {
            if (sql[i] == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
            {
                int eol = sql.IndexOf('\n', i);
                if (eol < 0) eol = sql.Length;
                sb.Append(sql, i, eol - i);
                i = eol;
                continue;
            }
            if (sql[i] != '\'') { sb.Append(sql[i++]); continue; }
            int end = LiteralEnd(sql, i);
            string literal = sql.Substring(i, end - i + 1);
            if (IsAlias(sql, i, end))
                sb.Append(" \"").Append(literal.Substring(1, literal.Length - 2).Replace("''", "'").Replace("\"", "\"\"")).Append('"');
            else sb.Append(literal);
            i = end + 1;
        }
        return sb.ToString();
    }

    static int LiteralEnd(string sql, int start)
    {
        int j = start + 1;
        while (j < sql.Length)
        {
            if (sql[j] == '\'')
            {
                if (j + 1 < sql.Length && sql[j + 1] == '\'') { j += 2; continue; }
                return j;
            }
            j++;
        }
        return sql.Length - 1;
    }

    static bool IsAlias(string sql, int start, int end)
    {
        int p = start - 1;
        while (p >= 0 && char.IsWhiteSpace(sql[p])) p--;
        if (p < 0) return false;
        bool afterExpression;
        if (sql[p] == ')' || sql[p] == '\'') afterExpression = true;
        else if (char.IsLetterOrDigit(sql[p]) || sql[p] == '_')
        {
            int q = p;
            while (q >= 0 && (char.IsLetterOrDigit(sql[q]) || sql[q] == '_')) q--;
            afterExpression = !Keywords.Contains(sql.Substring(q + 1, p - q));
        }
        else afterExpression = false;
        int n = end + 1;
        while (n < sql.Length && char.IsWhiteSpace(sql[n])) n++;
        bool endsItem = n >= sql.Length || sql[n] == ',' || Regex.IsMatch(sql.Substring(n), @"^FROM\b", I);
        return afterExpression && endsItem;
    }

    // CONVERT(tipo, expr[, estilo]) -> CAST(tsql_convert(expr, estilo) AS tipo) o CAST(expr AS tipo);
    // CAST(expr AS DATETIME) -> tsql_datetime(expr). Se hace desde la última llamada hacia atrás, así las internas van primero.
    static string Functions(string sql)
    {
        var calls = Regex.Matches(sql, @"\b(CONVERT|CAST)\s*\(", I);
        for (int k = calls.Count - 1; k >= 0; k--)
        {
            Match m = calls[k];
            int open = m.Index + m.Length - 1;
            int close = MatchingParen(sql, open);
            if (close < 0) continue;
            string inner = sql.Substring(open + 1, close - open - 1);
            string replacement;
            if (m.Groups[1].Value.Equals("CONVERT", StringComparison.OrdinalIgnoreCase))
            {
                List<string> args = SplitTopLevel(inner);
                if (args.Count < 2) continue;
                string expr = args.Count > 2 ? "tsql_convert(" + args[1].Trim() + ", " + args[2].Trim() + ")" : args[1].Trim();
                replacement = Cast(expr, args[0].Trim());
            }
            else
            {
                Match asType = Regex.Match(inner, @"^(.*)\bAS\s+(DATETIME)\s*$", I | RegexOptions.Singleline);
                if (!asType.Success) continue;
                replacement = Cast(asType.Groups[1].Value.Trim(), asType.Groups[2].Value);
            }
            sql = sql.Substring(0, m.Index) + replacement + sql.Substring(close + 1);
        }
        return sql;
    }

    static string Cast(string expr, string type) =>
        type.Equals("DATETIME", StringComparison.OrdinalIgnoreCase) ? "tsql_datetime(" + expr + ")" : "CAST(" + expr + " AS " + type + ")";

    static int MatchingParen(string sql, int open)
    {
        int depth = 0;
        for (int i = open; i < sql.Length; i++)
        {
            if (sql[i] == '\'') { i = LiteralEnd(sql, i); continue; }
            if (sql[i] == '(') depth++;
            else if (sql[i] == ')' && --depth == 0) return i;
        }
        return -1;
    }

    static List<string> SplitTopLevel(string s)
    {
        var parts = new List<string>();
        int depth = 0, start = 0;
        for (int i = 0; i < s.Length; i++)
        {
            if (s[i] == '\'') { i = LiteralEnd(s, i); continue; }
            if (s[i] == '(') depth++;
            else if (s[i] == ')') depth--;
            else if (s[i] == ',' && depth == 0) { parts.Add(s.Substring(start, i - start)); start = i + 1; }
        }
        parts.Add(s.Substring(start));
        return parts;
    }
}
