// Replacement for System.Data.OleDb and the Microsoft Access (Jet) database engine behind it:
// Mono's OleDb is not implemented and no Jet engine runs here. Only the types and members that the
// data layer calls, compiled into the data-access assembly as internal types, handing the work to
// SQLite through Mono.Data.Sqlite. Jet's stored queries (CREATE PROCEDURE) are kept inside the
// database file, in the table StoredProcedures.
using System.Collections.Generic;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal enum OleDbType { Boolean, Integer, SmallInt, VarChar }

    internal class OleDbConnection
    {
        internal SqliteConnection sqlite;

        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            SqliteConnectionStringBuilder sqliteBuilder = new SqliteConnectionStringBuilder();
            sqliteBuilder.DataSource = (string)builder["Data Source"];
            // As with Jet, a path with no file fails to open
            sqliteBuilder.FailIfMissing = true;
            sqlite = new SqliteConnection(sqliteBuilder.ConnectionString);
        }
        public void Open() { sqlite.Open(); }
        public void Close() { sqlite.Close(); }
        public DataTable GetSchema(string collectionName) { return sqlite.GetSchema(collectionName); }
    }

    internal class OleDbParameter
    {
        public OleDbParameter(string name, OleDbType dataType) { ParameterName = name; OleDbType = dataType; }
        public OleDbParameter(string name, OleDbType dataType, int size) : this(name, dataType) { Size = size; }
        public string ParameterName { get; set; }
        public OleDbType OleDbType { get; set; }
        public int Size { get; set; }
        public bool IsNullable { get; set; }
        public string SourceColumn { get; set; }
        public object Value { get; set; }

        // The value as the provider sends it, converted to the parameter's type
        internal object TypedValue()
        {
            if (Value == null || Value == DBNull.Value) return DBNull.Value;
            switch (OleDbType)
            {
                case OleDbType.Boolean: return Convert.ToBoolean(Value);
                case OleDbType.Integer: return Convert.ToInt32(Value);
                case OleDbType.SmallInt: return Convert.ToInt16(Value);
                default: return Convert.ToString(Value);
            }
        }
    }

    internal class OleDbParameterCollection : List<OleDbParameter>
    {
        public OleDbParameter Add(string name, OleDbType dataType)
        {
            OleDbParameter param = new OleDbParameter(name, dataType);
            Add(param);
            return param;
        }
        /// <summary>
        /// A name not in the collection gives null here, whereas OleDbParameterCollection throws
        /// IndexOutOfRangeException.
        /// </summary>
        public OleDbParameter this[string name] { get { return Find(p => p.ParameterName == name); } }
    }

    internal class OleDbCommand
    {
        private static readonly Regex createProcedure = new Regex(@"^\s*CREATE\s+PROCEDURE\s+(\w+)\s*(?:\(.*?\))?\s*AS\s+(.+)$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
            CommandType = CommandType.Text;
            Parameters = new OleDbParameterCollection();
        }
        public string CommandText { get; set; }
        public OleDbConnection Connection { get; set; }
        public CommandType CommandType { get; set; }
        public OleDbParameterCollection Parameters { get; private set; }

        public int ExecuteNonQuery()
        {
            Match match = createProcedure.Match(CommandText);
            SqliteCommand cmd;
            if (match.Success)
            {
                cmd = new SqliteCommand("CREATE TABLE IF NOT EXISTS StoredProcedures (Name TEXT PRIMARY KEY, Statement TEXT); " +
                    "INSERT OR REPLACE INTO StoredProcedures (Name, Statement) VALUES (@Name, @Statement)", Connection.sqlite);
                cmd.Parameters.Add(new SqliteParameter("@Name", match.Groups[1].Value));
                cmd.Parameters.Add(new SqliteParameter("@Statement", match.Groups[2].Value));
            }
            else
            {
                cmd = ToSqlite();
            }
            using (cmd) return cmd.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            object value;
            using (SqliteCommand cmd = ToSqlite()) value = cmd.ExecuteScalar();
            // Jet gives whole numbers as Long, an Int32
            if (value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue) return (int)(long)value;
            return value;
        }

        // The rows are read at once, so that no SQLite statement stays open behind the reader
        public OleDbDataReader ExecuteReader()
        {
            DataTable dtb = new DataTable();
            new OleDbDataAdapter(this).Fill(dtb);
            return new OleDbDataReader(dtb);
        }

        internal SqliteCommand ToSqlite()
        {
            string strStatement = CommandText;
            bool byName = CommandType == CommandType.StoredProcedure;
            if (byName)
            {
                using (SqliteCommand find = new SqliteCommand("SELECT Statement FROM StoredProcedures WHERE Name = @Name", Connection.sqlite))
                {
                    find.Parameters.Add(new SqliteParameter("@Name", CommandText));
                    strStatement = find.ExecuteScalar() as string;
                }
                if (strStatement == null) throw new InvalidOperationException("No stored query named " + CommandText);
            }
            SqliteCommand cmd = new SqliteCommand(strStatement, Connection.sqlite);
            // A stored query takes its parameters by name, SQL text fills its ? markers in order
            foreach (OleDbParameter param in Parameters)
                cmd.Parameters.Add(new SqliteParameter(byName ? param.ParameterName : null, param.TypedValue()));
            return cmd;
        }
    }

    internal class OleDbDataReader
    {
        private DataTableReader reader;
        internal OleDbDataReader(DataTable dtb) { reader = dtb.CreateDataReader(); }
        public bool HasRows { get { return reader.HasRows; } }
        public bool Read() { return reader.Read(); }
        public object this[int ordinal] { get { return reader[ordinal]; } }
        public int GetOrdinal(string name) { return reader.GetOrdinal(name); }
        public string GetString(int ordinal) { return reader.GetString(ordinal); }
        public void Close() { reader.Close(); }
    }

    internal delegate void OleDbRowUpdatingEventHandler(object sender, OleDbRowUpdatingEventArgs e);
    internal delegate void OleDbRowUpdatedEventHandler(object sender, OleDbRowUpdatedEventArgs e);

    internal class OleDbRowUpdatingEventArgs : EventArgs
    {
        public OleDbCommand Command { get; internal set; }
        public StatementType StatementType { get; internal set; }
        public DataRow Row { get; internal set; }
    }

    internal class OleDbRowUpdatedEventArgs : EventArgs
    {
        public StatementType StatementType { get; internal set; }
        public DataRow Row { get; internal set; }
    }

    internal class OleDbDataAdapter
    {
        public OleDbDataAdapter() { }
        public OleDbDataAdapter(OleDbCommand selectCommand) { SelectCommand = selectCommand; }
        public OleDbCommand SelectCommand { get; set; }
        public OleDbCommand InsertCommand { get; set; }
        public OleDbCommand UpdateCommand { get; set; }
        public OleDbCommand DeleteCommand { get; set; }
        public event OleDbRowUpdatingEventHandler RowUpdating;
        public event OleDbRowUpdatedEventHandler RowUpdated;

        public int Fill(DataTable dataTable)
        {
            using (SqliteCommand cmd = SelectCommand.ToSqlite())
                return new SqliteDataAdapter(cmd).Fill(dataTable);
        }

        // Sends each added, changed and deleted row through its command; returns the rows sent
        public int Update(DataTable dataTable)
        {
            int intRowsSent = 0;
            DataRow[] rows = new DataRow[dataTable.Rows.Count];
            dataTable.Rows.CopyTo(rows, 0);
            foreach (DataRow row in rows)
            {
                OleDbCommand command;
                StatementType statementType;
                DataRowVersion version = DataRowVersion.Current;
                switch (row.RowState)
                {
                    case DataRowState.Added: command = InsertCommand; statementType = StatementType.Insert; break;
                    case DataRowState.Modified: command = UpdateCommand; statementType = StatementType.Update; break;
                    case DataRowState.Deleted: command = DeleteCommand; statementType = StatementType.Delete; version = DataRowVersion.Original; break;
                    default: continue;
                }
                // With no command set for the row's state, this throws NullReferenceException,
                // whereas DbDataAdapter.Update throws InvalidOperationException naming the missing
                // command.
                foreach (OleDbParameter param in command.Parameters)
                    param.Value = row[param.SourceColumn, version];

                // These arguments carry no Status, so a handler cannot skip the row or stop the
                // update as it can through OleDbRowUpdatingEventArgs.
                OleDbRowUpdatingEventArgs updating = new OleDbRowUpdatingEventArgs();
                updating.Command = command;
                updating.StatementType = statementType;
                updating.Row = row;
                if (RowUpdating != null) RowUpdating(this, updating);

                // The count of rows affected is ignored, so an update or delete that matches no
                // row still counts as sent; DbDataAdapter.Update throws DBConcurrencyException in
                // that case.
                command.ExecuteNonQuery();

                OleDbRowUpdatedEventArgs updated = new OleDbRowUpdatedEventArgs();
                updated.StatementType = statementType;
                updated.Row = row;
                if (RowUpdated != null) RowUpdated(this, updated);

                row.AcceptChanges();
                intRowsSent++;
            }
            return intRowsSent;
        }
    }
}
