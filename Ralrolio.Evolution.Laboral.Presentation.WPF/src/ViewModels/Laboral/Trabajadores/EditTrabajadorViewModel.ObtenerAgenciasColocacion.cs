/*
 * Fills the agenciasColocacion member with every placement agency the service returns, as part of
 * preparing the worker sheet.
 */
using System;
using System.Threading.Tasks;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    public partial class EditTrabajadorViewModel : BaseEditWithListViewModel<TrabajadorDto, TrabajadorListDto>,
        IEditTrabajadorViewModel
    {
        #region Crear Ficha

        /// <summary>
        /// With no await inside, this runs synchronously and returns an already completed task.
        /// </summary>
        private async Task<object> ObtenerAgenciasColocacion()
        {
            try
            {
                // If GetAll throws, agenciasColocacion keeps its previous value.
                agenciasColocacion = AgenciasColocacionService.GetAll();
            }
            catch (Exception)
            {
                // ignored
            }

            // The result is always null, so callers read the loaded agencies from
            // agenciasColocacion.
            return null;
        }

        #endregion
    }
}
