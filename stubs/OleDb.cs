// Stand-in for System.Data.OleDb, which Mono leaves unimplemented, and for the SQL Server
// instance that the connection strings name: only the members that the page and CCRcore call,
// handing on to SQLite through Mono.Data.Sqlite. Catalog X is the file X.db in the folder that
// the setting RCC_DATA_DIR names (the start sets it to src/App_Data).
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal SqliteConnection Sqlite;

        /// <summary>
        /// Only Initial Catalog is read, and it names a SQLite file. The real class instead passes
        /// the whole string, Provider included, to an OLE DB provider.
        /// </summary>
        public OleDbConnection(string connectionString)
        {
            string catalog = "";
            foreach (string part in connectionString.Split(';'))
            {
                string[] pair = part.Split('=');
                if (pair[0].Trim() == "Initial Catalog")
                {
                    catalog = pair[1].Trim();
                }
            }
            string file = IO.Path.Combine(Environment.GetEnvironmentVariable("RCC_DATA_DIR") ?? "", catalog + ".db");
            Sqlite = new SqliteConnection("Data Source=" + file + ";Version=3;FailIfMissing=True");
        }

        public void Open()
        {
            Sqlite.Open();
        }

        public void Close()
        {
            Sqlite.Close();
        }
    }

    public class OleDbParameterCollection
    {
        internal List<object> Values = new List<object>();

        public void AddWithValue(string parameterName, object value)
        {
            Values.Add(value);
        }
    }

    public class OleDbCommand
    {
        private SqliteCommand command;
        public OleDbParameterCollection Parameters = new OleDbParameterCollection();

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            command = new SqliteCommand(cmdText, connection.Sqlite);
        }

        private SqliteCommand Bound()
        {
            command.Parameters.Clear();
            foreach (object value in Parameters.Values)
            {
                command.Parameters.Add(new SqliteParameter { Value = value });
            }
            return command;
        }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(Bound().ExecuteReader());
        }

        public int ExecuteNonQuery()
        {
            return Bound().ExecuteNonQuery();
        }
    }

    public class OleDbDataReader
    {
        private SqliteDataReader reader;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            this.reader = reader;
        }

        public int FieldCount
        {
            get { return reader.FieldCount; }
        }

        public bool Read()
        {
            return reader.Read();
        }

        public string GetName(int ordinal)
        {
            return reader.GetName(ordinal);
        }

        public int GetOrdinal(string name)
        {
            return reader.GetOrdinal(name);
        }

        public object GetValue(int ordinal)
        {
            return reader.GetValue(ordinal);
        }

        public void Close()
        {
            reader.Close();
        }
    }
}
