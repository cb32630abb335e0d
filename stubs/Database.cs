// Stand-in for the hotel core's database layer: one MariaDB connection (MySql.Data) per query
// adapter, opened when GetQueryReactor() hands it out and closed when the `using` block ends.
using System;
using System.Data;
using MySql.Data.MySqlClient;
using Plus.Database.Interfaces;

namespace Plus.Database.Interfaces
{
    public interface IQueryAdapter : IDisposable
    {
        void SetQuery(string query);
        void AddParameter(string name, object value);
        void RunQuery();
        void RunQuery(string query);
        DataRow GetRow();
        DataTable GetTable();
        string GetString();
        int GetInteger();
        long InsertQuery();
    }
}

namespace Plus.Database
{
    public class DatabaseManager
    {
        private readonly string _connectionString;

        public DatabaseManager(string connectionString)
        {
            _connectionString = connectionString;
        }

        public IQueryAdapter GetQueryReactor()
        {
            return new QueryAdapter(_connectionString);
        }
    }

    public class QueryAdapter : IQueryAdapter
    {
        private readonly MySqlConnection _connection;
        private readonly MySqlCommand _command;

        public QueryAdapter(string connectionString)
        {
            _connection = new MySqlConnection(connectionString);
            _connection.Open();
            _command = _connection.CreateCommand();
        }

        // A new query drops the parameters of the one before, so names can be added again.
        public void SetQuery(string query)
        {
            _command.Parameters.Clear();
            _command.CommandText = query;
        }

        public void AddParameter(string name, object value)
        {
            _command.Parameters.AddWithValue("@" + name, value);
        }

        public void RunQuery()
        {
            _command.ExecuteNonQuery();
        }

        public void RunQuery(string query)
        {
            SetQuery(query);
            RunQuery();
        }

        // The first row, or null when the query returns none.
        public DataRow GetRow()
        {
            DataTable table = GetTable();
            return table.Rows.Count > 0 ? table.Rows[0] : null;
        }

        // Never null: a query without rows gives an empty table.
        public DataTable GetTable()
        {
            DataTable table = new DataTable();
            using (MySqlDataAdapter adapter = new MySqlDataAdapter(_command))
            {
                adapter.Fill(table);
            }
            return table;
        }

        // The first column of the first row, or null when there is no row.
        public string GetString()
        {
            object value = _command.ExecuteScalar();
            return value == null || value is DBNull ? null : value.ToString();
        }

        // The first column of the first row, or 0 when there is no row.
        public int GetInteger()
        {
            object value = _command.ExecuteScalar();
            return value == null || value is DBNull ? 0 : Convert.ToInt32(value);
        }

        // Runs the statement and gives the id it inserted.
        public long InsertQuery()
        {
            _command.ExecuteNonQuery();
            return _command.LastInsertedId;
        }

        public void Dispose()
        {
            _command.Dispose();
            _connection.Close();
        }
    }
}
