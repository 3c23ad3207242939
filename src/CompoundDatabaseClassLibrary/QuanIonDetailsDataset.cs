/*
 * Reads the QuanIonDetails table keyed by QuanIonDetailsID, either all of it or only the given
 * ids, as plain DataRow objects.
 */
using System.Collections.Generic;

namespace CompoundDatabaseClassLibrary
{
    public class QuanIonDetailsDataset : DataSet
    {
        public QuanIonDetailsDataset()
            : base("QuanIonDetails", "QuanIonDetailsID")
        {
        }

        public QuanIonDetailsDataset(List<int> ids)
            : this()
        {
            Filter("QuanIonDetailsID", ids);
        }
    }
}
