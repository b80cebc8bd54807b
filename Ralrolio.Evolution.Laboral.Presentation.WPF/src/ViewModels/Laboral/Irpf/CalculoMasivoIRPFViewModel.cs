using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Caliburn.Micro;
using Unity;
using Unity.Resolution;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation.Error;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Irpf
{
    /// <summary>
    /// The IRPF rate of many workers: the ticked workers of the month (those whose month is already
    /// calculated are marked), calculated in the results window, with or without regularisation
    /// causes, and saved to their records when asked.
    /// </summary>
    [AccessPermissionRestriction("AccesoCalculoIRPF")]
    public class CalculoMasivoIRPFViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel
    {
        private bool actualizarNuevoIRPFCalculado = true;
        private bool calculoIRPFConRegularizacion;

        public CalculoMasivoIRPFViewModel(IListadoService listadoService, ICalculoIRPFService calculoIRPFService, IWindowManager windowManager)
            : base(listadoService)
        {
            CalculoIRPFService = calculoIRPFService;
            WindowManager = windowManager;
            Causas = new ObservableCollection<CausaRegularizacionImporteIrpfCalculadoDto>(Enum.GetValues(typeof(CausaRegularizacion)).Cast<CausaRegularizacion>()
                .Select(c => new CausaRegularizacionImporteIrpfCalculadoDto { CausaRegularizacion = c }));
        }

        private ICalculoIRPFService CalculoIRPFService { get; }

        private IWindowManager WindowManager { get; }

        public override string DisplayName
        {
            get { return Labels.CalculoPorcentajeDeIRPF; }
            set { base.DisplayName = value; }
        }

        public override DateTime PeriodoInicial
        {
            get { return base.PeriodoInicial; }
            set { base.PeriodoInicial = value.StartOfMonth(); }
        }

        public bool ActualizarNuevoIRPFCalculado
        {
            get { return actualizarNuevoIRPFCalculado; }
            set { actualizarNuevoIRPFCalculado = value; NotifyOfPropertyChange(() => ActualizarNuevoIRPFCalculado); }
        }

        public bool CalculoIRPFConRegularizacion
        {
            get { return calculoIRPFConRegularizacion; }
            set { calculoIRPFConRegularizacion = value; NotifyOfPropertyChange(() => CalculoIRPFConRegularizacion); }
        }

        /// <summary>The regularisation causes, ticked to apply them when calculating with regularisation.</summary>
        public ObservableCollection<CausaRegularizacionImporteIrpfCalculadoDto> Causas { get; }

        /// <summary>The month's workers; a worker whose rate of the month is already calculated carries a warning.</summary>
        protected override IList<TrabajadorListadoDto> ObtenerTrabajadores(List<CentroListadoDto> centros)
        {
            var trabajadores = base.ObtenerTrabajadores(centros);
            // The base constructor loads the grid before this screen's service is set.
            if (CalculoIRPFService == null) return trabajadores;
            foreach (var t in trabajadores.Where(t => CalculoIRPFService.ImporteIrpfYaCalculado(PeriodoInicial.Month, PeriodoInicial.Year, t.IdFichaReferida)))
                t.Aviso = Labels.Calculado;
            return trabajadores;
        }

        /// <summary>Calculates the rate of the ticked workers in the results window.</summary>
        public override void Save()
        {
            var seleccionados = Trabajadores == null ? new List<TrabajadorListadoDto>() : Trabajadores.Where(t => t.IsSelected).ToList();
            if (seleccionados.Count == 0)
            {
                ErrorHandler.HandleError(Dialogs.NoHasSeleccionadoTrabajadores, null, true);
                return;
            }
            // Saving a new rate over a month already calculated replaces its calculation: the user confirms it.
            var yaCalculados = seleccionados.Where(t => CalculoIRPFService.TieneDatosCalculoIRPFMesActual(PeriodoInicial.Month, PeriodoInicial.Year, t.Id, t.IdFichaReferida)).ToList();
            if (ActualizarNuevoIRPFCalculado && yaCalculados.Count > 0
                && !DisplayMessagesHelper.ShowMessageConfirmation(ResourceProviderFactory.TranslateLabel("IRPFMesYaCalculadoRecalcular") + ": " + string.Join(", ", yaCalculados.Select(t => t.NombreCompleto))))
                return;
            // With regularisation and no cause ticked, the service applies the default cause, as the worker screen warns.
            if (CalculoIRPFConRegularizacion && !Causas.Any(c => c.IsApplied)
                && !DisplayMessagesHelper.ShowMessageConfirmation(string.Format(Labels.RecalculoIRPFSinCausaRegularizacion, Labels.Causa11)))
                return;

            var resultado = ContainerBootstrapper.Container.Resolve<ResultadoCalculoMasivoIRPFViewModel>(
                new ParameterOverride("trabajadores", seleccionados),
                new ParameterOverride("periodo", PeriodoInicial),
                new ParameterOverride("actualizarNuevoIRPFCalculado", ActualizarNuevoIRPFCalculado),
                new ParameterOverride("calculoIRPFConRegularizacion", CalculoIRPFConRegularizacion),
                new ParameterOverride("causasAAplicar", Causas));
            resultado.DisplayName = Labels.ResultadoCalculoMasivoIRPF;
            WindowManager.ShowWindow(resultado);
        }
    }
}
