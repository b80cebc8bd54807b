/*
 * Turns a day-and-hour variation DTO into a VariacionDiaYHora domain entity in one of two ways:
 * Create builds a new one through TrabajadorFactory, and Get loads the stored one by Id and
 * refreshes it. Both paths copy some fields only for certain Tipo values, and both resolve the
 * linked PagaExtra through the repository factory by its Id. IsAssignable lets a dispatcher choose
 * this binder from the DTO's type, and the class is marked IDbContextScoped.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using System;

using Ralrolio.Core.Application;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Application;
using Ralrolio.Evolution.Laboral.Application.Binders.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DiaYHora;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;


namespace Ralrolio.Evolution.Laboral.Application.Binders.Implementation
{
    public class VariacionDiaYHoraBinder : IVariacionBinder, IDbContextScoped
    {
        public const string Name = "VariacionDiayHoraBinder";

        /// <summary>
        /// Used to load stored variations and PagaExtra entities by Id, so the returned entity
        /// points at persisted instances rather than at DTO data.
        /// </summary>
        private IRepositoryFactory repositoryFactory;
        public VariacionDiaYHoraBinder(IRepositoryFactory repositoryFactory)
        {
            this.repositoryFactory = repositoryFactory;
        }

        /// <summary>
        /// Builds a fresh entity from the DTO's header values, then adds the optional per-day
        /// entries and the fields that belong to the DTO's Tipo.
        /// </summary>
        public VariacionBase Create(VariacionBaseDto dto)
        {
            var dtoDiaYHora = dto as VariacionDiaYHoraDto;

            if (dto == null)
            {
                throw new InvalidOperationException("No se puede convertir el dto (DiaYHora) a una entidad ");
            }

            var variacion = TrabajadorFactory.CreateVariacionDiaYHora(dto.Anyo, dto.Mes, dto.Descripcion, dtoDiaYHora.TotalDias, dtoDiaYHora.TotalHoras, dtoDiaYHora.Texto, dtoDiaYHora.Tipo);

            // Days are added only when the list exists and has items, so a null or empty Dias
            // leaves the variation with whatever days the factory created.
            if (dtoDiaYHora.Dias != null && dtoDiaYHora.Dias.Count > 0)
            {
                foreach (DiaVariacionDto dia in dtoDiaYHora.Dias)
                {
                    variacion.AnyadirDiaDeVariacion(dia.Fecha, dia.Cantidad, dia.Descripcion);
                }
            }

            // The regulation-file start date and the contribution and daily regulatory bases are
            // copied only for RegulacionEmpleoPorFuerzaMayor; for other types they keep the
            // factory's values.
            if (dtoDiaYHora.Tipo == TipoDiaYHoraEnum.RegulacionEmpleoPorFuerzaMayor)
            {
                variacion.FechaInicioExpedienteRegulacion = dtoDiaYHora.FechaInicioExpedienteRegulacion;
                variacion.BaseCotizacionContigenciasComunes = dtoDiaYHora.BaseCotizacionContigenciasComunes;
                variacion.BaseCotizacionContigenciasGenerales = dtoDiaYHora.BaseCotizacionContigenciasGenerales;
                variacion.BaseReguladoraDiariaAccidenteTrabajo = dtoDiaYHora.BaseReguladoraDiariaAccidenteTrabajo;
                variacion.BaseReguladoraDiariaEnfermedad = dtoDiaYHora.BaseReguladoraDiariaEnfermedad;
                variacion.BaseReguladoraDiariaHoraExtra = dtoDiaYHora.BaseReguladoraDiariaHoraExtra;
            }

            // For extra-pay days the DTO must carry a PagaExtra, because its Id is read to fetch
            // the stored PagaExtra entity.
            if (dtoDiaYHora.Tipo == TipoDiaYHoraEnum.DiasPagaExtra)
            {
                var pagaExtra = repositoryFactory.GetById<PagaExtra>(dtoDiaYHora.PagaExtra.Id);

                variacion.PagaExtra = pagaExtra;
            }

            // The rest coefficient matters only for the two vacation-related types and is left
            // untouched otherwise.
            if (dtoDiaYHora.Tipo == TipoDiaYHoraEnum.DiasVacacionesDisfrutadasPeriodo || dtoDiaYHora.Tipo == TipoDiaYHoraEnum.Vacaciones)
            {
                variacion.CoeficienteDescanso = dtoDiaYHora.CoeficienteDescanso;                
            }

            return variacion;
        }

        /// <summary>
        /// Refreshes an existing entity loaded by the DTO's Id. Unlike Create, it does not copy the
        /// header values or the regulation bases here.
        /// </summary>
        public VariacionBase Get(VariacionBaseDto dto)
        {
            var dtoDiaYHora = dto as VariacionDiaYHoraDto;

            if (dtoDiaYHora == null)
            {
                throw new InvalidOperationException("No se puede convertir el dto (DiaYHora) a una entidad ");
            }

            var variacion = repositoryFactory.GetById<VariacionDiaYHora>(dto.Id);

            if (dtoDiaYHora.Tipo == TipoDiaYHoraEnum.DiasPagaExtra)
            {
                var pagaExtra = repositoryFactory.GetById<PagaExtra>(dtoDiaYHora.PagaExtra.Id);
                variacion.PagaExtra = pagaExtra;
            }

            if (dtoDiaYHora.Tipo == TipoDiaYHoraEnum.DiasVacacionesDisfrutadasPeriodo || dtoDiaYHora.Tipo == TipoDiaYHoraEnum.Vacaciones)
            {
                variacion.CoeficienteDescanso = dtoDiaYHora.CoeficienteDescanso;
            }
            
            // The days are replaced wholesale: the current collection is cleared and rebuilt from
            // the DTO. As a result, a day missing from the DTO disappears from the entity.
            if (variacion.Dias != null)
            {
                variacion.Dias.Clear();
            }

            foreach (DiaVariacionDto dia in dtoDiaYHora.Dias)
            {
                variacion.AnyadirDiaDeVariacion(dia.Fecha, dia.Cantidad, dia.Descripcion);
            }

            return variacion;
        }

        /// <summary>
        /// The check runs from the passed type toward VariacionDiaYHoraDto. It is true for that DTO
        /// type and for any of its base types or interfaces.
        /// </summary>
        public bool IsAssignable(Type dtoType)
        {
            return dtoType.IsAssignableFrom(typeof(VariacionDiaYHoraDto));
        }
    }
}
