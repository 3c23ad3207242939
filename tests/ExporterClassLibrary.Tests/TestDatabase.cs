/*
 * Gives each test a fresh SQLite database file in a folder of its own. The constructor creates a
 * unique temp folder and runs the schema plus ROWS through Execute. Only then does it open
 * CompoundDatabase on the filled file, and Dispose deletes the folder. Tests can change the data
 * with Execute before they export, and AssertUnwritable checks the failure path of any
 * IExportable.
 */
using System;
using System.IO;
using CompoundDatabaseClassLibrary;
using Microsoft.Data.Sqlite;

// AssertUnwritable swaps standard error, where Logger writes: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ExporterClassLibrary.Tests
{
    // A small compound database made from the shipped Schema.sql in a folder of its own:
    // analysis 1 (method 1, column 1) holds an MRM compound and a SIR compound; analysis 2
    // (method 2, column 3) holds a third compound; column 2 and its chemistry are unused.
    // Quantitation detail 3 gives the MRM compound an RT under method 2 too.
    public class TestDatabase : IDisposable
    {
        /// <summary>
        /// Runs as one command after Schema.sql, so its values follow that schema's column order,
        /// except for QuantitationDetails, which names its columns. Every ID is given explicitly so
        /// that the tests can refer to rows by number.
        /// </summary>
        private static string ROWS = @"
            INSERT INTO Version VALUES ('1.0');
            INSERT INTO Compounds VALUES (1, 'Atrazine', 'C8H14ClN5', 215.68, '1912-24-9', 'herbicide', NULL),
                (2, 'Mecoprop', 'C10H11ClO3', 214.64, '93-65-2', NULL, NULL), (3, 'Caffeine', 'C8H10N4O2', 194.19, '58-08-2', NULL, NULL);
            INSERT INTO Groups VALUES (1, 'Pesticides');
            INSERT INTO CompoundsInGroup VALUES (1, 1, 1), (2, 2, 1);
            INSERT INTO ColumnChemistry VALUES (1, 'C18'), (2, 'HILIC');
            INSERT INTO ColumnLength VALUES (1, 100), (2, 50);
            INSERT INTO ColumnDiameter VALUES (1, 2.1), (2, 1.0);
            INSERT INTO ColumnParticle VALUES (1, 1.7), (2, 3.5);
            INSERT INTO Columns VALUES (1, 'BEH C18', 1, 1, 1, 1), (2, 'Unused HILIC', 2, 2, 2, 2), (3, 'CSH C18', 1, 2, 1, 1);
            INSERT INTO Methods VALUES (1, 'Pesticides', 1), (2, 'Caffeine', 3);
            INSERT INTO MethodBlobs VALUES (1, 1, X'0102'), (2, 2, X'03');
            INSERT INTO IonModes VALUES (1, 'ES+'), (2, 'ES-');
            INSERT INTO IonDetails VALUES (1, 1, 1, 2, 1, 2, NULL, NULL, NULL), (2, 2, 2, 1, 1, NULL, NULL, NULL, NULL),
                (3, 3, 1, 2, 3, NULL, NULL, NULL, NULL);
            INSERT INTO MRMAcquisitionDetails VALUES (1, 216.1, 174.1, 30, 18), (2, 216.1, 104.1, 30, 25), (3, 195.1, 138.1, 25, 20);
            INSERT INTO SIRAcquisitionDetails VALUES (1, 213.1, 20);
            INSERT INTO CompoundTypes VALUES (1, 'Analyte'), (2, 'Internal standard');
            INSERT INTO QuanIonDetails VALUES (1, 174.1), (2, 138.1);
            INSERT INTO QuantitationDetails (QuantitationDetailsID, IonDetailsID, MethodID, RT, CompoundTypeID, QuanIonDetailsID1)
                VALUES (1, 1, 1, 3.42, 1, 1), (2, 2, 1, 4.1, 1, NULL), (3, 1, 2, 2.5, 1, NULL), (4, 3, 2, 1.25, 2, 2);
            INSERT INTO Analyses VALUES (1, 'Pesticide screen', 1), (2, 'Caffeine check', 2);
            INSERT INTO CompoundsInAnalysis VALUES (1, 1, 1), (2, 1, 2), (3, 2, 3);";

        protected string folder;
        protected CompoundDatabase db;
        private string dbFileName;

        public TestDatabase()
        {
            // A new Guid for each instance keeps databases apart, because xUnit builds one
            // instance per test.
            folder = Path.Combine(Path.GetTempPath(), "exporter-tests-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            dbFileName = Path.Combine(folder, "compounds.db");
            // Schema.sql is read from the test output folder, so it has to be there at run time.
            Execute(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Schema.sql")) + ROWS);
            db = new CompoundDatabase(dbFileName);
        }

        protected void Execute(string sql)
        {
            // Pooling=False lets the file really close with the connection, so no pooled handle
            // still holds it when Dispose deletes the folder.
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + dbFileName + ";Pooling=False"))
            {
                connection.Open();
                SqliteCommand command = connection.CreateCommand();
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        // Runs the export into a folder that doesn't exist: false, and Logger names the path.
        protected void AssertUnwritable(IExportable exporter)
        {
            // The missing subfolder is never created, so opening this file fails.
            string fileName = Path.Combine(folder, "missing", "out");
            StringWriter error = new StringWriter();
            TextWriter standardError = Console.Error;
            Console.SetError(error);
            try
            {
                Xunit.Assert.False(exporter.ExportToFile(fileName));
            }
            finally
            {
                // It is restored in finally so that a failing assertion doesn't leave later error
                // output going into the StringWriter.
                Console.SetError(standardError);
            }
            // Checked after restoring, against everything written while the error stream was
            // redirected.
            Xunit.Assert.Contains(fileName, error.ToString());
        }

        public void Dispose()
        {
            // Deletes recursively, so the database and every out file go with the folder.
            Directory.Delete(folder, true);
        }
    }
}
