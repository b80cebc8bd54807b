/*
 * Backs the screen for the annual withholding return 296 for one company and year, covering the
 * common form and its Navarra, Guipuzcoa, Vizcaya and Alava variants, chosen by the generic type
 * TDto. The constructor stores the model and services, and the Modelo setter passes each non-null
 * model on to the base class as the declared return. The rest of the class answers base-class
 * hooks: file and folder names, printing, uploading the PDF, and two ways of refreshing from
 * payroll data, one that merges identity data and one that replaces everything. It also exports
 * the listing grid to Excel or PDF and opens the filing web page for the chosen variant.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.BaseViewModel;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.AsesorDesk;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Irpf;
using Ralrolio.Evolution.Presentation.ViewModels.Interfaces.Auxiliar;
using Caliburn.Micro;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Grid;
using DevExpress.XtraPrinting;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Irpf
{
    /// <summary>
    /// The type checks in GetNombreFichero and AbrirPaginaPresentacion compare TDto exactly, so a
    /// type derived from one of the regional DTOs gets the common ".296" name and the state agency
    /// page.
    /// </summary>
    public class Modelo296ViewModel<TDto> : BaseModeloViewModel<TDto>, IModelo296ViewModel where TDto :
                                                                                               Modelo296Dto, new()
    {
        private readonly PropertyChangedViewModel propertyChangedViewModel = new PropertyChangedViewModel();
        private TDto modelo;
        private RegistroModeloDto selectedRegistro;

        /// <summary>
        /// The model is passed to the base constructor twice, with the period fixed as "Anual", and
        /// then stored again through Initialize.
        /// </summary>
        public Modelo296ViewModel(TDto modelo,
            IDeclaracionService declaracionService,
            IAsesorDeskService asesorDeskService,
            IEventAggregator eventAggregator,
            EmpresaSelectableDto selectedEmpresa, int ejercicio) :
            base(declaracionService, asesorDeskService, modelo, modelo, eventAggregator, ejercicio, "Anual")
        {
            // Both handlers are set in each constructor, so the base class can raise them however
            // the view model was built.
            TotalesChanged = OnTotalesChanged;
            SustitutivaChanged = OnSustitutivaChanged;
            // Assigning Modelo inside Initialize goes through its setter, so Declarado is set and
            // InitializeModelo runs here during construction.
            Initialize(modelo, declaracionService, asesorDeskService, selectedEmpresa, ejercicio);
        }

        private void Initialize(TDto modelo, IDeclaracionService declaracionService,
            IAsesorDeskService asesorDeskService,
            EmpresaSelectableDto selectedEmpresa, int ejercicio)
        {
            this.Modelo = modelo;
            this.DeclaracionService = declaracionService;
            this.AsesorDeskService = asesorDeskService;
            this.SelectedEmpresa = selectedEmpresa;
            this.Ejercicio = ejercicio;
        }

        /// <summary>
        /// Builds the window title as surname, name and exercise, for example "Garcia Luis,
        /// Ejercicio E" when the label reads "Ejercicio". The period argument is ignored because
        /// the return is annual.
        /// </summary>
        public override string GetDisplayName(DeclaracionDto modeloDeclarado, int ejercicio, string periodo)
        {
            return modeloDeclarado.Apellidos + " " + modeloDeclarado.Nombre + ", " + Labels.Ejercicio + " " +
                   ejercicio;
        }

        /// <summary>
        /// Gives Root\AEAT\296\&lt;exercise&gt;, the same folder that ExportPdf builds and creates.
        /// </summary>
        public override string GetDirectory()
        {
            return Path.Combine(Root, "AEAT\\296\\", Ejercicio.ToString());
        }

        /// <summary>
        /// The name is the NIF, then "_-0A_", then the declared exercise. For NIF N and exercise E,
        /// the common form gives "N_-0A_E.296" and Navarra gives "N_-0A_E.296Navarra". Alava alone
        /// ends in "_296Alava.txt" instead of a custom extension. Path.Combine with a single
        /// argument returns it unchanged, so this is a bare file name with no folder.
        /// </summary>
        public override string GetNombreFichero()
        {
            if (typeof(TDto) == typeof(Modelo296NavarraDto))
                return Path.Combine(Declarado.NifCif + "_-0A_" + Declarado.Ejercicio +
                                    ".296Navarra");

            if (typeof(TDto) == typeof(Modelo296GuipuzcoaDto))
                return Path.Combine(Declarado.NifCif + "_-0A_" + Declarado.Ejercicio +
                                    ".296Guipuzcoa");

            if (typeof(TDto) == typeof(Modelo296VizcayaDto))
                return Path.Combine(Declarado.NifCif + "_-0A_" + Declarado.Ejercicio +
                                    ".296Vizcaya");

            if (typeof(TDto) == typeof(Modelo296AlavaDto))
                return Path.Combine(Declarado.NifCif + "_-0A_" + Declarado.Ejercicio +
                                    "_296Alava.txt");

            return Path.Combine(Declarado.NifCif + "_-0A_" + Declarado.Ejercicio + ".296");
        }

        /// <summary>
        /// Used when no model is available yet, so Modelo stays null until it is assigned.
        /// </summary>
        public Modelo296ViewModel()
        {
            TotalesChanged = OnTotalesChanged;
            SustitutivaChanged = OnSustitutivaChanged;
        }

        public EmpresaSelectableDto SelectedEmpresa { get; set; }

        public TDto Modelo
        {
            get => modelo;
            set
            {
                if (value != null)
                {
                    // The model shown is the declared return the screen saves and files.
                    modelo = Declarado = value;
                    NotifyOfPropertyChange(() => Modelo);
                    InitializeModelo();
                }
            }
        }

        /// <summary>
        /// Compares by reference, so assigning the same instance raises no change notification.
        /// </summary>
        public RegistroModeloDto SelectedRegistro
        {
            get => selectedRegistro;
            set
            {
                if (value != selectedRegistro)
                {
                    selectedRegistro = value;
                    NotifyOfPropertyChange(() => SelectedRegistro);
                }
            }
        }

        /// <summary>
        /// The grid is found through the window's content, not through the argument. If the window
        /// is not a DXWindow or its content is not a Modelo296View, nothing happens.
        /// </summary>
        public void ExportExcel(TableView table)
        {
            var window = GetView(null) as DXWindow;
            if (window == null) return;
            var view = ((ContentControl) window).Content as Modelo296View;
            if (view == null) return;

            if (view.tvListado296 != null)
            {
                var stream = new MemoryStream();
                // Text mode exports cell values as text. Columns are best-fitted first so that the
                // sheet gets the widths shown on screen.
                XlsExportOptions options = new XlsExportOptions(TextExportMode.Text, false);
                view.tvListado296.BestFitColumns();
                view.tvListado296.ExportToXls(stream, options);

                // Only a file name is built here. The stream and the name are passed to
                // ExcelManager, which decides where the file goes.
                var fileName = Path.Combine(Modelo.NifCif + "_296_Listado.xls");
                ExcelManager.OpenExcel(stream, fileName);
            }
        }

        /// <summary>
        /// Unlike ExportExcel, this writes to the return's folder on disk, named after the NIF, and
        /// opens the result with the default PDF program.
        /// </summary>
        public void ExportPdf(TableView table)
        {
            var sRoot = string.Empty;
            var sFichero = string.Empty;

            // If the folder cannot be created, the error message is shown and the export stops
            // before any view lookup.
            try
            {
                sRoot = Path.Combine(Root, "AEAT\\296\\", Ejercicio.ToString());
                if (!Directory.Exists(sRoot))
                    Directory.CreateDirectory(sRoot);
            }
            catch (Exception ex)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, ex.Message);
                return;
            }

            sFichero = Path.Combine(sRoot, Modelo.NifCif + "_296_Listado.pdf");

            var window = GetView(null) as DXWindow;
            if (window == null) return;
            var view = ((ContentControl) window).Content as Modelo296View;
            if (view == null) return;

            if (view.tvListado296 != null)
            {
                // Makes the export include all detail rows and not only the visible level.
                view.tvListado296.PrintAllDetails = DefaultBoolean.True;
                view.tvListado296.ExportToPdf(sFichero);
                Process.Start(sFichero);
            }
        }

        /// <summary>
        /// An empty directory from GetOrCreateDirectory means no folder is available, so nothing is
        /// printed. Otherwise the helper writes the form to that folder and the returned path is
        /// opened.
        /// </summary>
        public override void RunImprimir()
        {
            var directoryTo = GetOrCreateDirectory();
            if (!string.IsNullOrEmpty(directoryTo))
            {
                var DeclaracionHelper = new DeclaracionHelper(DeclaracionService);
                Process.Start(DeclaracionHelper.ImprimirModelo296(Modelo, directoryTo));
            }
        }

        /// <summary>
        /// Builds the same PDF as RunImprimir, without opening it. It is uploaded as a labour
        /// document for the declared NIF, dated 1 January of the declared exercise, with period
        /// "Anual".
        /// </summary>
        public override void RunExportData()
        {
            var directoryTo = GetOrCreateDirectory();
            if (!string.IsNullOrEmpty(directoryTo))
            {
                var DeclaracionHelper = new DeclaracionHelper(DeclaracionService);
                var Ficheropdf = DeclaracionHelper.ImprimirModelo296(Modelo, directoryTo);
                var descripcion = $"Modelo 296 de {Declarado.GetNombreCompleto()} del ejercicio {Declarado.Ejercicio}";
                var asesorDeskHelper = new AsesorDeskHelper(AsesorDeskService);
                asesorDeskHelper.UpDocumentoLaboral(Declarado.NifCif, descripcion,
                    new DateTime(Declarado.Ejercicio, 1, 1), Ficheropdf,
                    TipoDocumentoAsesorDeskEnum.Factura, "Anual");
            }
        }

        /// <summary>
        /// Refreshes only identity and family data from a fresh payroll calculation for the same
        /// NIF and exercise. The model object is kept, and any field not copied below keeps its
        /// current value.
        /// </summary>
        public override void TraspasarDatosIdentificativos()
        {
            var actualizar =
                DeclaracionService.GetModelo296Calculado<TDto>(Modelo.NifCif, Modelo.Ejercicio, false);

            Modelo.NifCif = actualizar.NifCif;
            Modelo.NombreCompleto = actualizar.NombreCompleto;
            Modelo.TelefonoPersonaContacto = actualizar.TelefonoPersonaContacto;
            Modelo.NombrePersonaContacto = actualizar.NombrePersonaContacto;
            Modelo.NifCifRepresentante = actualizar.NifCifRepresentante;

            // Each calculated record first matches stored records with the same NIF and Clave. If
            // none match, it falls back to every stored record with that NIF. A calculated record
            // with no stored counterpart is not added, and stored records with no counterpart are
            // left as they are.
            if (actualizar.Registros != null)
                foreach (var registro in actualizar.Registros)
                {
                    var listAct = Modelo.Registros
                        .Where(x => x.NIF == registro.NIF && x.Clave == registro.Clave).ToList();

                    if (listAct is null || listAct.Count == 0)
                        listAct = Modelo.Registros
                            .Where(x => x.NIF == registro.NIF).ToList();

                    // All matching records get the same personal, address and family-situation
                    // data, including the descendant and ascendant counts. Clave and the other
                    // fields not listed here are left untouched.
                    if (listAct != null)
                        foreach (var reg in listAct)
                        {
                            reg.NIF = registro.NIF;
                            reg.NifRepresentante = registro.NifRepresentante;
                            reg.FisicaJuridica = registro.FisicaJuridica;
                            reg.NombreCompleto = registro.NombreCompleto;
                            reg.CodigoTrabajador = registro.CodigoTrabajador;
                            reg.Domicilio = registro.Domicilio;
                            reg.ComplementoDomicilio = registro.ComplementoDomicilio;
                            reg.Poblacion = registro.Poblacion;
                            reg.Provincia = registro.Provincia;
                            reg.CodigoPostal = registro.CodigoPostal;
                            reg.CodigoPais = registro.CodigoPais;
                            reg.NifPaisResidencia = registro.NifPaisResidencia;
                            reg.FechaNacimiento = registro.FechaNacimiento;
                            reg.CiudadNacimiento = registro.CiudadNacimiento;
                            reg.CodigoPaisNacimiento = registro.CodigoPaisNacimiento;
                            reg.PaisResidenciaFiscal = registro.PaisResidenciaFiscal;
                            reg.CodigoProvincia = registro.CodigoProvincia;
                            reg.AnyoNacimiento = registro.AnyoNacimiento;
                            reg.SituacionFamiliar = registro.SituacionFamiliar;
                            reg.NifConyuge = registro.NifConyuge;
                            reg.Discapacidad = registro.Discapacidad;
                            reg.MovilidadGeografica = registro.MovilidadGeografica;
                            reg.PrestamoVivienda = registro.PrestamoVivienda;
                            reg.CeutaOMelilla = registro.CeutaOMelilla;
                            reg.DescendientesMenos3 = registro.DescendientesMenos3;
                            reg.DescendientesMenos3PorEntero = registro.DescendientesMenos3PorEntero;
                            reg.DescendientesMas3 = registro.DescendientesMas3;
                            reg.DescendientesMas3PorEntero = registro.DescendientesMas3PorEntero;
                            reg.DescendientesDisc33_65 = registro.DescendientesDisc33_65;
                            reg.DescendientesDisc33_65Entero = registro.DescendientesDisc33_65Entero;
                            reg.DescendientesDisc33_65MovRed = registro.DescendientesDisc33_65MovRed;
                            reg.DescendientesDisc33_65MovRedEntero = registro.DescendientesDisc33_65MovRedEntero;
                            reg.DescendientesDiscMas65 = registro.DescendientesDiscMas65;
                            reg.DescendientesDiscMas65Entero = registro.DescendientesDiscMas65Entero;
                            reg.TotalDescendientes = registro.TotalDescendientes;
                            reg.AscendientesMenos75 = registro.AscendientesMenos75;
                            reg.AscendientesMenos75Entero = registro.AscendientesMenos75Entero;
                            reg.AscendientesMas75 = registro.AscendientesMas75;
                            reg.AscendientesMas75Entero = registro.AscendientesMas75Entero;
                            reg.AscendientesDisc33_65 = registro.AscendientesDisc33_65;
                            reg.AscendientesDisc33_65Entero = registro.AscendientesDisc33_65Entero;
                            reg.AscendientesDisc33_65MovRed = registro.AscendientesDisc33_65MovRed;
                            reg.AscendientesDisc33_65MovRedEntero = registro.AscendientesDisc33_65MovRedEntero;
                            reg.AscendientesDiscMas65 = registro.AscendientesDiscMas65;
                            reg.AscendientesDiscMas65Entero = registro.AscendientesDiscMas65Entero;
                            reg.ComputoHijo1 = registro.ComputoHijo1;
                            reg.ComputoHijo2 = registro.ComputoHijo2;
                            reg.ComputoHijo3 = registro.ComputoHijo3;
                        }
                }

            // Runs only after the header and all records are updated.
            SaveDeclacionEstadoCD();
        }

        public override void TraspasarCalculos()
        {
            // A stored declaration is deleted before the recalculated one is loaded (the screen
            // opens an unsaved, calculated one). The screen's model is therefore fully replaced by
            // the payroll calculation and any manual edits are lost. The Modelo setter ignores
            // null, so a null result leaves the previous object on screen.
            if (!Modelo.IsNew) DeclaracionService.Delete(Modelo.Id);
            Modelo = DeclaracionService.GetModelo296Calculado<TDto>(Modelo.NifCif,
                Modelo.Ejercicio, false);
            SaveDeclacionEstadoCD();
        }

        /// <summary>
        /// Returns true to allow the electronic file. A super administrator always passes when a
        /// model is loaded. Anyone else is refused, with a message, when the return's exercise
        /// equals the current calendar year. With no model, the check passes.
        /// </summary>
        protected override bool OthersValidatesGeneracionFicheroTelematico()
        {
            var ret = true;

            if (Modelo != null && VariablesAccesibles.IsSuperAdmin)
                return ret;

            if (Modelo != null)
            {
                if (Modelo.Ejercicio == DateTime.Now.Year)
                {
                    DisplayMessagesHelper.ShowMessageBox(string.Empty,
                        Evolution.Laboral.Presentation.WPF.Resources.Labels
                            .OpcionNoDisponibleVersionDefinitiva);
                    ret = false;
                    return ret;
                }
            }

            return ret;
        }

        /// <summary>
        /// Raises the change notice for Modelo itself so bindings on the whole model re-read their
        /// values after totals change.
        /// </summary>
        private void OnTotalesChanged(object o)
        {
            NotifyOfPropertyChange<TDto>(() => Modelo);
        }

        /// <summary>
        /// Switching to a substitute return keeps the current receipt number as the previous one
        /// and adds one to it, so receipt "100" becomes previous "100" and current "101". This
        /// happens only when no previous number is stored yet, so raising the flag again does not
        /// increase the number again. Switching back restores "100" and clears the previous number.
        /// The receipt must be a whole number that fits in a long for the conversion to work.
        /// </summary>
        private void OnSustitutivaChanged(object o)
        {
            if (Modelo.Sustitutiva)
            {
                if (string.IsNullOrEmpty(Modelo.JustificanteDeclaracionAnterior) &&
                    !string.IsNullOrEmpty(Modelo.Justificante))
                {
                    Modelo.JustificanteDeclaracionAnterior = Modelo.Justificante;
                    Modelo.Justificante = (Convert.ToInt64(Modelo.Justificante) + 1).ToString();
                }
            }
            else
                if (!string.IsNullOrEmpty(Modelo.JustificanteDeclaracionAnterior))
            {
                Modelo.Justificante = Modelo.JustificanteDeclaracionAnterior;
                Modelo.JustificanteDeclaracionAnterior = null;
            }
        }

        /// <summary>
        /// Opens the filing page in the default browser: a regional page for each of the four
        /// regional DTOs, and the state tax agency's page for any other type.
        /// </summary>
        protected override void AbrirPaginaPresentacion()
        {

            if (typeof(TDto) == typeof(Modelo296NavarraDto))
                Process.Start(
                    "https://car.navarra.es/CAR/PreLoginCert.aspx?id=1&referrer=https%3a%2f%2fhacienda.navarra.es%2fdistribuidor%2ffrmdt.aspx%3fFamilia%3dInfo%26Modelo%3d190&serviceDescription=Distribuidor+de+aplicaciones+telem%u00e1ticas&ShowCredentials=&SkipRepInfo=");
            else
                if (typeof(TDto) == typeof(Modelo296GuipuzcoaDto))
                Process.Start(
                    "https://zergabidea.gipuzkoa.eus");
            else
                if (typeof(TDto) == typeof(Modelo296AlavaDto))
                Process.Start(
                    "https://e-s.araba.eus/wps/portal/iniciarSesion_es");
            else
                if (typeof(TDto) == typeof(Modelo296VizcayaDto))
                Process.Start(
                    "https://eidasbiz.izenpe.com/trustedx-authserver/izenpe/flowSelector.xhtml");
            else
            {
                Process.Start(
                    "https://www.agenciatributaria.gob.es/AEAT.sede/procedimientoini/GI22.shtml");
            }
        }
    }
}
