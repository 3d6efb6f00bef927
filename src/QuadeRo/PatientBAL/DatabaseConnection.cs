/*
 * Runs each query on one SQLite connection that every call opens on demand, so callers need not
 * open it first; the file name is relative, so which database is used follows the current folder.
 * Readers are kept until Closeconn, which closes them before the connection.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace QuadeRo.PatientBAL
{
    class DatabaseConnection
    {
        private SQLiteConnection conn = new SQLiteConnection("Data Source=msoft.s3db");

        //BAL leaves its readers open; they are closed with the connection so that no lock outlives it
        private List<SQLiteDataReader> readers = new List<SQLiteDataReader>();

        public void Openconn()
        {
            // Checking the state lets every query call this freely, since opening an already open
            // connection throws.
            if (conn.State != ConnectionState.Open)
                conn.Open();
        }

        public void Closeconn()
        {
            foreach (SQLiteDataReader reader in readers)
                reader.Close();
            readers.Clear();
            conn.Close();
        }

        public void ExecuteQuery(string query)
        {
            Openconn();
            new SQLiteCommand(query, conn).ExecuteNonQuery();
        }

        public SQLiteDataReader returnDataReader(string query)
        {
            Openconn();
            SQLiteDataReader reader = new SQLiteCommand(query, conn).ExecuteReader();
            readers.Add(reader);
            return reader;
        }

        public DataTable returnDataTable(string query)
        {
            DataTable table = new DataTable();
            table.Load(returnDataReader(query));
            return table;
        }
    }
}
