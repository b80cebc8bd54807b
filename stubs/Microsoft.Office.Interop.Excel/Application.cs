// Stand-in for the Excel interop written for this project: Excel is not driven; workbooks are read and written through ClosedXML, and a visible one opens with the system's program.
namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Application()
        {
            Workbooks = new Workbooks(this);
        }

        public bool Visible { get; set; }

        public Workbooks Workbooks { get; private set; }

        public void Quit()
        {
        }
    }
}
