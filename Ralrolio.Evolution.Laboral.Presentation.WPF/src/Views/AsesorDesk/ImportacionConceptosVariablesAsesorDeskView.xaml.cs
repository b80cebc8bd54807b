using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.AsesorDesk
{
    /// <summary>
    /// The screen importing the variable concepts of the advisor desk.
    /// </summary>
    public partial class ImportacionConceptosVariablesAsesorDeskView : UserControl
    {
        public ImportacionConceptosVariablesAsesorDeskView()
        {
            InitializeComponent();
        }
    }
}
