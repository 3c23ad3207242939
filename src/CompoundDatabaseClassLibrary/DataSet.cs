/*
 * Builds a SELECT for one table, optionally narrowed by a single IN condition, and loads the
 * result into a dictionary of typed rows keyed by id. Subclasses set the table and key in their
 * constructor, may call Filter to narrow the query and may override NewRow to choose the row type.
 * FillFromDB then runs the query.
 */
using System;
using System.Collections.Generic;

namespace CompoundDatabaseClassLibrary
{
    public class DataSet
    {
        private string table;
        private string idColumn;
        private string condition;
        private Dictionary<int, DataRow> dic = new Dictionary<int, DataRow>();

        public Dictionary<int, DataRow> Dic { get { return dic; } }
        public int Rows { get { return dic.Count; } }

        // idColumn keys Dic by the row's own id; null keys it by a running number.
        protected DataSet(string table, string idColumn)
        {
            this.table = table;
            this.idColumn = idColumn;
        }

        protected void Filter(string column, List<int> ids)
        {
            Filter(column, String.Join(", ", ids));
        }

        protected void Filter(string column, string selectIDs)
        {
            // Each call replaces the earlier condition instead of adding to it, and an empty id
            // list yields IN ().
            condition = column + " IN (" + selectIDs + ")";
        }

        protected virtual string GetSelect()
        {
            string sql = "SELECT * FROM " + table;
            if (condition != null)
            {
                sql += " WHERE " + condition;
            }
            return sql + " ORDER BY " + idColumn;
        }

        protected virtual DataRow NewRow()
        {
            return new DataRow();
        }

        public void FillFromDB(CompoundDatabase db)
        {
            string[] columns;
            List<object[]> rows = db.Select(GetSelect(), out columns);

            dic = new Dictionary<int, DataRow>();
            foreach (object[] values in rows)
            {
                DataRow row = NewRow();
                row.SetValues(columns, values);
                // A repeated key makes Dictionary.Add throw, so idColumn must be unique in the
                // result.
                dic.Add(idColumn == null ? dic.Count : row.GetInt(idColumn), row);
            }
        }
    }
}
