/*
 * Builds Social Security affiliation movements (AFI) for the selected worker's ficha and delivers
 * them either through the NetContrata service or as a SILTRA file. GenerarAfi creates the movement
 * through MovimientoAfiliacionService and, after the user confirms, sends it with a chosen
 * certificate. It reads the first returned operation, opens its PDF through ImprimirmovimientoAfi
 * and saves the movement with its final Estado. A rejected personal-data change can be sent again
 * with a registration date picked in GetFechaAfi. The remaining methods re-link the ficha's extra
 * pays and collective agreement, and query NetContrata for registration data; all of them read
 * SelectedItem and SelectedFicha.
 */
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Messages.Operations;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Dto.Security;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.NetContrata;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DocumentosINSS;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.NetContrata;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Business.Messages;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using Ralrolio.Evolution.Laboral.Domain.XML.NetContrata;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas.Modales;
using Ralrolio.Evolution.Presentation.Helpers;
using Caliburn.Micro;
using DevExpress.Xpf.Core;
using Unity;
using Unity.Resolution;
using PresentationControls.InvokeHelper;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    public partial class EditTrabajadorViewModel : BaseEditWithListViewModel<TrabajadorDto, TrabajadorListDto>, IEditTrabajadorViewModel, IHandle<DuplicateDtoMessage>
    {
        /// <summary>
        /// Drives one AFI movement from creation to delivery; opcion is only inserted into the
        /// notification and prompt texts. Nothing happens past creation when the service returns
        /// null. Declining the file prompt stops after the notification, and declining NetContrata
        /// falls through to SILTRA file generation.
        /// </summary>
        private void GenerarAfi(string opcion, DateTime? periodo, ListConveniosNewConvenioModalViewModel selectConvenioColectivo, TipoMovimientoAfiliacionEnum tipoMovimientoAFI, T41Enum? tipoInactividad, TipoSituacionAdicionalEnum? tipoSituacionAcional, decimal? diasVacacionesNoDisfrutadas, TipoEREEnum? tipoERE, DateTime? fechaProrrogaERE, TipoAltaBajaEnum? tipoAltaBajaEnum, decimal? importePPE, T100Enum? entidadGestoraPPE)
        {
            CertificadoDto certificado;
            // The collective agreement code is passed only when a convenio was chosen and it has a
            // ConvenioSeguridadSocial; otherwise null goes in. The extra null argument fills a
            // slot this method has no value for.
            AFIDto movimientoAfiliacion = MovimientoAfiliacionService.CrearMovimientoAfiliacion(SelectedItem.Id, SelectedFicha.Id, tipoMovimientoAFI, periodo, tipoInactividad, tipoSituacionAcional, null, diasVacacionesNoDisfrutadas, selectConvenioColectivo != null && selectConvenioColectivo.ConvenioSeguridadSocial != null ? selectConvenioColectivo.ConvenioSeguridadSocial.Codigo : null, tipoERE, fechaProrrogaERE, tipoAltaBajaEnum, importePPE, entidadGestoraPPE);
            if (movimientoAfiliacion != null)
            {
                // The message is published before any prompt, so listeners learn of the movement
                // even if the user then cancels delivery.
                SendAFIMessage(movimientoAfiliacion);

                DisplayMessagesHelper.ShowNotificationCustom(Labels.MovimientosDeAfiliacion, String.Format(Labels.GeneradoCorrectamenteMovimientoAfiliacion, opcion), false);

                if (DisplayMessagesHelper.ShowMessageConfirmation(String.Format(Labels.GenerarFicheroMovimientoAfiliacion, opcion), Labels.MovimientosDeAfiliacion))
                {
                    // Both conditions must hold to use NetContrata; a disabled service or a "no"
                    // answer takes the else branch below and writes a SILTRA file instead.
                    if (NetContrataIsEnabled && DisplayMessagesHelper.ShowMessageConfirmation(Labels.RealizarEnvioNetContrata))
                    {

                        // Cancelling the certificate picker ends the method without saving the
                        // movement's outcome.
                        certificado = DisplayModalViewHelper.ShowSelectedCertificado();
                        if (certificado != null)
                        {

                            DATOS Respuesta = null;
                            // A certificate whose serial is "TEST" skips the service call: an Alta
                            // or Baja parses a response stored as an embedded resource of the
                            // Domain assembly, and any other movement type leaves Respuesta null,
                            // so nothing below runs and nothing is saved.
                            if (certificado.Serial == "TEST")
                            {
                                if (tipoMovimientoAFI == TipoMovimientoAfiliacionEnum.Alta)
                                {
                                    var Data = Ralrolio.Core.Application.Helpers.FileHelper.ReadFileFromResource("Ralrolio.Evolution.Laboral.Domain", "RespuestaRegisterAlta.xml");
                                    Respuesta = NetContrataService.GetRespuestaNetContrata<DATOS>(Data);
                                    Thread.Sleep(2000);
                                }
                                else if (tipoMovimientoAFI == TipoMovimientoAfiliacionEnum.Baja)
                                {
                                    var Data = Ralrolio.Core.Application.Helpers.FileHelper.ReadFileFromResource("Ralrolio.Evolution.Laboral.Domain", "RespuestaRegisterBaja.xml");
                                    Respuesta = NetContrataService.GetRespuestaNetContrata<DATOS>(Data);
                                    Thread.Sleep(2000);
                                }
                            }
                            else
                            {
                                // Real sends run under RunWithLoading, which returns the parsed
                                // response of NetContrataService.Execute.
                                Respuesta = RunWithLoading<DATOS>(() =>
                                {
                                    return NetContrataService.Execute(certificado.Serial, movimientoAfiliacion, null);
                                });
                            }

                            if (Respuesta != null && Respuesta.operaciones != null)
                            {
                                // Only the first operation of the response is inspected, even
                                // though the variable is named as the last one.
                                OPERACION lastOpResultado = Respuesta.operaciones.FirstOrDefault();
                                if (lastOpResultado != null)
                                {
                                    // Success means no errors and a resultado other than
                                    // "RECHAZADO"; warnings still get shown but do not block
                                    // printing, which marks the movement Completado.
                                    if (!lastOpResultado.HasErrors() && lastOpResultado.resultado != "RECHAZADO")
                                    {
                                        if (lastOpResultado.HasWarnings())
                                        {
                                            DisplayMessagesHelper.ShowMessageBoxError(Labels.Aviso, lastOpResultado.GetWarnings());
                                        }
                                        ImprimirmovimientoAfi(movimientoAfiliacion, lastOpResultado);
                                    }
                                    else
                                    {
                                        // Errors and warnings are joined into one text so the user
                                        // sees everything the service returned in a single box.
                                        var data = lastOpResultado.GetErrors();
                                        if (lastOpResultado.HasWarnings())
                                        {
                                            data = data + lastOpResultado.GetWarnings();
                                        }
                                        DisplayMessagesHelper.ShowMessageBoxError(Labels.Error, data);

                                        // Only a failed personal-data change offers the retry.
                                        if (tipoMovimientoAFI == TipoMovimientoAfiliacionEnum.CambioDatosPersonales && DisplayMessagesHelper.ShowMessageConfirmation("No se ha encontrado fichero para la fecha de alta de la ficha ¿Desea seleccionar una fecha para sacar el fichero?", String.Empty))
                                        {
                                            // Clearing FechaDesde makes the second call return the
                                            // table of registration dates (f_r_alta) instead of
                                            // applying the change.
                                            movimientoAfiliacion.DatosTrabajadores.FirstOrDefault().FechasControlTrabajadores.FechaDesde = null;
                                            Respuesta = RunWithLoading<DATOS>(() =>
                                            {
                                                return NetContrataService.Execute(certificado.Serial, movimientoAfiliacion, null);
                                            });
                                            lastOpResultado = Respuesta.operaciones.FirstOrDefault();
                                            if (lastOpResultado.extra.tabla != null && lastOpResultado.extra.tabla.Count > 0)
                                            {
                                                // The user's chosen date becomes FechaDesde and the
                                                // movement is sent a third time; its first
                                                // operation, when present, is what gets printed.
                                                DateTime fecha = GetFechaAfi(lastOpResultado.extra.tabla.Select(x => x.f_r_alta).ToList());
                                                movimientoAfiliacion.DatosTrabajadores.FirstOrDefault().FechasControlTrabajadores.FechaDesde = fecha;
                                                Respuesta = RunWithLoading<DATOS>(() =>
                                                {
                                                    return NetContrataService.Execute(certificado.Serial, movimientoAfiliacion, null);
                                                });

                                                if (Respuesta != null && Respuesta.operaciones != null)
                                                {
                                                    lastOpResultado = Respuesta.operaciones.FirstOrDefault();
                                                }
                                                ImprimirmovimientoAfi(movimientoAfiliacion, lastOpResultado);
                                            }
                                        }
                                        // A retry that went through keeps the Completado state its
                                        // printing set.
                                        if (movimientoAfiliacion.Estado != EstadoEnum.Completado || lastOpResultado.HasErrors() || lastOpResultado.resultado == "RECHAZADO")
                                        {
                                            // Otherwise the movement is stored as Erroneo, so a
                                            // plain failure, or a retry the user declined, is
                                            // persisted as an error.
                                            movimientoAfiliacion.Estado = EstadoEnum.Erroneo;
                                        }
                                    }
                                    // The movement is saved after both the success and the error
                                    // paths, always carrying the Estado set above.
                                    MovimientoAfiliacionService.SaveOrUpdate(movimientoAfiliacion);
                                }
                            }
                        }
                    }
                    else
                    {

                        // The file helper takes a list, so the single movement is wrapped in one.
                        IList<AFIDto> listMovimiento = new List<AFIDto>();
                        listMovimiento.Add(movimientoAfiliacion);
                        // Without an authorised SILTRA configuration on the ficha's work centre no
                        // file is produced and no message is shown.
                        if (SelectedFicha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.AutorizadoSistemaRed != null)
                        {
                            WinSuitHelper winsuitHelp = new WinSuitHelper();

                            // The version read from the SILTRA installation directory is passed to
                            // the file writer.
                            string version = winsuitHelp.GetWinSuitVersion(SelectedFicha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.AutorizadoSistemaRed.DirectorioInstalacionSiltra);

                            var path = String.Empty;
                            // When the configured AFI directory exists the file is written there
                            // straight away; otherwise the user is asked for a folder.
                            if (Directory.Exists(SelectedFicha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.AutorizadoSistemaRed.DirectorioFicherosAfi.Safe()))
                            {
                                path = new MovimientoAfiliacionHelper(MovimientoAfiliacionService).CrearFicheroMovimientoAfiliacion(listMovimiento, version, SelectedFicha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.AutorizadoSistemaRed);
                            }
                            else
                            {
                                // The chosen folder is stored on the work centre's configuration
                                // object before writing, so later calls on the same DTO reuse it;
                                // cancelling leaves path empty.
                                FolderBrowserDialog fd = new FolderBrowserDialog();
                                if (fd.ShowDialog() == DialogResult.OK)
                                {
                                    SelectedFicha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.AutorizadoSistemaRed.DirectorioFicherosAfi = fd.SelectedPath;
                                    path = new MovimientoAfiliacionHelper(MovimientoAfiliacionService).CrearFicheroMovimientoAfiliacion(listMovimiento, version, SelectedFicha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.AutorizadoSistemaRed);
                                }
                            }

                            // An empty or missing path fails this check, so a cancelled folder
                            // choice ends silently.
                            if (File.Exists(path))
                            {
                                var message = String.Format(Labels.FicheroGeneradoEn, Path.GetFileName(path), Path.GetDirectoryName(path));
                                // AutorizadoSistemaRed is already known to be non-null here, so
                                // this always yields the installation directory, which lets the
                                // user open SILTRA from the message.
                                var activeSiltra = SelectedFicha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.AutorizadoSistemaRed != null ? SelectedFicha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.AutorizadoSistemaRed.DirectorioInstalacionSiltra : string.Empty;
                                MostrarMensajeAbrirRutaFicheroSiltra(Labels.Fichero, message, Labels.DeseaAbrirSiltra, Labels.SiltraCraMessage, activeSiltra);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the movement to Completado first, so callers that skip the save still see that
        /// state on the DTO. It then joins the two base64 PDF parts of the operation into a temp
        /// file and opens it.
        /// </summary>
        static void ImprimirmovimientoAfi(AFIDto movimientoAfiliacion, OPERACION lastOpResultado)
        {
            movimientoAfiliacion.Estado = EstadoEnum.Completado;
            var name = "{0}_{1}.pdf";
            var consulta = "AFI";
            string fileName;
            // The name is "AFI_" plus the current time as day, month, year and clock digits, then
            // ".pdf".
            fileName = String.Format(name, consulta, DateTime.Now.ToString("ddMMyyyyhhmmss"));

            var filePath = Path.Combine(Path.GetTempPath(), fileName);
            // The helper returns the path it actually wrote; an empty or missing result falls to
            // the message branch.
            filePath = Ralrolio.Evolution.Application.Helpers.PdfHelper.CreateFileFromPdfBase64(lastOpResultado.pdf1, lastOpResultado.pdf2, filePath);

            if (!String.IsNullOrEmpty(filePath) && File.Exists(filePath))
            {
                // The PDF is opened with the shell's default handler for its file type.
                System.Diagnostics.Process.Start(filePath);
            }
            else
            {
                // When no PDF was produced the user gets a NetContrata message box built from the
                // operation's resultado and mensaje fields.
                var message = lastOpResultado.resultado;
                if (!String.IsNullOrEmpty(message))
                {
                    message = lastOpResultado.mensaje;
                }
                DisplayMessagesHelper.ShowMessageBox(Labels.NetContrata, message);
            }
        }

        /// <summary>
        /// Parses each "dd MM yyyy" entry, for example "05 03 2020" as 5 March 2020, and skips
        /// entries that do not parse. It shows a modal listing the parsed dates and returns the one
        /// the user leaves selected.
        /// </summary>
        DateTime GetFechaAfi(List<string> tabla)
        {
            IList<DateTime> fechas = new List<DateTime>();
            // Walking from the end means the table's last parsable date is first in fechas and
            // becomes the default selection.
            for (int i = tabla.Count - 1; i >= 0; i--)
            {
                DateTime date;
                if (DateTime.TryParseExact(tabla[i], "dd MM yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                {
                    fechas.Add(date);
                }
            }
            var modal = ContainerBootstrapper.Container.Resolve<Interfaces.Modales.ISelectedDateTimeViewModel>();
            modal.DisplayName = "Fecha de alta";
            // With no parsable dates the default is DateTime.MinValue, which is then returned
            // unless the user changes it.
            modal.SelectedFecha = fechas.FirstOrDefault();
            // Dates are used as keys, so the table must not hold the same date twice or
            // ToDictionary throws.
            modal.SelectedDateTimes = fechas.ToDictionary(x => x, x => x.ToShortDateString());

            // The modal blocks until closed, and SelectedFecha is read afterwards whatever way it
            // was closed.
            WindowManager.ShowDialog(modal);

            return modal.SelectedFecha;
        }

        #region Metodos Ficha
        /// <summary>
        /// Only runs when the ficha has a saved collective agreement (Id other than 0). Each extra
        /// pay of the ficha has its centre pay replaced by the instance with the same Id from the
        /// agreement's current list; pays with no match keep their old object.
        /// </summary>
        public void ActualizarPagasFicha()
        {
            if (TrabajadorService != null && SelectedFicha != null && SelectedFicha.DatosIdentificacion != null && SelectedFicha.DatosIdentificacion.ConvenioColectivo != null && SelectedFicha.DatosIdentificacion.ConvenioColectivo.Id != 0)
            {
                IList<PagaExtraDto> paga = TrabajadorService.GetPagasExtraConvenioCentro(SelectedFicha.DatosIdentificacion.ConvenioColectivo.Id);
                foreach (PagaExtraTrabajadorDto paga_trab in SelectedFicha.PagasExtra)
                {
                    PagaExtraDto pagaW = paga.FirstOrDefault(x => x.Id == paga_trab.PagaExtraCentro.Id);
                    if (pagaW != null)
                    {
                        paga_trab.PagaExtraCentro = pagaW;
                    }
                }
            }
        }

        /// <summary>
        /// The guard also requires that selectedCentro offers the ficha's current agreement, but
        /// the agreement is then looked up in the ficha's own work centre. A miss there passes null
        /// to SetConvenioColectivo.
        /// </summary>
        public void ActualizarDatosConvenios(CentroDto selectedCentro)
        {
            if (TrabajadorService != null && SelectedFicha != null && SelectedFicha.DatosIdentificacion != null && SelectedFicha.DatosIdentificacion.ConvenioColectivo != null && SelectedFicha.DatosIdentificacion.ConvenioColectivo.Id != 0 && selectedCentro.Convenios.Any(x => x.Id == SelectedFicha.DatosIdentificacion.ConvenioColectivo.Id))
            {
                ConvenioEmpresaListDto convenio = SelectedFicha.DatosIdentificacion.CentroTrabajo.Convenios.Where(x => x.Id == SelectedFicha.DatosIdentificacion.ConvenioColectivo.Id).FirstOrDefault()?.ProjectedAs<ConvenioEmpresaListDto>();
                // notificarConvenio is false while the agreement is set and true again afterwards,
                // so code in this class that checks the flag does not react to this internal
                // re-link.
                notificarConvenio = false;
                SelectedFicha.DatosIdentificacion.SetConvenioColectivo(convenio);
                // Raising the change for Categorias lets bound views refresh the category list of
                // the re-linked agreement.
                NotifyOfPropertyChange(() => SelectedFicha.DatosIdentificacion.ConvenioColectivo.Categorias);
                notificarConvenio = true;
            }
        }
        #endregion

        protected override string GetEmpresaUserActivity()
        {
            // The activity log records the selected worker's company as text; SelectedItem must
            // not be null here.
            return SelectedItem.Empresa.ToString();
        }

        /// <summary>
        /// Asks for a certificate, queries NetContrata for the selected worker's registration data
        /// and shows it. Success is judged exactly as in GenerarAfi, and nothing is saved either
        /// way.
        /// </summary>
        public void ConsultaDatosAlta()
        {
            var certificado = DisplayModalViewHelper.ShowSelectedCertificado();
            if (certificado != null)
            {
                var Respuesta = RunWithLoading<DATOS>(() =>
                {
                    // Only the worker DTO and the ConsultaDatosAlta option are passed; no movement
                    // is involved in this call.
                    return this.NetContrataService.Execute(certificado.Serial, null, null, OpcionesNetContrataEnum.ConsultaDatosAlta, null, this.SelectedItem, null, null, null, null);
                });

                if (Respuesta != null && Respuesta.operaciones != null)
                {
                    OPERACION lastOpResultado = Respuesta.operaciones.FirstOrDefault();
                    if (lastOpResultado != null)
                    {
                        if (!lastOpResultado.HasErrors() && lastOpResultado.resultado != "RECHAZADO")
                        {
                            if (lastOpResultado.HasWarnings())
                            {
                                DisplayMessagesHelper.ShowMessageBoxError(Labels.Aviso, lastOpResultado.GetWarnings());
                            }
                            // GetDatosAlta formats the returned registration data into the text of
                            // the message box.
                            DisplayMessagesHelper.ShowMessageBox("Datos Alta", lastOpResultado.GetDatosAlta());
                        }
                        else
                        {
                            var data = lastOpResultado.GetErrors();
                            if (lastOpResultado.HasWarnings())
                            {
                                data = data + lastOpResultado.GetWarnings();
                            }
                            DisplayMessagesHelper.ShowMessageBoxError(Labels.Error, data);
                        }
                    }
                }
            }
        }

    }
}
