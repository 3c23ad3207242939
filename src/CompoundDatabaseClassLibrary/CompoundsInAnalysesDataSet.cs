/*
 * Reads the CompoundsInAnalysis table keyed by its own row id. The list constructor filters on
 * AnalysisID instead, so one analysis can bring in many rows. Each row exposes the IonDetailsID
 * that links it on to ion details.
 */
using System.Collections.Generic;

namespace CompoundDatabaseClassLibrary
{
    public class CompoundsInAnalysesDataSet : DataSet
    {
        public CompoundsInAnalysesDataSet()
            : base("CompoundsInAnalysis", "CompoundsInAnalysisID")
        {
        }

        // The rows of the given analyses.
        public CompoundsInAnalysesDataSet(List<int> analysisIDs)
            : this()
        {
            Filter("AnalysisID", analysisIDs);
        }

        protected override DataRow NewRow()
        {
            return new CompoundsInAnalysesDataRow();
        }
    }

    public class CompoundsInAnalysesDataRow : DataRow
    {
        public int CompoundsInAnalysisID { get { return GetInt("CompoundsInAnalysisID"); } }
        public int IonDetailsID { get { return GetInt("IonDetailsID"); } }
    }
}
