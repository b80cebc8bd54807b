using System;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Services.Interfaces.Bancos;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Xunit;

namespace Ralrolio.Tests
{
    /// <summary>
    /// The master tables' screens (EditableList...ViewModel on BaseEditableListViewModel) followed
    /// through their service calls, in their order: New adds a row of NewDto, Save sends each new or
    /// changed row to SaveOrUpdate, Delete calls Delete (with the screen's own step where it has one).
    /// </summary>
    [Collection("Start")]
    public class MasterScreenTests
    {
        [Fact]
        public void ATaxOfficeAnEmploymentOfficeAndAMutualAreAddedOnTheirLists()
        {
            StartFixture.SignIn();
            // None is seeded.
            Anyadida(ContainerBootstrapper.Resolve<IAdministracionHaciendaService>(), h => { h.Codigo = "08601"; h.Administracion = "Barcelona-Sants"; }, h => h.Codigo + h.Administracion);
            Anyadida(ContainerBootstrapper.Resolve<IAgenciaINEMService>(), o => { o.Codigo = "08019"; o.OficinaEmpleo = "Barcelona-Sant Martí"; }, o => o.Codigo + o.OficinaEmpleo);
            Anyadida(ContainerBootstrapper.Resolve<IMutuaAccidenteService>(), m => { m.Codigo = "991"; m.Nombre = "Mutua de prueba"; }, m => m.Codigo + m.Nombre);
        }

        /// <summary>
        /// The list's New adds a row of NewDto, its fields are typed in, Save sends it to SaveOrUpdate and
        /// the rows are read again: one of them holds what was typed.
        /// </summary>
        private static void Anyadida<TDto>(IBaseService<TDto> lista, Action<TDto> teclear, Func<TDto, string> datos) where TDto : BaseDto
        {
            TDto fila = lista.NewDto();
            teclear(fila);
            lista.SaveOrUpdate(fila);
            Assert.Contains(lista.GetAll(), f => datos(f) == datos(fila));
        }

        [Fact]
        public void ATrainingCourseIsAddedEditedRefusedTwiceOverAndDeletedWithTheWorkersLinks()
        {
            StartFixture.SignIn();
            var cursos = ContainerBootstrapper.Resolve<IFormacionComplementariaService>();
            var curso = cursos.NewDto();
            curso.Codigo = 901;
            curso.Descripcion = "Prevención";
            curso = cursos.SaveOrUpdate(curso);
            curso.Descripcion = "Prevención de riesgos";
            cursos.SaveOrUpdate(curso);
            Assert.Equal("Prevención de riesgos", cursos.GetAll().Single(c => c.Codigo == 901).Descripcion);

            // A second row of the same code is refused.
            var otro = cursos.NewDto();
            otro.Codigo = 901;
            Assert.Throws<DuplicateException>(() => cursos.SaveOrUpdate(otro));

            // The worker's training screen can now choose the course.
            var formaciones = ContainerBootstrapper.Resolve<IFormacionComplementariaTrabajadorService>();
            var trabajadorId = ContainerBootstrapper.Resolve<IRepositoryFactory>().GetAll<Trabajador>().First().Id;
            var formacion = formaciones.NewDto();
            formacion.Trabajador = ContainerBootstrapper.Resolve<ITrabajadorService>().GetById(trabajadorId);
            formacion.Fecha = new DateTime(2026, 3, 1);
            formacion.FormacionComplementaria = cursos.GetAll().Single(c => c.Codigo == 901);
            formaciones.SaveOrUpdate(formacion);
            Assert.Contains(formaciones.GetFormacionesTrabajador(trabajadorId), f => f.FormacionComplementaria.Codigo == 901);

            // Deleting a course a worker holds is refused; on the user's word the links go, then the course.
            Assert.Throws<ReferenceConstraintException>(() => cursos.Delete(curso.Id));
            cursos.BorrarFormacionComplementariaTrabajador(curso.Id);
            cursos.Delete(curso.Id);
            Assert.DoesNotContain(cursos.GetAll(), c => c.Codigo == 901);
            Assert.DoesNotContain(formaciones.GetFormacionesTrabajador(trabajadorId), f => f.FormacionComplementaria?.Codigo == 901);
        }

        [Fact]
        public void AnAgencyAPositionAndAnAnnotationTypeInUseAreTakenOffWhatUsesThemBeforeTheyGo()
        {
            StartFixture.SignIn();
            var agencias = ContainerBootstrapper.Resolve<IAgenciaColocacionService>();
            var agencia = agencias.NewDto();
            agencia.Codigo = "9901";
            agencia.Descripcion = "Agencia de prueba";
            agencia = agencias.SaveOrUpdate(agencia);
            var puestos = ContainerBootstrapper.Resolve<IPuestoTrabajoService>();
            var puesto = puestos.NewDto();
            puesto.Codigo = 991;
            puesto.Descripcion = "Mozo";
            puesto.Valor = 1;
            puesto = puestos.SaveOrUpdate(puesto);
            var tipos = ContainerBootstrapper.Resolve<ITipoAnotacionService>();
            var tipo = tipos.NewDto();
            tipo.Codigo = "T91";
            tipo.Nombre = "Aviso";
            tipo = tipos.SaveOrUpdate(tipo);

            // A worker's record with the agency and the position, as the worker screen sets them,
            // and a company annotation of the type, as the annotations screen saves it.
            var r = ContainerBootstrapper.Resolve<IRepositoryFactory>();
            var datos = r.GetAll<DatosIdentificacion>().First();
            datos.AgenciaColocacion = r.GetById<AgenciaColocacion>(agencia.Id);
            datos.PuestoDeTrabajo = r.GetById<PuestoTrabajo>(puesto.Id);
            r.SaveOrUpdate(datos);
            var anotaciones = ContainerBootstrapper.Resolve<IAnotacionService>();
            var anotacion = anotaciones.NewDto();
            anotacion.EmpresaLaboral = ContainerBootstrapper.Resolve<IEmpresaLaboralService>().GetAllEmpresasListado().First();
            anotacion.Descripcion = "Revisar contrato";
            anotacion.Fecha = new DateTime(2026, 2, 1);
            anotacion.TipoAnotacion = tipo;
            anotacion = anotaciones.SaveOrUpdate(anotacion);

            // Each delete is refused; on the user's word the screen's own step undoes the uses and deletes.
            Assert.Throws<ReferenceConstraintException>(() => agencias.Delete(agencia.Id));
            agencias.DesasignarYBorrarAgencia(agencia.Id);
            Assert.Throws<ReferenceConstraintException>(() => puestos.Delete(puesto.Id));
            puestos.DeleteReferences(puesto.Id);
            puestos.Delete(puesto.Id);
            Assert.Throws<ReferenceConstraintException>(() => tipos.Delete(tipo.Id));
            tipos.EliminarAnotacionAsociadas(tipo);
            tipos.Delete(tipo.Id);

            Assert.DoesNotContain(agencias.GetAll(), a => a.Codigo == "9901");
            Assert.DoesNotContain(puestos.GetAll(), p => p.Codigo == 991);
            Assert.DoesNotContain(tipos.GetAll(), t => t.Codigo == "T91");
            var leidos = ContainerBootstrapper.Resolve<IRepositoryFactory>().GetById<DatosIdentificacion>(datos.Id);
            Assert.Null(leidos.AgenciaColocacion);
            Assert.Null(leidos.PuestoDeTrabajo);
            var nota = ContainerBootstrapper.Resolve<IAnotacionService>().GetById(anotacion.Id);
            Assert.Equal("Revisar contrato", nota.Descripcion);
            Assert.Null(nota.TipoAnotacion);
        }

        [Fact]
        public void TheBanksCountriesAndTaxHeadingsTablesAreServedHere()
        {
            StartFixture.SignIn();
            // Their screens save through the local services (no application server runs).
            var bancos = ContainerBootstrapper.Resolve<IBancoService>();
            var banco = bancos.NewDto();
            banco.Codigo = "9991";
            banco.Nombre = "Banco de prueba";
            bancos.SaveOrUpdate(banco);
            var paises = ContainerBootstrapper.Resolve<IPaisService>();
            var pais = paises.NewDto();
            pais.Codigo = 991;
            pais.CodigoISO = "ZZ";
            pais.Nombre = "Pais de prueba";
            paises.SaveOrUpdate(pais);
            var epigrafes = ContainerBootstrapper.Resolve<IEpigrafeService>();
            var epigrafe = epigrafes.NewDto();
            epigrafe.Seccion = SeccionEnum.Profesionales;
            epigrafe.Codigo = "999";
            epigrafe.Nombre = "Epigrafe de prueba";
            epigrafes.SaveOrUpdate(epigrafe);

            Assert.Contains(bancos.GetAll(), b => b.Codigo == "9991");
            Assert.Contains(paises.GetAll(), p => p.Codigo == 991);
            Assert.Contains(epigrafes.GetAll(), e => e.Codigo == "999");
        }
    }
}
