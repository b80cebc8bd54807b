// Stand-in for LinqToExcel written for this project: the value of one cell.
using System;

namespace LinqToExcel
{
    public class Cell
    {
        public Cell(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }

        /// <summary>
        /// The value as text; empty for an empty cell.
        /// </summary>
        public override string ToString()
        {
            return Convert.ToString(Value) ?? string.Empty;
        }
    }
}
