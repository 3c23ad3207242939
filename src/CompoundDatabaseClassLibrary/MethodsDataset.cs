/*
 * Reads the Methods table keyed by MethodID, either all of it or only the given ids, into rows
 * that expose the ColumnID each method uses; a NULL ColumnID reads as 0.
 */
using System.Collections.Generic;

namespace CompoundDatabaseClassLibrary
{
    public class MethodsDataset : DataSet
    {
        public MethodsDataset()
            : base("Methods", "MethodID")
        {
        }

        public MethodsDataset(List<int> methodIDs)
            : this()
        {
            Filter("MethodID", methodIDs);
        }

        protected override DataRow NewRow()
        {
            return new MethodsDataRow();
        }
    }

    public class MethodsDataRow : DataRow
    {
        public int ColumnID { get { return GetInt("ColumnID"); } }
    }
}
