/*
 * Holds one result row as a column-name array shared with its dataset plus a parallel array of
 * values, and reads each field by looking up the column's position by name.
 */
using System;
using System.Globalization;

namespace CompoundDatabaseClassLibrary
{
    public class DataRow
    {
        private string[] columns;
        private object[] values;

        internal void SetValues(string[] columns, object[] values)
        {
            this.columns = columns;
            this.values = values;
        }

        public string GetColumns()
        {
            return String.Join(", ", columns);
        }

        public override string ToString()
        {
            // Byte arrays print as Base64 and every other value in the invariant culture, so 1.5
            // prints as 1.5 whatever the machine's locale; NULL prints as empty.
            string[] items = new string[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                byte[] blob = values[i] as byte[];
                items[i] = blob != null ? Convert.ToBase64String(blob) : Convert.ToString(values[i], CultureInfo.InvariantCulture);
            }
            return String.Join(", ", items);
        }

        // A NULL reads as 0 for numbers and "" for text.
        protected internal int GetInt(string column)
        {
            // An unknown column name gives an index of -1, which makes the array access throw.
            object value = values[Array.IndexOf(columns, column)];
            return value is DBNull ? 0 : Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        protected double GetDouble(string column)
        {
            object value = values[Array.IndexOf(columns, column)];
            return value is DBNull ? 0 : Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        protected string GetString(string column)
        {
            // No NULL check is needed here, because converting DBNull gives an empty string.
            return Convert.ToString(values[Array.IndexOf(columns, column)], CultureInfo.InvariantCulture);
        }
    }
}
