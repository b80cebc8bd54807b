/*
 * Fills the list of TrabajadorListDto items for a given empresa, centro and ejercicio, fixed at
 * construction. GetItems asks ITrabajadorService for the matching records and publishes them as a
 * fresh ObservableCollection.
 */
#region Imports

using System.Collections.ObjectModel;
using Ralrolio.Core.Presentation.BaseViewModel.List;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;

#endregion

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    public class ListViewModelProviderByEmpresaCentroEjercicio : ListViewModelProvider<TrabajadorDto, TrabajadorListDto>
    {
        /// <summary>
        /// The three filter values are kept as they are passed in and used on every later GetItems
        /// call; SelectedEmpresa must not be null, because GetItems reads its Id.
        /// </summary>
        public ListViewModelProviderByEmpresaCentroEjercicio(ITrabajadorService service, EmpresaSelectableDto selectedEmpresa, CentroListDto selectedCentro, int selectedEjercicio) : base(service)
        {
            SelectedEmpresa = selectedEmpresa;
            SelectedCentro = selectedCentro;
            SelectedEjercicio = selectedEjercicio;
        }

        private EmpresaSelectableDto SelectedEmpresa { get; set; }
        private CentroListDto SelectedCentro { get; set; }
        private int SelectedEjercicio { get; set; }

        public override void GetItems()
        {
            // Service is cast to ITrabajadorService to reach the filtered query. With no centro
            // selected, 0 is passed as its Id.
            ItemsList = new ObservableCollection<TrabajadorListDto>(((ITrabajadorService)Service).GetTrabajadoresByEmpresaCentroEjercicio(SelectedEmpresa.Id, SelectedCentro == null ? 0 : SelectedCentro.Id, SelectedEjercicio));
        }
    }
}
