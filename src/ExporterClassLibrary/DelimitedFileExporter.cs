/*
 * Writes compounds and their ion details to a delimited text file, overwriting any file of the
 * same name. ExportToFile opens the file and a StreamWriter, then runs ExportHeader, the
 * subclass's ExportData and ExportFooter in that order; it logs any exception and returns false.
 * The header comes from the columnDefs block chosen by exportMode. The rows come from Export,
 * which picks either a compounds-only writer or a combined SIR or MRM writer. The two subclasses
 * differ in how they fill the shared IdHolder before calling Export. The analysis exporter starts
 * from analysis IDs and derives method, ion detail and compound IDs from the database, while the
 * compound exporter puts its compound IDs in directly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using CompoundDatabaseClassLibrary;
using ImporterClassLibrary;
using UtilityClassLibrary;

namespace ExporterClassLibrary
{
    public abstract class DelimitedFileExporter : IExportable
    {
        /// <summary>
        /// Lower-case header names; they reach the file only through columnDefs in the header line.
        /// </summary>
        private static String FIELD_NAME = "name";
        private static String FIELD_FORMULA = "formula";
        private static String FIELD_MASS = "mass";
        private static String FIELD_CAS = "cas";
        private static String FIELD_INFO = "info";
        private static String FIELD_STRUCTURE = "structure";
        private static String FIELD_GROUPNAME = "groupname";
        private static String FIELD_IONMODE = "ionmode";
        private static String FIELD_TRACE = "trace";
        private static String FIELD_PRECURSOR = "precursor";
        private static String FIELD_PRODUCT = "product";
        private static String FIELD_CV = "cv";
        private static String FIELD_CE = "ce";
        private static String FIELD_RT = "rt";
        private static String FIELD_COMPOUND_TYPE = "compoundtype";

        /// <summary>
        /// Each value is also the index into columnDefs, so the enum order and the array order must
        /// stay in step.
        /// </summary>
        public enum EXPORT_MODE
        {
            COMPOUNDS_ONLY                          = 0,
            COMPOUNDS_AND_IONDETAILS_SIR            = 1,
            COMPOUNDS_AND_IONDETAILS_SIR_RT         = 2,
            COMPOUNDS_AND_IONDETAILS_MRM            = 3,
            COMPOUNDS_AND_IONDETAILS_MRM_RT         = 4,
        }

        /// <summary>
        /// Header layout per mode, indexed by (int)exportMode. For example,
        /// COMPOUNDS_AND_IONDETAILS_MRM is 3 and selects the twelve-column block that ends in cv
        /// and ce. The RT variants append rt and compoundtype. Of each ColumnDef, only Name is
        /// written to the file.
        /// </summary>
        protected ColumnDef[][] columnDefs = new ColumnDef[][] {
            new ColumnDef[] // 0: COMPOUNDS_ONLY
            {
                new ColumnDef(FIELD_NAME,      true,               ColumnDef.Types.String),
                new ColumnDef(FIELD_FORMULA,                       ColumnDef.Types.String),
                new ColumnDef(FIELD_MASS,                          ColumnDef.Types.Double),
                new ColumnDef(FIELD_CAS,                           ColumnDef.Types.String),
                new ColumnDef(FIELD_INFO,                          ColumnDef.Types.String),
                new ColumnDef(FIELD_STRUCTURE,                     ColumnDef.Types.String),
                new ColumnDef(FIELD_GROUPNAME,                     ColumnDef.Types.String)
            },
            new ColumnDef[] // 1: COMPOUNDS_AND_IONDETAILS_SIR
            {
                new ColumnDef(FIELD_NAME,      true,               ColumnDef.Types.String),
                new ColumnDef(FIELD_FORMULA,                       ColumnDef.Types.String),
                new ColumnDef(FIELD_MASS,                          ColumnDef.Types.Double),
                new ColumnDef(FIELD_CAS,                           ColumnDef.Types.String),
                new ColumnDef(FIELD_INFO,                          ColumnDef.Types.String),
                new ColumnDef(FIELD_STRUCTURE,                     ColumnDef.Types.String),
                new ColumnDef(FIELD_GROUPNAME,                     ColumnDef.Types.String),
                new ColumnDef(FIELD_IONMODE,   true,               ColumnDef.Types.String),
                new ColumnDef(FIELD_TRACE,     true,               ColumnDef.Types.String),
                new ColumnDef(FIELD_CV,        true,               ColumnDef.Types.Int),
            },
            new ColumnDef[] // 2: COMPOUNDS_AND_IONDETAILS_SIR_RT
            {
                new ColumnDef(FIELD_NAME,      true,               ColumnDef.Types.String),
                new ColumnDef(FIELD_FORMULA,                       ColumnDef.Types.String),
                new ColumnDef(FIELD_MASS,                          ColumnDef.Types.Double),
                new ColumnDef(FIELD_CAS,                           ColumnDef.Types.String),
                new ColumnDef(FIELD_INFO,                          ColumnDef.Types.String),
                new ColumnDef(FIELD_STRUCTURE,                     ColumnDef.Types.String),
                new ColumnDef(FIELD_GROUPNAME,                     ColumnDef.Types.String),
                new ColumnDef(FIELD_IONMODE,   true,               ColumnDef.Types.String),
                new ColumnDef(FIELD_TRACE,     true,               ColumnDef.Types.String),
                new ColumnDef(FIELD_CV,        true,               ColumnDef.Types.Int),
                new ColumnDef(FIELD_RT,        	                 ColumnDef.Types.Double),
                new ColumnDef(FIELD_COMPOUND_TYPE,                 ColumnDef.Types.String)
            },
            new ColumnDef[] // 3: COMPOUNDS_AND_IONDETAILS_MRM
            {
                new ColumnDef(FIELD_NAME,      true,               ColumnDef.Types.String),
                new ColumnDef(FIELD_FORMULA,                       ColumnDef.Types.String),
                new ColumnDef(FIELD_MASS,                          ColumnDef.Types.Double),
                new ColumnDef(FIELD_CAS,                           ColumnDef.Types.String),
                new ColumnDef(FIELD_INFO,                          ColumnDef.Types.String),
                new ColumnDef(FIELD_STRUCTURE,                     ColumnDef.Types.String),
                new ColumnDef(FIELD_GROUPNAME,                     ColumnDef.Types.String),
                new ColumnDef(FIELD_IONMODE,   true,               ColumnDef.Types.String),
                new ColumnDef(FIELD_PRECURSOR, true,               ColumnDef.Types.Double),
                new ColumnDef(FIELD_PRODUCT,   true,               ColumnDef.Types.Double),
                new ColumnDef(FIELD_CV,        true,               ColumnDef.Types.Int),
                new ColumnDef(FIELD_CE,        true,               ColumnDef.Types.Int),
            },
            new ColumnDef[] // 4: COMPOUNDS_AND_IONDETAILS_MRM_RT
            {
                new ColumnDef(FIELD_NAME,      true,               ColumnDef.Types.String),
                new ColumnDef(FIELD_FORMULA,                       ColumnDef.Types.String),
                new ColumnDef(FIELD_MASS,                          ColumnDef.Types.Double),
                new ColumnDef(FIELD_CAS,                           ColumnDef.Types.String),
                new ColumnDef(FIELD_INFO,                          ColumnDef.Types.String),
                new ColumnDef(FIELD_STRUCTURE,                     ColumnDef.Types.String),
                new ColumnDef(FIELD_GROUPNAME,                     ColumnDef.Types.String),
                new ColumnDef(FIELD_IONMODE,   true,               ColumnDef.Types.String),
                new ColumnDef(FIELD_PRECURSOR, true,               ColumnDef.Types.Double),
                new ColumnDef(FIELD_PRODUCT,   true,               ColumnDef.Types.Double),
                new ColumnDef(FIELD_CV,        true,               ColumnDef.Types.Int),
                new ColumnDef(FIELD_CE,        true,               ColumnDef.Types.Int),
                new ColumnDef(FIELD_RT,        	                 ColumnDef.Types.Double),
                new ColumnDef(FIELD_COMPOUND_TYPE,                 ColumnDef.Types.String)
            }
        };

        /// <summary>
        /// Write-only. Set it before ExportToFile, since the header and every value separator read
        /// delimChar; it defaults to a comma.
        /// </summary>
        public string DelimChar { set { delimChar = value; } }
        protected CompoundDatabase sourceDB = null;
        protected CompoundDatabase.TransMode transMode;
        /// <summary>
        /// Created in ExportToFile and used by every write method, so ExportHeader, ExportData and
        /// ExportFooter can only run during that call.
        /// </summary>
        protected StreamWriter stream = null;
        protected string delimChar = ",";
        protected EXPORT_MODE exportMode;
        /// <summary>
        /// Holds the ID lists that select which rows Export reads. Subclasses replace it in
        /// ExportData before calling Export.
        /// </summary>
        protected IdHolder ids = new IdHolder();

        /// <summary>
        /// Supplied by the caller and handed to IonModeHelper, whose GetIonMode result for a row
        /// becomes the text in the ionmode column.
        /// </summary>
        protected IonModeDataset ionModes;
        protected CompoundsInGroupDataset compoundsInGroupDS;
        protected CompoundsInAnalysesDataSet compoundsInAnalysesDS;
        protected IonDetailsDataSet ionDetailsDS;
        protected QuantitationDetailsDataSet quantitationDetailsDS;

        /// <summary>
        /// Only stores its arguments; no file or database work happens until ExportToFile.
        /// </summary>
        public DelimitedFileExporter(CompoundDatabase sourceDB, IonModeDataset ionModes, CompoundDatabase.TransMode transMode, EXPORT_MODE exportMode)
        {
            this.sourceDB = sourceDB;
            this.transMode = transMode;
            this.exportMode = exportMode;
            this.ionModes = ionModes;
        }

        public bool ExportToFile(string sOutputFileName)
        {
            System.IO.FileStream fs = null;

            // Create a new file
            try
            {
                // FileMode.Create replaces an existing file of the same name, and FileShare.None
                // keeps other openers out while the export runs.
                fs = new System.IO.FileStream(sOutputFileName, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);

                stream = new System.IO.StreamWriter(fs);

                // Add some text to the file.
                ExportHeader();

                // The subclass data step. An exception here, or in the header or footer, skips the
                // remaining steps and goes to the catch below.
                ExportData();

                ExportFooter();
            }
            catch (Exception e)
            {
                // Any failure in opening the file or in writing the header, data or footer is
                // logged and reported as false rather than thrown. A partly written file stays on
                // disk.
                Logger.LOGGER.HandleException(e);
                return false;

            }
            finally
            {
                // Closing the writer flushes buffered text. The FileStream is closed separately
                // because it exists even when the StreamWriter constructor was never reached.
                if (stream != null)
                {
                    stream.Close();
                }
                if (fs != null)
                {
                    fs.Close();
                }
            }
            return true;
        }

        protected virtual void ExportHeader()
        {
            // The cast picks the header block for the mode. A value outside 0 to 4 would index
            // past the array and throw, which ExportToFile catches.
            String[] header = GetColumnHeaders(columnDefs[(int)exportMode]);

            // Written as one line before any data row.
            stream.WriteLine(StringUtils.Format(header, delimChar));
        }

        /// <summary>
        /// Copies each ColumnDef's Name in array order, so the header columns follow columnDefs
        /// exactly.
        /// </summary>
        protected String[] GetColumnHeaders(ColumnDef[] colDefs)
        {
            String[] header = new String[colDefs.Length];
            int i = 0;
            foreach (ColumnDef columnDef in colDefs)
            {
                header[i++] = columnDef.Name;
             }
            return header;
        }

        /// <summary>
        /// Subclasses fill ids and then call Export; the writer is open while this runs.
        /// </summary>
        protected abstract void ExportData();

        /// <summary>
        /// Writes nothing by default; a subclass can override it to append lines after the data.
        /// </summary>
        protected virtual void ExportFooter()
        {
        }

        /// <summary>
        /// Chooses the row writer from exportMode. Both SIR modes share one path and both MRM modes
        /// another, while COMPOUNDS_ONLY and any unlisted value write compounds only.
        /// </summary>
        protected void Export()
        {
            StopWatch sw = new StopWatch();
            sw.Start();

            switch (exportMode)
            {
                case EXPORT_MODE.COMPOUNDS_AND_IONDETAILS_SIR:
                case EXPORT_MODE.COMPOUNDS_AND_IONDETAILS_SIR_RT:
                    ExportSIRCompoundsAndIonModes();
                    break;
                case EXPORT_MODE.COMPOUNDS_AND_IONDETAILS_MRM:
                case EXPORT_MODE.COMPOUNDS_AND_IONDETAILS_MRM_RT:
                    ExportMRMCompoundsAndIonModes();
                    break;
                case EXPORT_MODE.COMPOUNDS_ONLY:
                default:
                    ExportCompoundsOnly();
                    break;
            }
            
            Show("Export        - Time Taken:" + sw.GetElapsedTimeMS() + " mS");
        }
        
        /// <summary>
        /// Reads the compounds whose IDs are in ids.Compound_IDs and writes one line per compound:
        /// name, formula, mass, CAS, info and structure. Values are joined by delimChar with no
        /// delimiter after the last one. Text fields go through Quote, and mass uses the invariant
        /// culture, so 12.5 is written with a dot in every locale.
        /// </summary>
        private void ExportCompoundsOnly()
        {
            CompoundDataset cmpDS = new CompoundDataset(ids.Compound_IDs);
            cmpDS.FillFromDB(sourceDB);
            foreach (KeyValuePair<int, DataRow> dr in cmpDS.Dic)
            {
                CompoundDataRow row = dr.Value as CompoundDataRow;
                stream.Write(Quote(row.Name));
                stream.Write(delimChar + Quote(row.Formula));
                stream.Write(delimChar + row.Mass.ToString(CultureInfo.InvariantCulture));
                stream.Write(delimChar + Quote(row.CAS));
                stream.Write(delimChar + Quote(row.Info));
                stream.Write(delimChar + Quote(row.Structure));
                stream.WriteLine();
            }
        }

        private void ExportSIRCompoundsAndIonModes()
        {
            // The RT flag is true only for the _RT mode, so the same SIR writer serves both SIR
            // header layouts.
            bool useRT = exportMode == EXPORT_MODE.COMPOUNDS_AND_IONDETAILS_SIR_RT;
            ExportCompoundsAndIonModes(false, useRT);
        }

        private void ExportMRMCompoundsAndIonModes()
        {
            bool useRT = exportMode == EXPORT_MODE.COMPOUNDS_AND_IONDETAILS_MRM_RT;
            ExportCompoundsAndIonModes(true, useRT);
        }

        /// <summary>
        /// Loads a composite SIR or MRM dataset for ids.Analysis_IDs and writes a line for each row
        /// that passes the method check. Only Analysis_IDs is read here, so in these modes the
        /// other ID lists do not change the output.
        /// </summary>
        private void ExportCompoundsAndIonModes(bool isMRM, bool useRT)
        {
            CompositeAnalysisDataSet compIdDS = null;
            if (isMRM)
            {
                compIdDS = new CompositeAnalysisDataSetMRM(ids.Analysis_IDs);
            }
            else
            {
                compIdDS = new CompositeAnalysisDataSetSIR(ids.Analysis_IDs);
            }
            compIdDS.FillFromDB(sourceDB);
            foreach (KeyValuePair<int, DataRow> kvp in compIdDS.Dic)
            {
                CompositeBaseDataRow compRow = kvp.Value as CompositeBaseDataRow;
                // A row is written only when its quantitation details belong to the same method as
                // its analysis. For example, QuantitationDetails_MethodID 7 with Analyses_MethodID
                // 9 is skipped.
                if (compRow.QuantitationDetails_MethodID == compRow.Analyses_MethodID)
                {
                    ExportCompoundsAndIonModes(isMRM, useRT, compRow);
                }
            }
        }

        /// <summary>
        /// Writes one row in the column order of the matching header block. Every value is followed
        /// by delimChar, so each line ends with a delimiter before the line break. In SIR rows the
        /// parent mass fills the trace column, so a SIR line reads name, formula, mass, CAS, info,
        /// structure, empty group name, ion mode, parent mass and CV.
        /// </summary>
        private void ExportCompoundsAndIonModes(bool isMRM, bool useRT, CompositeBaseDataRow compRow)
        {
            // Built per row from the same ionModes dataset. Its GetIonMode result for the row's
            // ion mode ID is written in the ionmode column.
            IonModeHelper ionModeHelper = new IonModeHelper(this.ionModes);

            Output(compRow.Compound_Name);
            Output(compRow.Compound_Formula);
            Output(compRow.Compound_Mass);
            Output(compRow.Compound_CAS);
            Output(compRow.Compound_Info);
            Output(compRow.Compound_Structure);
            // An empty value keeps the groupname column in place; no group data is read on this
            // path.
            Output("");
            Output(ionModeHelper.GetIonMode(compRow.IonDetailsID_IonModeID));
            // MRM rows fill precursor, product, cv and ce in header order; SIR rows fill trace and
            // cv.
            if (isMRM)
            {
                Output(compRow.AcquisitionDetails_ParentMass);
                Output(compRow.AcquisitionDetails_ProductMass);
                Output(compRow.AcquisitionDetails_CV);
                Output(compRow.AcquisitionDetails_CE);
            }
            else
            {
                Output(compRow.AcquisitionDetails_ParentMass);
                Output(compRow.AcquisitionDetails_CV);
            }
            if (useRT)
            {
                Output(compRow.QuantitationDetails_RT);
                // Keeps the compoundtype column present but empty, since no compound type is read
                // here.
                Output(""); // Compound Type N/A
            }
            stream.WriteLine();
        }

        /// <summary>
        /// Wraps the value in double quotes when it holds a comma or the current delimiter. For
        /// example, with delimChar set to a semicolon, the text a,b is written inside quotes, while
        /// ab is returned unchanged. The data must not be null, because Contains is called on it.
        /// </summary>
        private string Quote(string data)
        {
            // The comma test stays even when delimChar is something else, so text with a comma is
            // always quoted.
            if (data.Contains(",") || data.Contains(delimChar))
            {
                return "\"" + data + "\"";
            }
            return data;
        }

        /// <summary>
        /// Text values pass through Quote and then get a trailing delimiter.
        /// </summary>
        private void Output(string data)
        {
            stream.Write(Quote(data) + delimChar);
        }

        /// <summary>
        /// Integers have no decimal part, so plain ToString is used; the delimiter is appended as
        /// for every field.
        /// </summary>
        private void Output(Int32 data)
        {
            stream.Write(data.ToString() + delimChar);
        }

        /// <summary>
        /// The invariant culture writes 0.5 as 0.5 rather than 0,5 in locales with a decimal comma,
        /// which would also clash with a comma delimiter.
        /// </summary>
        private void Output(double data)
        {
            stream.Write(data.ToString(CultureInfo.InvariantCulture) + delimChar);
        }

        /// <summary>
        /// Same invariant formatting for float values.
        /// </summary>
        private void Output(float data)
        {
            stream.Write(data.ToString(CultureInfo.InvariantCulture) + delimChar);
        }

        protected void Show(string sTxt)
        {
        }
    }

    /// <summary>
    /// Exports the compounds and ion details reached from one or more analyses. ExportData resolves
    /// the related IDs from the database with Evaluate and then calls Export.
    /// </summary>
    public class AnalysisDelimitedFileExporter : DelimitedFileExporter
    {
        private List<int> analysisIDs = new List<int>();
        public List<int> AnalysisIDs { get { return analysisIDs; } set { analysisIDs = value; } }

        public AnalysisDelimitedFileExporter(CompoundDatabase db, IonModeDataset ionModes, CompoundDatabase.TransMode transMode, DelimitedFileExporter.EXPORT_MODE exportMode, int analysisID)
            : base(db, ionModes, transMode, exportMode)
        {
            // Builds a fresh one-element list holding the single analysis ID, replacing the list
            // from the field initializer.
            analysisIDs = new List<int>();
            analysisIDs.Add(analysisID);
        }

        public AnalysisDelimitedFileExporter(CompoundDatabase db, IonModeDataset ionModes, CompoundDatabase.TransMode transMode, DelimitedFileExporter.EXPORT_MODE exportMode, List<int> analysisIDs)
            : base(db, ionModes, transMode, exportMode)
        {
            // Keeps the caller's list itself, so changes made to it before ExportToFile affect the
            // export. It must not be null, since ExportData reads its Count.
            this.analysisIDs = analysisIDs;
        }

        protected override void ExportData()
        {
            try
            {
                // With no analysis IDs, nothing is written after the header.
                if (analysisIDs.Count > 0)
                {
                    // A new IdHolder per call keeps IDs gathered by an earlier export out of this
                    // one.
                    this.ids = new IdHolder();
                    this.ids.Analysis_IDs = analysisIDs;

                    // Evaluate must run first: compounds-only mode reads ids.Compound_IDs, which
                    // on this class only Evaluate fills.
                    Evaluate();
                    Export();
                }
            }
            catch (Exception e)
            {
                Logger.LOGGER.HandleException(e);
                // The exception is logged here and rethrown, so ExportToFile logs it again and
                // returns false.
                throw;
            }
        }

        /// <summary>
        /// This method will run a series of SELECT queries in the database
        /// to fetch primary key relations.
        /// </summary>
        public void Evaluate()
        {
            StopWatch sw = new StopWatch();
            sw.Start();

            // Analysis IDs lead to ion detail IDs, which EvaluateAcquisitionTablesIDs needs in
            // order to find compound IDs, so this order must be kept.
            EvaluateAnalysisTablesIDs();
            EvaluateAcquisitionTablesIDs();
            EvaluateQuantitationTablesIDs();

            Show("ID Evaluation - Time Taken:" + sw.GetElapsedTimeMS() + " mS");
        }

        /// <summary>
        /// Reads the analyses to collect their method IDs. It then reads the compounds-in-analysis
        /// rows to collect their own IDs and the ion detail IDs they point to, keeping that dataset
        /// in a field.
        /// </summary>
        private void EvaluateAnalysisTablesIDs()
        {
            AnalysesDataset anDS = new AnalysesDataset(ids.Analysis_IDs);
            anDS.FillFromDB(sourceDB);
            foreach (KeyValuePair<int, DataRow> dr in anDS.Dic)
            {
                AnalysesDataRow row = dr.Value as AnalysesDataRow;
                ids.AddId(row.MethodID, ids.Method_IDs);
            }

            compoundsInAnalysesDS = new CompoundsInAnalysesDataSet(ids.Analysis_IDs);
            compoundsInAnalysesDS.FillFromDB(sourceDB);
            foreach (KeyValuePair<int, DataRow> dr in compoundsInAnalysesDS.Dic)
            {
                CompoundsInAnalysesDataRow row = dr.Value as CompoundsInAnalysesDataRow;
                ids.AddId(row.CompoundsInAnalysisID, ids.CompoundsInAnalysis_IDs);
                ids.AddId(row.IonDetailsID, ids.IonDetails_IDs);
            }
        }

        private void EvaluateQuantitationTablesIDs()
        {
        }

        /// <summary>
        /// Loads the ion details collected above and records each one's compound ID, which the
        /// compounds-only writer reads. The dataset is kept in ionDetailsDS.
        /// </summary>
        private void EvaluateAcquisitionTablesIDs()
        {
            ionDetailsDS = new IonDetailsDataSet(ids.IonDetails_IDs);
            ionDetailsDS.FillFromDB(sourceDB);
            foreach (KeyValuePair<int, DataRow> dr in ionDetailsDS.Dic)
            {
                IonDetailsDataRow row = dr.Value as IonDetailsDataRow;
                ids.AddId(row.CompoundID, ids.Compound_IDs);
            }
        }
    }

    /// <summary>
    /// Exports a given list of compounds; the IDs go straight into ids.Compound_IDs with no
    /// database lookup first.
    /// </summary>
    public class CompoundDelimitedFileExporter : DelimitedFileExporter
    {
        private List<int> compoundIDs = new List<int>();
        public List<int> CompoundIDs { get { return compoundIDs; } set { compoundIDs = value; } }

        public CompoundDelimitedFileExporter(CompoundDatabase db, IonModeDataset ionModes, CompoundDatabase.TransMode transMode, DelimitedFileExporter.EXPORT_MODE exportMode, List<int> compoundIDs)
            : base(db, ionModes, transMode, exportMode)
        {
            // Stores the caller's list reference. It must not be null, since ExportData reads its
            // Count.
            this.compoundIDs = compoundIDs;
        }

        protected override void ExportData()
        {
            // An empty list produces a file holding only the header line, unless ExportFooter is
            // overridden.
            if (compoundIDs.Count > 0)
            {
                this.ids = new IdHolder();
                // Only Compound_IDs is set, which is the list ExportCompoundsOnly reads.
                this.ids.Compound_IDs = compoundIDs;

                Export();
            }
        }
    }
}
