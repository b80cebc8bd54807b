using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.BoundedContext;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Xunit;

namespace Ralrolio.Tests
{
    /// <summary>
    /// The screens joining other programs' data: OpenBudget's code translation, ClockIn's incidents.
    /// </summary>
    [Collection("Start")]
    public class InteroperabilityScreensTests
    {
        /// <summary>
        /// TraduccionCodigosOpenBudget: a line added (a company and centre's codes and its OpenBudget
        /// code) and saved, then its OpenBudget code changed and saved, then deleted.
        /// </summary>
        [Fact]
        public void ACodeTranslationLineIsAddedChangedAndDeleted()
        {
            StartFixture.SignIn();
            var service = ContainerBootstrapper.Resolve<ILineaCodigoOpenBudgetService>();
            LineaCodigosOpenBudgetDto linea = service.NewDto();
            linea.CodigoEmpresaiEvolution = "OB1";
            linea.CodigoCentroiEvolution = "01";
            linea.CodigoOpenBudget = "PRES-01";
            service.SaveOrUpdate(linea);

            LineaCodigosOpenBudgetDto guardada = Assert.Single(service.GetAll(), l => l.CodigoEmpresaiEvolution == "OB1");
            Assert.Equal("PRES-01", guardada.CodigoOpenBudget);
            guardada.EnableTrackChanges();
            guardada.CodigoOpenBudget = "PRES-02";
            Assert.True(guardada.HasChanges);
            service.SaveOrUpdate(guardada);
            Assert.Equal("PRES-02", Assert.Single(service.GetAll(), l => l.CodigoEmpresaiEvolution == "OB1").CodigoOpenBudget);

            service.Delete(guardada.Id);
            Assert.DoesNotContain(service.GetAll(), l => l.CodigoEmpresaiEvolution == "OB1");
        }

        /// <summary>
        /// ClockInImportacionIncidenciasDiasYHoras: with a concept of the sample agreement given the
        /// time clock's code H1, a file of the sample company's incidents (a header line, Jorge's 3 units
        /// of H1 on 10 February 2027, and an unknown worker) is read: Jorge's line is that concept's
        /// variation of February, the other an error; the ticked line imported is a variation of Jorge's
        /// last record.
        /// </summary>
        [Fact]
        public void TheTimeClocksIncidentsFileIsReadAndTheTickedOnesSavedAsVariations()
        {
            StartFixture.SignIn();
            var repositorio = ContainerBootstrapper.Resolve<IRepositoryFactory>();
            Trabajador jorge = repositorio.GetAll<Trabajador>().First(t => t.Nombre == "Jorge");
            StartFixture.ChooseCompany(jorge.Empresa.Empresa.Id);
            var convenio = jorge.UltimaFicha().DatosIdentificacion.ConvenioColectivo;
            var concepto = convenio.ConceptosSalariales.OrderBy(c => c.Codigo).First();
            concepto.CodAppExt = "H1";
            repositorio.SaveOrUpdate(convenio);
            int fichaId = jorge.UltimaFicha().Id, codigo = concepto.Codigo;
            string empresa = jorge.Empresa.Empresa.Codigo;

            var service = ContainerBootstrapper.Resolve<ITrabajadorService>();
            var lineas = new List<string> { "Empresa;NIF;Fecha;Incidencia;Cantidad", $"{empresa};{jorge.NifCif};2027-02-10;H1;3", $"{empresa};00000000T;2027-02-10;H1;1" };
            IList<IncidenciaImportacionDto> incidencias = service.GetDataFileImportacionIncidencias(ref lineas);
            Assert.Single(incidencias, i => i.IsError && i.Observacion.Contains("00000000T"));
            IncidenciaImportacionDto leida = Assert.Single(incidencias, i => !i.IsError);
            Assert.Equal(jorge.Id, leida.Trabajador.Id);
            var variacion = Assert.IsType<VariacionConceptoSalarialTrabajadorDto>(leida.Variacion);
            Assert.Equal(new[] { 2027, 2 }, new[] { variacion.Anyo, variacion.Mes });

            leida.IsSelected = true;
            service.ImportFileImportacionIncidencias(new List<IncidenciaImportacionDto> { leida });
            using (var context = new RalrolioUnitOfWork())
                Assert.Single(context.Set<Ficha>().Where(f => f.Id == fichaId).SelectMany(f => f.Variaciones).OfType<VariacionConceptoSalarialTrabajador>()
                    .Where(v => v.Anyo == 2027 && v.Mes == 2 && v.Concepto.Codigo == codigo).ToList());
        }
    }
}
