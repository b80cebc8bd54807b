using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using Caliburn.Micro;
using ClosedXML.Excel;
using iTextSharp.text.pdf;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Application.Dto.Configuracion;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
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

        [Fact]
        public void CondicionDeCalculoPrintsTheConditionsOfTheCalculatedMonth()
        {
            Nomina nomina = CalcularDiciembreDeSelina();
            TrabajadorListadoDto selina = TrabajadoresDeLaEmpresa(nomina, Diciembre, null).Single(t => t.Id == nomina.Trabajador.Id);

            // The screen's print: the month of the chosen date, each selected worker's conditions.
            IList<DatosCalculoNominaDto> rows = ContainerBootstrapper.Resolve<IListadoService>().GetCondicionDeCalculo(selina, Diciembre);

            // The month's payslip and its Christmas pay receipt.
            Assert.Equal(2, rows.Count);
            Assert.Contains(rows, r => r.BCC == nomina.BCC);
            AssertPrinted("ResumenCalculoNominaReport", rows);
        }

        [Fact]
        public void CuadroConceptoSalarialPrintsTheWorkersYearOfConcepts()
        {
            // As the worker screen opens it: the worker's record in its centre, every kind of pay.
            Nomina nomina = CalcularDiciembreDeSelina();
            var trabajadores = TrabajadoresDeLaEmpresa(nomina, Diciembre, null).Where(t => t.Id == nomina.Trabajador.Id).ToList();

            IList<ListadoCuadroConceptosSalarialesNominaDto> rows = ContainerBootstrapper.Resolve<IListadoService>().GetCuadroConceptoSalarialTotalesDos(trabajadores,
                2026, TipoImportesDiasEnum.TipoImportesDiasEnum_Importes, true, true, true, true, false, TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador,
                false, false, true, false, false, true);

            // A row per concept, named by its description, the month's accrual in its column.
            var salarioBase = nomina.ConceptosSalariales.Single(c => c.Codigo == "2");
            ListadoCuadroConceptosSalarialesNominaDto fila = rows.First(r => r.Trabajador_Id == nomina.Trabajador.Id);
            Assert.Equal(salarioBase.Devengo, fila.ConceptosSalarialesNomina.Single(c => c.NombreCS == salarioBase.Descripcion).Diciembre);
            AssertPrinted("ListadoCuadroConceptosSalariales", rows);
        }

        [Fact]
        public void RegistroRetributivoPrintsTheCompanysPayOfTheYear()
        {
            // As the screen loads: the year, the company with its centres, its workers but interns,
            // annualised pay, extra pay and calculated arrears and bonuses.
            Nomina nomina = CalcularDiciembreDeSelina();
            EmpresaLaboralListadoDto empresa;
            var trabajadores = TrabajadoresDeLaEmpresa(nomina, new DateTime(2026, 1, 1), new DateTime(2026, 12, 31), out empresa).Where(t => !t.IsBecario).ToList();

            IList<RegistroRetributivoDto> rows = ContainerBootstrapper.Resolve<IListadoService>().GetRegistroRetributivo(new DateTime(2026, 1, 1), new DateTime(2026, 12, 31),
                new List<EmpresaLaboralListadoDto> { empresa }, trabajadores, TipoRetribucionEnum.Anualizado, true, true, false, true, false, false, true, true, null);

            RegistroRetributivoDto registro = Assert.Single(rows);
            Assert.Null(registro.ErrorMessage);
            Assert.Contains(registro.ConceptosRetributivos, c => c.IdTrabajador == nomina.Trabajador.Id && c.Codigo == 2);
            AssertPrinted("DatosRegistroRetributivoReport", rows);
        }

        [Fact]
        public void RegistroRetributivoOfEffectivePayTakesTheAmountsAsPaidOnce()
        {
            // Effective pay for December: each worker's current record once, those without pay too.
            Nomina nomina = CalcularDiciembreDeSelina();
            EmpresaLaboralListadoDto empresa;
            var trabajadores = TrabajadoresDeLaEmpresa(nomina, Diciembre, Diciembre.EndOfMonth(), out empresa);

            IList<RegistroRetributivoDto> rows = ContainerBootstrapper.Resolve<IListadoService>().GetRegistroRetributivo(Diciembre, Diciembre.EndOfMonth(),
                new List<EmpresaLaboralListadoDto> { empresa }, trabajadores, TipoRetribucionEnum.Efectivo, false, false, false, false, false);

            var salarioBase = nomina.ConceptosSalariales.Single(c => c.Codigo == "2");
            Assert.Equal(salarioBase.Devengo, Assert.Single(Assert.Single(rows).ConceptosRetributivos, c => c.IdTrabajador == nomina.Trabajador.Id && c.Codigo == 2).Retribucion);
        }

        [Fact]
        public void Modelo296SheetHoldsItsThreePayees()
        {
            // As the non-residents' declaration screen prints it: three payees a sheet, the second
            // and third in the fields numbered 2 and 3.
            var modelo = new Modelo296AEATDto
            {
                NifCif = ContainerBootstrapper.Resolve<IRepositoryFactory>().GetAll<Trabajador>().First(t => t.Nombre == "Selina").Empresa.Empresa.NifCif,
                Ejercicio = 2026,
                Registros = new ObservableCollection<RegistroModeloDto>(new[] { "X0000001R", "X0000002W", "X0000003A" }.Select(nif => new RegistroModeloDto { NIF = nif }))
            };

            string fichero = new DeclaracionHelper(ContainerBootstrapper.Resolve<IDeclaracionService>()).ImprimirModelo296(modelo, Ruta(p => p.RutaInformes));

            Assert.Subset(new HashSet<string>(CamposRellenados(fichero, 2).Values), new HashSet<string> { "X0000001R", "X0000002W", "X0000003A" });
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

        private static readonly DateTime Diciembre = new DateTime(2026, 12, 1);

        /// <summary>
        /// The sample worker's December 2026, as the results screen calculates it.
        /// </summary>
        private static Nomina CalcularDiciembreDeSelina()
        {
            StartFixture.ChooseCompany(ContainerBootstrapper.Resolve<IEmpresaService>().GetAllEmpresas().First().Id);
            var repositoryFactory = ContainerBootstrapper.Resolve<IRepositoryFactory>();
            Trabajador selina = repositoryFactory.GetAll<Trabajador>().First(t => t.Nombre == "Selina");
            var trabajadores = new List<BaseDto> { new TrabajadorListadoDto { Id = selina.Id } };

            // 2026 lies beyond the automatic IRPF rules (2014-2021): the screen runs with "no automatic IRPF", the record's rate.
            IList<CalculoNominaDto> calculos = ContainerBootstrapper.Resolve<INominasService>().CalcularNominas(
                trabajadores, Diciembre, Diciembre.EndOfMonth(), true, true, mantenerPorcentajeIrpf: false).ToList();

            Assert.True(calculos.All(c => !c.HasError), string.Join(" | ", calculos.Select(c => c.MensajeError)));
            return repositoryFactory.GetAll<Nomina>().Where(n => n.Trabajador.Id == selina.Id && n.FechaInicio == Diciembre).OrderByDescending(n => n.Id).First();
        }

        private static IList<TrabajadorListadoDto> TrabajadoresDeLaEmpresa(Nomina nomina, DateTime inicio, DateTime? fin)
        {
            EmpresaLaboralListadoDto empresa;
            return TrabajadoresDeLaEmpresa(nomina, inicio, fin, out empresa);
        }

        /// <summary>
        /// The payslip's company ticked with its centres, and their workers as the listing screens
        /// load them for the period, all selected.
        /// </summary>
        private static IList<TrabajadorListadoDto> TrabajadoresDeLaEmpresa(Nomina nomina, DateTime inicio, DateTime? fin, out EmpresaLaboralListadoDto empresa)
        {
            empresa = Empresas().Single(e => e.Id == nomina.EmpresaLaboral.Id);
            empresa.IsSelected = true;
            foreach (CentroListadoDto centro in empresa.Centros)
                centro.IsSelected = true;
            var listado = ContainerBootstrapper.Resolve<IListadoService>();
            IList<TrabajadorListadoDto> trabajadores = fin.HasValue ? listado.GetTrabajadores(empresa.Centros.ToList(), inicio, fin.Value)
                : listado.GetTrabajadores(empresa.Centros.ToList(), inicio, false);
            foreach (TrabajadorListadoDto trabajador in trabajadores)
                trabajador.IsSelected = true;
            return trabajadores;
        }

        /// <summary>A folder of the common preferences, which the screens require to exist.</summary>
        private static string Ruta(Func<PreferenciaDto, string> carpeta)
        {
            string ruta = carpeta(ContainerBootstrapper.Resolve<IPreferenciaService>().GetPreferenciasComun());
            Assert.True(Directory.Exists(ruta));
            return ruta;
        }

        /// <summary>The values the form fields of a page (the first unless told) hold, by field name.</summary>
        private static Dictionary<string, string> CamposRellenados(string fichero, int pagina = 1)
        {
            var reader = new PdfReader(fichero);
            try
            {
                return reader.GetPageN(pagina).GetAsArray(PdfName.Annots).ArrayList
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
