/*
 * Maps payment-method entities (FormaPagoTercero) to and from DTOs on top of BaseService, using
 * RepositoryFactory for lookups and deletions and the factories for new instances. EntityFromDto
 * is the main path. It starts from a new factory entity or the stored one and copies the DTO's
 * values over it. It then reloads each referenced record (company, time interval, document type)
 * by Id, so the entity holds stored instances rather than DTO copies. The Periodico flag decides
 * whether the percentage-amount lines are deleted or rebuilt from the DTO. Delete removes those
 * lines by Id before the parent record.
 */
using System.Collections.Generic;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Services.Interfaces.Facturacion;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Factories.Clientes;
using Ralrolio.Evolution.Domain.Validation;
using Ralrolio.Evolution.Facturacion.Application.Dto.Facturacion;
using Ralrolio.Core.Domain.Specification;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Application.Services.Implementation.Facturacion
{
    public class FormaPagoTerceroService : BaseService<Domain.Entities.Clientes.FormaPagoTercero, Evolution.Facturacion.Application.Dto.Facturacion.FormaPagoTerceroDto>, IFormaPagoTerceroService
    {
        /// <summary>
        /// Second repository factory, keyed by string Ids; in this class it is only stored, through
        /// the private property.
        /// </summary>
        private IRepositoryFactoryWithTypeId<string> _repositoryFactoryString;

        public FormaPagoTerceroService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker, IRepositoryFactoryWithTypeId<string> repositoryFactoryString)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            RepositoryFactoryString = repositoryFactoryString;
        }

        private IRepositoryFactoryWithTypeId<string> RepositoryFactoryString
        {
            get { return _repositoryFactoryString; }
            set { _repositoryFactoryString = value; }
        }

        public IList<FormaPagoTerceroDto> GetAllFormasPagoFacturacion(EmpresaDto empresa)
        {
            // Keeps only payment methods whose company has the same Id as the given company.
            var condition = new DirectSpecification<FormaPagoTercero>(x => x.Empresa.Id == empresa.Id);
            var entities = RepositoryFactory.GetAllMatching<Domain.Entities.Clientes.FormaPagoTercero>(condition);
            return entities.ProjectedAsCollection<FormaPagoTercero, FormaPagoTerceroDto>();
        }

        public FormaPagoTerceroDto NewFormaPagoTerceroDto()
        {
            // Builds the same blank entity as NewDto; neither method saves anything.
            return FormaPagoTerceroFactory.CreateFormaPago().ProjectedAs<FormaPagoTerceroDto>(TypeAdapter);
        }

        public ImportePorcentualDto NewImportePorcentualDto()
        {
            return ImportePorcentualFactory.CreateImportePorcentual().ProjectedAs<ImportePorcentualDto>(TypeAdapter);
        }

        public IList<TipoDocumentoDto> GetTiposDocumento()
        {
            var entities = RepositoryFactory.GetAll<TipoDocumento>();
            return entities.ProjectedAsCollection<TipoDocumento, TipoDocumentoDto>(TypeAdapter);
        }

        public IList<IntervaloTiempoDto> GetIntervalosTiempo()
        {
            var entities = RepositoryFactory.GetAll<IntervaloTiempo>();
            return entities.ProjectedAsCollection<IntervaloTiempo, IntervaloTiempoDto>(TypeAdapter);
        }

        public override Evolution.Facturacion.Application.Dto.Facturacion.FormaPagoTerceroDto NewDto()
        {
            return FormaPagoTerceroFactory.CreateFormaPago().ProjectedAs<Evolution.Facturacion.Application.Dto.Facturacion.FormaPagoTerceroDto>(TypeAdapter);
        }

        public override Domain.Entities.Clientes.FormaPagoTercero EntityFromDto(Evolution.Facturacion.Application.Dto.Facturacion.FormaPagoTerceroDto dto)
        {
            // IsNew DTOs start from a blank factory entity; others load the stored entity by
            // dto.Id, so the copied values land on the persisted object.
            var entity = dto.IsNew ? FormaPagoTerceroFactory.CreateFormaPago() : RepositoryFactory.GetById<Domain.Entities.Clientes.FormaPagoTercero>(dto.Id);
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Domain.Entities.Clientes.FormaPagoTercero, Evolution.Facturacion.Application.Dto.Facturacion.FormaPagoTerceroDto>(entity, dto);

            // dto.Empresa is read without a null check, so every DTO must carry a company.
            entity.Empresa = RepositoryFactory.GetById<Domain.Entities.Empresas.Empresa>(dto.Empresa.Id);
            // Optional references: a null DTO reference clears the entity's reference instead of
            // looking up an Id.
            entity.IntervaloTiempo = dto.IntervaloTiempo == null ? null : RepositoryFactory.GetById<Domain.Entities.Clientes.IntervaloTiempo>(dto.IntervaloTiempo.Id);
            entity.TipoEfecto = dto.TipoEfecto == null ? null : RepositoryFactory.GetById<Domain.Entities.Clientes.TipoDocumento>(dto.TipoEfecto.Id);
            // Periodic methods keep no percentage lines, so every existing line is deleted in the
            // repository by Id. The Ids are first copied into a list, so the deletions do not run
            // while the entity's collection is being enumerated.
            if (dto.Periodico)
            {
                if (entity.ImportesPorcentuales != null)
                {
                    var idsImportesPorcentuales = entity.ImportesPorcentuales.Select(x => x.Id).ToList();
                    foreach (var idImportePorcentual in idsImportesPorcentuales)
                    {
                        RepositoryFactory.Delete<ImportePorcentual>(idImportePorcentual);
                    }
                }
            }
            else
            {
                entity.Vencimientos = 0;
                entity.PlazoPrimerVencimiento = 0;
                entity.PlazosEntreVencimientos = 0;
                if (entity.ImportesPorcentuales != null)
                {
                    // Clearing first drops any line that the DTO no longer lists;
                    // dto.ImportesPorcentuales itself is enumerated without a null check.
                    entity.ImportesPorcentuales.Clear();
                }
                foreach (var importePorcentualDto in dto.ImportesPorcentuales)
                {
                    ImportePorcentual importePorcentual = null;
                    importePorcentual = importePorcentualDto.IsNew ? FormaPagoTerceroFactory.CreateImportePorcentual() : RepositoryFactory.GetById<ImportePorcentual>(importePorcentualDto.Id);
                    importePorcentual = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<ImportePorcentual, Evolution.Application.Dto.Clientes.ImportePorcentualDto>(importePorcentual, importePorcentualDto);
                    // Each line's document type is resolved like the parent's: null stays null,
                    // otherwise it is reloaded by Id.
                    importePorcentual.TipoEfecto = importePorcentualDto.TipoEfecto == null ? null : RepositoryFactory.GetById<Domain.Entities.Clientes.TipoDocumento>(importePorcentualDto.TipoEfecto.Id);

                    entity.ImportesPorcentuales.Add(importePorcentual);
                }
            }
            return entity;
        }

        public override FormaPagoTerceroDto Clone(int entityId)
        {
            // Copies the stored method's values onto a new factory entity, passing true as the
            // flag that CalificacionNumeroService.Clone names isNew. Nothing is saved.
            var formaPago = RepositoryFactory.GetById<Domain.Entities.Clientes.FormaPagoTercero>(entityId);
            var clonedFormaPago = FormaPagoTerceroFactory.CreateFormaPago();
            clonedFormaPago = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Domain.Entities.Clientes.FormaPagoTercero, Domain.Entities.Clientes.FormaPagoTercero>(clonedFormaPago, formaPago, true);

            return clonedFormaPago.ProjectedAs<Evolution.Facturacion.Application.Dto.Facturacion.FormaPagoTerceroDto>(TypeAdapter);
        }

        public override void Delete(int entityId)
        {
            var entity = RepositoryFactory.GetById<Domain.Entities.Clientes.FormaPagoTercero>(entityId);

            // An unknown Id returns quietly instead of raising an error.
            if (entity == null) return;

            // Child percentage lines are deleted by Id before the parent; as in EntityFromDto, the
            // Ids are copied into a list first.
            if (entity.ImportesPorcentuales != null)
            {
                List<int> listaID = entity.ImportesPorcentuales.Select(x => x.Id).ToList();
                foreach (var idElemento in listaID)
                {
                    RepositoryFactory.Delete<ImportePorcentual>(idElemento);
                }
            }
            
            RepositoryFactory.SaveOrUpdate(entity);
            RepositoryFactory.Delete<Domain.Entities.Clientes.FormaPagoTercero>(entityId);
        }

        protected override bool Validate(Domain.Entities.Clientes.FormaPagoTercero entity)
        {
            var validator = new FormaPagoTerceroValidation();
            var results = validator.Validate(entity);
            // A null validation result counts as invalid; otherwise the validator's IsValid
            // decides.
            return results != null && results.IsValid;
        }
    }
}
