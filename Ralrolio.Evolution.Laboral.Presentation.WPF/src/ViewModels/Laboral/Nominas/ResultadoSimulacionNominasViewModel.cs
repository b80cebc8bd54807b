using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Error;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Nominas;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Nominas
{
    /// <summary>
    /// Window of a payroll simulation: on opening it simulates the payslips of the given workers
    /// for the period through the payroll service, nothing saved, and shows one line per payslip or
    /// error. Opened under the title <see cref="HistoricoPagas"/> it lists instead the extra pays
    /// missing from the payslips of the period (the historic of pays).
    /// </summary>
    public class ResultadoSimulacionNominasViewModel : DXDockingScreen, IResultadoSimulacionNominasViewModel
    {
        /// <summary>
        /// The title the payroll screen gives this window for the historic of pays.
        /// </summary>
        public const string HistoricoPagas = "Historico de pagas";

        private readonly INominasService nominasService;
        private readonly IList<BaseDto> trabajadores;
        private bool mostrarResultados;

        public ResultadoSimulacionNominasViewModel(INominasService nominasService, IEnumerable<BaseDto> trabajadores,
            DateTime fechaInicio, DateTime fechaFin)
        {
            this.nominasService = nominasService;
            this.trabajadores = trabajadores.ToList();
            FechaInicio = fechaInicio;
            FechaFin = fechaFin;
            Resultados = new ObservableCollection<CalculoNominaDto>();
        }

        public DateTime FechaInicio { get; private set; }

        public DateTime FechaFin { get; private set; }

        public ObservableCollection<CalculoNominaDto> Resultados { get; private set; }

        /// <summary>
        /// False while the simulation runs; true once its lines are in Resultados.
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
            Task.Run(() => Calcular()).ContinueWith(t =>
            {
                if (t.Exception != null) ErrorHandler.HandleError(t.Exception.GetBaseException().Message, t.Exception.GetBaseException(), true);
                MostrarResultados = true;
            });
        }

        /// <summary>
        /// Runs the simulation (or the historic of pays) and puts its lines in Resultados.
        /// </summary>
        public IList<CalculoNominaDto> Calcular()
        {
            IEnumerable<CalculoNominaDto> calculos;
            if (DisplayName == HistoricoPagas)
                calculos = nominasService.CalularHistoricoPagas(trabajadores, FechaInicio, FechaFin);
            else
                calculos = nominasService.SimularNominas(trabajadores, FechaInicio, FechaFin);

            var lineas = calculos.ToList();
            Caliburn.Micro.Execute.OnUIThread(() =>
            {
                foreach (var linea in lineas) Resultados.Add(linea);
            });
            return lineas;
        }

        public void Accept()
        {
            TryClose(true);
        }
    }
}
