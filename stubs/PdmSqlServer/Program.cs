// Stands in for the PDM vault's SQL Server database. A console program: it listens on the local TCP port given
// on its command line and speaks just enough of SQL Server's wire protocol (TDS) for System.Data.SqlClient to
// log in, run the SELECTs on Projects and Documents, begin and commit a transaction and run the parameterized
// UPDATEs of a folder's Name or a file's Filename, as the PDM console's Rename does; nothing else.
// The connection's Database names a vault of the vault stand-in (stubs/EPDM.Interop.epdm, under PDM_VAULTS).
// Projects has a row per vault folder, Documents a row per file; an UPDATE renames that folder or file through
// the vault stand-in, when the transaction commits.
using EPDM.Interop.epdm;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace PdmSqlServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("Listening on port " + args[0]);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
            }
        }
    }

    /// <summary>
    /// One client connection. A pooled connection keeps its socket and its login, so the session lasts as long
    /// as the socket.
    /// </summary>
    internal class Session
    {
        /// <summary>SQL_Latin1_General_CP1_CI_AS.</summary>
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        static readonly string[] IntColumns = { "ProjectID", "DocumentID", "Deleted" };
        static long _lastTransaction;

        readonly TcpClient _client;
        readonly Stream _stream;
        EdmVault5 _vault;
        long _transaction;
        List<Action> _pending;

        internal Session(TcpClient client)
        {
            _client = client;
            _stream = client.GetStream();
        }

        internal void Run()
        {
            using (_client)
            {
                try
                {
                    byte[] message;
                    while ((message = Read(out var type)) != null)
                    {
                        var reply = new BinaryWriter(new MemoryStream());
                        switch (type)
                        {
                            case 0x12: PreLogin(reply); break;
                            case 0x10: Login(message, reply); break;
                            // SQL batch and RPC start with ALL_HEADERS, whose first 4 bytes are its own length.
                            case 0x01: Select(Encoding.Unicode.GetString(message, BitConverter.ToInt32(message, 0), message.Length - BitConverter.ToInt32(message, 0)), reply); break;
                            case 0x0E: Transaction(BitConverter.ToUInt16(message, BitConverter.ToInt32(message, 0)), reply); break;
                            case 0x03: Update(message, reply); break;
                            default: throw new NotSupportedException("Request type " + type);
                        }
                        Send(((MemoryStream)reply.BaseStream).ToArray());
                    }
                }
                catch (Exception ex)
                {
                    // The client sees the connection close; the reason is told here.
                    Console.WriteLine(ex.Message);
                }
            }
        }

        /// <summary>A whole message: the packets up to the one whose status has the last-packet bit.</summary>
        byte[] Read(out byte type)
        {
            var message = new MemoryStream();
            var header = new byte[8];
            type = 0;
            do
            {
                if (!ReadFully(header))
                    return null;
                type = header[0];
                var body = new byte[(header[2] << 8 | header[3]) - 8];
                if (!ReadFully(body))
                    return null;
                message.Write(body, 0, body.Length);
            } while ((header[1] & 0x01) == 0);
            return message.ToArray();
        }

        bool ReadFully(byte[] buffer)
        {
            for (int at = 0, n; at < buffer.Length; at += n)
            {
                if ((n = _stream.Read(buffer, at, buffer.Length - at)) == 0)
                    return false;
            }
            return true;
        }

        /// <summary>Sends a reply in packets of at most 4096 bytes, the least packet size a client may ask for.</summary>
        void Send(byte[] data)
        {
            for (int at = 0, id = 1; ; id++)
            {
                var n = Math.Min(4088, data.Length - at);
                var last = at + n == data.Length;
                _stream.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, (byte)id, 0 }, 0, 8);
                _stream.Write(data, at, n);
                at += n;
                if (last)
                    break;
            }
        }

        /// <summary>VERSION, ENCRYPTION (not supported, so no TLS), INSTOPT, THREADID and MARS.</summary>
        static void PreLogin(BinaryWriter w)
        {
            var options = new[] { new byte[6], new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            var offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                w.Write(new byte[] { (byte)i, (byte)(offset >> 8), (byte)offset, 0, (byte)options[i].Length });
                offset += options[i].Length;
            }
            w.Write((byte)0xFF);
            foreach (var option in options)
                w.Write(option);
        }

        /// <summary>Any login is accepted; the database names the vault.</summary>
        void Login(byte[] login, BinaryWriter w)
        {
            // The database's offset and length in characters stand at bytes 68 and 70 of the login record.
            var database = Encoding.Unicode.GetString(login, BitConverter.ToUInt16(login, 68), BitConverter.ToUInt16(login, 70) * 2);
            _vault = new EdmVault5();
            _vault.Login(database);
            Token(w, 0xE3, b => { b.Write((byte)1); Name(b, database); Name(b, ""); });
            Token(w, 0xE3, b => { b.Write((byte)7); b.Write((byte)Collation.Length); b.Write(Collation); b.Write((byte)0); });
            Token(w, 0xAD, b => { b.Write((byte)1); b.Write(new byte[] { 0x74, 0, 0, 4 }); Name(b, "PdmSqlServer"); b.Write(new byte[] { 1, 0, 0, 0 }); });
            Done(w, 0xFD, 0, 0);
        }

        /// <summary>select columns from table [where column=number] [order by column [desc]]</summary>
        void Select(string sql, BinaryWriter w)
        {
            var m = Regex.Match(sql, @"^\s*select (.+?) from (\w+)(?: where (\w+)=(\d+))?(?: order by (\w+)( desc)?)?\s*$", RegexOptions.IgnoreCase);
            if (!m.Success)
                throw new NotSupportedException(sql);
            var columns = m.Groups[1].Value.Split(',').Select(c => c.Trim()).ToArray();
            var rows = Rows(m.Groups[2].Value);
            if (m.Groups[3].Success)
                rows = rows.Where(r => Equals(r[m.Groups[3].Value], int.Parse(m.Groups[4].Value)));
            if (m.Groups[5].Success)
                rows = m.Groups[6].Success ? rows.OrderByDescending(r => r[m.Groups[5].Value]) : rows.OrderBy(r => r[m.Groups[5].Value]);
            var list = rows.ToList();

            w.Write((byte)0x81);
            w.Write((ushort)columns.Length);
            foreach (var column in columns)
            {
                // User type, then the nullable flag.
                w.Write(0);
                w.Write((ushort)1);
                if (IsInt(column))
                {
                    w.Write(new byte[] { 0x26, 4 });
                }
                else
                {
                    w.Write((byte)0xE7);
                    w.Write((ushort)8000);
                    w.Write(Collation);
                }
                Name(w, column);
            }
            foreach (var row in list)
            {
                w.Write((byte)0xD1);
                foreach (var column in columns)
                {
                    if (IsInt(column))
                    {
                        w.Write((byte)4);
                        w.Write((int)row[column]);
                    }
                    else
                    {
                        var text = Encoding.Unicode.GetBytes((string)row[column]);
                        w.Write((ushort)text.Length);
                        w.Write(text);
                    }
                }
            }
            Done(w, 0xFD, 0x10, list.Count);
        }

        /// <summary>Begin (5), commit (7) or roll back (8) the session's transaction.</summary>
        void Transaction(ushort request, BinaryWriter w)
        {
            if (request == 5)
            {
                _pending = new List<Action>();
                _transaction = Interlocked.Increment(ref _lastTransaction);
                Token(w, 0xE3, b => { b.Write((byte)8); b.Write((byte)8); b.Write(_transaction); b.Write((byte)0); });
            }
            else
            {
                if (request == 7)
                    _pending.ForEach(update => update());
                _pending = null;
                Token(w, 0xE3, b => { b.Write((byte)(request == 7 ? 9 : 10)); b.Write((byte)0); b.Write((byte)8); b.Write(_transaction); });
            }
            Done(w, 0xFD, 0, 0);
        }

        /// <summary>
        /// sp_executesql of "update Projects set Name=@a where ProjectID=@b" or "update Documents set Filename=@a
        /// where DocumentID=@b": the statement, its declaration, then the values (nvarchar or int).
        /// </summary>
        void Update(byte[] message, BinaryWriter w)
        {
            var r = new BinaryReader(new MemoryStream(message));
            // ALL_HEADERS, then 0xFFFF, the procedure's number and the option flags.
            r.BaseStream.Position = r.ReadInt32() + 6;
            var values = new List<object>();
            var names = new List<string>();
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                // Name, status byte, type (INTN with its length, or NVARCHAR with its length and collation), value.
                names.Add(Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2)));
                r.ReadByte();
                if (r.ReadByte() == 0x26)
                {
                    r.ReadByte();
                    values.Add(r.ReadByte() == 0 ? (object)null : r.ReadInt32());
                }
                else
                {
                    r.ReadBytes(7);
                    var length = r.ReadUInt16();
                    values.Add(length == 0xFFFF ? null : Encoding.Unicode.GetString(r.ReadBytes(length)));
                }
            }
            var m = Regex.Match((string)values[0], @"^\s*update (Projects|Documents) set (?:Name|Filename)=(@\w+) where (\w+)=(@\w+)\s*$", RegexOptions.IgnoreCase);
            if (!m.Success)
                throw new NotSupportedException((string)values[0]);
            var newName = (string)values[names.IndexOf(m.Groups[2].Value)];
            var id = values[names.IndexOf(m.Groups[4].Value)];
            var count = Rows(m.Groups[1].Value).Count(row => Equals(row[m.Groups[3].Value], id));
            Action update = () =>
            {
                if (count == 0)
                    return;
                if (m.Groups[1].Value.Equals("Projects", StringComparison.OrdinalIgnoreCase))
                    new VaultFolder(_vault, (int)id).Rename(newName);
                else
                    new VaultFile(_vault, (int)id).RenameEx(0, newName, 0);
            };
            if (_pending != null)
                _pending.Add(update);
            else
                update();
            Done(w, 0xFE, 0x10, count);
        }

        /// <summary>The table's rows as the vault stand-in keeps them; the root folder is named after the vault.</summary>
        IEnumerable<Dictionary<string, object>> Rows(string table)
        {
            var projects = table.Equals("Projects", StringComparison.OrdinalIgnoreCase);
            if (!projects && !table.Equals("Documents", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("Table " + table);
            return _vault.Root.Elements(projects ? "folder" : "file").Select(e =>
            {
                var row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase) { ["Deleted"] = 0 };
                if (projects)
                {
                    var path = (string)e.Attribute("path");
                    row["ProjectID"] = (int)e.Attribute("id");
                    row["Name"] = path == "" ? _vault.Name : path.Substring(path.LastIndexOf('/') + 1);
                    row["Path"] = path == "" ? "\\" : "\\" + path.Replace('/', '\\') + "\\";
                }
                else
                {
                    row["DocumentID"] = (int)e.Attribute("id");
                    row["Filename"] = (string)e.Attribute("name");
                }
                return row;
            }).ToList();
        }

        static bool IsInt(string column) => IntColumns.Contains(column, StringComparer.OrdinalIgnoreCase);

        static void Name(BinaryWriter w, string name)
        {
            w.Write((byte)name.Length);
            w.Write(Encoding.Unicode.GetBytes(name));
        }

        static void Token(BinaryWriter w, byte token, Action<BinaryWriter> write)
        {
            var body = new MemoryStream();
            write(new BinaryWriter(body));
            w.Write(token);
            w.Write((ushort)body.Length);
            w.Write(body.ToArray());
        }

        /// <summary>DONE (0xFD) or DONEPROC (0xFE): status, command, row count.</summary>
        static void Done(BinaryWriter w, byte token, ushort status, long count)
        {
            w.Write(token);
            w.Write(status);
            w.Write((ushort)0);
            w.Write(count);
        }
    }
}
