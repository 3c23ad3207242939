/*
 * Reads the QuantitationDetails table keyed by QuantitationDetailsID, narrowed either to given ids
 * or, through the IonDetailIDs setter, to given ion details. Each row exposes a compound type,
 * five quan ion detail ids and six IS ids, all read as integers with NULL read as 0.
 */
using System.Collections.Generic;

namespace CompoundDatabaseClassLibrary
{
    public class QuantitationDetailsDataSet : DataSet
    {
        private List<int> ionDetailIDs;

        // When set, only the rows of these ion details.
        public List<int> IonDetailIDs { get { return ionDetailIDs; } set { ionDetailIDs = value; Filter("IonDetailsID", value); } }

        public QuantitationDetailsDataSet()
            : base("QuantitationDetails", "QuantitationDetailsID")
        {
        }

        public QuantitationDetailsDataSet(List<int> quantitationDetailsIDs)
            : this()
        {
            Filter("QuantitationDetailsID", quantitationDetailsIDs);
        }

        protected override DataRow NewRow()
        {
            return new QuantitationDetailsDataRow();
        }
    }

    public class QuantitationDetailsDataRow : DataRow
    {
        public int QuantitationDetails_ID { get { return GetInt("QuantitationDetailsID"); } }
        public int QuantitationDetails_CompoundTypeID { get { return GetInt("CompoundTypeID"); } }
        /// <summary>
        /// The property names carry a table prefix that the column names lack; for example,
        /// QuanIonDetails_ID1 reads the column QuanIonDetailsID1.
        /// </summary>
        public int QuanIonDetails_ID1 { get { return GetInt("QuanIonDetailsID1"); } }
        public int QuanIonDetails_ID2 { get { return GetInt("QuanIonDetailsID2"); } }
        public int QuanIonDetails_ID3 { get { return GetInt("QuanIonDetailsID3"); } }
        public int QuanIonDetails_ID4 { get { return GetInt("QuanIonDetailsID4"); } }
        public int QuanIonDetails_ID5 { get { return GetInt("QuanIonDetailsID5"); } }
        public int QuantitationDetails_IS1ID { get { return GetInt("IS1ID"); } }
        public int QuantitationDetails_IS2ID { get { return GetInt("IS2ID"); } }
        public int QuantitationDetails_IS3ID { get { return GetInt("IS3ID"); } }
        public int QuantitationDetails_IS4ID { get { return GetInt("IS4ID"); } }
        public int QuantitationDetails_IS5ID { get { return GetInt("IS5ID"); } }
        public int QuantitationDetails_IS6ID { get { return GetInt("IS6ID"); } }
    }
}
