using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Xunit;

namespace Ralrolio.Tests
{
    /// <summary>The payroll process screens of the worker menu (mass variations, rectification...), followed through their service calls.</summary>
    [Collection("Start")]
    public class PayrollProcessScreensTests
    {
        /// <summary>A sample worker, signed in with the worker's company chosen, as the screens' worker grid lists it for the month.</summary>
        private static TrabajadorListadoDto ComoLoListaLaPantalla(string nombre, DateTime mes, out Trabajador trabajador)
        {
            StartFixture.SignIn();
            trabajador = ContainerBootstrapper.Resolve<IRepositoryFactory>().GetAll<Trabajador>().First(t => t.Nombre == nombre);
            StartFixture.ChooseCompany(trabajador.Empresa.Id);
            int id = trabajador.Id;
            var listado = ContainerBootstrapper.Resolve<IListadoService>();
            return listado.GetTrabajadores(listado.GetEmpresasCentros().SelectMany(e => e.Centros).ToList(), mes, mes.EndOfMonth()).Single(t => t.Id == id);
        }

        [Fact]
        public void ProcVariacionesMasivasSavesATemplateAndGivesTheTickedWorkerItsConceptForTheMonth()
        {
            // Mariana ticked in the grid for November 2026; a new template with the master concept 6 (agreement plus).
            TrabajadorListadoDto trabajador = ComoLoListaLaPantalla("Mariana", new DateTime(2026, 11, 1), out Trabajador mariana);
            var service = ContainerBootstrapper.Resolve<IPlantillaVariacionService>();
            PlantillaVariacionMasivaDto plantilla = service.CreatePlantillaVariacionMasiva();
            plantilla.Codigo = plantilla.Nombre = "H42";
            ConceptoMaestroPlantillaVariacionMasivaDto plus = service.CreateConceptoPlantillaVariacionMasiva();
            plus.Codigo = 6;
            plus.Descripcion = "Plus Convenio";
            plantilla.ConceptosSalarialesMaestros = new ObservableCollection<ConceptoMaestroPlantillaVariacionMasivaDto> { plus };
            service.SavePlantillaVariacionMasiva(plantilla);

            // The template read back from the list the screen offers; 250 entered for its concept and applied.
            PlantillaVariacionMasivaDto guardada = service.GetAllPlantillas().Single(p => p.Codigo == "H42");
            int codigo = Assert.Single(guardada.ConceptosSalarialesMaestros).Codigo;
            string aviso = service.IntroducirVariacion(trabajador.CodigoEmpresa, trabajador.CodigoTrabajador, trabajador.NumeroFicha, codigo.ToString(),
                250m, 2026, 11, ClaveCalculoConceptoSalarial.F);
            Assert.Equal(string.Format("Nueva variación: concepto 6 en ficha {0} (11/2026)", trabajador.NumeroFicha), aviso);

            // The worker's record now holds the month's variation of concept 6: 250, key F.
            VariacionConceptoSalarialTrabajador variacion = Assert.Single(ContainerBootstrapper.Resolve<IRepositoryFactory>().GetAll<Trabajador>()
                .Where(t => t.Id == mariana.Id).SelectMany(t => t.Fichas).SelectMany(f => f.Variaciones).OfType<VariacionConceptoSalarialTrabajador>()
                .Where(v => v.Anyo == 2026 && v.Mes == 11).ToList());
            Assert.Equal(new object[] { 6, 250m, ClaveCalculoConceptoSalarial.F }, new object[] { variacion.Concepto.Codigo, variacion.Importe, variacion.Clave });
        }
    
        [Fact]
        public void ProcVariacionesMasivasAnswersARowWithAnEmptyConceptWithAMessage()
        {
            // Mariana's spreadsheet row for November 2026 with the concept cell left empty: the row gets a message, the import goes on.
            TrabajadorListadoDto trabajador = ComoLoListaLaPantalla("Mariana", new DateTime(2026, 11, 1), out Trabajador mariana);
            string aviso = ContainerBootstrapper.Resolve<IPlantillaVariacionService>().IntroducirVariacion(trabajador.CodigoEmpresa, trabajador.CodigoTrabajador,
                trabajador.NumeroFicha, string.Empty, 250m, 2026, 11, ClaveCalculoConceptoSalarial.F);
            Assert.Equal("El concepto  no es correcto", aviso);
        }

        [Fact]
        public void ListRectificacionCalculoSavesTheCorrectedCalculationAndDeletesTheLaterPayslips()
        {
            // Mariana at 3,000 a month, July and August 2026 calculated; July's payslip chosen in the screen.
            var julio = new DateTime(2026, 7, 1);
            Trabajador mariana = ArrearsTests.TrabajadorConNominas("Mariana", 3000m, julio, julio.AddMonths(1));
            var service = ContainerBootstrapper.Resolve<INominasService>();
            NominaDto nomina = service.ObtenerNominasDelPeriodo(julio, julio.EndOfMonth(), mariana.Id).Single();
            DatosCalculoNominaDto datos = service.GetDatosCalculoNominaFromNomina(nomina.Id);

            // The month's IRPF totals, which the calculation stores in the program and skips while a test assembly is
            // loaded (CalculoNominaBase.CalcularAcumuladoIRPF), made from the payslip as the calculation makes them.
            var repositoryFactory = ContainerBootstrapper.Resolve<IRepositoryFactory>();
            new CalculoAcumuladoIRPF(null, repositoryFactory).ActualizarAcumuladoIRPF(repositoryFactory.GetById<Nomina>(nomina.Id));

            // Rectificar: the contribution base corrected by 100 and saved with the payslip; the later payslips of the year deleted.
            decimal bcc = datos.BCC + 100m;
            datos.BCC = bcc;
            service.RectificarCalculo(nomina, datos, false);
            service.EliminarNominasPosteriores(nomina.IdFicha, julio.AddMonths(1), julio.EndOfYear());

            // Consultar again: July keeps its payslip with the corrected base, August has none left.
            NominaDto rectificada = service.ObtenerNominasDelPeriodo(julio, julio.EndOfMonth(), mariana.Id).Single();
            Assert.Equal(nomina.Id, rectificada.Id);
            Assert.Equal(bcc, service.GetDatosCalculoNominaFromNomina(rectificada.Id).BCC);
            Assert.Empty(service.ObtenerNominasDelPeriodo(julio.AddMonths(1), julio.AddMonths(1).EndOfMonth(), mariana.Id));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ListRectificacionCalculoRecalculatesTheMonthsIrpfTotalsAndTheDeclaredOnesOnlyWhenAsked(bool modificarDeclarados)
        {
            // Mariana at 3,000 a month, May 2026 calculated: the payslip withholds 18%, 540 (concept 420).
            var mayo = new DateTime(2026, 5, 1);
            Trabajador mariana = ArrearsTests.TrabajadorConNominas("Mariana", 3000m, mayo);
            var service = ContainerBootstrapper.Resolve<INominasService>();
            NominaDto nomina = service.ObtenerNominasDelPeriodo(mayo, mayo.EndOfMonth(), mariana.Id).Single();

            // The month's IRPF totals as the calculation stores them (skipped while a test assembly is loaded): the
            // original, and the declared copy pointing to it, both withholding 540.
            var repositoryFactory = ContainerBootstrapper.Resolve<IRepositoryFactory>();
            var calculo = new CalculoAcumuladoIRPF(null, repositoryFactory);
            AcumuladoIRPF original = calculo.CalculateAcumuladoIRPF(repositoryFactory.GetById<Nomina>(nomina.Id));
            repositoryFactory.SaveOrUpdate(original);
            AcumuladoIRPF declarado = calculo.CalculateAcumuladoIRPF(repositoryFactory.GetById<Nomina>(nomina.Id));
            declarado.IdOriginal = original.Id;
            repositoryFactory.SaveOrUpdate(declarado);
            Assert.Equal(540m, declarado.Retenciones);

            // Rectificar with the payslip's withholding corrected to 550: the original total takes it, the declared one
            // only when the declared totals may be changed.
            nomina.ConceptosSalariales.Single(c => c.Codigo == "420").Deduccion = 550m;
            service.RectificarCalculo(nomina, service.GetDatosCalculoNominaFromNomina(nomina.Id), modificarDeclarados);
            repositoryFactory = ContainerBootstrapper.Resolve<IRepositoryFactory>();
            Assert.Equal(new decimal?[] { 550m, modificarDeclarados ? 550m : 540m },
                new[] { repositoryFactory.GetById<AcumuladoIRPF>(original.Id).Retenciones, repositoryFactory.GetById<AcumuladoIRPF>(declarado.Id).Retenciones });
        }
    
        [Fact]
        public void GestionDespachoWritesOneLinePerMonthOfTheCompanysYearWithItsHiresAndWorkers()
        {
            // A company of the test's own with one worker hired on 10 May 2023 and no payslips; the 2023 file.
            EmpresaSelectableDto empresa = WorkerTests.CompanyWithOneCentre("GD", "B11111119");
            WorkerTests.CreateWorkerWithContract(empresa, "Rosa", "Gil", "77777777B", new DateTime(2023, 5, 10));
            string ruta = Path.Combine(Path.GetTempPath(), "h42GestionDespacho.txt");
            Assert.True(ContainerBootstrapper.Resolve<IListadoService>().GenerarFicheroGestionDespacho(2023, ruta));

            // Its lines: January to April count nothing and are left out; May has the hire and one worker on the
            // payroll, June to December the worker only (code;NIF;business name, none given here;year;month;payslips;settlements;
            // hires;leavers;workers).
            string[] lineas = File.ReadAllLines(ruta).Where(l => l.StartsWith("GD;")).ToArray();
            Assert.Equal(8, lineas.Length);
            Assert.Equal("GD;B11111119;;2023;5;0;0;1;0;1", lineas[0]);
            Assert.Equal("GD;B11111119;;2023;12;0;0;0;0;1", lineas[7]);
        }
    }
}
