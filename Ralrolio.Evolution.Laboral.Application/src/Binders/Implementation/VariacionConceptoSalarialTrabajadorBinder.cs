/*
 * Turns a VariacionConceptoSalarialTrabajadorDto into a VariacionBase entity. It either creates
 * the entity through TrabajadorFactory or loads the stored one by Id, and it reports which DTO
 * types it handles. Both paths resolve up to three references, ConceptoSalarial,
 * PagaExtraTrabajador and Formula, through the injected repository factory. They treat a failed
 * lookup differently: Create throws, while Get leaves the current reference alone.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using System;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Application.Binders.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Binders.Implementation
    {
    public class VariacionConceptoSalarialTrabajadorBinder : IVariacionBinder, IDbContextScoped
        {
        public const string Name = "VariacionConceptoSalarialTrabajadorBinder";
        private IRepositoryFactory repositoryFactory;

        public VariacionConceptoSalarialTrabajadorBinder (IRepositoryFactory repositoryFactory)
            {
            this.repositoryFactory = repositoryFactory;
            }

        /// <summary>
        /// Builds a new variation in three steps: resolve the references, call the factory, then
        /// copy the DTO's remaining properties onto the result.
        /// </summary>
        public VariacionBase Create (VariacionBaseDto dto)
            {
            var variacionDto = dto as VariacionConceptoSalarialTrabajadorDto;
            if (variacionDto == null)
                {
                throw new InvalidOperationException ("No se puede convertir el dto (Conceptos Salariales Especiales) a una entidad ");
                }

            ConceptoSalarial conceptoSalarial = null;
            PagaExtraTrabajador pagaExtra = null;
            Formula formula = null;

            // Each reference is optional, but any reference the DTO names must exist. The error
            // message shows the DTO's code, name or description, because the lookup by Id found
            // nothing.
            if (variacionDto.Concepto != null)
                {
                conceptoSalarial = repositoryFactory.GetById<ConceptoSalarial> (variacionDto.Concepto.Id);
                if (conceptoSalarial == null)
                    {
                    throw new InvalidOperationException ("No existe el concepto salarial: " + variacionDto.Concepto.Codigo);
                    }
                }
            if (variacionDto.PagaExtra != null)
                {
                pagaExtra = repositoryFactory.GetById<PagaExtraTrabajador> (variacionDto.PagaExtra.Id);
                if (pagaExtra == null)
                    {
                    throw new InvalidOperationException ("No existe la paga extra: " + variacionDto.PagaExtra.Nombre);
                    }
                }
            if (variacionDto.Formula != null)
                {
                formula = repositoryFactory.GetById<Formula> (variacionDto.Formula.Id);
                if (formula == null)
                    {
                    throw new InvalidOperationException ("No existe la fórmula: " + variacionDto.Formula.Descripcion);
                    }
                }
            var variacion = TrabajadorFactory.CreateVariacionConceptoSalarial (dto.Anyo, dto.Mes, dto.Descripcion, variacionDto.Tipo, conceptoSalarial, variacionDto.Clave, pagaExtra, formula);
            // The copy runs after the factory, so DTO values overlay what the factory set, and the
            // copy's result is what gets returned.
            variacion = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<VariacionConceptoSalarialTrabajador, VariacionConceptoSalarialTrabajadorDto> (variacion, variacionDto);
            // Assigned after the copy, so any value the copy wrote here is replaced with the
            // current local time.
            variacion.FechaCreacion = DateTime.Now;

            return variacion;
            }

        /// <summary>
        /// Unlike Create, a reference whose lookup returns null is skipped, keeping what the stored
        /// entity already has. No other DTO fields are copied here.
        /// </summary>
        public VariacionBase Get (VariacionBaseDto dto)
            {
            var variacionDto = dto as VariacionConceptoSalarialTrabajadorDto;
            if (variacionDto == null)
                {
                throw new InvalidOperationException ("No se puede convertir el dto (Conceptos Salariales Especiales) a una entidad ");
                }

            // No existence check follows, so the DTO's Id must belong to a stored variation before
            // any reference is set on it.
            var entity = repositoryFactory.GetById<VariacionConceptoSalarialTrabajador> (dto.Id);
            if (variacionDto.Concepto != null)
                {
                var conceptoSalarial = repositoryFactory.GetById<ConceptoSalarial> (variacionDto.Concepto.Id);
                if (conceptoSalarial != null)
                    {
                    entity.Concepto = conceptoSalarial;
                    }
                }

            if (variacionDto.Formula != null)
                {
                var formula = repositoryFactory.GetById<Formula> (variacionDto.Formula.Id);
                if (formula != null)
                    {
                    entity.Formula = formula;
                    }
                }

            if (variacionDto.PagaExtra != null)
                {
                var pagaExtra = repositoryFactory.GetById<PagaExtraTrabajador> (variacionDto.PagaExtra.Id);
                if (pagaExtra != null)
                    {
                    entity.PagaExtra = pagaExtra;
                    }
                }
            return entity;
            }

        /// <summary>
        /// True for VariacionConceptoSalarialTrabajadorDto and for any type it derives from or
        /// implements.
        /// </summary>
        public bool IsAssignable (Type dtoType)
            {
            return dtoType.IsAssignableFrom (typeof (VariacionConceptoSalarialTrabajadorDto));
            }
        }
    }
