/*
 * Moves spreadsheet data in and out of the application. It saves an in-memory workbook to the temp
 * folder and opens it in a visible Excel instance through COM interop. It reads a worksheet
 * through LinqToExcel, either as semicolon-joined text lines or as a DataTable whose column names
 * come from a mapping extension. It also writes a DataTable to a new workbook with ClosedXML. The
 * methods share no state, and each read creates and disposes its own query factory.
 */
namespace Ralrolio.Core.Presentation.Helpers
{
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.IO;
    using System.Threading.Tasks;

    using LinqToExcel;

    using Microsoft.Office.Interop.Excel;

    using Application = Microsoft.Office.Interop.Excel.Application;
    using DataTable = System.Data.DataTable;

    using Ralrolio.Core.Infraestructure.Utils;
    using System.Reflection;

    public static class ExcelManager
    {
        public static void OpenExcel(MemoryStream memoryStream, string fileName)
        {
            if (memoryStream == null)
            {
                return;
            }
            // GetTempPath ends with a directory separator, so appending the name gives a file
            // directly in the temp folder; FileMode.Create overwrites a file of the same name left
            // by an earlier call.
            var path = Path.GetTempPath();
            path += fileName;
            var file = new FileStream(path, FileMode.Create, FileAccess.Write);
            var bytes = memoryStream.ToArray();
            file.Write(bytes, 0, bytes.Length);
            file.Close();
            OpenExcel(path);
        }

        public static void OpenExcel(string fileName)
        {
            // A null or empty name returns before any Excel process is started.
            if (string.IsNullOrEmpty(fileName)) 
            {
                return;
            }
            // Inicio Excel
            Application excel = new Application();
      
            // Excel visible
            excel.Visible = true;
            // Libro abierto en función del fileName
            excel.Workbooks.Open(
                fileName, 
                Missing.Value, 
                Missing.Value, 
                Missing.Value, 
                Missing.Value,
                Missing.Value,
                Missing.Value,
                Missing.Value,
                Missing.Value,
                Missing.Value,
                Missing.Value,
                Missing.Value,
                Missing.Value,
                Missing.Value,
                Missing.Value);
        }

        public async static Task<List<string>> ReadAllLinesAsync(string path, string workSheet, int numColumnsToRead, int rowPositionToRead = 0, int columnPositionToRead = 0)
        {
            var excelLinesTask = ReadAllLines(path, workSheet, numColumnsToRead, rowPositionToRead, columnPositionToRead);
            
            return await excelLinesTask;
        }

        private async static Task<List<string>> ReadAllLines(string path, string workSheet, int numColumnsToRead, int rowPositionToRead, int columnPositionToRead)
        {
            var excelLines = new List<string>();
            var excel = new ExcelQueryFactory(path);
            // A null or empty workSheet name falls back to the first sheet by index.
            var rows = !string.IsNullOrEmpty(workSheet)
                    ? excel.Worksheet(workSheet).ToList()
                    : excel.Worksheet(0).ToList();

            if (rows != null && rows.Count > 0)
            {
                // Rows are read from index rowPositionToRead onward, and cells from
                // columnPositionToRead up to but not including numColumnsToRead, so
                // numColumnsToRead acts as an end index. For example, with columnPositionToRead 1
                // and numColumnsToRead 3, a row with cells A, B, C, D yields "B;C;", each cell
                // followed by a semicolon.
                for (var i = rowPositionToRead; i < rows.Count; i++)
                {
                    var line = string.Empty;
                    for (var j = columnPositionToRead; j < numColumnsToRead; j++)
                    {
                        var cellText = rows[i][j].ToString();
                        line += cellText + ";";
                    }
                    excelLines.Add(line);
                }   
            }

            excel.Dispose();
            return excelLines;
        }

        public static DataTable ReadExcelToDataTable(string path, string workSheet = null, TiposTraspasoExcelEnum? tipoTraspaso = null,
            TipoFicheroTraspasoEnum? trabajadorEmpresa = null)
        {
            var excel = new ExcelQueryFactory(path);
            var dt = new DataTable();
            var rows = !string.IsNullOrEmpty(workSheet)
                ? excel.Worksheet(workSheet).ToList()
                : excel.Worksheet(0).ToList();

            // Column names come from the named sheet or, when none is given, from the first sheet
            // name, which matches the sheet the rows were read from by index 0.
            var columns = !string.IsNullOrEmpty(workSheet)
                ? excel.GetColumnNames(workSheet)
                : excel.GetColumnNames(excel.GetWorksheetNames().First());

            foreach (var column in columns)
            {
                var excelColumn = column;
                var description = string.Empty;
                // Each header is mapped to a column name through GetDescriptionByEnumToString
                // using the two enum arguments; when two headers map to the same name, only one
                // DataColumn is added.
                if (tipoTraspaso == null)
                    description = excelColumn.GetDescriptionByEnumToString(tipoTraspaso, trabajadorEmpresa);
                else
                    description = excelColumn.GetDescriptionByEnumToString(tipoTraspaso, trabajadorEmpresa);
                DataColumn dc = new DataColumn();
                dc.ColumnName = description;
                if (!dt.Columns.Contains(description))
                    dt.Columns.Add(dc);
            }

            if (rows != null && rows.Count > 0)
            {
                foreach (var row in rows)
                {
                    DataRow dr = dt.NewRow();
                    foreach (var column in columns)
                    {
                        var excelColumn = column;
                        var description = string.Empty;
                        if (tipoTraspaso == null)
                            description = excelColumn.GetDescriptionByEnumToString(tipoTraspaso, trabajadorEmpresa);
                        else
                            description = excelColumn.GetDescriptionByEnumToString(tipoTraspaso, trabajadorEmpresa);
                        // Headers that map to an empty name are skipped for the row. Headers
                        // sharing a name write into the same column, so the last one in header
                        // order wins. Cell text is passed through Safe() and trimmed.
                        if (!string.IsNullOrEmpty(description))
                            dr[description] = row[excelColumn].ToString().Safe().Trim();
                    }

                    dt.Rows.Add(dr);
                }
            }

            excel.Dispose();
            return dt;
        }

        /// <summary>
        /// Writes the table to a new workbook at path, in one sheet of the given name, headers first.
        /// </summary>
        public static void ExportToExcel(DataTable table, string path, string sheetName)
        {
            using (var workbook = new ClosedXML.Excel.XLWorkbook())
            {
                workbook.Worksheets.Add(table, sheetName);
                workbook.SaveAs(path);
            }
        }
    }
}
