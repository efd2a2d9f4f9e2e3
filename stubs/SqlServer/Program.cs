// SQL Server stand-in (stubs/SqlServer): SQL Server itself can't be had here, so this small
// TDS listener on 127.0.0.1 takes its place for the back end's runs and tests. It accepts a
// login without checking it, logs every call it receives (a procedure with its parameters, a
// SQL batch, a transaction request) as one JSON line to standard output and to a log file, and
// answers with no rows, except the rows that the files of rows/ give for a procedure (or for
// a SQL text, keyed by the text): those whose columns named like the call's parameters hold
// the parameters' values.
// Usage: SqlServer --port 14330 --log sql.log --rows <a rows file, or a folder of them>
using System.Buffers.Binary;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

// Reads the rows files once at start, then serves each accepted connection on its own task, with
// one shared log and the same rows, which nothing changes afterwards. Unlike SQL Server, it runs
// no statement, so data written by an INSERT or UPDATE never shows up in a later answer.
var options = new Dictionary<string, string>();
for (int i = 0; i + 1 < args.Length; i += 2) options[args[i].TrimStart('-')] = args[i + 1];
int port = int.Parse(options.GetValueOrDefault("port", "14330"));
string logPath = options.GetValueOrDefault("log", "sql.log");
string rowsPath = options.GetValueOrDefault("rows", "rows");
var rows = new JsonObject();
foreach (var file in Directory.Exists(rowsPath) ? Directory.GetFiles(rowsPath, "*.json").OrderBy(f => f).ToArray() : new[] { rowsPath })
{
    foreach (var entry in JsonNode.Parse(File.ReadAllText(file)).AsObject().ToList())
    {
        if (rows[entry.Key] is not JsonArray list) rows[entry.Key] = list = new JsonArray();
        foreach (var row in entry.Value.AsArray()) list.Add(row?.DeepClone());
    }
}
var log = new CallLog(logPath);

var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}, log {Path.GetFullPath(logPath)}");
while (true)
{
    var client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(() => new TdsSession(client, log, rows).Run());
}

class CallLog
{
    private readonly StreamWriter writer;
    public CallLog(string path)
    {
        writer = new StreamWriter(new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite)) { AutoFlush = true };
    }
    public void Write(JsonObject entry)
    {
        string line = entry.ToJsonString();
        lock (this)
        {
            writer.WriteLine(line);
            Console.WriteLine(line);
        }
    }
}

class TdsSession
{
    private readonly TcpClient client;
    private readonly NetworkStream stream;
    private readonly CallLog log;
    private readonly JsonObject rows;
    /// <summary>
    /// The packet size stays 4096 whatever the login asks for, and LoginAnswer reports that size.
    /// SQL Server can agree to the size the client requests.
    /// </summary>
    private int packetSize = 4096;
    private long transactionId;

    public TdsSession(TcpClient client, CallLog log, JsonObject rows)
    {
        this.client = client;
        stream = client.GetStream();
        this.log = log;
        this.rows = rows;
    }

    public void Run()
    {
        try
        {
            while (true)
            {
                var (type, message) = ReadMessage();
                if (message == null) break;
                switch (type)
                {
                    case 0x12: Send(0x04, PreLoginAnswer()); break;
                    case 0x10: Send(0x04, LoginAnswer()); break;
                    case 0x01: Send(0x04, Batch(message)); break;
                    case 0x03: Send(0x04, Rpc(message)); break;
                    case 0x0E: Send(0x04, Transaction(message)); break;
                    case 0x06: Send(0x04, Done(0xFD, 0x0020)); break;
                    // Any other message type, bulk load included, gets only an empty DONE token,
                    // and nothing is carried out.
                    default: Send(0x04, Done(0xFD, 0)); break;
                }
            }
        }
        catch (Exception ex) when (ex is IOException || ex is SocketException) { }
        catch (Exception ex) { Console.Error.WriteLine("stand-in error: " + ex); }
        finally { client.Close(); }
    }

    private (byte, byte[]) ReadMessage()
    {
        var body = new MemoryStream();
        byte type = 0;
        while (true)
        {
            var header = new byte[8];
            if (!ReadExactly(header)) return (0, null);
            type = header[0];
            int length = BinaryPrimitives.ReadUInt16BigEndian(header.AsSpan(2));
            var data = new byte[length - 8];
            if (!ReadExactly(data)) return (0, null);
            body.Write(data);
            if ((header[1] & 0x01) != 0) return (type, body.ToArray());
        }
    }

    private bool ReadExactly(byte[] buffer)
    {
        int read = 0;
        while (read < buffer.Length)
        {
            int n = stream.Read(buffer, read, buffer.Length - read);
            if (n == 0) return false;
            read += n;
        }
        return true;
    }

    private void Send(byte type, byte[] body)
    {
        int max = packetSize - 8, offset = 0;
        byte packetId = 1;
        do
        {
            int n = Math.Min(max, body.Length - offset);
            var packet = new byte[n + 8];
            packet[0] = type;
            packet[1] = (byte)(offset + n >= body.Length ? 0x01 : 0x00);
            BinaryPrimitives.WriteUInt16BigEndian(packet.AsSpan(2), (ushort)(n + 8));
            packet[6] = packetId++;
            Array.Copy(body, offset, packet, 8, n);
            stream.Write(packet);
            offset += n;
        } while (offset < body.Length);
    }

    private static byte[] PreLoginAnswer()
    {
        // options: VERSION, ENCRYPTION (not supported), INSTOPT, MARS; then their data
        byte[][] data = { new byte[] { 16, 0, 0, 0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[] { 0 } };
        byte[] tokens = { 0x00, 0x01, 0x02, 0x04 };
        var body = new MemoryStream();
        int offset = tokens.Length * 5 + 1;
        for (int i = 0; i < tokens.Length; i++)
        {
            body.WriteByte(tokens[i]);
            body.WriteByte((byte)(offset >> 8)); body.WriteByte((byte)offset);
            body.WriteByte(0); body.WriteByte((byte)data[i].Length);
            offset += data[i].Length;
        }
        body.WriteByte(0xFF);
        foreach (var d in data) body.Write(d);
        return body.ToArray();
    }

    private byte[] LoginAnswer()
    {
        var w = new TokenWriter();
        var ack = new TokenWriter();
        ack.Byte(1); ack.Bytes(0x74, 0x00, 0x00, 0x04); ack.BVarChar("SQL Server stand-in"); ack.Bytes(16, 0, 0, 0);
        w.Byte(0xAD); w.UShort(ack.Length); w.Bytes(ack.ToArray());
        // The database named in the login is ignored; the answer always reports master as the
        // current database.
        w.EnvChange(1, Encoding.Unicode.GetBytes("master"), Encoding.Unicode.GetBytes("master"), true);
        w.EnvChange(4, Encoding.Unicode.GetBytes(packetSize.ToString()), Encoding.Unicode.GetBytes(packetSize.ToString()), true);
        w.EnvChange(7, new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 }, Array.Empty<byte>(), false);
        w.Bytes(Done(0xFD, 0));
        return w.ToArray();
    }

    private static byte[] Done(byte token, ushort status)
    {
        var w = new TokenWriter();
        w.Byte(token); w.UShort(status); w.UShort(0); w.Bytes(new byte[8]);
        return w.ToArray();
    }

    private static int SkipAllHeaders(byte[] message)
    {
        return (int)BinaryPrimitives.ReadUInt32LittleEndian(message);
    }

    private byte[] Batch(byte[] message)
    {
        string text = Encoding.Unicode.GetString(message, SkipAllHeaders(message), message.Length - SkipAllHeaders(message));
        log.Write(new JsonObject { ["batch"] = text });
        var w = new TokenWriter();
        var answer = Matching(text, new JsonObject());
        if (answer.Count > 0) w.Rows(answer, 0xFD);
        w.Bytes(Done(0xFD, 0));
        return w.ToArray();
    }

    private byte[] Transaction(byte[] message)
    {
        int pos = SkipAllHeaders(message);
        int request = BinaryPrimitives.ReadUInt16LittleEndian(message.AsSpan(pos));
        var w = new TokenWriter();
        var descriptor = BitConverter.GetBytes(transactionId);
        // Only begin, commit and rollback send an ENVCHANGE. A save point or any other request is
        // only logged and answered with a bare DONE, and a rollback undoes nothing because no call
        // was carried out.
        switch (request)
        {
            case 5:
                transactionId = DateTime.UtcNow.Ticks;
                descriptor = BitConverter.GetBytes(transactionId);
                log.Write(new JsonObject { ["transaction"] = "begin" });
                w.EnvChange(8, descriptor, Array.Empty<byte>(), false);
                break;
            case 7:
                log.Write(new JsonObject { ["transaction"] = "commit" });
                w.EnvChange(9, Array.Empty<byte>(), descriptor, false);
                break;
            case 8:
                log.Write(new JsonObject { ["transaction"] = "rollback" });
                w.EnvChange(10, Array.Empty<byte>(), descriptor, false);
                break;
            default:
                log.Write(new JsonObject { ["transaction"] = "request " + request });
                break;
        }
        w.Bytes(Done(0xFD, 0));
        return w.ToArray();
    }

    private byte[] Rpc(byte[] message)
    {
        var r = new TokenReader(message, SkipAllHeaders(message));
        int nameLength = r.UShort();
        string name = nameLength == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "procid") : r.Unicode(nameLength);
        r.UShort(); // option flags
        var parameters = new JsonObject();
        var statement = new List<JsonNode>();
        while (r.Position < message.Length && message[r.Position] != 0x80 && message[r.Position] != 0xFF)
        {
            string parameter = r.Unicode(r.Byte()).TrimStart('@');
            r.Byte(); // status flags
            var value = r.TypedValue();
            if (name == "sp_executesql" && parameters.Count + statement.Count < 2) statement.Add(value);
            else parameters[parameter == "" ? parameters.Count.ToString() : parameter] = value;
        }
        if (name == "sp_executesql") log.Write(new JsonObject { ["batch"] = statement[0]?.DeepClone(), ["params"] = parameters.DeepClone() });
        else log.Write(new JsonObject { ["rpc"] = name, ["params"] = parameters.DeepClone() });

        var w = new TokenWriter();
        var answer = Matching(name == "sp_executesql" ? (string)statement[0] : name, parameters);
        if (answer.Count > 0) w.Rows(answer, 0xFF);
        // The return status is always 0 and no output parameter values come back, whatever the
        // procedure would have returned in SQL Server.
        w.Byte(0x79); w.Bytes(new byte[4]);
        w.Bytes(Done(0xFE, 0));
        return w.ToArray();
    }

    /// <summary>
    /// The key is looked up ignoring case, and values are compared as text ignoring case. A
    /// parameter that has no column of its name is not checked at all, so a row with no parameter
    /// columns answers every call. SQL Server would run the procedure or statement instead.
    /// </summary>
    private List<JsonObject> Matching(string procedure, JsonObject parameters)
    {
        var found = new List<JsonObject>();
        var list = rows.FirstOrDefault(p => string.Equals(p.Key, procedure, StringComparison.OrdinalIgnoreCase)).Value as JsonArray;
        if (list == null) return found;
        foreach (var row in list.OfType<JsonObject>())
        {
            bool match = parameters.All(p =>
            {
                var column = row.FirstOrDefault(c => string.Equals(c.Key, p.Key, StringComparison.OrdinalIgnoreCase));
                return column.Key == null || string.Equals(Text(column.Value), Text(p.Value), StringComparison.OrdinalIgnoreCase);
            });
            if (match) found.Add(row);
        }
        return found;
    }

    private static string Text(JsonNode node) => node == null ? null : node is JsonValue v && v.TryGetValue(out string s) ? s : node.ToJsonString();
}

class TokenReader
{
    private readonly byte[] data;
    public int Position;
    public TokenReader(byte[] data, int position) { this.data = data; Position = position; }
    public byte Byte() => data[Position++];
    public int UShort() { int v = BinaryPrimitives.ReadUInt16LittleEndian(data.AsSpan(Position)); Position += 2; return v; }
    public byte[] Take(int n) { var b = data.AsSpan(Position, n).ToArray(); Position += n; return b; }
    public string Unicode(int chars) => Encoding.Unicode.GetString(Take(chars * 2));

    public JsonNode TypedValue()
    {
        byte type = Byte();
        switch (type)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: // INTN BITN FLTN MONEYN DATETIMEN GUID
                {
                    Byte();
                    int n = Byte();
                    return n == 0 ? null : Fixed(type, Take(n));
                }
            case 0x6A: case 0x6C: // DECIMALN NUMERICN
                {
                    Byte(); Byte(); int scale = Byte();
                    int n = Byte();
                    if (n == 0) return null;
                    var b = Take(n);
                    var magnitude = new System.Numerics.BigInteger(b.AsSpan(1), isUnsigned: true);
                    decimal value = (decimal)magnitude / (decimal)Math.Pow(10, scale);
                    return JsonValue.Create(b[0] == 1 ? value : -value);
                }
            case 0x28: // DATEN
                {
                    int n = Byte();
                    return n == 0 ? null : JsonValue.Create(Date(Take(3)).ToString("yyyy-MM-dd"));
                }
            case 0x29: case 0x2A: case 0x2B: // TIMEN DATETIME2N DATETIMEOFFSETN
                {
                    int scale = Byte();
                    int n = Byte();
                    if (n == 0) return null;
                    var b = Take(n);
                    int timeLength = type == 0x29 ? n : type == 0x2A ? n - 3 : n - 5;
                    var time = new byte[8]; Array.Copy(b, time, timeLength);
                    var ticks = (long)(BitConverter.ToUInt64(time) * Math.Pow(10, 7 - scale));
                    if (type == 0x29) return JsonValue.Create(new TimeSpan(ticks).ToString());
                    return JsonValue.Create(Date(b.AsSpan(timeLength, 3).ToArray()).AddTicks(ticks).ToString("yyyy-MM-ddTHH:mm:ss.FFFFFFF"));
                }
            case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD: case 0x22: case 0x23: case 0x63: case 0xF1:
                {
                    bool text = type != 0xA5 && type != 0xAD && type != 0x22;
                    bool unicode = type == 0xE7 || type == 0xEF || type == 0x63 || type == 0xF1;
                    byte[] value;
                    if (type == 0x22 || type == 0x23 || type == 0x63) // IMAGE TEXT NTEXT
                    {
                        Take(4); if (text) Take(5);
                        int tables = Byte(); for (int i = 0; i < tables; i++) Unicode(UShort());
                        int pointer = Byte();
                        if (pointer == 0) return null;
                        Take(pointer + 8);
                        value = Take((int)BinaryPrimitives.ReadUInt32LittleEndian(Take(4)));
                    }
                    else
                    {
                        int max = type == 0xF1 ? 0xFFFF : UShort();
                        if (type == 0xF1) { if (Byte() != 0) { Unicode(Byte()); Unicode(Byte()); Unicode(UShort()); } }
                        else if (text) Take(5);
                        value = max == 0xFFFF ? Plp() : Short();
                    }
                    if (value == null) return null;
                    return JsonValue.Create(unicode ? Encoding.Unicode.GetString(value) : text ? Encoding.Latin1.GetString(value) : Convert.ToHexString(value));
                }
            case 0x30: return JsonValue.Create((int)Byte());
            case 0x32: return JsonValue.Create(Byte() != 0);
            case 0x34: return Fixed(0x26, Take(2));
            case 0x38: return Fixed(0x26, Take(4));
            case 0x7F: return Fixed(0x26, Take(8));
            case 0x3E: return Fixed(0x6D, Take(8));
            case 0x3B: return Fixed(0x6D, Take(4));
            case 0x3D: return Fixed(0x6F, Take(8));
            // Parameter types not listed here, such as table-valued parameters, throw. Run prints
            // the error and closes the connection, whereas SQL Server accepts these types.
            default: throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
        }
    }

    private byte[] Short()
    {
        int n = UShort();
        return n == 0xFFFF ? null : Take(n);
    }

    private byte[] Plp()
    {
        ulong total = BitConverter.ToUInt64(Take(8));
        if (total == ulong.MaxValue) return null;
        var value = new MemoryStream();
        while (true)
        {
            int chunk = (int)BinaryPrimitives.ReadUInt32LittleEndian(Take(4));
            if (chunk == 0) return value.ToArray();
            value.Write(Take(chunk));
        }
    }

    private static DateTime Date(byte[] b) => new DateTime(1, 1, 1).AddDays(b[0] | b[1] << 8 | b[2] << 16);

    private static JsonNode Fixed(byte type, byte[] b)
    {
        switch (type)
        {
            case 0x26: return JsonValue.Create(b.Length == 1 ? b[0] : b.Length == 2 ? BitConverter.ToInt16(b) : b.Length == 4 ? BitConverter.ToInt32(b) : BitConverter.ToInt64(b));
            case 0x68: return JsonValue.Create(b[0] != 0);
            case 0x6D: return JsonValue.Create(b.Length == 4 ? BitConverter.ToSingle(b) : BitConverter.ToDouble(b));
            case 0x6E:
                long money = b.Length == 4 ? BitConverter.ToInt32(b) : (long)BitConverter.ToUInt32(b) << 32 | BitConverter.ToUInt32(b, 4);
                return JsonValue.Create(money / 10000m);
            case 0x6F:
                var day = new DateTime(1900, 1, 1);
                if (b.Length == 4) return JsonValue.Create(day.AddDays(BitConverter.ToUInt16(b)).AddMinutes(BitConverter.ToUInt16(b, 2)).ToString("yyyy-MM-ddTHH:mm:ss"));
                return JsonValue.Create(day.AddDays(BitConverter.ToInt32(b)).AddMilliseconds(BitConverter.ToUInt32(b, 4) * 10 / 3.0).ToString("yyyy-MM-ddTHH:mm:ss.FFF"));
            default: return JsonValue.Create(new Guid(b).ToString());
        }
    }
}

class TokenWriter
{
    private readonly MemoryStream body = new MemoryStream();
    public int Length => (int)body.Length;
    public byte[] ToArray() => body.ToArray();
    public void Byte(byte b) => body.WriteByte(b);
    public void Bytes(params byte[] b) => body.Write(b);
    public void UShort(int v) { Byte((byte)v); Byte((byte)(v >> 8)); }
    public void BVarChar(string s) { Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

    public void EnvChange(byte type, byte[] newValue, byte[] oldValue, bool unicode)
    {
        int divisor = unicode ? 2 : 1;
        Byte(0xE3); UShort(3 + newValue.Length + oldValue.Length);
        Byte(type);
        Byte((byte)(newValue.Length / divisor)); Bytes(newValue);
        Byte((byte)(oldValue.Length / divisor)); Bytes(oldValue);
    }

    // COLMETADATA and ROW tokens for the given rows: a column's type follows its first
    // non-null value (number: bigint, or float when any value has a fraction; true/false: bit, else nvarchar).
    public void Rows(List<JsonObject> rows, byte done)
    {
        // Only bigint, float, bit and nvarchar(max) columns are ever sent. A date or decimal in a
        // rows file therefore reaches the client as nvarchar or float, not as the type a real
        // table column would have.
        var columns = rows.SelectMany(r => r.Select(c => c.Key)).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        var kinds = columns.Select(c => rows.Select(r => Value(r, c)).Where(v => v != null).Select(Kind)
            .DefaultIfEmpty('s').Aggregate((first, next) => first == 'i' && next == 'f' ? 'f' : first)).ToList();
        Byte(0x81); UShort(columns.Count);
        for (int i = 0; i < columns.Count; i++)
        {
            Bytes(0, 0, 0, 0); UShort(0x0009); // user type, flags: nullable, updatable unknown
            switch (kinds[i])
            {
                case 'i': Byte(0x26); Byte(8); break;
                case 'f': Byte(0x6D); Byte(8); break;
                case 'b': Byte(0x68); Byte(1); break;
                default: Byte(0xE7); UShort(0xFFFF); Bytes(0x09, 0x04, 0xD0, 0x00, 0x34); break;
            }
            BVarChar(columns[i]);
        }
        foreach (var row in rows)
        {
            Byte(0xD1);
            for (int i = 0; i < columns.Count; i++)
            {
                var value = Value(row, columns[i]);
                if (kinds[i] == 's')
                {
                    if (value == null) { Bytes(BitConverter.GetBytes(ulong.MaxValue)); continue; }
                    var text = Encoding.Unicode.GetBytes(value is JsonValue v && v.TryGetValue(out string s) ? s : value.ToJsonString());
                    Bytes(BitConverter.GetBytes((ulong)text.Length));
                    if (text.Length > 0) { Bytes(BitConverter.GetBytes(text.Length)); Bytes(text); }
                    Bytes(0, 0, 0, 0);
                }
                else if (value == null) Byte(0);
                else if (kinds[i] == 'i') { Byte(8); Bytes(BitConverter.GetBytes(value.GetValue<long>())); }
                else if (kinds[i] == 'f') { Byte(8); Bytes(BitConverter.GetBytes(value.GetValue<double>())); }
                else { Byte(1); Byte((byte)(value.GetValue<bool>() ? 1 : 0)); }
            }
        }
        Byte(done); UShort(0x0011); UShort(0xC1); Bytes(BitConverter.GetBytes((long)rows.Count));
    }

    private static JsonNode Value(JsonObject row, string column) =>
        row.FirstOrDefault(c => string.Equals(c.Key, column, StringComparison.OrdinalIgnoreCase)).Value;

    private static char Kind(JsonNode value)
    {
        if (value is not JsonValue v) return 's';
        switch (v.GetValueKind())
        {
            case JsonValueKind.Number: return v.ToJsonString().IndexOfAny(new[] { '.', 'e', 'E' }) < 0 ? 'i' : 'f';
            case JsonValueKind.True: case JsonValueKind.False: return 'b';
            default: return 's';
        }
    }
}
