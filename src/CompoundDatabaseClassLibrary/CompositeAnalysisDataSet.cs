/*
 * Builds one SQL query that flattens each compound of the chosen analyses into rows of compound,
 * ion mode, acquisition and quantitation values, and reads those rows back as typed rows. The
 * abstract class assembles the query text once, in its constructor, from the pieces each subclass
 * supplies: the acquisition table, a condition on the ion detail's Type bits, and the expressions
 * for product mass and CE. GetSelect hands that text to the DataSet base, and NewRow makes each
 * result a CompositeBaseDataRow.
 */
using System;
using System.Collections.Generic;

namespace CompoundDatabaseClassLibrary
{
    // One row for each acquisition detail and quantitation detail of the analyses'
    // ion details of one kind, joined with its compound and analysis, in CompoundsInAnalysis order.
    public abstract class CompositeAnalysisDataSet : DataSet
    {
        /// <summary>
        /// Built from the ID list when the object is made, so later changes to that list don't
        /// reach the query.
        /// </summary>
        private string select;

        /// <summary>
        /// The table name is also the prefix of its key column, so table X needs a key named XID.
        /// NULL acquisition slots match nothing, and a slot that repeats an ID still gives one row.
        /// Every quantitation detail of the ion detail is joined, whatever its method, so both
        /// method IDs are selected for comparison. Example: an ion detail with acquisitions 1 and 2
        /// and quantitation details 1 and 3 gives four rows, in the order (1,1), (1,3), (2,1),
        /// (2,3).
        /// </summary>
        protected CompositeAnalysisDataSet(List<int> analysisIDs, string acquisitionTable, string typeCondition, string productMass, string ce)
            : base(null, null)
        {
            select = "SELECT c.Name AS Compound_Name, c.Formula AS Compound_Formula, c.Mass AS Compound_Mass, c.CAS AS Compound_CAS,"
                + " c.Info AS Compound_Info, c.Structure AS Compound_Structure, i.IonModeID AS IonDetailsID_IonModeID,"
                + " a.ParentMass AS AcquisitionDetails_ParentMass, " + productMass + " AS AcquisitionDetails_ProductMass,"
                + " a.CV AS AcquisitionDetails_CV, " + ce + " AS AcquisitionDetails_CE,"
                + " q.RT AS QuantitationDetails_RT, q.MethodID AS QuantitationDetails_MethodID, an.MethodID AS Analyses_MethodID"
                + " FROM CompoundsInAnalysis ca"
                + " JOIN Analyses an ON an.AnalysisID = ca.AnalysisID"
                + " JOIN IonDetails i ON i.IonDetailsID = ca.IonDetailsID"
                + " JOIN Compounds c ON c.CompoundID = i.CompoundID"
                + " JOIN " + acquisitionTable + " a ON a." + acquisitionTable + "ID IN (i.AcquisitionDetails1,"
                + " i.AcquisitionDetails2, i.AcquisitionDetails3, i.AcquisitionDetails4, i.AcquisitionDetails5)"
                + " JOIN QuantitationDetails q ON q.IonDetailsID = i.IonDetailsID"
                + " WHERE ca.AnalysisID IN (" + String.Join(", ", analysisIDs) + ") AND " + typeCondition
                + " ORDER BY ca.CompoundsInAnalysisID, a." + acquisitionTable + "ID, q.QuantitationDetailsID";
        }

        protected override string GetSelect()
        {
            return select;
        }

        protected override DataRow NewRow()
        {
            return new CompositeBaseDataRow();
        }
    }

    public class CompositeAnalysisDataSetMRM : CompositeAnalysisDataSet
    {
        /// <summary>
        /// Type bits 2 and 4 mark MRM. Type 2 gives 2 &amp; 6 = 2, so it is taken here.
        /// </summary>
        public CompositeAnalysisDataSetMRM(List<int> analysisIDs)
            : base(analysisIDs, "MRMAcquisitionDetails", "(i.Type & 6) > 0", "a.ProductMass", "a.CE")
        {
        }
    }

    // An ion detail with both MRM and SIR bits is MRM, as AnalysisXMLExporter reads it.
    public class CompositeAnalysisDataSetSIR : CompositeAnalysisDataSet
    {
        /// <summary>
        /// Type 1 passes, since 1 &amp; 6 = 0 and 1 &amp; 9 = 1, while type 3 fails on 3 &amp; 6 =
        /// 2. The literal 0 fills product mass and CE, so their getters read 0.
        /// </summary>
        public CompositeAnalysisDataSetSIR(List<int> analysisIDs)
            : base(analysisIDs, "SIRAcquisitionDetails", "(i.Type & 6) = 0 AND (i.Type & 9) > 0", "0", "0")
        {
        }
    }

    /// <summary>
    /// Each getter reads its column by the alias given in CompositeAnalysisDataSet's query, so the
    /// two sets of names must be kept in step.
    /// </summary>
    public class CompositeBaseDataRow : DataRow
    {
        public string Compound_Name { get { return GetString("Compound_Name"); } }
        public string Compound_Formula { get { return GetString("Compound_Formula"); } }
        public double Compound_Mass { get { return GetDouble("Compound_Mass"); } }
        public string Compound_CAS { get { return GetString("Compound_CAS"); } }
        public string Compound_Info { get { return GetString("Compound_Info"); } }
        public string Compound_Structure { get { return GetString("Compound_Structure"); } }
        public int IonDetailsID_IonModeID { get { return GetInt("IonDetailsID_IonModeID"); } }
        public double AcquisitionDetails_ParentMass { get { return GetDouble("AcquisitionDetails_ParentMass"); } }
        public double AcquisitionDetails_ProductMass { get { return GetDouble("AcquisitionDetails_ProductMass"); } }
        public int AcquisitionDetails_CV { get { return GetInt("AcquisitionDetails_CV"); } }
        public int AcquisitionDetails_CE { get { return GetInt("AcquisitionDetails_CE"); } }
        public double QuantitationDetails_RT { get { return GetDouble("QuantitationDetails_RT"); } }
        public int QuantitationDetails_MethodID { get { return GetInt("QuantitationDetails_MethodID"); } }
        public int Analyses_MethodID { get { return GetInt("Analyses_MethodID"); } }
    }
}
