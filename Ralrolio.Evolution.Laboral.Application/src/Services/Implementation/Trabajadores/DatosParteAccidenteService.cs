/*
 * Serves the lookup lists for accident-report data, one catalog entity per method. Every method
 * reads all rows of its entity through the injected repository factory and maps them to the
 * matching DTO, with no filtering, ordering or state beyond the dependencies set in the
 * constructor.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DatosParte;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DatosParte;

using System.Collections.Generic;

using Ralrolio.Core.Application.Dto;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public class DatosParteAccidenteService : IDatosParteAccidenteService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region Atributos

        /// <summary>
        /// Set once in the constructor and read by every lookup method below; being protected, it
        /// is also reachable from derived classes.
        /// </summary>
        protected IRepositoryFactory repositoryFactory { get; set; }
        protected ITypeAdapter typeAdapter { get; set; }


        #endregion

        #region Constructor
        /// <summary>
        /// Both dependencies are stored as given with no null check, so a null factory only shows
        /// up when a lookup method runs.
        /// </summary>
        public DatosParteAccidenteService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter)
        {
            this.repositoryFactory = repositoryFactory;
            this.typeAdapter = typeAdapter;
        }
        #endregion

        /// <summary>
        /// Returns every LugarAccidente row mapped to its DTO, in whatever order the repository
        /// yields them.
        /// </summary>
        public IEnumerable<LugarAccidenteDto> GetAllLugarAccidente() {
            return repositoryFactory.GetAll<LugarAccidente>().ProjectedAsCollection<LugarAccidente, LugarAccidenteDto>();
        }

        public IEnumerable<TipoTrabajoDto> GetAllTiposTrabajo() {
            return repositoryFactory.GetAll<TipoTrabajo>().ProjectedAsCollection<TipoTrabajo, TipoTrabajoDto>();
        }

        public IEnumerable<ActividadFisicaDto> GetAllActividadesFisicas() {
            return repositoryFactory.GetAll<ActividadFisica>().ProjectedAsCollection<ActividadFisica, ActividadFisicaDto>();
        }

        /// <summary>
        /// Like the other lookups, this one applies no specification, so inactive or unused catalog
        /// rows are returned along with the rest.
        /// </summary>
        public IEnumerable<AgenteMaterialDto> GetAllAgentesMateriales() {
            return repositoryFactory.GetAll<AgenteMaterial>().ProjectedAsCollection<AgenteMaterial, AgenteMaterialDto>();
        }

        public IEnumerable<ComoSeHaLesionadoDto> GetAllComoSeHaLesionado() {
            return repositoryFactory.GetAll<ComoSeHaLesionado>().ProjectedAsCollection<ComoSeHaLesionado, ComoSeHaLesionadoDto>();
        }

        public IEnumerable<DesviacionDto> GetAllDesviaciones() {
            return repositoryFactory.GetAll<Desviacion>().ProjectedAsCollection<Desviacion, DesviacionDto>();
        }

        public IEnumerable<LesionDto> GetAllLesiones() {
            return repositoryFactory.GetAll<Lesion>().ProjectedAsCollection<Lesion, LesionDto>();
        }

        /// <summary>
        /// Body parts are read the same way as the other catalogs: every row, projected field by
        /// field into ParteDelCuerpoDto.
        /// </summary>
        public IEnumerable<ParteDelCuerpoDto> GetAllPartesDelCuerpo() {
            return repositoryFactory.GetAll<ParteDelCuerpo>().ProjectedAsCollection<ParteDelCuerpo, ParteDelCuerpoDto>();
        }

    }
}
