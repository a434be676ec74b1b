// Stand-in for the COM object JRO.JetEngine (Jet Replication Objects), which has no place
// outside Windows. CompactDatabase compacts the SQLite file that stands in for the Access
// database: VACUUM INTO writes the compacted copy at the destination's Data Source.
using System;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace JRO
{
    public class JetEngine
    {
        public void CompactDatabase(string SourceConnection, string Destconnection)
        {
            string source = DataSource(SourceConnection), dest = DataSource(Destconnection);
            if (File.Exists(dest))
                throw new IOException("Database '" + dest + "' already exists.");
            Directory.CreateDirectory(Path.GetDirectoryName(dest));
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + source + ";Version=3;"))
            {
                conn.Open();
                using (SqliteCommand comm = conn.CreateCommand())
                {
                    comm.CommandText = "VACUUM INTO '" + dest.Replace("'", "''") + "'";
                    comm.ExecuteNonQuery();
                }
            }
        }

        private static string DataSource(string connection)
        {
            return Regex.Match(connection, @"Data Source\s*=\s*([^;]+)", RegexOptions.IgnoreCase).Groups[1].Value.Trim();
        }
    }
}
