// STAND-IN for SQL Server Compact 4.0 (System.Data.SqlServerCe), which no registry serves and
// which does not run off Windows. It holds only the members the program calls and hands the work
// on to SQLite through Mono.Data.Sqlite (Debian's libmono-sqlite4.0-cil).
// NO ENCRYPTION: the connection string's LCID, Password and Encrypt are not applied; the .sdf
// file is a plain SQLite database.
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeConnection
    {
        internal readonly SqliteConnection Inner;
        readonly string path;

        public SqlCeConnection(string connectionString)
        {
            path = SqlCeEngine.DataSourcePath(connectionString);
            Inner = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path }.ConnectionString);
        }

        public ConnectionState State
        {
            get { return Inner.State; }
        }

        /// <summary>
        /// Like SQL CE, refuses a file that does not exist; SQLite alone would create it.
        /// </summary>
        public void Open()
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("The database file cannot be found.", path);
            }
            Inner.Open();
        }

        public void Close()
        {
            Inner.Close();
        }
    }

    public class SqlCeEngine
    {
        readonly string path;

        public SqlCeEngine(string connectionString)
        {
            path = DataSourcePath(connectionString);
        }

        /// <summary>
        /// Makes the empty database file; fails when it already exists.
        /// </summary>
        public void CreateDatabase()
        {
            if (File.Exists(path))
            {
                throw new IOException("The database file already exists: " + path);
            }
            SqliteConnection.CreateFile(path);
        }

        /// <summary>
        /// The Data Source of a SQL CE connection string, with '\' read as the path separator.
        /// </summary>
        internal static string DataSourcePath(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            return ((string)builder["Data Source"]).Replace('\\', Path.DirectorySeparatorChar);
        }
    }

    public class SqlCeCommand
    {
        static readonly Regex Identity = new Regex(@"\bint\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)\s*PRIMARY\s+KEY", RegexOptions.IgnoreCase);
        readonly SqliteCommand inner;

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            // The two SQL CE forms SQLite lacks: an identity column, and the last identity read.
            string sql = Identity.Replace(commandText, "INTEGER PRIMARY KEY AUTOINCREMENT");
            sql = Regex.Replace(sql, "@@IDENTITY", "last_insert_rowid()", RegexOptions.IgnoreCase);
            inner = new SqliteCommand(sql, connection.Inner);
            Parameters = new SqlCeParameterCollection(inner);
        }

        public SqlCeParameterCollection Parameters { get; private set; }

        public int ExecuteNonQuery()
        {
            return inner.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            return inner.ExecuteScalar();
        }

        public SqlCeDataReader ExecuteReader()
        {
            return new SqlCeDataReader(inner.ExecuteReader());
        }
    }

    public class SqlCeParameterCollection
    {
        readonly SqliteCommand command;

        internal SqlCeParameterCollection(SqliteCommand command)
        {
            this.command = command;
        }

        /// <summary>
        /// SQLite types values by themselves, so the SqlDbType is not passed on.
        /// </summary>
        public DbParameter Add(string parameterName, SqlDbType dbType)
        {
            SqliteParameter parameter = command.CreateParameter();
            parameter.ParameterName = parameterName;
            command.Parameters.Add(parameter);
            return parameter;
        }
    }

    public class SqlCeDataReader
    {
        readonly SqliteDataReader inner;

        internal SqlCeDataReader(SqliteDataReader inner)
        {
            this.inner = inner;
        }

        /// <summary>
        /// DBNull.Value for NULL; Mono.Data.Sqlite types the rest by the declared column type, so
        /// nvarchar gives a string and int an int.
        /// </summary>
        public object this[string name]
        {
            get { return inner[name]; }
        }

        public bool Read()
        {
            return inner.Read();
        }

        public void Close()
        {
            inner.Close();
        }
    }
}
