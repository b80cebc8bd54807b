/*
 * Integration tests for worker handling in the labour module, run against services taken from the
 * Unity container. Two helpers build data the way the screens do. CompanyWithOneCentre signs in,
 * saves a company and selects it. CreateWorkerWithContract then saves a worker and its first
 * record for that company. Each test drives one path (listing, mass operation, Excel import,
 * contract expiry, import results or the screen helper) and checks what the services return
 * afterwards. Because the tests share stored data, each test uses its own company code and filters
 * listings by it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Traspaso;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Traspaso;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using System.Data;
using System.IO;
using ClosedXML.Excel;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Xunit;

namespace Ralrolio.Tests
{
    /// <summary>
    /// Being in the xUnit collection named "Start" keeps these tests from running in parallel with
    /// other classes of that collection. The tests rely on that, since they write and list data
    /// that other tests also read.
    /// </summary>
    [Collection("Start")]
    public class WorkerTests
    {
        /// <summary>
        /// Creates a worker with a record and a contract as the worker screen does: "New" asks the
        /// service for a new worker of the chosen company and its first record, the user fills the
        /// worker, picks the centre, the contract and the occupation, and "Save" stores the worker
        /// and then the record.
        /// </summary>
        public static TrabajadorDto CreateWorkerWithContract(EmpresaSelectableDto empresa, string nombre, string apellido,
            string nifCif, DateTime fechaAlta, int codigoContrato = 100, DateTime? vencimiento = null)
        {
            // The service is resolved from the static container on each call, so the helper needs
            // no instance state and can be called from any test.
            var service = ContainerBootstrapper.Resolve<ITrabajadorService>();
            // The worker DTO has to exist first, because NewFicha builds the record from it. The
            // record stays separate and is only stored by SaveFicha below, once the worker has an
            // Id.
            TrabajadorDto trabajador = service.NewTrabajadorDto(empresa);
            FichaDto ficha = service.NewFicha(trabajador);

            trabajador.Nombre = nombre;
            trabajador.Apellido = apellido;
            trabajador.NifCif = nifCif;
            // A fixed birth date means two workers made here differ only in the arguments passed
            // in.
            trabajador.FechaNacimiento = new DateTime(1990, 6, 15);
            // First() throws when the company has no centre or the master has no CNO code. With
            // companies from CompanyWithOneCentre the choice of centre is fixed.
            ficha.DatosIdentificacion.CentroTrabajo = service.GetCentros(trabajador.Empresa.Id).First();
            ficha.DatosIdentificacion.CodigoCNO = service.GetCodigosCno().First();
            // Single throws unless exactly one contract has the code. The default 100 is the
            // open-ended contract, and 402 is the temporary one used by the expiry tests.
            ficha.DatosContrato.Contrato = service.GetContratosConTipos().Single(c => c.Codigo == codigoContrato);
            ficha.DatosContrato.FechaAlta = fechaAlta;
            // Seniority starts on the hire date, so the record has no prior service.
            ficha.DatosContrato.FechaAntiguedad = fechaAlta;
            // Left null for open-ended contracts. A temporary contract passes its first expiry,
            // such as 14/11/2024 for a 402 hired on 15/5/2024.
            ficha.DatosContrato.FechaPrimerVencimientoContrato = vencimiento;

            // The returned DTO is kept because it carries the Id given on save, which SaveFicha
            // and GetById need.
            trabajador = service.SaveOrUpdate(trabajador);
            service.SaveFicha(trabajador.Id, ficha);
            // Reading the worker again returns it with the record just saved, so callers see
            // Fichas holding that one record.
            return service.GetById(trabajador.Id);
        }

        internal static EmpresaSelectableDto CompanyWithOneCentre(string codigo, string nifCif)
        {
            // Signing in comes before any service call. ChooseCompany at the end turns the saved
            // company into the selectable DTO that the worker helpers take.
            StartFixture.SignIn();
            var service = ContainerBootstrapper.Resolve<IEmpresaLaboralService>();
            // Only code, NIF and name are set on the new DTO. For code "W1" the name becomes
            // "Talleres W1".
            EmpresaLaboralDto empresa = service.NewDto();
            empresa.Empresa.Codigo = codigo;
            empresa.Empresa.NifCif = nifCif;
            empresa.Empresa.NombreEmpresa = "Talleres " + codigo;
            // The saved DTO replaces the local one so that its Id can be passed to ChooseCompany.
            empresa = service.SaveOrUpdate(empresa);
            return StartFixture.ChooseCompany(empresa.Empresa.Id);
        }

        [Fact]
        public void WorkersAreCreatedAsTheScreenSavesThemReadBackFoundBySearchAndDeleted()
        {
            // Each test uses its own company code and NIF, so its listings filtered by company do
            // not pick up other tests' workers.
            EmpresaSelectableDto empresa = CompanyWithOneCentre("W1", "B12345674");
            var service = ContainerBootstrapper.Resolve<ITrabajadorService>();

            // Two workers with different hire dates, so the listing checks below can tell them
            // apart.
            TrabajadorDto ana = CreateWorkerWithContract(empresa, "Ana", "Garcia", "12345678Z", new DateTime(2024, 3, 1));
            TrabajadorDto luis = CreateWorkerWithContract(empresa, "Luis", "Perez", "87654321X", new DateTime(2024, 5, 15));

            Assert.Single(ana.Fichas);
            Assert.Equal(empresa.Id, ana.Empresa.Empresa.Id);
            // Worker codes are given by the service on save; two workers of one company must not
            // share one.
            Assert.NotEqual(ana.CodigoTrabajador, luis.CodigoTrabajador);

            IList<TrabajadorListDto> lista = service.GetListTrabajadorListDto(empresa.Id);
            // With a predicate, Assert.Single fails on zero or several matches and returns the one
            // match.
            TrabajadorListDto encontrado = Assert.Single(lista, t => t.Nombre == "Luis" && t.Apellido == "Perez");
            Assert.Equal(luis.Id, encontrado.Id);
            // The listed hire date is the one typed into the record, 15 May 2024 for Luis.
            Assert.Equal(new DateTime(2024, 5, 15), encontrado.FechaAlta);

            service.Delete(ana.Id);
            // Distinct collapses any repeated row of one worker, so the check only asks that Luis
            // alone remains after Ana is deleted.
            Assert.Equal(new[] { luis.Id }, service.GetListTrabajadorListDto(empresa.Id).Select(t => t.Id).Distinct());
        }

        [Fact]
        public void TheEndOfContractListGivesTheTemporaryContractThatEndsInTheMonth()
        {
            EmpresaSelectableDto empresa = CompanyWithOneCentre("W2", "B87654324");
            CreateWorkerWithContract(empresa, "Ana", "Garcia", "11111111H", new DateTime(2024, 3, 1));
            // Only Luis has a temporary 402 contract with a first expiry, 14/11/2024, inside
            // November 2024. Ana's open-ended contract has none.
            TrabajadorDto luis = CreateWorkerWithContract(empresa, "Luis", "Perez", "22222222J", new DateTime(2024, 5, 15), 402, new DateTime(2024, 11, 14));
            var listados = ContainerBootstrapper.Resolve<IListadoService>();
            // The same enum value and reference date, 1 November 2024, go to both listing calls
            // below.
            var mes = TipoFechaNotificacionEnum.TipoFechaNotificacionEnum_SinFechaDeVencimiento;

            // The company listing covers every company in the store, so it is filtered to W2,
            // which must appear once.
            EmpresaLaboralListadoDto listada = Assert.Single(listados.GetEmpresasCentrosConFechaBaja(mes, new DateTime(2024, 11, 1)), e => e.CodigoEmpresa == "W2");
            // Passing W2's centres narrows the listing to this company; Ana, with no expiry, is
            // expected to be left out.
            TrabajadorListadoDto seleccionado = Assert.Single(listados.GetTrabajadoresConFechaBaja(listada.Centros, mes, new DateTime(2024, 11, 1)));
            // Turning the single selected worker into end-of-contract letters must give exactly
            // one letter.
            TrabajadorFinContratoDto carta = Assert.Single(listados.GenerarFinContrato(new List<TrabajadorListadoDto> { seleccionado }));

            Assert.Equal(luis.Id, carta.Id);
            // The letter carries the contract code, the end date taken from the first expiry and
            // the start date taken from the hire date.
            Assert.Equal(402, carta.CodigoContrato);
            Assert.Equal(new DateTime(2024, 11, 14), carta.FechaFinContrato);
            Assert.Equal(new DateTime(2024, 5, 15), carta.FechaInicioContrato);
        }

        [Fact]
        public void TheCompanysWorkersOfAPeriodAreThoseInServiceInIt()
        {
            EmpresaSelectableDto empresa = CompanyWithOneCentre("W6", "B63636378");
            TrabajadorDto ana = CreateWorkerWithContract(empresa, "Ana", "Garcia", "85858585E", new DateTime(2024, 3, 1));
            CreateWorkerWithContract(empresa, "Luis", "Perez", "74747474G", new DateTime(2024, 5, 15));

            // April 2024: Ana, hired on 1 March, is in service; Luis, hired on 15 May, is not yet.
            IList<TrabajadorListDto> abril = ContainerBootstrapper.Resolve<IListadoService>().GetTrabajadores(ana.Empresa.Id, new DateTime(2024, 4, 1), new DateTime(2024, 4, 30));
            // Luis, hired on 15 May, falls outside April, so the sequence must hold Ana's Id
            // alone.
            Assert.Equal(new[] { ana.Id }, abril.Select(t => t.Id));
        }

        [Fact]
        public void MassOperationsGiveTheSelectedWorkersTheirLeaveAndTheirVariation()
        {
            EmpresaSelectableDto empresa = CompanyWithOneCentre("W3", "B11111112");
            TrabajadorDto ana = CreateWorkerWithContract(empresa, "Ana", "Garcia", "33333333P", new DateTime(2024, 3, 1));
            TrabajadorDto luis = CreateWorkerWithContract(empresa, "Luis", "Perez", "44444444A", new DateTime(2024, 5, 15));
            var listados = ContainerBootstrapper.Resolve<IListadoService>();
            var service = ContainerBootstrapper.Resolve<ITrabajadorService>();
            // The centres of W3 only, so the worker listing below is limited to this company.
            var centros = listados.GetEmpresasCentros().Single(e => e.CodigoEmpresa == "W3").Centros.ToList();
            // The window is computed from today. Run in 2025 it spans 1/1/2024 to 31/12/2025,
            // which takes in both 2024 hires.
            IList<TrabajadorListadoDto> trabajadores = listados.GetTrabajadores(centros, new DateTime(DateTime.Today.Year - 1, 1, 1), new DateTime(DateTime.Today.Year, 12, 31));
            // Both sides are ordered, so the check ignores the order in which the listing returns
            // the workers.
            Assert.Equal(new[] { ana.Id, luis.Id }.OrderBy(i => i), trabajadores.Select(t => t.Id).OrderBy(i => i));

            // A variation for March 2024 of 100 on salary item master 2. FechaCreacion is set by
            // the initializer after the constructor runs.
            var variacion = new VariacionConceptoSalarialTrabajadorDto(2024, 3, TipoConceptoSalarialEnum.Concepto, 1, 100m, null, service.GetConceptoSalarialMaestro(2)) { FechaCreacion = DateTime.Now };
            // The results window shows each worker's notices: saved on Ana's record (hired that month), none for Luis.
            Dictionary<int, string> avisos = trabajadores.ToDictionary(t => t.Id, t => service.GenerarVariacion(t.Id, new List<VariacionBaseDto> { variacion }, 0));
            // Ana was hired on 1 March, so her record 1 is in service in March 2024 and takes the
            // variation.
            Assert.Contains("guardada en ficha 1", avisos[ana.Id]);
            // Luis, hired on 15 May, has no record in service in March, and his notice starts with
            // that text.
            Assert.StartsWith("No hay ficha en alta", avisos[luis.Id]);
            TrabajadorListadoDto seleccionado = trabajadores.Single(t => t.Id == luis.Id);
            // Only Luis gets a leave date; the selection comes from the listing, as in the mass
            // operations window.
            service.ModificarBaja(seleccionado.Id, new DateTime(2025, 6, 30), new DatosBajaDto { Causa = "Fin de contrato" });

            // The record Id from the DTO returned at creation still identifies Luis's single
            // record.
            FichaDto fichaLuis = service.GetFicha(luis.Fichas.Single().Id);
            // Only the date part is compared, so a time stored with the leave does not fail the
            // check.
            Assert.Equal(new DateTime(2025, 6, 30), fichaLuis.DatosContrato.FechaBaja.Value.Date);
            // Ana was not selected, so her record must still have no leave date.
            Assert.Null(service.GetFicha(ana.Fichas.Single().Id).DatosContrato.FechaBaja);
        }

        [Fact]
        public void TheMassHireTemplateFilledWithThreeWorkersIsImported()
        {
            // The sample company with its centre and agreement, which the user names in each row.
            StartFixture.SignIn();
            // The company with the lowest Id is taken as the sample company and selected before
            // importing.
            EmpresaSelectableDto empresa = StartFixture.ChooseCompany(ContainerBootstrapper.Resolve<IEmpresaService>().GetAllEmpresas().OrderBy(e => e.Id).First().Id);
            // The company entity is read from the repository to get its main centre and that
            // centre's agreements.
            Centro centro = ContainerBootstrapper.Resolve<IRepositoryFactory>().GetAll<EmpresaLaboral>().Single(e => e.Empresa.Id == empresa.Id).MainCentro;
            // The agreement is written as code, hyphen, year; a code "80" of year 2023 gives
            // "80-2023".
            string convenio = centro.Convenios.First().Codigo + "-" + centro.Convenios.First().Anyo;
            // The screen's template command copies the shipped template; the user fills three rows (dates as Excel holds them).
            string path = Path.Combine(Path.GetTempPath(), "Plantilla_Altas_Masivas_" + Guid.NewGuid().ToString("N") + ".xlsx");
            // The workbook opened from the resource's temporary copy is saved under path, which
            // the rest of the test edits.
            new XLWorkbook(PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Plantilla_Altas_Masivas.xlsx")).SaveAs(path);
            // Each row holds the worker code, NIF, full name, hire date, birth date, NAF and
            // salary amount. Empty strings leave Bruno's NAF and Carla's birth date and NAF blank.
            var filas = new[]
            {
                new object[] { "AM1", "61000001E", "Alba Ruiz Sanz", new DateTime(2026, 1, 1), new DateTime(1990, 3, 15), "'281234567890", "'1500" },
                new object[] { "AM2", "61000002T", "Bruno Gil Mora", new DateTime(2026, 1, 1), new DateTime(1985, 6, 20), "", "'1600" },
                new object[] { "AM3", "61000003R", "Carla Diaz Paz", new DateTime(2026, 2, 1), "", "", "'1700" },
            };
            using (var libro = new XLWorkbook(path))
            {
                IXLWorksheet hoja = libro.Worksheet(1);
                // The header row maps each column title to its column number. ToDictionary throws
                // if two headers repeat a title.
                Dictionary<string, int> columna = hoja.Row(1).CellsUsed().ToDictionary(c => c.GetString(), c => c.Address.ColumnNumber);
                for (int i = 0; i < filas.Length; i++)
                {
                    // Data starts at row 2 below the headers. Indexing columna throws
                    // KeyNotFoundException if the template lacks one of these titles.
                    var valores = new Dictionary<string, object> { { "CodigoEmpresa", empresa.Codigo }, { "CodigoCentro", "'" + centro.Codigo }, { "CodigoTrabajador", filas[i][0] },
                        { "NifTrabajador", filas[i][1] }, { "NombreTrabajador", filas[i][2] }, { "FechaAlta", filas[i][3] }, { "FechaNacimiento", filas[i][4] }, { "NAF", filas[i][5] },
                        { "Convenio", convenio }, { "CodigoContrato", "'100" }, { "CodConcepto1", "'2" }, { "ClaveConcepto1", "F" }, { "ImpConcepto1", filas[i][6] } };
                    foreach (var valor in valores)
                        hoja.Cell(i + 2, columna[valor.Key]).Value = valor.Value;
                }
                // The edits are saved before ExcelManager reads the file; the using block then
                // disposes the workbook.
                libro.Save();
            }

            // Import: the sheet read as the screen reads it; each row listed without a notice, so it can be ticked.
            DataTable tabla = ExcelManager.ReadExcelToDataTable(path, tipoTraspaso: TiposTraspasoExcelEnum.Empresa);
            var importacion = ContainerBootstrapper.Resolve<IImportEmpresaLaboralService>();
            var service = ContainerBootstrapper.Resolve<ITrabajadorService>();
            // The header row is not counted; the three filled rows must give three table rows.
            Assert.Equal(3, tabla.Rows.Count);
            foreach (DataRow fila in tabla.Rows)
                Assert.Equal(string.Empty, importacion.GetAviso(new TrabajadorListadoDto { CodigoEmpresa = (string)fila["CodigoEmpresa"], CodigoCentro = (string)fila["CodigoCentro"],
                    CodigoTrabajador = (string)fila["CodigoTrabajador"], FechaAlta = ((string)fila["FechaAlta"]).ToDateTimeNullable(), ConvenioCodigoAnyo = (string)fila["Convenio"] }));
            // Save: the ticked rows of workers the company does not have yet go to the transfer.
            Assert.All(filas, f => Assert.Null(service.GetTrabajadorByCodigoEmpresaYTrabajador(empresa.Codigo, (string)f[0])));
            // The table is passed by ref, so the transfer may change or replace it; the test only
            // checks the stored workers afterwards.
            importacion.TraspasarTrabajadores(ref tabla);

            TrabajadorDto alba = service.GetTrabajadorByCodigoEmpresaYTrabajador(empresa.Codigo, "AM1");
            // The full name is split into first name and two surnames. The nationality, which the
            // sheet does not give, is expected to be ESPAÑA.
            Assert.Equal(new[] { "Alba", "Ruiz", "Sanz", "61000001E", "281234567890", "ESPAÑA" }, new[] { alba.Nombre, alba.Apellido, alba.SegundoApellido, alba.NifCif, alba.NAF, alba.Nacionalidad.Nombre });
            Assert.Equal(new DateTime(1990, 3, 15), alba.FechaNacimiento);
            FichaDto ficha = service.GetFicha(alba.Fichas.Single().Id);
            // The imported worker has record number 1 with contract 100, taken from the
            // CodigoContrato column.
            Assert.Equal(new[] { 100, 1 }, new[] { ficha.DatosContrato.Contrato.Codigo, ficha.Numero });
            Assert.Equal(new DateTime(2026, 1, 1), ficha.DatosContrato.FechaAlta);
            // Salary item "2" with key F and amount 1500 comes from the CodConcepto1,
            // ClaveConcepto1 and ImpConcepto1 columns.
            ConceptoSalarialTrabajadorDto salario = Assert.Single(ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador, c => c.CodigoConceptoSalarial == "2");
            Assert.Equal(ClaveCalculoConceptoSalarial.F, salario.ClaveCalculo);
            Assert.Equal(1500m, salario.Importe);
            // The other two rows are stored too, each with its own NIF.
            Assert.Equal(new[] { "61000002T", "61000003R" }, new[] { "AM2", "AM3" }.Select(c => service.GetTrabajadorByCodigoEmpresaYTrabajador(empresa.Codigo, c).NifCif));
            // Carla's blank birth date is stored as null rather than a default date.
            Assert.Null(service.GetTrabajadorByCodigoEmpresaYTrabajador(empresa.Codigo, "AM3").FechaNacimiento);
        }

        [Fact]
        public void AWorkerHiredLaterThanTodayIsNotYetActiveInTheShortList()
        {
            EmpresaSelectableDto empresa = CompanyWithOneCentre("W4", "B55555551");
            var service = ContainerBootstrapper.Resolve<ITrabajadorService>();
            // Both contracts are open-ended. Today's window ends at 23:59:59 today: a hire date of
            // 1/3/2024 falls before it (active), a hire date ten days from today falls after it.
            TrabajadorDto ana = CreateWorkerWithContract(empresa, "Ana", "Garcia", "12345678Z", new DateTime(2024, 3, 1));
            // Ten days ahead of today keeps this hire date in the future on whatever day the test
            // runs.
            TrabajadorDto eva = CreateWorkerWithContract(empresa, "Eva", "Lopez", "55555555K", DateTime.Today.AddDays(10));

            // The short list gives an EstaActivo flag for each worker of the company.
            IList<TrabajadorListDto> lista = service.GetAllTrabajadoresListShort(empresa.Id);
            Assert.True(lista.Single(t => t.Id == ana.Id).EstaActivo);
            Assert.False(lista.Single(t => t.Id == eva.Id).EstaActivo);
        }

        [Fact]
        public void AWorkerWhoseLatestRecordHasNoCentreYetIsListedWithNoContributionAccount()
        {
            EmpresaSelectableDto empresa = CompanyWithOneCentre("W7", "B71717177");
            var service = ContainerBootstrapper.Resolve<ITrabajadorService>();
            TrabajadorDto ana = CreateWorkerWithContract(empresa, "Ana", "Garcia", "12345678Z", new DateTime(2024, 3, 1));
            // The leave closes record 1 on 30 June, so a second record can start on 1 July.
            service.ModificarBaja(ana.Id, new DateTime(2024, 6, 30), new DatosBajaDto { Causa = "Fin de contrato" });
            // A new record from 1 July, saved before its centre is chosen.
            FichaDto segunda = service.NewFicha(service.GetById(ana.Id));
            // The centre NewFicha may have filled in is cleared, to save a record with no centre.
            segunda.DatosIdentificacion.CentroTrabajo = null;
            segunda.DatosContrato.FechaAlta = new DateTime(2024, 7, 1);
            service.SaveFicha(ana.Id, segunda);

            // The company's list shows each worker's latest record: the new one, with no centre and no account.
            TrabajadorListDto fila = Assert.Single(service.GetTrabajadoresByEmpresa(new EmpresaDto { Id = empresa.Id }));
            Assert.Equal(new DateTime(2024, 7, 1), fila.FechaAlta);
            // A missing centre shows as empty strings, not null, for both the centre and its
            // contribution account.
            Assert.Equal(new[] { string.Empty, string.Empty }, new[] { fila.CentroTrabajo, fila.CCCEmpresa });
            // So does the ERE procedures' list from July: record 2, with no centre.
            TrabajadorListEREDto ere = Assert.Single(service.GetTrabajadoresProcedimientosERE(ana.Empresa.Id, new DateTime(2024, 7, 1), new DateTime(2024, 12, 31)));
            // With no centre the ERE row gives centre Id 0 for record 2.
            Assert.Equal(new[] { 2, 0 }, new[] { ere.NumeroFicha, ere.IdCentroTrabajo });
            // Ana goes again, so that the lists of every centre that other tests read have no record with no centre.
            service.Delete(ana.Id);
        }

        [Fact]
        public void AWorkerRehiredInThePeriodIsListedForTheEREProceduresWithTheLatestRecord()
        {
            EmpresaSelectableDto empresa = CompanyWithOneCentre("W8", "B72727274");
            var service = ContainerBootstrapper.Resolve<ITrabajadorService>();
            TrabajadorDto ana = CreateWorkerWithContract(empresa, "Ana", "Garcia", "12345678Z", new DateTime(2024, 3, 1));
            // Record 1 ends on 30 June, leaving a gap until the rehire.
            service.ModificarBaja(ana.Id, new DateTime(2024, 6, 30), new DatosBajaDto { Causa = "Fin de contrato" });
            // Rehired on 1 September in a second record; the first record is then edited and saved again.
            FichaDto segunda = service.NewFicha(service.GetById(ana.Id));
            // The second record gets a centre and CNO code, so it is complete, unlike in the
            // previous test.
            segunda.DatosIdentificacion.CentroTrabajo = service.GetCentros(ana.Empresa.Id).First();
            segunda.DatosIdentificacion.CodigoCNO = service.GetCodigosCno().First();
            segunda.DatosContrato.FechaAlta = new DateTime(2024, 9, 1);
            service.SaveFicha(ana.Id, segunda);
            // ana.Fichas comes from the DTO returned at creation, so it still holds only record 1.
            FichaDto primera = service.GetFicha(ana.Fichas.Single().Id);
            // Saving record 1 after record 2 makes record 1 the last one saved; the listing must
            // still pick record 2.
            primera.DatosIdentificacion.NumeroMatricula = "15";
            service.SaveFicha(ana.Id, primera);

            // Both records fall in 2024: the worker's row is the one with the highest number, 2, hired on 1 September.
            TrabajadorListEREDto fila = Assert.Single(service.GetTrabajadoresProcedimientosERE(ana.Empresa.Id, new DateTime(2024, 1, 1), new DateTime(2024, 12, 31)));
            // Record 2 is the latest by number, so its hire date of 1 September is the one listed.
            Assert.Equal(2, fila.NumeroFicha);
            Assert.Equal(new DateTime(2024, 9, 1), fila.FechaAlta);
        }

        [Fact]
        public void AnInvalidWorkerWithNoRecordGetsATransferCheckResult()
        {
            EmpresaSelectableDto empresa = CompanyWithOneCentre("W5", "B66666660");
            // A new worker of the company with no name or NIF fails validation; its record list is
            // emptied, so there is no centre code to report.
            TrabajadorDto trabajador = ContainerBootstrapper.Resolve<ITrabajadorService>().NewTrabajadorDto(empresa);
            // With the records gone there is no centre to read, which is why CodigoCentro is
            // expected to be null.
            trabajador.Fichas.Clear();

            TraspasoResultadoDto resultado = ContainerBootstrapper.Resolve<ITraspasoResultadoService>().ValidarTrabajador(trabajador);
            // The company code still comes from the worker's company, and the result is flagged
            // REVISAR.
            Assert.Equal(new[] { "W5", null, "REVISAR" }, new[] { resultado.CodigoEmpresa, resultado.CodigoCentro, resultado.ExtraLog });
        }

        [Fact]
        public void ATemporaryContractGetsItsFirstExpiryAndAnOpenEndedOneNone()
        {
            EmpresaSelectableDto empresa = CompanyWithOneCentre("W10", "B77000008");
            var service = ContainerBootstrapper.Resolve<ITrabajadorService>();
            // The worker screen's new record: a contract, hired on 15/1/2026 for 6 months, and the
            // start date typed, which asks the service for the first expiry.
            DatosContratoDto datos = service.NewFicha(service.NewTrabajadorDto(empresa)).DatosContrato;
            datos.FechaAlta = new DateTime(2026, 1, 15);
            // A duration of 6 months is what the temporary contract's expiry is counted from.
            datos.DuracionContratoMeses = 6;

            // Temporary 402: 15/1/2026 + 6 months - 1 day = 14/7/2026.
            datos.Contrato = service.GetContratosConTipos().Single(c => c.Codigo == 402);
            Assert.Equal(new DateTime(2026, 7, 14), service.CalculateFechaVencimientoContrato(datos));
            // Open-ended 100: no expiry.
            datos.Contrato = service.GetContratosConTipos().Single(c => c.Codigo == 100);
            // The same DTO is reused with only the contract swapped, so the null comes from the
            // contract type alone.
            Assert.Null(service.CalculateFechaVencimientoContrato(datos));
        }

        [Fact]
        public void ANewRecordWithNoCentreHasNoTariffYet()
        {
            // A record from the factory has no centre, and GetTarifa is expected to return an
            // empty string, not null.
            Assert.Equal(string.Empty, TrabajadorFactory.CreateFicha(1).GetTarifa());
        }

        [Fact]
        public void ANewImportResultMarkedReviewedIsStored()
        {
            StartFixture.SignIn();
            var service = ContainerBootstrapper.Resolve<ITraspasoResultadoService>();

            // A new result with no Id is passed already marked Revisado, so the save must keep
            // that flag on insert.
            service.SaveOrUpdate(new TraspasoResultadoDto { CodigoEmpresa = "W9", CodigoCentro = "1", CodigoTrabajador = "000001", Error = "NIF", ExtraLog = "REVISAR", Revisado = true });

            // Results from other runs may also be stored, so the one saved here is found by its
            // code W9.
            TraspasoResultadoDto guardado = Assert.Single(service.GetResultadoTraspasoTrabajadores(), r => r.CodigoEmpresa == "W9");
            Assert.True(guardado.Revisado);
        }

        /// <summary>
        /// The salary items tab tells the worker screen's helper that the record's items changed: what
        /// binds to the helper hears that its selectable items and the grid's new-row line are to be read again.
        /// </summary>
        [Fact]
        public void TheWorkerScreensHelperTellsItsBindingsThatTheSelectableSalaryItemsChanged()
        {
            // A helper with empty DTOs and the other three arguments null is enough to raise
            // notifications.
            var helper = new EditTrabajadorHelper(new FichaDto(), new TrabajadorDto(), null, null, null);
            var avisados = new List<string>();
            // The as-cast gives null when the helper does not implement INotifyPropertyChanged,
            // and the assert message then names the failure.
            var notificador = helper as INotifyPropertyChanged;
            Assert.True(notificador != null, "The helper tells no one of its changes");
            // The handler records each property name in the order the helper raises it.
            notificador.PropertyChanged += (o, e) => avisados.Add(e.PropertyName);

            helper.SelectableConceptosSalarialesChanged();

            // Exactly these three names must be raised, in this order, and no others.
            Assert.Equal(new[] { "ConceptosSalarialesCentro", "SelectableConceptosSalariales", "ConceptosSalarialesNewRowPosition" }, avisados);
        }
    }
}
