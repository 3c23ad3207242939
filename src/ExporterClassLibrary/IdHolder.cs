/*
 * Collects, table by table, the ids of the rows an export needs, in separate lists that start
 * empty. Only the analysis and compound lists can be replaced as a whole; the others are filled in
 * place through their getters. AddId keeps every list free of repeats, so the lists can go
 * straight into the IN filters of the matching dataset constructors.
 */
using System.Collections.Generic;

namespace ExporterClassLibrary
{
    // The ids of the rows that an export takes, table by table.
    public class IdHolder
    {
        /// <summary>
        /// The order of ids here does not change the result, because each dataset sorts its rows by
        /// key in its own ORDER BY.
        /// </summary>
        private List<int> analysis_IDs = new List<int>();
        private List<int> method_IDs = new List<int>();
        private List<int> compoundsInAnalysis_IDs = new List<int>();
        private List<int> ionDetails_IDs = new List<int>();
        private List<int> compound_IDs = new List<int>();
        private List<int> ionMode_IDs = new List<int>();
        private List<int> mrmAcquisitionDetails_IDs = new List<int>();
        private List<int> sirAcquisitionDetails_IDs = new List<int>();
        private List<int> compoundsInGroup_IDs = new List<int>();
        private List<int> group_IDs = new List<int>();
        private List<int> column_IDs = new List<int>();
        private List<int> columnChemistry_IDs = new List<int>();
        private List<int> columnLength_IDs = new List<int>();
        private List<int> columnDiameter_IDs = new List<int>();
        private List<int> columnParticle_IDs = new List<int>();
        private List<int> methodBlob_IDs = new List<int>();
        private List<int> compoundType_IDs = new List<int>();
        private List<int> quanIonDetails_IDs = new List<int>();
        private List<int> quantitationDetails_IDs = new List<int>();

        /// <summary>
        /// Replacing this list swaps the reference, so a list passed in is then shared with the
        /// caller and later AddId calls change it too.
        /// </summary>
        public List<int> Analysis_IDs { get { return analysis_IDs; } set { analysis_IDs = value; } }
        public List<int> Method_IDs { get { return method_IDs; } }
        public List<int> CompoundsInAnalysis_IDs { get { return compoundsInAnalysis_IDs; } }
        public List<int> IonDetails_IDs { get { return ionDetails_IDs; } }
        public List<int> Compound_IDs { get { return compound_IDs; } set { compound_IDs = value; } }
        public List<int> IonMode_IDs { get { return ionMode_IDs; } }
        public List<int> MRMAcquisitionDetails_IDs { get { return mrmAcquisitionDetails_IDs; } }
        public List<int> SIRAcquisitionDetails_IDs { get { return sirAcquisitionDetails_IDs; } }
        public List<int> CompoundsInGroup_IDs { get { return compoundsInGroup_IDs; } }
        public List<int> Group_IDs { get { return group_IDs; } }
        public List<int> Column_IDs { get { return column_IDs; } }
        public List<int> ColumnChemistry_IDs { get { return columnChemistry_IDs; } }
        public List<int> ColumnLength_IDs { get { return columnLength_IDs; } }
        public List<int> ColumnDiameter_IDs { get { return columnDiameter_IDs; } }
        public List<int> ColumnParticle_IDs { get { return columnParticle_IDs; } }
        public List<int> MethodBlob_IDs { get { return methodBlob_IDs; } }
        public List<int> CompoundType_IDs { get { return compoundType_IDs; } }
        public List<int> QuanIonDetails_IDs { get { return quanIonDetails_IDs; } }
        public List<int> QuantitationDetails_IDs { get { return quantitationDetails_IDs; } }

        /// <summary>
        /// Contains scans the whole list, so each add costs time in proportion to the list's
        /// length. Adding 5 to [3, 5] leaves it as [3, 5], while adding 7 gives [3, 5, 7]. The
        /// target list is passed in, for example AddId(id, holder.Group_IDs).
        /// </summary>
        public void AddId(int id, List<int> ids)
        {
            if (!ids.Contains(id))
            {
                ids.Add(id);
            }
        }
    }
}
