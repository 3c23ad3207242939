/*
 * Defines four datasets for the tables that a column row points into, each keyed by its table name
 * plus "ID", so ColumnChemistry is keyed by ColumnChemistryID. Narrowing to columns in use pulls
 * the matching id field from Columns through ColumnDataset.SelectInUse, while the list constructor
 * filters by the given ids directly. Rows stay plain DataRow objects because none of these classes
 * overrides NewRow.
 */
using System.Collections.Generic;

namespace CompoundDatabaseClassLibrary
{
    // A table whose rows a column names by id (field): its chemistry, length, diameter or particle.
    public abstract class ColumnPartDataset : DataSet
    {
        // bExportAll false: only the rows that a column in use names.
        protected ColumnPartDataset(string table, string field, bool bExportAll)
            : base(table, table + "ID")
        {
            if (!bExportAll)
            {
                // For chemistry this gives ColumnChemistryID IN (SELECT ChemistryID FROM Columns
                // WHERE ColumnID IN (SELECT ColumnID FROM Methods)); the key column and the field
                // differ in name, so both are passed.
                Filter(table + "ID", ColumnDataset.SelectInUse(field));
            }
        }

        protected ColumnPartDataset(string table, List<int> ids)
            : base(table, table + "ID")
        {
            Filter(table + "ID", ids);
        }
    }

    public class ColumnChemistryDataset : ColumnPartDataset
    {
        public ColumnChemistryDataset(bool bExportAll)
            : base("ColumnChemistry", "ChemistryID", bExportAll)
        {
        }

        public ColumnChemistryDataset(List<int> ids)
            : base("ColumnChemistry", ids)
        {
        }
    }

    public class ColumnLengthDataset : ColumnPartDataset
    {
        public ColumnLengthDataset(bool bExportAll)
            : base("ColumnLength", "LengthID", bExportAll)
        {
        }

        public ColumnLengthDataset(List<int> ids)
            : base("ColumnLength", ids)
        {
        }
    }

    public class ColumnDiameterDataset : ColumnPartDataset
    {
        public ColumnDiameterDataset(bool bExportAll)
            : base("ColumnDiameter", "DiameterID", bExportAll)
        {
        }

        public ColumnDiameterDataset(List<int> ids)
            : base("ColumnDiameter", ids)
        {
        }
    }

    public class ColumnParticleDataset : ColumnPartDataset
    {
        public ColumnParticleDataset(bool bExportAll)
            : base("ColumnParticle", "ParticleID", bExportAll)
        {
        }

        public ColumnParticleDataset(List<int> ids)
            : base("ColumnParticle", ids)
        {
        }
    }
}
