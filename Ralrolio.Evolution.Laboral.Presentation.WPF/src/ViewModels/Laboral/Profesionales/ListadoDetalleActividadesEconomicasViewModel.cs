/*
 * Builds the data for the DetalleActividadesEconomicasReport from a filter of fiscal year, period
 * type and selected workers and companies. Initialize sets the worker load type to Profesionales,
 * the date range to the current month and the year to the current one, then loads companies on a
 * background task. Changing Ejercicio afterwards widens the range to that whole year and reloads
 * companies on the calling thread. GetReportDataSource passes the current choices to
 * IListadoService and refuses an empty result.
 */
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Resources = Ralrolio.Evolution.Presentation.Resources.Labels;
using ResourcesReports = Ralrolio.Evolution.Laboral.Presentation.WPF.Resources.Labels;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Profesionales
{
    [AccessPermissionRestriction("AccesoListadoAcumuladosTrabajadores")]
    public class ListadoDetalleActividadesEconomicasViewModel : FiltroGridEmpresaProfesionalViewModel
    {
        #region services
        /// <summary>
        /// Used only to load the period types behind Periodos.
        /// </summary>
        public ITrabajadorService TrabajadorService { get; set; }
        #endregion

        #region atributtes
        private TipoPeriodoDto selectedPeriodo;
        private IList<TipoPeriodoDto> periodos;
        /// <summary>
        /// Backing field for Ejercicio; Initialize writes it directly so the setter's year range
        /// and company reload do not run then.
        /// </summary>
        private int ejercicio;
        #endregion

        #region constructor
        public ListadoDetalleActividadesEconomicasViewModel(IListadoService listadoService, IPreferenciaService preferenciaService,
            ITrabajadorService trabajadorService)
            : base(listadoService, preferenciaService)
        {
            MostrarCentros = false;
            TrabajadorService = trabajadorService;
            // Names the report that this filter feeds; GetReportDataSource supplies its rows.
            SetReportName("DetalleActividadesEconomicasReport");
        }
        #endregion

        #region Properties
        protected override void Initialize()
        {
            LoadingContenido = Ralrolio.Evolution.Presentation.Resources.Labels.Cargando;
            TipoCargaTrabajadores = TipoCargaTrabajadores.Profesionales;
            MostrarCentros = false;
            IsDetailButtonVisible = false;
            NotifyOfPropertyChange(() => TrabajadorOrProfesional);
            // Writes the base class's period fields rather than the properties and raises the
            // notifications by hand; this initial range is the current month, unlike the full-year
            // range set later by Ejercicio.
            periodoInicial = DateTime.Now.StartOfMonth();
            periodoFinal = periodoInicial.EndOfMonth();
            NotifyOfPropertyChange(() => PeriodoInicial);
            NotifyOfPropertyChange(() => PeriodoFinal);
            ejercicio = DateTime.Now.Year;
            NotifyOfPropertyChange(() => Ejercicio);
            // Companies load off the calling thread, so Initialize returns without waiting for
            // them.
            Task.Factory.StartNew(() => LoadEmpresas());
        }

        public TipoPeriodoDto SelectedPeriodo
        {
            get
            {
                return selectedPeriodo;
            }
            set
            {
                // Notifies only when the value actually changes.
                if (selectedPeriodo != value)
                {
                    selectedPeriodo = value;
                    NotifyOfPropertyChange("SelectedPeriodo");
                }
            }
        }

        public IList<TipoPeriodoDto> Periodos
        {
            get
            {
                // Loaded lazily on first read; if the service returns null, the next read queries
                // it again.
                if (periodos == null)
                {
                    periodos = TrabajadorService.GetAllTiposPeriodo();
                }
                return periodos;
            }
            set
            {
                periodos = value;
                NotifyOfPropertyChange(() => Periodos);
            }
        }

        public int Ejercicio
        {
            get
            {
                return ejercicio;
            }
            set
            {
                if (ejercicio != value)
                {
                    ejercicio = value;
                    // For a year Y the range runs from StartOfYear of Y-01-01 to EndOfYear of
                    // Y-12-31 23:59:59, replacing the month range set by Initialize.
                    periodoInicial = new DateTime(ejercicio, 1, 1).StartOfYear();
                    periodoFinal = new DateTime(ejercicio, 12, 31, 23, 59, 59).EndOfYear();
                    NotifyOfPropertyChange("Ejercicio");
                    NotifyOfPropertyChange(() => PeriodoInicial);
                    NotifyOfPropertyChange(() => PeriodoFinal);
                    // Reloads synchronously, unlike the background load started in Initialize.
                    LoadEmpresas();
                }
            }
        }

        public Dictionary<int, string> EjerciciosDisponibles
        {
            get
            {
                var result = new Dictionary<int, string>();

                // A new dictionary is built on each read, keyed from the current year down to 2000
                // inclusive; if the current year is Y it holds Y minus 1999 entries, each valued
                // with its own digits.
                for (int i = DateTime.Now.Year; i > 1999; i--)
                {
                    result.Add(i, i.ToString());
                }
                return result;
            }
        }
        #endregion

        #region IFilterReportViewModel
        public override object GetReportDataSource()
        {
            // Only rows marked IsSelected in Trabajadores and Empresas are passed, together with
            // the chosen year and period type.
            var result = ListadoService.GeDtoListadoDetalleActividadesEconomicas(Trabajadores.Where(x => x.IsSelected).ToList(),
                Ejercicio, SelectedPeriodo, Empresas.Where(x => x.IsSelected).ToList());

            // A null or empty result raises ReportEmptyException with the no-data label instead of
            // returning an empty source.
            if (result == null || result.Count == 0)
            {
                throw new Core.Domain.Exceptions.ReportEmptyException(ResourcesReports.InformeSinDatos);
            }

            return result;
        }
        #endregion
    }
}
