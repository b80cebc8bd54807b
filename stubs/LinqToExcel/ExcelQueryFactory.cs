// Stand-in for LinqToExcel written for this project: the worksheets of a workbook read through ClosedXML.
using System;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;

namespace LinqToExcel
{
    /// <summary>
    /// Reads the worksheets of a workbook: the first used row of a sheet holds the column names,
    /// the rows below it the data.
    /// </summary>
    public class ExcelQueryFactory : IDisposable
    {
        private readonly XLWorkbook workbook;

        public ExcelQueryFactory(string fileName)
        {
            workbook = new XLWorkbook(fileName);
        }

        public IEnumerable<string> GetWorksheetNames()
        {
            return workbook.Worksheets.Select(w => w.Name).ToList();
        }

        public IEnumerable<string> GetColumnNames(string worksheetName)
        {
            return ColumnNames(workbook.Worksheet(worksheetName));
        }

        public IEnumerable<Row> Worksheet(string worksheetName)
        {
            return Rows(workbook.Worksheet(worksheetName));
        }

        /// <summary>
        /// The rows of the sheet at that position, the first being 0.
        /// </summary>
        public IEnumerable<Row> Worksheet(int worksheetIndex)
        {
            return Rows(workbook.Worksheet(worksheetIndex + 1));
        }

        public void Dispose()
        {
            workbook.Dispose();
        }

        private static IList<string> ColumnNames(IXLWorksheet worksheet)
        {
            IXLRange used = worksheet.RangeUsed();
            if (used == null) return new List<string>();
            return used.FirstRow().Cells().Select(c => c.GetString()).ToList();
        }

        private static List<Row> Rows(IXLWorksheet worksheet)
        {
            IXLRange used = worksheet.RangeUsed();
            if (used == null) return new List<Row>();
            IList<string> columns = ColumnNames(worksheet);
            return used.Rows().Skip(1)
                       .Select(r => new Row(columns, Enumerable.Range(1, columns.Count).Select(i => new Cell(r.Cell(i).Value)).ToList()))
                       .ToList();
        }
    }
}
