/*
 * Contract for a worker-record editor: callers set the record through SelectedFicha, then call
 * SaveFicha.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores
{
    public interface IEditTrabajadorViewModel
    {
        FichaDto SelectedFicha { get; set; }
        /// <summary>
        /// Returns a bool, so callers can tell whether the save went through.
        /// </summary>
        bool SaveFicha();
    }
}
