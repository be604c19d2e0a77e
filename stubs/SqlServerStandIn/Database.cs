// Stand-in for SQL Server for this project (local runs and tests); NOT part of the product.
// Runs one RPC request on PostgreSQL through Npgsql and buffers its first result set.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Threading;
using Npgsql;
using NpgsqlTypes;

class Result
{
    public List<string> Names = new List<string>();
    public List<ColType> Types = new List<ColType>();
    public List<object[]> Rows = new List<object[]>();
    public int Affected;

    // An OUTPUT parameter's value: the first row's column of the same name, else what was sent.
    public object OutputValue(Param p)
    {
        string name = p.Name.Trim().TrimStart('@').ToLowerInvariant();
        int i = Names.FindIndex(n => n.ToLowerInvariant() == name);
        if (i >= 0 && Rows.Count > 0) return Rows[0][i];
        return p.Text;
    }
}

class Database
{
    readonly NpgsqlDataSource source;
    string compatPath;

    public Database(string connectionString)
    {
        source = NpgsqlDataSource.Create(connectionString);
    }

    // Loads compat.sql (idempotent); waits up to a minute for PostgreSQL to answer.
    public void LoadCompat(string path)
    {
        compatPath = path;
        for (int attempt = 1; ; attempt++)
        {
            try
            {
                using var conn = source.OpenConnection();
                using var cmd = new NpgsqlCommand(File.ReadAllText(path), conn);
                cmd.ExecuteNonQuery();
                return;
            }
            catch (Exception e) when (attempt < 60 && !(e is PostgresException))
            {
                Thread.Sleep(1000);
            }
            catch (Exception e)
            {
                Console.WriteLine("compat.sql not loaded: " + e.Message);
                return;
            }
        }
    }

    public Result Run(RpcRequest req)
    {
        if (req.Proc == "sp_reset_connection") return new Result();
        var parameters = new List<NpgsqlParameter>();
        string sql;
        bool inline = req.Proc == "sp_executesql";
        if (inline)
        {
            // @stmt, @params (declarations, not needed), then the statement's own parameters.
            if (req.Params.Count == 0 || req.Params[0].Text == null) throw new ArgumentException("sp_executesql without a statement");
            sql = TSql.Rewrite(req.Params[0].Text);
            foreach (Param p in req.Params.Skip(2))
                parameters.Add(Untyped(p.Name.Trim().TrimStart('@'), p.Text));
        }
        else
        {
            var args = new List<string>();
            foreach (Param p in req.Params)
            {
                string name = p.Name.Trim().TrimStart('@').ToLowerInvariant();
                parameters.Add(Untyped("", p.Text));
                args.Add((name.Length > 0 ? Quote(name) + " => " : "") + "$" + parameters.Count);
            }
            sql = "SELECT * FROM " + Quote(req.Proc) + "(" + string.Join(", ", args) + ")";
        }
        try
        {
            return Execute(sql, parameters);
        }
        catch (PostgresException e) when (inline && e.SqlState == "42883" && compatPath != null)
        {
            // The database may have been made anew after the start: load the helpers again, once.
            LoadCompat(compatPath);
            return Execute(sql, parameters.Select(p => Untyped(p.ParameterName, p.Value as string)).ToList());
        }
    }

    // Values go as untyped literals: PostgreSQL converts them to the declared parameter types.
    static NpgsqlParameter Untyped(string name, string text) =>
        new NpgsqlParameter(name, NpgsqlDbType.Unknown) { Value = (object)text ?? DBNull.Value };

    // A numeric with more digits than System.Decimal holds (PostgreSQL keeps every digit of a product
    // of quotients, where SQL Server cuts the scale) is read from its binary form and rounded.
    static object Numeric(NpgsqlDataReader reader, int i)
    {
        try { return reader.GetDecimal(i); }
        catch (OverflowException)
        {
            // ndigits, weight, sign, dscale (int16 each, big-endian), then ndigits base-10000 digits
            using var stream = reader.GetStream(i);
            byte[] b = new byte[stream.Length];
            stream.ReadExactly(b);
            int Word(int at) => (b[at] << 8) | b[at + 1];
            int count = Word(0), weight = (short)Word(2);
            BigInteger digits = 0;
            for (int k = 0; k < count; k++) digits = digits * 10000 + Word(8 + 2 * k);
            string text = (Word(4) == 0x4000 ? "-" : "") + digits + "E" + 4 * (weight - count + 1);
            return decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }

    static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

    Result Execute(string sql, List<NpgsqlParameter> parameters)
    {
        var res = new Result();
        var clrTypes = new List<Type>();
        var isVoid = new List<bool>();
        using var conn = source.OpenConnection();
        using var cmd = new NpgsqlCommand(sql, conn);
        cmd.Parameters.AddRange(parameters.ToArray());
        using (var reader = cmd.ExecuteReader())
        {
            for (int i = 0; i < reader.FieldCount; i++)
            {
                res.Names.Add(reader.GetName(i));
                isVoid.Add(reader.GetDataTypeName(i) == "void");      // a function returning void
                Type clr = isVoid[i] ? typeof(string) : reader.GetFieldType(i);
                clrTypes.Add(clr == typeof(DateOnly) ? typeof(DateTime) : clr);
            }
            while (reader.FieldCount > 0 && reader.Read())
            {
                var row = new object[reader.FieldCount];
                for (int i = 0; i < row.Length; i++)
                {
                    row[i] = isVoid[i] || reader.IsDBNull(i) ? null
                        : clrTypes[i] == typeof(decimal) ? Numeric(reader, i) : reader.GetValue(i);
                    if (row[i] is DateOnly date) row[i] = date.ToDateTime(TimeOnly.MinValue);
                }
                res.Rows.Add(row);
            }
            reader.Close();
            res.Affected = reader.RecordsAffected;
        }
        for (int i = 0; i < res.Names.Count; i++)
            res.Types.Add(ColType.For(clrTypes[i], res.Rows.Select(r => r[i])));
        return res;
    }
}
