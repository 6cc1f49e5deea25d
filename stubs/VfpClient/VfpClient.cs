// Stand-in for the VfpClient ADO.NET wrapper around the Visual FoxPro OLE DB data provider
// (VFPOLEDB), which is Windows-only. The connection's DataSource is a folder of FoxPro .dbf
// tables; commands run the SELECT forms that DbfQuery understands, and nothing is ever written.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace VfpClient
{
    /// <summary>
    /// Builds the provider's connection string: the tables folder and the SET DELETED / SET NULL
    /// options.
    /// </summary>
    public class VfpConnectionStringBuilder : DbConnectionStringBuilder
    {
        public VfpConnectionStringBuilder()
        {
        }

        public VfpConnectionStringBuilder(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string DataSource
        {
            get => TryGetValue("Data Source", out var value) ? Convert.ToString(value) : string.Empty;
            set => this["Data Source"] = value;
        }

        /// <summary>
        /// When true, records marked as deleted are left out of query results.
        /// </summary>
        public bool Deleted
        {
            get => TryGetValue("Deleted", out var value) && Convert.ToBoolean(value);
            set => this["Deleted"] = value;
        }

        public bool Null
        {
            get => TryGetValue("Null", out var value) && Convert.ToBoolean(value);
            set => this["Null"] = value;
        }
    }

    public class VfpConnection : DbConnection
    {
        private VfpConnectionStringBuilder _builder = new VfpConnectionStringBuilder();
        private ConnectionState _state = ConnectionState.Closed;

        public VfpConnection()
        {
        }

        public VfpConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get => _builder.ConnectionString;
            set => _builder = new VfpConnectionStringBuilder(value);
        }

        public override string DataSource => _builder.DataSource;

        public override string Database => DataSource;

        public override string ServerVersion => "09.00.0000.0000";

        public override ConnectionState State => _state;

        internal bool Deleted => _builder.Deleted;

        /// <summary>
        /// In this stub Open only sets the state, so a missing tables folder is not found until a
        /// command reads a table, whereas the real VfpConnection opens the OLE DB provider here and
        /// fails at once.
        /// </summary>
        public override void Open() => _state = ConnectionState.Open;

        public override void Close() => _state = ConnectionState.Closed;

        public override void ChangeDatabase(string databaseName) => _builder.DataSource = databaseName;

        public new VfpCommand CreateCommand() => new VfpCommand { Connection = this };

        public new VfpTransaction BeginTransaction() => (VfpTransaction)BeginDbTransaction(IsolationLevel.Unspecified);

        protected override DbCommand CreateDbCommand() => CreateCommand();

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => new VfpTransaction(this, isolationLevel);
    }

    /// <summary>
    /// A transaction on a read-only stand-in: there is never anything to commit or roll back.
    /// </summary>
    public class VfpTransaction : DbTransaction
    {
        private readonly VfpConnection _connection;

        internal VfpTransaction(VfpConnection connection, IsolationLevel isolationLevel)
        {
            _connection = connection;
            IsolationLevel = isolationLevel;
        }

        public override IsolationLevel IsolationLevel { get; }

        protected override DbConnection DbConnection => _connection;

        /// <summary>
        /// Commit and Rollback do nothing in this stub, unlike the real transaction, which commits
        /// or rolls back on the provider.
        /// </summary>
        public override void Commit()
        {
        }

        public override void Rollback()
        {
        }
    }

    public class VfpCommand : DbCommand
    {
        private readonly VfpParameterCollection _parameters = new VfpParameterCollection();

        public override string CommandText { get; set; }

        public override int CommandTimeout { get; set; } = 30;

        public override CommandType CommandType { get; set; } = CommandType.Text;

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        protected override DbConnection DbConnection { get; set; }

        protected override DbParameterCollection DbParameterCollection => _parameters;

        protected override DbTransaction DbTransaction { get; set; }

        public override void Cancel()
        {
        }

        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter() => new VfpParameter();

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            var connection = (VfpConnection)DbConnection;
            var parameters = _parameters.Items.ToDictionary(p => p.ParameterName.TrimStart('@'), p => p.Value, StringComparer.OrdinalIgnoreCase);
            // Only the two SELECT forms that DbfQuery parses run here, and anything else throws
            // NotSupportedException; the real command hands any Visual FoxPro SQL to the provider.
            // CommandType and CommandTimeout are ignored.
            return DbfQuery.Execute(connection.DataSource, connection.Deleted, CommandText, parameters).CreateDataReader();
        }

        /// <summary>
        /// In this stub ExecuteNonQuery always throws, unlike the real command, which runs the
        /// statement and returns the number of rows it affected.
        /// </summary>
        public override int ExecuteNonQuery() => throw new NotSupportedException($"The FoxPro stand-in runs no statement but SELECT: {CommandText}");

        public override object ExecuteScalar()
        {
            using (var reader = ExecuteDbDataReader(CommandBehavior.SingleRow))
                return reader.Read() ? reader.GetValue(0) : null;
        }
    }

    public class VfpParameter : DbParameter
    {
        public override DbType DbType { get; set; } = DbType.String;

        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;

        public override bool IsNullable { get; set; }

        public override string ParameterName { get; set; } = string.Empty;

        public override int Size { get; set; }

        public override string SourceColumn { get; set; } = string.Empty;

        public override bool SourceColumnNullMapping { get; set; }

        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;

        public override object Value { get; set; }

        public override void ResetDbType() => DbType = DbType.String;
    }

    /// <summary>
    /// The command's parameters, kept in a list and looked up by name.
    /// </summary>
    public class VfpParameterCollection : DbParameterCollection
    {
        internal readonly List<DbParameter> Items = new List<DbParameter>();

        public override int Count => Items.Count;

        public override object SyncRoot => ((ICollection)Items).SyncRoot;

        public override bool IsFixedSize => false;

        public override bool IsReadOnly => false;

        public override bool IsSynchronized => false;

        public override int Add(object value)
        {
            Items.Add((DbParameter)value);
            return Items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (var value in values)
                Add(value);
        }

        public override void Clear() => Items.Clear();

        public override bool Contains(object value) => Items.Contains((DbParameter)value);

        public override bool Contains(string value) => IndexOf(value) >= 0;

        public override void CopyTo(Array array, int index) => ((ICollection)Items).CopyTo(array, index);

        public override IEnumerator GetEnumerator() => Items.GetEnumerator();

        public override int IndexOf(object value) => Items.IndexOf((DbParameter)value);

        public override int IndexOf(string parameterName) => Items.FindIndex(p => p.ParameterName == parameterName);

        public override void Insert(int index, object value) => Items.Insert(index, (DbParameter)value);

        public override void Remove(object value) => Items.Remove((DbParameter)value);

        public override void RemoveAt(int index) => Items.RemoveAt(index);

        public override void RemoveAt(string parameterName) => Items.RemoveAt(IndexOf(parameterName));

        protected override DbParameter GetParameter(int index) => Items[index];

        protected override DbParameter GetParameter(string parameterName) => Items[IndexOf(parameterName)];

        protected override void SetParameter(int index, DbParameter value) => Items[index] = value;

        protected override void SetParameter(string parameterName, DbParameter value) => Items[IndexOf(parameterName)] = value;
    }
}
