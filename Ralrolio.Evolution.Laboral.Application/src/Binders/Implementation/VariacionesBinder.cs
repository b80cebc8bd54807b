/*
 * Reconciles a Ficha's variation collection with the variation DTOs sent in a FichaDto.
 * ActualizarVariaciones makes three passes in order. First it adds entities for DTOs flagged
 * IsNew. Then it refreshes stored entities whose DTO reports changes, or, for IT periods, whose
 * INSS documents changed or are new. Finally it removes entities whose Id no longer appears among
 * the DTOs. Each DTO is converted by GetVariacionFromDto, which picks the first injected
 * IVariacionBinder that accepts the DTO's runtime type and calls Create or Get on it.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Application.Binders.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Core.Application;

namespace Ralrolio.Evolution.Laboral.Application.Binders.Implementation
{
    public class VariacionesBinder : IVariacionesBinder, IDbContextScoped
    {
        /// <summary>
        /// Order matters: GetBinder returns the first binder whose IsAssignable accepts the type.
        /// </summary>
        private IVariacionBinder[] binders;
        public VariacionesBinder(IVariacionBinder[] binders)
        {
            this.binders = binders;
        }

        public void ActualizarVariaciones(FichaDto Fichadto, Ficha ficha, Trabajador trabajador)
        {
            //Añadimos las que son nuevas         
            var variacionesDto = Fichadto.Variaciones;
            // The Where query is deferred, and the foreach below evaluates it once.
            var newDtos = variacionesDto.Where(x => x.IsNew);
            foreach (var dto in newDtos)
            {
                var newVariacion = GetVariacionFromDto(dto);
                ficha.AddVariacion(newVariacion);
            }

            //Con los que quedan, actualizamos los que correspondan.
            //Considerar que una PV puede tener cambios en la Variación y por tanto en la VariacionDto, o en la PV
            //Se copian las propiedades de V/B a E/B, luego dependiendo del tipo de binder se realizan acciones específicas.
            var othersWithChanges = variacionesDto.Where(x => ((x.HasChangesWithAggregates) && (!x.IsNew))  || (!x.IsNew && x is VariacionPeriodoITDto && x is VariacionPeriodoITDto && ((x as VariacionPeriodoITDto).DocumentosINSS!=null && (x as VariacionPeriodoITDto).DocumentosINSS.Any(d => d.HasChanges || d.IsNew))));
            var variacionesEntity = ficha.Variaciones;
            foreach (VariacionBaseDto variacionDto in othersWithChanges)
            {
                Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionBase variacion = GetVariacionFromDto(variacionDto);
                if (variacion == null)
                {
                    continue;
                }
                // The entity is matched by Id. If the ficha does not hold the loaded entity, it is
                // added first, so the IndexOf lookup below can find a slot for the result.
                var vEntityFound = variacionesEntity.FirstOrDefault(x => x.Id == variacionDto.Id);
                if (vEntityFound == null)
                {
                    ficha.AddVariacion(variacion);
                    vEntityFound = variacion;
                }
                // The replicator's result is written back at that entity's position in the Ficha's
                // collection.
                variacion = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(vEntityFound, variacionDto, false);
                variacionesEntity[variacionesEntity.IndexOf(variacion)] = variacion;
            }

            // Doomed entities are gathered in a separate list before removal, because removing
            // from variacionesEntity while enumerating it would break the enumeration.
            var variacionesABorrar = new List<VariacionBase>();
            if (variacionesEntity != null)
            {
                foreach (VariacionBase variacion in variacionesEntity)
                {
                    {
                        // An entity is deleted when no DTO carries its Id, so the DTO list is
                        // treated as the complete set of variations for the ficha.
                        if (!variacionesDto.Any(x => x.Id == variacion.Id))
                        {
                            {
                                variacionesABorrar.Add(variacion);
                            }
                        }
                    }
                }

                foreach (VariacionBase variacion in variacionesABorrar)
                {
                    Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionBase variacionBorrar = variacion;
                    ficha.RemoveVariacion(variacionBorrar);
                }
            }
        }

        /// <summary>
        /// Converts one DTO: a null DTO throws ArgumentNullException, and a DTO with no matching
        /// binder throws InvalidOperationException. Otherwise IsNew decides between building a new
        /// entity and loading the stored one.
        /// </summary>
        public Domain.Entities.Trabajadores.Variaciones.VariacionBase GetVariacionFromDto(Application.Dto.Trabajadores.Variaciones.VariacionBaseDto dto)
        {
            if (dto == null)
            {
                throw new ArgumentNullException("dto");
            }

            var binder = GetBinder(dto);
            if (binder == null)
            {
                throw new InvalidOperationException("No se puede convertir el DTO en una Variación");
            }

            if (dto.IsNew)
            {
                return binder.Create(dto);
            }
            else
            {
                return binder.Get(dto);
            }
        }

        /// <summary>
        /// Matches on the DTO's runtime type rather than its declared type, so each derived DTO
        /// class reaches its own binder. It returns null when nothing matches, and the caller turns
        /// that into an exception.
        /// </summary>
        private IVariacionBinder GetBinder(Application.Dto.Trabajadores.Variaciones.VariacionBaseDto dto)
        {
            if (dto == null)
            {
                throw new ArgumentNullException("dto");
            }

            var type = dto.GetType();
            foreach (var binder in binders)
            {
                if (binder.IsAssignable(type))
                {
                    return binder;
                }
            }

            return null;
        }
    }
}
