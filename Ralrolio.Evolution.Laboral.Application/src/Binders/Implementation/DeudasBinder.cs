/*
 * Reconciles a worker's debt list with the debts in a DTO in three passes. New DTOs become
 * entities and are added, changed ones are loaded, merged and written back, and stored debts whose
 * Id no longer appears in the DTO are removed. Each DTO is turned into an entity by the first
 * injected per-type binder whose IsAssignable accepts the DTO's runtime type. Create is called for
 * new DTOs and Get for existing ones.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Laboral.Application.Binders.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;

namespace Ralrolio.Evolution.Laboral.Application.Binders.Implementation
    {
    public class DeudasBinder : IDeudasBinder, IDbContextScoped
        {
        /// <summary>
        /// Checked in array order, so when several binders accept a type, the earliest one wins.
        /// </summary>
        IDeudaBinder[] binders;

        public DeudasBinder (IDeudaBinder[] binders)
            {
            this.binders = binders;
            }

        /// <summary>
        /// dto.Deudas must not be null, since all three passes query it.
        /// </summary>
        public void ActualizarDeudas (TrabajadorDeudasDto dto, Trabajador entity)
            {
            var deudas = dto.Deudas;

            var deudasNuevas = deudas.Where (x => x.IsNew);
            foreach (var deudaDto in deudasNuevas)
                {
                var deudaNueva = GetDeudaFromDto (deudaDto);
                entity.AddDeuda (deudaNueva);
                }

            // Añadir nuevos elementos y modificar los ya existentes
            var deudasModificadas = deudas.Where (x => x.HasChangesWithAggregates && !x.IsNew);
            IList<DeudaBase> entityListaDeudas = entity.Deudas;
            foreach (var deudaDto in deudasModificadas)
                {

                // For a non-new DTO this goes through the binder's Get, which loads the stored
                // debt and refreshes its concept.
                var deuda = GetDeudaFromDto (deudaDto);
                if (deuda == null)
                    continue;
                // Si no damos de alta las variaciones creadas anteriormente, 
                // cuando se actualiza el trabajador, EF intentará volver a crear esas variaciones.
                var deudaEncontrada = entityListaDeudas.FirstOrDefault (x => x.Id == deudaDto.Id);
                if (deudaEncontrada == null)
                    {
                    entity.AddDeuda (deuda);
                    }
                else
                    {
                    deuda = deudaEncontrada;
                    }

                // The copy must return an instance present in entity.Deudas. IndexOf of any other
                // object gives -1, and the indexer below would then throw.
                deuda = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<DeudaBase, DeudaBaseDto> (deuda, deudaDto);

                entityListaDeudas[entityListaDeudas.IndexOf (deuda)] = deuda;
                }

            // Borrar los elementos que ya no están
            var deudasAEliminar = new List<DeudaBase> ();
            if (entityListaDeudas != null)
                {
                foreach (var deuda in entityListaDeudas)
                    {
                    // Matching is by Id only, so an empty DTO list marks every stored debt for
                    // removal.
                    if (!deudas.Any (x => x.Id == deuda.Id))
                        {
                        deudasAEliminar.Add (deuda);
                        }
                    }

                // Removal happens after the scan so that RemoveDeuda isn't called while
                // entity.Deudas is being enumerated.
                foreach (var deuda in deudasAEliminar)
                    {
                    entity.RemoveDeuda (deuda);
                    }
                }
            }

        /// <summary>
        /// Dispatches on IsNew: a new DTO gets a fresh entity from the binder's Create, and any
        /// other DTO is loaded through Get. A null DTO, or one that no binder accepts, throws.
        /// </summary>
        public DeudaBase GetDeudaFromDto (DeudaBaseDto dto)
            {
            if (dto == null)
                {
                throw new ArgumentNullException ("dto");
                }

            var binder = GetBinder (dto);
            if (binder == null)
                {
                throw new InvalidOperationException ("No se puede convertir el DTO en una Variación");
                }
            if (dto.IsNew)
                return binder.Create (dto);
            else
                return binder.Get (dto);
            }

        IDeudaBinder GetBinder (DeudaBaseDto dto)
            {
            if (dto == null)
                {
                throw new ArgumentNullException ("dto");
                }

            // The runtime type is used, so a subclass DTO passed as DeudaBaseDto still matches its
            // own binder.
            Type dtoType = dto.GetType ();
            foreach (var binder in binders)
                {
                if (binder.IsAssignable (dtoType))
                    {
                    return binder;
                    }
                }

            return null;
            }
        }
    }
