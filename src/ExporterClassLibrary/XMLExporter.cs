/*
 * Writes a database, or the part of it linked to chosen analyses, to an indented UTF-32 XML file.
 * XMLExporter owns the writer and the layout. ExportToFile opens the file, writes the declaration
 * and a timestamp comment, then a DATABASE element holding six group elements in a fixed order,
 * each filled by abstract per-table methods. DumpDataSet turns every row of a dataset into one
 * element whose attributes are the row's comma-separated column names and values.
 * AnalysisXMLExporter first walks the foreign keys outward from its analysis IDs, loading one
 * dataset per table into fields; its per-table overrides then only dump those fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using UtilityClassLibrary;
using CompoundDatabaseClassLibrary;

namespace ExporterClassLibrary
{
	#region Class XMLExporter

	/// <summary>
	/// Subclasses decide which rows each table contributes, while this class fixes element names,
	/// nesting and order.
	/// </summary>
	public abstract class XMLExporter : IExportable
	{
		/// <summary>
		/// Element names used in the output; changing one changes that element's name in every
		/// exported file.
		/// </summary>
		public static string DATABASE_ELEMENT = "DATABASE";
		public static string UTILITY_DATA_ELEMENT = "UTILITY_DATA";
		public static string CHROMATOGRAPHY_DATA_ELEMENT = "CHROMATOGRAPHY_DATA";
		public static string COMPOUNDS_DATA_ELEMENT = "COMPOUND_DATA";
		public static string ACQUISITIONS_DATA_ELEMENT = "ACQUISITION_DATA";
		public static string QUANTITATIONS_DATA_ELEMENT = "QUANTITATION_DATA";
		public static string ANALYSIS_DATA_ELEMENT = "ANALYSIS_DATA";

		public static string COLUMNCHEMISTRY_ELEMENT = "COLUMNCHEMISTRY";
		public static string COLUMNLENGTH_ELEMENT = "COLUMNLENGTH";
		public static string COLUMNDIAMETER_ELEMENT = "COLUMNDIAMETER";
		public static string COLUMNPARTICLE_ELEMENT = "COLUMNPARTICLE";
		public static string METHODBLOB_ELEMENT = "METHODBLOB";
		public static string COLUMN_ELEMENT = "COLUMN";
		public static string METHOD_ELEMENT = "METHOD";
		public static string COMPOUND_ELEMENT = "COMPOUND";
		public static string GROUP_ELEMENT = "GROUP";
		public static string COMPOUNDSINGROUP_ELEMENT = "COMPOUNDSINGROUP";
		public static string MRMACQUISITIONDETAILS_ELEMENT = "MRMACQUISITIONDETAILS";
		public static string SIRACQUISITIONDETAILS_ELEMENT = "SIRACQUISITIONDETAILS";
		public static string IONDETAILS_ELEMENT = "IONDETAILS";
		public static string IONMODE_ELEMENT = "IONMODE";
		public static string COMPOUNDTYPE_ELEMENT = "COMPOUNDTYPE";
		public static string QUANIONDETAILS_ELEMENT = "QUANIONDETAILS";
		public static string QUANTITATIONDETAILS_ELEMENT = "QUANTITATIONDETAILS";
		public static string ANALYSIS_ELEMENT = "ANALYSIS";
		public static string COMPOUNDSINANALYSIS_ELEMENT = "COMPOUNDSINANALYSIS";
		public static string VERSION_ELEMENT = "VERSION";

		/// <summary>
		/// Column-name lists and row strings are both split on this comma, so names and values are
		/// matched by position.
		/// </summary>
		public static char[] SPLIT_CHARS = new char[] { ',' };

		protected CompoundDatabase sourceDB;
		/// <summary>
		/// Read by subclasses; for example, DatabaseXMLExporter tests its ExportAllColumnData bit.
		/// </summary>
		protected CompoundDatabase.TransMode optionsMode;

		/// <summary>
		/// Created by CreateWriter for each ExportToFile call and closed in that method's finally
		/// block.
		/// </summary>
		protected XmlTextWriter xmlWriter;

		public XMLExporter( CompoundDatabase sourceDB, CompoundDatabase.TransMode optionsMode )
		{
			this.sourceDB = sourceDB;
			this.optionsMode = optionsMode;
		}

		/// <summary>
		/// Returns false when the writer cannot be created or any export step throws. The exception
		/// is logged, not passed on.
		/// </summary>
		public bool ExportToFile( string sOutputFileName )
		{
			try
			{
				// CreateWriter logs its own failure, so this path returns false without a second
				// log entry.
				if ( ! CreateWriter( sOutputFileName ) )
				{
					return false;
				}

				ExportHeader();
				ExportData();
				ExportFooter();
			}
			catch ( Exception e )
			{
				Logger.LOGGER.HandleException( e );
				return false;
			}
			finally
			{
				// Closing the writer also closes the file it opened, including after a failure
				// part way through.
				if ( xmlWriter != null ) { xmlWriter.Close(); }
			}
			
			return true;
		}

		private bool CreateWriter( string sOutputFileName )
		{
			try
			{
				// This constructor creates or overwrites the named file and writes UTF-32 text.
				// Indented formatting with 4 spaces puts each element on its own line.
				xmlWriter = new XmlTextWriter( sOutputFileName, Encoding.UTF32 );
				xmlWriter.Formatting = Formatting.Indented;
				xmlWriter.Indentation = 4;
			}
			catch ( Exception e )
			{
				Logger.LOGGER.HandleException( e );
				return false;
			}

			return true;
		}

		protected virtual void ExportHeader()
		{
			xmlWriter.WriteStartDocument();
			// Stamps the local time of the export into a comment right after the XML declaration.
			xmlWriter.WriteComment( "Comment: Exported by CMDB on " + DateTime.Now );
		}

		protected virtual void ExportFooter()
		{
			// WriteEndDocument closes any elements still open before ending the document.
			xmlWriter.WriteEndDocument();
		}

		/// <summary>
		/// Writes one DATABASE root with six groups, in this order: utility, chromatography,
		/// compound, acquisition, quantitation and analysis. Each group element is opened and
		/// closed around its table methods.
		/// </summary>
		protected virtual void ExportData()
		{
			xmlWriter.WriteStartElement( DATABASE_ELEMENT );

			ExportUtilityTables();
			ExportChromatographyTables();
			ExportCompoundTables();
			ExportAcquisitionTables();
			ExportQuantitationTables();
			ExportAnalysisTables();

			xmlWriter.WriteEndElement();
		}

		protected void ExportUtilityTables()
		{
			xmlWriter.WriteStartElement( UTILITY_DATA_ELEMENT );
			ExportVersionTable();
			xmlWriter.WriteEndElement();
		}

		protected virtual void ExportAnalysisTables()
		{
			xmlWriter.WriteStartElement( ANALYSIS_DATA_ELEMENT );
			ExportAnalysisTable();
			ExportCompoundsInAnalysisTable();
			xmlWriter.WriteEndElement();
		}

		protected virtual void ExportCompoundTables()
		{
			xmlWriter.WriteStartElement( COMPOUNDS_DATA_ELEMENT );
			ExportCompoundTable();
			ExportGroupsTable();
			ExportCompoundsInGroupTable();
			xmlWriter.WriteEndElement();
		}

		protected virtual void ExportChromatographyTables()
		{
			xmlWriter.WriteStartElement( CHROMATOGRAPHY_DATA_ELEMENT );
			ExportColumnChemistry();
			ExportColumnLength();
			ExportColumnDiameter();
			ExportColumnParticle();
			ExportColumnTable();
			ExportMethodTable();
			ExportMethodBlobTable();
			xmlWriter.WriteEndElement();
		}

		protected virtual void ExportAcquisitionTables()
		{
			xmlWriter.WriteStartElement( ACQUISITIONS_DATA_ELEMENT );
			ExportMRMAcquisitionDetailsTable();
			ExportSIRAcquisitionDetailsTable();
			ExportIonModeTable();
			ExportIonDetailsTable();
			xmlWriter.WriteEndElement();
		}

		protected virtual void ExportQuantitationTables()
		{
			xmlWriter.WriteStartElement( QUANTITATIONS_DATA_ELEMENT );
			ExportCompoundTypeTable();
			ExportQuanionDetailsTable();
			ExportQuantitationDetailsTable();
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Writes one VERSION element whose Version attribute comes from the first cell of the
		/// array ReadVersion fills. If ReadVersion returns false, no VERSION element is written and
		/// UTILITY_DATA stays empty.
		/// </summary>
		protected virtual void ExportVersionTable()
		{
			object[,] data;

			if ( sourceDB.ReadVersion( out data ) )
			{
				xmlWriter.WriteStartElement( VERSION_ELEMENT );
				xmlWriter.WriteAttributeString( "Version", data[ 0, 0 ].ToString() );
				xmlWriter.WriteEndElement();
			}
		}

		/// <summary>
		/// Each table step writes zero or more row elements inside the group its caller has opened;
		/// the caller closes that group after the step returns.
		/// </summary>
		protected abstract void ExportAnalysisTable();

		protected abstract void ExportCompoundsInAnalysisTable();

		protected abstract void ExportCompoundTable();

		protected abstract void ExportGroupsTable();

		protected abstract void ExportCompoundsInGroupTable();

		protected abstract void ExportColumnChemistry();

		protected abstract void ExportColumnLength();

		protected abstract void ExportColumnDiameter();

		protected abstract void ExportColumnParticle();

		protected abstract void ExportColumnTable();

		protected abstract void ExportMethodTable();

		protected abstract void ExportMethodBlobTable();

		protected abstract void ExportMRMAcquisitionDetailsTable();

		protected abstract void ExportSIRAcquisitionDetailsTable();

		protected abstract void ExportIonModeTable();

		protected abstract void ExportIonDetailsTable();

		protected abstract void ExportCompoundTypeTable();

		protected abstract void ExportQuanionDetailsTable();

		protected abstract void ExportQuantitationDetailsTable();

		/// <summary>
		/// The first row's GetColumns string supplies the attribute names for every row of the
		/// dataset, so all rows are taken to share one column layout. A null or empty dataset
		/// writes nothing.
		/// </summary>
		protected void DumpDataSet( string sElement, DataSet dataSet )
		{
			if ( dataSet != null )
			{
				bool bFirst = true;
				string[] sDataSetColumnNames = null;

				foreach ( KeyValuePair<int, DataRow> kvPair in dataSet.Dic )
				{
					DataRow dataRow = kvPair.Value;

					if ( bFirst )
					{
						// For example, "ID, Name" splits into "ID" and " Name"; DumpDataRow trims
						// the spaces.
						sDataSetColumnNames = dataRow.GetColumns().Split( SPLIT_CHARS );
						bFirst = false;
					}

					DumpDataRow( sElement, sDataSetColumnNames, dataRow );
				}
			}
		}

		/// <summary>
		/// Splits the row's ToString on commas and writes one element with an attribute per
		/// name-value pair, matched by position. If the counts differ, nothing is written for that
		/// row; for example, two names against the values 5, a,b (three parts) leave the row out.
		/// </summary>
		protected void DumpDataRow( string sElement, string[] sColumnNames, DataRow dataRow )
		{
			if ( dataRow != null )
			{
				string[] sAttributeValue = dataRow.ToString().Split( SPLIT_CHARS );
				if ( sColumnNames.Length == sAttributeValue.Length )
				{
					xmlWriter.WriteStartElement( sElement );

					for ( int i = 0; i < sColumnNames.Length; i++ )
					{
						// Both sides are trimmed, so "5" and " 5 " give the same attribute value.
						xmlWriter.WriteAttributeString( sColumnNames[ i ].Trim(), sAttributeValue[ i ].Trim() );
					}

					xmlWriter.WriteEndElement();
				}
			}
		}
	}

	#endregion Class XMLExporter

	#region Class AnalysisXMLExporter

	/// <summary>
	/// Exports only the rows reachable from a list of analyses. ExportData collects the IDs and
	/// loads every dataset through Evaluate; the inherited layout then writes the loaded fields in
	/// its own order.
	/// </summary>
	public class AnalysisXMLExporter : XMLExporter
	{
		public List<int> AnalysisIDs
		{
			get { return analysisIDs; }
			set { analysisIDs = value; }
		}

		/// <summary>
		/// One field per exported table; each is filled during Evaluate and read by the matching
		/// override.
		/// </summary>
		protected CompoundDataset compoundsDS;
		protected CompoundsInGroupDataset compoundsInGroupDS;
		protected GroupDataset groupDS;
		protected AnalysesDataset analysesDS;
		protected CompoundsInAnalysesDataSet compoundsInAnalysesDS;
		protected IonDetailsDataSet ionDetailsDS;
		protected IonModeDataset ionModeDS;
		protected MRMAcquisitionDetailsDataSet mrmAcquisitionDetailsDS;
		protected SIRAcquisitionDetailsDataSet sirAcquisitionDetailsDS;
		protected QuantitationDetailsDataSet quantitationDetailsDS;
		protected CompoundTypeDataSet compoundTypeDS;
		protected QuanIonDetailsDataset quanIonDetailsDS;
		protected ColumnDataset columnDS;
		protected ColumnParticleDataset columnParticleDS;
		protected ColumnDiameterDataset columnDiameterDS;
		protected ColumnLengthDataset columnLengthDS;
		protected ColumnChemistryDataset columnChemistryDS;
		protected MethodBlobsDataset methodBlobsDS;
		protected MethodsDataset methodsDS;

		/// <summary>
		/// Reset in ExportData, then grown step by step as Evaluate follows each table's foreign
		/// keys.
		/// </summary>
		private IdHolder ids = new IdHolder();

		private List<int> analysisIDs = new List<int>();

		/// <summary>
		/// Keeps the caller's list reference as the starting set of analysis IDs.
		/// </summary>
		public AnalysisXMLExporter( CompoundDatabase sourceDB, CompoundDatabase.TransMode optionsMode, List<int> analysisIDs )
			: base( sourceDB, optionsMode )
		{
			this.analysisIDs = analysisIDs;
		}

		/// <summary>
		/// Evaluate must finish before base.ExportData, because the overrides only dump datasets
		/// that Evaluate loaded. Each phase's elapsed time is passed to QPDebug.WriteLine.
		/// </summary>
		protected override void ExportData()
		{
			StopWatch sw = new StopWatch();
			sw.Start();

			// A new IdHolder per call stops IDs from an earlier export from leaking into this one;
			// its analysis list is the caller's own list.
			ids = new IdHolder();
			ids.Analysis_IDs = analysisIDs;
			Evaluate();

			QPDebug.WriteLine( "ID Evaluation - Time Taken:" + sw.GetElapsedTimeMS() + " mS" );
			
			sw.Start();
			
			base.ExportData();

			QPDebug.WriteLine( "Export        - Time Taken:" + sw.GetElapsedTimeMS() + " mS" );
		}

		/// <summary>
		/// Each step reads ID lists that earlier steps fill. Analyses give ion detail and method
		/// IDs; ion details give compound, ion mode and acquisition IDs; compounds give group IDs;
		/// methods give column IDs; ion details also select the quantitation rows. Reordering the
		/// calls would make later steps query with lists not yet filled.
		/// </summary>
		public void Evaluate()
		{
			EvaluateAnalysisTablesIDs();
			EvaluateAcquisitionTablesIDs();
			EvaluateCompoundTablesIDs();
			EvaluateChromatographyTablesIDs();
			EvaluateQuantitationTablesIDs();
		}

		/// <summary>
		/// Collects compounds-in-analysis IDs and ion detail IDs from the analyses' link rows. It
		/// then loads the analyses themselves and gathers their method IDs.
		/// </summary>
		private void EvaluateAnalysisTablesIDs()
		{
			compoundsInAnalysesDS = new CompoundsInAnalysesDataSet( ids.Analysis_IDs );
			compoundsInAnalysesDS.FillFromDB( this.sourceDB );

			foreach ( KeyValuePair<int, DataRow> kvPair in compoundsInAnalysesDS.Dic )
			{
				CompoundsInAnalysesDataRow row = kvPair.Value as CompoundsInAnalysesDataRow;

				ids.AddId( row.CompoundsInAnalysisID, ids.CompoundsInAnalysis_IDs );
				ids.AddId( row.IonDetailsID, ids.IonDetails_IDs );
			}

			analysesDS = new AnalysesDataset( ids.Analysis_IDs );
			analysesDS.FillFromDB( this.sourceDB );

			foreach ( KeyValuePair<int, DataRow> kvPair in analysesDS.Dic )
			{
				AnalysesDataRow row = kvPair.Value as AnalysesDataRow;

				ids.AddId( row.MethodID, ids.Method_IDs );
			}
		}

		/// <summary>
		/// Loads the ion details found above and collects each row's compound and ion mode IDs.
		/// Each row's five acquisition detail IDs go to the MRM or SIR list according to its Type
		/// bits. The ion mode, MRM and SIR datasets are then loaded from those lists.
		/// </summary>
		private void EvaluateAcquisitionTablesIDs()
		{
			ionDetailsDS = new IonDetailsDataSet( ids.IonDetails_IDs );
			ionDetailsDS.FillFromDB( this.sourceDB );

			foreach ( KeyValuePair<int, DataRow> kvPair in ionDetailsDS.Dic )
			{
				IonDetailsDataRow row = kvPair.Value as IonDetailsDataRow;

				ids.AddId( row.CompoundID, ids.Compound_IDs );
				ids.AddId( row.IonModeID, ids.IonMode_IDs );

				// Bits 2 or 4 send the acquisition IDs to the MRM list; otherwise bits 1 or 8 send
				// them to the SIR list, and the MRM test runs first. For example, Type 6 goes to
				// MRM, Type 9 to SIR and Type 3 to MRM, while Type 0 or 16 adds no acquisition
				// IDs.
				if ( ( ( row.Type & 2 ) > 0 ) ||
					( ( row.Type & 4 ) > 0 ) )
				{
					ids.AddId( row.AcquisitionDetails1, ids.MRMAcquisitionDetails_IDs );
					ids.AddId( row.AcquisitionDetails2, ids.MRMAcquisitionDetails_IDs );
					ids.AddId( row.AcquisitionDetails3, ids.MRMAcquisitionDetails_IDs );
					ids.AddId( row.AcquisitionDetails4, ids.MRMAcquisitionDetails_IDs );
					ids.AddId( row.AcquisitionDetails5, ids.MRMAcquisitionDetails_IDs );
				}
				else if ( ( ( row.Type & 1 ) > 0 ) ||
					( ( row.Type & 8 ) > 0 ) )
				{
					ids.AddId( row.AcquisitionDetails1, ids.SIRAcquisitionDetails_IDs );
					ids.AddId( row.AcquisitionDetails2, ids.SIRAcquisitionDetails_IDs );
					ids.AddId( row.AcquisitionDetails3, ids.SIRAcquisitionDetails_IDs );
					ids.AddId( row.AcquisitionDetails4, ids.SIRAcquisitionDetails_IDs );
					ids.AddId( row.AcquisitionDetails5, ids.SIRAcquisitionDetails_IDs );
				}

			}			

			// Loaded only after the loop, so each dataset sees every ID gathered from all ion
			// detail rows.
			ionModeDS = new IonModeDataset( ids.IonMode_IDs );
			ionModeDS.FillFromDB( this.sourceDB );

			mrmAcquisitionDetailsDS = new MRMAcquisitionDetailsDataSet( ids.MRMAcquisitionDetails_IDs );
			mrmAcquisitionDetailsDS.FillFromDB( this.sourceDB );

			sirAcquisitionDetailsDS = new SIRAcquisitionDetailsDataSet( ids.SIRAcquisitionDetails_IDs );
			sirAcquisitionDetailsDS.FillFromDB( this.sourceDB );
		}

		/// <summary>
		/// Loads the compounds found in the ion detail step, then their group links. The link and
		/// group IDs collected from those links let the groups themselves be loaded last.
		/// </summary>
		private void EvaluateCompoundTablesIDs()
		{
			compoundsDS = new CompoundDataset( ids.Compound_IDs );
			compoundsDS.FillFromDB( this.sourceDB );

			// The group link dataset is built from the compound ID list, not from link IDs.
			compoundsInGroupDS = new CompoundsInGroupDataset( ids.Compound_IDs );
			compoundsInGroupDS.FillFromDB( this.sourceDB );

			foreach ( KeyValuePair<int, DataRow> kvPair in compoundsInGroupDS.Dic )
			{
				CompoundsInGroupDataRow row = kvPair.Value as CompoundsInGroupDataRow;

				ids.AddId( row.CompoundsInGroupID, ids.CompoundsInGroup_IDs );
				ids.AddId( row.GroupID, ids.Group_IDs );
			}

			groupDS = new GroupDataset( ids.Group_IDs );
			groupDS.FillFromDB( this.sourceDB );
		}

		/// <summary>
		/// Follows methods to columns, and columns to their chemistry, length, diameter and
		/// particle lookups, loading each after its IDs are gathered. Method blobs are loaded by
		/// method ID, and their own IDs are recorded.
		/// </summary>
		private void EvaluateChromatographyTablesIDs()
		{
			methodsDS = new MethodsDataset( ids.Method_IDs );
			methodsDS.FillFromDB( this.sourceDB );

			foreach ( KeyValuePair<int, DataRow> kvPair in methodsDS.Dic )
			{
				MethodsDataRow row = kvPair.Value as MethodsDataRow;

				ids.AddId( row.ColumnID, ids.Column_IDs );
			}


			columnDS = new ColumnDataset( ids.Column_IDs );
			columnDS.FillFromDB( this.sourceDB );

			foreach ( KeyValuePair<int, DataRow> kvPair in columnDS.Dic )
			{
				ColumnDataRow row = kvPair.Value as ColumnDataRow;

				// Each column row passes one ID to each of the four lookup lists.
				ids.AddId( row.ChemistryID, ids.ColumnChemistry_IDs );
				ids.AddId( row.LengthID, ids.ColumnLength_IDs );
				ids.AddId( row.DiameterID, ids.ColumnDiameter_IDs );
				ids.AddId( row.ParticleID, ids.ColumnParticle_IDs );
			}

			columnChemistryDS = new ColumnChemistryDataset( ids.ColumnChemistry_IDs );
			columnChemistryDS.FillFromDB( this.sourceDB );
			columnLengthDS = new ColumnLengthDataset( ids.ColumnLength_IDs );
			columnLengthDS.FillFromDB( this.sourceDB );
			columnDiameterDS = new ColumnDiameterDataset( ids.ColumnDiameter_IDs );
			columnDiameterDS.FillFromDB( this.sourceDB );
			columnParticleDS = new ColumnParticleDataset( ids.ColumnParticle_IDs );
			columnParticleDS.FillFromDB( this.sourceDB );

			methodBlobsDS = new MethodBlobsDataset( ids.Method_IDs );
			methodBlobsDS.FillFromDB( this.sourceDB );

			foreach ( KeyValuePair<int, DataRow> kvPair in methodBlobsDS.Dic )
			{
				MethodBlobsDataRow row = kvPair.Value as MethodBlobsDataRow;

				ids.AddId( row.MethodBlobID, ids.MethodBlob_IDs );
			}			
		}

		/// <summary>
		/// Loads quantitation details by ion detail ID rather than from an ID list. It then
		/// collects their compound type, five quantitation ion detail and own IDs, and loads
		/// compound types and quantitation ion details from those lists. The quantitation dataset
		/// written later is this one, selected by ion detail.
		/// </summary>
		private void EvaluateQuantitationTablesIDs()
		{
			// IonDetailIDs is set before FillFromDB, so the fill sees the ion details gathered by
			// the acquisition step.
			quantitationDetailsDS = new QuantitationDetailsDataSet();
			quantitationDetailsDS.IonDetailIDs = ids.IonDetails_IDs;
			quantitationDetailsDS.FillFromDB( this.sourceDB );

			foreach ( KeyValuePair<int, DataRow> kvPair in quantitationDetailsDS.Dic )
			{
				QuantitationDetailsDataRow row = kvPair.Value as QuantitationDetailsDataRow;

				ids.AddId( row.QuantitationDetails_CompoundTypeID, ids.CompoundType_IDs );

				ids.AddId( row.QuanIonDetails_ID1, ids.QuanIonDetails_IDs );
				ids.AddId( row.QuanIonDetails_ID2, ids.QuanIonDetails_IDs );
				ids.AddId( row.QuanIonDetails_ID3, ids.QuanIonDetails_IDs );
				ids.AddId( row.QuanIonDetails_ID4, ids.QuanIonDetails_IDs );
				ids.AddId( row.QuanIonDetails_ID5, ids.QuanIonDetails_IDs );

				ids.AddId( row.QuantitationDetails_ID, ids.QuantitationDetails_IDs );
			}

			compoundTypeDS = new CompoundTypeDataSet( ids.CompoundType_IDs );
			compoundTypeDS.FillFromDB( this.sourceDB );

			quanIonDetailsDS = new QuanIonDetailsDataset( ids.QuanIonDetails_IDs );
			quanIonDetailsDS.FillFromDB( this.sourceDB );
		}

		private void EvaluateQuantitationTablesIDsWithInternalStandards()
		{
			quantitationDetailsDS = new QuantitationDetailsDataSet();
			quantitationDetailsDS.IonDetailIDs = ids.IonDetails_IDs;
			quantitationDetailsDS.FillFromDB( this.sourceDB );

			foreach ( KeyValuePair<int, DataRow> kvPair in quantitationDetailsDS.Dic )
			{
				QuantitationDetailsDataRow row = kvPair.Value as QuantitationDetailsDataRow;

				AddQuantitationDetailsIDs( row );
			}

			int previousCount = 0;

			do
			{
				previousCount = ids.QuantitationDetails_IDs.Count;

				EvaluateQuantitationTablesIDs_Recursive();
			}
			while ( previousCount != ids.QuantitationDetails_IDs.Count );

			quantitationDetailsDS = new QuantitationDetailsDataSet( ids.QuantitationDetails_IDs );
			quantitationDetailsDS.FillFromDB( this.sourceDB );

			if ( methodsDS.Rows != ids.Method_IDs.Count )
			{
				EvaluateChromatographyTablesIDs();
			}

			if ( ionDetailsDS.Rows != ids.IonDetails_IDs.Count )
			{
				EvaluateAcquisitionTablesIDs();
			}

			if ( compoundsDS.Rows != ids.Compound_IDs.Count )
			{
				EvaluateCompoundTablesIDs();
			}

			compoundTypeDS = new CompoundTypeDataSet( ids.CompoundType_IDs );
			compoundTypeDS.FillFromDB( this.sourceDB );
			quanIonDetailsDS = new QuanIonDetailsDataset( ids.QuanIonDetails_IDs );
			quanIonDetailsDS.FillFromDB( this.sourceDB );
		}

		private void EvaluateQuantitationTablesIDs_Recursive()
		{
			quantitationDetailsDS = new QuantitationDetailsDataSet( ids.QuantitationDetails_IDs );
			quantitationDetailsDS.FillFromDB( this.sourceDB );

			foreach ( KeyValuePair<int, DataRow> kvPair in quantitationDetailsDS.Dic )
			{
				QuantitationDetailsDataRow row = kvPair.Value as QuantitationDetailsDataRow;

				AddQuantitationDetailsIDs( row );
			}
		}

		private void AddQuantitationDetailsIDs( QuantitationDetailsDataRow row )
		{
			ids.AddId( row.QuantitationDetails_ID, ids.QuantitationDetails_IDs );
			ids.AddId( row.QuantitationDetails_IS1ID, ids.QuantitationDetails_IDs );
			ids.AddId( row.QuantitationDetails_IS2ID, ids.QuantitationDetails_IDs );
			ids.AddId( row.QuantitationDetails_IS3ID, ids.QuantitationDetails_IDs );
			ids.AddId( row.QuantitationDetails_IS4ID, ids.QuantitationDetails_IDs );
			ids.AddId( row.QuantitationDetails_IS5ID, ids.QuantitationDetails_IDs );
			ids.AddId( row.QuantitationDetails_IS6ID, ids.QuantitationDetails_IDs );

			ids.AddId( row.QuantitationDetails_CompoundTypeID, ids.CompoundType_IDs );

			ids.AddId( row.QuanIonDetails_ID1, ids.QuanIonDetails_IDs );
			ids.AddId( row.QuanIonDetails_ID2, ids.QuanIonDetails_IDs );
			ids.AddId( row.QuanIonDetails_ID3, ids.QuanIonDetails_IDs );
			ids.AddId( row.QuanIonDetails_ID4, ids.QuanIonDetails_IDs );
			ids.AddId( row.QuanIonDetails_ID5, ids.QuanIonDetails_IDs );
		}

		/// <summary>
		/// From here on, each override only writes the dataset Evaluate loaded; none of them
		/// touches the database.
		/// </summary>
		protected override void ExportColumnChemistry()
		{
			DumpDataSet( COLUMNCHEMISTRY_ELEMENT, columnChemistryDS );
		}

		protected override void ExportColumnLength()
		{
			DumpDataSet( COLUMNLENGTH_ELEMENT, columnLengthDS );
		}

		protected override void ExportColumnDiameter()
		{
			DumpDataSet( COLUMNDIAMETER_ELEMENT, columnDiameterDS );
		}

		protected override void ExportColumnParticle()
		{
			DumpDataSet( COLUMNPARTICLE_ELEMENT, columnParticleDS );
		}

		protected override void ExportMethodBlobTable()
		{
			DumpDataSet( METHODBLOB_ELEMENT, methodBlobsDS );
		}

		protected override void ExportColumnTable()
		{
			DumpDataSet( COLUMN_ELEMENT, columnDS );
		}

		protected override void ExportMethodTable()
		{
			DumpDataSet( METHOD_ELEMENT, methodsDS );
		}

		protected override void ExportCompoundTable()
		{
			DumpDataSet( COMPOUND_ELEMENT, compoundsDS );
		}

		protected override void ExportGroupsTable()
		{
			DumpDataSet( GROUP_ELEMENT, groupDS );
		}

		protected override void ExportCompoundsInGroupTable()
		{
			DumpDataSet( COMPOUNDSINGROUP_ELEMENT, compoundsInGroupDS );
		}

		protected override void ExportMRMAcquisitionDetailsTable()
		{
			DumpDataSet( MRMACQUISITIONDETAILS_ELEMENT, mrmAcquisitionDetailsDS );
		}

		protected override void ExportSIRAcquisitionDetailsTable()
		{
			DumpDataSet( SIRACQUISITIONDETAILS_ELEMENT, sirAcquisitionDetailsDS );
		}

		protected override void ExportIonDetailsTable()
		{
			DumpDataSet( IONDETAILS_ELEMENT, ionDetailsDS );
		}

		protected override void ExportIonModeTable()
		{
			DumpDataSet( IONMODE_ELEMENT, ionModeDS );
		}

		protected override void ExportCompoundTypeTable()
		{
			DumpDataSet( COMPOUNDTYPE_ELEMENT, compoundTypeDS );
		}

		protected override void ExportQuanionDetailsTable()
		{
			DumpDataSet( QUANIONDETAILS_ELEMENT, quanIonDetailsDS );
		}

		protected override void ExportQuantitationDetailsTable()
		{
			DumpDataSet( QUANTITATIONDETAILS_ELEMENT, quantitationDetailsDS );
		}

		/// <summary>
		/// The analysis rows are written last, inside ANALYSIS_DATA, even though they were the
		/// first loaded.
		/// </summary>
		protected override void ExportAnalysisTable()
		{
			DumpDataSet( ANALYSIS_ELEMENT, analysesDS );
		}

		protected override void ExportCompoundsInAnalysisTable()
		{
			DumpDataSet( COMPOUNDSINANALYSIS_ELEMENT, compoundsInAnalysesDS );
		}
	}

	#endregion Class AnalysisXMLExporter
}
