// Stand-in for the Excel interop written for this project: Excel is not driven; workbooks open with the system's program.
namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Application()
        {
            Workbooks = new Workbooks();
        }

        public bool Visible { get; set; }

        public Workbooks Workbooks { get; private set; }
    }
}
