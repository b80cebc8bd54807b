/*
 * Maps declaration DTOs for each supported model and territory onto their domain entities, saves
 * them, and returns the stored entity projected back to the same DTO type. SaveOrUpdate checks the
 * permission first. EntityFromDto then picks the concrete entity type from the DTO's runtime type.
 * The generic EntityFromDtoModelo either creates a fresh model through the factory or loads the
 * stored one by id, then copies property values across. For annual models (190 and 296), the child
 * Registros collection is rebuilt from the DTO. The class also supplies the read permission name,
 * a validation that accepts every entity, and lists of period types.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Domain.Factories.Declaraciones;
using Ralrolio.Evolution.Application.Dto.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class DeclaracionService :
        BaseService<Declaracion, DeclaracionDto>, IDeclaracionService
    {
        /// <summary>
        /// Each branch builds the entity, saves it through InternalSaveOrUpdate and projects the
        /// result to the same concrete DTO type that came in, so a Modelo190VizcayaDto input yields
        /// a Modelo190VizcayaDto output rather than a plain DeclaracionDto. A DTO whose type
        /// matches none of the branches is neither mapped nor saved, and the method returns null.
        /// </summary>
        public override DeclaracionDto SaveOrUpdate(DeclaracionDto dto)
        {
            Declaracion entity = null;
            // Runs before any entity is built or saved, so the permission check happens ahead of
            // every repository read and write in this method.
            CheckPermission(CrudPermission, "SaveOrUpdate");

            if (dto is Modelo111GuipuzcoaDto)
            {
                entity = EntityFromDto(dto);
                return InternalSaveOrUpdate(entity).ProjectedAs<Modelo111GuipuzcoaDto>(TypeAdapter);
            }
            if (dto is Modelo111NavarraDto)
            {
                entity = EntityFromDto(dto);
                return InternalSaveOrUpdate(entity).ProjectedAs<Modelo111NavarraDto>(TypeAdapter);
            }
            if (dto is Modelo111VizcayaDto)
            {
                entity = EntityFromDto(dto);
                return InternalSaveOrUpdate(entity).ProjectedAs<Modelo111VizcayaDto>(TypeAdapter);
            }
            if (dto is Modelo111AlavaDto)
            {
                entity = EntityFromDto(dto);
                return InternalSaveOrUpdate(entity).ProjectedAs<Modelo111AlavaDto>(TypeAdapter);
            }
            if (dto is Modelo111AEATDto)
            {
                entity = EntityFromDto(dto);
                return InternalSaveOrUpdate(entity).ProjectedAs<Modelo111AEATDto>(TypeAdapter); 
            }
            if (dto is Modelo216NavarraDto)
            {
                entity = EntityFromDto(dto);
                return InternalSaveOrUpdate(entity).ProjectedAs<Modelo216NavarraDto>(TypeAdapter);
            }
            if (dto is Modelo216AEATDto)
            {
                entity = EntityFromDto(dto);
                return InternalSaveOrUpdate(entity).ProjectedAs<Modelo216AEATDto>(TypeAdapter);
            }
            if (dto is Modelo190NavarraDto)
            {
                entity = EntityFromDto(dto);
                return InternalSaveOrUpdate(entity).ProjectedAs<Modelo190NavarraDto>(TypeAdapter);
            }
            if (dto is Modelo190GuipuzcoaDto)
            {
                entity = EntityFromDto(dto);
                return InternalSaveOrUpdate(entity).ProjectedAs<Modelo190GuipuzcoaDto>(TypeAdapter);
            }
            if (dto is Modelo190VizcayaDto)
            {
                entity = EntityFromDto(dto);
                return InternalSaveOrUpdate(entity).ProjectedAs<Modelo190VizcayaDto>(TypeAdapter);
            }
            if (dto is Modelo190AlavaDto)
            {
                entity = EntityFromDto(dto);
                return InternalSaveOrUpdate(entity).ProjectedAs<Modelo190AlavaDto>(TypeAdapter);
            }
            if (dto is Modelo190AEATDto)
            {
                entity = EntityFromDto(dto);
                return InternalSaveOrUpdate(entity).ProjectedAs<Modelo190AEATDto>(TypeAdapter);
            }
            if (dto is Modelo296NavarraDto)
            {
                entity = EntityFromDto(dto);
                return InternalSaveOrUpdate(entity).ProjectedAs<Modelo296NavarraDto>(TypeAdapter);
            }
            if (dto is Modelo296AEATDto)
            {
                entity = EntityFromDto(dto);
                return InternalSaveOrUpdate(entity).ProjectedAs<Modelo296AEATDto>(TypeAdapter);
            }
            return null;
        }

        /// <summary>
        /// Dispatches on the DTO's runtime type to the matching pair of DTO and entity types, all
        /// handled by EntityFromDtoModelo. An unrecognised DTO type falls through to the final
        /// return with entity still null.
        /// </summary>
        public override Declaracion EntityFromDto(DeclaracionDto dto)
        {
            Declaracion entity = null;
            if (dto is Modelo111GuipuzcoaDto)
            {
                entity = EntityFromDtoModelo<Modelo111GuipuzcoaDto,Modelo111Guipuzcoa>((Modelo111GuipuzcoaDto)dto);
                return entity;
            }
            if (dto is Modelo111NavarraDto)
            {
                entity = EntityFromDtoModelo<Modelo111NavarraDto, Modelo111Navarra>((Modelo111NavarraDto)dto);
                return entity;
            }
            if (dto is Modelo111VizcayaDto)
            {
                entity = EntityFromDtoModelo<Modelo111VizcayaDto, Modelo111Vizcaya>((Modelo111VizcayaDto)dto);
                return entity;
            }
            if (dto is Modelo111AlavaDto)
            {
                entity = EntityFromDtoModelo<Modelo111AlavaDto, Modelo111Alava>((Modelo111AlavaDto)dto);
                return entity;
            }
            if (dto is Modelo111AEATDto)
            {
                entity = EntityFromDtoModelo<Modelo111AEATDto, Modelo111AEAT>((Modelo111AEATDto)dto);
                return entity;
            }
            if (dto is Modelo216NavarraDto)
            {
                entity = EntityFromDtoModelo<Modelo216NavarraDto, Modelo216Navarra>((Modelo216NavarraDto)dto);
                return entity;
            }
            if (dto is Modelo216AEATDto)
            {
                entity = EntityFromDtoModelo<Modelo216AEATDto, Modelo216AEAT>((Modelo216AEATDto)dto);
                return entity;
            }
            if (dto is Modelo190NavarraDto)
            {
                entity = EntityFromDtoModelo<Modelo190NavarraDto, Modelo190Navarra>((Modelo190NavarraDto)dto);
                return entity;
            }
            if (dto is Modelo190GuipuzcoaDto)
            {
                entity = EntityFromDtoModelo<Modelo190GuipuzcoaDto, Modelo190Guipuzcoa>((Modelo190GuipuzcoaDto)dto);
                return entity;
            }
            if (dto is Modelo190VizcayaDto)
            {
                entity = EntityFromDtoModelo<Modelo190VizcayaDto, Modelo190Vizcaya>((Modelo190VizcayaDto)dto);
                return entity;
            }
            if (dto is Modelo190AlavaDto)
            {
                entity = EntityFromDtoModelo<Modelo190AlavaDto, Modelo190Alava>((Modelo190AlavaDto)dto);
                return entity;
            }
            if (dto is Modelo190AEATDto)
            {
                entity = EntityFromDtoModelo<Modelo190AEATDto, Modelo190AEAT>((Modelo190AEATDto)dto);
                return entity;
            }
            if (dto is Modelo296NavarraDto)
            {
                entity = EntityFromDtoModelo<Modelo296NavarraDto, Modelo296Navarra>((Modelo296NavarraDto)dto);
                return entity;
            }
            if (dto is Modelo296AEATDto)
            {
                entity = EntityFromDtoModelo<Modelo296AEATDto, Modelo296AEAT>((Modelo296AEATDto)dto);
                return entity;
            }
            return entity;
        }

        /// <summary>
        /// Produces the entity that the DTO describes. A new DTO gets a fresh instance from
        /// DeclaracionFactory, and an existing one is loaded by its Id. Either way, property values
        /// are then copied from the DTO before the entity is returned.
        /// </summary>
        private TEntity EntityFromDtoModelo<TDto,TEntity>(TDto dto)
            where TDto : DeclaracionDto
            where TEntity : Declaracion, new()
        {
            TEntity entity = null;
            if (dto.IsNew)
            {
                // For a new DTO, only the Id of its Periodo is used here: the period is reloaded
                // from the repository so the factory receives the stored TipoPeriodo instead of
                // the DTO's copy.
                if (dto.Periodo != null)
                {
                    var periodo = RepositoryFactory.GetById<TipoPeriodo>(dto.Periodo.Id);
                    entity = DeclaracionFactory.CreateModelo<TEntity>(periodo);
                }
                else
                {
                    // The cast gives the null argument the TipoPeriodo type that the factory call
                    // takes.
                    entity = DeclaracionFactory.CreateModelo<TEntity>((TipoPeriodo)null);                    
                }
            }
            else
                entity = RepositoryFactory.GetById<TEntity>(dto.Id);

            // Annual models carry a Registros collection that needs item-by-item handling, so they
            // take the annual copy path; every other entity type takes the simpler copy of Periodo
            // and Estado.
            if (entity is Modelo190 || entity is Modelo296)
                entity = CopyPropertiesValuesModeloAnual(dto, entity);
            else
                entity = CopyPropertiesValuesModelo(dto, entity);

            return entity;

        }

        /// <summary>
        /// Copies the DTO's values onto the entity, then onto its Periodo and Estado objects. The
        /// value returned by each replicator call is assigned back, so the entity keeps whatever
        /// instance the replicator hands back.
        /// </summary>
        private static TEntity CopyPropertiesValuesModelo<TDto, TEntity>(TDto dto, TEntity entity)
            where TDto : DeclaracionDto
            where TEntity : Declaracion
        {
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, dto);
            entity.Periodo = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.Periodo, dto.Periodo);
            entity.Estado = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.Estado, dto.Estado);
            // Points the Estado at the same Periodo instance the declaration holds, so both refer
            // to one period object. This step is skipped when the copy leaves Estado null.
            if (entity.Estado != null)
                entity.Estado.Periodo = entity.Periodo;
            return entity;
        }

        /// <summary>
        /// DTO-to-DTO variant of the same copy: values from dtoOrigen, including Periodo and
        /// Estado, are written into dtoSalida, and the Estado is linked to the output's Periodo.
        /// </summary>
        private static TDto CopyPropertiesValuesModelo<TDto>(TDto dtoOrigen, TDto dtoSalida)
            where TDto : DeclaracionDto
        {
            dtoSalida = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(dtoSalida, dtoOrigen);
            dtoSalida.Periodo = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(dtoSalida.Periodo, dtoOrigen.Periodo);
            dtoSalida.Estado = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(dtoSalida.Estado, dtoOrigen.Estado);
            dtoSalida.Estado.Periodo = dtoSalida.Periodo;
            return dtoSalida;
        }

        /// <summary>
        /// Copy path for annual models. Unlike the path for other models it does not copy Periodo,
        /// only the top-level values and Estado, and then it synchronises the Registros collection.
        /// </summary>
        private TEntity CopyPropertiesValuesModeloAnual<TDto, TEntity>(TDto dto, TEntity entity)
            where TDto : DeclaracionDto
            where TEntity : Declaracion
        {
            // The collections are read before the replicator runs on the entity. The DTO side is
            // taken from Modelo190Dto or, otherwise, Modelo296Dto; the entity side is chosen the
            // same way from the entity's type.
            var dtoSubEntity = (dto is Modelo190Dto) ? (dto as Modelo190Dto).Registros : (dto as Modelo296Dto).Registros;
            var entitySubEntity = (entity is Modelo190) ? (entity as Modelo190).Registros : (entity as Modelo296).Registros;

            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, dto);
            entity.Estado = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.Estado, dto.Estado);

            // When the DTO sends no Registros at all, the entity's existing collection is left
            // untouched. An empty list, by contrast, clears it.
            if (dtoSubEntity != null)
            {               
                // The collection is emptied and refilled, so after this loop it holds exactly the
                // DTO's records that could be built or found. For example, if the entity had
                // records A, B and C and the DTO sends B plus one new record, the result is B
                // (updated) and the new record.
                entitySubEntity.Clear();
                foreach (RegistroModeloDto registroDto in dtoSubEntity)
                {
                    RegistroModelo registro = null;
                    if (registroDto.IsNew)
                    {
                        registro = new RegistroModelo();
                        registro = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(registro, registroDto);
                        entitySubEntity.Add(registro);
                    }
                    else
                    {
                        // An existing record is loaded by Id and updated in place. If no record
                        // with that Id is found, it is silently left out of the rebuilt
                        // collection.
                        registro = RepositoryFactory.GetById<RegistroModelo>(registroDto.Id);
                        if (registro != null)
                        {
                            registro = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(registro, registroDto);
                            entitySubEntity.Add(registro);
                        }
                    }
                } 
            }

            return entity;
        }        

        /// <summary>
        /// Calling this always throws; new declarations are created through the model-specific
        /// methods named in the message.
        /// </summary>
        public override DeclaracionDto NewDto()
        {
            throw new Exception("Deprecated. Usar NewModelo111, NewModelo216...");
        }

        /// <summary>
        /// Accepts every entity, so the base class's validation step never rejects a declaration
        /// from this service.
        /// </summary>
        protected override bool Validate(Declaracion entity)
        {
            return true;
        }

        /// <summary>
        /// Permission name that the base service uses for read access; writes go through
        /// CrudPermission in SaveOrUpdate.
        /// </summary>
        protected override string ReadPermission
        {
            get { return "AccesoCalculoDeclaraciones"; }
        }

        /// <summary>
        /// Combines the quarterly period types with the monthly ones into one list, with all
        /// quarterly entries first and then the monthly ones, each in the order its getter returns.
        /// </summary>
        public IList<TipoPeriodoDto> GetAllTiposPeriodo()
        {
            IList<TipoPeriodoDto> periodos = new List<TipoPeriodoDto>();

            IList<TipoPeriodoDto> periodosTrimestrales = GetTiposPeriodoTrimestrales();
            IList<TipoPeriodoDto> periodosMensuales = GetTiposPeriodoMensuales();
            TipoPeriodoDto periodo = null;
            foreach (TipoPeriodoDto periodoTrim in periodosTrimestrales)
            {
                periodo = periodoTrim;
                periodos.Add(periodo); 
            }
            foreach (TipoPeriodoDto periodoMens in periodosMensuales)
            {
                periodo = periodoMens;
                periodos.Add(periodo); 
            }
            return periodos;
            
        }

        public IList<TipoPeriodoDto> GetTiposPeriodoTrimestrales()
        {
            // Loads every PeriodoTrimestral and projects it to PeriodoTrimestralDto. The loop then
            // adds each one to a List of TipoPeriodoDto, because a list of the derived DTO type
            // cannot be returned directly as IList of TipoPeriodoDto, since generic lists are
            // invariant.
            var periodos = RepositoryFactory.GetAll<PeriodoTrimestral>().ProjectedAsCollection<PeriodoTrimestral, PeriodoTrimestralDto>(TypeAdapter);
            var periodosResultado = new List<TipoPeriodoDto>();

            foreach (PeriodoTrimestralDto periodo in periodos)
                periodosResultado.Add(periodo);

            return periodosResultado;
        }
    }
}
