/*
 * Checks the delimited-file exporters against the TestDatabase rows. Each test builds an exporter
 * and writes it to out.csv in the test's folder through Export. It then compares the file line by
 * line with the expected text. Analysis exports take analysis 1 unless they are given a list, and
 * compound exports take compound IDs.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using CompoundDatabaseClassLibrary;
using Xunit;

namespace ExporterClassLibrary.Tests
{
    public class DelimitedFileExporterTests : TestDatabase
    {
        private IonModeDataset ionModes;

        public DelimitedFileExporterTests()
        {
            ionModes = new IonModeDataset();
            ionModes.FillFromDB(db);
        }

        private string[] Export(DelimitedFileExporter exporter)
        {
            string fileName = Path.Combine(folder, "out.csv");
            // Numbers are written with a point under a culture whose decimal separator is a comma too.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            Assert.True(exporter.ExportToFile(fileName));
            return File.ReadAllLines(fileName);
        }

        private AnalysisDelimitedFileExporter AnalysisExporter(DelimitedFileExporter.EXPORT_MODE exportMode)
        {
            // The last argument, 1, picks analysis 1 alone, which holds Atrazine (MRM) and
            // Mecoprop (SIR).
            return new AnalysisDelimitedFileExporter(db, ionModes, CompoundDatabase.TransMode.None, exportMode, 1);
        }

        [Fact]
        public void AnalysisCompoundsOnlyGivesOneLinePerCompound()
        {
            string[] lines = Export(AnalysisExporter(DelimitedFileExporter.EXPORT_MODE.COMPOUNDS_ONLY));

            // Atrazine gets one line even though it has two MRM transitions, and the lines come in
            // CompoundsInAnalysis order. A NULL info or structure is written as an empty field.
            Assert.Equal(new string[] {
                "name,formula,mass,cas,info,structure,groupname",
                "Atrazine,C8H14ClN5,215.68,1912-24-9,herbicide,",
                "Mecoprop,C10H11ClO3,214.64,93-65-2,," }, lines);
        }

        [Fact]
        public void AnalysisMRMWithRTGivesTheTransitionsOfTheAnalysisMethod()
        {
            string[] lines = Export(AnalysisExporter(DelimitedFileExporter.EXPORT_MODE.COMPOUNDS_AND_IONDETAILS_MRM_RT));

            // Quantitation detail 3 (RT 2.5, method 2) is left out.
            Assert.Equal(new string[] {
                "name,formula,mass,cas,info,structure,groupname,ionmode,precursor,product,cv,ce,rt,compoundtype",
                "Atrazine,C8H14ClN5,215.68,1912-24-9,herbicide,,,ES+,216.1,174.1,30,18,3.42,,",
                "Atrazine,C8H14ClN5,215.68,1912-24-9,herbicide,,,ES+,216.1,104.1,30,25,3.42,," }, lines);

            // Each of several analyses gives its lines, with the RT of its own method.
            lines = Export(new AnalysisDelimitedFileExporter(db, ionModes, CompoundDatabase.TransMode.None,
                DelimitedFileExporter.EXPORT_MODE.COMPOUNDS_AND_IONDETAILS_MRM_RT, new List<int>(new int[] { 1, 2 })));

            // The header, then Atrazine's two transitions from analysis 1 and Caffeine's one from
            // analysis 2. Mecoprop is SIR and stays out of an MRM export.
            Assert.Equal(4, lines.Length);
            // RT 1.25 comes from quantitation detail 4, which is under method 2, the method of
            // analysis 2.
            Assert.Equal("Caffeine,C8H10N4O2,194.19,58-08-2,,,,ES+,195.1,138.1,25,20,1.25,,", lines[3]);
        }

        [Fact]
        public void AnalysisSIRTabDelimitedQuotesAValueHoldingACommaOrATab()
        {
            // The char(9) puts a tab, the delimiter set below, into the name, and the info gains a
            // comma.
            Execute("UPDATE Compounds SET Name = 'Mecoprop' || char(9) || 'MCPP', Info = 'herbicide, phenoxy' WHERE CompoundID = 2");
            AnalysisDelimitedFileExporter exporter = AnalysisExporter(DelimitedFileExporter.EXPORT_MODE.COMPOUNDS_AND_IONDETAILS_SIR);
            exporter.DelimChar = "\t";

            string[] lines = Export(exporter);

            // Only Mecoprop, the SIR compound, is written. The two fields holding a tab or a comma
            // are wrapped in double quotes, and no other field is.
            Assert.Equal(new string[] {
                "name\tformula\tmass\tcas\tinfo\tstructure\tgroupname\tionmode\ttrace\tcv",
                "\"Mecoprop\tMCPP\"\tC10H11ClO3\t214.64\t93-65-2\t\"herbicide, phenoxy\"\t\t\tES-\t213.1\t20\t" }, lines);
        }

        [Fact]
        public void CompoundExportGivesTheGivenCompounds()
        {
            Execute("UPDATE Compounds SET Name = '1,3,7-Trimethylxanthine' WHERE CompoundID = 3");
            // The IDs are given as 3 then 1, yet Atrazine comes out first, so the output follows
            // compound ID and not the list order.
            List<int> compoundIDs = new List<int>(new int[] { 3, 1 });
            string[] lines = Export(new CompoundDelimitedFileExporter(db, ionModes, CompoundDatabase.TransMode.None, DelimitedFileExporter.EXPORT_MODE.COMPOUNDS_ONLY, compoundIDs));

            // The new name holds commas, the delimiter here, so it is quoted.
            Assert.Equal(new string[] {
                "name,formula,mass,cas,info,structure,groupname",
                "Atrazine,C8H14ClN5,215.68,1912-24-9,herbicide,",
                "\"1,3,7-Trimethylxanthine\",C8H10N4O2,194.19,58-08-2,," }, lines);

            // An empty ID list still gives the header line.
            lines = Export(new CompoundDelimitedFileExporter(db, ionModes, CompoundDatabase.TransMode.None, DelimitedFileExporter.EXPORT_MODE.COMPOUNDS_ONLY, new List<int>()));

            Assert.Equal(new string[] { "name,formula,mass,cas,info,structure,groupname" }, lines);
        }

        [Fact]
        public void UnwritableFileOrDatabaseErrorGivesFalse()
        {
            AssertUnwritable(AnalysisExporter(DelimitedFileExporter.EXPORT_MODE.COMPOUNDS_ONLY));

            // With CompoundsInAnalysis gone the analysis query fails, and ExportToFile reports
            // that as false instead of throwing.
            Execute("DROP TABLE CompoundsInAnalysis");
            Assert.False(AnalysisExporter(DelimitedFileExporter.EXPORT_MODE.COMPOUNDS_ONLY).ExportToFile(Path.Combine(folder, "out.csv")));
        }
    }
}
