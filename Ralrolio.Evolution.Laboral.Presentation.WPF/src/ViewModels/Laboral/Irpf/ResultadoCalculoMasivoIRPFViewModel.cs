/*
 * Works out the IRPF of each given worker off the UI thread and collects the lines for display.
 * OnInitialize starts Calcular on a background task, which calls the service once per worker in
 * list order and adds each returned line to Resultados on the UI thread. The continuation reports
 * any failure and sets MostrarResultados to true in both cases. The period, the two flags and the
 * causes are stored once and passed unchanged to every worker's calculation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Error;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Irpf;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Irpf
{
    /// <summary>
    /// Window of the mass IRPF calculation: on opening it calculates the rate of each given worker
    /// for the month and shows one line per worker (previous, calculated and applied rate, notes).
    /// </summary>
    public class ResultadoCalculoMasivoIRPFViewModel : DXDockingScreen
    {
        private readonly ICalculoIRPFService calculoIRPFService;
        private readonly IList<TrabajadorListadoDto> trabajadores;
        private readonly bool actualizarNuevoIRPFCalculado;
        private readonly bool calculoIRPFConRegularizacion;
        private readonly ObservableCollection<CausaRegularizacionImporteIrpfCalculadoDto> causasAAplicar;
        private bool mostrarResultados;

        public ResultadoCalculoMasivoIRPFViewModel(ICalculoIRPFService calculoIRPFService, IList<TrabajadorListadoDto> trabajadores, DateTime periodo,
            bool actualizarNuevoIRPFCalculado, bool calculoIRPFConRegularizacion, ObservableCollection<CausaRegularizacionImporteIrpfCalculadoDto> causasAAplicar)
        {
            this.calculoIRPFService = calculoIRPFService;
            this.trabajadores = trabajadores;
            Periodo = periodo;
            this.actualizarNuevoIRPFCalculado = actualizarNuevoIRPFCalculado;
            this.calculoIRPFConRegularizacion = calculoIRPFConRegularizacion;
            this.causasAAplicar = causasAAplicar;
            Resultados = new ObservableCollection<TrabajadorListadoDto>();
        }

        public DateTime Periodo { get; }

        public ObservableCollection<TrabajadorListadoDto> Resultados { get; }

        /// <summary>False while the calculation runs; true once its lines are in Resultados.</summary>
        public bool MostrarResultados
        {
            get { return mostrarResultados; }
            set { mostrarResultados = value; NotifyOfPropertyChange(() => MostrarResultados); }
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // ContinueWith runs whether Calcular finished or threw. After a failure on the third
            // of five workers, for example, the first two lines stay in Resultados and the results
            // are still shown.
            Task.Run(() => Calcular()).ContinueWith(t =>
            {
                // GetBaseException unwraps the task's AggregateException, so the message shown is
                // the one raised by the calculation itself.
                if (t.Exception != null) ErrorHandler.HandleError(t.Exception.GetBaseException().Message, t.Exception.GetBaseException(), true);
                MostrarResultados = true;
            });
        }

        /// <summary>The rate of each worker, one after another, each line shown as it comes.</summary>
        public void Calcular()
        {
            foreach (var trabajador in trabajadores)
            {
                var linea = calculoIRPFService.CalculateIRPF(trabajador, Periodo, actualizarNuevoIRPFCalculado, calculoIRPFConRegularizacion, causasAAplicar);
                // Resultados is changed on the UI thread, the thread that owns its bound view.
                // Each line is added right after its calculation, so lines appear one by one in
                // the order of trabajadores.
                Caliburn.Micro.Execute.OnUIThread(() => Resultados.Add(linea));
            }
        }

        public void Accept()
        {
            TryClose(true);
        }
    }
}
