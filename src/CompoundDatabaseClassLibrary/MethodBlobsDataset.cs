/*
 * Reads the MethodBlobs table keyed by MethodBlobID. The list constructor filters on MethodID
 * instead, so giving method ids returns every blob of those methods. Blob values print as Base64
 * through DataRow.ToString.
 */
using System.Collections.Generic;

namespace CompoundDatabaseClassLibrary
{
    public class MethodBlobsDataset : DataSet
    {
        public MethodBlobsDataset()
            : base("MethodBlobs", "MethodBlobID")
        {
        }

        // The blobs of the given methods.
        public MethodBlobsDataset(List<int> methodIDs)
            : this()
        {
            Filter("MethodID", methodIDs);
        }

        protected override DataRow NewRow()
        {
            return new MethodBlobsDataRow();
        }
    }

    public class MethodBlobsDataRow : DataRow
    {
        public int MethodBlobID { get { return GetInt("MethodBlobID"); } }
    }
}
