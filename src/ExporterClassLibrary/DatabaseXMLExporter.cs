/*
 * Supplies the per-table steps that XMLExporter calls when it writes a whole database to XML. Each
 * override builds one dataset, fills it from sourceDB and passes it to DumpDataSet with that
 * table's element name. Each table is therefore read from the database at the moment it is
 * written, and nothing is kept between calls. The base class fixes the order and the grouping
 * elements, so these methods only emit rows. The five column-related tables get a flag from the
 * ExportAllColumnData bit of the options mode; the other datasets are built with no arguments and
 * no ID filter.
 */
using CompoundDatabaseClassLibrary;
using UtilityClassLibrary;

namespace ExporterClassLibrary
{
    /// <summary>
    /// Unlike AnalysisXMLExporter, it gathers no ID lists first, so each table contributes whatever
    /// rows its dataset's FillFromDB loads.
    /// </summary>
    public class DatabaseXMLExporter : XMLExporter
    {
        /// <summary>
        /// Passes the database and mode to XMLExporter, which stores them as sourceDB and
        /// optionsMode for every later override.
        /// </summary>
        public DatabaseXMLExporter(CompoundDatabase sourceDB, CompoundDatabase.TransMode transMode)
            : base(sourceDB, transMode)
        {
        }

        protected override void ExportColumnChemistry()
        {
            // The AND isolates one flag bit, so the test is true whenever ExportAllColumnData is
            // set, whatever other bits optionsMode also carries. How the flag is used is decided
            // inside ColumnChemistryDataset.
            bool bExportAll = (this.optionsMode & CompoundDatabase.TransMode.ExportAllColumnData) > 0;
            ColumnChemistryDataset dataSet = new ColumnChemistryDataset(bExportAll);
            dataSet.FillFromDB(sourceDB);
            DumpDataSet(COLUMNCHEMISTRY_ELEMENT, dataSet);
        }

        protected override void ExportColumnLength()
        {
            // Same ExportAllColumnData test as for chemistry. The length, diameter, particle and
            // column tables each compute it again rather than share a field.
            bool bExportAll = (this.optionsMode & CompoundDatabase.TransMode.ExportAllColumnData) > 0;
            ColumnLengthDataset dataSet = new ColumnLengthDataset(bExportAll);
            dataSet.FillFromDB(sourceDB);
            DumpDataSet(COLUMNLENGTH_ELEMENT, dataSet);
        }

        protected override void ExportColumnDiameter()
        {
            bool bExportAll = (this.optionsMode & CompoundDatabase.TransMode.ExportAllColumnData) > 0;
            ColumnDiameterDataset dataSet = new ColumnDiameterDataset(bExportAll);
            dataSet.FillFromDB(sourceDB);
            DumpDataSet(COLUMNDIAMETER_ELEMENT, dataSet);
        }

        protected override void ExportColumnParticle()
        {
            bool bExportAll = (this.optionsMode & CompoundDatabase.TransMode.ExportAllColumnData) > 0;
            ColumnParticleDataset dataSet = new ColumnParticleDataset(bExportAll);
            dataSet.FillFromDB(sourceDB);
            DumpDataSet(COLUMNPARTICLE_ELEMENT, dataSet);
        }

        protected override void ExportMethodBlobTable()
        {
            // Method blobs take no export-all flag, so they are loaded the same way whatever
            // optionsMode holds.
            MethodBlobsDataset dataSet = new MethodBlobsDataset();
            dataSet.FillFromDB(sourceDB);
            DumpDataSet(METHODBLOB_ELEMENT, dataSet);
        }

        protected override void ExportColumnTable()
        {
            bool bExportAll = (this.optionsMode & CompoundDatabase.TransMode.ExportAllColumnData) > 0;
            ColumnDataset dataSet = new ColumnDataset(bExportAll);
            dataSet.FillFromDB(sourceDB);
            DumpDataSet(COLUMN_ELEMENT, dataSet);
        }

        protected override void ExportMethodTable()
        {
            MethodsDataset dataSet = new MethodsDataset();
            dataSet.FillFromDB(sourceDB);
            DumpDataSet(METHOD_ELEMENT, dataSet);
        }

        protected override void ExportCompoundTable()
        {
            // Compounds and every later table use parameterless datasets, so the
            // ExportAllColumnData bit has no effect on them.
            CompoundDataset dataSet = new CompoundDataset();
            dataSet.FillFromDB(sourceDB);
            DumpDataSet(COMPOUND_ELEMENT, dataSet);
        }

        protected override void ExportGroupsTable()
        {
            GroupDataset dataSet = new GroupDataset();
            dataSet.FillFromDB(sourceDB);
            DumpDataSet(GROUP_ELEMENT, dataSet);
        }

        protected override void ExportCompoundsInGroupTable()
        {
            CompoundsInGroupDataset dataSet = new CompoundsInGroupDataset();
            dataSet.FillFromDB(sourceDB);
            DumpDataSet(COMPOUNDSINGROUP_ELEMENT, dataSet);
        }

        protected override void ExportMRMAcquisitionDetailsTable()
        {
            MRMAcquisitionDetailsDataSet dataSet = new MRMAcquisitionDetailsDataSet();
            dataSet.FillFromDB(sourceDB);
            DumpDataSet(MRMACQUISITIONDETAILS_ELEMENT, dataSet);
        }

        protected override void ExportSIRAcquisitionDetailsTable()
        {
            SIRAcquisitionDetailsDataSet dataSet = new SIRAcquisitionDetailsDataSet();
            dataSet.FillFromDB(sourceDB);
            DumpDataSet(SIRACQUISITIONDETAILS_ELEMENT, dataSet);
        }

        protected override void ExportIonDetailsTable()
        {
            IonDetailsDataSet dataSet = new IonDetailsDataSet();
            dataSet.FillFromDB(sourceDB);
            DumpDataSet(IONDETAILS_ELEMENT, dataSet);
        }

        protected override void ExportIonModeTable()
        {
            IonModeDataset dataSet = new IonModeDataset();
            dataSet.FillFromDB(sourceDB);
            DumpDataSet(IONMODE_ELEMENT, dataSet);
        }

        protected override void ExportCompoundTypeTable()
        {
            CompoundTypeDataSet dataSet = new CompoundTypeDataSet();
            dataSet.FillFromDB(sourceDB);
            DumpDataSet(COMPOUNDTYPE_ELEMENT, dataSet);
        }

        protected override void ExportQuanionDetailsTable()
        {
            QuanIonDetailsDataset dataSet = new QuanIonDetailsDataset();
            dataSet.FillFromDB(sourceDB);
            DumpDataSet(QUANIONDETAILS_ELEMENT, dataSet);
        }

        protected override void ExportQuantitationDetailsTable()
        {
            QuantitationDetailsDataSet dataSet = new QuantitationDetailsDataSet();
            dataSet.FillFromDB(sourceDB);
            // Written under QUANTITATION_DATA after compound types and quantitation ion details,
            // following the order set in the base class.
            DumpDataSet(QUANTITATIONDETAILS_ELEMENT, dataSet);
        }

        protected override void ExportAnalysisTable()
        {
            AnalysesDataset dataSet = new AnalysesDataset();
            dataSet.FillFromDB(sourceDB);
            DumpDataSet(ANALYSIS_ELEMENT, dataSet);
        }

        protected override void ExportCompoundsInAnalysisTable()
        {
            CompoundsInAnalysesDataSet dataSet = new CompoundsInAnalysesDataSet();
            dataSet.FillFromDB(sourceDB);
            DumpDataSet(COMPOUNDSINANALYSIS_ELEMENT, dataSet);
        }
    }
}
