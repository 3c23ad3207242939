/*
 * Reads the Groups table keyed by GroupID, either all of it or only the given ids, as plain
 * DataRow objects.
 */
using System.Collections.Generic;

namespace CompoundDatabaseClassLibrary
{
    public class GroupDataset : DataSet
    {
        public GroupDataset()
            : base("Groups", "GroupID")
        {
        }

        public GroupDataset(List<int> ids)
            : this()
        {
            Filter("GroupID", ids);
        }
    }
}
