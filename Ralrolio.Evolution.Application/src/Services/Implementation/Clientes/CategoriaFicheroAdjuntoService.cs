/*
 * Manages CategoriaFicheroAdjunto records, which belong to an Empresa, through the generic
 * BaseService. It can list categories by Empresa and tell whether any FicheroAdjunto from the
 * Maestros entities still uses a category. New instances come from CategoriaFicheroAdjuntoFactory
 * and existing ones are loaded by Id. After DtoEntityPropertyReplicator copies values, the Empresa
 * reference is always replaced by one loaded through RepositoryFactory. Validation runs
 * CategoriaFicheroAdjuntoValidator and reduces its result to a single flag.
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
    public class CategoriaFicheroAdjuntoService : BaseService<CategoriaFicheroAdjunto, CategoriaFicheroAdjuntoDto>, ICategoriaFicheroAdjuntoService
    {
        public CategoriaFicheroAdjuntoService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }              

       /// <summary>
       /// Returns true when one or more FicheroAdjunto has its Categoria Id equal to dto.Id. Count
       /// walks every match, though only whether it exceeds zero matters.
       /// </summary>
       public bool TieneReferenciasAsociadas(CategoriaFicheroAdjuntoDto dto)
        {
            DirectSpecification<Evolution.Domain.Entities.Maestros.FicheroAdjunto> s = new DirectSpecification<Evolution.Domain.Entities.Maestros.FicheroAdjunto>(x => x.Categoria.Id == dto.Id);
            return this.RepositoryFactory.GetAllMatching<Evolution.Domain.Entities.Maestros.FicheroAdjunto>(s).Count() > 0;
        }

        public System.Collections.Generic.IList<CategoriaFicheroAdjuntoDto> GetAllCategoriaFicheroAdjuntoByEmpresa(Evolution.Application.Dto.Empresas.EmpresaDto empresa) { 

            // Keeps only the categories whose Empresa Id equals the given EmpresaDto's Id.
            var specification = new DirectSpecification<CategoriaFicheroAdjunto>(x => x.Empresa.Id == empresa.Id);
            var query = this.RepositoryFactory.GetAllMatching<CategoriaFicheroAdjunto>(specification).ToList();
            return query.ProjectedAsCollection<CategoriaFicheroAdjunto, CategoriaFicheroAdjuntoDto>(this.TypeAdapter);
        }
     

        /// <summary>
        /// Copies the stored category onto a new factory instance, links it to the source's
        /// Empresa, saves it and returns the saved copy as a DTO.
        /// </summary>
        public override CategoriaFicheroAdjuntoDto Clone(int entityId)
        {
            CategoriaFicheroAdjunto r1 = this.RepositoryFactory.GetById<CategoriaFicheroAdjunto>(entityId);
            CategoriaFicheroAdjunto r2 = CategoriaFicheroAdjuntoFactory.CreateCategoriaFicheroAdjunto();
            r2 = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<CategoriaFicheroAdjunto, CategoriaFicheroAdjunto>(r2, r1, true);

            // The Empresa is reloaded by Id rather than kept from the replicator's copy, so the
            // saved clone references a repository-loaded Empresa.
            r2.Empresa = RepositoryFactory.GetById<Evolution.Domain.Entities.Empresas.Empresa>(r1.Empresa.Id);

            // Saving happens after Empresa is set, so the stored copy already carries its Empresa
            // link.
            this.RepositoryFactory.SaveOrUpdate<CategoriaFicheroAdjunto>(r2);
            return r2.ProjectedAs<CategoriaFicheroAdjuntoDto>(this.TypeAdapter);
        }

        public override CategoriaFicheroAdjunto EntityFromDto(CategoriaFicheroAdjuntoDto dto)
        {
            CategoriaFicheroAdjunto r1;
            if (dto.IsNew)
                r1 = CategoriaFicheroAdjuntoFactory.CreateCategoriaFicheroAdjunto();
            else
                r1 = this.RepositoryFactory.GetById<CategoriaFicheroAdjunto>(dto.Id);

            // For an existing category, DTO values overwrite the loaded entity's values; for a new
            // one, they fill the factory defaults.
            r1 = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<CategoriaFicheroAdjunto, CategoriaFicheroAdjuntoDto>(r1, dto, false);
                 
            // The Empresa is set after the property copy, so it replaces anything the replicator
            // wrote. It is resolved from dto.Empresa.Id, which must not be null.
            r1.Empresa = RepositoryFactory.GetById<Evolution.Domain.Entities.Empresas.Empresa>(dto.Empresa.Id);
            
            return r1;
        }             

        public override CategoriaFicheroAdjuntoDto NewDto()
        {
            CategoriaFicheroAdjuntoDto r = CategoriaFicheroAdjuntoFactory.CreateCategoriaFicheroAdjunto().ProjectedAs<CategoriaFicheroAdjuntoDto>(this.TypeAdapter);
          
            return r;
        }

        protected override bool Validate(CategoriaFicheroAdjunto entity)
        {
            Domain.Validation.CategoriaFicheroAdjuntoValidator v = new Domain.Validation.CategoriaFicheroAdjuntoValidator();
            var r = v.Validate(entity);
            // When the validator returns null, the entity is treated as invalid.
            return r != null ? r.IsValid : false;
        }
    }
}
