/*
 * Queries the filing state of tax returns for the companies ticked in the inherited company grid.
 * The period types are loaded from the declaration service on first read and then cached. Choosing
 * one and calling Consultar fills Estados, and its change notification refreshes the bound grid.
 * Only the year of the initial period is passed, so any month within that year gives the same
 * result.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    /// <summary>
    /// The state of the ticked companies' tax returns (111, 216, 190, 296) of the year of the
    /// initial period and the chosen period, each with its colour.
    /// </summary>
    [AccessPermissionRestriction("AccesoListadoEstadoLiquidacionesFiscales")]
    public class ListadoEstadoLiquidacionesFiscalesViewModel : FiltroGridEmpresaViewModel
    {
        private IList<TipoPeriodoDto> periodos;
        private TipoPeriodoDto selectedPeriodo;
        private IList<ListadoEstadoLiquidacionesFiscalesDto> estados;

        public ListadoEstadoLiquidacionesFiscalesViewModel(IListadoService listadoService, IDeclaracionService declaracionService)
            : base(listadoService)
        {
            DeclaracionService = declaracionService;
        }

        private IDeclaracionService DeclaracionService { get; }

        /// <summary>
        /// The service is called on the first read only and later reads return the same list, so
        /// new period types appear only in a new view model.
        /// </summary>
        public IList<TipoPeriodoDto> Periodos => periodos ??= DeclaracionService.GetAllTiposPeriodo();

        public TipoPeriodoDto SelectedPeriodo
        {
            get => selectedPeriodo;
            set
            {
                selectedPeriodo = value;
                NotifyOfPropertyChange(() => SelectedPeriodo);
            }
        }

        public IList<ListadoEstadoLiquidacionesFiscalesDto> Estados
        {
            get => estados;
            set
            {
                estados = value;
                NotifyOfPropertyChange(() => Estados);
            }
        }

        public void Consultar()
        {
            // Without a chosen period nothing is queried, and Estados keeps its previous value.
            if (SelectedPeriodo == null) return;
            var empresas = Empresas.Where(e => e.IsSelected).ToList();
            // The ticked companies are copied into a list before the call, and the value
            // RunWithLoading returns is assigned to Estados.
            Estados = RunWithLoading(() => DeclaracionService.GetEstadoLiquidacionesFiscales(empresas, PeriodoInicial.Year, SelectedPeriodo));
        }
    }
}
