using System;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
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
    }
}
