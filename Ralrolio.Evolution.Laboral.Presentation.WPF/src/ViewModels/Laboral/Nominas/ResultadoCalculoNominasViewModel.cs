/*
 * Captures everything a calculation run needs at construction and starts the run when the screen
 * initializes. OnInitialize runs Calcular on a worker thread. Calcular takes either the
 * processing-wage path or the ordinary one, materialises the service's lines, and posts them with
 * both counters to Resultados on the UI thread. The continuation reports any exception through
 * ErrorHandler and then sets MostrarResultados, whether the run succeeded or failed. Accept closes
 * the window with a true result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Error;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Nominas;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Nominas
{
    /// <summary>
    /// Window of the payroll calculation: on opening it calculates and saves the payslips of the
    /// given workers for the period through the payroll service (the processing-wage payslips of
    /// the given record when there is one) and shows one line per payslip or error.
    /// </summary>
    public class ResultadoCalculoNominasViewModel : DXDockingScreen, IResultadoCalculoNominasViewModel
    {
        private readonly INominasService nominasService;
        private readonly ICalculoIRPFService calculoIRPFService;
        private readonly IList<BaseDto> trabajadores;
        private readonly bool repetirCalculo;
        private readonly bool repetirCalculoPagaExtra;
        private readonly bool noCalcularPorcentajeIRPF;
        private readonly bool mantenerPorcentajeIRPFCalculado;
        private readonly FichaDto fichaSalariosTramitacion;
        private bool mostrarResultados;

        public ResultadoCalculoNominasViewModel(INominasService nominasService, ICalculoIRPFService calculoIRPFService,
            IEnumerable<BaseDto> trabajadores, DateTime fechaInicio, DateTime fechaFin, bool repetirCalculo, bool repetirCalculoPagaExtra,
            bool noCalcularPorcentajeIRPF, bool mantenerPorcentajeIRPFCalculado, FichaDto fichaSalariosTramitacion)
        {
            this.nominasService = nominasService;
            this.calculoIRPFService = calculoIRPFService;
            // Copied once, because Calcular may enumerate the workers twice (the IRPF loop and
            // CalcularNominas) and may call Single() on them.
            this.trabajadores = trabajadores.ToList();
            FechaInicio = fechaInicio;
            FechaFin = fechaFin;
            this.repetirCalculo = repetirCalculo;
            this.repetirCalculoPagaExtra = repetirCalculoPagaExtra;
            this.noCalcularPorcentajeIRPF = noCalcularPorcentajeIRPF;
            this.mantenerPorcentajeIRPFCalculado = mantenerPorcentajeIRPFCalculado;
            this.fichaSalariosTramitacion = fichaSalariosTramitacion;
            // Created empty here, so the counters and bindings never see null before the run ends.
            Resultados = new ObservableCollection<CalculoNominaDto>();
        }

        public DateTime FechaInicio { get; private set; }

        public DateTime FechaFin { get; private set; }

        public ObservableCollection<CalculoNominaDto> Resultados { get; private set; }

        /// <summary>
        /// Both counters are computed on each read. The view learns of a change only through the
        /// notifications Calcular raises after filling Resultados.
        /// </summary>
        public int NominasCalculadas => Resultados.Count(r => r.Calculada);

        public int NominasConError => Resultados.Count(r => r.HasError);

        /// <summary>
        /// False while the calculation runs; true once its lines are in Resultados.
        /// </summary>
        public bool MostrarResultados
        {
            get { return mostrarResultados; }
            set
            {
                mostrarResultados = value;
                NotifyOfPropertyChange(() => MostrarResultados);
            }
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Task.Run keeps the calculation off the UI thread. ContinueWith without options runs
            // the continuation whether Calcular finished or threw.
            Task.Run(() => Calcular()).ContinueWith(t =>
            {
                // GetBaseException unwraps the AggregateException, so the message shown belongs to
                // the error that was thrown inside Calcular.
                if (t.Exception != null) ErrorHandler.HandleError(t.Exception.GetBaseException().Message, t.Exception.GetBaseException(), true);
                MostrarResultados = true;
            });
        }

        /// <summary>
        /// Calculates the IRPF rate of each worker first (unless told not to), then the payslips,
        /// and puts the result lines in Resultados.
        /// </summary>
        public IList<CalculoNominaDto> Calcular()
        {
            IEnumerable<CalculoNominaDto> calculos;
            if (fichaSalariosTramitacion != null)
            {
                // This path needs exactly one worker, and that worker must be a TrabajadorDto.
                // Single() throws with zero or several workers, the cast throws otherwise, and the
                // exception reaches the continuation in OnInitialize. IRPF rates are not
                // calculated on this path.
                calculos = nominasService.CalcularNominasSalariosTramitacion((TrabajadorDto)trabajadores.Single(), fichaSalariosTramitacion);
            }
            else
            {
                // When allowed, the IRPF rate is calculated per worker for FechaInicio, one call
                // each, before CalcularNominas is called.
                if (!noCalcularPorcentajeIRPF)
                {
                    foreach (var trabajador in trabajadores)
                        calculoIRPFService.CalculateIRPFAutomatico(trabajador, FechaInicio);
                }
                calculos = nominasService.CalcularNominas(trabajadores, FechaInicio, FechaFin, repetirCalculo, repetirCalculoPagaExtra,
                    mantenerPorcentajeIrpf: mantenerPorcentajeIRPFCalculado);
            }

            // ToList runs the service's sequence here on the worker thread, so the UI-thread block
            // only copies finished lines.
            var lineas = calculos.ToList();
            // Resultados is bound to the view, so it is changed only on the UI thread; the
            // counters are announced after all lines are in.
            Caliburn.Micro.Execute.OnUIThread(() =>
            {
                foreach (var linea in lineas) Resultados.Add(linea);
                NotifyOfPropertyChange(() => NominasCalculadas);
                NotifyOfPropertyChange(() => NominasConError);
            });
            // Returns the same lines that were added to Resultados.
            return lineas;
        }

        public void Accept()
        {
            TryClose(true);
        }
    }
}
