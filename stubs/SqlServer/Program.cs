// Stand-in for SQL Server, for running the site where no SQL Server can be had. It is not
// SQL Server: a small TDS server on 127.0.0.1 that accepts any SQL login, hands each batch and
// each sp_executesql call to SQLite (Microsoft.Data.Sqlite) and sends back the rows, row counts
// and errors, with every column as NVARCHAR. It speaks only what the pages' SqlClient calls need.
// Usage: SqlServer <schema.sql> <database file> [port, 1433 by default]
// A new database file is created from the schema.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;

/// <summary>
/// Listens on loopback, gives each accepted client its own thread and SQLite connection, and loops
/// reading TDS messages. Pre-login and login get fixed replies, while batches and sp_executesql
/// calls go through Execute, which turns SQLite rows or errors into response tokens that Send
/// splits into packets.
/// </summary>
class Program
{
    /// <summary>
    /// One lock serves every connection, so statements from different clients run one at a time,
    /// whereas SQL Server runs sessions side by side.
    /// </summary>
    static readonly object Gate = new object();
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    static string database;

    static void Main(string[] args)
    {
        database = "Data Source=" + args[1];
        if (!File.Exists(args[1]))
        {
            using var con = new SqliteConnection(database);
            con.Open();
            new SqliteCommand(File.ReadAllText(args[0]), con).ExecuteNonQuery();
        }
        var listener = new TcpListener(IPAddress.Loopback, args.Length > 2 ? int.Parse(args[2]) : 1433);
        listener.Start();
        Console.WriteLine("SQL Server stand-in on " + listener.LocalEndpoint);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
    }

    static void Serve(TcpClient client)
    {
        using (client)
        using (var con = new SqliteConnection(database))
        {
            con.Open();
            NetworkStream stream = client.GetStream();
            try
            {
                while (true)
                {
                    var (type, payload) = ReadMessage(stream);
                    // A message of any other type, such as an attention that cancels a request, is
                    // read and dropped with no reply, whereas SQL Server acknowledges an
                    // attention.
                    if (type == 0x12) Send(stream, PreloginReply());
                    else if (type == 0x10) Send(stream, LoginReply());
                    else if (type == 0x01) Send(stream, Batch(con, payload));
                    else if (type == 0x03) Send(stream, Rpc(con, payload));
                }
            }
            catch (IOException) { } // the client closed the connection
        }
    }

    static (byte, byte[]) ReadMessage(Stream stream)
    {
        var payload = new MemoryStream();
        byte[] header = new byte[8];
        while (true)
        {
            stream.ReadExactly(header);
            byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
            stream.ReadExactly(body);
            payload.Write(body);
            if ((header[1] & 0x01) != 0) return (header[0], payload.ToArray());
        }
    }

    static void Send(Stream stream, byte[] payload)
    {
        byte id = 1;
        for (int at = 0; ; at += 4088, id++)
        {
            int size = Math.Min(4088, payload.Length - at);
            bool last = at + size >= payload.Length;
            stream.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((size + 8) >> 8), (byte)(size + 8), 0, 0, id, 0 });
            stream.Write(payload, at, size);
            if (last) break;
        }
    }

    static byte[] PreloginReply()
    {
        // VERSION at offset 11 (6 bytes), ENCRYPTION at 17 (1 byte: not supported), then the data.
        return new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 15, 0, 0x07, 0xD0, 0, 0, 2 };
    }

    static byte[] LoginReply()
    {
        var w = new Tokens();
        w.EnvChange(1, BVarchar("IT"), BVarchar("master"));
        w.EnvChange(7, new byte[] { 5 }.Concat(Collation).ToArray(), new byte[] { 0 });
        w.EnvChange(4, BVarchar("4096"), BVarchar("4096"));
        byte[] name = BVarchar("SQL Server stand-in");
        w.Byte(0xAD); w.UShort(1 + 4 + name.Length + 4); w.Byte(1);
        w.Bytes(0x74, 0x00, 0x00, 0x04); w.Bytes(name); w.Bytes(15, 0, 0x07, 0xD0);
        w.Done(0xFD, 0, 0);
        return w.ToArray();
    }

    static byte[] Batch(SqliteConnection con, byte[] payload)
    {
        int at = BitConverter.ToInt32(payload, 0);
        string sql = Encoding.Unicode.GetString(payload, at, payload.Length - at);
        return Execute(con, sql, new Dictionary<string, object>(), 0xFD);
    }

    /// <summary>An sp_executesql call: @stmt, @params, then the values, each by name.</summary>
    static byte[] Rpc(SqliteConnection con, byte[] payload)
    {
        var r = new BinaryReader(new MemoryStream(payload), Encoding.Unicode);
        r.BaseStream.Position = r.ReadInt32();
        if (r.ReadUInt16() != 0xFFFF) throw new IOException("only sp_executesql is served");
        r.ReadUInt16(); // the procedure's id
        r.ReadUInt16(); // option flags
        var values = new List<(string Name, object Value)>();
        while (r.BaseStream.Position < payload.Length)
        {
            string name = new string(r.ReadChars(r.ReadByte()));
            r.ReadByte(); // status
            values.Add((name, ReadValue(r)));
        }
        var parameters = values.Skip(2).ToDictionary(v => v.Name, v => v.Value, StringComparer.OrdinalIgnoreCase);
        var w = new Tokens();
        w.Bytes(Execute(con, (string)values[0].Value, parameters, 0xFF));
        w.Byte(0x79); w.Bytes(0, 0, 0, 0);
        w.Done(0xFE, 0, 0);
        return w.ToArray();
    }

    /// <summary>
    /// Only integer and character parameters are read; any other type throws an IOException, which
    /// Serve takes as the end of the connection, whereas SQL Server accepts parameters of every
    /// type.
    /// </summary>
    static object ReadValue(BinaryReader r)
    {
        byte type = r.ReadByte();
        if (type == 0x26) // INTN
        {
            r.ReadByte();
            byte length = r.ReadByte();
            byte[] value = r.ReadBytes(length);
            return length switch
            {
                0 => null,
                1 => (long)value[0],
                2 => (long)BitConverter.ToInt16(value),
                4 => (long)BitConverter.ToInt32(value),
                _ => BitConverter.ToInt64(value),
            };
        }
        if (type == 0xE7 || type == 0xEF || type == 0xA7 || type == 0xAF) // NVARCHAR, NCHAR, VARCHAR, CHAR
        {
            r.ReadUInt16();
            r.ReadBytes(5);
            ushort length = r.ReadUInt16();
            if (length == 0xFFFF) return null;
            byte[] value = r.ReadBytes(length);
            return type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(value) : Encoding.Latin1.GetString(value);
        }
        throw new IOException("parameter type 0x" + type.ToString("X2") + " is not served");
    }

    /// <summary>Runs the statements on SQLite and answers with their rows and counts, each
    /// statement's end marked with the token doneToken (DONE for a batch, DONEINPROC in a call).</summary>
    static byte[] Execute(SqliteConnection con, string sql, Dictionary<string, object> parameters, byte doneToken)
    {
        var w = new Tokens();
        try
        {
            lock (Gate)
            {
                var cmd = new SqliteCommand(sql, con);
                foreach (string name in Regex.Matches(sql, @"@\w+").Select(m => m.Value).Distinct())
                {
                    if (!parameters.TryGetValue(name, out object value))
                        throw new SqliteException("Must declare the scalar variable \"" + name + "\".", 1);
                    cmd.Parameters.AddWithValue(name, value ?? DBNull.Value);
                }
                using var reader = cmd.ExecuteReader();
                do
                {
                    if (reader.FieldCount == 0) continue;
                    w.Byte(0x81); w.UShort(reader.FieldCount);
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        w.Bytes(0, 0, 0, 0); w.UShort(0x0001); // user type; flags: nullable
                        w.Byte(0xE7); w.UShort(8000); w.Bytes(Collation);
                        w.Bytes(BVarchar(reader.GetName(i)));
                    }
                    long rows = 0;
                    for (; reader.Read(); rows++)
                    {
                        w.Byte(0xD1);
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            if (reader.IsDBNull(i)) { w.UShort(0xFFFF); continue; }
                            byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture));
                            w.UShort(text.Length); w.Bytes(text);
                        }
                    }
                    w.Done(doneToken, 0x11, rows);
                } while (reader.NextResult());
                int affected = reader.RecordsAffected;
                w.Done(doneToken, affected >= 0 ? 0x10 : 0, Math.Max(affected, 0));
            }
        }
        catch (SqliteException e)
        {
            w = new Tokens();
            byte[] message = Encoding.Unicode.GetBytes(e.Message);
            byte[] server = BVarchar("stand-in");
            // Every SQLite failure, including the undeclared variable, goes out as error 50000
            // with severity 16, whereas SQL Server gives each kind of error its own number.
            w.Byte(0xAA); w.UShort(4 + 1 + 1 + 2 + message.Length + server.Length + 1 + 4);
            w.Bytes(BitConverter.GetBytes(50000)); w.Bytes(1, 16);
            w.UShort(message.Length / 2); w.Bytes(message); w.Bytes(server); w.Byte(0); w.Bytes(1, 0, 0, 0);
            w.Done(doneToken, 0x02, 0);
        }
        return w.ToArray();
    }

    static byte[] BVarchar(string s)
    {
        return new[] { (byte)s.Length }.Concat(Encoding.Unicode.GetBytes(s)).ToArray();
    }

    class Tokens : MemoryStream
    {
        public void Byte(int b) { WriteByte((byte)b); }
        public void Bytes(params byte[] b) { Write(b); }
        public void UShort(int v) { Write(BitConverter.GetBytes((ushort)v)); }

        public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
        {
            Byte(0xE3); UShort(1 + newValue.Length + oldValue.Length); Byte(type); Bytes(newValue); Bytes(oldValue);
        }

        public void Done(byte token, int status, long count)
        {
            Byte(token); UShort(status); UShort(0); Write(BitConverter.GetBytes(count));
        }
    }
}
