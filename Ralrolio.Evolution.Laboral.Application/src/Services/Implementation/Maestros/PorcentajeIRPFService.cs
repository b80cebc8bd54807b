using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    /// <summary>
    /// Servicio de tipo de retenciones IRPF.
    /// </summary>
    public class PorcentajeIRPFService : BaseService<PorcentajeIRPF, PorcentajeIRPFDto, PorcentajeIRPFListDto>,
        IPorcentajeIRPFService
    {
        /// <summary>
        /// Inicializa una nueva instancia de la clase
        /// </summary>
        /// <param name="repositoryFactory">Repositorios de la aplicación</param>
        /// <param name="typeAdapter">Adaptador de correspondencia entre DTOs y Entidades</param>
        /// <param name="authorizationManager">Servicio de autorización</param>
        /// <param name="duplicateChecker">Servicio de comprobación de duplicados.</param>
        public PorcentajeIRPFService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter,
            IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }

        /// <summary>
        /// This permission name must match the one checked by the authorization manager for create,
        /// update and delete.
        /// </summary>
        protected override string CrudPermission
        {
            get { return "CrudPorcentajesIRPF"; }
        }

        /// <summary>
        /// This permission name must match the one checked by the authorization manager for read
        /// access.
        /// </summary>
        protected override string ReadPermission
        {
            get { return "AccesoPorcentajesIRPF"; }
        }

        /// <summary>
        /// Crea una copia de la entidad.
        /// </summary>
        /// <param name="entityId">Identificador de la entidad de origen.</param>
        /// <returns>La copia de la entidad.</returns>
        public override PorcentajeIRPFDto Clone(int entityId)
        {
            // Clone first loads the source table, so an unknown entityId fails here, before any
            // copy is built.
            var original = RepositoryFactory.GetById<PorcentajeIRPF>(entityId);
            // The copy takes the latest year already on record, not the year after it. With tables
            // for 2022 and 2023, a copy of either one is stamped 2023.
            var anyoMaximo = GetCurrentAnyo();
            // Year and Diputacion are set through the factory. The property copy below runs after
            // this step, so the factory is the only place that sets the year and Diputacion for
            // the copy.
            var clon = PorcentajeIRPFFactory.CreatePorcentajeIRPF(anyoMaximo, original.MesInicioAplicacion, original.Diputacion);
            clon = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(clon, original, true);

            // The child collections are rebuilt one entry at a time, so the copy owns new child
            // entities rather than sharing the source's.
            CloneLineas(original, clon);
            CloneMinoracionDiscapacitados(original, clon);

            return clon.ProjectedAs<PorcentajeIRPFDto>(TypeAdapter);
        }

        /// <summary>
        /// Clona las lineas del porcentaje IRPF.
        /// </summary>
        /// <param name="baseEntity">La entidad a clonar.</param>
        /// <param name="clonedEntity">La entidad clonada.</param>
        private void CloneLineas(PorcentajeIRPF baseEntity, PorcentajeIRPF clonedEntity)
        {
            foreach (var linea in baseEntity.Lineas)
            {
                var lineaClone = PorcentajeIRPFFactory.CreateLineaPorcentajeIRPF();
                lineaClone = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(lineaClone, linea, true);
                // The collection is emptied after the property copy, so the clone holds only the
                // new entries added by ClonePorcentajePorNumeroHijos, whatever the copy left in
                // it.
                lineaClone.PorcentajePorNumeroHijos.Clear();
                ClonePorcentajePorNumeroHijos(linea, lineaClone);

                clonedEntity.AddLineaPorcentaje(lineaClone);
            }
        }

        /// <summary>
        /// Clona los porcentajes por número de hijos de una linea del porcentaje IRPF.
        /// </summary>
        /// <param name="baseEntity">La entidad a clonar.</param>
        /// <param name="clonedEntity">La entidad clonada.</param>
        private void ClonePorcentajePorNumeroHijos(LineaPorcentajeIRPF baseEntity, LineaPorcentajeIRPF clonedEntity)
        {
            foreach (var porcentaje in baseEntity.PorcentajePorNumeroHijos)
            {
                // The factory receives NumeroHijos and Porcentaje, and the remaining properties
                // are then copied from the source entry.
                var porcentajeClone = PorcentajeIRPFFactory.CreatePorcentajePorNumeroHijos(porcentaje.NumeroHijos,
                    porcentaje.Porcentaje);
                porcentajeClone = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(porcentajeClone, porcentaje, true);

                clonedEntity.AddPorcentajePorNumeroHijos(porcentajeClone);
            }
        }

        /// <summary>
        /// Clona las minoraciones por discapacitados.
        /// </summary>
        /// <param name="baseEntity">La entidad a clonar.</param>
        /// <param name="clonedEntity">La entidad clonada.</param>
        private void CloneMinoracionDiscapacitados(PorcentajeIRPF baseEntity, PorcentajeIRPF clonedEntity)
        {
            foreach (var minoracion in baseEntity.MinoracionDiscapacitados)
            {
                var minoracioneClone = PorcentajeIRPFFactory.CreateMinoracionDiscapacitados();
                minoracioneClone = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(minoracioneClone, minoracion,
                    true);
                // The collection is emptied after the property copy, so only the new entries built
                // by ClonePuntosMinoracionPorPorcentajeDiscapacidad remain.
                minoracioneClone.PuntosMinoracionPorPorcentajeDiscapacidad.Clear();
                ClonePuntosMinoracionPorPorcentajeDiscapacidad(minoracion, minoracioneClone);

                clonedEntity.AddMinoracionDiscapacitados(minoracioneClone);
            }
        }

        /// <summary>
        /// Clona los puntos de minoración por discapacidad.
        /// </summary>
        /// <param name="baseEntity">La entidad a clonar.</param>
        /// <param name="clonedEntity">La entidad clonada.</param>
        private void ClonePuntosMinoracionPorPorcentajeDiscapacidad(MinoracionDiscapacitados baseEntity, MinoracionDiscapacitados clonedEntity)
        {
            foreach (var minoracion in baseEntity.PuntosMinoracionPorPorcentajeDiscapacidad)
            {
                var puntosClone = PorcentajeIRPFFactory.CreatePuntosMinoracionPorDiscapacidad(minoracion.PorcentajeDiscapacidad, minoracion.Puntos);
                puntosClone = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(puntosClone, minoracion, true);

                clonedEntity.AddPuntosMinoracionPorPorcentajeDiscapacidad(puntosClone);
            }
        }

        /// <summary>
        /// Crea un porcentaje IRPF a partir de un DTO.
        /// </summary>
        /// <param name="dto">Dto a partir del que se crea la entidad.</param>
        /// <returns>La entidad generada.</returns>
        public override PorcentajeIRPF EntityFromDto(PorcentajeIRPFDto dto)
        {
            // New DTOs get a fresh entity stamped with the latest year on record. Existing ones
            // are reloaded by Id, and the DTO values are then copied over the stored values.
            var entity = dto.IsNew
                ? PorcentajeIRPFFactory.CreatePorcentajeIRPF(GetCurrentAnyo(), 1)
                : RepositoryFactory.GetById<PorcentajeIRPF>(dto.Id);

            // Scalar values are copied first. Diputacion and the two child collections are then
            // applied by the Fill methods.
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, dto, false);
            FillDiputacion(dto, entity);
            FillLineasPorcentajeIRPFForal(dto, entity);
            FillMinoracionDiscapacitados(dto, entity);

            return entity;
        }

        /// <summary>
        /// Crea el DTO de tipo de Porcentaje IRPF.
        /// </summary>
        /// <returns>El Dto de Retencion IRPF.</returns>
        public override PorcentajeIRPFDto NewDto()
        {
            // The blank DTO carries the latest year on record, or the current UTC year when no
            // tables are stored yet.
            return PorcentajeIRPFFactory.CreatePorcentajeIRPF(GetCurrentAnyo(), 1).ProjectedAs<PorcentajeIRPFDto>(TypeAdapter);
        }

        /// <summary>
        /// Comprueba si la entidad es válida.
        /// </summary>
        /// <param name="entity">Entidad a validar.</param>
        protected override bool Validate(PorcentajeIRPF entity)
        {
            return entity.Validate().IsValid;
        }

        /// <summary>
        /// Obtiene el ultimo Año de los porcentajes de IRPF.
        /// </summary>
        /// <returns>El ultimo Año de los porcentajes de IRPF.</returns>
        private int GetCurrentAnyo()
        {
            // All tables are loaded to find the highest year. The result is used for new tables
            // and for copies.
            var consumosPrevistos = RepositoryFactory.GetAll<PorcentajeIRPF>().ToList();

            // With no tables stored, the current UTC calendar year is used. Otherwise the highest
            // Anyo wins, even if that year is in the past or the future.
            return consumosPrevistos.Count <= 0
                ? DateTime.UtcNow.Year
                : consumosPrevistos.Max(x => x.Anyo);
        }

        /// <summary>
        /// Se añade el dto a la entidad en caso de haber alguno con informacion
        /// </summary>
        private static void FillDiputacion(PorcentajeIRPFDto dtoObject, PorcentajeIRPF entity)
        {
            entity.SetDiputacion(dtoObject.Diputacion);
        }

        /// <summary>
        /// Rellena mediante los DTO hijos, las lineas de tipo de porcentajeIRPF
        /// </summary>
        private void FillLineasPorcentajeIRPFForal(PorcentajeIRPFDto dtoObject, PorcentajeIRPF entity)
        {
            // When the DTO has no line list, the entity's lines are left untouched. Otherwise
            // every line in the DTO is appended to the entity.
            if (dtoObject.Lineas == null || dtoObject.Lineas.Count < 0) return;

            foreach (var linea in dtoObject.Lineas)
            {
                entity.AddLineaPorcentaje(FillLineaPorcentajeIRPF(linea));
            }
        }

        /// <summary>
        /// Transforma la linea porcentaje irpf, incluyendo los hijos lineas porcentaje
        /// </summary>
        private LineaPorcentajeIRPF FillLineaPorcentajeIRPF(LineaPorcentajeIRPFDto dto)
        {
            // New lines are built from their bracket bounds and their percentages per number of
            // children. Existing lines are reloaded and updated in place.
            if (dto.IsNew)
            {
                return PorcentajeIRPFFactory.CreateLineaPorcentajeIRPF(dto.DesdeRetribucionBrutaAnual, dto.HastaRetribucionBrutaAnual, GetPorcentajesPorNumeroHijos(dto));
            }

            var linea = RepositoryFactory.GetById<LineaPorcentajeIRPF>(dto.Id);
            DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(linea, dto, false);

            // The percentages per number of children are replaced as a whole. Entries missing from
            // the DTO are not part of the new list.
            linea.PorcentajePorNumeroHijos = GetPorcentajesPorNumeroHijos(dto);
            return linea;
        }

        /// <summary>
        /// Rellena los dtos de los hijos de LineaPorcentajeIRPF
        /// </summary>
        private IList<PorcentajeIRPFPorNumeroHijos> GetPorcentajesPorNumeroHijos(LineaPorcentajeIRPFDto lineaDto)
        {
            // A null line yields an empty list, so callers always get a collection back.
            if (lineaDto == null)
            {
                return new List<PorcentajeIRPFPorNumeroHijos>();
            }

            var porcentajesDto = ConvertFlattenedDtos<PorcentajePorNumeroHijosDto,
                LineaPorcentajeIRPFDto>(lineaDto, LineaPorcentajeIRPFDto.PorcentajePorNumeroHijosPrefix);

            IList<PorcentajeIRPFPorNumeroHijos> porcentajes = new List<PorcentajeIRPFPorNumeroHijos>();

            foreach (var porcentajeDto in porcentajesDto)
            {
                // Entries with no stored identity become new factory entities. Stored entries are
                // reloaded and then updated from the DTO.
                if (porcentajeDto.IsNew)
                {
                    porcentajes.Add(PorcentajeIRPFFactory.CreatePorcentajePorNumeroHijos(porcentajeDto.NumeroHijos, porcentajeDto.Porcentaje));
                    continue;
                }

                var porcentaje = RepositoryFactory.GetById<PorcentajeIRPFPorNumeroHijos>(porcentajeDto.Id);
                // An Id that is no longer stored is dropped silently rather than raising an error.
                if (porcentaje == null) continue;

                DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(porcentaje, porcentajeDto, false);

                porcentajes.Add(porcentaje);
            }

            return porcentajes;
        }

        /// <summary>
        /// Converts a flattened dto structure into a typed collection, using property naming conventions to determine index.
        /// </summary>
        /// <typeparam name="TDtoResult">Destination collection-items dto type</typeparam>
        /// <typeparam name="TDtoSource">Source flattened structure dto type</typeparam>
        /// <param name="source">The source</param>
        /// <param name="flattenedPropertyNamePrefix">Prefix used in the passed structure to name the flattened properties</param>
        /// <returns>The array of disassembled dtos</returns>
        private static IList<TDtoResult> ConvertFlattenedDtos<TDtoResult, TDtoSource>(TDtoSource source,
            string flattenedPropertyNamePrefix) where TDtoResult : class
        {
            var result = new List<KeyValuePair<int, TDtoResult>>();

            // The child DTOs travel as separate properties on the parent DTO. Each property whose
            // name starts with the prefix holds one child, and the rest of its name is the child's
            // position. With prefix P, a property named P2 holds the child at index 2.
            var flattenedProperties = typeof(TDtoSource).GetProperties()
                .Where(x => 
                x.Name.StartsWith(flattenedPropertyNamePrefix));

            foreach (var flattenedProperty in flattenedProperties)
            {
                // Splitting on the prefix leaves only the numeric suffix. int.Parse throws
                // FormatException when a matching property name has anything other than an integer
                // after the prefix.
                var indexString = flattenedProperty.Name.Split(new string[] { flattenedPropertyNamePrefix },
                    StringSplitOptions.RemoveEmptyEntries)[0];
                int index = int.Parse(indexString);

                // Null values, and values of any type other than TDtoResult, are skipped. Skipped
                // slots take no position in the list.
                if (!(flattenedProperty.GetValue(source) is TDtoResult dto))
                {
                    continue;
                }

                // Each child is kept with its index, and the list is ordered by index at the end,
                // so the order does not depend on reflection order or on which slots are null.
                result.Add(new KeyValuePair<int, TDtoResult>(index, dto));
            }

            return result.OrderBy(x => x.Key).Select(x => x.Value).ToList();
        }

        /// <summary>
        /// Rellena mediante los DTO hijos, las minoracionDiscapacitados
        /// </summary>
        private void FillMinoracionDiscapacitados(PorcentajeIRPFDto dtoObject, PorcentajeIRPF entity)
        {
            // When the DTO has no reduction list, the entity's reductions are left untouched.
            // Otherwise every entry in the DTO is appended.
            if (dtoObject.MinoracionDiscapacitados == null || dtoObject.MinoracionDiscapacitados.Count < 0) return;

            foreach (var minoracion in dtoObject.MinoracionDiscapacitados)
            {
                entity.AddMinoracionDiscapacitados(FillMinoracionDiscapacitados(minoracion));
            }
        }

        /// <summary>
        /// Transforma la MinoracionDiscapacitados, incluyendo los hijos que son los puntos de cada porcentaje de discapacidad
        /// </summary>
        private MinoracionDiscapacitados FillMinoracionDiscapacitados(MinoracionDiscapacitadosDto dto)
        {
            // New reductions are built from their income bounds and their points per disability
            // percentage. Existing ones are reloaded and updated in place.
            if (dto.IsNew)
            {
                return PorcentajeIRPFFactory.CreateMinoracionDiscapacitados(dto.DesdeRendimientoAnual, dto.HastaRendimientoAnual, GetPuntos(dto));
            }

            var minoracion = RepositoryFactory.GetById<MinoracionDiscapacitados>(dto.Id);
            DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(minoracion, dto, false);

            // The points are replaced as a whole by those present in the DTO.
            minoracion.PuntosMinoracionPorPorcentajeDiscapacidad = GetPuntos(dto);
            return minoracion;
        }

        /// <summary>
        /// Rellena los dtos de los hijos de MinoracionDiscapacitados
        /// </summary>
        private IList<PuntosMinoracionPorDiscapacidad> GetPuntos(MinoracionDiscapacitadosDto puntosDto)
        {
            // A null DTO yields an empty list of points.
            if (puntosDto  == null) return new List<PuntosMinoracionPorDiscapacidad>();

            var puntosDtos = ConvertFlattenedDtos<PuntosMinoracionPorDiscapacidadDto, MinoracionDiscapacitadosDto>(puntosDto, MinoracionDiscapacitadosDto.PuntosPorDiscapacidadPrefix);
            IList<PuntosMinoracionPorDiscapacidad> puntos = new List<PuntosMinoracionPorDiscapacidad>();

            foreach (var puntoDto in puntosDtos)
            {
                if (puntoDto.IsNew)
                {
                    puntos.Add(PorcentajeIRPFFactory.CreatePuntosMinoracionPorDiscapacidad(puntoDto.PorcentajeDiscapacidad, puntoDto.Puntos));
                    continue;
                }

                var porcentaje = RepositoryFactory.GetById<PuntosMinoracionPorDiscapacidad>(puntoDto.Id);
                // Points whose Id is no longer stored are skipped rather than raising an error.
                if (porcentaje == null) continue;

                DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(porcentaje, puntoDto, false);

                puntos.Add(porcentaje);
            }

            return puntos;
        }

        /// <summary>
        /// Crea el dto para la linea
        /// </summary>
        /// <returns>El Dto de la linea de Retencion IRPF.</returns>
        public LineaPorcentajeIRPFDto NewLineaDto()
        {
            // Built with the factory defaults, so the form starts from the same state as a new
            // line created on the server.
            return PorcentajeIRPFFactory.CreateLineaPorcentajeIRPF().ProjectedAs<LineaPorcentajeIRPFDto>(TypeAdapter);
        }

        /// <summary>
        /// Crea el dto para la minoración por discapacitados
        /// </summary>
        /// <returns>El Dto de la minoración por discapacitados.</returns>
        public MinoracionDiscapacitadosDto NewMinoracion()
        {
            // Built with the factory defaults, so the form starts from the same state as a new
            // reduction created on the server.
            return PorcentajeIRPFFactory.CreateMinoracionDiscapacitados().ProjectedAs<MinoracionDiscapacitadosDto>(TypeAdapter);
        }
    }
}
