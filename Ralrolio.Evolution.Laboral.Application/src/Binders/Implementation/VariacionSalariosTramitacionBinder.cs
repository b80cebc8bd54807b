/*
 * Turns salarios de tramitación variation DTOs into domain entities. Create builds a new entity
 * through TrabajadorFactory, and Get loads a stored one through the repository factory and
 * replaces its bases reguladoras with the DTO's. Both reject any DTO that is not a
 * VariacionSalariosTramitacionDto. IsAssignable lets a caller ask whether this binder fits a given
 * DTO type.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Binders.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using System;
using Ralrolio.Core.Domain;

namespace Ralrolio.Evolution.Laboral.Application.Binders.Implementation
{
    public class VariacionSalariosTramitacionBinder : IVariacionBinder, IDbContextScoped
    {
        public const string Name = "VariacionSalariosTramitacionBinder";
        /// <summary>
        /// Set once in the constructor; only Get uses it, to load the persisted entity by the DTO's
        /// Id.
        /// </summary>
        private IRepositoryFactory repositoryFactory;
        public VariacionSalariosTramitacionBinder(IRepositoryFactory repositoryFactory)
        {
            this.repositoryFactory = repositoryFactory;
        }
        #region IEntityBinder<VariacionBaseDto, VariacionBase>

        public VariacionBase Create(VariacionBaseDto dto)
        {
            // The as-cast yields null instead of throwing when another variation type arrives, so
            // the check below turns that into an InvalidOperationException.
            var variacionSalariosTramitacionDto = dto as VariacionSalariosTramitacionDto;

            if (variacionSalariosTramitacionDto == null)
            {
                throw new InvalidOperationException("No se puede convertir el dto (Salarios de Tramitación) a una entidad");
            }

            // Year, month and description are read through the base DTO, and the three dates
            // through the derived type; both names refer to the same object.
            var variacionSalarios = TrabajadorFactory.CreateVariacionSalariosTramitacion(dto.Anyo, dto.Mes, dto.Descripcion, variacionSalariosTramitacionDto.FechaInicio, variacionSalariosTramitacionDto.FechaFin, variacionSalariosTramitacionDto.FechaDevengo);

            // Incluimos las bases reguladoras de la variación
            if(variacionSalariosTramitacionDto.BasesReguladoras != null)
                foreach (var baseReguladoraDto in variacionSalariosTramitacionDto.BasesReguladoras)
                {
                    // Each amount is a nullable decimal read with .Value, so a base whose
                    // ImporteBruto, BCC, BCP, BRDCC, BRDCP or BRDHorasExtra is null throws
                    // InvalidOperationException. A null BasesReguladoras list just skips the loop.
                    variacionSalarios.AnyadirBaseReguladora(baseReguladoraDto.Inicio, baseReguladoraDto.Fin, baseReguladoraDto.ImporteBruto.Value, baseReguladoraDto.BCC.Value, baseReguladoraDto.BCP.Value, baseReguladoraDto.BRDCC.Value, baseReguladoraDto.BRDCP.Value, baseReguladoraDto.BRDHorasExtra.Value );
                }

            return variacionSalarios;
        }
        public VariacionBase Get(VariacionBaseDto dto)
        {
            var variacionSalariosTramitacionDto = dto as VariacionSalariosTramitacionDto;

            if (variacionSalariosTramitacionDto == null)
            {
                throw new InvalidOperationException("No se puede convertir el dto (Salarios de Tramitación) a una entidad");
            }

            // Cargamos la entidad de BD.
            var variacionSalarios = repositoryFactory.GetById<VariacionSalariosTramitacion>(dto.Id);

            // Limpiamos sus bases reguladoras
            if (variacionSalarios.BasesReguladoras != null)
            {
                // Emptying the loaded collection before the loop makes the DTO's list the whole
                // new set rather than an addition to what was stored. Only the bases come from the
                // DTO here; year, month, description and dates keep their loaded values.
                variacionSalarios.BasesReguladoras.Clear();
            }

            // Incluimos las bases reguladoras del dto
            if (variacionSalariosTramitacionDto.BasesReguladoras != null)
                foreach (var baseReguladoraDto in variacionSalariosTramitacionDto.BasesReguladoras)
                {
                    variacionSalarios.AnyadirBaseReguladora(baseReguladoraDto.Inicio, baseReguladoraDto.Fin, baseReguladoraDto.ImporteBruto.Value, baseReguladoraDto.BCC.Value, baseReguladoraDto.BCP.Value, baseReguladoraDto.BRDCC.Value, baseReguladoraDto.BRDCP.Value, baseReguladoraDto.BRDHorasExtra.Value);
                }

            return variacionSalarios;
        }

        public bool IsAssignable(Type dtoType)
        {
            // The check runs from dtoType towards the concrete DTO. It is true when dtoType is
            // VariacionSalariosTramitacionDto itself or any class or interface that type derives
            // from or implements.
            return dtoType.IsAssignableFrom(typeof(VariacionSalariosTramitacionDto));
        }

        #endregion
    }
}
