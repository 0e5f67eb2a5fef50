// Stand-in: SQLite stands in for SQL Server under Talmerex.PACS.Data. This replaces the SQL Server database the library was
// written for: it makes an SQLite database file from the schema that Talmerex.PACS.Data ships (resource PACSModel.sqlite.sql).
using System.Data.SQLite;
using System.IO;

namespace Talmerex.PACS.Data.Sqlite
{
    public static class PACSDatabase
    {
        /// <summary>The SQLite DDL of the PACS model, as shipped in Talmerex.PACS.Data.</summary>
        public static string Schema()
        {
            using var stream = typeof(PACSContext).Assembly.GetManifestResourceStream("PACSModel.sqlite.sql");
            using var reader = new StreamReader(stream);
            return reader.ReadToEnd();
        }

        /// <summary>Creates the database file with every table of the model; the file must not exist yet.</summary>
        public static void Create(string path)
        {
            if (File.Exists(path)) throw new IOException("The database already exists: " + path);
            using var connection = new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = path }.ConnectionString);
            connection.Open();
            using var command = connection.CreateCommand();
            command.CommandText = Schema();
            command.ExecuteNonQuery();
        }
    }
}
