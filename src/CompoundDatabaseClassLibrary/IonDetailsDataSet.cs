/*
 * Reads the IonDetails table keyed by IonDetailsID, either all of it or only the given ids. Each
 * row is wrapped so that the compound, ion mode, type and five acquisition detail ids it holds can
 * be read as integers.
 */
using System.Collections.Generic;

namespace CompoundDatabaseClassLibrary
{
    public class IonDetailsDataSet : DataSet
    {
        public IonDetailsDataSet()
            : base("IonDetails", "IonDetailsID")
        {
        }

        public IonDetailsDataSet(List<int> ionDetailsIDs)
            : this()
        {
            Filter("IonDetailsID", ionDetailsIDs);
        }

        protected override DataRow NewRow()
        {
            return new IonDetailsDataRow();
        }
    }

    public class IonDetailsDataRow : DataRow
    {
        public int CompoundID { get { return GetInt("CompoundID"); } }
        public int IonModeID { get { return GetInt("IonModeID"); } }
        public int Type { get { return GetInt("Type"); } }
        /// <summary>
        /// Each of the five slots reads 0 when its column is NULL, so a caller sees 0 for an empty
        /// slot.
        /// </summary>
        public int AcquisitionDetails1 { get { return GetInt("AcquisitionDetails1"); } }
        public int AcquisitionDetails2 { get { return GetInt("AcquisitionDetails2"); } }
        public int AcquisitionDetails3 { get { return GetInt("AcquisitionDetails3"); } }
        public int AcquisitionDetails4 { get { return GetInt("AcquisitionDetails4"); } }
        public int AcquisitionDetails5 { get { return GetInt("AcquisitionDetails5"); } }
    }
}
