/*
 * Turns a garnishment DTO into a debt entity. It either builds a new one through DeudasFactory or
 * loads the stored one by Id, and it tells a dispatcher which DTO types it handles. Both paths use
 * the injected repository factory to resolve the salary concept the DTO points to.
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
    public class EmbargosBinder : IDeudaBinder, IDbContextScoped
        {
        public const string Name = "EmbargosBinder";
        private IRepositoryFactory repositoryFactory;

        public EmbargosBinder (IRepositoryFactory repositoryFactory)
            {
            this.repositoryFactory = repositoryFactory;
            }

        /// <summary>
        /// Throws unless the DTO is an EmbargoDto. Otherwise it hands the DTO's fields to the
        /// factory positionally, with the concept looked up by Id only when the DTO names one.
        /// </summary>
        public DeudaBase Create (DeudaBaseDto dto)
            {
            var embargoDto = dto as EmbargoDto;
            if (embargoDto == null)
                {
                throw new InvalidOperationException ("No se puede convertir el dto (EmbargoDto) a una entidad Embargo");
                }

            ConceptoSalarial conceptoSalarial = null;
            if (embargoDto.Concepto != null)
                {
                conceptoSalarial = repositoryFactory.GetById<ConceptoSalarial> (embargoDto.Concepto.Id);
                }

            var factory = DeudasFactory.CreateEmbargo (
                embargoDto.FechaInicio,
                conceptoSalarial,
                embargoDto.FormaCalculo,
                embargoDto.ImporteTotal,
                embargoDto.ImporteADeducir,
                embargoDto.NombreRazonSocial,
                embargoDto.ViviendaHabitual,
                embargoDto.MiembrosNucleoFamiliar,
                embargoDto.CodigoIBAN,
                embargoDto.CodigoSwift,
                embargoDto.Descripcion,
                embargoDto.DNI,
                embargoDto.Expediente,
                embargoDto.DescontarPagaExtra,
                // The garnishment screen holds no remittance references (diets, salaries).
                null,
                null);


            return factory;
            }

        /// <summary>
        /// Loads the stored garnishment by the DTO's Id, throwing when none exists, and updates
        /// only its concept. The other DTO fields are copied afterwards by DeudasBinder.
        /// </summary>
        public DeudaBase Get (DeudaBaseDto dto)
            {
            var embargoDto = dto as EmbargoDto;
            if (embargoDto == null)
                {
                throw new InvalidOperationException ("No se puede convertir el dto (EmbargoDto) a una entidad Embargo");
                }

            var entity = repositoryFactory.GetById<Embargo> (dto.Id);
            if (entity == null)
                {
                throw new InvalidOperationException ("No existe el Embargo en la base de datos");
                }

            // Without a concept in the DTO, the stored reference is kept rather than cleared.
            if (embargoDto.Concepto != null)
                entity.Concepto = repositoryFactory.GetById<ConceptoSalarial> (embargoDto.Concepto.Id);

            return entity;
            
            }

        /// <summary>
        /// True for EmbargoDto itself and for any type it derives from or implements.
        /// </summary>
        public bool IsAssignable (Type dtoType)
            {
            return dtoType.IsAssignableFrom (typeof (EmbargoDto));
            }
        }
    }
