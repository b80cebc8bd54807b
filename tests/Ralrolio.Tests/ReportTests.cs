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
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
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
            StartFixture.SignIn();
        }

        [Fact]
        public void FormacionComplementariaPrintsTheWorkersTrainingThroughItsReport()
        {
            // The workers without the course are listed too, as the screen's option does.
            var rows = ContainerBootstrapper.Resolve<IFormacionComplementariaTrabajadorService>().GetFormacionesListado(Trabajadores().ToList(),
                null, null, null, false, true);

            AssertPrinted("ListadoFormacionComplementariaReport", rows);
        }

        [Fact]
        public void DocumentacionAdicionalPutsEachDocumentOfTheWorkersIntoOneFile()
        {
            // As the additional-documents screen's export: each document's pages go into a bare
            // host report, written as one PDF in the report folder.
            var host = new ReportBase();
            host.CreateDocument();
            var nombres = new[] { "EntregaNormasCastellanoReport", "NHCampoReport", "NHNavesReport", "VigilanciaSaludReport", "EntregaUniformesUniSexReport", "PRLReport" };
            foreach (string nombre in nombres)
                host.Pages.AddRange(AssertPrinted(nombre, Trabajadores()).Pages);
            string fichero = Path.Combine(Ruta(p => p.RutaInformes), "DocumentacionAdicional_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".pdf");
            host.ExportPDF(fichero);

            Assert.Equal(nombres.Length, host.Pages.Count);
            Assert.True(File.Exists(fichero));
        }

        [Fact]
        public void ContractFormHoldsTheWorkersData()
        {
            // The sample workers' contract code (970) has no contract type, which the contract
            // data of their record requires; the worker's data is the listing's, as the contract
            // form takes it, with an open-ended contract.
            TrabajadorListadoDto trabajador = Trabajadores().First();
            var datos = new ContratoTrabajoDto
            {
                Nombre = trabajador.Nombre, PrimerApellido = trabajador.Apellido, SegundoApellido = trabajador.SegundoApellido,
                DniNif = trabajador.NifCif, NAF = trabajador.NAF, FechaNacimiento = new DateTime(1990, 5, 10), FechaInicioContrato = Periodo,
                TipoContrato = TipoContratoEnum.Indefinido, Regimen = new RegimenDto(), ClausulasContrato = new ClausulasContratoDto(), ClausulasAdicionales = string.Empty
            };

            string fichero = ContainerBootstrapper.Resolve<IContratoTrabajoService>().GenerarContratoTrabajoPdf(datos, Ruta(p => p.RutaInformes),
                trabajador.CodigoEmpresa, trabajador.CodigoCentro, trabajador.CodigoTrabajador, trabajador.NumeroFicha, TipoComunicacionContratoEnum.InicioBase);

            Dictionary<string, string> campos = CamposRellenados(fichero);
            Assert.Equal(trabajador.Nombre + " " + trabajador.Apellido + " " + trabajador.SegundoApellido, campos["NOMBRE_APELLIDOS"]);
            Assert.Equal(trabajador.NifCif.PadLeft(9, '0'), campos["NIFNIE_TRA"]);
            Assert.Equal("10/05/1990", campos["FX_NAC_TRA"]);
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
