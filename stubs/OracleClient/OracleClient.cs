// Stand-in for System.Data.OracleClient: Oracle can't be had here, so these types, with only the
// members the program calls, hand each statement to MariaDB (sql_mode ORACLE) through
// MySqlConnector, after OracleSql has rewritten what MariaDB lacks.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using MySqlConnector;

namespace System.Data.OracleClient
{
    /// <summary>
    /// Only these four OracleType values exist here; System.Data.OracleClient defines many more,
    /// such as Clob, Blob and NVarChar.
    /// </summary>
    public enum OracleType { VarChar, DateTime, Cursor, Number }

    public sealed class OracleConnection : IDbConnection
    {
        internal MySqlConnection Inner;
        internal OracleSql Sql;

        public OracleConnection() { }
        public OracleConnection(string connectionString) { ConnectionString = connectionString; }

        public string ConnectionString { get; set; }
        public int ConnectionTimeout => 15;
        public string Database => Inner?.Database;
        public ConnectionState State => Inner?.State ?? ConnectionState.Closed;

        /// <summary>
        /// "User ID=U;PASSWORD=P;Data Source=host:port/service;": the user's schema is the
        /// default database.
        /// </summary>
        public void Open()
        {
            var parts = ConnectionString.Split(';').Where(p => p.Contains('='))
                .ToDictionary(p => p.Substring(0, p.IndexOf('=')).Trim().ToUpperInvariant(), p => p.Substring(p.IndexOf('=') + 1).Trim());
            string source = parts["DATA SOURCE"];
            string host = source.Split('/')[0];
            var builder = new MySqlConnectionStringBuilder
            {
                Server = host.Split(':')[0],
                Port = host.Contains(':') ? uint.Parse(host.Split(':')[1]) : 1521,
                UserID = parts["USER ID"],
                Password = parts["PASSWORD"],
                Database = parts["USER ID"],
                GuidFormat = MySqlGuidFormat.None,
                TreatTinyAsBoolean = false,
                ConvertZeroDateTime = true,
            };
            Inner = new MySqlConnection(builder.ConnectionString);
            Inner.Open();
            using (var set = new MySqlCommand("SET SESSION sql_mode='ORACLE,EMPTY_STRING_IS_NULL'", Inner))
                set.ExecuteNonQuery();
            Sql = new OracleSql(Inner.Database, ColumnExists);
        }

        private bool ColumnExists(string schema, string table, string column)
        {
            using (var cmd = new MySqlCommand("SELECT COUNT(*) FROM information_schema.COLUMNS WHERE TABLE_SCHEMA=@s AND TABLE_NAME=@t AND COLUMN_NAME=@c", Inner))
            {
                cmd.Transaction = CurrentTransaction?.Inner;
                cmd.Parameters.AddWithValue("@s", schema.ToLowerInvariant());
                cmd.Parameters.AddWithValue("@t", table.ToLowerInvariant());
                cmd.Parameters.AddWithValue("@c", column);
                return Convert.ToInt64(cmd.ExecuteScalar()) > 0;
            }
        }

        internal OracleTransaction CurrentTransaction;

        public OracleTransaction BeginTransaction(IsolationLevel il)
        {
            CurrentTransaction = new OracleTransaction(this, Inner.BeginTransaction(il));
            return CurrentTransaction;
        }
        public OracleTransaction BeginTransaction() => BeginTransaction(IsolationLevel.ReadCommitted);
        IDbTransaction IDbConnection.BeginTransaction() => BeginTransaction();
        IDbTransaction IDbConnection.BeginTransaction(IsolationLevel il) => BeginTransaction(il);

        public OracleCommand CreateCommand() => new OracleCommand { Connection = this };
        IDbCommand IDbConnection.CreateCommand() => CreateCommand();

        public void ChangeDatabase(string databaseName) => Inner.ChangeDatabase(databaseName);
        public void Close() => Inner?.Close();
        public void Dispose() => Inner?.Dispose();
    }

    public sealed class OracleTransaction : IDbTransaction
    {
        private readonly OracleConnection connection;
        internal readonly MySqlTransaction Inner;

        internal OracleTransaction(OracleConnection connection, MySqlTransaction inner)
        {
            this.connection = connection;
            Inner = inner;
        }

        public IDbConnection Connection => connection;
        public IsolationLevel IsolationLevel => Inner.IsolationLevel;
        public void Commit() { Inner.Commit(); connection.CurrentTransaction = null; }
        public void Rollback() { Inner.Rollback(); connection.CurrentTransaction = null; }
        public void Dispose() => Inner.Dispose();
    }

    public sealed class OracleParameter : IDbDataParameter
    {
        public OracleType OracleType { get; set; }
        public DbType DbType { get; set; } = DbType.String;
        public ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public bool IsNullable => true;
        public string ParameterName { get; set; }
        public string SourceColumn { get; set; }
        public DataRowVersion SourceVersion { get; set; }
        public object Value { get; set; }
        public byte Precision { get; set; }
        public byte Scale { get; set; }
        public int Size { get; set; }

        /// <summary>The name without a bind prefix; Oracle matches it regardless of case.</summary>
        internal string BareName => ParameterName.TrimStart(':', '@');

        /// <summary>Oracle stores an empty string as NULL.</summary>
        internal object BindValue
        {
            get
            {
                if (Value == null || (Value is string s && s.Length == 0)) return DBNull.Value;
                if (Value is char c) return c.ToString();
                return Value;
            }
        }
    }

    public sealed class OracleParameterCollection : List<OracleParameter>, IDataParameterCollection
    {
        public object this[string parameterName]
        {
            // Getting a name that is not in the collection throws InvalidOperationException from
            // First here, where System.Data.OracleClient throws IndexOutOfRangeException; setting
            // a parameter by name always throws NotSupportedException here, where the library
            // replaces the parameter of that name.
            get => this.First(p => string.Equals(p.BareName, parameterName.TrimStart(':', '@'), StringComparison.OrdinalIgnoreCase));
            set => throw new NotSupportedException();
        }
        public bool Contains(string parameterName) => this.Any(p => string.Equals(p.BareName, parameterName.TrimStart(':', '@'), StringComparison.OrdinalIgnoreCase));
        public int IndexOf(string parameterName) => FindIndex(p => string.Equals(p.BareName, parameterName.TrimStart(':', '@'), StringComparison.OrdinalIgnoreCase));
        public void RemoveAt(string parameterName) => RemoveAt(IndexOf(parameterName));
    }

    public sealed class OracleCommand : IDbCommand
    {
        public OracleConnection Connection { get; set; }
        public OracleTransaction Transaction { get; set; }
        public string CommandText { get; set; }
        public int CommandTimeout { get; set; } = 30;
        public CommandType CommandType { get; set; } = CommandType.Text;
        public OracleParameterCollection Parameters { get; } = new OracleParameterCollection();
        public UpdateRowSource UpdatedRowSource { get; set; }

        IDbConnection IDbCommand.Connection { get => Connection; set => Connection = (OracleConnection)value; }
        IDbTransaction IDbCommand.Transaction { get => Transaction; set => Transaction = (OracleTransaction)value; }
        IDataParameterCollection IDbCommand.Parameters => Parameters;

        public IDbDataParameter CreateParameter() => new OracleParameter();
        public void Prepare() { }
        /// <summary>
        /// Cancel does nothing here; the library's OracleCommand tries to stop a command that is
        /// running.
        /// </summary>
        public void Cancel() { }
        public void Dispose() { }

        /// <summary>An output cursor, which a MariaDB procedure fills by the rows it selects.</summary>
        private static bool IsCursor(OracleParameter p) => p.OracleType == OracleType.Cursor && p.Direction != ParameterDirection.Input;

        /// <summary>
        /// The MariaDB statement: the SQL rewritten, each name bound once (the program adds some
        /// twice with equal values); a stored procedure becomes a CALL with its parameters in the
        /// order added, output cursors left out.
        /// </summary>
        private MySqlCommand Build()
        {
            // Output, InputOutput and ReturnValue parameters that are not cursors are bound as
            // plain inputs here, and their Value is never set after the call; the library writes
            // back into them what the statement returns.
            var bound = Parameters.Where(p => !IsCursor(p)).ToList();
            string sql = CommandType == CommandType.StoredProcedure
                ? "CALL " + CommandText + "(" + string.Join(", ", bound.Select(p => ":" + p.BareName)) + ")"
                : CommandText;
            var cmd = new MySqlCommand(Connection.Sql.Translate(sql), Connection.Inner, (Transaction ?? Connection.CurrentTransaction)?.Inner);
            cmd.CommandTimeout = CommandTimeout;
            foreach (var p in bound)
            {
                if (!cmd.Parameters.Contains("@" + p.BareName))
                    cmd.Parameters.AddWithValue("@" + p.BareName, p.BindValue);
            }
            return cmd;
        }

        /// <summary>A procedure with an output cursor gets a reader over the rows it selects there.</summary>
        public int ExecuteNonQuery()
        {
            // Only the first output cursor gets a reader, holding the rows of the procedure's
            // first result, and any other cursor parameter keeps its Value; the library gives each
            // cursor parameter its own reader.
            var cursor = CommandType == CommandType.StoredProcedure ? Parameters.FirstOrDefault(IsCursor) : null;
            if (cursor != null)
            {
                cursor.Value = new OracleDataReader(Fill());
                return -1;
            }
            using (var cmd = Build())
                return cmd.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            var table = Fill();
            return table.Rows.Count == 0 || table.Columns.Count == 0 ? null : table.Rows[0][0];
        }

        /// <summary>
        /// The rows are read at once, so a reader left open does not hold the connection, as
        /// Oracle's does not. Columns are named in upper case and numbers come as decimal without
        /// trailing zeros, as Oracle gives them.
        /// </summary>
        public OracleDataReader ExecuteReader() => new OracleDataReader(Fill());
        /// <summary>
        /// The CommandBehavior is ignored here, so CloseConnection, SingleRow and the like have no
        /// effect, unlike in the library.
        /// </summary>
        public OracleDataReader ExecuteReader(CommandBehavior behavior) => ExecuteReader();
        IDataReader IDbCommand.ExecuteReader() => ExecuteReader();
        IDataReader IDbCommand.ExecuteReader(CommandBehavior behavior) => ExecuteReader();

        private DataTable Fill()
        {
            var table = new DataTable();
            using (var cmd = Build())
            using (var reader = cmd.ExecuteReader())
            {
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    string name = reader.GetName(i).ToUpperInvariant();
                    for (int n = 1; table.Columns.Contains(name); n++)
                        name = reader.GetName(i).ToUpperInvariant() + n;
                    Type type = reader.GetFieldType(i);
                    bool number = type == typeof(long) || type == typeof(int) || type == typeof(short) || type == typeof(sbyte)
                        || type == typeof(ulong) || type == typeof(uint) || type == typeof(ushort) || type == typeof(byte)
                        || type == typeof(double) || type == typeof(float);
                    table.Columns.Add(name, number ? typeof(decimal) : type);
                }
                var values = new object[reader.FieldCount];
                while (reader.Read())
                {
                    reader.GetValues(values);
                    for (int i = 0; i < values.Length; i++)
                        if (values[i] != DBNull.Value && table.Columns[i].DataType == typeof(decimal))
                            values[i] = Convert.ToDecimal(values[i]) / 1.000000000000000000000000000000000m;
                    table.Rows.Add(values);
                }
            }
            return table;
        }
    }

    public sealed class OracleDataReader : DbDataReader
    {
        private readonly DataTableReader rows;

        internal OracleDataReader(DataTable table) { rows = table.CreateDataReader(); }

        public override object this[int ordinal] => rows[ordinal];
        public override object this[string name] => rows[name];
        public override int Depth => 0;
        public override int FieldCount => rows.FieldCount;
        public override bool HasRows => rows.HasRows;
        public override bool IsClosed => rows.IsClosed;
        public override int RecordsAffected => -1;
        public override bool GetBoolean(int ordinal) => rows.GetBoolean(ordinal);
        public override byte GetByte(int ordinal) => rows.GetByte(ordinal);
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => rows.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        public override char GetChar(int ordinal) => rows.GetChar(ordinal);
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => rows.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        /// <summary>
        /// DataTableReader gives the .NET type's name here, such as Decimal or String, where the
        /// library's reader gives the Oracle type name, such as NUMBER or VARCHAR2.
        /// </summary>
        public override string GetDataTypeName(int ordinal) => rows.GetDataTypeName(ordinal);
        public override DateTime GetDateTime(int ordinal) => rows.GetDateTime(ordinal);
        public override decimal GetDecimal(int ordinal) => rows.GetDecimal(ordinal);
        public override double GetDouble(int ordinal) => rows.GetDouble(ordinal);
        public override IEnumerator GetEnumerator() => rows.GetEnumerator();
        public override Type GetFieldType(int ordinal) => rows.GetFieldType(ordinal);
        public override float GetFloat(int ordinal) => rows.GetFloat(ordinal);
        public override Guid GetGuid(int ordinal) => rows.GetGuid(ordinal);
        public override short GetInt16(int ordinal) => rows.GetInt16(ordinal);
        public override int GetInt32(int ordinal) => rows.GetInt32(ordinal);
        public override long GetInt64(int ordinal) => rows.GetInt64(ordinal);
        public override string GetName(int ordinal) => rows.GetName(ordinal);
        public override int GetOrdinal(string name) => rows.GetOrdinal(name);
        public override string GetString(int ordinal) => rows.GetString(ordinal);
        public override object GetValue(int ordinal) => rows.GetValue(ordinal);
        public override int GetValues(object[] values) => rows.GetValues(values);
        public override bool IsDBNull(int ordinal) => rows.IsDBNull(ordinal);
        /// <summary>
        /// Only one result set is held, so NextResult always returns false; the library's reader
        /// moves on to the next REF CURSOR a command returns.
        /// </summary>
        public override bool NextResult() => rows.NextResult();
        public override bool Read() => rows.Read();
        public override DataTable GetSchemaTable() => rows.GetSchemaTable();
        public override void Close() => rows.Close();
    }
}
