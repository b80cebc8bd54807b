using System.Collections.Generic;
using Ralrolio.Core.Presentation;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores.Bajas;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores.Bajas
{
    /// <summary>
    /// Popup for recording a leave: the user fills the record's leave date and leave data
    /// (cause, CENDAR and company-certificate codes) in place; the opener reads them once the
    /// popup closes saved.
    /// </summary>
    public class PopupBajasViewModel : DXDockingScreen, IPopupBajasViewModel
    {
        private IList<TipoCausaBajaCendarDto> causasBajaCendar;
        private IList<TipoCausaBajaCertEmpresaDto> causasBajaCertEmpresa;

        public PopupBajasViewModel(FichaDto ficha, ITrabajadorService trabajadorService)
        {
            SelectedFicha = ficha;
            TrabajadorService = trabajadorService;
        }

        private ITrabajadorService TrabajadorService { get; set; }

        public bool Guardado { get; set; }

        public FichaDto SelectedFicha { get; private set; }

        public IList<TipoCausaBajaCendarDto> CausasBajaCendar
        {
            get { return causasBajaCendar ?? (causasBajaCendar = TrabajadorService.GetTipoCausaBajaCendar()); }
        }

        public IList<TipoCausaBajaCertEmpresaDto> CausasBajaCertEmpresa
        {
            get { return causasBajaCertEmpresa ?? (causasBajaCertEmpresa = TrabajadorService.GetCausasBajaCertEmpresa()); }
        }

        /// <summary>
        /// Accepts only with a leave date; the leave data stay on the record.
        /// </summary>
        public void Guardar()
        {
            if (SelectedFicha.DatosContrato.FechaBaja == null) return;
            Guardado = true;
            TryClose(true);
        }

        public void Cerrar()
        {
            TryClose(false);
        }
    }
}
