using System;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Laboral.Application.Services.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Xunit;

namespace Ralrolio.Tests
{
    [Collection("Start")]
    public class PayrollTests
    {
        [Fact]
        public void TheCalculationFindsTheGeneralRegimesFiguresOf2026ByTheRegime()
        {
            StartFixture.SignIn();
            var repositoryFactory = ContainerBootstrapper.Resolve<IRepositoryFactory>();
            var marzo = new DateTime(2026, 3, 1);

            CotizacionRegimenGeneral tipos = CalculoNominaFactory.ObtenerBasesCotizacionDelPeriodo<CotizacionRegimenGeneral>(repositoryFactory, marzo, "0111");
            Assert.Equal(new[] { 23.60m, 4.70m, 5.50m, 1.55m, 0.75m, 0.15m, 5101.20m },
                new[] { tipos.ContingenciasComunesEmpresa, tipos.ContingenciasComunesTrabajador, tipos.DesempleoContratosIndefinidosEmpresa,
                        tipos.DesempleoContratosIndefinidosTrabajador, tipos.EquidadIntergeneracionalMEIEmpresa, tipos.EquidadIntergeneracionalMEITrabajador,
                        tipos.LimiteMaximoMensualBAT });

            Regimen general = repositoryFactory.GetAll<Regimen>().Single(r => r.CodigoSeguridadSocial == "0111");
            GrupoTarifa grupo = CalculoNominaFactory.ObtenerGrupoTarifaPorRegimenYFecha(repositoryFactory, general, marzo);
            LimiteGrupoTarifa auxiliares = grupo.ObtenerLimiteDelGrupo(7);
            Assert.Equal(1424.50m, auxiliares.MinimoMes);
            Assert.Equal(5101.20m, auxiliares.MaximoMes);
            Assert.Equal(5101.20m / 30, CalculoNominaFactory.ObtenerLimiteMaximoDiarioCP(repositoryFactory,
                repositoryFactory.GetAll<Trabajador>().First().UltimaFicha(), marzo));
        }

        [Fact]
        public void TheStartsSeedMakesTheSampleCompanyWorkersWithTheirSalary()
        {
            StartFixture.SignIn();
            var repositoryFactory = ContainerBootstrapper.Resolve<IRepositoryFactory>();

            var trabajadores = repositoryFactory.GetAll<Trabajador>().ToList();

            Assert.Contains(trabajadores, t => t.Nombre == "Selina");
            Assert.All(trabajadores, t => Assert.Contains(t.UltimaFicha().DatosConceptosSalariales.ConceptosSalarialesTrabajador,
                c => c.ConceptoSalarialMaestro.Codigo == 2));
        }

        [Fact]
        public void AnAgreementTakesTheDefaultSalaryConceptsThoseWithoutACraConceptToo()
        {
            StartFixture.SignIn();
            var repositoryFactory = ContainerBootstrapper.Resolve<IRepositoryFactory>();

            var conceptos = ConvenioHelper.GetConceptosSalarialesPorDefecto(repositoryFactory, null, null, null);

            Assert.Contains(conceptos, c => c.Codigo == 400 && c.ConceptoCRA == null);
        }
    }
}
