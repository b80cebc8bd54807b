using Ralrolio.Evolution.Application.Dto.Auxiliar;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales
{
    /// <summary>
    /// The result dialog of a process (one line per company, centre or worker), as the listing
    /// of result files shows it, with an optional print button.
    /// </summary>
    public class ResultadoCalculoViewModel : ListadoResumenNominaFicherosViewModel
    {
        public ResultadoCalculoViewModel(ResultadoCalculoDto resultado)
            : base(resultado)
        {
        }

        public bool IsVisibleImprimir { get; set; }
    }
}
