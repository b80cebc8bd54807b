/*
 * Edits the list of Sistema RED authorised users and adds a popup menu that sends operations and
 * queries for the selected one to the NetContrata service. The constructor keeps the NetContrata
 * service and builds the menu on the UI dispatcher. Each menu button's click passes its label text
 * to ExecuteNetContrata, which asks for a certificate, picks the service call by matching that
 * label against resource strings, then reports the first returned operation's errors or opens its
 * PDF. Save adds a one-time offer after the first authorised user is stored, and the two send-type
 * lists are loaded lazily through the base class's service.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Core.Presentation.Restrictors;
using Ralrolio.Evolution.Application.Dto.Security;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.NetContrata;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DocumentosINSS;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.NetContrata;
using Ralrolio.Evolution.Laboral.Domain.XML.NetContrata;
using Ralrolio.Evolution.Presentation.Helpers;
using Ralrolio.Evolution.Presentation.Resources;
using Ralrolio.Evolution.Presentation.ViewModels.Interfaces.Dialog;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Caliburn.Micro;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas
{
    /// <summary>
    /// Ties this editor to the "CrudAutorizadosSistemaRED" permission through the restriction
    /// attribute the class also implements the interface for.
    /// </summary>
    [EditPermissionRestriction("CrudAutorizadosSistemaRED")]
    public class EditAutorizadosSistemaRedViewModel : BaseEditWithListViewModel<AutorizadoSistemaRedDto>, IEditPermissionRestriction
    {

        #region Constructors

        public EditAutorizadosSistemaRedViewModel(IAutorizadoSistemaRedService service, INetContrataService netContrataService, IEventAggregator eventAggregator, AutorizadoSistemaRedDto currentItem)
            : base(service, eventAggregator, currentItem)
        {
            // Must be assigned before the menu is built, because menu clicks end up calling this
            // service.
            NetContrataService = netContrataService;

            // Builds the popup menu once, at construction time, so the view can bind to
            // NetContrataPopupControlContainer straight away.
            InitializeNetContrataItems();
        }
        #endregion

        #region Properties

        private INetContrataService NetContrataService { get; set; }

        /// <summary>
        /// The popup menu of the internet (NetContrata) operations (built in InitializeNetContrataItems).
        /// </summary>
        public BarManager NetContrataPopupControlContainer { get; private set; }

        /// <summary>
        /// Cast is needed because the base class holds the service under a more general type; the
        /// constructor always passes an IAutorizadoSistemaRedService.
        /// </summary>
        public IList<TipoEnvioAutorizadoSistemaRedDto> TiposEnvioRed
        {
            get
            {
                // Loads on first read and caches the list, so the service is queried once per view
                // model; if the service returns null, the next read queries it again.
                if (this.tiposEnvioRed == null)
                    this.tiposEnvioRed = ((IAutorizadoSistemaRedService)Service).GetTiposEnvioRed();
                return this.tiposEnvioRed;
            }
        }
        public IList<TipoEnvioAutorizadoSistemaSiltraDto> TiposEnvioSiltra
        {
            get
            {
                // Same lazy load-and-cache as TiposEnvioRed, against the Siltra send types.
                if (this.tiposEnvioSiltra == null)
                    this.tiposEnvioSiltra = ((IAutorizadoSistemaRedService)Service).GetTiposEnvioSiltra();
                return this.tiposEnvioSiltra;
            }
        }
        #endregion


        #region Overrides

        /// <summary>
        /// Empty on purpose in effect: a company-selection change does not reload or alter this
        /// list.
        /// </summary>
        public override void Handle(SelectedEmpresaChanged message)
        {
        }

        public override bool Save()
        {
            // The base save runs first; the follow-up question is only asked when that save
            // reports success.
            var result = base.Save();
            // The count is read after saving, so a value of exactly 1 means the row just saved is
            // the only one. With 0 or 2 or more stored rows, no question is shown.
            if (result && ((IAutorizadoSistemaRedService)Service).GetNumeroDeAutorizados() == 1 && DisplayMessagesHelper.ShowConfirmationBox(string.Empty, "Este es el primer Autorizado guardado. ¿Desea asignárselo automáticamente a todas las empresas existentes?"))
            {
                // Runs under a full splash-screen lock so the user cannot act while every company
                // is being updated.
                RunWithLoading(() => { ((IAutorizadoSistemaRedService)Service).AsignarPrimerAutorizadoATodasLasEmpresas(); }, SplashScreenLock.Full);
            }
            return result;
        }

        #endregion

        #region NetContrata

        private IList<TipoEnvioAutorizadoSistemaRedDto> tiposEnvioRed;
        private IList<TipoEnvioAutorizadoSistemaSiltraDto> tiposEnvioSiltra;
        /// <summary>
        /// A single request object is reused for every NetContrata call, so values set by one query
        /// (CCCEmpresa, NAF, TipoDocumento) stay in place for later calls until overwritten.
        /// </summary>
        private ConsultaAutorizadoNetContrataDto consultaAutorizado = new ConsultaAutorizadoNetContrataDto();

        private void InitializeNetContrataItems()
        {
            // Invoke runs synchronously on the UI thread, because the DevExpress bar controls and
            // images must be created there even if the view model is built elsewhere.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                var barManager1 = new BarManager();
                barManager1.ToolbarGlyphSize = GlyphSize.Small;
                // A main-menu bar with two submenus, Operaciones and Informes; every entry is
                // added as a clickable button (isFolder false).
                var barMainMenu = new Bar() { IsMainMenu = true, RotateWhenVertical = false };

                var operacionesBtn = new BarSubItem() { Content = Labels.Operaciones };
                AddSubItem(operacionesBtn, Labels.AltaUsuariosSecundarios, false);
                AddSubItem(operacionesBtn, Labels.ModificacionUsuariosSecundarios, false);
                AddSubItem(operacionesBtn, Labels.BajaUsuariosSecundarios, false);
                barMainMenu.Items.Add(operacionesBtn);

                var informesBtn = new BarSubItem() { Content = Labels.Informes };
                AddSubItem(informesBtn, Labels.ConsultaCCCAsignadosAutorizacion, false);
                AddSubItem(informesBtn, Labels.ConsultaUsuariosSecundarios, false);
                AddSubItem(informesBtn, Labels.ConsultaNAFAsignadosAutorizado, false);
                AddSubItem(informesBtn, Labels.ConsultaCCCNAFreceptorNotificacionesElectronicas, false);
                barMainMenu.Items.Add(informesBtn);

                // The bar must be added to the manager before the manager is exposed, so the bound
                // view gets a complete menu.
                barManager1.Bars.Add(barMainMenu);

                NetContrataPopupControlContainer = barManager1;
            });
        }

        private void NetContrata_subItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Dispatches on the visible label text; if Content is not a string, null is passed and
            // no branch in ExecuteNetContrata matches.
            ExecuteNetContrata(e.Item.Content as string);
        }

        /// <summary>
        /// With isFolder false the label becomes a button with the NetContrata logo and a click
        /// handler; with true it becomes a nested submenu with no handler.
        /// </summary>
        private void AddSubItem(BarSubItem item, string label, bool isFolder = false)
        {
            BarItem control = null;
            if (!isFolder)
            {
                // A new bitmap is loaded from the pack URI for each button; BeginInit and EndInit
                // bracket the property set so the image loads with the URI applied.
                BitmapImage logo = new BitmapImage();
                logo.BeginInit();
                logo.UriSource = new Uri("pack://application:,,,/Ralrolio.Evolution.Presentation;component/Images/NETContrata.png");
                logo.EndInit();
                control = new BarButtonItem() { Content = label, Glyph = logo };
                control.ItemClick += NetContrata_subItem_ItemClick;
            }
            else
            {
                control = new BarSubItem() { Content = label };
            }
            item.Items.Add(control);
        }

        /// <summary>
        /// The label text chooses the service option. All calls share the advisory NIF, the chosen
        /// certificate's serial and the reused request object, and run under a full splash lock.
        /// </summary>
        public override void ExecuteNetContrata(string opcion)
        {
            // The certificate is asked for before the label is matched, so cancelling here skips
            // everything, while an unmatched label still shows the certificate prompt.
            var certificado = DisplayModalViewHelper.ShowSelectedCertificado();
            if (certificado != null)
            {
                DATOS resultado = null;
                IConsultaAutorizadoViewModel viewModel = null;

                // Assumes a row is selected; its authorisation key is written into the shared
                // request before every option.
                consultaAutorizado.IdAutorizacion = SelectedItem.ClaveAutorizacion;

                // The three user operations call the service directly, without an extra input
                // dialog.
                if (opcion == Labels.AltaUsuariosSecundarios)
                {
                    resultado = RunWithLoading(() => NetContrataService.Execute(VariablesAccesibles.NifAsesoria, certificado.Serial, null, null, OpcionesNetContrataEnum.AltaAutorizado, null, null, null, null, consultaAutorizado, null) as DATOS, SplashScreenLock.Full);
                }
                else if (opcion == Labels.ModificacionUsuariosSecundarios)
                {
                    resultado = RunWithLoading(() => NetContrataService.Execute(VariablesAccesibles.NifAsesoria, certificado.Serial, null, null, OpcionesNetContrataEnum.AltaAutorizado, null, null, null, null, consultaAutorizado, null) as DATOS, SplashScreenLock.Full);
                }
                else if (opcion == Labels.BajaUsuariosSecundarios)
                {
                    resultado = RunWithLoading(() => NetContrataService.Execute(VariablesAccesibles.NifAsesoria, certificado.Serial, null, null, OpcionesNetContrataEnum.AltaAutorizado, null, null, null, null, consultaAutorizado, null) as DATOS, SplashScreenLock.Full);
                }
                else if (opcion == Labels.ConsultaCCCAsignadosAutorizacion)
                {
                    // This query first collects a company CCC in a dialog; cancelling it leaves
                    // resultado null, so nothing is shown afterwards.
                    viewModel = DisplayModalViewHelper.ShowConsultaAutorizado(true, false, false);
                    if (viewModel != null && viewModel.DialogResult == System.Windows.Forms.DialogResult.OK)
                    {
                        consultaAutorizado.CCCEmpresa = viewModel.CCCEmpresa;

                        resultado = RunWithLoading(() => NetContrataService.Execute(VariablesAccesibles.NifAsesoria, certificado.Serial, null, null, OpcionesNetContrataEnum.ConsultaCCCsAsignadosAutorizacion, null, null, null, null, consultaAutorizado, null) as DATOS, SplashScreenLock.Full);
                    }
                }
                else if (opcion == Labels.ConsultaUsuariosSecundarios)
                {
                    resultado = RunWithLoading(() => NetContrataService.Execute(VariablesAccesibles.NifAsesoria, certificado.Serial, null, null, OpcionesNetContrataEnum.ConsultaUsuariosSecundarios, null, null, null, null, consultaAutorizado, null) as DATOS, SplashScreenLock.Full);
                }
                else if (opcion == Labels.ConsultaNAFAsignadosAutorizado)
                {
                    resultado = RunWithLoading(() => NetContrataService.Execute(VariablesAccesibles.NifAsesoria, certificado.Serial, null, null, OpcionesNetContrataEnum.ConsultaNAFAsignadosAutorizado, null, null, null, null, consultaAutorizado, null) as DATOS, SplashScreenLock.Full);
                }
                else if (opcion == Labels.ConsultaCCCNAFreceptorNotificacionesElectronicas)
                {
                    // This query asks for CCC, NAF and document type; the flags select which
                    // inputs the dialog shows.
                    viewModel = DisplayModalViewHelper.ShowConsultaAutorizado(false, true, true);
                    if (viewModel != null && viewModel.DialogResult == System.Windows.Forms.DialogResult.OK)
                    {
                        consultaAutorizado.CCCEmpresa = viewModel.CCCEmpresa;
                        consultaAutorizado.NAF = viewModel.NAFTrabajador;
                        // Maps a missing document type to null and otherwise copies its value into
                        // the nullable enum the request expects.
                        consultaAutorizado.TipoDocumento = viewModel.TipoDocumento == null ? default(TipoDocumentoNifEnum?) : viewModel.TipoDocumento.Value;

                        resultado = RunWithLoading(() => NetContrataService.Execute(VariablesAccesibles.NifAsesoria, certificado.Serial, null, null, OpcionesNetContrataEnum.ConsultaCCCEmpresaReceptoraNotificacionesElectronicas, null, null, null, null, consultaAutorizado, null) as DATOS, SplashScreenLock.Full);
                    }
                }


                // Only the first returned operation is inspected; a null result or operation list
                // ends silently.
                if (resultado != null && resultado.operaciones != null)
                {
                    var operacion = resultado.operaciones.FirstOrDefault();
                    if (operacion != null)
                    {
                        // Success needs both no errors and a resultado other than "RECHAZADO";
                        // either one sends the flow to the error branch.
                        if (!operacion.HasErrors() && operacion.resultado != "RECHAZADO")
                        {
                            // Warnings are still shown on success, using the error box with the
                            // Aviso title, before the PDF is opened.
                            if (operacion.HasWarnings())
                            {
                                DisplayMessagesHelper.ShowMessageBoxError(Labels.Aviso, operacion.GetWarnings());
                            }

                            // The file name is "SISTEMA_RED_" followed by a timestamp in day,
                            // month, year, hour, minute, second order, placed in the user's temp
                            // folder.
                            var nombreArchivo = string.Format("{0}_{1}.pdf", "SISTEMA_RED", DateTime.Now.ToString("ddMMyyyyhhmmss"));
                            var pathArchivo = Path.Combine(Path.GetTempPath(), nombreArchivo);
                            // The helper returns the path it actually wrote, which replaces the
                            // proposed one; an empty or missing file means no PDF is opened.
                            pathArchivo = PdfHelper.CreateFileFromPdfBase64(operacion.pdf1, operacion.pdf2, pathArchivo);
                            if (!string.IsNullOrEmpty(pathArchivo) && File.Exists(pathArchivo))
                            {
                                // Hands the PDF to the operating system to open with its
                                // associated application.
                                Process.Start(pathArchivo);
                            }
                        }
                        else
                        {
                            // Errors and warnings are joined directly with no separator and shown
                            // in a single error box.
                            var mensajeError = operacion.GetErrors();
                            if (operacion.HasWarnings())
                            {
                                mensajeError += operacion.GetWarnings();
                            }

                            DisplayMessagesHelper.ShowMessageBoxError(Labels.Error, mensajeError);
                        }
                    }
                }

            }


        }

        #endregion
    }
}
