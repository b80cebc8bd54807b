/*
 * Manages Familia records, each of which belongs to an Empresa and may point to a
 * CuentaContableEmpresa as its SubCuenta. When a DTO is converted, the Empresa is loaded by id,
 * and so is the SubCuenta when one is set, so the entity references stored records. Cloning copies
 * a stored Familia into a new record and saves it. Both the family lists and the subaccount lists
 * are filtered by Empresa id. The parameterless NewDto throws, so creating a record must start
 * from NewDto(EmpresaDto).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Facturacion.Articulos;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces.Facturacion.Articulos;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories.Facturacion.Articulos;
using Ralrolio.Evolution.Domain.Validation.Facturacion.Articulos;

namespace Ralrolio.Evolution.Application.Services.Implementation.Facturacion.Articulos
{
    public class FamiliaService : BaseService<Familia, FamiliaDto>, IFamiliaService
    {
        private IRepositoryFactoryWithTypeId<string> repositoryFactoryString;

        public FamiliaService(
            IRepositoryFactory repositoryFactory,
            ITypeAdapter typeAdapter,
            IAuthorizationManager authorizationManager,
            IEntityDuplicateChecker duplicateChecker,
            IRepositoryFactoryWithTypeId<string> repositoryFactoryString)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            RepositoryFactoryString = repositoryFactoryString;
        }

        private IRepositoryFactoryWithTypeId<string> RepositoryFactoryString
        {
            get { return repositoryFactoryString; }
            set { repositoryFactoryString = value; }
        }

        /// <summary>
        /// Duplicates a stored Familia: a new factory entity for the source's Empresa receives the
        /// source's property values, gets its Empresa read again by id, and is saved before being
        /// projected to a DTO.
        /// </summary>
        public override FamiliaDto Clone(int entityId)
        {
            Familia source = RepositoryFactory.GetById<Familia>(entityId);
            Familia entity = FamiliaFactory.CreateFamilia(source.Empresa);
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Familia, Familia>(entity, source, true);
            entity.Empresa = RepositoryFactory.GetById<Empresa>(source.Empresa.Id);
            RepositoryFactory.SaveOrUpdate(entity);
            return entity.ProjectedAs<FamiliaDto>(TypeAdapter);
        }

        /// <summary>
        /// For an IsNew DTO the factory builds the entity from the loaded Empresa. For an existing
        /// DTO the stored entity is loaded and its Empresa is replaced by the loaded one. In both
        /// cases the DTO values are copied next, and SubCuenta is resolved last.
        /// </summary>
        public override Familia EntityFromDto(FamiliaDto dto)
        {
            Familia entity;
            Empresa empresa = RepositoryFactory.GetById<Empresa>(dto.Empresa.Id);

            if (dto.IsNew)
                entity = FamiliaFactory.CreateFamilia(empresa);
            else
            {
                entity = RepositoryFactory.GetById<Familia>(dto.Id);
                entity.Empresa = empresa;
            }

            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Familia, FamiliaDto>(entity, dto, false);
            // SubCuenta is set after the copy. A null DTO SubCuenta clears it; otherwise the
            // stored account is loaded by id. For example, a DTO SubCuenta with Id 7 attaches
            // stored account 7.
            entity.SubCuenta = dto.SubCuenta is null ? null : RepositoryFactory.GetById<CuentaContableEmpresa>(dto.SubCuenta.Id);
            return entity;
        }

        public override FamiliaDto NewDto()
        {
            throw new InvalidOperationException("Should call to NewDto(EmpresaDto selectedEmpresa)");
        }

        public FamiliaDto NewDto(EmpresaDto selectedEmpresa)
        {
            Empresa empresa = RepositoryFactory.GetById<Empresa>(selectedEmpresa.Id);
            return FamiliaFactory.CreateFamilia(empresa).ProjectedAs<FamiliaDto>(TypeAdapter);
        }

        protected override bool Validate(Familia entity)
        {
            // A null validator result counts as invalid, as does any result whose IsValid is
            // false.
            var validator = new FamiliaValidator().Validate(entity);
            return validator != null && validator.IsValid;
        }

        public IList<FamiliaDto> GetAllFamiliasByEmpresa(EmpresaDto Empresa)
        {
            ISpecification<Familia> specEmpresa = new DirectSpecification<Familia>(x => x.Empresa.Id == Empresa.Id);

            // ToList runs the Empresa-id query before the results are projected to DTOs.
            IList<FamiliaDto> _list = RepositoryFactory.GetAllMatching(specEmpresa).ToList().ProjectedAsCollection<Familia, FamiliaDto>(TypeAdapter);
            return _list;
        }


        public IList<CuentaContableEmpresaDto> GetAllSubCuentasByEmpresa(EmpresaDto Empresa)
        {
            // Only accounts of the given Empresa that have EsSubcuenta set are returned; the
            // Empresa's other accounts are left out.
            ISpecification<CuentaContableEmpresa> specEmpresa = new DirectSpecification<CuentaContableEmpresa>(x => x.Empresa.Id == Empresa.Id && x.EsSubcuenta);

            IList<CuentaContableEmpresaDto> _list = RepositoryFactory.GetAllMatching(specEmpresa).ToList().ProjectedAsCollection<CuentaContableEmpresa, CuentaContableEmpresaDto>(TypeAdapter);
            return _list;
        }
    }
}
