// Stands in for SQL Server, which these machines lack: speaks the part of TDS 7.4 that Mono's
// System.Data.SqlClient uses (PRELOGIN without encryption, LOGIN7 with any account, SQL batches and
// RPC sp_executesql) and runs the statements on one SQLite file, translating only the T-SQL that
// the project sends. Usage: SqlServer <port> <database file> [<T-SQL script run when the file is new>]
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

static class Program
{
    static readonly object DbLock = new object();
    static string connectionString;

    static void Main(string[] args)
    {
        int port = int.Parse(args[0]);
        bool isNew = !File.Exists(args[1]);
        connectionString = "Data Source=" + args[1];
        if (isNew && args.Length > 2)
        {
            using var db = new SqliteConnection(connectionString);
            db.Open();
            using var cmd = db.CreateCommand();
            cmd.CommandText = Translate(File.ReadAllText(args[2]));
            cmd.ExecuteNonQuery();
        }
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("SqlServer stand-in listening on 127.0.0.1:" + port);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            // Each connection gets its own thread and SQLite connection, but Execute holds DbLock,
            // so statements from all clients run one at a time. SQL Server, by contrast, runs
            // sessions concurrently.
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
    }

    /// <summary>The T-SQL that the project sends, in SQLite's words.</summary>
    static string Translate(string sql)
    {
        sql = Regex.Replace(sql, @"@@IDENTITY", "last_insert_rowid()", RegexOptions.IgnoreCase);
        // Only DATEDIFF in days, with a column name or GETDATE() on each side, is rewritten. SQL
        // Server's other date parts and argument forms reach SQLite untranslated.
        sql = Regex.Replace(sql, @"DATEDIFF\(\s*dd\s*,\s*(\w+|GETDATE\(\))\s*,\s*(\w+|GETDATE\(\))\s*\)",
            "CAST(julianday(date($2)) - julianday(date($1)) AS INTEGER)", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"GETDATE\(\)", "datetime('now','localtime')", RegexOptions.IgnoreCase);
        return Regex.Replace(sql, @"\bint\s+identity\s*\(\s*1\s*,\s*1\s*\)\s+primary\s+key", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
    }

    static void Serve(TcpClient client)
    {
        using var stream = client.GetStream();
        using var db = new SqliteConnection(connectionString);
        db.Open();
        try
        {
            while (true)
            {
                var (type, data) = ReadMessage(stream);
                if (data == null) return;
                var reply = new MemoryStream();
                switch (type)
                {
                    case 0x12:
                        reply.Write(new byte[] { 0, 0, 26, 0, 6, 1, 0, 32, 0, 1, 2, 0, 33, 0, 1, 3, 0, 34, 0, 0, 4, 0, 34, 0, 1, 0xFF,
                            16, 0, 0, 0, 0, 0, 2, 0, 0 });
                        break;
                    case 0x10:
                        // The login request is not read at all, so any user name and password are
                        // accepted. SQL Server instead checks the credentials and refuses a failed
                        // login.
                        Login(reply);
                        break;
                    case 0x01:
                        int skip = BitConverter.ToInt32(data, 0);
                        Execute(db, reply, Encoding.Unicode.GetString(data, skip, data.Length - skip), new List<SqliteParameter>());
                        break;
                    case 0x03:
                        Rpc(db, reply, data);
                        break;
                    case 0x06:
                        Done(reply, 0x20, 0);
                        break;
                    default:
                        Error(reply, "unsupported request " + type);
                        break;
                }
                WriteMessage(stream, reply.ToArray());
            }
        }
        catch (Exception e) when (e is IOException || e is ArgumentException || e is NotSupportedException)
        {
            // A broken or unsupported request ends this connection only.
        }
        finally { client.Close(); }
    }

    static (int, byte[]) ReadMessage(Stream s)
    {
        var data = new MemoryStream();
        int type = 0;
        while (true)
        {
            byte[] header = ReadExact(s, 8);
            if (header == null) return (0, null);
            type = header[0];
            int length = header[2] << 8 | header[3];
            data.Write(ReadExact(s, length - 8));
            if ((header[1] & 1) != 0) return (type, data.ToArray());
        }
    }

    static byte[] ReadExact(Stream s, int n)
    {
        byte[] buf = new byte[n];
        for (int read = 0; read < n;)
        {
            int got = s.Read(buf, read, n - read);
            if (got == 0) return null;
            read += got;
        }
        return buf;
    }

    static void WriteMessage(Stream s, byte[] data)
    {
        const int size = 4096 - 8;
        int offset = 0;
        byte id = 1;
        do
        {
            int n = Math.Min(size, data.Length - offset);
            bool last = offset + n >= data.Length;
            s.Write(new byte[] { 4, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, id++, 0 });
            s.Write(data, offset, n);
            offset += n;
        } while (offset < data.Length);
        s.Flush();
    }

    static void Login(MemoryStream r)
    {
        EnvChange(r, 1, "Company", "master");
        EnvChange(r, 2, "us_english", "");
        EnvChange(r, 4, "4096", "4096");
        r.Write(new byte[] { 0xE3, 8, 0, 7, 5, 9, 4, 0xD0, 0, 0x34, 0 });
        string name = "SqlServer stand-in";
        r.WriteByte(0xAD);
        WriteUShort(r, 10 + 2 * name.Length);
        r.Write(new byte[] { 1, 0x74, 0, 0, 4 });
        BVarChar(r, name);
        r.Write(new byte[] { 0x10, 0, 7, 0xD0 });
        Done(r, 0, 0);
    }

    static void EnvChange(MemoryStream r, byte type, string value, string old)
    {
        r.WriteByte(0xE3);
        WriteUShort(r, 3 + 2 * (value.Length + old.Length));
        r.WriteByte(type);
        BVarChar(r, value);
        BVarChar(r, old);
    }

    static void Rpc(SqliteConnection db, MemoryStream reply, byte[] data)
    {
        int p = BitConverter.ToInt32(data, 0);
        int nameLength = BitConverter.ToUInt16(data, p);
        p += nameLength == 0xFFFF ? 4 : 2 + 2 * nameLength;
        p += 2;
        string statement = null;
        var parameters = new List<SqliteParameter>();
        while (p < data.Length)
        {
            int n = data[p++];
            string name = Encoding.Unicode.GetString(data, p, 2 * n);
            p += 2 * n + 1;
            object value = ReadValue(data, ref p);
            if (name == "")
            {
                statement ??= (string)value;
            }
            else
            {
                parameters.Add(new SqliteParameter(name, value ?? DBNull.Value));
            }
        }
        Execute(db, reply, statement, parameters);
    }

    static object ReadValue(byte[] d, ref int p)
    {
        byte type = d[p++];
        switch (type)
        {
            case 0xE7: case 0xA7: case 0xAF: case 0xEF: case 0xA5: case 0xAD:
                {
                    int max = BitConverter.ToUInt16(d, p);
                    p += 2;
                    bool text = type != 0xA5 && type != 0xAD;
                    if (text) p += 5;
                    Encoding enc = type == 0xE7 || type == 0xEF ? Encoding.Unicode : Encoding.Latin1;
                    byte[] bytes;
                    if (max == 0xFFFF)
                    {
                        ulong total = BitConverter.ToUInt64(d, p);
                        p += 8;
                        if (total == ulong.MaxValue) return null;
                        var ms = new MemoryStream();
                        for (int chunk; (chunk = BitConverter.ToInt32(d, p)) != 0; p += chunk)
                        {
                            p += 4;
                            ms.Write(d, p, chunk);
                        }
                        p += 4;
                        bytes = ms.ToArray();
                    }
                    else
                    {
                        int len = BitConverter.ToUInt16(d, p);
                        p += 2;
                        if (len == 0xFFFF) return null;
                        bytes = d[p..(p + len)];
                        p += len;
                    }
                    return text ? enc.GetString(bytes) : bytes;
                }
            case 0x6C: case 0x6A:
                {
                    p += 1;
                    int scale = d[p + 1];
                    p += 2;
                    int len = d[p++];
                    if (len == 0) return null;
                    var magnitude = new System.Numerics.BigInteger(d[(p + 1)..(p + len)], isUnsigned: true);
                    double v = (double)magnitude / Math.Pow(10, scale) * (d[p] == 1 ? 1 : -1);
                    p += len;
                    return v;
                }
            default:
                {
                    p += 1;
                    int len = d[p++];
                    if (len == 0) return null;
                    int at = p;
                    p += len;
                    switch (type)
                    {
                        case 0x26: return len == 1 ? d[at] : len == 2 ? BitConverter.ToInt16(d, at) : len == 4 ? BitConverter.ToInt32(d, at) : BitConverter.ToInt64(d, at);
                        case 0x68: return d[at] != 0 ? 1 : 0;
                        case 0x6D: return len == 4 ? BitConverter.ToSingle(d, at) : BitConverter.ToDouble(d, at);
                        case 0x6F:
                            return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(d, at))
                                .AddMilliseconds(BitConverter.ToUInt32(d, at + 4) * 10 / 3.0).ToString("yyyy-MM-dd HH:mm:ss.fff");
                        default: throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
                    }
                }
        }
    }

    static void Execute(SqliteConnection db, MemoryStream reply, string sql, List<SqliteParameter> parameters)
    {
        var sets = new List<(string[] names, char[] types, List<object[]> rows)>();
        int affected;
        try
        {
            lock (DbLock)
            {
                using var cmd = db.CreateCommand();
                cmd.CommandText = Translate(sql);
                cmd.Parameters.AddRange(parameters);
                using var reader = cmd.ExecuteReader();
                do
                {
                    if (reader.FieldCount == 0) continue;
                    var names = new string[reader.FieldCount];
                    var decl = new string[reader.FieldCount];
                    var rows = new List<object[]>();
                    for (int i = 0; i < names.Length; i++)
                    {
                        names[i] = reader.GetName(i);
                        try { decl[i] = reader.GetDataTypeName(i); } catch (Exception) { decl[i] = ""; }
                    }
                    while (reader.Read())
                    {
                        var row = new object[names.Length];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                    var types = new char[names.Length];
                    for (int i = 0; i < names.Length; i++)
                    {
                        types[i] = ColumnType(decl[i], rows.Select(r => r[i]).FirstOrDefault(v => v != DBNull.Value));
                    }
                    sets.Add((names, types, rows));
                } while (reader.NextResult());
                affected = reader.RecordsAffected;
            }
        }
        catch (Exception e)
        {
            Error(reply, e.Message);
            return;
        }
        if (sets.Count == 0)
        {
            Done(reply, 0x10, Math.Max(affected, 0));
        }
        for (int s = 0; s < sets.Count; s++)
        {
            WriteResult(reply, sets[s].names, sets[s].types, sets[s].rows);
            Done(reply, s < sets.Count - 1 ? 0x11 : 0x10, sets[s].rows.Count);
        }
    }

    /// <summary>i int, f float, d datetime, s nvarchar(max): from the declared type, else from a value.</summary>
    static char ColumnType(string decl, object sample)
    {
        decl = (decl ?? "").ToUpperInvariant();
        if (decl.Contains("INT")) return 'i';
        if (decl.Contains("FLOAT") || decl.Contains("REAL") || decl.Contains("MONEY") || decl.Contains("DECIMAL")) return 'f';
        if (decl.Contains("DATE")) return 'd';
        if (decl == "" || decl == "BLOB")
        {
            if (sample is long) return 'i';
            if (sample is double) return 'f';
        }
        return 's';
    }

    static void WriteResult(MemoryStream r, string[] names, char[] types, List<object[]> rows)
    {
        r.WriteByte(0x81);
        WriteUShort(r, names.Length);
        for (int i = 0; i < names.Length; i++)
        {
            r.Write(new byte[] { 0, 0, 0, 0, 1, 0 });
            switch (types[i])
            {
                // Every 'i' column is described as a 4-byte int, even where SQL Server would
                // report bigint, smallint or tinyint.
                case 'i': r.Write(new byte[] { 0x26, 4 }); break;
                case 'f': r.Write(new byte[] { 0x6D, 8 }); break;
                case 'd': r.Write(new byte[] { 0x6F, 8 }); break;
                // Any column that is not an integer, float or date is described as nvarchar(max),
                // whatever its declared type or length. SQL Server instead describes each column
                // by its own type.
                default: r.Write(new byte[] { 0xE7, 0xFF, 0xFF, 9, 4, 0xD0, 0, 0x34 }); break;
            }
            BVarChar(r, names[i]);
        }
        foreach (var row in rows)
        {
            r.WriteByte(0xD1);
            for (int i = 0; i < names.Length; i++)
            {
                object v = row[i];
                bool isNull = v == null || v == DBNull.Value;
                switch (types[i])
                {
                    case 'i':
                        if (isNull) { r.WriteByte(0); break; }
                        r.WriteByte(4);
                        r.Write(BitConverter.GetBytes(v is string str ? (int.TryParse(str, out int n) ? n : 0) : Convert.ToInt32(v)));
                        break;
                    case 'f':
                        if (isNull) { r.WriteByte(0); break; }
                        r.WriteByte(8);
                        r.Write(BitConverter.GetBytes(v is string fs ? (double.TryParse(fs, NumberStyles.Float, CultureInfo.InvariantCulture, out double f) ? f : 0) : Convert.ToDouble(v)));
                        break;
                    case 'd':
                        if (isNull || !DateTime.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime t))
                        {
                            r.WriteByte(0);
                            break;
                        }
                        r.WriteByte(8);
                        r.Write(BitConverter.GetBytes((t.Date - new DateTime(1900, 1, 1)).Days));
                        r.Write(BitConverter.GetBytes((uint)Math.Round(t.TimeOfDay.TotalMilliseconds * 0.3)));
                        break;
                    default:
                        if (isNull) { r.Write(BitConverter.GetBytes(ulong.MaxValue)); break; }
                        byte[] bytes = Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
                        r.Write(BitConverter.GetBytes((ulong)bytes.Length));
                        if (bytes.Length > 0)
                        {
                            r.Write(BitConverter.GetBytes(bytes.Length));
                            r.Write(bytes);
                        }
                        r.Write(BitConverter.GetBytes(0));
                        break;
                }
            }
        }
    }

    static void Error(MemoryStream r, string message)
    {
        var body = new MemoryStream();
        // Every error carries this same number, with the SQLite exception message as its text. SQL
        // Server reports a number specific to each kind of error.
        body.Write(BitConverter.GetBytes(50000));
        body.Write(new byte[] { 1, 16 });
        WriteUShort(body, message.Length);
        body.Write(Encoding.Unicode.GetBytes(message));
        BVarChar(body, "SqlServer");
        BVarChar(body, "");
        body.Write(BitConverter.GetBytes(1));
        r.WriteByte(0xAA);
        WriteUShort(r, (int)body.Length);
        body.WriteTo(r);
        Done(r, 0x02, 0);
    }

    static void Done(MemoryStream r, int status, long count)
    {
        r.WriteByte(0xFD);
        WriteUShort(r, status);
        WriteUShort(r, 0);
        r.Write(BitConverter.GetBytes(count));
    }

    static void BVarChar(MemoryStream r, string s)
    {
        r.WriteByte((byte)s.Length);
        r.Write(Encoding.Unicode.GetBytes(s));
    }

    static void WriteUShort(MemoryStream r, int v)
    {
        r.Write(BitConverter.GetBytes((ushort)v));
    }
}
