/*
 * Drives the annual 345 return screen, where TDto picks the file extension and the filing page.
 * The screen edits one model that is passed as both the declared and the calculated return, and
 * the Modelo setter keeps it equal to Declarado. Both transfer methods fetch a fresh calculation
 * from the declaration service. One merges identity and per-person data into the edited records,
 * the other replaces the model outright, and both then save. Print and export write the return
 * under the year's folder. The records grid can also go to Excel or PDF, and filing is blocked for
 * the current year unless the user is a super-admin.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.BaseViewModel;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.AsesorDesk;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Irpf;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Irpf;
using Caliburn.Micro;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.XtraPrinting;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using AsesorDeskHelper = Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers.AsesorDeskHelper;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Irpf
{
    public class Modelo345ViewModel<TDto> : BaseModeloViewModel<TDto>, IModelo345ViewModel where TDto : Modelo345Dto, new()
    {
        #region Properties
        private readonly PropertyChangedViewModel propertyChangedViewModel = new PropertyChangedViewModel();
        public EmpresaSelectableDto SelectedEmpresa { get; set; }

        private TDto modelo;
        public TDto Modelo
        {
            get { return modelo; }
            set
            {
                // A null value is ignored, so the previous model and Declarado stay in place. The
                // change is announced before InitializeModelo runs on the new model.
                if (value != null)
                {
                    // The model shown is the declared return the screen saves and files.
                    modelo = Declarado = value;
                    NotifyOfPropertyChange("Modelo");
                    InitializeModelo();
                }
            }
        }

        private RegistroModeloDto selectedRegistro;
        public RegistroModeloDto SelectedRegistro
        {
            get { return selectedRegistro; }
            set
            {
                // Notifies only when the reference changes, so selecting the same record again
                // raises nothing.
                if (value != this.selectedRegistro)
                {
                    this.selectedRegistro = value;
                    NotifyOfPropertyChange("SelectedRegistro");
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The same model is passed to the base class as both declared and calculated, and the
        /// period is fixed to "Anual".
        /// </summary>
        public Modelo345ViewModel(TDto modelo, IDeclaracionService declaracionService, IAsesorDeskService asesorDeskService, IEventAggregator eventAggregator, EmpresaSelectableDto selectedEmpresa, int ejercicio)
            : base(declaracionService, asesorDeskService, modelo, modelo, eventAggregator, ejercicio, "Anual")
        {
            Initialize(modelo, declaracionService, asesorDeskService, selectedEmpresa, ejercicio);
        }
        #endregion

        #region Métodos
        /// <summary>
        /// Runs after the base constructor. It assigns the model through the Modelo setter, which
        /// triggers InitializeModelo, and then sets the services, company and year on this
        /// instance.
        /// </summary>
        private void Initialize(TDto modelo, IDeclaracionService declaracionService, IAsesorDeskService asesorDeskService, EmpresaSelectableDto selectedEmpresa, int ejercicio)
        {
            this.Modelo = modelo;
            this.DeclaracionService = declaracionService;
            this.AsesorDeskService = asesorDeskService;
            this.SelectedEmpresa = selectedEmpresa;
            this.Ejercicio = ejercicio;
        }
        public override string GetDisplayName(DeclaracionDto modeloDeclarado, int ejercicio, string periodo)
        {
            // Unlike the 216 caption, the period is left out. The caption is the name followed by
            // the year label and the year.
            return string.Format("{0}, {1} {2}", modeloDeclarado.Apellidos + " " + modeloDeclarado.Nombre, Resources.Labels.Ejercicio, ejercicio);
        }
        public override string GetDirectory()
        {
            // Resolves to Root\AEAT\345\<year>. ExportPdf builds the same folder on its own.
            return Path.Combine(Root, @"AEAT\345" + @"\", Ejercicio.ToString());
        }
        public override string GetNombreFichero()
        {
            // Each check compares the exact type, so a subclass of a regional DTO falls through to
            // the plain ".345" name. For example, a Vizcaya model yields
            // <NIF>_-0A_<year>.345Vizcaya. Álava is the one variant that ends in ".txt".
            if (typeof(TDto) == typeof(Modelo345NavarraDto)) return Path.Combine(Declarado.NifCif + "_-0A_" + Declarado.Ejercicio.ToString() + ".345Navarra");
            if (typeof(TDto) == typeof(Modelo345GuipuzcoaDto)) return Path.Combine(Declarado.NifCif + "_-0A_" + Declarado.Ejercicio.ToString() + ".345Guipuzcoa");
            if (typeof(TDto) == typeof(Modelo345VizcayaDto)) return Path.Combine(Declarado.NifCif + "_-0A_" + Declarado.Ejercicio.ToString() + ".345Vizcaya");
            if (typeof(TDto) == typeof(Modelo345AlavaDto)) return Path.Combine(Declarado.NifCif + "_-0A_" + Declarado.Ejercicio.ToString() + "_345Alava.txt");
            return Path.Combine(Declarado.NifCif + "_-0A_" + Declarado.Ejercicio.ToString() + ".345");
        }

        public void ExportExcel(TableView table)
        {
            // The grid is reached through the open view. If the view is not a DXWindow hosting a
            // Modelo345View, or the grid view is missing, nothing is exported.
            var window = GetView() as DXWindow;
            if (window == null)
                return;
            var listado345View = window.Content as Modelo345View;
            if (listado345View == null)
                return;

            if (listado345View.tvListado345 != null)
            {
                // Columns are best-fitted before the export so widths follow the content. The
                // sheet is written to memory and handed to ExcelManager.OpenExcel with a suggested
                // name.
                var stream = new MemoryStream();
                var options = new XlsExportOptions(TextExportMode.Text, false);
                listado345View.tvListado345.BestFitColumns();
                listado345View.tvListado345.ExportToXls(stream, options);
                // The name is "<NIF>_345_Listado.xls" and carries no folder.
                var fileName = Path.Combine(string.Concat(Modelo.NifCif, "_345_Listado.xls"));
                ExcelManager.OpenExcel(stream, fileName);
            }
        }

        public void ExportPdf(TableView table)
        {
            string path = string.Empty;
            string filePath = string.Empty;
            try
            {
                // Unlike the Excel export, the PDF is saved under the year's folder, which is
                // created when missing. A failure here is shown in a message box and ends the
                // export before any file is written.
                path = Path.Combine(Root, @"AEAT\345" + @"\", Ejercicio.ToString());
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);
            }
            catch (Exception ex)
            {
                Core.Presentation.Helpers.DisplayMessagesHelper.ShowMessageBox(string.Empty, ex.Message);
                return;
            }
            // The PDF path is "<folder>\<NIF>_345_Listado.pdf".
            filePath = Path.Combine(path, string.Concat(Modelo.NifCif, "_345_Listado.pdf"));

            var window = GetView() as DXWindow;
            if (window == null)
                return;

            var listado345 = window.Content as Modelo345View;
            if (listado345 == null)
                return;

            if (listado345.tvListado345 != null)
            {
                // PrintAllDetails is set so that detail rows are included in the PDF. The written
                // file is then opened with the default viewer.
                listado345.tvListado345.PrintAllDetails = DefaultBoolean.True;
                listado345.tvListado345.ExportToPdf(filePath);
                Process.Start(filePath);
            }
        }
        public override void RunImprimir()
        {
            string path = GetOrCreateDirectory();
            if (!string.IsNullOrEmpty(path))
            {
                // Prints from Modelo, which the setter keeps equal to Declarado.
                Process.Start(new DeclaracionHelper(DeclaracionService).ImprimirModelo345(Modelo, path));
            }
        }
        public override void RunExportData()
        {
            string path = GetOrCreateDirectory();
            if (!string.IsNullOrEmpty(path))
            {
                // Export generates the same file as printing before it uploads it.
                var file = new DeclaracionHelper(DeclaracionService).ImprimirModelo345(Modelo, path);
                var nombreDocumento = string.Format("{0} de {1} del ejercicio {2}", "Modelo 345", Declarado.GetNombreCompleto(), Declarado.Ejercicio);
                var asesorDeskHelper = new AsesorDeskHelper(AsesorDeskService);

                // The upload is dated 1 January of the fiscal year and tagged with the period
                // "Anual", matching the constructor.
                asesorDeskHelper.UpDocumentoLaboral(Declarado.NifCif, nombreDocumento, new DateTime(Declarado.Ejercicio, 1, 1), file, TipoDocumentoAsesorDeskEnum.ModeloIRPF, "Anual");
            }
        }

        #region Traspasar Datos
        public override void TraspasarDatosIdentificativos()
        {
            // Fetches a new calculation for the model's NIF and year, with false as the third
            // argument. Only the fields assigned below are taken from it.
            var declaracionCalculada = DeclaracionService.GetModelo345Calculado<TDto>(Modelo.NifCif, Modelo.Ejercicio, false);

            Modelo.NifCif = declaracionCalculada.NifCif;
            Modelo.NombreCompleto = declaracionCalculada.NombreCompleto;
            Modelo.TelefonoPersonaContacto = declaracionCalculada.TelefonoPersonaContacto;
            Modelo.NombrePersonaContacto = declaracionCalculada.NombrePersonaContacto;
            Modelo.NifCifRepresentante = declaracionCalculada.NifCifRepresentante;

            // A calculation without records leaves the edited records unchanged, but the model is
            // still saved below.
            if (declaracionCalculada.Registros != null)
            {
                foreach (var registro in declaracionCalculada.Registros)
                {
                    // Each calculated record first looks for edited records with the same NIF and
                    // Clave, and falls back to every edited record with that NIF. For example, a
                    // calculated (A, 1) with edited (A, 2) and (A, 3) and no (A, 1) overwrites
                    // both. A calculated NIF that is absent from the edited list adds nothing, and
                    // edited records that match no calculated record stay as they are.
                    var registroBorrador = Modelo.Registros.Where(x => x.NIF == registro.NIF && x.Clave == registro.Clave).ToList();
                    if (registroBorrador == null || registroBorrador.Count == 0)
                    {
                        registroBorrador = Modelo.Registros.Where(x => x.NIF == registro.NIF).ToList();
                    }
                    if (registroBorrador != null)
                    {
                        // Every matched item takes the calculated values field by field, including
                        // the NIF even though it already matches.
                        foreach (var item in registroBorrador)
                        {
                            item.NIF = registro.NIF;
                            item.NifRepresentante = registro.NifRepresentante;
                            item.FisicaJuridica = registro.FisicaJuridica;
                            item.NombreCompleto = registro.NombreCompleto;
                            item.CodigoTrabajador = registro.CodigoTrabajador;
                            item.Domicilio = registro.Domicilio;
                            item.ComplementoDomicilio = registro.ComplementoDomicilio;
                            item.Poblacion = registro.Poblacion;
                            item.Provincia = registro.Provincia;
                            item.CodigoPostal = registro.CodigoPostal;
                            item.CodigoPais = registro.CodigoPais;
                            item.NifPaisResidencia = registro.NifPaisResidencia;
                            item.FechaNacimiento = registro.FechaNacimiento;
                            item.CiudadNacimiento = registro.CiudadNacimiento;
                            item.CodigoPaisNacimiento = registro.CodigoPaisNacimiento;
                            item.PaisResidenciaFiscal = registro.PaisResidenciaFiscal;
                            item.CodigoProvincia = registro.CodigoProvincia;
                            item.AnyoNacimiento = registro.AnyoNacimiento;
                            item.SituacionFamiliar = registro.SituacionFamiliar;
                            item.NifConyuge = registro.NifConyuge;
                            item.Discapacidad = registro.Discapacidad;
                            item.MovilidadGeografica = registro.MovilidadGeografica;
                            item.PrestamoVivienda = registro.PrestamoVivienda;
                            item.CeutaOMelilla = registro.CeutaOMelilla;
                            item.DescendientesMenos3 = registro.DescendientesMenos3;
                            item.DescendientesMenos3PorEntero = registro.DescendientesMenos3PorEntero;
                            item.DescendientesMas3 = registro.DescendientesMas3;
                            item.DescendientesMas3PorEntero = registro.DescendientesMas3PorEntero;
                            item.DescendientesDisc33_65 = registro.DescendientesDisc33_65;
                            item.DescendientesDisc33_65Entero = registro.DescendientesDisc33_65Entero;
                            item.DescendientesDisc33_65MovRed = registro.DescendientesDisc33_65MovRed;
                            item.DescendientesDisc33_65MovRedEntero = registro.DescendientesDisc33_65MovRedEntero;
                            item.DescendientesDiscMas65 = registro.DescendientesDiscMas65;
                            item.DescendientesDiscMas65Entero = registro.DescendientesDiscMas65Entero;
                            item.TotalDescendientes = registro.TotalDescendientes;
                            item.AscendientesMenos75 = registro.AscendientesMenos75;
                            item.AscendientesMenos75Entero = registro.AscendientesMenos75Entero;
                            item.AscendientesMas75 = registro.AscendientesMas75;
                            item.AscendientesMas75Entero = registro.AscendientesMas75Entero;
                            item.AscendientesDisc33_65 = registro.AscendientesDisc33_65;
                            item.AscendientesDisc33_65Entero = registro.AscendientesDisc33_65Entero;
                            item.AscendientesDisc33_65MovRed = registro.AscendientesDisc33_65MovRed;
                            item.AscendientesDisc33_65MovRedEntero = registro.AscendientesDisc33_65MovRedEntero;
                            item.AscendientesDiscMas65 = registro.AscendientesDiscMas65;
                            item.AscendientesDiscMas65Entero = registro.AscendientesDiscMas65Entero;
                            item.ComputoHijo1 = registro.ComputoHijo1;
                            item.ComputoHijo2 = registro.ComputoHijo2;
                            item.ComputoHijo3 = registro.ComputoHijo3;
                            item.NifFondoPension = registro.NifFondoPension;
                            item.NifRegistroFondoPension = registro.NifRegistroFondoPension;
                            item.NifBeneficiarioPersonaDiscapacidad = registro.NifBeneficiarioPersonaDiscapacidad;
                            item.ReintegroExcesoAportaciones = registro.ReintegroExcesoAportaciones;
                            item.DenominacionPlan = registro.DenominacionPlan;
                            item.NumeroRegistroFondoPension = registro.NumeroRegistroFondoPension;
                            item.RendimientosNoSuperior60 = registro.RendimientosNoSuperior60;
                        }
                    }
                }
            }
            // Persists the merged model. TraspasarCalculos ends with the same call.
            SaveDeclacionEstadoCD();
        }

        public override void TraspasarCalculos()
        {
            // A stored declaration is deleted before the model is replaced by a new calculation.
            // The NIF and year are still read from the in-memory model, so this order works. After
            // the replacement, the Modelo setter re-initializes the screen.
            if (!Modelo.IsNew) this.DeclaracionService.Delete(Modelo.Id);
            Modelo = DeclaracionService.GetModelo345Calculado<TDto>(Modelo.NifCif, Modelo.Ejercicio, false);
            SaveDeclacionEstadoCD();
        }
        #endregion

        #region Validaciones
        /// <summary>
        /// Returning false stops generation of the filing file. When a model is loaded, a
        /// super-admin passes at once. Otherwise a model whose year equals DateTime.Now.Year shows
        /// the not-available-in-final-version message and fails. A null Modelo passes.
        /// </summary>
        protected override bool OthersValidatesGeneracionFicheroTelematico()
        {
            bool result = true;

            if (Modelo != null && VariablesAccesibles.IsSuperAdmin)
            {
                return result;
            }

            if (Modelo != null)
            {
                if (Modelo.Ejercicio == DateTime.Now.Year)
                {
                    DisplayMessagesHelper.ShowMessageBox(String.Empty, Labels.OpcionNoDisponibleVersionDefinitiva);
                    result = false;
                    return result;
                }
            }
            return result;
        }        
        #endregion

        #region Otros
        private void OnTotalesChanged(object o)
        {
            // Raises a change on Modelo so that anything bound through the model, such as totals,
            // re-reads it.
            NotifyOfPropertyChange(() => Modelo);
        }

        /// <summary>
        /// Switching the return to substitutive moves the current receipt number into
        /// JustificanteDeclaracionAnterior and adds one to it numerically, so "1000" becomes
        /// previous "1000" and current "1001". Switching it off restores the stored number.
        /// Convert.ToInt64 throws when the receipt is not numeric.
        /// </summary>
        private void OnSustitutivaChanged(object o)
        {
            if (Modelo.Sustitutiva)
            {
                // The switch runs only when no previous number is stored yet, so switching on
                // twice does not increment twice. It also needs a current number to move.
                if (string.IsNullOrEmpty(Modelo.JustificanteDeclaracionAnterior) && !string.IsNullOrEmpty(Modelo.Justificante))
                {
                    Modelo.JustificanteDeclaracionAnterior = Modelo.Justificante;
                    Modelo.Justificante = (Convert.ToInt64(Modelo.Justificante) + 1).ToString();
                }
            }
            else
            {
                // Restores the previous number and clears it, which undoes the switch-on step when
                // that step recorded one.
                if (!string.IsNullOrEmpty(Modelo.JustificanteDeclaracionAnterior))
                {
                    Modelo.Justificante = Modelo.JustificanteDeclaracionAnterior;
                    Modelo.JustificanteDeclaracionAnterior = null;
                }
            }
        }
        #endregion
        protected override void AbrirPaginaPresentacion()
        {
            // Chooses the filing page by exact DTO type. Navarra, Gipuzkoa, Álava and Vizcaya each
            // have their own portal, and any other type opens the state tax agency's page. The
            // page opens in the default browser.
            if (typeof(TDto) == typeof(Modelo345NavarraDto)) Process.Start("https://car.navarra.es/CAR/PreLoginCert.aspx?id=1&referrer=https%3a%2f%2fhacienda.navarra.es%2fdistribuidor%2ffrmdt.aspx%3fFamilia%3dInfo%26Modelo%3d190&serviceDescription=Distribuidor+de+aplicaciones+telem%u00e1ticas&ShowCredentials=&SkipRepInfo=");
            else if (typeof(TDto) == typeof(Modelo345GuipuzcoaDto)) Process.Start("https://zergabidea.gipuzkoa.eus");
            else if (typeof(TDto) == typeof(Modelo345AlavaDto)) Process.Start("https://e-s.araba.eus/wps/portal/iniciarSesion_es");
            else if (typeof(TDto) == typeof(Modelo345VizcayaDto)) Process.Start("https://eidasbiz.izenpe.com/trustedx-authserver/izenpe/flowSelector.xhtml");
            else Process.Start("https://www.agenciatributaria.gob.es/AEAT.sede/procedimientoini/GI22.shtml");
        }
        #endregion
    }
}
