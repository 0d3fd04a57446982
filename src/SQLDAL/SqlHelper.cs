/*
 * Runs SQLite statements against the EvreTix connection string. It opens and disposes a fresh
 * connection on each call and returns the results as a DataTable.
 */
using System.Configuration;
using System.Data;
using Mono.Data.Sqlite;

namespace EvreTix.SQLDAL
{
    public static class SqlHelper
    {
        // Runs sql with its parameters bound in order as @p0, @p1, ...
        public static DataTable ExecuteTable(string sql, params object[] args)
        {
            using (SqliteConnection conn = new SqliteConnection(ConfigurationManager.ConnectionStrings["EvreTix"].ConnectionString))
            using (SqliteCommand cmd = new SqliteCommand(sql, conn))
            {
                for (int i = 0; i < args.Length; i++)
                {
                    // Names are positional: args ("a", 5) bind @p0="a" and @p1=5.
                    cmd.Parameters.AddWithValue("@p" + i, args[i]);
                }
                DataTable dt = new DataTable();
                // The adapter opens the closed connection and closes it again. Statements that
                // return no rows still run and leave dt empty.
                new SqliteDataAdapter(cmd).Fill(dt);
                return dt;
            }
        }
    }
}
