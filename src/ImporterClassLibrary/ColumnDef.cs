/*
 * Describes a column by name and value type; only the name is kept and exposed, and the
 * two-argument constructor passes false for required.
 */
namespace ImporterClassLibrary
{
    public class ColumnDef
    {
        public enum Types
        {
            String,
            Double,
            Int
        }

        private string name;
        public string Name { get { return name; } }

        public ColumnDef(string name, bool required, Types type)
        {
            this.name = name;
        }

        public ColumnDef(string name, Types type)
            : this(name, false, type)
        {
        }
    }
}
