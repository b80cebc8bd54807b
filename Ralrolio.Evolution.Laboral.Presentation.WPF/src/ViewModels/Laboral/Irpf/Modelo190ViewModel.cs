/*
 * Drives the screen for an annual 190 withholding return. It is generic over the DTO, so one class
 * serves the common-territory form and the Navarra, Guipuzcoa, Vizcaya and Alava variants, which
 * it tells apart by comparing typeof(TDto). The Modelo property is the hub: setting it also sets
 * the base class's Declarado, raises change notification and reinitialises. The recalculation and
 * data-transfer actions work on Modelo and then save its state through SaveDeclacionEstadoCD.
 * Output actions build a folder with GetOrCreateDirectory or read the grid of the open
 * Modelo190View, then write Excel, PDF or printed files and open them through the shell.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Helpers;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.AsesorDesk;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Irpf;
using Ralrolio.Evolution.Presentation.Helpers;
using Ralrolio.Evolution.Presentation.ViewModels.Interfaces.Auxiliar;
using Caliburn.Micro;
using DevExpress.Data;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Irpf
{
    /// <summary>
    /// TDto must derive from Modelo190Dto and have a parameterless constructor. Every typeof(TDto)
    /// check below matches the exact type, so a further subclass of a foral DTO falls into the
    /// common-territory branches.
    /// </summary>
    public class Modelo190ViewModel<TDto> : BaseModeloViewModel<TDto>, IModelo190ViewModel
       where TDto : Modelo190Dto, new()
    {
        /// <summary>
        /// Backing field for Modelo, kept equal to Declarado by the setter.
        /// </summary>
        private TDto modelo;

        private RegistroModeloDto selectedRegistro;

        private readonly Ralrolio.Core.Presentation.BaseViewModel.PropertyChangedViewModel propertyChangedViewModel = new Ralrolio.Core.Presentation.BaseViewModel.PropertyChangedViewModel();

        /// <summary>
        /// Company chosen when the screen was opened, assigned once in Initialize.
        /// </summary>
        public EmpresaSelectableDto SelectedEmpresa { get; set; }

        public TDto Modelo
        {
            get { return modelo; }
            set
            {
                // A null assignment is ignored, so Modelo keeps its last value and no notification
                // or reinitialisation happens.
                if (value != null)
                {
                    // The model shown is the declared return the screen saves and files.
                    modelo = Declarado = value;

                    NotifyOfPropertyChange(() => Modelo);

                    // InitializeModelo runs on every non-null assignment, including the one
                    // TraspasarCalculos makes with a recalculated instance.
                    InitializeModelo();
                }
            }
        }

        public RegistroModeloDto SelectedRegistro
        {
            get { return selectedRegistro; }
            set
            {
                // The comparison is by reference, so assigning the same instance raises nothing,
                // while an equal but distinct record still notifies.
                if (!ReferenceEquals(value, selectedRegistro))
                {
                    selectedRegistro = value;
                    NotifyOfPropertyChange(() => SelectedRegistro);
                }
            }
        }

        /// <summary>
        /// The model goes to the base constructor twice, together with the period "Anual".
        /// Initialize then repeats the assignments through the properties, so the Modelo setter's
        /// side effects also run.
        /// </summary>
        public Modelo190ViewModel(TDto modelo, IDeclaracionService declaracionService, IAsesorDeskService asesorDeskService, IEventAggregator eventAggregator, EmpresaSelectableDto selectedEmpresa, int ejercicio)
            : base(declaracionService, asesorDeskService, modelo, modelo, eventAggregator, ejercicio, "Anual")
        {
            Initialize(modelo, declaracionService, asesorDeskService, selectedEmpresa, ejercicio);
        }

        private void Initialize(TDto modelo, IDeclaracionService declaracionService, IAsesorDeskService asesorDeskService, EmpresaSelectableDto selectedEmpresa, int ejercicio)
        {
            Modelo = modelo;
            DeclaracionService = declaracionService;
            AsesorDeskService = asesorDeskService;
            SelectedEmpresa = selectedEmpresa;
            Ejercicio = ejercicio;
        }

        public override string GetDisplayName(DeclaracionDto modeloDeclarado, int ejercicio, string periodo)
        {
            // The result is surname, a space, the given name, a comma, the localised exercise
            // label and the year. For example, surname S, name N and exercise E give "S N, <label>
            // E".
            return $"{(modeloDeclarado.Apellidos + " " + modeloDeclarado.Nombre)}, {Labels.Ejercicio} {ejercicio}";
        }

        public override string GetDirectory()
        {
            // The folder is Root\AEAT\190\<Ejercicio>, giving one folder per exercise under a
            // fixed branch for this return.
            var directoryList = new[] { Root, "AEAT", "190", Ejercicio.ToString() };
            return Path.Combine(directoryList);
        }

        public override string GetNombreFichero()
        {
            // Path.Combine with a single argument returns it unchanged, so each branch is plain
            // concatenation: NIF X and exercise E give X_-0A_E plus a suffix. Navarra, Guipuzcoa
            // and Vizcaya get their own extension, Alava gets an _190Alava.txt ending, and any
            // other TDto gets .190.
            if (typeof(TDto) == typeof(Modelo190NavarraDto))
                return Path.Combine(Declarado.NifCif + "_-0A_" + Declarado.Ejercicio + ".190Navarra");

            if (typeof(TDto) == typeof(Modelo190GuipuzcoaDto))
                return Path.Combine(Declarado.NifCif + "_-0A_" + Declarado.Ejercicio + ".190Guipuzcoa");

            if (typeof(TDto) == typeof(Modelo190VizcayaDto))
                return Path.Combine(Declarado.NifCif + "_-0A_" + Declarado.Ejercicio + ".190Vizcaya");

            if (typeof(TDto) == typeof(Modelo190AlavaDto))
                return Path.Combine(Declarado.NifCif + "_-0A_" + Declarado.Ejercicio + "_190Alava.txt");

            return Path.Combine(Declarado.NifCif + "_-0A_" + Declarado.Ejercicio + ".190");
        }

        public void ExportExcel(TableView table)
        {
            // Exports the grid of the currently open view rather than stored data. Nothing happens
            // unless the view is a DXWindow hosting a Modelo190View.
            var window = GetView() as DXWindow;
            if (window == null)
                return;

            var form = window.Content as Modelo190View;
            if (form == null)
                return;

            if (form.tvListado190 != null)
            {
                var memoryStream = new MemoryStream();
                XlsExportOptions options = new XlsExportOptions(TextExportMode.Text, false);
                // Columns are fitted before export, so the worksheet widths follow the content.
                form.tvListado190.BestFitColumns();
                form.tvListado190.ExportToXls(memoryStream, options);
                // The name only labels the workbook handed to ExcelManager and contains no folder.
                var fileName = Path.Combine(((DeclaracionDto)Modelo).NifCif + "_190_Listado.xls");
                ExcelManager.OpenExcel(memoryStream, fileName);
            }
        }

        public void ExportPdf(TableView table)
        {
            // Unlike the Excel export, the PDF is written into the exercise folder. An empty
            // folder result skips the whole export.
            string folder = this.GetOrCreateDirectory();

            if (!string.IsNullOrEmpty(folder))
            {
                string file = string.Empty;
                file = Path.Combine(folder, ((DeclaracionDto)Modelo).NifCif + "_190_Listado.pdf");

                DXWindow window = GetView() as DXWindow;
                if (window == null)
                    return;

                Modelo190View form = window.Content as Modelo190View;
                if (form == null)
                    return;

                if (form.tvListado190 != null)
                {
                    // Detail rows are included in the PDF, not only the top-level rows.
                    form.tvListado190.PrintAllDetails = DevExpress.Utils.DefaultBoolean.True;
                    form.tvListado190.ExportToPdf(file);
                    // Process.Start with a file path opens it in the application associated with
                    // .pdf.
                    System.Diagnostics.Process.Start(file);
                }
            }
        }

        public override void RunImprimir()
        {
            // Prints the whole return: DeclaracionHelper writes the file into the exercise folder
            // and returns its path, which is then opened.
            var folder = this.GetOrCreateDirectory();
            if (!string.IsNullOrEmpty(folder))
            {
                var fileSource = new DeclaracionHelper(DeclaracionService).ImprimirModelo190((Modelo190Dto)this.Modelo, folder);
                System.Diagnostics.Process.Start(fileSource);
            }
        }
        public override void RunExportData()
        {
            // Builds the same file as RunImprimir but uploads it instead of opening it. The upload
            // is filed under the declarant's NIF with a description built from the full name and
            // exercise.
            var folder = this.GetOrCreateDirectory();
            if (!string.IsNullOrEmpty(folder))
            {
                var fileSource = new DeclaracionHelper(DeclaracionService).ImprimirModelo190((Modelo190Dto)this.Modelo, folder);

                var message = $"Modelo 190 de {Declarado.GetNombreCompleto()} del ejercicio {Declarado.Ejercicio}";

                var asesorDeskHelper = new Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers.AsesorDeskHelper(AsesorDeskService);

                // The document date is 1 January of the exercise, tagged as a calculation for
                // period Anual. An exercise outside 1–9999 makes the DateTime constructor throw.
                asesorDeskHelper.UpDocumentoLaboral(Declarado.NifCif, message, new DateTime(Declarado.Ejercicio, 1, 1), fileSource, TipoDocumentoAsesorDeskEnum.Calculos, "Anual");
            }
        }

        public override void TraspasarDatosIdentificativos()
        {
            // Refreshes only identifying and family data from a freshly calculated return, keeping
            // the amounts already on screen. The calculation is keyed on the current NIF and
            // exercise.
            TDto modelo190 = DeclaracionService.GetModelo190Calculado<TDto>(Modelo.NifCif, Modelo.Ejercicio);

            Modelo.NifCif = modelo190.NifCif;
            Modelo.NombreCompleto = modelo190.NombreCompleto;
            Modelo.TelefonoPersonaContacto = modelo190.TelefonoPersonaContacto;
            Modelo.NombrePersonaContacto = modelo190.NombrePersonaContacto;
            if (modelo190.Registros != null)
            {
                foreach (RegistroModeloDto registro in modelo190.Registros)
                {
                    // Matching prefers NIF plus key. If no local record has both, every local
                    // record with that NIF is updated. For example, calculated key A against local
                    // keys B and C for the same NIF updates both. A calculated record whose NIF is
                    // absent locally is not added.
                    IList<RegistroModeloDto> lstRet = Modelo.Registros.Where(x => x.NIF == registro.NIF && x.Clave == registro.Clave).ToList();
                    if (lstRet == null || lstRet.Count == 0)
                        lstRet = Modelo.Registros.Where(x => x.NIF == registro.NIF).ToList();

                    if (lstRet != null)
                    {
                        // Only personal and family-situation fields are copied; amounts and the
                        // key itself stay as they were.
                        foreach (RegistroModeloDto registroModeloDto in lstRet)
                        {
                            registroModeloDto.NIF = registro.NIF;
                            registroModeloDto.NifRepresentante = registro.NifRepresentante;
                            registroModeloDto.NombreCompleto = registro.NombreCompleto;
                            registroModeloDto.CodigoTrabajador = registro.CodigoTrabajador;
                            registroModeloDto.CodigoProvincia = registro.CodigoProvincia;
                            registroModeloDto.AnyoNacimiento = registro.AnyoNacimiento;
                            registroModeloDto.SituacionFamiliar = registro.SituacionFamiliar;
                            registroModeloDto.NifConyuge = registro.NifConyuge;
                            registroModeloDto.Discapacidad = registro.Discapacidad;
                            registroModeloDto.MovilidadGeografica = registro.MovilidadGeografica;
                            registroModeloDto.PrestamoVivienda = registro.PrestamoVivienda;
                            registroModeloDto.CeutaOMelilla = registro.CeutaOMelilla;
                            registroModeloDto.DescendientesMenos3 = registro.DescendientesMenos3;
                            registroModeloDto.DescendientesMenos3PorEntero = registro.DescendientesMenos3PorEntero;
                            registroModeloDto.DescendientesMas3 = registro.DescendientesMas3;
                            registroModeloDto.DescendientesMas3PorEntero = registro.DescendientesMas3PorEntero;
                            registroModeloDto.DescendientesDisc33_65 = registro.DescendientesDisc33_65;
                            registroModeloDto.DescendientesDisc33_65Entero = registro.DescendientesDisc33_65Entero;
                            registroModeloDto.DescendientesDisc33_65MovRed = registro.DescendientesDisc33_65MovRed;
                            registroModeloDto.DescendientesDisc33_65MovRedEntero = registro.DescendientesDisc33_65MovRedEntero;
                            registroModeloDto.DescendientesDiscMas65 = registro.DescendientesDiscMas65;
                            registroModeloDto.DescendientesDiscMas65Entero = registro.DescendientesDiscMas65Entero;
                            registroModeloDto.TotalDescendientes = registro.TotalDescendientes;
                            registroModeloDto.AscendientesMenos75 = registro.AscendientesMenos75;
                            registroModeloDto.AscendientesMenos75Entero = registro.AscendientesMenos75Entero;
                            registroModeloDto.AscendientesMas75 = registro.AscendientesMas75;
                            registroModeloDto.AscendientesMas75Entero = registro.AscendientesMas75Entero;
                            registroModeloDto.AscendientesDisc33_65 = registro.AscendientesDisc33_65;
                            registroModeloDto.AscendientesDisc33_65Entero = registro.AscendientesDisc33_65Entero;
                            registroModeloDto.AscendientesDisc33_65MovRed = registro.AscendientesDisc33_65MovRed;
                            registroModeloDto.AscendientesDisc33_65MovRedEntero = registro.AscendientesDisc33_65MovRedEntero;
                            registroModeloDto.AscendientesDiscMas65 = registro.AscendientesDiscMas65;
                            registroModeloDto.AscendientesDiscMas65Entero = registro.AscendientesDiscMas65Entero;
                            registroModeloDto.ComputoHijo1 = registro.ComputoHijo1;
                            registroModeloDto.ComputoHijo2 = registro.ComputoHijo2;
                            registroModeloDto.ComputoHijo3 = registro.ComputoHijo3;
                        }
                    }
                }
            }
            // The state is saved after the copy, also when the calculated return had no records.
            this.SaveDeclacionEstadoCD();
        }

        public override void TraspasarCalculos()
        {
            // A stored declaration is deleted before the recalculated one replaces Modelo. Any
            // manual edits are lost, and Modelo then holds the freshly calculated instance.
            if (!Modelo.IsNew) DeclaracionService.Delete(Modelo.Id);
            // NifCif and Ejercicio are read from the old instance before the assignment, so the
            // recalculation targets the same declarant and exercise.
            Modelo = DeclaracionService.GetModelo190Calculado<TDto>(Modelo.NifCif, Modelo.Ejercicio);
            this.SaveDeclacionEstadoCD();
        }

        public override void ClickEnvioTelematicoDirecto()
        {
            // The four foral variants show a not-available message. Only other TDto types reach
            // the base class's direct filing.
            if (typeof(TDto) == typeof(Modelo190NavarraDto) || typeof(TDto) == typeof(Modelo190GuipuzcoaDto) || typeof(TDto) == typeof(Modelo190VizcayaDto) || typeof(TDto) == typeof(Modelo190AlavaDto))
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.OpcionNoDisponible);
            else
                base.ClickEnvioTelematicoDirecto();
        }

        // Validaciones Aplicacions /////////////////////////////////////////////////////////
        protected override bool OthersValidatesGeneracionFicheroTelematico()
        {
            // Extra check before the filing file is generated. A super-admin passes whenever a
            // model exists, and a null Modelo also passes. Otherwise a return whose exercise
            // equals the current calendar year is refused with a message and false is returned.
            bool ret = true;
            if (Modelo != null && VariablesAccesibles.IsSuperAdmin)
                return ret;

            if (Modelo != null && Modelo.Ejercicio == DateTime.Now.Year)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.OpcionNoDisponibleVersionDefinitiva);
                ret = false;
                return ret;
            }

            return ret;
        }

        private void OnTotalesChanged(object o)
        {
            // Re-raises the Modelo change so bindings re-read values held inside the model.
            NotifyOfPropertyChange(() => Modelo);
        }

        private void OnSustitutivaChanged(object o)
        {
            if (((DeclaracionDto)this.Modelo).Sustitutiva)
            {
                // When switching to substitutive, the current receipt number moves to the
                // previous-declaration field and the new number is one higher, e.g. 1000 becomes
                // the previous number and 1001 the current one. This runs only while the previous
                // field is empty, so repeating the switch does not increment again.
                // Convert.ToInt64 throws for a non-numeric receipt.
                if (string.IsNullOrEmpty(((DeclaracionDto)this.Modelo).JustificanteDeclaracionAnterior) && !string.IsNullOrEmpty(((DeclaracionDto)this.Modelo).Justificante))
                {
                    ((DeclaracionDto)this.Modelo).JustificanteDeclaracionAnterior = ((DeclaracionDto)this.Modelo).Justificante;
                    ((DeclaracionDto)this.Modelo).Justificante = (Convert.ToInt64(((DeclaracionDto)this.Modelo).Justificante) + 1).ToString();
                }
            }
            else
            {
                // Switching back restores the stored previous number and clears that field,
                // undoing the step above.
                if (!string.IsNullOrEmpty(((DeclaracionDto)this.Modelo).JustificanteDeclaracionAnterior))
                {

                    ((DeclaracionDto)this.Modelo).Justificante = ((DeclaracionDto)this.Modelo).JustificanteDeclaracionAnterior;
                    ((DeclaracionDto)this.Modelo).JustificanteDeclaracionAnterior = null;
                }
            }
        }

        protected override void AbrirPaginaPresentacion()
        {
            // Opens the filing portal in the default browser: one per foral territory, and the
            // state tax agency's page for any other TDto.
            if (typeof(TDto) == typeof(Modelo190NavarraDto))
                System.Diagnostics.Process.Start("https://car.navarra.es/CAR/PreLoginCert.aspx?id=1&referrer=https%3a%2f%2fhacienda.navarra.es%2fdistribuidor%2ffrmdt.aspx%3fFamilia%3dInfo%26Modelo%3d190&serviceDescription=Distribuidor+de+aplicaciones+telem%u00e1ticas&ShowCredentials=&SkipRepInfo=");
            else if (typeof(TDto) == typeof(Modelo190GuipuzcoaDto))
                System.Diagnostics.Process.Start("https://zergabidea.gipuzkoa.eus");
            else if (typeof(TDto) == typeof(Modelo190AlavaDto))
                System.Diagnostics.Process.Start("https://e-s.araba.eus/wps/portal/iniciarSesion_es");
            else if (typeof(TDto) == typeof(Modelo190VizcayaDto))
                System.Diagnostics.Process.Start("https://eidasbiz.izenpe.com/trustedx-authserver/izenpe/flowSelector.xhtml");
            else
                System.Diagnostics.Process.Start("https://www.agenciatributaria.gob.es/AEAT.sede/procedimientoini/GI10.shtml");
        }
       
    }
}
