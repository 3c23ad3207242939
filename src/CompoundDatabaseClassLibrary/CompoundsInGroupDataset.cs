/*
 * Reads the CompoundsInGroup link table keyed by its own row id. The list constructor filters on
 * CompoundID, so passing compound ids yields every group link of those compounds, and each link
 * exposes the GroupID it points to.
 */
using System.Collections.Generic;

namespace CompoundDatabaseClassLibrary
{
    public class CompoundsInGroupDataset : DataSet
    {
        public CompoundsInGroupDataset()
            : base("CompoundsInGroup", "CompoundsInGroupID")
        {
        }

        // The rows of the given compounds.
        public CompoundsInGroupDataset(List<int> compoundIDs)
            : this()
        {
            Filter("CompoundID", compoundIDs);
        }

        protected override DataRow NewRow()
        {
            return new CompoundsInGroupDataRow();
        }
    }

    public class CompoundsInGroupDataRow : DataRow
    {
        public int CompoundsInGroupID { get { return GetInt("CompoundsInGroupID"); } }
        public int GroupID { get { return GetInt("GroupID"); } }
    }
}
