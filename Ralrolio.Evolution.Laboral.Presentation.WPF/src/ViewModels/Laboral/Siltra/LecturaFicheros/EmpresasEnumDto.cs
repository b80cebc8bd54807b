/*
 * Pairs an integer code with a display label.
 */
namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Siltra.LecturaFicheros
{
    public class EmpresasEnumDto
    {
        public int Codigo { get; set; }
        public string Label { get; set; }
    }
}
