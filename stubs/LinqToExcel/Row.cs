// Stand-in for LinqToExcel written for this project: one data row of a worksheet.
using System;
using System.Collections.Generic;

namespace LinqToExcel
{
    /// <summary>
    /// The cells of one row, by position or by the name of their column.
    /// </summary>
    public class Row
    {
        private readonly IList<string> columnNames;
        private readonly IList<Cell> cells;

        public Row(IList<string> columnNames, IList<Cell> cells)
        {
            this.columnNames = columnNames;
            this.cells = cells;
        }

        public Cell this[int index]
        {
            get { return cells[index]; }
        }

        public Cell this[string columnName]
        {
            get
            {
                int index = columnNames.IndexOf(columnName);
                if (index < 0) throw new ArgumentException("Unknown column " + columnName, "columnName");
                return cells[index];
            }
        }
    }
}
