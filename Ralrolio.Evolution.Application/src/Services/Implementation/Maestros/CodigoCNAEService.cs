/*
 * Maps CodigoCNAE aggregates between DTOs and entities, clones them, and lists them with their
 * lines; each code holds lines, and each line holds percentages. Writes from a DTO start in
 * EntityFromDto, which creates or loads the root and passes the lines to FillLineasCodigoCnae.
 * That method syncs each line through ActualizarLineaCNAE, which repeats the same pattern one
 * level down for percentages. At both levels, items flagged IsNew become fresh factory entities,
 * non-new items are matched by Id and overwritten, and stored items the DTO no longer lists are
 * removed. Clone walks the same three-level graph, loaded through RelatedProperties, and copies it
 * into new factory objects.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories.Maestros;
using Ralrolio.Evolution.Domain.Specifications;
using Ralrolio.Evolution.Domain.Validation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Ralrolio.Evolution.Application.Services.Implementation.Maestros
{
    /// <summary>
    /// Repository access, type adaptation, authorization and duplicate checks come from
    /// BaseService; this class adds the CodigoCNAE include paths, cloning, DTO-to-entity syncing
    /// and validation.
    /// </summary>
    public class CodigoCNAEService : BaseService<CodigoCNAE, CodigoCNAEDto>, ICodigoCNAEService, ITransientDependency, IDbContextScoped
    {
        #region Constructor

        public CodigoCNAEService(IRepositoryFactory repositoryFactory,
                ITypeAdapter typeAdapter,
                IAuthorizationManager authorizationManager,
                IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker) { }

        #endregion

        #region Protected Methods

        /// <summary>
        /// These include paths load both levels of the graph: the lines and each line's
        /// percentages. Clone needs both because it copies them. A new list is built on each
        /// access.
        /// </summary>
        protected override IList<System.Linq.Expressions.Expression<Func<CodigoCNAE, object>>> RelatedProperties => new List<System.Linq.Expressions.Expression<Func<CodigoCNAE, object>>>()
        {
            x => x.LineasCodigoCnae,
            x => x.LineasCodigoCnae.Select(y => y.PorcentajesCNAE)
        };

        #endregion

        #region ICodigoCNAEService Members

        public override CodigoCNAEDto Clone(int entityId)
        {
            // The whole graph is loaded so that the loops below see every line and percentage.
            CodigoCNAE baseEntity = RepositoryFactory.GetById<CodigoCNAE>(entityId, RelatedProperties.ToArray());
            CodigoCNAE clonedEntity = CodigoCNAEFactory.CreateCodigoCNAE();

            clonedEntity = CopyPropertyValuesFromDto(clonedEntity, baseEntity);
            // Anyo and Mes are set explicitly after the bulk copy, so the clone moves forward one
            // step: a base Anyo of N gives N + 1, and Mes is unchanged.
            clonedEntity.Anyo = baseEntity.Anyo + 1;
            clonedEntity.Mes = baseEntity.Mes;
            // Lines are rebuilt as new factory objects, not shared, so the clone holds its own
            // line and percentage instances.
            CloneLineasCodigoCnae(baseEntity, clonedEntity);

            return clonedEntity.ProjectedAs<CodigoCNAEDto>(TypeAdapter);
        }

        private static void CloneLineasCodigoCnae(CodigoCNAE baseEntity, CodigoCNAE clonedEntity)
        {
            foreach (LineaCodigoCNAE linea in baseEntity.LineasCodigoCnae)
            {
                LineaCodigoCNAE clonedLinea = CodigoCNAEFactory.CreateLineaCodigoCNAE();
                clonedLinea.Codigo = linea.Codigo;
                clonedLinea.Descripcion = linea.Descripcion;
                ClonePorcentajesCnae(linea, clonedLinea);

                clonedEntity.AddLineaCodigoCnae(clonedLinea);
            }
        }

        private static void ClonePorcentajesCnae(LineaCodigoCNAE baseEntity, LineaCodigoCNAE clonedEntity)
        {
            foreach (PorcentajeCNAE porcentaje in baseEntity.PorcentajesCNAE)
            {
                // Each percentage keeps its own Anyo, PorcentajeIMS and PorcentajeIT; only the
                // root's Anyo is advanced by Clone.
                PorcentajeCNAE clonedPorcentaje = CodigoCNAEFactory.CreatePorcentajeCNAE(porcentaje.Anyo, porcentaje.PorcentajeIMS, porcentaje.PorcentajeIT);

                clonedEntity.AddPorcentajeCNAE(clonedPorcentaje);
            }
        }

        #endregion

        #region Dto Conversion

        public override CodigoCNAE EntityFromDto(CodigoCNAEDto dto)
        {
            CodigoCNAE codigoCNAE = null;
            // A new DTO builds the root through the factory. Otherwise the stored entity is loaded
            // by Id and its Anyo, Mes and Nombre are overwritten. Either way the lines are synced
            // afterwards.
            if (dto.IsNew)
            {
                codigoCNAE = CodigoCNAEFactory.CreateCodigoCNAE(dto.Anyo, dto.Mes, dto.Nombre);
            }
            else
            {
                codigoCNAE = RepositoryFactory.GetById<CodigoCNAE>(dto.Id);
                codigoCNAE.Anyo = dto.Anyo;
                codigoCNAE.Mes = dto.Mes;
                codigoCNAE.Nombre = dto.Nombre;
            }
            FillLineasCodigoCnae(codigoCNAE, dto);

            return codigoCNAE;
        }

        /// <summary>
        /// When the DTO has an Id, its lines are reloaded from storage and its collection is
        /// replaced in place, which discards any line edits held in the DTO. With Id 0 the DTO's
        /// own collection is returned, and it may be null.
        /// </summary>
        public IList<LineaCodigoCNAEDto> GetLineasCodigoCnae(CodigoCNAEDto dto)
        {
            if (dto.Id != 0)
            {
                CodigoCNAE codigoCNAE = RepositoryFactory.GetById<CodigoCNAE>(dto.Id);
                dto.LineasCodigoCnae = new ObservableCollection<LineaCodigoCNAEDto>(codigoCNAE.LineasCodigoCnae.ProjectedAsCollection<LineaCodigoCNAE, LineaCodigoCNAEDto>());
            }
            return dto.LineasCodigoCnae;
        }

        private void FillLineasCodigoCnae(CodigoCNAE entity, CodigoCNAEDto dto)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity", "No se puede actualizar la entidad si es null");
            }
            if (dto == null)
            {
                throw new ArgumentNullException("dto", "No se puede actualizar la entidad si el DTO es null");
            }

            // A null collection means no change, so existing lines stay. An empty collection on a
            // stored code removes every line, because ActualizarYBorrarLineas then matches
            // nothing.
            if (dto.LineasCodigoCnae == null)
            {
                return;
            }

            // Dentro de la colección de líneas de cada dto, separo los que son nuevos que no tienen relación con entidades guardadas en BD
            List<LineaCodigoCNAEDto> nuevasLineas = dto.LineasCodigoCnae.Where(x => x.IsNew).ToList();

            // For a new code, DTO lines not flagged IsNew are ignored, because there is nothing
            // stored to match them against.
            if (dto.IsNew)
            {
                // Si todo el código es nuevo, añado todas sus líneas
                AnyadirNuevasLineas(entity, nuevasLineas);
            }
            else
            {
                // Update and delete must run before adding. The removal pass deletes every entity
                // line not matched by Id, so lines appended earlier would be removed again.
                ActualizarYBorrarLineas(entity, dto);
                AnyadirNuevasLineas(entity, nuevasLineas);
            }
        }

        private void ActualizarYBorrarLineas(CodigoCNAE entity, CodigoCNAEDto dto)
        {
            if (entity.LineasCodigoCnae == null)
            {
                return;
            }
            IEnumerable<LineaCodigoCNAEDto> lineasEnDto = dto.LineasCodigoCnae.Where(x => !x.IsNew);
            List<LineaCodigoCNAE> lineasActualizadas = new List<LineaCodigoCNAE>();

            // Paso 1: Actualizo valores de las líneas q ya están guardadas con lo que me llega del dto
            // También voy añadiendo en una lista las entidades q me llegan de BD
            foreach (LineaCodigoCNAEDto lineaDto in lineasEnDto)
            {
                // A non-new DTO line whose Id is not among the entity's lines aborts the sync with
                // InvalidOperationException. Lines already updated before it stay changed on the
                // entity.
                LineaCodigoCNAE lineaCNAE = entity.LineasCodigoCnae.Where(x => x.Id == lineaDto.Id).FirstOrDefault();
                if (lineaCNAE == null)
                {
                    throw new InvalidOperationException("Hay un dto q no es nuevo pero q tampoco tiene relación con una linea guardada en BD");
                }
                ActualizarLineaCNAE(lineaCNAE, lineaDto);

                // If two DTO lines share an Id, both update the same entity line, the later values
                // win, and the line is recorded once.
                if (!lineasActualizadas.Contains(lineaCNAE))
                {
                    lineasActualizadas.Add(lineaCNAE);
                }
            }

            // Paso 2 : Busco las lineas de la entidad BD que no estén en la lista del dto, porque eso significa q hay q borrarlas (por el método borrar lineas)
            List<LineaCodigoCNAE> lineasBorradas = new List<LineaCodigoCNAE>();
            // Lines to delete are collected first and removed in a separate loop, so
            // LineasCodigoCnae is not changed while this foreach enumerates it.
            foreach (LineaCodigoCNAE lineaCNAE in entity.LineasCodigoCnae)
            {
                if (!lineasActualizadas.Contains(lineaCNAE))
                {
                    lineasBorradas.Add(lineaCNAE);
                }
            }
            foreach (LineaCodigoCNAE lineaCNAE in lineasBorradas)
            {
                entity.RemoveLineaCodigoCnae(lineaCNAE);
            }
        }

        private void AnyadirNuevasLineas(CodigoCNAE entity, IEnumerable<LineaCodigoCNAEDto> nuevasLineas)
        {
            foreach (LineaCodigoCNAEDto lineaDto in nuevasLineas)
            {
                // Every DTO here is flagged IsNew, so ActualizarLineaCNAE takes its new-line path
                // and adds only the DTO's new percentages.
                LineaCodigoCNAE lineaCNAE = CodigoCNAEFactory.CreateLineaCodigoCNAE();
                ActualizarLineaCNAE(lineaCNAE, lineaDto);

                entity.AddLineaCodigoCnae(lineaCNAE);
            }
        }

        /// <summary>
        /// Used both for matched stored percentages and for blank ones from the factory.
        /// </summary>
        private static void ActualizarPorcentaje(PorcentajeCNAE porcentaje, PorcentajeCNAEDto dto)
        {
            if (porcentaje == null)
            {
                throw new ArgumentNullException("porcentaje", "No se puede copiar la información si el porcentaje es Null");
            }
            if (dto == null)
            {
                throw new ArgumentNullException("dto", "No se pude copiar la información si el DTO es Null");
            }
            porcentaje.Anyo = dto.Anyo;
            porcentaje.PorcentajeIMS = dto.PorcentajeIMS;
            porcentaje.PorcentajeIT = dto.PorcentajeIT;
        }

        private void ActualizarLineaCNAE(LineaCodigoCNAE linea, LineaCodigoCNAEDto dto)
        {
            if (linea == null)
            {
                throw new ArgumentNullException("linea", "No se puede copiar la información si la lineas es null");
            }
            if (dto == null)
            {
                throw new ArgumentNullException("dto", "No se puede copiar la información si el DTO es null");
            }
            linea.Codigo = dto.Codigo;
            linea.Descripcion = dto.Descripcion;
            // Codigo and Descripcion are written even when percentages are null. A null collection
            // leaves the line's percentages untouched, whereas an empty one removes them all from
            // a stored line.
            if (dto.PorcentajesCNAE == null)
            {
                return;
            }

            // Dentro de la colección de porcentajes de cada línea del dto, separo los que son nuevos que no tienen relación con entidades guardadas en BD
            List<PorcentajeCNAEDto> nuevosPorcentajes = dto.PorcentajesCNAE.Where(x => x.IsNew).ToList();

            // Same rule as for lines: a new line keeps only percentages flagged IsNew, and for a
            // stored line the update and delete pass must come before adding.
            if (dto.IsNew)
            {
                // Si toda la línea es nueva, añado sus porcentajes
                AnyadirPorcentajesNuevos(linea, nuevosPorcentajes);
            }
            else
            {
                ActualizarBorrarPorcentajes(linea, dto);
                AnyadirPorcentajesNuevos(linea, nuevosPorcentajes);
            }
        }

        /// <summary>
        /// Mirrors ActualizarYBorrarLineas one level down. Non-new DTO percentages are matched by
        /// Id and overwritten, and an unmatched Id throws InvalidOperationException. Stored
        /// percentages left unmatched are removed afterwards in a separate loop.
        /// </summary>
        private static void ActualizarBorrarPorcentajes(LineaCodigoCNAE linea, LineaCodigoCNAEDto dto)
        {
            IEnumerable<PorcentajeCNAEDto> porcentajesEnDto = dto.PorcentajesCNAE.Where(x => !x.IsNew);
            List<PorcentajeCNAE> porcentajesActualizados = new List<PorcentajeCNAE>();
            foreach (PorcentajeCNAEDto porcentajeDto in porcentajesEnDto)
            {
                PorcentajeCNAE porcentaje = linea.PorcentajesCNAE.Where(x => x.Id == porcentajeDto.Id).FirstOrDefault();
                if (porcentaje == null)
                {
                    throw new InvalidOperationException("Hay un dto q no es nuevo pero q tampoco tiene relación con una linea guardada en BD");
                }
                ActualizarPorcentaje(porcentaje, porcentajeDto);
                porcentajesActualizados.Add(porcentaje);
            }
            List<PorcentajeCNAE> porcentajesBorrados = new List<PorcentajeCNAE>();
            foreach (PorcentajeCNAE porcentaje in linea.PorcentajesCNAE)
            {
                if (!porcentajesActualizados.Contains(porcentaje))
                {
                    porcentajesBorrados.Add(porcentaje);
                }
            }
            foreach (PorcentajeCNAE porcentaje in porcentajesBorrados)
            {
                linea.RemovePorcentajeCNAE(porcentaje);
            }
        }

        private static void AnyadirPorcentajesNuevos(LineaCodigoCNAE linea, IEnumerable<PorcentajeCNAEDto> nuevosPorcentajes)
        {
            foreach (PorcentajeCNAEDto porcentajeDto in nuevosPorcentajes)
            {
                // Unlike Clone, which passes the values to the factory, this builds an empty
                // percentage and fills it through ActualizarPorcentaje, which also applies the
                // null checks.
                PorcentajeCNAE nuevoPorcentaje = CodigoCNAEFactory.CreatePorcentajeCNAE();
                ActualizarPorcentaje(nuevoPorcentaje, porcentajeDto);

                linea.AddPorcentajeCNAE(nuevoPorcentaje);
            }
        }

        public override CodigoCNAEDto NewDto()
        {
            // The DTO starts from whatever defaults the factory gives a new CodigoCNAE.
            return CodigoCNAEFactory.CreateCodigoCNAE().ProjectedAs<CodigoCNAEDto>();
        }

        public IList<CodigoCNAEListDto> GetAllCodigosWithLineas(IList<CodigoCNAEListDto> codigosCnaeToExclude)
        {
            // Only lines are included, not their percentages, so the list DTOs are built from the
            // codes and their lines.
            IList<System.Linq.Expressions.Expression<Func<CodigoCNAE, object>>> relatedProperties = new List<System.Linq.Expressions.Expression<Func<CodigoCNAE, object>>>()
            {
                x => x.LineasCodigoCnae
            };

            // The Ids of the given DTOs are excluded from the query. A null list throws from
            // Select before any query runs.
            IQueryable<CodigoCNAE> data = RepositoryFactory.GetAllMatching<CodigoCNAE>(
                CodigoCnaeSpecification.GetCodigosCnaeExcluding(codigosCnaeToExclude.Select(x => x.Id)),
                relatedProperties.ToArray());

            // One by one, as single objects: a collection's projection leaves out the lines (an explicit expansion).
            return data.ToList().Select(c => c.ProjectedAs<CodigoCNAEListDto>(TypeAdapter)).ToList();
        }

        #endregion

        #region Validation and Dependency

        protected override bool Validate(CodigoCNAE entity)
        {
            var internalValidationResult = new CodigoCNAEValidation().Validate(entity);
            // A null validation result counts as invalid, so this returns true only when
            // validation ran and reported IsValid.
            return internalValidationResult != null && internalValidationResult.IsValid;
        }
        #endregion
    }
}
