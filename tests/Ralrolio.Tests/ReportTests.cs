using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Caliburn.Micro;
using ClosedXML.Excel;
using iTextSharp.text.pdf;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Application.Dto.Configuracion;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Reports;
using Unity;
using Unity.Resolution;
using Xunit;

namespace Ralrolio.Tests
{
    /// <summary>
    /// The listing screens' printouts, the contract form and the spreadsheet template, followed
    /// through the screens' code: the services give the rows, the report is resolved by the name
    /// the screen sets.
    /// </summary>
    [Collection("Start")]
    public class ReportTests
    {
        private static readonly DateTime Periodo = new DateTime(2026, 1, 1);

        public ReportTests()
        {
            // As the start's bootstrapper registers it.
            if (!ContainerBootstrapper.Container.IsRegistered<IEventAggregator>())
                ContainerBootstrapper.Container.RegisterInstance<IEventAggregator>(new EventAggregator());
            StartFixture.SignIn();
        }

        [Fact]
        public void CondicionDeCalculoPrintsTheWorkersConditionsThroughItsReport()
        {
            TrabajadorListadoDto trabajador = Trabajadores().First();
            var rows = ContainerBootstrapper.Resolve<IListadoService>().GetCondicionDeCalculo(trabajador, Periodo);

            AssertPrinted("ResumenCalculoNominaReport", rows);
        }

        [Fact]
        public void CuadroConceptoSalarialPrintsTheYearsConceptsThroughItsReport()
        {
            var rows = ContainerBootstrapper.Resolve<IListadoService>().GetCuadroConceptoSalarialTotalesDos(Trabajadores(), Periodo.Year,
                TipoImportesDiasEnum.TipoImportesDiasEnum_Importes, true, true, false, false, false, TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador,
                false, false, false, false, false, false);

            AssertPrinted("ListadoCuadroConceptosSalariales", rows);
        }

        [Fact]
        public void DatosRegistroRetributivoPrintsThePayRegisterThroughItsReport()
        {
            var rows = ContainerBootstrapper.Resolve<IListadoService>().GetRegistroRetributivo(Periodo, Periodo.EndOfMonth(), Empresas(), Trabajadores(),
                TipoRetribucionEnum.Anualizado, true, false, false, false, false, false, true, true, null).Where(x => string.IsNullOrEmpty(x.ErrorMessage)).ToList();

            AssertPrinted("DatosRegistroRetributivoReport", rows);
        }

        [Fact]
        public void FormacionComplementariaPrintsTheWorkersTrainingThroughItsReport()
        {
            var rows = ContainerBootstrapper.Resolve<IFormacionComplementariaTrabajadorService>().GetFormacionesListado(Trabajadores().ToList(),
                null, null, null, false, true);

            AssertPrinted("ListadoFormacionComplementariaReport", rows);
        }

        [Fact]
        public void PlanPensionPrintsTheContributionsThroughItsReportWithTheGroupingCaption()
        {
            var rows = ContainerBootstrapper.Resolve<IPlanPensionService>().GetListadoPlanPension(Periodo, Periodo.EndOfMonth(),
                Empresas().SelectMany(e => e.Centros).ToList(), Trabajadores(), TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador,
                false, true, false, false, false, false, false, false, false, null);

            ReportBase report = AssertPrinted("PlanPensionReport", rows, new Dictionary<string, object> { { "PlanOEntidad", "Plan pensión" } });
            Assert.Equal("Plan pensión", report.Parameters["PlanOEntidad"].Value);
        }

        [Fact]
        public void ContractFormHoldsTheWorkersData()
        {
            TrabajadorListadoDto trabajador = Trabajadores().First();
            IContratoTrabajoService service = ContainerBootstrapper.Resolve<IContratoTrabajoService>();
            ContratoTrabajoDto datos = service.GetDatosContrato(trabajador.Id, trabajador.IdFichaReferida);

            string fichero = service.GenerarContratoTrabajoPdf(datos, Ruta(p => p.RutaInformes), trabajador.CodigoEmpresa, trabajador.CodigoCentro,
                trabajador.CodigoTrabajador, trabajador.NumeroFicha, TipoComunicacionContratoEnum.InicioBase);

            Dictionary<string, string> campos = CamposRellenados(fichero);
            Assert.Equal(datos.Nombre + " " + datos.PrimerApellido + " " + datos.SegundoApellido, campos["NOMBRE_APELLIDOS"]);
            Assert.Equal(trabajador.NifCif.PadLeft(9, '0'), campos["NIFNIE_TRA"]);
        }

        [Fact]
        public void MassHiringTemplateIsSavedInTheCertificatesFolderWithTheColumnsTheImportReads()
        {
            // As the mass-hiring screen's template command does.
            string plantilla = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Plantilla_Altas_Masivas.xlsx");
            string path = Path.Combine(Ruta(p => p.RutaCertificadosEmpresa), "Plantilla_Altas_Masivas_" + DateTime.Now.ToString("yyyyMMddHHss") + ".xlsx");
            new XLWorkbook(plantilla).SaveAs(path);

            // A user fills a row, and the screen's import reads it back.
            using (var libro = new XLWorkbook(path))
            {
                var hoja = libro.Worksheet(1);
                var cabeceras = hoja.Row(1).CellsUsed().ToDictionary(c => c.GetString(), c => c.Address.ColumnNumber);
                hoja.Cell(2, cabeceras["CodigoEmpresa"]).Value = "'7";
                hoja.Cell(2, cabeceras["NifTrabajador"]).Value = "00000000T";
                hoja.Cell(2, cabeceras["FechaAlta"]).Value = "'01/01/2026";
                libro.Save();
            }
            DataTable tabla = ExcelManager.ReadExcelToDataTable(path, tipoTraspaso: TiposTraspasoExcelEnum.Empresa);

            DataRow fila = Assert.Single(tabla.Rows.Cast<DataRow>());
            Assert.Equal("7", fila["CodigoEmpresa"]);
            Assert.Equal("00000000T", fila["NifTrabajador"]);
            Assert.Equal("01/01/2026", fila["FechaAlta"]);
            foreach (string columna in new[] { "CodigoCentro", "CodigoTrabajador", "NombreTrabajador", "FechaBaja", "Convenio" })
                Assert.Equal(string.Empty, fila[columna]);
        }

        /// <summary>
        /// As a listing screen's print: the report registered under the name, with the screen's
        /// parameters and the service's rows, has a page.
        /// </summary>
        private static ReportBase AssertPrinted(string nombre, IEnumerable rows, Dictionary<string, object> parameters = null)
        {
            Assert.NotEmpty(rows);
            ReportBase report = ContainerBootstrapper.Container.Resolve<ReportBase>(nombre, new ParameterOverride("cultureCode", string.Empty));
            report.SetReportParameterCollection(parameters ?? new Dictionary<string, object>());
            report.DataSource = rows;
            report.CreateDocument();

            Assert.Equal(nombre, report.GetType().Name);
            Assert.Same(rows, report.DataSource);
            Assert.Single(report.Pages);
            return report;
        }

        private static IList<EmpresaLaboralListadoDto> Empresas()
        {
            return ContainerBootstrapper.Resolve<IListadoService>().GetEmpresasCentros();
        }

        /// <summary>The workers of every centre, as the listing screens load them.</summary>
        private static IList<TrabajadorListadoDto> Trabajadores()
        {
            var centros = Empresas().SelectMany(e => e.Centros).ToList();
            return ContainerBootstrapper.Resolve<IListadoService>().GetTrabajadores(centros, Periodo, false);
        }

        /// <summary>A folder of the common preferences, which the screens require to exist.</summary>
        private static string Ruta(Func<PreferenciaDto, string> carpeta)
        {
            string ruta = carpeta(ContainerBootstrapper.Resolve<IPreferenciaService>().GetPreferenciasComun());
            Assert.True(Directory.Exists(ruta));
            return ruta;
        }

        /// <summary>The values the form fields of the first page hold, by field name.</summary>
        private static Dictionary<string, string> CamposRellenados(string fichero)
        {
            var reader = new PdfReader(fichero);
            try
            {
                return reader.GetPageN(1).GetAsArray(PdfName.Annots).ArrayList
                    .Select(a => (PdfDictionary)PdfReader.GetPdfObject(a))
                    .Where(a => a.GetAsString(PdfName.T) != null && a.GetAsString(PdfName.V) != null)
                    .ToDictionary(a => a.GetAsString(PdfName.T).ToUnicodeString(), a => a.GetAsString(PdfName.V).ToUnicodeString());
            }
            finally
            {
                reader.Close();
            }
        }
    }
}
