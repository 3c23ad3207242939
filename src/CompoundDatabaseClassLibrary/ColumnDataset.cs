/*
 * Reads the Columns table keyed by ColumnID in one of three ways: whole, narrowed to the columns
 * that some method names, or narrowed to given ids. Its rows expose the four part ids of a column.
 * The part datasets reuse SelectInUse to narrow their own tables in the same way.
 */
using System.Collections.Generic;

namespace CompoundDatabaseClassLibrary
{
    public class ColumnDataset : DataSet
    {
        // bExportAll false: only the columns that a method uses.
        public ColumnDataset(bool bExportAll)
            : base("Columns", "ColumnID")
        {
            if (!bExportAll)
            {
                Filter("ColumnID", SelectInUse("ColumnID"));
            }
        }

        public ColumnDataset(List<int> columnIDs)
            : base("Columns", "ColumnID")
        {
            Filter("ColumnID", columnIDs);
        }

        // The values in the given field of the columns that a method uses.
        internal static string SelectInUse(string field)
        {
            // This is used as a subquery inside IN (...), so it must return exactly one column.
            return "SELECT " + field + " FROM Columns WHERE ColumnID IN (SELECT ColumnID FROM Methods)";
        }

        protected override DataRow NewRow()
        {
            return new ColumnDataRow();
        }
    }

    public class ColumnDataRow : DataRow
    {
        public int ChemistryID { get { return GetInt("ChemistryID"); } }
        public int LengthID { get { return GetInt("LengthID"); } }
        public int DiameterID { get { return GetInt("DiameterID"); } }
        public int ParticleID { get { return GetInt("ParticleID"); } }
    }
}
