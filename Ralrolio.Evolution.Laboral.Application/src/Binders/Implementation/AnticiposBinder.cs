/*
 * Turns an advance DTO into a debt entity. It either builds a new one through DeudasFactory or
 * loads the stored one by Id, and it reports which DTO types it handles so a dispatcher can pick
 * it. The only state is the injected repository factory, which both paths use to resolve the
 * salary concept the DTO refers to.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Application.Binders.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Binders.Implementation
    {
    public class AnticiposBinder : IDeudaBinder, IDbContextScoped
        {
        public const string Name = "AnticiposBinder";
        private IRepositoryFactory repositoryFactory;

        public AnticiposBinder (IRepositoryFactory repositoryFactory)
            {
            this.repositoryFactory = repositoryFactory;
            }

        /// <summary>
        /// Builds an unsaved advance from the DTO's fields. The salary concept is looked up by Id
        /// only when the DTO carries one; otherwise null goes to the factory, and whatever the
        /// lookup returns is passed on as is.
        /// </summary>
        public DeudaBase Create (DeudaBaseDto dto)
            {
            var anticipoDto = dto as AnticipoDto;
            if (anticipoDto == null)
                {
                throw new InvalidOperationException ("No se puede convertir el dto (AnticipoDto) a una entidad Anticipo");
                }

            ConceptoSalarial conceptoSalarial = null;
            if (anticipoDto.Concepto != null)
                {
                conceptoSalarial = repositoryFactory.GetById<ConceptoSalarial> (anticipoDto.Concepto.Id);
                }

            var factory = DeudasFactory.CreateAnticipo (
                anticipoDto.FechaInicio,
                conceptoSalarial,
                anticipoDto.Descripcion,
                anticipoDto.ImporteTotal,
                anticipoDto.DescontarNomina,
                anticipoDto.DescontarPagaExtra,
                anticipoDto.ImporteMaximoAnticipo,
                anticipoDto.ImporteForzado);


            return factory;
            }

        /// <summary>
        /// Loads the stored advance by the DTO's Id and refreshes only its concept reference. The
        /// remaining DTO fields are not copied here; DeudasBinder copies them after this returns.
        /// </summary>
        public DeudaBase Get (DeudaBaseDto dto)
            {
            var anticipoDto = dto as AnticipoDto;
            if (anticipoDto == null)
                {
                throw new InvalidOperationException ("No se puede convertir el dto (AnticipoDto) a una entidad Anticipo");
                }

            var entity = repositoryFactory.GetById<Anticipo> (dto.Id);
            if (entity == null)
                {
                throw new InvalidOperationException ("No existe el anticipo en la base de datos");
                }

            if (anticipoDto.Concepto != null)
                entity.Concepto = repositoryFactory.GetById<ConceptoSalarial> (anticipoDto.Concepto.Id);

            return entity;
            
            }

        /// <summary>
        /// True when dtoType is AnticipoDto or a type it derives from or implements. For example,
        /// typeof(AnticipoDto) gives true.
        /// </summary>
        public bool IsAssignable (Type dtoType)
            {
            return dtoType.IsAssignableFrom (typeof (AnticipoDto));
            }
        }
    }
