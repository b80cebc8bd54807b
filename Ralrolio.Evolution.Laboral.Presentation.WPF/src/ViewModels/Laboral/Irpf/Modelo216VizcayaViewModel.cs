/*
 * Drives the screen for a Vizcaya 216 return, which holds a declared model next to a calculated
 * one. The two transfer methods copy data from the calculated model onto the declared one: one
 * copies identity fields and the other copies the five C_ boxes. Printing writes the declared
 * model to a file in the year's folder and opens it. Exporting writes that same file and then
 * uploads it as a labour document through the AsesorDesk helper.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.AsesorDesk;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Irpf;
using Caliburn.Micro;
using System;
using System.Diagnostics;
using System.IO;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Irpf
{
    public class Modelo216VizcayaViewModel<TDto> : BaseModeloViewModel<TDto>, IModelo216ViewModel where TDto : Modelo216VizcayaDto, new()
    {
        #region        
        /// <summary>
        /// Read only when building the accumulated-totals dialog in ClickAcumuladosCalculados.
        /// </summary>
        private IEmpresaLaboralService EmpresaLaboralService { get; set; }
        #endregion
        #region Constructor
        public Modelo216VizcayaViewModel(IEmpresaLaboralService empresaLaboralService, IDeclaracionService declaracionService, IAsesorDeskService asesorDeskService, IEventAggregator eventAggregator, TDto modeloDeclarado, TDto modeloCalculado, int ejercicio, string periodo)
            : base(declaracionService, asesorDeskService, modeloDeclarado, modeloCalculado, eventAggregator, ejercicio, periodo)
        {
            EmpresaLaboralService = empresaLaboralService;

            // The title joins the resource labels with the year and period passed in. The change
            // is raised explicitly so a bound title refreshes.
            DisplayName = string.Format("{0} {1}, {2} {3}", Resources.Labels.Ejercicio, ejercicio, Resources.Labels.Periodo, periodo);
            NotifyOfPropertyChange(() => DisplayName);
        }
        #endregion
        public override string GetDirectory()
        {
            // Resolves to Root\AEAT\216\<year>, using the year held by the base class.
            return Path.Combine(Root, @"AEAT\216" + @"\", Ejercicio.ToString());
        }
        public override string GetNombreFichero()
        {
            // Joins NIF, period code and year with underscores and ends in "_216Vizcaya.txt". All
            // values come from the declared model, not from the constructor arguments.
            return string.Format("{0}_{1}_{2}_{3}", Declarado.NifCif, Declarado.Periodo.Codigo, Declarado.Ejercicio, "216Vizcaya.txt");
        }
        public override string GetDisplayName(DeclaracionDto modeloDeclarado, int ejercicio, string periodo)
        {
            // Builds the caption from surname and first name, then the year and period labels with
            // their values.
            return string.Format("{0}, {1} {2}, {3} {4}", modeloDeclarado.Apellidos + " " + modeloDeclarado.Nombre, Resources.Labels.Ejercicio, ejercicio, Resources.Labels.Periodo, periodo);
        }
        public override void TraspasarDatosIdentificativos()
        {
            var modeloDesclarado = Declarado as TDto;
            var modeloTraspasar = Calculado as TDto;

            // Only surname, name and NIF move across. The declared model's boxes and other fields
            // keep their values.
            modeloDesclarado.Apellidos = modeloTraspasar.Apellidos;
            modeloDesclarado.Nombre = modeloTraspasar.Nombre;
            modeloDesclarado.NifCif = modeloTraspasar.NifCif;
        }

        public override void TraspasarCalculos()
        {
            var modeloDesclarado = Declarado as TDto;
            var modeloTraspasar = Calculado as TDto;

            // Copies exactly boxes C_01 to C_05. Identity data is copied separately by
            // TraspasarDatosIdentificativos.
            modeloDesclarado.C_01 = modeloTraspasar.C_01;
            modeloDesclarado.C_02 = modeloTraspasar.C_02;
            modeloDesclarado.C_03 = modeloTraspasar.C_03;
            modeloDesclarado.C_04 = modeloTraspasar.C_04;
            modeloDesclarado.C_05 = modeloTraspasar.C_05;
        }

        public override void RunImprimir()
        {
            // A null or empty path from GetOrCreateDirectory means there is no usable folder, so
            // nothing is printed.
            string path = GetOrCreateDirectory();
            if (!string.IsNullOrEmpty(path))
            {
                // The helper writes the declared return into the folder and returns the file path,
                // which Process.Start opens with the default handler.
                Process.Start(new DeclaracionHelper(DeclaracionService).ImprimirModelo216(Declarado as TDto, path));
            }
        }
        public override void RunExportData()
        {
            string path = GetOrCreateDirectory();
            if (!string.IsNullOrEmpty(path))
            {
                // Export generates the same file as printing before it uploads it.
                var file = new DeclaracionHelper(DeclaracionService).ImprimirModelo216(Declarado as TDto, path);
                var nombreDocumento = string.Format("{0} de {1} del periodo {2} del ejercicio {3}", "Modelo 216 (Vizcaya)", Declarado.GetNombreCompleto(), Declarado.Periodo.Descripcion, Declarado.Ejercicio);
                var asesorDeskHelper = new AsesorDeskHelper(AsesorDeskService);

                // The document is dated 1 January of the fiscal year, typed as an IRPF model and
                // tagged with the period description. The last three arguments are passed as null.
                asesorDeskHelper.UpDocumentoLaboral(Declarado.NifCif, nombreDocumento, new DateTime(Declarado.Ejercicio, 1, 1), file, TipoDocumentoAsesorDeskEnum.ModeloIRPF, Declarado.Periodo.Descripcion, null, null, null);
            }
        }
        public void ClickAcumuladosCalculados(string modulo)
        {
            // The listing is built from the calculated model for the given module. ShowDialog is
            // modal, so this call returns only after the dialog closes.
            var viewModel = new ListadoModelo216ViewModel(DeclaracionService, EmpresaLaboralService, Calculado as Modelo216Dto, modulo);
            var windowManager = ContainerBootstrapper.Resolve<IWindowManager>();
            windowManager.ShowDialog(viewModel);
        }

        protected override void AbrirPaginaPresentacion()
        {
            // Opens the online filing page in the default browser.
            Process.Start("https://eidasbiz.izenpe.com/trustedx-authserver/izenpe/flowSelector.xhtml");
        }
    }
}
