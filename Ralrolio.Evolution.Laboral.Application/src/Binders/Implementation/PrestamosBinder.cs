/*
 * Turns a loan DTO into a debt entity. It either creates an unsaved one through DeudasFactory or
 * fetches the stored one by Id, and it reports which DTO types it accepts so DeudasBinder can
 * dispatch to it. The injected repository factory resolves the referenced salary concept in both
 * paths.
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
    public class PrestamosBinder : IDeudaBinder, IDbContextScoped
        {
        public const string Name = "PrestamosBinder";
        private IRepositoryFactory repositoryFactory;

        public PrestamosBinder (IRepositoryFactory repositoryFactory)
            {
            this.repositoryFactory = repositoryFactory;
            }

        /// <summary>
        /// Rejects any DTO that is not a PrestamoDto. The concept is fetched by Id only when
        /// present, and whatever the lookup returns is passed on unchecked.
        /// </summary>
        public DeudaBase Create (DeudaBaseDto dto)
            {
            var prestamoDto = dto as PrestamoDto;
            if (prestamoDto == null)
                {
                throw new InvalidOperationException ("No se puede convertir el dto (PrestamosDto) a una entidad Prestamo");
                }

            ConceptoSalarial conceptoSalarial = null;
            if (prestamoDto.Concepto != null)
                {
                conceptoSalarial = repositoryFactory.GetById<ConceptoSalarial> (prestamoDto.Concepto.Id);
                }

            // Arguments are positional, so their order must match CreatePrestamo's parameters.
            // Here ImporteADeducir comes before ImporteTotal.
            var factory = DeudasFactory.CreatePrestamo (
                prestamoDto.FechaInicio,
                conceptoSalarial,
                prestamoDto.Descripcion,
                prestamoDto.ImporteADeducir,
                prestamoDto.ImporteTotal,
                prestamoDto.DescontarNomina,
                prestamoDto.DescontarPagaExtra);


            return factory;
            }

        /// <summary>
        /// Loads the stored loan by Id, throwing when it is missing, and refreshes only the
        /// concept. Other fields are merged later by DeudasBinder.
        /// </summary>
        public DeudaBase Get (DeudaBaseDto dto)
            {
            var prestamoDto = dto as PrestamoDto;
            if (prestamoDto == null)
                {
                throw new InvalidOperationException ("No se puede convertir el dto (PrestamosDto) a una entidad Prestamo");
                }

            var entity = repositoryFactory.GetById<Prestamo> (dto.Id);
            if (entity == null)
                {
                throw new InvalidOperationException ("No existe el prestamo en la base de datos");
                }

            if (prestamoDto.Concepto != null)
                entity.Concepto = repositoryFactory.GetById<ConceptoSalarial> (prestamoDto.Concepto.Id);

            return entity;
            
            }

        /// <summary>
        /// True for PrestamoDto and for any of its base types or interfaces.
        /// </summary>
        public bool IsAssignable (Type dtoType)
            {
            return dtoType.IsAssignableFrom (typeof (PrestamoDto));
            }
        }
    }
