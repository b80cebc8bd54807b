/*
 * For the chosen company, month, activity type and ERE number, lists the workers the worker
 * service returns. Changing any of these four reloads the list, and with no company the list is
 * null. The user ticks workers through their IsSelected flag. GenerarXml sends the ticked workers,
 * the same four values and the folder from the common preferences to the certificate service, and
 * shows the returned lines in Resultados.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Dto.Auxiliar;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Certificados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Certificados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Contratos
{
    /// <summary>
    /// The activity periods of seasonal (fijos discontinuos) and ERE workers (menu "Certificados de
    /// empresa - Periodos de actividad"): for the chosen company, month and activity the workers
    /// are listed, and one XML communication per contribution account of the ticked ones is written
    /// into the certificates folder of the preferences.
    /// </summary>
    [AccessPermissionRestriction("AccesoGeneracionPeriodosActividad")]
    public class PeriodosaActividadXMLViewModel : DXDockingScreen
    {
        private IList<EmpresaListDto> empresas;
        private EmpresaListDto selectedEmpresa;
        /// <summary>
        /// Starts at StartOfMonth of the current moment, and the setter passes every new value
        /// through StartOfMonth too, so all stored dates are normalised the same way.
        /// </summary>
        private DateTime periodo = DateTime.Now.StartOfMonth();
        /// <summary>
        /// Holds the enum's default value until the user picks an activity.
        /// </summary>
        private TipoActividadEnum selectedTipoActividad;
        private string numeroERE;
        private IList<TrabajadorListadoCalendarioDto> trabajadores;
        private IList<LineaResultadoCalculoDto> resultados;

        public PeriodosaActividadXMLViewModel(ITrabajadorService trabajadorService, IEmpresaLaboralService empresaLaboralService,
            ICertificadoEmpresaService certificadoEmpresaService, IPreferenciaService preferenciaService)
        {
            TrabajadorService = trabajadorService;
            EmpresaLaboralService = empresaLaboralService;
            CertificadoEmpresaService = certificadoEmpresaService;
            PreferenciaService = preferenciaService;
            // Runs on a thread-pool thread, so the company list is null until the service answers;
            // no workers load before a company is chosen.
            Task.Run(() => Empresas = EmpresaLaboralService.GetAllEmpresas());
        }

        private ITrabajadorService TrabajadorService { get; set; }
        private IEmpresaLaboralService EmpresaLaboralService { get; set; }
        private ICertificadoEmpresaService CertificadoEmpresaService { get; set; }
        private IPreferenciaService PreferenciaService { get; set; }

        public IList<EmpresaListDto> Empresas
        {
            get { return empresas; }
            set { empresas = value; NotifyOfPropertyChange(() => Empresas); }
        }

        public EmpresaListDto SelectedEmpresa
        {
            get { return selectedEmpresa; }
            // Each of the four filter setters reloads the list, so changing any one of them drops
            // the ticks made on the previous list.
            set { selectedEmpresa = value; NotifyOfPropertyChange(() => SelectedEmpresa); CargarTrabajadores(); }
        }

        public DateTime Periodo
        {
            get { return periodo; }
            // The value is stored through StartOfMonth before the change is raised and the list
            // reloaded.
            set { periodo = value.StartOfMonth(); NotifyOfPropertyChange(() => Periodo); CargarTrabajadores(); }
        }

        public IList<TipoActividadEnum> TiposActividad
        {
            get { return Enum.GetValues(typeof(TipoActividadEnum)).Cast<TipoActividadEnum>().ToList(); }
        }

        public TipoActividadEnum SelectedTipoActividad
        {
            get { return selectedTipoActividad; }
            set { selectedTipoActividad = value; NotifyOfPropertyChange(() => SelectedTipoActividad); CargarTrabajadores(); }
        }

        /// <summary>The ERE's number as number/year, as the communication carries it.</summary>
        public string NumeroERE
        {
            get { return numeroERE; }
            // Every change reloads the workers, and the ERE number is passed exactly as typed,
            // even when null or empty.
            set { numeroERE = value; NotifyOfPropertyChange(() => NumeroERE); CargarTrabajadores(); }
        }

        public IList<TrabajadorListadoCalendarioDto> Trabajadores
        {
            get { return trabajadores; }
            set { trabajadores = value; NotifyOfPropertyChange(() => Trabajadores); }
        }

        /// <summary>One line per file written: the company's tax id, the contribution account and the file.</summary>
        public IList<LineaResultadoCalculoDto> Resultados
        {
            get { return resultados; }
            set { resultados = value; NotifyOfPropertyChange(() => Resultados); }
        }

        private void CargarTrabajadores()
        {
            // With no company the list is set to null without calling the service; otherwise the
            // four filters go to the service inside RunWithLoading.
            Trabajadores = SelectedEmpresa == null ? null : RunWithLoading(() =>
                TrabajadorService.GetTrabajadoresByEmpresaPeriodosActividadERE(SelectedEmpresa.Id, Periodo, SelectedTipoActividad, NumeroERE));
        }

        public void GenerarXml()
        {
            // A null list counts as empty. Because Trabajadores is null whenever no company is
            // chosen, a non-empty selection means SelectedEmpresa is set.
            var seleccionados = (Trabajadores ?? new List<TrabajadorListadoCalendarioDto>()).Where(t => t.IsSelected).ToList();
            if (seleccionados.Count == 0)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.NoSeleccionadoNingunTrabajador);
                return;
            }
            var preferencia = PreferenciaService.GetPreferenciasComun();
            // Applies the same folder check as the single-certificate screen. Missing preferences,
            // an empty setting or an absent folder stop here with a message, and Resultados keeps
            // its previous value.
            if (preferencia == null || string.IsNullOrEmpty(preferencia.RutaCertificadosEmpresa) || !Directory.Exists(preferencia.RutaCertificadosEmpresa))
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.ErrorRutaCertificadoEmpresa);
                return;
            }
            // The service receives only the ticked workers plus the current filters, and its
            // returned lines replace Resultados.
            Resultados = RunWithLoading(() => CertificadoEmpresaService.GenerarPeriodosActividadFijosDiscontinuos_ERE(preferencia.RutaCertificadosEmpresa,
                SelectedEmpresa, seleccionados, Periodo, SelectedTipoActividad, NumeroERE));
        }
    }
}
