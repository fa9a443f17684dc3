// Stand-in for the SQL Server that CargaDocumentos.aspx talks to through System.Data.SqlClient (SQL Server
// can't be had here): it speaks enough TDS for Mono's SqlClient on 127.0.0.1:1433 (pre-login without
// encryption, login, SQL batches and sp_executesql calls) and runs each statement on PostgreSQL database
// sia, after rewriting the T-SQL forms that page uses (OPENROWSET over an .xls sheet, dbo., ISNULL, STR,
// + joining strings, identity columns, UPDATE ... FROM ... INNER JOIN).
using System.Buffers.Binary;
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using ExcelDataReader;
using Npgsql;
using NpgsqlTypes;

string postgres = args.Length > 0 ? args[0] : "Host=127.0.0.1;Database=sia;Username=sia;Password=sia";
Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
TcpListener listener = new TcpListener(IPAddress.Loopback, 1433);
listener.Start();
Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:1433");
while (true)
{
    TcpClient client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(() => new Session(client.GetStream(), postgres).Run());
}

/// <summary>One client connection: reads its requests (TDS messages) and answers each.</summary>
class Session(NetworkStream stream, string postgres)
{
    private byte packetId;

    public void Run()
    {
        try
        {
            while (Read(out byte type) is byte[] message)
            {
                // Only pre-login, login, batch and RPC messages get an answer. Any other message,
                // such as an attention request, is ignored, whereas SQL Server acknowledges an
                // attention request.
                switch (type)
                {
                    case 0x12: Send(PreLogin()); break;
                    case 0x10: Send(Login()); break;
                    case 0x01: Send(Batch(message)); break;
                    case 0x03: Send(Rpc(message)); break;
                }
            }
        }
        catch (IOException)
        {
        }
        stream.Dispose();
    }

    /// <summary>A whole message: the payloads of its packets up to the one marked end of message; null when the client is gone.</summary>
    private byte[] Read(out byte type)
    {
        MemoryStream message = new MemoryStream();
        byte[] header = new byte[8];
        type = 0;
        do
        {
            if (!Fill(header)) return null;
            type = header[0];
            byte[] payload = new byte[BinaryPrimitives.ReadUInt16BigEndian(header.AsSpan(2)) - 8];
            if (!Fill(payload)) return null;
            message.Write(payload);
        } while ((header[1] & 0x01) == 0);
        return message.ToArray();
    }

    private bool Fill(byte[] buffer)
    {
        for (int read = 0, n; read < buffer.Length; read += n)
        {
            if ((n = stream.Read(buffer, read, buffer.Length - read)) == 0) return false;
        }
        return true;
    }

    /// <summary>Sends a tabular result (type 0x04) in packets of at most 4096 bytes.</summary>
    private void Send(byte[] payload)
    {
        for (int offset = 0; offset < payload.Length; offset += 4088)
        {
            int size = Math.Min(4088, payload.Length - offset);
            byte[] packet = new byte[size + 8];
            packet[0] = 0x04;
            packet[1] = (byte)(offset + size >= payload.Length ? 0x01 : 0x00);
            BinaryPrimitives.WriteUInt16BigEndian(packet.AsSpan(2), (ushort)packet.Length);
            packet[6] = ++packetId;
            Array.Copy(payload, offset, packet, 8, size);
            stream.Write(packet);
        }
    }

    /// <summary>Options VERSION and ENCRYPTION (0x02: not supported), so that the login comes in clear.</summary>
    private static byte[] PreLogin()
    {
        return [0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF, 16, 0, 0x07, 0xD0, 0, 0, 0x02];
    }

    /// <summary>
    /// Every login succeeds because the login message is never read, unlike SQL Server, which
    /// checks the user and password.
    /// </summary>
    private static byte[] Login()
    {
        Tokens tokens = new Tokens();
        tokens.EnvChange(1, Tokens.BVarChar("sia"), Tokens.BVarChar("master"));
        tokens.EnvChange(7, [5, 0x09, 0x04, 0xD0, 0x00, 0x34], [0]);
        tokens.EnvChange(4, Tokens.BVarChar("4096"), Tokens.BVarChar("4096"));
        byte[] name = Tokens.BVarChar("SGCPD SQL Server stand-in");
        tokens.Token(0xAD, [0x01, 0x74, 0x00, 0x00, 0x04, .. name, 16, 0, 0, 0]);
        tokens.Done(0xFD, 0x00, 0);
        return tokens.ToArray();
    }

    private byte[] Batch(byte[] message)
    {
        int headers = BinaryPrimitives.ReadInt32LittleEndian(message);
        return Execute(Encoding.Unicode.GetString(message, headers, message.Length - headers), [], 0xFD);
    }

    /// <summary>sp_executesql: @stmt, @params, then the values of the statement's parameters.</summary>
    private byte[] Rpc(byte[] message)
    {
        int at = BinaryPrimitives.ReadInt32LittleEndian(message);
        at += BinaryPrimitives.ReadUInt16LittleEndian(message.AsSpan(at)) == 0xFFFF ? 4 : 2 + 2 * BinaryPrimitives.ReadUInt16LittleEndian(message.AsSpan(at));
        at += 2;
        List<(string Name, string Value)> parameters = [];
        while (at < message.Length)
        {
            string name = Encoding.Unicode.GetString(message, at + 1, 2 * message[at]);
            at += 1 + 2 * message[at] + 1;
            byte type = message[at];
            ushort max = BinaryPrimitives.ReadUInt16LittleEndian(message.AsSpan(at + 1));
            at += 3 + (type is 0xE7 or 0xA7 or 0xEF or 0xAF ? 5 : 0);
            parameters.Add((name, max == 0xFFFF ? Plp(message, ref at) : Short(message, ref at)));
        }
        Tokens tokens = new Tokens();
        // Every RPC is run as sp_executesql, whatever procedure it names: the first value is the
        // statement and the second, the parameter list, is skipped. SQL Server runs the procedure
        // that was named.
        byte[] result = Execute(parameters[0].Value, parameters.Skip(2).ToList(), 0xFE);
        if (result[0] != 0xAA) tokens.Raw([0x79, 0, 0, 0, 0]);
        tokens.Raw(result);
        return tokens.ToArray();
    }

    private static string Short(byte[] message, ref int at)
    {
        ushort length = BinaryPrimitives.ReadUInt16LittleEndian(message.AsSpan(at));
        at += 2;
        if (length == 0xFFFF) return null;
        at += length;
        return Encoding.Unicode.GetString(message, at - length, length);
    }

    private static string Plp(byte[] message, ref int at)
    {
        ulong total = BinaryPrimitives.ReadUInt64LittleEndian(message.AsSpan(at));
        at += 8;
        if (total == ulong.MaxValue) return null;
        MemoryStream value = new MemoryStream();
        for (int chunk; (chunk = BinaryPrimitives.ReadInt32LittleEndian(message.AsSpan(at))) > 0; at += chunk)
        {
            at += 4;
            value.Write(message, at, chunk);
        }
        at += 4;
        return Encoding.Unicode.GetString(value.ToArray());
    }

    /// <summary>Runs the statement and answers DONE (or DONEPROC) with its row count, or ERROR then DONE with the error status.</summary>
    private byte[] Execute(string sql, List<(string Name, string Value)> parameters, byte done)
    {
        Tokens tokens = new Tokens();
        try
        {
            using NpgsqlConnection connection = new NpgsqlConnection(postgres);
            connection.Open();
            Match excel = Regex.Match(sql, @"^\s*select\s+\*\s+into\s+(\w+)\s+from\s+openrowset\s*\(\s*'[^']*'\s*,\s*'[^']*database=([^';]*)'\s*,\s*'select\s+\*\s+from\s+\[(\w+)\$\]'\s*\)\s*$", RegexOptions.IgnoreCase);
            // Only a row count is sent back, never columns or rows, so a SELECT returns no result
            // set, unlike SQL Server.
            long count = excel.Success ? Sheet.Import(connection, excel.Groups[1].Value, excel.Groups[2].Value, excel.Groups[3].Value) : Run(connection, sql, parameters);
            tokens.Done(done, 0x10, count);
        }
        catch (Exception error)
        {
            Console.Error.WriteLine(error.Message + " in: " + sql);
            tokens.Error(error.Message);
            tokens.Done(0xFD, 0x02, 0);
        }
        return tokens.ToArray();
    }

    private static int Run(NpgsqlConnection connection, string sql, List<(string Name, string Value)> parameters)
    {
        using NpgsqlCommand command = new NpgsqlCommand(Translate(sql), connection);
        foreach ((string name, string value) in parameters)
        {
            // Each parameter arrives here as text, and PostgreSQL is left to infer its type,
            // whereas SQL Server keeps the declared type.
            command.Parameters.Add(new NpgsqlParameter(name.TrimStart('@'), NpgsqlDbType.Unknown) { Value = (object)value ?? DBNull.Value });
        }
        return command.ExecuteNonQuery();
    }

    /// <summary>The T-SQL forms of CargaDocumentos in PostgreSQL's words.</summary>
    public static string Translate(string sql)
    {
        sql = Regex.Replace(sql, @"\bdbo\.", "", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"\bISNULL\s*\(", "coalesce(", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"\bSTR\s*\(([^()]*)\)", "lpad(round(($1)::numeric)::text, 10)", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"'(\s*)\+", "'$1||");
        sql = Regex.Replace(sql, @"\badd\s+(\w+)\s+int\s+identity\s*\(\s*1\s*,\s*1\s*\)", "add $1 serial", RegexOptions.IgnoreCase);
        return Regex.Replace(sql, @"^\s*update\s+(\w+)\s+set\s+(.*?)\s+from\s+\1\s+(\w+)\s+inner\s+join\s+(\w+)\s+(\w+)\s+on\s+(.*)$",
            "update $1 as $3 set $2 from $4 $5 where $6", RegexOptions.IgnoreCase | RegexOptions.Singleline);
    }
}

/// <summary>OPENROWSET over an .xls: a table named after the sheet's header row, a row a data row.</summary>
static class Sheet
{
    public static long Import(NpgsqlConnection connection, string table, string file, string sheet)
    {
        using FileStream stream = File.OpenRead(file);
        using IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream);
        while (!reader.Name.Equals(sheet, StringComparison.OrdinalIgnoreCase))
        {
            if (!reader.NextResult()) throw new InvalidOperationException("The sheet " + sheet + " is not in " + file);
        }
        List<object[]> rows = [];
        while (reader.Read())
        {
            rows.Add(Enumerable.Range(0, reader.FieldCount).Select(reader.GetValue).ToArray());
        }
        string[] columns = rows[0].TakeWhile(c => c != null).Select(c => c.ToString()).ToArray();
        List<object[]> data = rows.Skip(1).Where(r => r.Take(columns.Length).Any(v => v != null)).ToList();
        string[] types = columns.Select((c, i) => Type(data.Select(r => r[i]).Where(v => v != null).ToList())).ToArray();
        new NpgsqlCommand($"create table {table} ({string.Join(", ", columns.Select((c, i) => c + " " + types[i]))})", connection).ExecuteNonQuery();
        foreach (object[] row in data)
        {
            using NpgsqlCommand insert = new NpgsqlCommand($"insert into {table} values ({string.Join(", ", columns.Select((c, i) => "@p" + i))})", connection);
            for (int i = 0; i < columns.Length; i++)
            {
                insert.Parameters.AddWithValue("p" + i, types[i] == "text" ? (object)row[i]?.ToString() ?? DBNull.Value : row[i] ?? DBNull.Value);
            }
            insert.ExecuteNonQuery();
        }
        return data.Count;
    }

    /// <summary>As the ACE provider types a column: only numbers, a float; only dates, a datetime; else text.</summary>
    private static string Type(List<object> values)
    {
        if (values.Count > 0 && values.All(v => v is double)) return "double precision";
        if (values.Count > 0 && values.All(v => v is DateTime)) return "timestamp";
        return "text";
    }
}

/// <summary>A tabular result's tokens.</summary>
class Tokens
{
    private readonly MemoryStream bytes = new MemoryStream();

    public static byte[] BVarChar(string text) => [(byte)text.Length, .. Encoding.Unicode.GetBytes(text)];

    public void Raw(byte[] data) => bytes.Write(data);

    /// <summary>A token whose data follows a two-byte length.</summary>
    public void Token(byte type, byte[] data)
    {
        bytes.WriteByte(type);
        bytes.Write(BitConverter.GetBytes((ushort)data.Length));
        bytes.Write(data);
    }

    public void EnvChange(byte type, byte[] newValue, byte[] oldValue) => Token(0xE3, [type, .. newValue, .. oldValue]);

    public void Done(byte token, ushort status, long count)
    {
        bytes.WriteByte(token);
        bytes.Write(BitConverter.GetBytes(status));
        bytes.Write(BitConverter.GetBytes((ushort)0));
        bytes.Write(BitConverter.GetBytes(count));
    }

    public void Error(string message)
    {
        byte[] text = Encoding.Unicode.GetBytes(message);
        // Every failure is reported as error 50000, state 1, severity 16, carrying PostgreSQL's
        // message, rather than SQL Server's own error numbers.
        Token(0xAA, [.. BitConverter.GetBytes(50000), 1, 16, .. BitConverter.GetBytes((ushort)message.Length), .. text, .. BVarChar("sia"), 0, 0, 0, 0, 0]);
    }

    public byte[] ToArray() => bytes.ToArray();
}
