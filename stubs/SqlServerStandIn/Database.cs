// Sustituto de SQL Server para este proyecto (ejecuciones locales y pruebas); NO es parte del producto.
// Ejecuta una solicitud RPC en PostgreSQL con Npgsql y guarda en memoria su primer conjunto de resultados.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Numerics;
using Npgsql;
using NpgsqlTypes;

class Result
{
    public List<string> Names = new List<string>();
    public List<ColType> Types = new List<ColType>();
    public List<object[]> Rows = new List<object[]>();
    public int Affected;

    // Valor de un parámetro OUTPUT: la columna del mismo nombre de la primera fila; si no, lo que se envió.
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

    public Database(string connectionString)
    {
        source = NpgsqlDataSource.Create(connectionString);
    }

    // Carga compat.sql (idempotente).
    public void LoadCompat(string path)
    {
        try
        {
            using var conn = source.OpenConnection();
            using var cmd = new NpgsqlCommand(File.ReadAllText(path), conn);
            cmd.ExecuteNonQuery();
        }
        catch (Exception e)
        {
            Console.WriteLine("compat.sql no cargado: " + e.Message);
        }
    }

    public Result Run(RpcRequest req)
    {
        var parameters = new List<NpgsqlParameter>();
        string sql;
        bool inline = req.Proc == "sp_executesql";
        if (inline)
        {
            // @stmt, @params (declaraciones, no hacen falta) y luego los parámetros propios de la sentencia.
            if (req.Params.Count == 0 || req.Params[0].Text == null) throw new ArgumentException("sp_executesql sin sentencia");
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
        return Execute(sql, parameters);
    }

    // Los valores van como literales sin tipo: PostgreSQL los convierte a los tipos declarados de los parámetros.
    static NpgsqlParameter Untyped(string name, string text) =>
        new NpgsqlParameter(name, NpgsqlDbType.Unknown) { Value = (object)text ?? DBNull.Value };

    // Un numeric con más cifras de las que caben en System.Decimal (PostgreSQL guarda todas las cifras de un
    // producto de cocientes, donde SQL Server recorta la escala) se lee de su forma binaria y se redondea.
    static object Numeric(NpgsqlDataReader reader, int i)
    {
        try { return reader.GetDecimal(i); }
        catch (OverflowException)
        {
            // ndigits, weight, sign, dscale (int16 cada uno, big-endian) y luego ndigits cifras en base 10000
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
        using var conn = source.OpenConnection();
        using var cmd = new NpgsqlCommand(sql, conn);
        cmd.Parameters.AddRange(parameters.ToArray());
        using (var reader = cmd.ExecuteReader())
        {
            for (int i = 0; i < reader.FieldCount; i++)
            {
                res.Names.Add(reader.GetName(i));
                clrTypes.Add(reader.GetFieldType(i));
            }
            while (reader.FieldCount > 0 && reader.Read())
            {
                var row = new object[reader.FieldCount];
                for (int i = 0; i < row.Length; i++)
                    row[i] = reader.IsDBNull(i) ? null
                        : clrTypes[i] == typeof(decimal) ? Numeric(reader, i) : reader.GetValue(i);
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
