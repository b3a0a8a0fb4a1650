// Part of the SQL Server stand-in: one client connection, TDS 7.4 as System.Data.SqlClient speaks it.
namespace SqlServerStandIn
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net.Security;
    using System.Net.Sockets;
    using System.Security.Authentication;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using System.Text.RegularExpressions;
    using Microsoft.Data.Sqlite;

    /// <summary>
    /// Serves one client connection. SignIn answers PRELOGIN, optionally wraps the stream in TLS
    /// 1.2 (through TlsInPreLogin for the handshake), checks LOGIN7 and opens the SQLite file of
    /// the requested database. Run then reads each message and dispatches SQL batches, RPCs sent by
    /// procedure id and transaction requests. Statements pass through Databases.Translate to the
    /// session's current SQLite connection, and Reply assembles the token stream that Write cuts
    /// into packets of the negotiated size.
    /// </summary>
    public class TdsSession
    {
        // packet types
        private const byte SqlBatch = 0x01, Rpc = 0x03, TransactionManager = 0x0E, Login7 = 0x10, PreLogin = 0x12;

        // tokens and DONE status bits
        private const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
        private const ushort More = 0x01, Failed = 0x02, Counted = 0x10;
        private const byte IntN = 0x26, BitN = 0x68, NVarChar = 0xE7;

        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private static long transactions;

        private readonly TcpClient client;
        private readonly Databases databases;
        private readonly X509Certificate2 certificate;
        private readonly string login;
        private readonly string password;
        private Stream stream;
        private int packetSize = 4096;
        private string database;
        private SqliteConnection connection;
        private long transaction;

        public TdsSession(TcpClient client, Databases databases, X509Certificate2 certificate, string login, string password)
        {
            this.client = client;
            this.databases = databases;
            this.certificate = certificate;
            this.login = login;
            this.password = password;
        }

        public void Run()
        {
            try
            {
                stream = client.GetStream();
                if (!SignIn())
                {
                    return;
                }
                byte type;
                byte[] message;
                while ((message = Read(out type)) != null)
                {
                    var reader = new BinaryReader(new MemoryStream(message), Encoding.Unicode);
                    // The ALL_HEADERS block is skipped, including any transaction descriptor, so
                    // every request runs on the session's one SQLite connection whatever
                    // transaction the client names.
                    reader.ReadBytes(reader.ReadInt32() - 4); // ALL_HEADERS
                    if (type == SqlBatch)
                    {
                        Execute(new string(reader.ReadChars((message.Length - (int)reader.BaseStream.Position) / 2)), null, false);
                    }
                    else if (type == Rpc)
                    {
                        ExecuteSql(reader);
                    }
                    else if (type == TransactionManager)
                    {
                        ManageTransaction(reader.ReadUInt16());
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is EndOfStreamException || e is AuthenticationException)
            {
                Console.Error.WriteLine("connection closed: " + e.Message);
            }
            finally
            {
                connection?.Dispose();
                client.Dispose();
            }
        }

        private bool SignIn()
        {
            byte type;
            byte[] preLogin = Read(out type);
            bool encrypt = false;
            for (int i = 0; preLogin[i] != 0xFF; i += 5)
            {
                if (preLogin[i] == 1)
                {
                    byte asked = preLogin[preLogin[i + 1] << 8 | preLogin[i + 2]];
                    // A client asking for ENCRYPT_OFF is told that encryption is not supported, so
                    // its login travels unencrypted, where SQL Server with a certificate would
                    // still encrypt the login packet.
                    encrypt = asked == 1 || asked == 3;
                }
            }
            // VERSION 14.0.1000, ENCRYPTION on or not supported, INSTOPT, MARS off
            Write(new byte[] { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF,
                14, 0, 0x03, 0xE8, 0, 0, (byte)(encrypt ? 1 : 2), 0, 0 });
            if (encrypt)
            {
                var wrapped = new TlsInPreLogin(stream);
                var tls = new SslStream(wrapped);
                tls.AuthenticateAsServer(certificate, false, SslProtocols.Tls12, false);
                wrapped.Handshaking = false;
                stream = tls;
            }

            byte[] message = Read(out type);
            if (type != Login7)
            {
                return false;
            }
            packetSize = BitConverter.ToInt32(message, 8);
            bool integrated = (message[25] & 0x80) != 0;
            string user = Field(message, 40);
            byte[] secret = Encoding.Unicode.GetBytes(Field(message, 44)).Select(b => (byte)(((b ^ 0xA5) << 4 | (b ^ 0xA5) >> 4) & 0xFF)).ToArray();
            database = Field(message, 68);
            database = database.Length == 0 ? "master" : database;

            var reply = new Reply();
            // Integrated security is accepted without any SSPI exchange or check, and the user
            // name and password are compared with the single pair given on the command line.
            if (!integrated && (user != login || Encoding.Unicode.GetString(secret) != password))
            {
                Write(reply.Error(18456, 14, string.Format("Login failed for user '{0}'.", user)).Done(Done, Failed, 0));
                return false;
            }
            if (!databases.Exists(database))
            {
                Write(reply.Error(4060, 11, string.Format("Cannot open database \"{0}\" requested by the login. The login failed.", database)).Done(Done, Failed, 0));
                return false;
            }
            connection = databases.Open(database);
            reply.EnvChange(1, Reply.BVarChar(database), Reply.BVarChar("master"));
            reply.EnvChange(7, Reply.BVarByte(Collation), Reply.BVarByte(new byte[0]));
            reply.LoginAck();
            reply.EnvChange(4, Reply.BVarChar(packetSize.ToString()), Reply.BVarChar("4096"));
            Write(reply.Done(Done, 0, 0));
            return true;
        }

        private static string Field(byte[] login, int at)
        {
            return Encoding.Unicode.GetString(login, BitConverter.ToUInt16(login, at), 2 * BitConverter.ToUInt16(login, at + 2));
        }

        // RPC sp_executesql: statement, parameter declarations, then the parameters.
        private void ExecuteSql(BinaryReader reader)
        {
            // Only RPCs that name a procedure by id are served, and each is read as sp_executesql
            // without checking the id; a procedure named by string ends the connection.
            if (reader.ReadUInt16() != 0xFFFF)
            {
                throw new IOException("only sp_executesql by id is served");
            }
            reader.ReadUInt16(); // procedure id
            reader.ReadUInt16(); // option flags
            var values = new List<KeyValuePair<string, object>>();
            while (reader.BaseStream.Position < reader.BaseStream.Length)
            {
                string name = new string(reader.ReadChars(reader.ReadByte()));
                reader.ReadByte(); // status
                values.Add(new KeyValuePair<string, object>(name, ReadValue(reader)));
            }
            // The declarations parameter (values[1]) is ignored, and the remaining parameters bind
            // by the names the client sent, with no type checks.
            Execute((string)values[0].Value, values.Skip(2), true);
        }

        private static object ReadValue(BinaryReader reader)
        {
            byte type = reader.ReadByte();
            if (type == IntN || type == BitN)
            {
                reader.ReadByte();
                byte[] value = reader.ReadBytes(reader.ReadByte());
                if (value.Length == 0)
                {
                    return null;
                }
                return type == BitN ? (object)(value[0] != 0) : value.Length == 8 ? BitConverter.ToInt64(value, 0) : BitConverter.ToInt32(value, 0);
            }
            // Parameter types other than IntN, BitN and NVarChar end the connection.
            if (type != NVarChar)
            {
                throw new IOException(string.Format("parameter type 0x{0:X2} is not served", type));
            }
            ushort size = reader.ReadUInt16();
            reader.ReadBytes(Collation.Length);
            if (size != 0xFFFF)
            {
                ushort length = reader.ReadUInt16();
                return length == 0xFFFF ? null : Encoding.Unicode.GetString(reader.ReadBytes(length));
            }
            if (reader.ReadUInt64() == ulong.MaxValue)
            {
                return null;
            }
            var text = new MemoryStream();
            for (int chunk = reader.ReadInt32(); chunk != 0; chunk = reader.ReadInt32())
            {
                text.Write(reader.ReadBytes(chunk), 0, chunk);
            }
            return Encoding.Unicode.GetString(text.ToArray());
        }

        private void Execute(string sql, IEnumerable<KeyValuePair<string, object>> parameters, bool rpc)
        {
            var reply = new Reply();
            byte done = rpc ? DoneInProc : Done;
            ushort status = 0;
            try
            {
                foreach (string statement in databases.Translate(sql))
                {
                    var create = Regex.Match(statement, @"^CREATE\s+DATABASE\s+\[?(\w+)\]?$", RegexOptions.IgnoreCase);
                    var use = Regex.Match(statement, @"^USE\s+\[?(\w+)\]?$", RegexOptions.IgnoreCase);
                    if (create.Success)
                    {
                        if (databases.Exists(create.Groups[1].Value))
                        {
                            throw new ServerError(1801, string.Format("Database '{0}' already exists. Choose a different database name.", create.Groups[1].Value));
                        }
                        databases.Open(create.Groups[1].Value).Dispose();
                        reply.Done(done, More, 0);
                    }
                    else if (use.Success)
                    {
                        // USE of a database that does not exist creates its file here, where SQL
                        // Server fails with an error.
                        connection.Dispose();
                        connection = databases.Open(use.Groups[1].Value);
                        reply.EnvChange(1, Reply.BVarChar(use.Groups[1].Value), Reply.BVarChar(database));
                        database = use.Groups[1].Value;
                        reply.Done(done, More, 0);
                    }
                    else
                    {
                        Query(statement, parameters, reply, done);
                    }
                }
            }
            catch (SqliteException e)
            {
                // Error numbers are not SQL Server's: any SQLite constraint failure (code 19) is
                // reported as 547, and every other SQLite error as 50000 with SQLite's own
                // message, always at severity 16.
                reply.Error(e.SqliteErrorCode == 19 ? 547 : 50000, 16, e.Message);
                status = Failed;
            }
            catch (ServerError e)
            {
                reply.Error(e.Number, 16, e.Message);
                status = Failed;
            }
            if (rpc)
            {
                reply.ReturnStatus(0);
            }
            Write(reply.Done(rpc ? DoneProc : Done, status, 0));
        }

        private void Query(string statement, IEnumerable<KeyValuePair<string, object>> parameters, Reply reply, byte done)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = statement;
                foreach (var parameter in parameters ?? Enumerable.Empty<KeyValuePair<string, object>>())
                {
                    command.Parameters.AddWithValue(parameter.Key, parameter.Value ?? DBNull.Value);
                }
                using (var reader = command.ExecuteReader())
                {
                    if (reader.FieldCount == 0)
                    {
                        bool counted = Regex.IsMatch(statement, @"^(INSERT|UPDATE|DELETE)\b", RegexOptions.IgnoreCase);
                        reply.Done(done, (ushort)(More | (counted ? Counted : 0)), counted ? reader.RecordsAffected : 0);
                        return;
                    }
                    var rows = new List<object[]>();
                    string[] declared = null;
                    while (reader.Read())
                    {
                        declared = declared ?? Enumerable.Range(0, reader.FieldCount).Select(reader.GetDataTypeName).ToArray();
                        var row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                    var names = Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToArray();
                    // Result columns only ever carry int, bit or nvarchar(4000) types, chosen by
                    // TypeOf from SQLite's declared type or the first non-null value, and integers
                    // are sent as four bytes.
                    var types = Enumerable.Range(0, names.Length)
                        .Select(i => TypeOf(declared == null ? "" : declared[i], rows.Select(r => r[i]))).ToArray();
                    reply.Columns(names, types);
                    foreach (var row in rows)
                    {
                        reply.Row(types, row);
                    }
                    reply.Done(done, More | Counted, rows.Count);
                }
            }
        }

        // The declared type of a column, else the type of its values (all null: int, as CAST(NULL AS int)).
        private static byte TypeOf(string declared, IEnumerable<object> values)
        {
            declared = declared.ToUpperInvariant();
            if (declared.Contains("BIT"))
            {
                return BitN;
            }
            if (declared.Contains("INT"))
            {
                return IntN;
            }
            if (declared.Contains("CHAR") || declared.Contains("TEXT"))
            {
                return NVarChar;
            }
            object value = values.FirstOrDefault(v => !(v is DBNull));
            return value == null || value is long ? IntN : NVarChar;
        }

        private void ManageTransaction(ushort request)
        {
            var reply = new Reply();
            byte[] descriptor = BitConverter.GetBytes(transaction);
            // Only begin (5), commit (7) and rollback (8) requests do anything; isolation levels,
            // transaction names and savepoints are ignored, and any other request gets a bare
            // DONE.
            if (request == 5)
            {
                Run("BEGIN");
                transaction = System.Threading.Interlocked.Increment(ref transactions);
                reply.EnvChange(8, Reply.BVarByte(BitConverter.GetBytes(transaction)), Reply.BVarByte(new byte[0]));
            }
            else if (request == 7)
            {
                Run("COMMIT");
                reply.EnvChange(9, Reply.BVarByte(new byte[0]), Reply.BVarByte(descriptor));
            }
            else if (request == 8)
            {
                try
                {
                    Run("ROLLBACK");
                }
                catch (SqliteException)
                {
                    // SQLite has already rolled back after the error that made the client ask.
                }
                reply.EnvChange(10, Reply.BVarByte(new byte[0]), Reply.BVarByte(descriptor));
            }
            Write(reply.Done(Done, 0, 0));
        }

        private void Run(string sql)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        private byte[] Read(out byte type)
        {
            var message = new MemoryStream();
            var header = new byte[8];
            type = 0;
            do
            {
                if (stream.ReadAtLeast(header, 8, false) < 8)
                {
                    return null;
                }
                type = header[0];
                var body = new byte[(header[2] << 8 | header[3]) - 8];
                stream.ReadExactly(body);
                message.Write(body, 0, body.Length);
            }
            while ((header[1] & 0x01) == 0);
            return message.ToArray();
        }

        private void Write(Reply reply)
        {
            Write(reply.ToArray());
        }

        private void Write(byte[] payload)
        {
            int offset = 0;
            byte id = 1;
            do
            {
                int size = Math.Min(packetSize - 8, payload.Length - offset);
                var packet = new byte[size + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(offset + size == payload.Length ? 1 : 0);
                packet[2] = (byte)((size + 8) >> 8);
                packet[3] = (byte)(size + 8);
                packet[6] = id++;
                Array.Copy(payload, offset, packet, 8, size);
                stream.Write(packet, 0, packet.Length);
                offset += size;
            }
            while (offset < payload.Length);
            stream.Flush();
        }

        private class ServerError : Exception
        {
            public ServerError(int number, string message)
                : base(message)
            {
                Number = number;
            }

            public int Number { get; private set; }
        }

        // The tokens of one answer.
        private class Reply
        {
            private readonly MemoryStream buffer = new MemoryStream();
            private readonly BinaryWriter writer;

            public Reply()
            {
                writer = new BinaryWriter(buffer, Encoding.Unicode);
            }

            public static byte[] BVarChar(string text)
            {
                return new[] { (byte)text.Length }.Concat(Encoding.Unicode.GetBytes(text)).ToArray();
            }

            public static byte[] BVarByte(byte[] value)
            {
                return new[] { (byte)value.Length }.Concat(value).ToArray();
            }

            public byte[] ToArray()
            {
                return buffer.ToArray();
            }

            public Reply Done(byte token, ushort status, long count)
            {
                writer.Write(token);
                writer.Write(status);
                writer.Write((ushort)0xC1);
                writer.Write(count);
                return this;
            }

            public Reply Error(int number, byte severity, string message)
            {
                byte[] server = BVarChar(Environment.MachineName);
                writer.Write((byte)0xAA);
                writer.Write((ushort)(4 + 1 + 1 + 2 + 2 * message.Length + server.Length + 1 + 4));
                writer.Write(number);
                writer.Write((byte)1);
                writer.Write(severity);
                writer.Write((ushort)message.Length);
                writer.Write(message.ToCharArray());
                writer.Write(server);
                writer.Write((byte)0);
                writer.Write(1);
                return this;
            }

            public void EnvChange(byte type, byte[] value, byte[] old)
            {
                writer.Write((byte)0xE3);
                writer.Write((ushort)(1 + value.Length + old.Length));
                writer.Write(type);
                writer.Write(value);
                writer.Write(old);
            }

            public void LoginAck()
            {
                byte[] program = BVarChar("Microsoft SQL Server");
                writer.Write((byte)0xAD);
                writer.Write((ushort)(1 + 4 + program.Length + 4));
                writer.Write((byte)1);
                writer.Write(new byte[] { 0x74, 0, 0, 4 });
                writer.Write(program);
                writer.Write(new byte[] { 14, 0, 0x03, 0xE8 });
            }

            public void ReturnStatus(int value)
            {
                writer.Write((byte)0x79);
                writer.Write(value);
            }

            public void Columns(string[] names, byte[] types)
            {
                writer.Write((byte)0x81);
                writer.Write((ushort)names.Length);
                for (int i = 0; i < names.Length; i++)
                {
                    writer.Write(0); // user type
                    writer.Write((ushort)1); // nullable
                    writer.Write(types[i]);
                    if (types[i] == NVarChar)
                    {
                        writer.Write((ushort)8000);
                        writer.Write(Collation);
                    }
                    else
                    {
                        writer.Write((byte)(types[i] == IntN ? 4 : 1));
                    }
                    writer.Write(BVarChar(names[i]));
                }
            }

            public void Row(byte[] types, object[] values)
            {
                writer.Write((byte)0xD1);
                for (int i = 0; i < values.Length; i++)
                {
                    bool isNull = values[i] is DBNull;
                    if (types[i] == NVarChar)
                    {
                        string text = isNull ? null : Convert.ToString(values[i], CultureInfo.InvariantCulture);
                        writer.Write((ushort)(isNull ? 0xFFFF : 2 * text.Length));
                        writer.Write(isNull ? new char[0] : text.ToCharArray());
                    }
                    else if (isNull)
                    {
                        writer.Write((byte)0);
                    }
                    else if (types[i] == IntN)
                    {
                        writer.Write((byte)4);
                        writer.Write(Convert.ToInt32(values[i], CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(Convert.ToBoolean(values[i], CultureInfo.InvariantCulture));
                    }
                }
            }
        }

        // During the TLS handshake its records travel in PRELOGIN packets; afterwards they go bare.
        private class TlsInPreLogin : Stream
        {
            private readonly Stream inner;
            private int left;

            public TlsInPreLogin(Stream inner)
            {
                this.inner = inner;
            }

            public bool Handshaking { get; set; } = true;

            public override bool CanRead => true;

            public override bool CanSeek => false;

            public override bool CanWrite => true;

            public override long Length => throw new NotSupportedException();

            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

            public override int Read(byte[] buffer, int offset, int count)
            {
                if (!Handshaking)
                {
                    return inner.Read(buffer, offset, count);
                }
                if (left == 0)
                {
                    var header = new byte[8];
                    inner.ReadExactly(header);
                    left = (header[2] << 8 | header[3]) - 8;
                }
                int read = inner.Read(buffer, offset, Math.Min(count, left));
                left -= read;
                return read;
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                if (Handshaking)
                {
                    inner.Write(new byte[] { PreLogin, 1, (byte)((count + 8) >> 8), (byte)(count + 8), 0, 0, 0, 0 }, 0, 8);
                }
                inner.Write(buffer, offset, count);
            }

            public override void Flush()
            {
                inner.Flush();
            }

            public override long Seek(long offset, SeekOrigin origin)
            {
                throw new NotSupportedException();
            }

            public override void SetLength(long value)
            {
                throw new NotSupportedException();
            }
        }
    }
}
