// SQL Server stand-in. No SQL Server can be had on these machines, so this small TDS server
// accepts the connections of Mono's System.Data.SqlClient (PRELOGIN without encryption, LOGIN7,
// SQL Batch and RPC sp_executesql) and hands every statement on to PostgreSQL through Npgsql,
// after Translator has rewritten the T-SQL forms that PostgreSQL spells otherwise.
// It is not SQL Server: only what this project's pages send is understood.
//
//   SqlServer --listen 127.0.0.1:14330 --pg "Host=...;Database=..."   serve TDS
//   SqlServer --load db/schema.sql --pg "Host=...;Database=..."         run a T-SQL script
using System.Net;
using System.Net.Sockets;
using System.Text;
using Npgsql;
using NpgsqlTypes;

static class Program
{
    static int Main(string[] args)
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        string listen = null, load = null, pg = null;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--listen") listen = args[i + 1];
            else if (args[i] == "--load") load = args[i + 1];
            else if (args[i] == "--pg") pg = args[i + 1];
        }
        if (pg == null || (listen == null) == (load == null))
        {
            Console.Error.WriteLine("usage: SqlServer (--listen host:port | --load file.sql) --pg <Npgsql connection string>");
            return 2;
        }
        pg += ";Options=-c DateStyle=ISO,MDY";
        if (load != null)
        {
            using var db = new NpgsqlConnection(pg);
            db.Open();
            foreach (var st in Translator.Translate(File.ReadAllText(load)))
                if (st.Sql != null) new NpgsqlCommand(st.Sql, db).ExecuteNonQuery();
            return 0;
        }
        int colon = listen.LastIndexOf(':');
        var listener = new TcpListener(IPAddress.Parse(listen.Substring(0, colon)), int.Parse(listen.Substring(colon + 1)));
        listener.Start();
        Console.WriteLine("SQL Server stand-in listening on " + listen);
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => new TdsSession(client, pg).Run()) { IsBackground = true }.Start();
        }
    }
}

class TdsSession
{
    const byte Prelogin = 0x12, Login7 = 0x10, SqlBatch = 0x01, Rpc = 0x03, Attention = 0x06, Reply = 0x04;
    const ushort DoneMore = 0x1, DoneError = 0x2, DoneCount = 0x10, DoneAttn = 0x20;
    // Chinese_PRC_CI_AS: LCID 0x0804 (code page 936) with case, kana and width ignored.
    static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
    static readonly Encoding Ansi = Encoding.GetEncoding(936);

    readonly TcpClient client;
    readonly NetworkStream net;
    readonly string pgConnection;
    NpgsqlConnection db;
    int packetSize = 4096;
    byte packetId;
    readonly MemoryStream outBuf = new MemoryStream();
    readonly BinaryWriter w;
    long lastDone = -1;

    public TdsSession(TcpClient client, string pg)
    {
        this.client = client;
        net = client.GetStream();
        pgConnection = pg;
        w = new BinaryWriter(outBuf, Encoding.Unicode);
    }

    public void Run()
    {
        try
        {
            while (true)
            {
                var msg = ReadMessage(out byte type);
                if (msg == null) break;
                switch (type)
                {
                    case Prelogin: SendPrelogin(); break;
                    case Login7: Login(msg); break;
                    case SqlBatch: Batch(msg); break;
                    case Rpc: RpcCall(msg); break;
                    case Attention: Done(0xFD, DoneAttn, 0); break;
                    default: Error("unsupported TDS message type " + type); Done(0xFD, DoneError, 0); break;
                }
                Flush();
            }
        }
        catch (IOException) { }
        catch (SocketException) { }
        catch (Exception e) { Console.Error.WriteLine(e); }
        finally
        {
            db?.Dispose();
            client.Close();
        }
    }

    byte[] ReadMessage(out byte type)
    {
        type = 0;
        var ms = new MemoryStream();
        var head = new byte[8];
        while (true)
        {
            if (!ReadExact(head)) return null;
            type = head[0];
            var body = new byte[((head[2] << 8) | head[3]) - 8];
            if (!ReadExact(body)) return null;
            ms.Write(body);
            if ((head[1] & 1) != 0) return ms.ToArray();
        }
    }

    bool ReadExact(byte[] buf)
    {
        int got = 0;
        while (got < buf.Length)
        {
            int n = net.Read(buf, got, buf.Length - got);
            if (n <= 0) return false;
            got += n;
        }
        return true;
    }

    void Flush()
    {
        var data = outBuf.ToArray();
        int chunk = packetSize - 8, off = 0;
        do
        {
            int len = Math.Min(chunk, data.Length - off);
            var packet = new byte[len + 8];
            packet[0] = Reply;
            packet[1] = (byte)(off + len >= data.Length ? 1 : 0);
            packet[2] = (byte)((len + 8) >> 8);
            packet[3] = (byte)(len + 8);
            packet[6] = ++packetId;
            Array.Copy(data, off, packet, 8, len);
            net.Write(packet);
            off += len;
        } while (off < data.Length);
        outBuf.SetLength(0);
        lastDone = -1;
    }

    void SendPrelogin()
    {
        // VERSION, ENCRYPTION (2 = not supported), INSTOPT, THREADID, MARS, terminator.
        byte[][] values = { new byte[] { 15, 0, 0, 0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
        int offset = values.Length * 5 + 1;
        for (int i = 0; i < values.Length; i++)
        {
            w.Write((byte)i);
            w.Write((byte)(offset >> 8)); w.Write((byte)offset);
            w.Write((byte)0); w.Write((byte)values[i].Length);
            offset += values[i].Length;
        }
        w.Write((byte)0xFF);
        foreach (var v in values) w.Write(v);
    }

    void Login(byte[] msg)
    {
        packetSize = Math.Clamp(BitConverter.ToInt32(msg, 8), 512, 32767);
        string database = Utf16(msg, BitConverter.ToUInt16(msg, 68), BitConverter.ToUInt16(msg, 70));
        db = new NpgsqlConnection(pgConnection);
        db.Open();
        EnvChange(1, Utf16Bytes(database.Length == 0 ? "master" : database), true);
        EnvChange(7, Collation, false);
        EnvChange(4, Utf16Bytes(packetSize.ToString()), true);
        var prog = Encoding.Unicode.GetBytes("Microsoft SQL Server");
        w.Write((byte)0xAD);
        w.Write((ushort)(1 + 4 + 1 + prog.Length + 4));
        w.Write((byte)1);
        w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        w.Write((byte)(prog.Length / 2)); w.Write(prog);
        w.Write(new byte[] { 15, 0, 0, 0 });
        Done(0xFD, 0, 0);
    }

    void EnvChange(byte kind, byte[] value, bool chars)
    {
        // B_VARCHAR values count characters, B_VARBYTE values count bytes.
        w.Write((byte)0xE3);
        w.Write((ushort)(1 + 1 + value.Length + 1));
        w.Write(kind);
        w.Write((byte)(chars ? value.Length / 2 : value.Length));
        w.Write(value);
        w.Write((byte)0);
    }

    static byte[] Utf16Bytes(string s) => Encoding.Unicode.GetBytes(s);
    static string Utf16(byte[] b, int off, int chars) => Encoding.Unicode.GetString(b, off, chars * 2);

    static int SkipAllHeaders(byte[] msg) => BitConverter.ToInt32(msg, 0);

    void Batch(byte[] msg)
    {
        int start = SkipAllHeaders(msg);
        string sql = Encoding.Unicode.GetString(msg, start, msg.Length - start);
        Execute(sql, new Dictionary<string, object>(), 0xFD);
    }

    void RpcCall(byte[] msg)
    {
        int p = SkipAllHeaders(msg);
        ushort nameLen = BitConverter.ToUInt16(msg, p); p += 2;
        string proc;
        if (nameLen == 0xFFFF) { proc = BitConverter.ToUInt16(msg, p) == 10 ? "sp_executesql" : "#" + BitConverter.ToUInt16(msg, p); p += 2; }
        else { proc = Utf16(msg, p, nameLen); p += nameLen * 2; }
        p += 2; // option flags
        var values = new List<(string name, object value)>();
        while (p < msg.Length && msg[p] != 0x80 && msg[p] != 0xFF)
        {
            string name = Utf16(msg, p + 1, msg[p]); p += 1 + msg[p] * 2;
            p++; // status flags
            values.Add((name, ReadValue(msg, ref p)));
        }
        if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || values.Count == 0)
        {
            Error("Could not find stored procedure '" + proc + "'.");
            Done(0xFE, DoneError, 0);
            return;
        }
        var args = new Dictionary<string, object>();
        foreach (var v in values.Skip(2)) args[v.name.TrimStart('@').ToLowerInvariant()] = v.value;
        bool ok = Execute((string)values[0].value, args, 0xFF);
        w.Write((byte)0x79); w.Write(0);
        Done(0xFE, ok ? (ushort)0 : DoneError, 0);
    }

    object ReadValue(byte[] m, ref int p)
    {
        byte type = m[p++];
        switch (type)
        {
            case 0x1F: return null;
            case 0x30: return (int)m[p++];
            case 0x32: return m[p++] != 0;
            case 0x34: p += 2; return (int)BitConverter.ToInt16(m, p - 2);
            case 0x38: p += 4; return BitConverter.ToInt32(m, p - 4);
            case 0x7F: p += 8; return BitConverter.ToInt64(m, p - 8);
            case 0x3E: p += 8; return BitConverter.ToDouble(m, p - 8);
            case 0x3D: p += 8; return Fixed(0x6F, m, p - 8, 8);
            case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x6E: case 0x24:
                {
                    p++; // max length
                    int len = m[p++];
                    p += len;
                    return len == 0 ? null : Fixed(type, m, p - len, len);
                }
            case 0x6A: case 0x6C:
                {
                    p++; p++; int scale = m[p++];
                    int len = m[p++];
                    p += len;
                    if (len == 0) return null;
                    var digits = new byte[16];
                    Array.Copy(m, p - len + 1, digits, 0, len - 1);
                    var d = new decimal(BitConverter.ToInt32(digits, 0), BitConverter.ToInt32(digits, 4), BitConverter.ToInt32(digits, 8), m[p - len] == 0, (byte)scale);
                    return d;
                }
            case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD:
                {
                    bool chars = type != 0xA5 && type != 0xAD;
                    ushort max = BitConverter.ToUInt16(m, p); p += 2;
                    if (chars) p += 5;
                    byte[] raw;
                    if (max == 0xFFFF) raw = ReadPlp(m, ref p);
                    else
                    {
                        ushort len = BitConverter.ToUInt16(m, p); p += 2;
                        if (len == 0xFFFF) raw = null;
                        else { raw = m.AsSpan(p, len).ToArray(); p += len; }
                    }
                    return raw == null ? null : !chars ? raw : (type == 0xE7 || type == 0xEF) ? Encoding.Unicode.GetString(raw) : Ansi.GetString(raw);
                }
            case 0x23: case 0x63: case 0x22:
                {
                    p += 4;
                    if (type != 0x22) p += 5;
                    int len = BitConverter.ToInt32(m, p); p += 4;
                    if (len < 0) return null;
                    p += len;
                    return type == 0x22 ? m.AsSpan(p - len, len).ToArray() : type == 0x63 ? Encoding.Unicode.GetString(m, p - len, len) : Ansi.GetString(m, p - len, len);
                }
            default:
                throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
        }
    }

    static object Fixed(byte type, byte[] m, int p, int len)
    {
        switch (type)
        {
            case 0x26: return len == 1 ? m[p] : len == 2 ? BitConverter.ToInt16(m, p) : len == 4 ? BitConverter.ToInt32(m, p) : (object)BitConverter.ToInt64(m, p);
            case 0x68: return m[p] != 0;
            case 0x6D: return len == 4 ? BitConverter.ToSingle(m, p) : BitConverter.ToDouble(m, p);
            case 0x6E: return (len == 4 ? BitConverter.ToInt32(m, p) : ((long)BitConverter.ToInt32(m, p) << 32) | BitConverter.ToUInt32(m, p + 4)) / 10000m;
            case 0x24: return new Guid(m.AsSpan(p, 16));
            default: // datetime: days since 1900-01-01, then 1/300 seconds
                if (len == 4) return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(m, p)).AddMinutes(BitConverter.ToUInt16(m, p + 2));
                return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(m, p)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(m, p + 4) / 0.3));
        }
    }

    static byte[] ReadPlp(byte[] m, ref int p)
    {
        ulong total = BitConverter.ToUInt64(m, p); p += 8;
        if (total == ulong.MaxValue) return null;
        var ms = new MemoryStream();
        while (true)
        {
            int len = BitConverter.ToInt32(m, p); p += 4;
            if (len == 0) return ms.ToArray();
            ms.Write(m, p, len); p += len;
        }
    }

    /// <summary>Runs every statement of the text; returns false after the first error.</summary>
    bool Execute(string tsql, Dictionary<string, object> args, byte doneToken)
    {
        try
        {
            foreach (var st in Translator.Translate(tsql))
            {
                if (st.IdentityOff != null)
                {
                    FollowIdentity(st.IdentityOff);
                    Done(doneToken, 0, 0);
                    continue;
                }
                using var cmd = new NpgsqlCommand(st.Sql, db);
                foreach (var name in st.Params)
                {
                    if (!args.TryGetValue(name, out var v)) throw new PostgresException("Must declare the scalar variable \"@" + name + "\".", "ERROR", "ERROR", "42P02");
                    var prm = new NpgsqlParameter { Value = v ?? DBNull.Value };
                    // Strings go untyped so that PostgreSQL reads them as the column they meet,
                    // as SQL Server converts them.
                    if (v == null || v is string) prm.NpgsqlDbType = NpgsqlDbType.Unknown;
                    cmd.Parameters.Add(prm);
                }
                using var r = cmd.ExecuteReader();
                bool any = false;
                do
                {
                    if (r.FieldCount == 0) continue;
                    any = true;
                    Done(doneToken, DoneCount, WriteResult(r), 0xC1);
                } while (r.NextResult());
                if (!any) Done(doneToken, DoneCount, Math.Max(0, r.RecordsAffected));
            }
            // A text with no statement for PostgreSQL (SET IDENTITY_INSERT ... ON) still ends.
            if (lastDone < 0) Done(doneToken, 0, 0);
            return true;
        }
        catch (Exception e) when (e is PostgresException || e is NpgsqlException || e is NotSupportedException || e is InvalidCastException)
        {
            Error(e is PostgresException pe ? pe.MessageText : e.Message);
            Done(doneToken, DoneError, 0);
            return false;
        }
    }

    void FollowIdentity(string table)
    {
        using var cmd = new NpgsqlCommand("select column_name from information_schema.columns where table_name=$1 and column_default like 'nextval%'", db);
        cmd.Parameters.Add(new NpgsqlParameter { Value = table });
        var column = (string)cmd.ExecuteScalar();
        using var set = new NpgsqlCommand("select setval(pg_get_serial_sequence('" + table.Replace("'", "''") + "','" + column + "'), coalesce((select max(" + column + ") from " + table + "), 0) + 1, false)", db);
        set.ExecuteNonQuery();
    }

    enum Col { Int, Float, Date, Bit, Text }

    long WriteResult(NpgsqlDataReader r)
    {
        int n = r.FieldCount;
        var rows = new List<object[]>();
        while (r.Read())
        {
            var row = new object[n];
            for (int i = 0; i < n; i++) row[i] = r.IsDBNull(i) ? null : r.GetValue(i);
            rows.Add(row);
        }
        var kinds = new Col[n];
        var sizes = new byte[n];
        w.Write((byte)0x81);
        w.Write((ushort)n);
        for (int i = 0; i < n; i++)
        {
            var t = r.GetFieldType(i);
            kinds[i] = t == typeof(short) || t == typeof(int) || t == typeof(long) ? Col.Int
                : t == typeof(double) || t == typeof(float) || t == typeof(decimal) ? Col.Float
                : t == typeof(DateTime) ? Col.Date : t == typeof(bool) ? Col.Bit : Col.Text;
            w.Write(0); // user type
            w.Write((ushort)1); // nullable
            switch (kinds[i])
            {
                case Col.Int:
                    // bigint, as PostgreSQL's count and sum give, goes as int when every value fits,
                    // as SQL Server's count and sum are int.
                    sizes[i] = (byte)(t == typeof(short) ? 2 : t == typeof(int) || rows.All(x => x[i] == null || (long)x[i] is >= int.MinValue and <= int.MaxValue) ? 4 : 8);
                    w.Write((byte)0x26); w.Write(sizes[i]); break;
                case Col.Float: w.Write((byte)0x6D); w.Write((byte)8); break;
                case Col.Date: w.Write((byte)0x6F); w.Write((byte)8); break;
                case Col.Bit: w.Write((byte)0x68); w.Write((byte)1); break;
                default: w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(Collation); break;
            }
            var name = Utf16Bytes(r.GetName(i) == "?column?" ? "" : r.GetName(i));
            w.Write((byte)(name.Length / 2)); w.Write(name);
        }
        foreach (var row in rows)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < n; i++)
            {
                var v = row[i];
                if (v == null)
                {
                    if (kinds[i] == Col.Text) w.Write(ulong.MaxValue); else w.Write((byte)0);
                    continue;
                }
                switch (kinds[i])
                {
                    case Col.Int:
                        w.Write(sizes[i]);
                        long l = Convert.ToInt64(v);
                        if (sizes[i] == 2) w.Write((short)l); else if (sizes[i] == 4) w.Write((int)l); else w.Write(l);
                        break;
                    case Col.Float: w.Write((byte)8); w.Write(Convert.ToDouble(v)); break;
                    case Col.Date:
                        var d = (DateTime)v;
                        w.Write((byte)8);
                        w.Write((d.Date - new DateTime(1900, 1, 1)).Days);
                        w.Write((uint)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3));
                        break;
                    case Col.Bit: w.Write((byte)1); w.Write((byte)((bool)v ? 1 : 0)); break;
                    default:
                        var bytes = Utf16Bytes(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
                        w.Write((ulong)bytes.Length);
                        if (bytes.Length > 0) { w.Write(bytes.Length); w.Write(bytes); }
                        w.Write(0);
                        break;
                }
            }
        }
        return rows.Count;
    }

    void Done(byte token, ushort status, long count, ushort command = 0xC5)
    {
        // Every DONE but the last of a reply says that more follows.
        if (lastDone >= 0)
        {
            var buf = outBuf.GetBuffer();
            buf[lastDone] |= (byte)DoneMore;
        }
        w.Write(token);
        lastDone = outBuf.Position;
        w.Write(status);
        w.Write(command);
        w.Write(count);
    }

    void Error(string text)
    {
        var msg = Utf16Bytes(text);
        var server = Utf16Bytes("stand-in");
        w.Write((byte)0xAA);
        w.Write((ushort)(4 + 1 + 1 + 2 + msg.Length + 1 + server.Length + 1 + 4));
        w.Write(50000); w.Write((byte)1); w.Write((byte)16);
        w.Write((ushort)(msg.Length / 2)); w.Write(msg);
        w.Write((byte)(server.Length / 2)); w.Write(server);
        w.Write((byte)0);
        w.Write(1);
    }
}
