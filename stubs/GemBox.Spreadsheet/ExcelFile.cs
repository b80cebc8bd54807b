// Stand-in for GemBox.Spreadsheet written for this project: the members the code calls, doing the work through ClosedXML.
using ClosedXML.Excel;

namespace GemBox.Spreadsheet
{
    /// <summary>
    /// A workbook read from and written to an .xlsx file.
    /// </summary>
    public class ExcelFile
    {
        private readonly XLWorkbook workbook;

        private ExcelFile(XLWorkbook workbook)
        {
            this.workbook = workbook;
            Worksheets = new ExcelWorksheetCollection(workbook);
        }

        public ExcelWorksheetCollection Worksheets { get; private set; }

        public static ExcelFile Load(string path)
        {
            return new ExcelFile(new XLWorkbook(path));
        }

        public void Save(string path)
        {
            workbook.SaveAs(path);
        }
    }

    public class ExcelWorksheetCollection
    {
        private readonly XLWorkbook workbook;

        internal ExcelWorksheetCollection(XLWorkbook workbook)
        {
            this.workbook = workbook;
        }

        public ExcelWorksheet this[string name]
        {
            get { return new ExcelWorksheet(workbook.Worksheet(name)); }
        }
    }

    public class ExcelWorksheet
    {
        internal ExcelWorksheet(IXLWorksheet worksheet)
        {
            Cells = new CellRange(worksheet);
        }

        public CellRange Cells { get; private set; }
    }

    /// <summary>
    /// The cells of a sheet, addressed from zero (row 0, column 0 is A1).
    /// </summary>
    public class CellRange
    {
        private readonly IXLWorksheet worksheet;

        internal CellRange(IXLWorksheet worksheet)
        {
            this.worksheet = worksheet;
        }

        public ExcelCell this[int row, int column]
        {
            get { return new ExcelCell(worksheet.Cell(row + 1, column + 1)); }
        }
    }

    public class ExcelCell
    {
        private readonly IXLCell cell;

        internal ExcelCell(IXLCell cell)
        {
            this.cell = cell;
        }

        public object Value
        {
            get { return cell.Value; }
            set { cell.Value = value ?? string.Empty; }
        }
    }
}
