using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Impresos;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    /// <summary>The FLC settlements just worked out by the state FLC screen.</summary>
    public class ModeloFLCEstatalResultadoViewModel : Screen
    {
        public ModeloFLCEstatalResultadoViewModel(IList<FLCCreadoDto> flcCreados)
        {
            FLCCreados = flcCreados;
        }

        public IList<FLCCreadoDto> FLCCreados { get; private set; }
    }
}
