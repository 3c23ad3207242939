/*
 * Keeps one SQLite connection open for the object's lifetime and runs plain SELECT statements on
 * it, turning each result into an array of column names plus a list of value arrays. Datasets
 * build their own SQL and call Select through FillFromDB, while ReadVersion copies the Version
 * table into a two-dimensional grid.
 */
using System.Collections.Generic;
using Microsoft.Data.Sqlite;

namespace CompoundDatabaseClassLibrary
{
    public class CompoundDatabase
    {
        public enum TransMode
        {
            None                                    = 0,
            ExportAllColumnData                     = 16
        }

        private SqliteConnection connection;

        public CompoundDatabase(string fileName)
        {
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            builder.DataSource = fileName;
            // ReadWrite mode fails to open a file that does not exist instead of creating an empty
            // database.
            builder.Mode = SqliteOpenMode.ReadWrite;
            connection = new SqliteConnection(builder.ToString());
            connection.Open();
        }

        public bool ReadVersion(out object[,] data)
        {
            string[] columns;
            List<object[]> rows = Select("SELECT * FROM Version", out columns);
            data = new object[rows.Count, columns.Length];
            for (int i = 0; i < rows.Count; i++)
            {
                for (int j = 0; j < columns.Length; j++)
                {
                    data[i, j] = rows[i][j];
                }
            }
            // With an empty Version table the grid has zero rows and the method returns false.
            return rows.Count > 0;
        }

        internal List<object[]> Select(string sql, out string[] columns)
        {
            List<object[]> rows = new List<object[]>();
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    columns = new string[reader.FieldCount];
                    for (int i = 0; i < columns.Length; i++)
                    {
                        columns[i] = reader.GetName(i);
                    }
                    while (reader.Read())
                    {
                        object[] values = new object[columns.Length];
                        // GetValues fills the array in column order, and SQL NULL comes back as
                        // DBNull, which DataRow reads as 0 or as an empty string.
                        reader.GetValues(values);
                        rows.Add(values);
                    }
                }
            }
            return rows;
        }
    }
}
