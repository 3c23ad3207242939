/*
 * Checks the XML exporters on the TestDatabase rows. Export writes out.xml and loads it, and Ids
 * lists the first attribute of each element of a given name, in document order. A whole-database
 * export is expected to hold every table but only the column lookups that a column in use needs,
 * unless ExportAllColumnData is set. An analysis export holds only the rows the chosen analyses
 * reach.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using CompoundDatabaseClassLibrary;
using Xunit;

namespace ExporterClassLibrary.Tests
{
    public class XMLExporterTests : TestDatabase
    {
        private XmlDocument Export(XMLExporter exporter)
        {
            string fileName = Path.Combine(folder, "out.xml");
            Assert.True(exporter.ExportToFile(fileName));
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            return doc;
        }

        // The first attribute, the row's own id, of each element of that name.
        private static List<string> Ids(XmlDocument doc, string element)
        {
            List<string> ids = new List<string>();
            foreach (XmlElement e in doc.GetElementsByTagName(element))
            {
                // Relies on the exporter writing each element's ID as its first attribute.
                ids.Add(e.Attributes[0].Value);
            }
            return ids;
        }

        [Fact]
        public void DatabaseExportHoldsEveryTableAndOnlyTheColumnsInUse()
        {
            XmlDocument doc = Export(new DatabaseXMLExporter(db, CompoundDatabase.TransMode.None));

            List<string> sections = new List<string>();
            foreach (XmlNode section in doc.DocumentElement.ChildNodes)
            {
                sections.Add(section.Name);
            }
            // The six sections must appear under DATABASE in exactly this order.
            Assert.Equal(new string[] { "UTILITY_DATA", "CHROMATOGRAPHY_DATA", "COMPOUND_DATA", "ACQUISITION_DATA", "QUANTITATION_DATA", "ANALYSIS_DATA" }, sections);
            Assert.Equal("1.0", doc.SelectSingleNode("/DATABASE/UTILITY_DATA/VERSION/@Version").Value);
            XmlElement compound = (XmlElement)doc.SelectSingleNode("/DATABASE/COMPOUND_DATA/COMPOUND");
            Assert.Equal("1", compound.GetAttribute("CompoundID"));
            Assert.Equal("Atrazine", compound.GetAttribute("Name"));
            Assert.Equal("215.68", compound.GetAttribute("Mass"));
            // A NULL Structure is written as an empty attribute, not left out.
            Assert.True(compound.HasAttribute("Structure"));
            Assert.Equal("", compound.GetAttribute("Structure"));
            Assert.Equal(new string[] { "1", "2", "3" }, Ids(doc, "COMPOUND"));
            Assert.Equal(new string[] { "1", "2", "3", "4" }, Ids(doc, "QUANTITATIONDETAILS"));
            // Column 2 belongs to no method, so it is left out, along with chemistry 2, which only
            // it uses. Length 2 stays because column 3 uses it.
            Assert.Equal(new string[] { "1", "3" }, Ids(doc, "COLUMN"));
            Assert.Equal(new string[] { "1" }, Ids(doc, "COLUMNCHEMISTRY"));
            Assert.Equal(new string[] { "1", "2" }, Ids(doc, "COLUMNLENGTH"));
        }

        [Fact]
        public void DatabaseExportWithBit16HoldsEveryColumn()
        {
            // With ExportAllColumnData, the unused column 2 and its chemistry and particle rows
            // appear as well.
            XmlDocument doc = Export(new DatabaseXMLExporter(db, CompoundDatabase.TransMode.ExportAllColumnData));

            Assert.Equal(new string[] { "1", "2", "3" }, Ids(doc, "COLUMN"));
            Assert.Equal(new string[] { "1", "2" }, Ids(doc, "COLUMNCHEMISTRY"));
            Assert.Equal(new string[] { "1", "2" }, Ids(doc, "COLUMNPARTICLE"));
        }

        [Fact]
        public void AnalysisExportHoldsOnlyWhatTheAnalysisReferences()
        {
            XmlDocument doc = Export(new AnalysisXMLExporter(db, CompoundDatabase.TransMode.None, new List<int>(new int[] { 1 })));

            Assert.Equal(new string[] { "1" }, Ids(doc, "ANALYSIS"));
            Assert.Equal(new string[] { "1", "2" }, Ids(doc, "COMPOUNDSINANALYSIS"));
            // Ion details 1 and 2 are those of analysis 1, and ion detail 3 belongs only to
            // analysis 2.
            Assert.Equal(new string[] { "1", "2" }, Ids(doc, "IONDETAILS"));
            Assert.Equal(new string[] { "1", "2" }, Ids(doc, "COMPOUND"));
            Assert.Equal(new string[] { "1", "2" }, Ids(doc, "COMPOUNDSINGROUP"));
            Assert.Equal(new string[] { "1" }, Ids(doc, "GROUP"));
            // Both ion modes appear because Mecoprop is ES-.
            Assert.Equal(new string[] { "1", "2" }, Ids(doc, "IONMODE"));
            Assert.Equal(new string[] { "1", "2" }, Ids(doc, "MRMACQUISITIONDETAILS"));
            Assert.Equal(new string[] { "1" }, Ids(doc, "SIRACQUISITIONDETAILS"));
            Assert.Equal(new string[] { "1" }, Ids(doc, "METHOD"));
            Assert.Equal(new string[] { "1" }, Ids(doc, "METHODBLOB"));
            Assert.Equal(new string[] { "1" }, Ids(doc, "COLUMN"));
            Assert.Equal(new string[] { "1" }, Ids(doc, "COLUMNLENGTH"));
            // Quantitation detail 3 is under method 2 but belongs to ion detail 1, so it is kept
            // while method 2 is not.
            Assert.Equal(new string[] { "1", "2", "3" }, Ids(doc, "QUANTITATIONDETAILS"));
            // Quantitation detail 4 is the one that uses type 2 and quan ion details 2, and it
            // belongs to analysis 2. So only type 1 and quan ion details 1 are reached.
            Assert.Equal(new string[] { "1" }, Ids(doc, "COMPOUNDTYPE"));
            Assert.Equal(new string[] { "1" }, Ids(doc, "QUANIONDETAILS"));
        }

        [Fact]
        public void UnwritableFileGivesFalse()
        {
            // The same check as for the delimited exporters, run through the IExportable interface
            // that both kinds of exporter implement.
            AssertUnwritable(new DatabaseXMLExporter(db, CompoundDatabase.TransMode.None));
        }
    }
}
