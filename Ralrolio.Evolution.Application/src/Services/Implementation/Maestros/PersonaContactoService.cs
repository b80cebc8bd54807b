/*
 * Maps contact-person DTOs onto PersonaContacto entities, including the nested address and the
 * owning company, and supplies the lookup lists an address form needs. Related entities such as
 * the street type, province, town and company are reloaded by id through the repository factory
 * rather than taken from the DTO. Lists are projected to DTOs through the TypeAdapter, and
 * contacts for one company are returned sorted by name.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Validation;
using System.Linq;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Domain.Validation;
using Ralrolio.Evolution.Domain.Specifications;
using Ralrolio.Evolution.Domain.Factories.Maestros;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using System;

namespace Ralrolio.Evolution.Application.Services.Implementation.Maestros
{
    public class PersonaContactoService :
        BaseService<PersonaContacto, PersonaContactoDto>,
        IPersonaContactoService
    {
        IEmpresaService empresaService;

        private IEmpresaService EmpresaService
        {
            get { return this.empresaService; }
            set { this.empresaService = value; }
        }


        public PersonaContactoService(IRepositoryFactory repositoryFactory, 
            ITypeAdapter typeAdapter, 
            Ralrolio.Core.Application.Authorization.Interfaces.IAuthorizationManager authorizationManager, 
            IEntityDuplicateChecker duplicateChecker, 
            IEmpresaService empresaDatosContabilidadService)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            this.EmpresaService = empresaDatosContabilidadService;
        }

        /// <summary>
        /// The copied contact is projected but not saved, so the caller receives an unsaved copy
        /// built on a factory instance.
        /// </summary>
        public override PersonaContactoDto Clone(int entityId)
        {
            var retrievedEntity = this.RepositoryFactory.GetById<PersonaContacto>(entityId);
            PersonaContacto personaContacto = PersonaContactoFactory.CreatePersonaContacto();
            personaContacto = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<PersonaContacto, PersonaContacto>(personaContacto, retrievedEntity, true);
            return personaContacto.ProjectedAs<PersonaContactoDto>(this.TypeAdapter);
        }

        public override PersonaContacto EntityFromDto(PersonaContactoDto dto)
        {
            PersonaContacto personaContacto;

            // New DTOs start from a factory entity. Existing ones load the stored contact by
            // dto.Id, so the copied values update that record.
            if (dto.IsNew)
            {
                var empresa = this.RepositoryFactory.GetById<Empresa>(dto.Empresa.Id);

                personaContacto = PersonaContactoFactory.CreatePersonaContacto();
            }
            else
            {
                personaContacto = this.RepositoryFactory.GetById<PersonaContacto>(dto.Id);
            }

            personaContacto = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<PersonaContacto, PersonaContactoDto>(personaContacto, dto);

            // The address is filled in place on the contact's existing Domicilio instance. Its
            // references are then resolved separately, because plain value copying does not load
            // related entities.
            personaContacto.Domicilio = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Ralrolio.Evolution.Domain.Entities.Empresas.Domicilio, DomicilioDto>(personaContacto.Domicilio, dto.Domicilio);
            // Each address reference follows the same rule: a null DTO reference clears the entity
            // reference, and otherwise the entity is reloaded by its Id.
            personaContacto.Domicilio.WithTipoVia(dto.Domicilio.TipoVia == null ? null : this.RepositoryFactory.GetById<TipoVia>(dto.Domicilio.TipoVia.Id));
            personaContacto.Domicilio.TipoNumero = dto.Domicilio.TipoNumero == null ? null : this.RepositoryFactory.GetById<TipoNumero>(dto.Domicilio.TipoNumero.Id);
            personaContacto.Domicilio.CalificacionNumero = dto.Domicilio.CalificacionNumero == null ? null : this.RepositoryFactory.GetById<CalificacionNumero>(dto.Domicilio.CalificacionNumero.Id);
            personaContacto.Domicilio.WithProvincia(dto.Domicilio.Provincia == null ? null : this.RepositoryFactory.GetById<Provincia>(dto.Domicilio.Provincia.Id));
            // The town is identified by the nullable PoblacionId rather than a nested DTO, so an
            // empty value clears the town.
            personaContacto.Domicilio.WithPoblacion(!dto.Domicilio.PoblacionId.HasValue ? null : this.RepositoryFactory.GetById<Poblacion>(dto.Domicilio.PoblacionId.Value));
            // The null check on Empresa runs only after the address has been mapped. A DTO without
            // a company therefore ends in a NullReferenceException with this message.
            if (dto.Empresa != null)
                personaContacto.Empresa = this.RepositoryFactory.GetById<Empresa>(dto.Empresa.Id);
            else
                throw new NullReferenceException("Empresa can't be null");
            // The DTO's company values are copied onto the loaded Empresa entity, so company
            // fields edited in the DTO change that shared entity as well.
            personaContacto.Empresa= DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Empresa, EmpresaDto>(personaContacto.Empresa, dto.Empresa);

            return personaContacto;
        }

        public override PersonaContactoDto NewDto()
        {
            return (PersonaContactoFactory.CreatePersonaContacto()).ProjectedAs<PersonaContactoDto>(this.TypeAdapter);
        }
        protected override bool Validate(PersonaContacto entity)
        {
            var Validator = new PersonaContactoValidation();
            InternalValidationResult validation = Validator.Validate(entity);

            // A null validation result is treated as a failure.
            return validation != null && validation.IsValid;
        }
        #region Provincias
        /// <summary>
        /// Returns every province with no filtering, for use in address pickers.
        /// </summary>
        public IList<ProvinciaDto> GetProvincias()
        {
            return this.RepositoryFactory.GetAll<Provincia>().ProjectedAsCollection<ProvinciaDto>(this.TypeAdapter);
        }
        #endregion
        #region Poblaciones
        public IList<PoblacionDto> GetPoblaciones()
        {
            return this.RepositoryFactory.GetAll<Poblacion>().ProjectedAsCollection<PoblacionDto>(this.TypeAdapter);
        }
        #endregion
        #region TiposNumeros
        public IList<TipoNumeroDto> GetTiposNumero()
        {
            return this.RepositoryFactory.GetAll<TipoNumero>().ProjectedAsCollection<TipoNumeroDto>();
        }
        #endregion
        #region CalificacionNumero
        public IList<CalificacionNumeroDto> GetCalificacionesNumero()
        {
            return this.RepositoryFactory.GetAll<CalificacionNumero>().ProjectedAsCollection<CalificacionNumeroDto>();
        }
        #endregion
        #region TiposVia
        public IList<TipoViaDto> GetTiposVia()
        {
            return this.RepositoryFactory.GetAll<TipoVia>().ProjectedAsCollection<TipoViaDto>(this.TypeAdapter);
        }
        #endregion
        #region PersonaContactoByEmpresa
        public IList<PersonaContactoDto> GetAllPersonaContactoByEmpresa(EmpresaSelectableDto empresa)
        {
            Domain.Entities.Empresas.Empresa empre = this.RepositoryFactory.GetById<Domain.Entities.Empresas.Empresa>(empresa.Id);
            // The company is reloaded by the Id of the selectable DTO. Its contacts are matched
            // through the specification and ordered by Nombre before projection.
            return this.RepositoryFactory.GetAllMatching<PersonaContacto>(PersonaContactoSpecification.GetPersonasContactoByEmpresa(empre)).OrderBy(c => c.Nombre).ProjectedAsCollection<PersonaContactoDto>(this.TypeAdapter);
        }
        #endregion
    }
}
