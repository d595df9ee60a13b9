// Stand-in for SimpleSQL's SimpleSQLManager: opens one SQLite file and hands queries on to
// sqlite-net-pcl. Values go in as '?' parameters.
using System;
using System.Collections.Generic;
using SQLite;

namespace SimpleSQL
{
    public class SimpleSQLManager : IDisposable
    {
        private SQLiteConnection m_connection;

        /// <summary>Opens the database file, creating an empty one when it is missing.</summary>
        public SimpleSQLManager(string path)
        {
            m_connection = new SQLiteConnection(path);
        }

        /// <summary>Rows of the query, columns mapped by name onto T's properties.</summary>
        public List<T> Query<T>(string sql, params object[] args) where T : new()
        {
            return m_connection.Query<T>(sql, args);
        }

        /// <summary>Runs one statement; returns the number of rows it changed.</summary>
        public int Execute(string sql, params object[] args)
        {
            return m_connection.Execute(sql, args);
        }

        public void Dispose()
        {
            m_connection.Dispose();
        }
    }
}
