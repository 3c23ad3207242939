/*
 * Reads the Compounds table keyed by CompoundID, either all of it or only the given ids, and wraps
 * each row so that its name, formula, mass, CAS, info and structure can be read by column name.
 */
using System.Collections.Generic;

namespace CompoundDatabaseClassLibrary
{
    public class CompoundDataset : DataSet
    {
        public CompoundDataset()
            : base("Compounds", "CompoundID")
        {
        }

        public CompoundDataset(List<int> compoundIDs)
            : this()
        {
            Filter("CompoundID", compoundIDs);
        }

        protected override DataRow NewRow()
        {
            return new CompoundDataRow();
        }
    }

    public class CompoundDataRow : DataRow
    {
        public string Name { get { return GetString("Name"); } }
        public string Formula { get { return GetString("Formula"); } }
        /// <summary>
        /// A NULL mass reads as 0, not as a missing value.
        /// </summary>
        public double Mass { get { return GetDouble("Mass"); } }
        public string CAS { get { return GetString("CAS"); } }
        public string Info { get { return GetString("Info"); } }
        public string Structure { get { return GetString("Structure"); } }
    }
}
