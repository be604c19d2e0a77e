// Sustituto de SQL Server para este proyecto (ejecuciones locales y pruebas); NO es parte del producto.
// Las piezas de TDS 7.4 que necesita: leer solicitudes RPC y sus parámetros, escribir las respuestas del
// inicio de sesión, conjuntos de resultados (COLMETADATA/ROW), parámetros de salida (RETURNVALUE),
// errores y tokens DONE.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Text;

enum Kind { Int, Bit, Dec, Flt, DateTime, Text }

// Los pocos tipos de SQL Server con los que responde el sustituto.
class ColType
{
    public Kind Kind;
    public int Len;      // longitud en bytes de INTN/FLTN
    public int Scale;    // escala de DECIMALN
    public bool Plp;     // nvarchar(max)

    public ColType(Kind kind, int len = 0, int scale = 0, bool plp = false)
    {
        Kind = kind; Len = len; Scale = scale; Plp = plp;
    }

    // Tipo de una columna de resultado según el tipo CLR que da Npgsql y los valores guardados.
    public static ColType For(Type clr, IEnumerable<object> values)
    {
        if (clr == typeof(int)) return new ColType(Kind.Int, 4);
        if (clr == typeof(long)) return new ColType(Kind.Int, 8);
        if (clr == typeof(bool)) return new ColType(Kind.Bit, 1);
        if (clr == typeof(double)) return new ColType(Kind.Flt, 8);
        if (clr == typeof(DateTime)) return new ColType(Kind.DateTime, 8);
        if (clr == typeof(decimal))
        {
            // La mayor escala vista, acotada para que cada valor quepa en el decimal de SqlClient (28 cifras).
            int scale = 0, digits = 1;
            foreach (decimal d in values.Where(v => v != null).Select(v => (decimal)v))
            {
                scale = Math.Max(scale, (decimal.GetBits(d)[3] >> 16) & 0xFF);
                digits = Math.Max(digits, Math.Abs(decimal.Truncate(d)).ToString(CultureInfo.InvariantCulture).Length);
            }
            return new ColType(Kind.Dec, 17, Math.Max(0, Math.Min(scale, 28 - digits)));
        }
        bool plp = values.Any(v => v != null && Tds.AsText(v).Length > 4000);
        return new ColType(Kind.Text, 0, 0, plp);
    }
}

class Param
{
    public string Name;     // tal como llega, p. ej. "@solicitudid"
    public bool Output;     // fByRefValue
    public ColType Type;    // el tipo con el que se responde cuando es un parámetro de salida
    public string Text;     // el valor como texto invariante, null para NULL
}

class RpcRequest
{
    public string Proc;     // sin espacios, en minúsculas; "sp_executesql" para el id de procedimiento 10
    public List<Param> Params = new List<Param>();

    public string Describe() => Proc + "(" + string.Join(", ", Params.Select(p => p.Name).Where(n => n.Length > 0)) + ")";

    public static RpcRequest Parse(byte[] data)
    {
        var b = new Reader(data);
        uint headers = b.U32();                       // ALL_HEADERS (TDS 7.2+): se saltan
        b.Pos = (int)headers;
        var req = new RpcRequest();
        int nameLen = b.U16();
        if (nameLen == 0xFFFF)
        {
            int id = b.U16();
            // Any other system procedure id is rejected, whereas SQL Server also serves
            // sp_prepare, sp_execute and its other numbered system procedures.
            if (id != 10) throw new NotSupportedException("El sustituto de SQL Server no atiende el procedimiento de sistema con id " + id);
            req.Proc = "sp_executesql";
        }
        else req.Proc = b.Chars(nameLen).Trim().ToLowerInvariant();
        b.U16();                                      // indicadores de opciones
        while (b.Pos < data.Length && data[b.Pos] != 0xFF && data[b.Pos] != 0xFE)
            req.Params.Add(ReadParam(b));
        return req;
    }

    static Param ReadParam(Reader b)
    {
        var p = new Param { Name = b.Chars(b.U8()) };
        p.Output = (b.U8() & 0x01) != 0;
        int type = b.U8();
        var inv = CultureInfo.InvariantCulture;
        switch (type)
        {
            case 0x26: // INTN
            {
                int max = b.U8(), len = b.U8();
                p.Type = new ColType(Kind.Int, max);
                if (len > 0)
                {
                    ulong raw = b.UInt(len);
                    long v = len == 1 ? (long)raw : len == 2 ? (short)raw : len == 4 ? (int)raw : (long)raw;
                    p.Text = v.ToString(inv);
                }
                break;
            }
            case 0x68: // BITN
            {
                b.U8();
                int len = b.U8();
                p.Type = new ColType(Kind.Bit, 1);
                if (len > 0) p.Text = b.U8() != 0 ? "true" : "false";
                break;
            }
            case 0x6A: case 0x6C: // DECIMALN, NUMERICN
            {
                b.U8(); b.U8();
                int scale = b.U8(), len = b.U8();
                p.Type = new ColType(Kind.Dec, 17, scale);
                if (len > 0)
                {
                    int sign = b.U8();
                    var mag = new BigInteger(b.Bytes(len - 1), isUnsigned: true);
                    string digits = mag.ToString(inv).PadLeft(scale + 1, '0');
                    if (scale > 0) digits = digits.Insert(digits.Length - scale, ".");
                    p.Text = (sign == 0 && !mag.IsZero ? "-" : "") + digits;
                }
                break;
            }
            case 0x6D: // FLTN
            {
                int max = b.U8(), len = b.U8();
                p.Type = new ColType(Kind.Flt, max);
                if (len == 4) p.Text = BitConverter.Int32BitsToSingle((int)b.U32()).ToString("R", inv);
                else if (len == 8) p.Text = BitConverter.Int64BitsToDouble((long)b.UInt(8)).ToString("R", inv);
                break;
            }
            case 0x6F: // DATETIMN: días desde 1900-01-01 y 1/300 s
            {
                b.U8();
                int len = b.U8();
                p.Type = new ColType(Kind.DateTime, 8);
                DateTime day0 = new DateTime(1900, 1, 1);
                if (len == 8)
                {
                    int days = (int)b.U32();
                    uint ticks = b.U32();
                    p.Text = day0.AddDays(days).AddMilliseconds(Math.Round(ticks * 10.0 / 3.0)).ToString("yyyy-MM-dd HH:mm:ss.fff", inv);
                }
                break;
            }
            case 0xE7: case 0xEF: // NVARCHAR, NCHAR (0xFFFF = nvarchar(max), enviado como PLP)
            {
                int max = b.U16();
                b.Bytes(5);                           // intercalación
                p.Type = new ColType(Kind.Text, 0, 0, max == 0xFFFF);
                if (max == 0xFFFF) p.Text = b.Plp();
                else
                {
                    int len = b.U16();
                    if (len != 0xFFFF) p.Text = Encoding.Unicode.GetString(b.Bytes(len));
                }
                break;
            }
            case 0xF1: // XML (PLP, UTF-16)
            {
                if (b.U8() == 1) { b.Chars(b.U8()); b.Chars(b.U8()); b.Chars(b.U16()); }
                p.Type = new ColType(Kind.Text, 0, 0, true);
                p.Text = b.Plp()?.TrimStart('\uFEFF');
                break;
            }
            default:
                throw new NotSupportedException("El sustituto de SQL Server no atiende el tipo de parámetro 0x" + type.ToString("X2") + " (" + p.Name + ")");
        }
        return p;
    }
}

class Reader
{
    readonly byte[] data;
    public int Pos;
    public Reader(byte[] data) { this.data = data; }

    public byte[] Bytes(int n)
    {
        if (Pos + n > data.Length) throw new InvalidDataException("Solicitud más corta de lo anunciado");
        byte[] r = new byte[n];
        Buffer.BlockCopy(data, Pos, r, 0, n);
        Pos += n;
        return r;
    }
    public int U8() => Bytes(1)[0];
    public int U16() => (int)UInt(2);
    public uint U32() => (uint)UInt(4);
    public ulong UInt(int n)                          // little-endian, n bytes
    {
        byte[] b = Bytes(n);
        ulong v = 0;
        for (int i = n - 1; i >= 0; i--) v = (v << 8) | b[i];
        return v;
    }
    public string Chars(int n) => Encoding.Unicode.GetString(Bytes(2 * n));
    public string Plp()
    {
        ulong total = UInt(8);
        if (total == ulong.MaxValue) return null;
        var s = new MemoryStream();
        for (uint chunk = U32(); chunk != 0; chunk = U32()) s.Write(Bytes((int)chunk));
        return Encoding.Unicode.GetString(s.ToArray());
    }
}

class Writer
{
    readonly MemoryStream s = new MemoryStream();
    public void U8(int v) => s.WriteByte((byte)v);
    public void U16(int v) { U8(v); U8(v >> 8); }
    public void U32(long v) { U16((int)(v & 0xFFFF)); U16((int)(v >> 16)); }
    public void U64(ulong v) { U32((long)(v & 0xFFFFFFFF)); U32((long)(v >> 32)); }
    public void Raw(byte[] b) => s.Write(b, 0, b.Length);
    public void BVarChar(string v) { U8(v.Length); Raw(Encoding.Unicode.GetBytes(v)); }
    public void UsVarChar(string v) { U16(v.Length); Raw(Encoding.Unicode.GetBytes(v)); }
    public byte[] ToArray() => s.ToArray();
    public int Length => (int)s.Length;
}

static class Tds
{
    public const byte DONE = 0xFD, DONEPROC = 0xFE, DONEINPROC = 0xFF;
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };   // SQL_Latin1_General_CP1_CI_AS
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    static readonly DateTime Day0 = new DateTime(1900, 1, 1);

    // Respuesta a PRELOGIN: versión, ENCRYPTION = no soportado (nada de TLS), sin instancia, sin MARS.
    public static byte[] PreloginReply()
    {
        var w = new Writer();
        int start = 4 * 5 + 1;
        byte[][] options = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
        byte[] ids = { 0, 1, 2, 4 };
        int offset = start;
        for (int i = 0; i < ids.Length; i++)
        {
            w.U8(ids[i]);
            w.U8(offset >> 8); w.U8(offset);
            w.U8(options[i].Length >> 8); w.U8(options[i].Length);
            offset += options[i].Length;
        }
        w.U8(0xFF);
        foreach (byte[] o in options) w.Raw(o);
        return w.ToArray();
    }

    // Respuesta a LOGIN7: se acepta cualquier usuario, contraseña y base de datos.
    public static byte[] LoginReply(byte[] login, out int packetSize)
    {
        var r = new Reader(login) { Pos = 4 };
        uint version = Math.Min(r.U32(), 0x74000004u);
        packetSize = (int)r.U32();
        if (packetSize < 512 || packetSize > 32767) packetSize = 4096;
        r.Pos = 68;
        int dbOffset = r.U16(), dbLength = r.U16();
        r.Pos = dbOffset;
        string database = dbLength > 0 ? r.Chars(dbLength) : "master";

        var w = new Writer();
        EnvChange(w, 1, database, "master");
        EnvChange(w, 4, packetSize.ToString(Inv), "4096");
        w.U8(0xE3); w.U16(8); w.U8(7); w.U8(5); w.Raw(Collation); w.U8(0);
        const string prog = "Microsoft SQL Server";
        w.U8(0xAD); w.U16(1 + 4 + 1 + 2 * prog.Length + 4);
        w.U8(1);
        w.U8((int)(version >> 24)); w.U8((int)(version >> 16)); w.U8((int)(version >> 8)); w.U8((int)version);
        w.BVarChar(prog);
        // The product version sent to the client is fixed, unlike SQL Server, which reports its
        // own build.
        w.Raw(new byte[] { 15, 0, 0x07, 0xD0 });
        WriteDone(w, DONE, 0, 0, 0);
        return w.ToArray();
    }

    static void EnvChange(Writer w, int type, string newValue, string oldValue)
    {
        w.U8(0xE3);
        w.U16(1 + 1 + 2 * newValue.Length + 1 + 2 * oldValue.Length);
        w.U8(type);
        w.BVarChar(newValue);
        w.BVarChar(oldValue);
    }

    public static byte[] Done(byte token, int status, int command, long rows)
    {
        var w = new Writer();
        WriteDone(w, token, status, command, rows);
        return w.ToArray();
    }

    static void WriteDone(Writer w, byte token, int status, int command, long rows)
    {
        w.U8(token); w.U16(status); w.U16(command); w.U64((ulong)rows);
    }

    // Token ERROR (clase 16, para que SqlClient lance una SqlException con el texto) y un DONE con el bit de error.
    public static byte[] ErrorReply(string message, byte doneToken)
    {
        if (message.Length > 4000) message = message.Substring(0, 4000);
        var w = new Writer();
        w.U8(0xAA);
        w.U16(4 + 1 + 1 + 2 + 2 * message.Length + 1 + 1 + 4);
        w.U32(50000); w.U8(1); w.U8(16);
        w.UsVarChar(message);
        w.BVarChar(""); w.BVarChar("");
        w.U32(1);
        WriteDone(w, doneToken, 0x02, 0, 0);
        return w.ToArray();
    }

    // Conjunto de resultados, parámetros de salida, estado de retorno y DONEPROC de una RPC.
    public static byte[] RpcReply(RpcRequest req, Result res)
    {
        var w = new Writer();
        if (res.Names.Count > 0)
        {
            w.U8(0x81); w.U16(res.Names.Count);
            for (int i = 0; i < res.Names.Count; i++)
            {
                // Every column is declared nullable whatever the query returns, unlike SQL Server,
                // which reports the nullability of each column.
                w.U32(0); w.U16(0x0001);              // tipo de usuario, indicadores: admite NULL
                TypeInfo(w, res.Types[i]);
                w.BVarChar(res.Names[i].Length > 128 ? res.Names[i].Substring(0, 128) : res.Names[i]);
            }
            foreach (object[] row in res.Rows)
            {
                w.U8(0xD1);
                for (int i = 0; i < row.Length; i++) Value(w, res.Types[i], row[i]);
            }
        }
        // The status and current-command fields are the same for every statement, while SQL Server
        // sets them according to the kind of statement that ran.
        WriteDone(w, DONEINPROC, 0x11, 0xC1, res.Names.Count > 0 ? res.Rows.Count : Math.Max(0, res.Affected));
        for (int i = 0; i < req.Params.Count; i++)
        {
            Param p = req.Params[i];
            if (!p.Output) continue;
            w.U8(0xAC); w.U16(i); w.BVarChar(p.Name); w.U8(0x01); w.U32(0); w.U16(0x0001);
            TypeInfo(w, p.Type);
            Value(w, p.Type, res.OutputValue(p));
        }
        // The return status is always 0, unlike SQL Server, which sends the value given by the
        // procedure's RETURN statement.
        w.U8(0x79); w.U32(0);                         // RETURNSTATUS 0
        WriteDone(w, DONEPROC, 0x00, 0xE0, 0);
        return w.ToArray();
    }

    static void TypeInfo(Writer w, ColType t)
    {
        switch (t.Kind)
        {
            case Kind.Int: w.U8(0x26); w.U8(t.Len); break;
            case Kind.Bit: w.U8(0x68); w.U8(1); break;
            case Kind.Dec: w.U8(0x6A); w.U8(17); w.U8(38); w.U8(t.Scale); break;
            case Kind.Flt: w.U8(0x6D); w.U8(t.Len); break;
            case Kind.DateTime: w.U8(0x6F); w.U8(8); break;
            default: w.U8(0xE7); w.U16(t.Plp ? 0xFFFF : 8000); w.Raw(Collation); break;
        }
    }

    public static string AsText(object v) =>
        v is string s ? s : v is DateTime d ? d.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", Inv).TrimEnd('.') : Convert.ToString(v, Inv);

    // Un valor de un ROW o RETURNVALUE; null (o DBNull) es NULL.
    static void Value(Writer w, ColType t, object v)
    {
        if (v is DBNull) v = null;
        switch (t.Kind)
        {
            case Kind.Int:
                if (v == null) { w.U8(0); break; }
                long n = Convert.ToInt64(v, Inv);
                w.U8(t.Len);
                for (int i = 0; i < t.Len; i++) w.U8((int)(n >> (8 * i)));
                break;
            case Kind.Bit:
                if (v == null) { w.U8(0); break; }
                w.U8(1); w.U8(Convert.ToBoolean(v, Inv) ? 1 : 0);
                break;
            case Kind.Flt:
                if (v == null) { w.U8(0); break; }
                w.U8(t.Len);
                if (t.Len == 4) w.U32(BitConverter.SingleToInt32Bits(Convert.ToSingle(v, Inv)));
                else w.U64((ulong)BitConverter.DoubleToInt64Bits(Convert.ToDouble(v, Inv)));
                break;
            case Kind.Dec:
            {
                if (v == null) { w.U8(0); break; }
                decimal d = Math.Round(Convert.ToDecimal(v, Inv), t.Scale, MidpointRounding.AwayFromZero);
                int[] bits = decimal.GetBits(d);
                int scale = (bits[3] >> 16) & 0xFF;
                var m = ((BigInteger)(uint)bits[2] << 64) | ((BigInteger)(uint)bits[1] << 32) | (uint)bits[0];
                m *= BigInteger.Pow(10, t.Scale - scale);
                byte[] mb = m.ToByteArray(isUnsigned: true);
                w.U8(17); w.U8(bits[3] < 0 ? 0 : 1);
                for (int i = 0; i < 16; i++) w.U8(i < mb.Length ? mb[i] : 0);
                break;
            }
            case Kind.DateTime:
            {
                if (v == null) { w.U8(0); break; }
                DateTime d = v is string s ? DateTime.Parse(s, Inv) : Convert.ToDateTime(v, Inv);
                int days = (d.Date - Day0).Days;
                long ticks = (long)Math.Round(d.TimeOfDay.Ticks * 3.0 / 100000.0);
                if (ticks >= 300L * 86400) { days++; ticks = 0; }
                w.U8(8); w.U32((uint)days); w.U32(ticks);
                break;
            }
            default:
            {
                byte[] b = v == null ? null : Encoding.Unicode.GetBytes(AsText(v));
                if (t.Plp)
                {
                    if (b == null) { w.U64(ulong.MaxValue); break; }
                    w.U64((ulong)b.Length);
                    if (b.Length > 0) { w.U32(b.Length); w.Raw(b); }
                    w.U32(0);
                }
                else if (b == null) w.U16(0xFFFF);
                else { w.U16(b.Length); w.Raw(b); }
                break;
            }
        }
    }
}
