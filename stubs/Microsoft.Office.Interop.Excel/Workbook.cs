// Stand-in for the Excel interop written for this project: a workbook's sheets and cells read and written through ClosedXML.
using System;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1,
        xlShared = 2,
        xlExclusive = 3
    }

    public class Workbook
    {
        private readonly string fileName;
        private XLWorkbook workbook;

        internal Workbook(string fileName)
        {
            this.fileName = fileName;
        }

        /// <summary>
        /// The file is read on the first use of its sheets.
        /// </summary>
        private XLWorkbook Content
        {
            get { return workbook ?? (workbook = new XLWorkbook(fileName)); }
        }

        public Sheets Worksheets
        {
            get { return new Sheets(Content); }
        }

        public void SaveAs(object Filename, object FileFormat = null, object Password = null, object WriteResPassword = null, object ReadOnlyRecommended = null,
            object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange, object ConflictResolution = null, object AddToMru = null,
            object TextCodepage = null, object TextVisualLayout = null, object Local = null)
        {
            Content.SaveAs((string)Filename);
        }

        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            if (workbook != null) workbook.Dispose();
            workbook = null;
        }
    }

    public class Sheets
    {
        private readonly XLWorkbook workbook;

        internal Sheets(XLWorkbook workbook)
        {
            this.workbook = workbook;
        }

        /// <summary>
        /// A sheet by its name, or by its position counted from 1.
        /// </summary>
        public Worksheet this[object index]
        {
            get { return new Worksheet(index is string name ? workbook.Worksheet(name) : workbook.Worksheet(Convert.ToInt32(index))); }
        }
    }

    public class _Worksheet
    {
        private readonly IXLWorksheet worksheet;

        internal _Worksheet(IXLWorksheet worksheet)
        {
            this.worksheet = worksheet;
        }

        /// <summary>
        /// The range from the first to the last cell in use; its cells are counted from its first one.
        /// </summary>
        public Range UsedRange
        {
            get
            {
                IXLRange used = worksheet.RangeUsed(XLCellsUsedOptions.All);
                return used == null
                    ? new Range(worksheet, 1, 1)
                    : new Range(worksheet, used.RangeAddress.FirstAddress.RowNumber, used.RangeAddress.FirstAddress.ColumnNumber);
            }
        }
    }

    public class Worksheet : _Worksheet
    {
        internal Worksheet(IXLWorksheet worksheet)
            : base(worksheet)
        {
        }
    }

    public class Range
    {
        private readonly IXLWorksheet worksheet;
        private readonly int firstRow;
        private readonly int firstColumn;

        internal Range(IXLWorksheet worksheet, int firstRow, int firstColumn)
        {
            this.worksheet = worksheet;
            this.firstRow = firstRow;
            this.firstColumn = firstColumn;
        }

        public Range Cells
        {
            get { return this; }
        }

        /// <summary>
        /// The value of the cell at a row and column counted from 1 within this range.
        /// </summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            get { return Cell(RowIndex, ColumnIndex).Value; }
            set { Cell(RowIndex, ColumnIndex).Value = value ?? string.Empty; }
        }

        private IXLCell Cell(object row, object column)
        {
            return worksheet.Cell(firstRow + Convert.ToInt32(row) - 1, firstColumn + Convert.ToInt32(column) - 1);
        }
    }
}
