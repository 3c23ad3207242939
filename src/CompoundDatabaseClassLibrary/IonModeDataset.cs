/*
 * Reads the IonModes table keyed by IonModeID into rows whose Name can be read, and IonModeHelper
 * looks these names up in Dic by id.
 */
using System.Collections.Generic;

namespace CompoundDatabaseClassLibrary
{
    public class IonModeDataset : DataSet
    {
        public IonModeDataset()
            : base("IonModes", "IonModeID")
        {
        }

        public IonModeDataset(List<int> ionModeIDs)
            : this()
        {
            Filter("IonModeID", ionModeIDs);
        }

        protected override DataRow NewRow()
        {
            return new IonModeDataRow();
        }
    }

    public class IonModeDataRow : DataRow
    {
        /// <summary>
        /// A NULL name reads as an empty string.
        /// </summary>
        public string Name { get { return GetString("Name"); } }
    }
}
