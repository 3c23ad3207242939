/*
 * Reads the command-line arguments, opens the database named by the first one and loads its ion
 * modes. It then writes four exports into the output folder, one after another, and prints each
 * file name with the true or false that its exporter returns. Every argument after the fourth is
 * parsed as a compound id, so with none given, compounds.csv gets an empty id list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CompoundDatabaseClassLibrary;
using ExporterClassLibrary;

namespace ExportExample
{
    // Usage: ExportExample <database file> <output folder> <analysis id> <export mode 0-4> <compound id>...
    public class Program
    {
        public static void Main(string[] args)
        {
            CompoundDatabase db = new CompoundDatabase(args[0]);
            IonModeDataset ionModes = new IonModeDataset();
            ionModes.FillFromDB(db);
            CompoundDatabase.TransMode transMode = CompoundDatabase.TransMode.None;
            int analysisID = Int32.Parse(args[2]);
            // The fourth argument's number is cast to the mode, which applies only to
            // analysis.csv, since compounds.csv below always uses COMPOUNDS_ONLY.
            DelimitedFileExporter.EXPORT_MODE exportMode = (DelimitedFileExporter.EXPORT_MODE)Int32.Parse(args[3]);
            List<int> compoundIDs = new List<int>();
            for (int i = 4; i < args.Length; i++)
            {
                compoundIDs.Add(Int32.Parse(args[i]));
            }
            List<int> analysisIDs = new List<int>();
            analysisIDs.Add(analysisID);

            Export("database.xml", new DatabaseXMLExporter(db, transMode), args[1]);
            Export("analysis.xml", new AnalysisXMLExporter(db, transMode, analysisIDs), args[1]);
            Export("analysis.csv", new AnalysisDelimitedFileExporter(db, ionModes, transMode, exportMode, analysisID), args[1]);
            Export("compounds.csv", new CompoundDelimitedFileExporter(db, ionModes, transMode, DelimitedFileExporter.EXPORT_MODE.COMPOUNDS_ONLY, compoundIDs), args[1]);
        }

        private static void Export(string fileName, IExportable exporter, string outputFolder)
        {
            Console.WriteLine(fileName + ": " + exporter.ExportToFile(Path.Combine(outputFolder, fileName)));
        }
    }
}
