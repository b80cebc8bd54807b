/*
 * Helper methods for the employer editing screen. They open and feed the worker list screen and
 * ask for a payroll date range. They fill the data-assignment PDF form and validate cost-centre
 * codes and IBANs. They keep bank-account order and principal flags consistent, compute
 * continuous-training credits through the service, and number new grid rows. Shared state comes
 * from SelectedItem, SelectedCentro, SelectedCreditoFormacionContinua, SelectedVariacion and
 * Service, which is always cast to IEmpresaLaboralService. Each child collection follows one
 * pattern: an Inicializar method creates the collection if it is missing and runs the Init method
 * on existing items, and a CollectionChanged handler runs the same Init method on items added
 * later.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Core.Presentation.Restrictors;
using Ralrolio.Evolution.Application.Dto;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas.Modales;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores;
using Ralrolio.Evolution.Presentation.Helpers;
using Ralrolio.Evolution.Presentation.ViewModels.Empresas;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using iTextSharp.text.pdf;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Caliburn.Micro;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Nominas;
using Task = System.Threading.Tasks.Task;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas
{
    public partial class EditEmpresaLaboralViewModel : BaseEditEmpresaViewModel
        <EmpresaLaboralDto, EmpresaLaboralListDto>,
        IEditEmpresaLaboralViewModel, IHandle<ContextualMenuSelectedItemMessage>
    {
        #region Métodos auxilares

        #region Trabajador Centro

        /// <summary>
        /// Resolves the worker list screen by its type name as a docking screen, gives it the
        /// shared close action and activates it in the conductor. It then subscribes this view
        /// model to the event aggregator so it can receive ContextualMenuSelectedItemMessage. The
        /// subscription is repeated on every call.
        /// </summary>
        private IScreen OpenTrabajadoresCentro()
        {
            var vm = ContainerBootstrapper.Container.Resolve<DXDockingScreen>(typeof(ListTrabajadorViewModel).Name) as ListTrabajadorViewModel;
            vm.DisplayName = Labels.ListTrabajadorViewModel;
            vm.SetCloseAction(CloseAction);
            Conductor.ActivateItem(vm);
            EventAggregator.Subscribe(this);
            return vm;
        }

        /// <summary>
        /// Throws a translated InvalidOperationException when no screen is given. Otherwise it
        /// activates the screen first.
        /// </summary>
        private void ChangeTrabajadoresCentro(ListTrabajadorViewModel pantalla, EmpresaSelectableDto miEmpresa, CentroListDto miCentro)
        {
            if (pantalla == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory
                    .TranslateLabel("ViewModelNoCorrecto"));
            }
            Conductor.ActivateItem(pantalla);
            // The new company and centre are pushed only when the selected worker has no pending
            // changes in its aggregates, so unsaved edits on that screen are not replaced.
            if (pantalla.SelectedItem != null && pantalla.SelectedItem.HasChangesWithAggregates) return;
            pantalla.SetEmpresaAndCentro(miEmpresa, miCentro);
        }

        #endregion

        #region Nominas

        /// <summary>
        /// Shows a modal dialog for the payroll calculation dates and returns the dialog view model
        /// carrying the chosen values, or null when the user cancels.
        /// </summary>
        private ISelectDateRangeViewModel SelectNominaDateRange()
        {
            var vm = ContainerBootstrapper.Container.Resolve<ISelectDateRangeViewModel>();
            var now = DateTime.UtcNow;
            vm.DisplayName = ResourceProviderFactory.TranslateDialogLabel("FechasCalculoNomina");
            // Presets the period to the first day of the current UTC month. For example, a UTC
            // time of 17 March 2024 gives 1 March 2024.
            vm.Periodo = new DateTime(now.Year, now.Month, 1);
            bool? result = WindowManager.ShowDialog(vm);
            // A null result (window closed) and a false result are both treated as a cancel.
            if (!result.HasValue || !result.Value)
            {
                return null;
            }
            return vm;
        }

        #endregion

        #endregion

        #region Cesion de datos

        private void CesionDeDatos()
        {
            // Generates the PDF and opens it with Process.Start, so the file is shown by whatever
            // program is associated with PDF files.
            Process.Start(GetCesionDatos(SelectedItem));
        }

        /// <summary>
        /// Copies the embedded template to a temporary file and stamps its form fields into a new
        /// timestamped temporary file. It returns the path of that output file. empresaLaboral and
        /// its Empresa must be non-null.
        /// </summary>
        public string GetCesionDatos(EmpresaLaboralDto empresaLaboral)
        {
            string template = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "CesionDatos.pdf");
            string pdfPathOut = PdfHelper.GetTempFilePath("CesionDatos" + System.DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");

            string NombreCompletoRepresentante = string.Empty;
            string Documento = string.Empty;
            string RepresentanteCargo = string.Empty;
            // The representative is the first one marked FirmaIrpf. If none is marked, the first
            // representative in the list is used. When there is no selected centre, no list or an
            // empty list, the three representative fields are left as empty strings.
            if (empresaLaboral.SelectedCentro != null && empresaLaboral.SelectedCentro.Representantes != null)
            {
                // obtener el representante
                var representante = empresaLaboral.SelectedCentro.Representantes.Where(x => x.FirmaIrpf).FirstOrDefault();
                if (representante == null)
                {
                    representante = empresaLaboral.SelectedCentro.Representantes.FirstOrDefault();
                }
                if (representante != null)
                {
                    NombreCompletoRepresentante = representante.NombreCompleto;
                    Documento = representante.NifCif;
                    RepresentanteCargo = representante.Cargo;
                }
            }

            // A static iTextSharp switch that lets PdfReader open documents whose owner password
            // restricts editing. Being static, it stays set for every reader created later in the
            // process.
            PdfReader.AllowOpenWithFullPermissions = true;

            // Disposing the stamper at the end of the block writes and closes the output stream,
            // so the file is complete only after the using block. That is why the path is returned
            // afterwards.
            using (PdfStamper stamper = new PdfStamper(new PdfReader(template), new FileStream(pdfPathOut, FileMode.Create)))
            {
                AcroFields fields = stamper.AcroFields;
                fields.SetField("Dia_Fecha", System.DateTime.Now.ToString("dd"));
                // The month is written as a full name in the current culture, for example "marzo"
                // under a Spanish culture.
                fields.SetField("Mes_Fecha", System.DateTime.Now.ToString("MMMM"));
                fields.SetField("Ano_Fecha", System.DateTime.Now.ToString("yyyy"));
                fields.SetField("Nombre_Cliente", empresaLaboral.Empresa.GetRazonSocialPersonaJuridica());
                fields.SetField("Representante_Cliente", NombreCompletoRepresentante.Safe());
                fields.SetField("DNI_Representante", Documento.Safe());
                fields.SetField("Cargo_Representante", RepresentanteCargo.Safe());
                // Each address field falls back to an empty string when the company has no fiscal
                // address.
                fields.SetField("Domi_Empresa", empresaLaboral.Empresa.DomicilioFiscal != null ? empresaLaboral.Empresa.DomicilioFiscal.NombreVia.Safe() : string.Empty);
                fields.SetField("Casa_Empresa", empresaLaboral.Empresa.DomicilioFiscal != null ? empresaLaboral.Empresa.DomicilioFiscal.Numero.Safe() : string.Empty);
                fields.SetField("Pobla_Empresa", empresaLaboral.Empresa.DomicilioFiscal != null ? empresaLaboral.Empresa.DomicilioFiscal.PoblacionNombre.Safe() : string.Empty);
                fields.SetField("CIF_Empresa", empresaLaboral.Empresa.NifCif.Safe());

                // The signature image is placed in its field only when the company has a
                // signature.
                if (empresaLaboral.Empresa.Firma != null)
                {
                    PdfHelper.AddImage(stamper, fields, "Firma_af_image", empresaLaboral.Empresa.Firma.Data);
                }

                // Leaving flattening off keeps the filled fields editable in the resulting PDF.
                stamper.FormFlattening = false;
            }
            return pdfPathOut;
        }
        #endregion

        #region Centros de Coste

        /// <summary>
        /// Only Add actions are handled. Removals, replacements and resets do nothing. Each new
        /// item is cast with 'as', so an item of another type reaches InitCentroCoste as null.
        /// </summary>
        private void CentroCoste_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (var i in e.NewItems)
                {
                    InitCentroCoste(i as CentroCosteDto);
                }
            }
        }

        /// <summary>
        /// Creates an empty collection when it is missing, so later additions have somewhere to go.
        /// Then it initializes every cost centre already loaded. Nothing is done without a selected
        /// item.
        /// </summary>
        private void InicializarCentroCoste()
        {
            if (SelectedItem == null) return;
            if (SelectedItem.CentrosCoste == null)
            {
                SelectedItem.CentrosCoste = new ObservableCollection<CentroCosteDto>();
            }

            foreach (var centroCoste in SelectedItem.CentrosCoste)
            {
                InitCentroCoste(centroCoste);
            }
        }

        /// <summary>
        /// Marks the changed cost centre with a repeated-code error when any other item has the
        /// same Codigo, and clears that error otherwise. For example, with codes 10 and 20,
        /// changing a third item to 10 flags only that third item. Only the changed item's errors
        /// are updated.
        /// </summary>
        public void CentroCosteCodigoChanged(Object changed)
        {
            var centroCoste = (CentroCosteDto)changed;

            if (SelectedItem.CentrosCoste != null && centroCoste != null)
            {
                if (SelectedItem.CentrosCoste.Where(x => x != centroCoste).Any(y => y.Codigo == centroCoste.Codigo))
                {
                    centroCoste.AddError(nameof(CentroCosteDto.Codigo), Labels.CentroCosteCodigoRepetido);
                }
                else
                {
                    centroCoste.RemoveErrors(nameof(CentroCosteDto.Codigo));
                }

            }
        }

        #endregion

        #region Cuentas Bancarias
        /// <summary>
        /// Upper-cases the value before checking it, so lower-case IBANs are judged the same way. A
        /// null value leaves IsValid and ErrorContent as the editor set them.
        /// </summary>
        public void ValidateIBAN(ValidationEventArgs e)
        {
            if (e.Value != null)
            {
                e.IsValid = Ralrolio.Core.Infraestructure.Validation.DataAnnotations.IBANIsValidAttribute.IsValidIban(e.Value.ToString().ToUpper());
                if (!e.IsValid)
                {
                    e.ErrorContent = Labels.IBANNoValido;
                }
            }
        }
        /// <summary>
        /// Passes the centre's account with Orden 0, or null if there is none, to InicializarOrden
        /// with false. SelectedCentro.CuentasBanco must exist.
        /// </summary>
        public void NewCuentaBanco(InitNewRowEventArgs args)
        {
            var cuentaPrincipalActual = (SelectedCentro.CuentasBanco.Where(cb => cb.Orden == 0)).FirstOrDefault();

            InicializarOrden(cuentaPrincipalActual, false);
        }

        /// <summary>
        /// Re-runs InicializarOrden with true for an account whose type has just changed.
        /// </summary>
        public void TipoCuentaChanged(Object changed)
        {
            var cuenta = (CuentaBancoDto)changed;
            InicializarOrden(cuenta, true);
        }

        /// <summary>
        /// Fills in an account number only when both CodigoCuenta and IBAN are empty. It copies
        /// them from the first other account with the same type, bank Id, office code and control
        /// digit. Nothing is copied when either account has no bank.
        /// </summary>
        public void RellenarCuentaBanco(Object changed)
        {
            var cuenta = (CuentaBancoDto)changed;
            if (cuenta != null && SelectedCentro.CuentasBanco != null)
            {
                if (string.IsNullOrEmpty(cuenta.CodigoCuenta) && string.IsNullOrEmpty(cuenta.IBAN))
                {
                    var cuentaComun = SelectedCentro.CuentasBanco.
                        FirstOrDefault(x => x != cuenta &&
                        x.TipoCuenta == cuenta.TipoCuenta &&
                        x.Banco != null && cuenta.Banco != null &&
                            x.Banco.Id == cuenta.Banco.Id &&
                            x.CodigoOficina == cuenta.CodigoOficina &&
                            x.DigitoControl == cuenta.DigitoControl);
                    if (cuentaComun != null)
                    {
                        cuenta.CodigoCuenta = cuentaComun.CodigoCuenta;
                        cuenta.IBAN = cuentaComun.IBAN;
                    }
                }
            }
        }

        /// <summary>
        /// Clearing Principal does nothing. Setting it on an account of type Todas clears Principal
        /// on every other account, matched by Id. For any other type, it clears only the first
        /// other principal account of the same type.
        /// </summary>
        public void CuentaPrincipalChanged(Object changed)
        {
            var cuenta = (CuentaBancoDto)changed;
            if (cuenta.Principal)
            {
                if (cuenta.TipoCuenta == Evolution.Domain.Entities.Bancos.TipoCuentaBanco.Todas)
                {
                    foreach (var item in SelectedCentro.CuentasBanco.Where(cb => cb.Id != cuenta.Id).ToList())
                    {
                        item.Principal = false;
                    }
                }
                else
                {
                    var cuentaPrincipal = SelectedCentro.CuentasBanco.Where(cb => cb.Id != cuenta.Id && cb.TipoCuenta == cuenta.TipoCuenta && cb.Principal).FirstOrDefault();
                    if (cuentaPrincipal != null)
                    {
                        cuentaPrincipal.Principal = false;
                    }
                }

            }
        }
        #endregion

        #region Creditos Formacion Continua

        /// <summary>
        /// Same Add-only pattern as the cost centres, applied to training credits.
        /// </summary>
        private void CreditosFormacionContinua_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (var i in e.NewItems)
                {
                    InitCreditoFormacionContinua(i as CreditoFormacionContinuaDto);
                }
            }
        }

        /// <summary>
        /// Works on the selected centre rather than the selected company, and does nothing without
        /// one.
        /// </summary>
        private void InicializarCreditosFormacionContinua()
        {
            if(SelectedCentro == null) return;
            if (SelectedCentro.CreditosFormacionContinua == null)
            {
                SelectedCentro.CreditosFormacionContinua = new ObservableCollection<CreditoFormacionContinuaDto>();
            }

            foreach (var creditosFormacionContinua in SelectedCentro.CreditosFormacionContinua)
            {
                InitCreditoFormacionContinua(creditosFormacionContinua);
            }
        }

        /// <summary>
        /// Asks the service to compute the selected year's training credit and copies its six
        /// figures into the selected row. It runs only when the year has four digits, so 2024 is
        /// computed while a partly typed 202 is skipped.
        /// </summary>
        public void CalcularCreditoFormacionContinua()
        {
            if (SelectedCreditoFormacionContinua != null)
            {
                if (SelectedCreditoFormacionContinua.Anyo.ToString().Length == 4)
                {
                        var creditoFormacionContinua = ((IEmpresaLaboralService)Service).CalcularCreditoFormacionContinua(
                        SelectedItem,
                        SelectedCentro,
                        SelectedCreditoFormacionContinua);

                        SelectedCreditoFormacionContinua.SetCreditoFormacionContinua(
                            creditoFormacionContinua.CuotaFormacionAnyoAnterior,
                            creditoFormacionContinua.PlantillaMedia,
                            creditoFormacionContinua.EmpleadosNuevosCentros,
                            creditoFormacionContinua.Credito,
                            creditoFormacionContinua.CreditoAdicional,
                            creditoFormacionContinua.CreditoPendiente);
                }
            }
        }

        /// <summary>
        /// Checks that the object passed in is a credit with a four-digit year, but the calculation
        /// itself always runs on SelectedCreditoFormacionContinua.
        /// </summary>
        private void CalcularCreditoFormacionContinua(object obj)
        {
            if (obj != null & obj is CreditoFormacionContinuaDto)
            {
                if ((obj as CreditoFormacionContinuaDto).Anyo.ToString().Length == 4)
                {
                    CalcularCreditoFormacionContinua();
                }
            }
        }

        /// <summary>
        /// Recomputes only the pending credit of the selected row through the service. The argument
        /// is not read.
        /// </summary>
        private void ActualizarCreditoFormacionContinua(object obj)
        {
            if (SelectedCreditoFormacionContinua != null)
            {
                SelectedCreditoFormacionContinua.CreditoPendiente = ((IEmpresaLaboralService)Service).GetCreditoPendiente(
                    SelectedItem,
                    SelectedCentro,
                    SelectedCreditoFormacionContinua);
            }
        }

        /// <summary>
        /// Finds the first credit of the selected centre whose Anyo equals the selected variation's
        /// year and refreshes its pending credit. Nothing happens when no credit has that year.
        /// </summary>
        private void ActualizarCreditoPendiente()
        {
            if (SelectedVariacion != null)
            {
                var creditoFormacionContinua =
                    SelectedCentro.CreditosFormacionContinua.Where(c=>c.Anyo == SelectedVariacion.Anyo).FirstOrDefault();
                if(creditoFormacionContinua != null)
                    creditoFormacionContinua.CreditoPendiente = ((IEmpresaLaboralService)Service).GetCreditoPendiente(
                        SelectedItem,SelectedCentro, creditoFormacionContinua);
            }
        }

        /// <summary>
        /// Opens the trainee-worker dialog for the selected variation, resolving the window manager
        /// first if it is not set. After the dialog closes, whatever its result, the matching
        /// year's pending credit is recalculated.
        /// </summary>
        public void EditTrabajadoresEnFormacion()
        {
            if(SelectedVariacion == null)
                return;
            var vm = new EditTrabajadoresEnFormacionViewModel(SelectedCentro, SelectedVariacion, (IEmpresaLaboralService)Service);
            if (WindowManager == null)
            {
                WindowManager = ContainerBootstrapper.Resolve<Caliburn.Micro.IWindowManager>();
            }

            WindowManager.ShowDialog(vm);
            ActualizarCreditoPendiente();
        }

        #region VariacionSelectedCentro

        /// <summary>
        /// Any change to the variations, not only additions, refreshes the pending credit.
        /// </summary>
        private void Variaciones_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            ActualizarCreditoPendiente();
        }
        #endregion

        #endregion

        #region Cuentas Cotización
        /// <summary>
        /// método para inicializar los datos de la nueva cuenta de cotizacion añadida
        /// </summary>
        /// <param name="args"></param>
        public void NewCuentaCotizacion(InitNewRowEventArgs args)
        {
            // Si no es clonada le damos los datos por defecto
            if (!(((TableView)args.Source).NewItemRowData.Row is CuentaCotizacionDto))
            {
                ((IEmpresaLaboralService)Service).NewCuentaCotizacion();
            }
            // Runs the shared new-row setup and marks the event handled.
            base.NewItem(args);
            args.Handled = true;
        }

        #endregion

        #region ContratoCentro
        /// <summary>
        /// New centre contracts get only the shared new-row setup.
        /// </summary>
        public void NewContratoCentro(InitNewRowEventArgs args)
        {
            base.NewItem(args);
            args.Handled = true;
        }

        #region ClausulaContrato

        /// <summary>
        /// Gives the grid's selected clause the next order number after the highest one in the
        /// grid's source. For example, existing orders 1, 2 and 5 give 6. This expects ItemsSource
        /// to be an ObservableCollection&lt;ClausulaContratoCentroDto&gt; and the selected item to
        /// be a clause.
        /// </summary>
        public void NewClausulaContrato(InitNewRowEventArgs args)
        {
            var maxOrden = ((((args.Source as TableView).Parent as GridControl).ItemsSource as ObservableCollection<ClausulaContratoCentroDto>).ToList()).Select(x => x.NumeroOrden).Max();
            ((((args.Source as TableView).Parent as GridControl).SelectedItem) as ClausulaContratoCentroDto).NumeroOrden = maxOrden + 1;
            base.NewItem(args);
            args.Handled = true;
        }

        /// <summary>
        /// Does not change the validation result. It only makes bindings re-read ClausulasMaestras
        /// after each row is validated.
        /// </summary>
        public void TableView_ValidateRow(GridRowValidationEventArgs e)
        {
            NotifyOfPropertyChange(()=> ClausulasMaestras);
        }

        #endregion
        #endregion

        #region Incidencias
        /// <summary>
        /// Each read builds a new dictionary of translated names for the enum values.
        /// </summary>
        public Dictionary<TipoSituacionPeriodoEnum, string> TiposIncidenciasIt => Ralrolio.Core.Infraestructure.Utils.EnumExtensions.GetTranslatedValues<TipoSituacionPeriodoEnum>();
        public Dictionary<TipoDiaYHoraEnum, string> TiposIncidenciasDiaHora => Ralrolio.Core.Infraestructure.Utils.EnumExtensions.GetTranslatedValues<TipoDiaYHoraEnum>();

        /// <summary>
        /// Raises change notifications for both incidence dictionaries, so bound editors fetch
        /// freshly translated lists.
        /// </summary>
        public void FilterIncidencias()
        {
            NotifyOfPropertyChange(() => TiposIncidenciasIt);
            NotifyOfPropertyChange(() => TiposIncidenciasDiaHora);
        }
        #endregion

        #region Departamentos

        /// <summary>
        /// Same Add-only pattern as the cost centres, applied to departments.
        /// </summary>
        private void Departamentos_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (var i in e.NewItems)
                {
                    InitDepartamento(i as DepartamentoDto);
                }
            }
        }

        /// <summary>
        /// Creates the selected centre's department collection if it is missing, then initializes
        /// each existing department.
        /// </summary>
        private void InicializarDepartamentos()
        {
            if (SelectedCentro == null) return;
            if (SelectedCentro.Departamentos == null)
            {
                SelectedCentro.Departamentos = new ObservableCollection<DepartamentoDto>();
            }

            foreach (var departamento in SelectedCentro.Departamentos)
            {
                InitDepartamento(departamento);
            }
        }

        #endregion
    }
}
