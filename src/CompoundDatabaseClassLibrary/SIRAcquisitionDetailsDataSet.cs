/*
 * Reads the SIRAcquisitionDetails table keyed by SIRAcquisitionDetailsID, either all of it or only
 * the given ids, as plain DataRow objects.
 */
using System.Collections.Generic;

namespace CompoundDatabaseClassLibrary
{
    public class SIRAcquisitionDetailsDataSet : DataSet
    {
        public SIRAcquisitionDetailsDataSet()
            : base("SIRAcquisitionDetails", "SIRAcquisitionDetailsID")
        {
        }

        public SIRAcquisitionDetailsDataSet(List<int> ids)
            : this()
        {
            Filter("SIRAcquisitionDetailsID", ids);
        }
    }
}
