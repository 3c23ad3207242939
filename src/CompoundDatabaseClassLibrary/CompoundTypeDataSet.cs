/*
 * Reads the CompoundTypes table keyed by CompoundTypeID, either all of it or only the given ids,
 * as plain DataRow objects.
 */
using System.Collections.Generic;

namespace CompoundDatabaseClassLibrary
{
    public class CompoundTypeDataSet : DataSet
    {
        public CompoundTypeDataSet()
            : base("CompoundTypes", "CompoundTypeID")
        {
        }

        public CompoundTypeDataSet(List<int> ids)
            : this()
        {
            Filter("CompoundTypeID", ids);
        }
    }
}
