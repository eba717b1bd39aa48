// Stand-in for Microsoft SQL Server, which cannot run here. It speaks TDS 7.4 as
// System.Data.SqlClient uses it (written from the [MS-TDS] specification) and hands the real work
// to SQLite: one file per database in the data folder, created at start from <Name>.sql in the
// schema folder. Start: SqlServer <port> <data folder> <schema folder>.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public class TdsServer
    {
        private readonly TcpListener listener;
        private readonly string dataFolder;

        public TdsServer(int port, string dataFolder, string schemaFolder)
        {
            this.dataFolder = dataFolder;
            Directory.CreateDirectory(dataFolder);
            foreach (var schema in Directory.GetFiles(schemaFolder, "*.sql"))
            {
                var file = Path.Combine(dataFolder, Path.GetFileNameWithoutExtension(schema) + ".db");
                if (File.Exists(file)) continue;
                using var connection = new SqliteConnection("Data Source=" + file);
                connection.Open();
                foreach (var statement in SqlRewriter.SplitStatements(File.ReadAllText(schema)))
                {
                    using var command = connection.CreateCommand();
                    command.CommandText = SqlRewriter.Rewrite(statement);
                    command.ExecuteNonQuery();
                }
            }
            // Listens on the loopback address only, so unlike a SQL Server instance it cannot be
            // reached from another machine.
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public void Start()
        {
            listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = await listener.AcceptTcpClientAsync(); }
                    catch (Exception) { return; }
                    _ = Task.Run(() => new TdsSession(client, dataFolder).Run());
                }
            });
        }

        public void Stop() => listener.Stop();

        public static void Main(string[] args)
        {
            var server = new TdsServer(int.Parse(args[0]), args[1], args[2]);
            server.Start();
            Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{server.Port}");
            Thread.Sleep(Timeout.Infinite);
        }
    }

    /// <summary>One client connection: its login database, open SQLite files and transaction.</summary>
    internal class TdsSession
    {
        private const byte Select = 0xC1;
        private readonly TcpClient client;
        private readonly NetworkStream stream;
        private readonly string dataFolder;
        private readonly Dictionary<string, SqliteConnection> files = new Dictionary<string, SqliteConnection>(StringComparer.OrdinalIgnoreCase);
        private string loginDatabase = "master";
        private string database = "master";
        private SqliteTransaction transaction;
        private long transactionId;
        private int packetSize = 4096;

        public TdsSession(TcpClient client, string dataFolder)
        {
            this.client = client;
            stream = client.GetStream();
            this.dataFolder = dataFolder;
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    var (type, status, payload) = ReadMessage();
                    if (payload == null) break;
                    var response = new TokenWriter();
                    if ((status & 0x18) != 0 && (type == 0x01 || type == 0x03 || type == 0x0E))
                        Reset(response, (status & 0x08) != 0);
                    switch (type)
                    {
                        case 0x12: PreLogin(response); break;
                        case 0x10: Login(payload, response); break;
                        case 0x01: Batch(payload, response); break;
                        case 0x03: Rpc(payload, response); break;
                        case 0x0E: TransactionRequest(payload, response); break;
                        case 0x06: response.Done(0xFD, 0x20, 0, 0); break;
                        default: throw new InvalidDataException("Unknown TDS message type " + type);
                    }
                    Send(response.ToArray());
                }
            }
            catch (Exception) { }
            finally
            {
                transaction?.Dispose();
                foreach (var file in files.Values) file.Dispose();
                client.Dispose();
            }
        }

        private (byte, byte, byte[]) ReadMessage()
        {
            var message = new MemoryStream();
            var header = new byte[8];
            byte type = 0, firstStatus = 0;
            bool first = true;
            while (true)
            {
                if (!ReadExactly(header)) return (0, 0, null);
                int length = (header[2] << 8) | header[3];
                var body = new byte[length - 8];
                if (!ReadExactly(body)) return (0, 0, null);
                message.Write(body);
                if (first) { type = header[0]; firstStatus = header[1]; first = false; }
                if ((header[1] & 0x01) != 0) return (type, firstStatus, message.ToArray());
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

        private void Send(byte[] data, byte type = 0x04)
        {
            int chunk = packetSize - 8, offset = 0;
            byte packetId = 1;
            do
            {
                int length = Math.Min(chunk, data.Length - offset);
                bool last = offset + length >= data.Length;
                var packet = new byte[length + 8];
                packet[0] = type;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((length + 8) >> 8);
                packet[3] = (byte)(length + 8);
                packet[6] = packetId++;
                Array.Copy(data, offset, packet, 8, length);
                stream.Write(packet);
                offset += length;
            } while (offset < data.Length);
        }

        private void PreLogin(TokenWriter response)
        {
            // VERSION, ENCRYPTION (not supported), INSTOPT, MARS (off), terminator; data after the
            // 21 bytes of option headers.
            byte[][] options = { new byte[] { 16, 0, 0, 0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0x00 }, new byte[] { 0x00 } };
            byte[] tokens = { 0x00, 0x01, 0x02, 0x04 };
            int offset = tokens.Length * 5 + 1;
            for (int i = 0; i < tokens.Length; i++)
            {
                response.Byte(tokens[i]);
                response.BigEndian16(offset);
                response.BigEndian16(options[i].Length);
                offset += options[i].Length;
            }
            response.Byte(0xFF);
            foreach (var option in options) response.Bytes(option);
        }

        /// <summary>
        /// No credentials are checked: any user name and password log in, where SQL Server would
        /// refuse an unknown login. Only the database name and the packet size are read from the
        /// login.
        /// </summary>
        private void Login(byte[] payload, TokenWriter response)
        {
            int requested = BitConverter.ToInt32(payload, 8);
            int databaseOffset = BitConverter.ToUInt16(payload, 68), databaseLength = BitConverter.ToUInt16(payload, 70);
            if (databaseLength > 0)
                loginDatabase = Encoding.Unicode.GetString(payload, databaseOffset, databaseLength * 2);
            database = loginDatabase;
            response.EnvChange(1, database, "master");
            response.EnvChangeBytes(7, new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 }, Array.Empty<byte>());
            var loginAck = new TokenWriter();
            loginAck.Byte(1);
            loginAck.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            loginAck.BVarChar("Microsoft SQL Server");
            loginAck.Bytes(new byte[] { 16, 0, 0, 0 });
            response.Byte(0xAD);
            response.UInt16(loginAck.Length);
            response.Bytes(loginAck.ToArray());
            if (requested >= 512 && requested <= 32767)
            {
                response.EnvChange(4, requested.ToString(CultureInfo.InvariantCulture), packetSize.ToString(CultureInfo.InvariantCulture));
                packetSize = requested;
            }
            response.Done(0xFD, 0, 0, 0);
        }

        private void Reset(TokenWriter response, bool resetTransaction)
        {
            if (resetTransaction && transaction != null)
            {
                transaction.Rollback();
                transaction.Dispose();
                transaction = null;
            }
            database = loginDatabase;
            response.EnvChangeBytes(18, Array.Empty<byte>(), Array.Empty<byte>());
        }

        private SqliteConnection Connection()
        {
            if (!files.TryGetValue(database, out var connection))
            {
                // A database name with no file gets a new empty SQLite file, because
                // SqliteConnection creates a missing file by default; SQL Server instead refuses a
                // database that does not exist.
                var file = Directory.GetFiles(dataFolder, "*.db")
                    .FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), database, StringComparison.OrdinalIgnoreCase))
                    ?? Path.Combine(dataFolder, database + ".db");
                connection = new SqliteConnection("Data Source=" + file);
                connection.Open();
                using (var pragma = connection.CreateCommand())
                {
                    pragma.CommandText = "PRAGMA journal_mode=WAL;";
                    pragma.ExecuteNonQuery();
                }
                files[database] = connection;
            }
            return connection;
        }

        private static int SkipAllHeaders(byte[] payload) => BitConverter.ToInt32(payload, 0);

        private void Batch(byte[] payload, TokenWriter response)
        {
            int start = SkipAllHeaders(payload);
            var sql = Encoding.Unicode.GetString(payload, start, payload.Length - start);
            Execute(sql, new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase), response, false);
        }

        private void Rpc(byte[] payload, TokenWriter response)
        {
            var reader = new TdsReader(payload, SkipAllHeaders(payload));
            int nameLength = reader.UInt16();
            string procedure = nameLength == 0xFFFF ? (reader.UInt16() == 10 ? "sp_executesql" : "unknown") : reader.Chars(nameLength);
            reader.UInt16();
            var values = new List<(string, object)>();
            while (!reader.End && reader.Peek() != 0x80 && reader.Peek() != 0xFF && reader.Peek() != 0xFE)
            {
                var name = reader.Chars(reader.Byte());
                reader.Byte();
                values.Add((name.TrimStart('@'), reader.TypedValue()));
            }
            // Only sp_executesql is run. Any other procedure is answered as not found, even one
            // that SQL Server has as a system procedure.
            if (!procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || values.Count == 0)
            {
                response.Error(2812, $"Could not find stored procedure '{procedure}'.");
                response.Done(0xFE, 0x02, 0, 0);
                return;
            }
            var parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (var (name, value) in values.Skip(2)) parameters[name] = value;
            Execute((string)values[0].Item2, parameters, response, true);
        }

        private void TransactionRequest(byte[] payload, TokenWriter response)
        {
            var reader = new TdsReader(payload, SkipAllHeaders(payload));
            int request = reader.UInt16();
            var old = BitConverter.GetBytes(transactionId);
            // Only begin, commit and rollback are handled; any other request gets error 50000, and
            // the rest of a begin request is not read.
            switch (request)
            {
                case 5:
                    transaction = Connection().BeginTransaction();
                    response.EnvChangeBytes(8, BitConverter.GetBytes(++transactionId), Array.Empty<byte>());
                    break;
                case 7:
                case 8:
                    if (request == 7) transaction?.Commit(); else transaction?.Rollback();
                    transaction?.Dispose();
                    transaction = null;
                    response.EnvChangeBytes((byte)(request == 7 ? 9 : 10), Array.Empty<byte>(), old);
                    break;
                default:
                    response.Error(50000, "Unsupported transaction manager request " + request);
                    response.Done(0xFD, 0x02, 0, 0);
                    return;
            }
            response.Done(0xFD, 0, 0, 0);
        }

        private void Execute(string sql, Dictionary<string, object> parameters, TokenWriter response, bool inProcedure)
        {
            byte done = inProcedure ? (byte)0xFF : (byte)0xFD;
            foreach (var statement in SqlRewriter.SplitStatements(sql))
            {
                try
                {
                    var use = SqlRewriter.UseDatabase(statement);
                    if (use != null)
                    {
                        var old = database;
                        database = use;
                        Connection();
                        response.EnvChange(1, use, old);
                        response.Done(done, 0x01, 0, 0);
                        continue;
                    }
                    ExecuteStatement(SqlRewriter.Rewrite(statement), parameters, response, done);
                }
                catch (Exception ex)
                {
                    // Every error carries the number 50000 and SQLite's message, not the number
                    // and text SQL Server would give.
                    response.Error(50000, ex is SqliteException sqlite ? sqlite.Message.Replace("SQLite Error " + sqlite.SqliteErrorCode + ": ", "") : ex.Message);
                    response.Done(done, 0x02 | 0x01, 0, 0);
                    break;
                }
            }
            if (inProcedure)
            {
                response.Byte(0x79);
                response.Int32(0);
                response.Done(0xFE, 0, 0, 0);
            }
            else
            {
                response.Done(0xFD, 0, 0, 0);
            }
        }

        private void ExecuteStatement(string sql, Dictionary<string, object> parameters, TokenWriter response, byte done)
        {
            var connection = Connection();
            using var command = connection.CreateCommand();
            command.CommandText = sql;
            // The transaction belongs to one SQLite file, so after a use statement switches
            // database, statements run outside it. In SQL Server, one transaction spans databases.
            if (transaction != null && transaction.Connection == connection) command.Transaction = transaction;
            foreach (var name in SqlRewriter.ParameterNames(sql))
            {
                if (!parameters.TryGetValue(name, out var value))
                    throw new InvalidOperationException($"Must declare the scalar variable \"@{name}\".");
                command.Parameters.AddWithValue("@" + name, Bind(value));
            }
            using var reader = command.ExecuteReader();
            if (reader.FieldCount == 0)
            {
                var keyword = sql.TrimStart().Split(' ', '\t', '\r', '\n')[0].ToLowerInvariant();
                bool counts = keyword == "insert" || keyword == "update" || keyword == "delete";
                response.Done(done, (ushort)(counts ? 0x11 : 0x01), 0xC3, counts ? reader.RecordsAffected : 0);
                return;
            }
            var schema = new Lazy<System.Data.DataTable>(reader.GetSchemaTable);
            var declared = Enumerable.Range(0, reader.FieldCount).Select(i => DeclaredType(reader, i, schema)).ToArray();
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                reader.GetValues(row);
                rows.Add(row);
            }
            var kinds = declared.Select((d, i) => d ?? KindOfValues(rows.Select(r => r[i]))).ToArray();
            response.ColumnMetadata(Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToArray(), kinds);
            foreach (var row in rows) response.Row(row, kinds);
            response.Done(done, 0x11, sql.TrimStart().StartsWith("insert", StringComparison.OrdinalIgnoreCase) ? (byte)0xC3 : Select, rows.Count);
        }

        /// <summary>
        /// decimal reaches SQLite as double, so values can lose digits that a SQL Server decimal
        /// column keeps; DateTime is stored as text.
        /// </summary>
        private static object Bind(object value) => value switch
        {
            null => DBNull.Value,
            DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),
            bool b => b ? 1L : 0L,
            decimal m => (double)m,
            float f => (double)f,
            _ => value
        };

        private static ColumnKind? DeclaredType(SqliteDataReader reader, int ordinal, Lazy<System.Data.DataTable> schema)
        {
            string name;
            try { name = reader.GetDataTypeName(ordinal); }
            catch (Exception) { return null; }
            return name.ToLowerInvariant() switch
            {
                "int" => ColumnKind.Int,
                "tinyint" => ColumnKind.TinyInt,
                "bit" => ColumnKind.Bit,
                // SQLite names a column declared "real" and a float value with no declared type alike.
                "real" when schema.Value.Rows[ordinal]["IsExpression"] is false => ColumnKind.Real,
                "decimal" or "num" => ColumnKind.Decimal,
                "datetime" => ColumnKind.DateTime,
                "nvarchar" or "varchar" => ColumnKind.NVarChar,
                _ => null
            };
        }

        private static ColumnKind KindOfValues(IEnumerable<object> values)
        {
            var present = values.Where(v => v != null && v != DBNull.Value).ToList();
            if (present.Count == 0 || present.Any(v => v is string)) return ColumnKind.NVarChar;
            if (present.Any(v => v is byte[])) return ColumnKind.VarBinary;
            if (present.Any(v => v is double)) return ColumnKind.Float;
            // With no declared type, the column type is guessed from the rows, so the same query
            // can report int or bigint depending on the data. SQL Server's types come from the
            // schema.
            return present.All(v => Convert.ToInt64(v) is >= int.MinValue and <= int.MaxValue) ? ColumnKind.Int : ColumnKind.BigInt;
        }
    }

    internal enum ColumnKind { Int, BigInt, TinyInt, Bit, Real, Float, Decimal, DateTime, NVarChar, VarBinary }
}
