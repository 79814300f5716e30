// Stand-in for System.Data.OleDb with the Jet / ACE providers: Mono's OleDb throws
// NotImplementedException and there is no Jet here. Compiled into each assembly that uses OleDb
// as public types (source types take precedence over System.Data's); the work is handed on to SQLite
// (Mono.Data.Sqlite).
// - Data Source is an SQLite file; backslashes become the platform separator. Where the file is
//   missing and a .sql file of the same name lies beside it, the database is made from that script.
// - Jet's Now() is a function now() giving DateTime.Now.ToString().
// - Extended Properties naming Excel: the workbook is read through NPOI into an in-memory
//   database, one table a sheet named "<sheet>$", first row as column names, values as text.
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;
using NPOI.SS.UserModel;

namespace System.Data.OleDb
{
    public class OleDbException : Exception
    {
        public OleDbException(string message, Exception inner) : base(message, inner) { }

        /// <summary>Runs an SQLite call, turning its errors into OleDbException.</summary>
        internal static T Run<T>(Func<T> call)
        {
            try
            {
                return call();
            }
            catch (SqliteException e)
            {
                throw new OleDbException(e.Message, e);
            }
        }
    }

    public class OleDbConnectionStringBuilder : DbConnectionStringBuilder
    {
        public string Provider { set { this["Provider"] = value; } }
        public string DataSource { set { this["Data Source"] = value; } }
    }

    [SqliteFunction(Name = "now", Arguments = 0, FuncType = FunctionType.Scalar)]
    internal class JetNow : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            return DateTime.Now.ToString();
        }
    }

    public class OleDbConnection : IDisposable
    {
        private readonly string dataSource;
        private readonly bool excel;
        internal readonly SqliteConnection Connection;

        static OleDbConnection()
        {
            SqliteFunction.RegisterFunction(typeof(JetNow));
        }

        public OleDbConnection(string connectionString)
        {
            // Provider is never read, so any provider name or none is accepted, where OleDb
            // refuses a connection string without a usable one.
            DbConnectionStringBuilder csb = new DbConnectionStringBuilder { ConnectionString = connectionString };
            dataSource = csb["Data Source"].ToString().Replace('\\', Path.DirectorySeparatorChar);
            excel = csb.ContainsKey("Extended Properties") && csb["Extended Properties"].ToString().Contains("Excel");
            // An Excel source becomes an in-memory copy filled at Open, so changes made through
            // the connection never reach the workbook, whereas Jet's Excel provider can write to
            // the sheets.
            Connection = new SqliteConnection("Data Source=" + (excel ? ":memory:" : dataSource));
        }

        public ConnectionState State
        {
            get { return Connection.State; }
        }

        public void Open()
        {
            string script = Path.ChangeExtension(dataSource, ".sql");
            bool create = !excel && !File.Exists(dataSource) && File.Exists(script);
            if (!excel && !create && !File.Exists(dataSource))
                throw new OleDbException("Could not find file '" + dataSource + "'.", null);
            OleDbException.Run(() => { Connection.Open(); return 0; });
            if (create)
                new OleDbCommand(File.ReadAllText(script), this).ExecuteNonQuery();
            if (excel)
                LoadWorkbook();
        }

        /// <summary>Copies every sheet of the workbook into a table "[sheet$]", as text.</summary>
        private void LoadWorkbook()
        {
            IWorkbook book;
            using (FileStream fs = File.OpenRead(dataSource))
            {
                book = WorkbookFactory.Create(fs);
            }
            DataFormatter formatter = new DataFormatter();
            for (int s = 0; s < book.NumberOfSheets; s++)
            {
                ISheet sheet = book.GetSheetAt(s);
                // Extended Properties are read only for the word Excel, so HDR=NO is ignored and
                // the first row always names the columns.
                IRow header = sheet.GetRow(sheet.FirstRowNum);
                if (header == null) continue;
                string table = Quote(sheet.SheetName + "$");
                List<string> columns = new List<string>();
                for (int j = 0; j < header.LastCellNum; j++)
                {
                    string name = formatter.FormatCellValue(header.GetCell(j));
                    columns.Add(Quote(name == "" ? "F" + (j + 1) : name) + " TEXT");
                }
                new OleDbCommand("CREATE TABLE " + table + " (" + string.Join(",", columns) + ")", this).ExecuteNonQuery();
                for (int i = sheet.FirstRowNum + 1; i <= sheet.LastRowNum; i++)
                {
                    IRow row = sheet.GetRow(i);
                    if (row == null) continue;
                    OleDbCommand insert = new OleDbCommand("", this);
                    List<string> names = new List<string>();
                    for (int j = 0; j < columns.Count; j++)
                    {
                        string text = formatter.FormatCellValue(row.GetCell(j));
                        insert.Parameters.AddWithValue("@p" + j, text == "" ? null : text);
                        names.Add("@p" + j);
                    }
                    insert.CommandText = "INSERT INTO " + table + " VALUES (" + string.Join(",", names) + ")";
                    insert.ExecuteNonQuery();
                }
            }
        }

        private static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        public OleDbCommand CreateCommand()
        {
            return new OleDbCommand(null, this);
        }

        public OleDbTransaction BeginTransaction()
        {
            return new OleDbTransaction(OleDbException.Run(() => Connection.BeginTransaction()), this);
        }

        public void Close()
        {
            Connection.Close();
        }

        public void Dispose()
        {
            Connection.Dispose();
        }
    }

    public class OleDbTransaction : IDisposable
    {
        private readonly SqliteTransaction transaction;

        /// <summary>The connection it runs on; null once committed or rolled back.</summary>
        internal OleDbConnection Connection;

        internal OleDbTransaction(SqliteTransaction transaction, OleDbConnection connection)
        {
            this.transaction = transaction;
            Connection = connection;
        }

        public void Commit()
        {
            OleDbException.Run(() => { transaction.Commit(); return 0; });
            Connection = null;
        }

        public void Rollback()
        {
            OleDbException.Run(() => { transaction.Rollback(); return 0; });
            Connection = null;
        }

        public void Dispose()
        {
            transaction.Dispose();
        }
    }

    public class OleDbParameterCollection : List<SqliteParameter>
    {
        public SqliteParameter Add(string parameterName, object value)
        {
            SqliteParameter parameter = new SqliteParameter(parameterName, value ?? DBNull.Value);
            Add(parameter);
            return parameter;
        }

        public SqliteParameter AddWithValue(string parameterName, object value)
        {
            return Add(parameterName, value);
        }
    }

    /// <summary>
    /// SQLite keeps a transaction for the whole connection, so a command runs inside the
    /// connection's pending transaction whether or not Transaction is set. As in OleDb, a
    /// Transaction that has completed or belongs to another connection is refused.
    /// </summary>
    public class OleDbCommand : IDisposable
    {
        public OleDbCommand()
        {
        }

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public OleDbConnection Connection { get; set; }
        public string CommandText { get; set; }
        /// <summary>
        /// Kept but never passed to SQLite, so no timeout applies, unlike OleDb's.
        /// </summary>
        public int CommandTimeout { get; set; }
        public OleDbTransaction Transaction { get; set; }
        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        internal SqliteCommand Build()
        {
            if (Transaction != null && Transaction.Connection != Connection)
                throw new InvalidOperationException("The transaction is either not associated with the current connection or has been completed.");
            // A command without a Connection fails here with NullReferenceException, where OleDb
            // throws InvalidOperationException.
            SqliteCommand command = Connection.Connection.CreateCommand();
            // The text goes to SQLite unchanged, so Jet-only syntax such as #date# literals fails
            // here as an OleDbException.
            command.CommandText = CommandText;
            // SQLite matches @named placeholders to parameters by name, while OleDb binds
            // parameters by their order alone.
            command.Parameters.AddRange(Parameters.ToArray());
            return command;
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = Build())
            {
                return OleDbException.Run(() => command.ExecuteNonQuery());
            }
        }

        /// <summary>The rows are read at once, so no statement stays open on the database.</summary>
        public OleDbDataReader ExecuteReader()
        {
            DataTable table = new DataTable();
            using (SqliteCommand command = Build())
            {
                OleDbException.Run(() =>
                {
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        for (int i = 0; i < reader.FieldCount; i++)
                            table.Columns.Add(reader.GetName(i), typeof(object));
                        while (reader.Read())
                        {
                            object[] values = new object[reader.FieldCount];
                            reader.GetValues(values);
                            table.Rows.Add(values);
                        }
                    }
                    return 0;
                });
            }
            return new OleDbDataReader(table.CreateDataReader());
        }

        public void Dispose()
        {
        }
    }

    public class OleDbDataReader : IDisposable
    {
        private readonly DataTableReader reader;

        internal OleDbDataReader(DataTableReader reader)
        {
            this.reader = reader;
        }

        public object this[string name]
        {
            get { return reader[name]; }
        }

        public object this[int ordinal]
        {
            get { return reader[ordinal]; }
        }

        public bool Read()
        {
            return reader.Read();
        }

        public void Close()
        {
            reader.Close();
        }

        public void Dispose()
        {
            reader.Dispose();
        }
    }

    public class OleDbDataAdapter
    {
        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            SelectCommand = new OleDbCommand(selectCommandText, selectConnection);
        }

        public OleDbCommand SelectCommand { get; }

        public int Fill(DataSet dataSet)
        {
            return Fill(dataSet, "Table");
        }

        /// <summary>Opens a closed connection for the fill and closes it again, as OleDb does.</summary>
        public int Fill(DataSet dataSet, string srcTable)
        {
            OleDbConnection connection = SelectCommand.Connection;
            bool closed = connection.State == ConnectionState.Closed;
            if (closed) connection.Open();
            try
            {
                using (SqliteCommand command = SelectCommand.Build())
                using (SqliteDataAdapter adapter = new SqliteDataAdapter(command))
                {
                    return OleDbException.Run(() => adapter.Fill(dataSet, srcTable));
                }
            }
            finally
            {
                if (closed) connection.Close();
            }
        }
    }
}
