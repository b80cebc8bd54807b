/*
 * Drives a cascade of choices (company, centre, worker, record, certificate model). Each setter
 * reloads the next list and clears whatever depends on it, so Datos always matches the current
 * selection or is null. Datos is fetched from the certificate service once a record is chosen, and
 * again whenever the model changes; CalcularBases refreshes only its contribution lines. The two
 * writing actions share GetRuta and GetNombreFichero, stop when the preferences give no usable
 * folder, and hand the file to the service or to the PDF helper. LeerRespuesta does not depend on
 * the selection and only reads a file the user picks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Certificados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Certificados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Contratos
{
    /// <summary>
    /// The company certificate of one worker's record (menu "Certificados de empresa - Generación
    /// individual"): the record and the certificate model are chosen, the certificate's data and
    /// contribution bases are loaded, and the certificate is written as the XML sent to the
    /// agency or as the model's PDF form into the certificates folder of the preferences; the
    /// agency's reply file is read back into its messages.
    /// </summary>
    [AccessPermissionRestriction("AccesoGeneracionCertificadosEmpresa")]
    public class CertificadoEmpresaViewModel : DXDockingScreen
    {
        private IList<EmpresaListDto> empresas;
        private EmpresaListDto selectedEmpresa;
        private IList<CentroListDto> centros;
        private CentroListDto selectedCentro;
        private IList<TrabajadorListDto> trabajadores;
        private TrabajadorListDto selectedTrabajador;
        private ObservableCollection<FichaListDto> fichas;
        private FichaListDto selectedFicha;
        /// <summary>
        /// Holds the enum's default (zero) value until the user picks a model, and CargarDatos uses
        /// whatever it holds.
        /// </summary>
        private TipoModeloCertificadoEmpresaEnum selectedTipoCertificado;
        /// <summary>
        /// Null whenever the selection is incomplete; the three Can guards read only this field.
        /// </summary>
        private CertificadoEmpresaDto datos;

        public CertificadoEmpresaViewModel(IWindowManager windowManager, IEventAggregator eventAggregator,
            IRalrolioAuthenticationProvider ralrolioAuthenticationProvider, ITrabajadorService trabajadorService,
            IEmpresaLaboralService empresaLaboralService, ICertificadoEmpresaService certificadoEmpresaService,
            IPreferenciaService preferenciaService)
        {
            TrabajadorService = trabajadorService;
            EmpresaLaboralService = empresaLaboralService;
            CertificadoEmpresaService = certificadoEmpresaService;
            PreferenciaService = preferenciaService;
            // Runs on a thread-pool thread, so the constructor returns before the list arrives and
            // Empresas stays null until the service answers.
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
            set
            {
                selectedEmpresa = value;
                NotifyOfPropertyChange(() => SelectedEmpresa);
                // Centres are listed by Codigo. Clearing SelectedCentro then cascades: workers,
                // worker, records and selected record all become null, and CargarDatos sets Datos
                // to null, so no certificate of the previous company stays on screen.
                Centros = value == null ? null : EmpresaLaboralService.GetCentrosByEmpresa(value.Id).OrderBy(x => x.Codigo).ToList();
                SelectedCentro = null;
            }
        }

        public IList<CentroListDto> Centros
        {
            get { return centros; }
            set { centros = value; NotifyOfPropertyChange(() => Centros); }
        }

        public CentroListDto SelectedCentro
        {
            get { return selectedCentro; }
            set
            {
                selectedCentro = value;
                NotifyOfPropertyChange(() => SelectedCentro);
                // Needs both a centre and a company; the service receives bare DTOs that carry
                // only the ids. Clearing SelectedTrabajador afterwards empties the records and
                // Datos.
                Trabajadores = value == null || SelectedEmpresa == null ? null
                    : TrabajadorService.GetTrabajadoresByEmpresaCentro(new EmpresaDto { Id = SelectedEmpresa.Id }, new CentroDto { Id = value.Id });
                SelectedTrabajador = null;
            }
        }

        public IList<TrabajadorListDto> Trabajadores
        {
            get { return trabajadores; }
            set { trabajadores = value; NotifyOfPropertyChange(() => Trabajadores); }
        }

        public TrabajadorListDto SelectedTrabajador
        {
            get { return selectedTrabajador; }
            set
            {
                selectedTrabajador = value;
                NotifyOfPropertyChange(() => SelectedTrabajador);
                // The records come from the worker read in full by id, not from the list item. The
                // first record is selected automatically, which runs CargarDatos; a worker with no
                // records leaves SelectedFicha and Datos null.
                Fichas = value == null ? null : TrabajadorService.GetById(value.Id).Fichas;
                SelectedFicha = Fichas?.FirstOrDefault();
            }
        }

        public ObservableCollection<FichaListDto> Fichas
        {
            get { return fichas; }
            set { fichas = value; NotifyOfPropertyChange(() => Fichas); }
        }

        public FichaListDto SelectedFicha
        {
            get { return selectedFicha; }
            set
            {
                selectedFicha = value;
                NotifyOfPropertyChange(() => SelectedFicha);
                // Every record change reloads the certificate, including the automatic pick from
                // SelectedTrabajador and the null set by the cascade.
                CargarDatos();
            }
        }

        public IList<TipoModeloCertificadoEmpresaEnum> TiposCertificado
        {
            // Rebuilt from all enum values on every read, in the order Enum.GetValues returns
            // them, which is by underlying value.
            get { return Enum.GetValues(typeof(TipoModeloCertificadoEmpresaEnum)).Cast<TipoModeloCertificadoEmpresaEnum>().ToList(); }
        }

        public TipoModeloCertificadoEmpresaEnum SelectedTipoCertificado
        {
            get { return selectedTipoCertificado; }
            set
            {
                selectedTipoCertificado = value;
                NotifyOfPropertyChange(() => SelectedTipoCertificado);
                // Changing the model reloads the whole certificate, because both the seed's
                // certificate days and the service call depend on it; edits made to the previous
                // Datos are dropped.
                CargarDatos();
            }
        }

        /// <summary>The certificate of the chosen record; its bases are shown and may be edited before writing.</summary>
        public CertificadoEmpresaDto Datos
        {
            get { return datos; }
            set
            {
                datos = value;
                NotifyOfPropertyChange(() => Datos);
                // Under Caliburn.Micro's guard convention, the three actions are enabled through
                // these Can properties; all of them depend only on Datos, so their changes are
                // raised here.
                NotifyOfPropertyChange(() => CanGenerarXml);
                NotifyOfPropertyChange(() => CanGenerarPdf);
                NotifyOfPropertyChange(() => CanCalcularBases);
            }
        }

        public bool CanGenerarXml { get { return Datos != null; } }
        public bool CanGenerarPdf { get { return Datos != null; } }
        public bool CanCalcularBases { get { return Datos != null; } }

        private void CargarDatos()
        {
            // All four choices must be present; if any is missing, Datos is cleared, which also
            // disables the three actions.
            if (SelectedEmpresa == null || SelectedCentro == null || SelectedTrabajador == null || SelectedFicha == null)
            {
                Datos = null;
                return;
            }
            // The service gets a new certificate, not the current Datos. It is seeded with
            // automatic base calculation and with WithDiasCertificado applied for the chosen
            // model, so a reload discards the user's changes. The value returned through
            // RunWithLoading replaces Datos.
            Datos = RunWithLoading(() => CertificadoEmpresaService.GetDatosCertificadoEmpresa(SelectedEmpresa.Id, SelectedCentro.Id,
                SelectedTrabajador.Id, SelectedFicha.Id,
                new CertificadoEmpresaDto { CalculoBases = TipoCalculoBasesCertificadoEmpresaEnum.CalculoAutomatico }.WithDiasCertificado(SelectedTipoCertificado),
                false, SelectedTipoCertificado));
        }

        /// <summary>
        /// Reads the bases again after the user changed the way they are calculated (days, period).
        /// </summary>
        public void CalcularBases()
        {
            // Unlike CargarDatos, this passes the current Datos, so the user's calculation
            // settings drive the query. Only the contribution lines are replaced, as a new
            // collection, and the rest of Datos is kept. It relies on Datos being non-null, which
            // the CanCalcularBases guard ensures.
            Datos.Trabajador.LineasBaseCotizacion = new ObservableCollection<LineaBaseCotizacionCertificadoEmpresaDto>(RunWithLoading(() =>
                CertificadoEmpresaService.GetBasesCotizadas(SelectedTrabajador.Id, SelectedFicha.Id, Datos, false, SelectedTipoCertificado)));
            // The lines' collection was swapped rather than changed, so raising Datos makes
            // bindings that go through it read the new collection.
            NotifyOfPropertyChange(() => Datos);
        }

        private string GetRuta()
        {
            var preferencia = PreferenciaService.GetPreferenciasComun();
            // Three cases stop generation with the same message: no common preferences, an empty
            // folder setting, or a folder that does not exist on disk. Callers treat the null
            // result as a signal to stop.
            if (preferencia == null || string.IsNullOrEmpty(preferencia.RutaCertificadosEmpresa) || !Directory.Exists(preferencia.RutaCertificadosEmpresa))
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.ErrorRutaCertificadoEmpresa);
                return null;
            }
            return preferencia.RutaCertificadosEmpresa;
        }

        private string GetNombreFichero(string ruta, string extension)
        {
            // The name joins the company code, the worker code and the local time to the second.
            // For example, company 12 and worker 345 give CertificadoEmpresa_12_345_ followed by
            // 14 timestamp digits and the extension.
            return Path.Combine(ruta, string.Format("CertificadoEmpresa_{0}_{1}_{2}{3}", SelectedEmpresa.Codigo,
                SelectedTrabajador.CodigoTrabajador, DateTime.Now.ToString("yyyyMMddHHmmss"), extension));
        }

        /// <summary>Writes the certificate as the XML file sent to the agency.</summary>
        public void GenerarXml()
        {
            string ruta = GetRuta();
            if (ruta == null) return;
            string fichero = GetNombreFichero(ruta, ".xml");
            // The service takes a list, so the current certificate is sent as a one-element list.
            // The confirmation shows the file name and the folder separately.
            RunWithLoading(() => CertificadoEmpresaService.GenerarCertificadoEmpresaXml(new List<CertificadoEmpresaDto> { Datos }, fichero));
            DisplayMessagesHelper.ShowMessageBox(string.Empty, string.Format(Labels.FicheroGeneradoEn, Path.GetFileName(fichero), ruta));
        }

        /// <summary>Fills the chosen model's PDF form and opens it.</summary>
        public void GenerarPdf()
        {
            string ruta = GetRuta();
            if (ruta == null) return;
            string fichero = GetNombreFichero(ruta, ".pdf");
            // The helper is built on each call from the same two services the screen holds.
            var helper = new CertificadoEmpresaHelper(CertificadoEmpresaService, TrabajadorService);
            string generado = RunWithLoading(() =>
            {
                // Each model maps to its own form filler; only the unemployment/regulation model
                // also receives the current year. An enum value with no case gives null, which
                // ends in the message below.
                switch (SelectedTipoCertificado)
                {
                    case TipoModeloCertificadoEmpresaEnum.TipoModeloCertificadoEmpresa_SolicitudPrestacionDesempleoRegulacionEmpleo:
                        return helper.GenerarSolicitudPrestacionDesempleoRegulacionEmpleo(Datos, fichero, DateTime.Today.Year);
                    case TipoModeloCertificadoEmpresaEnum.TipoModeloCertificadoEmpresa_SolicitudPrestacionIncapacidadTemporal:
                        return helper.GenerarSolicitudPrestacionIncapacidadTemporal(Datos, fichero);
                    case TipoModeloCertificadoEmpresaEnum.TipoModeloCertificadoEmpresa_SolicitudRiesgoEmbarazo:
                        return helper.GenerarSolicitudRiesgoEmbarazo(Datos, fichero);
                    case TipoModeloCertificadoEmpresaEnum.TipoModeloCertificadoEmpresa_SolicitudMaternidadPaternidad:
                        return helper.GenerarSolicitudMaternidadPaternidad(Datos, fichero);
                    case TipoModeloCertificadoEmpresaEnum.TipoModeloCertificadoEmpresa_AcuerdoEmpresaTrabajadorMaternidadPaternidad:
                        return helper.GenerarAcuerdoEmpresaTrabajadorMaternidadPaternidad(Datos, fichero);
                    case TipoModeloCertificadoEmpresaEnum.TipoModeloCertificadoEmpresa_Jubilacion:
                        return helper.GenerarJubilacion(Datos, fichero);
                    case TipoModeloCertificadoEmpresaEnum.TipoModeloCertificadoEmpresa_JubilacionAnticipada:
                        return helper.GenerarJubilacionAnticipada(Datos, fichero);
                    case TipoModeloCertificadoEmpresaEnum.TipoModeloCertificadoEmpresa_JubilacionParcial:
                        return helper.GenerarJubilacionParcial(Datos, fichero);
                    default:
                        return null;
                }
            });
            // Both the returned path and the file's existence are checked before opening;
            // otherwise a message is shown and nothing opens.
            if (string.IsNullOrEmpty(generado) || !File.Exists(generado))
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.CertificadoEmpresaXml);
                return;
            }
            // The generated path is handed to Process.Start so that the system opens the file.
            System.Diagnostics.Process.Start(generado);
        }

        /// <summary>Reads the agency's reply to a sent certificate and shows its messages.</summary>
        public void LeerRespuesta()
        {
            var dialog = new Microsoft.Win32.OpenFileDialog { Filter = "XML|*.xml" };
            // ShowDialog returns bool?, and any result other than true (cancel or no result)
            // leaves without reading.
            if (dialog.ShowDialog() != true) return;
            try
            {
                var respuesta = CertificadoEmpresaService.LeerRespuestaCertificadoEmpresaXml(dialog.FileName);
                // A null reply, or a reply without accounts, becomes an empty array; it yields no
                // messages, and the "sent" label is shown. Otherwise every account's messages are
                // flattened in order: two accounts with one and two messages give three lines.
                var mensajes = (respuesta?.Cuenta_cotizacion ?? new Ralrolio.Evolution.Laboral.Domain.XML.Certificados.RESPUESTA_CERTIFICADO_EMPRESA_TYPECuenta_cotizacion[0])
                    .SelectMany(c => CertificadoEmpresaService.ProcesarRespuestaCertificadoEmpresaXml(c)).ToList();
                DisplayMessagesHelper.ShowMessageBox(string.Empty, mensajes.Count == 0 ? Labels.CertificadoEmpresaEnviado : string.Join(Environment.NewLine, mensajes));
            }
            catch (FileNotFoundException ex)
            {
                // Only a missing file is caught here, and its message is shown; other exceptions
                // from reading or processing leave the method.
                DisplayMessagesHelper.ShowMessageBox(string.Empty, ex.Message);
            }
        }
    }
}
