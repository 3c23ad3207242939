/*
 * Reads the MRMAcquisitionDetails table keyed by MRMAcquisitionDetailsID, either all of it or only
 * the given ids, as plain DataRow objects.
 */
using System.Collections.Generic;

namespace CompoundDatabaseClassLibrary
{
    public class MRMAcquisitionDetailsDataSet : DataSet
    {
        public MRMAcquisitionDetailsDataSet()
            : base("MRMAcquisitionDetails", "MRMAcquisitionDetailsID")
        {
        }

        public MRMAcquisitionDetailsDataSet(List<int> ids)
            : this()
        {
            Filter("MRMAcquisitionDetailsID", ids);
        }
    }
}
