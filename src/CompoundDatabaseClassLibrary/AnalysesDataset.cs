/*
 * Reads rows of the Analyses table keyed by AnalysisID, either all of them or only the given
 * analyses, and wraps each one as an AnalysesDataRow so that its MethodID can be read.
 */
using System.Collections.Generic;

namespace CompoundDatabaseClassLibrary
{
    public class AnalysesDataset : DataSet
    {
        public AnalysesDataset()
            : base("Analyses", "AnalysisID")
        {
        }

        public AnalysesDataset(List<int> analysisIDs)
            : this()
        {
            Filter("AnalysisID", analysisIDs);
        }

        protected override DataRow NewRow()
        {
            return new AnalysesDataRow();
        }
    }

    public class AnalysesDataRow : DataRow
    {
        public int MethodID { get { return GetInt("MethodID"); } }
    }
}
