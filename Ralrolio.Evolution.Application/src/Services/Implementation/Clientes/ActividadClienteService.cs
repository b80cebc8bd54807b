/*
 * Manages ActividadCliente records, which belong to an Empresa, through the generic BaseService.
 * It can list activities by Empresa and tell whether any ClienteDatos still refers to an activity.
 * Entities are built from ActividadClienteFactory or loaded by Id. Values are then copied by
 * DtoEntityPropertyReplicator, and the Empresa link is always set afterwards by loading the
 * Empresa by Id. Validation uses ActividadClienteValidator.
 */
using System;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Application.Services.Interfaces.Clientes;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Evolution.Domain.Factories.Clientes;

namespace Ralrolio.Evolution.Application.Services.Implementation.Clientes
{
    public class ActividadClienteService : BaseService<ActividadCliente, ActividadClienteDto>, IActividadClienteService
    {
        public ActividadClienteService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }              

       /// <summary>
       /// Returns true when at least one ClienteDatos has its Actividad Id equal to dto.Id, for
       /// example a client whose activity has Id 5 when dto.Id is 5.
       /// </summary>
       public bool TieneReferenciasAsociadas(ActividadClienteDto dto)
        {
            DirectSpecification<ClienteDatos> s = new DirectSpecification<ClienteDatos>(x => x.Actividad.Id == dto.Id);
            return this.RepositoryFactory.GetAllMatching<ClienteDatos>(s).Count() > 0;
        }

        public System.Collections.Generic.IList<ActividadClienteDto> GetAllActividadClienteByEmpresa(Evolution.Application.Dto.Empresas.EmpresaDto empresa) { 

            var specification = new DirectSpecification<ActividadCliente>(x => x.Empresa.Id == empresa.Id);
            // ToList materialises the matches before they are projected to DTOs.
            var query = this.RepositoryFactory.GetAllMatching<ActividadCliente>(specification).ToList();
            return query.ProjectedAsCollection<ActividadCliente, ActividadClienteDto>(this.TypeAdapter);
        }
     

        /// <summary>
        /// Unlike a plain projection, this clone is saved through SaveOrUpdate before its DTO is
        /// returned.
        /// </summary>
        public override ActividadClienteDto Clone(int entityId)
        {
            ActividadCliente r1 = this.RepositoryFactory.GetById<ActividadCliente>(entityId);
            ActividadCliente r2 = ActividadClienteFactory.CreateActividadCliente();
            r2 = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<ActividadCliente, ActividadCliente>(r2, r1, true);

            // The Empresa is loaded again by the source's Empresa Id, so the copy points at that
            // loaded Empresa and not at whatever the replicator left in the property.
            r2.Empresa = RepositoryFactory.GetById<Evolution.Domain.Entities.Empresas.Empresa>(r1.Empresa.Id);

            this.RepositoryFactory.SaveOrUpdate<ActividadCliente>(r2);
            return r2.ProjectedAs<ActividadClienteDto>(this.TypeAdapter);
        }

        public override ActividadCliente EntityFromDto(ActividadClienteDto dto)
        {
            ActividadCliente r1;
            if (dto.IsNew)
                r1 = ActividadClienteFactory.CreateActividadCliente();
            else
                r1 = this.RepositoryFactory.GetById<ActividadCliente>(dto.Id);

            r1 = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<ActividadCliente, ActividadClienteDto>(r1, dto, false);
                 
            // Only the Id of the DTO's nested Empresa is used; the entity gets the Empresa loaded
            // by that Id. A null dto.Empresa throws here.
            r1.Empresa = RepositoryFactory.GetById<Evolution.Domain.Entities.Empresas.Empresa>(dto.Empresa.Id);
            
            return r1;
        }             

        public override ActividadClienteDto NewDto()
        {
            ActividadClienteDto r = ActividadClienteFactory.CreateActividadCliente().ProjectedAs<ActividadClienteDto>(this.TypeAdapter);
          
            return r;
        }

        protected override bool Validate(ActividadCliente entity)
        {
            Domain.Validation.ActividadClienteValidator v = new Domain.Validation.ActividadClienteValidator();
            var r = v.Validate(entity);
            // A null validator result counts as invalid.
            return r != null ? r.IsValid : false;
        }
    }
}
