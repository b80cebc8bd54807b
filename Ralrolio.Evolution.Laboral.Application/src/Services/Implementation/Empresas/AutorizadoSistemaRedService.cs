/*
 * Application service for AutorizadoSistemaRed entities, built on the generic BaseService. It
 * turns DTOs into entities: new ones come from the factory and existing ones are loaded by id,
 * then properties are copied and the two send-type references are resolved by id. It also builds
 * defaults for new DTOs and exposes lookups of the send-type catalogues. Its maintenance
 * operations detach an authorized entity from, or attach one to, the social-security
 * configurations of company centres, saving each changed configuration through
 * RepositoryFactory.SaveOrUpdate.
 */
using System;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities;
using Ralrolio.Core.Domain.Entities;
using System.Linq.Expressions;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public class AutorizadoSistemaRedService : BaseService<AutorizadoSistemaRed, AutorizadoSistemaRedDto>, IAutorizadoSistemaRedService
    {
        public AutorizadoSistemaRedService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }        

        /// <summary>
        /// Names the two reference properties, TipoEnvioSiltra and TipoEnvioRed, as the related
        /// properties of this entity for the base service.
        /// </summary>
        protected override IList<Expression<Func<AutorizadoSistemaRed, object>>> RelatedProperties
        {
            get
            {
                return
                    new List
                        <Expression<Func<AutorizadoSistemaRed, object>>>
                    {
                        x => x.TipoEnvioSiltra,
                        x => x.TipoEnvioRed
                    };
            }
        }        

        public override AutorizadoSistemaRedDto Clone(int entityId)
        {
            // Loads the stored entity, copies its values into a fresh factory-made entity with the
            // flag set to true, and returns the copy as a DTO; nothing is saved here.
            var entry = GetEntityById(entityId);
            var newEntry = AutorizadoSistemaRedFactory.CreateAutorizadoSistemaRed();
            newEntry = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(newEntry,entry,true);
            return newEntry.ProjectedAs<AutorizadoSistemaRedDto>(TypeAdapter);
        }        

        public override AutorizadoSistemaRed EntityFromDto(AutorizadoSistemaRedDto dto)
        {
            AutorizadoSistemaRed entityInDB;

            // IsNew chooses between a fresh factory entity and the stored one, so an existing DTO
            // must carry the Id of a stored entity.
            if (dto.IsNew)
            {
                entityInDB = AutorizadoSistemaRedFactory.CreateAutorizadoSistemaRed();
            }
            else
            {
                entityInDB = GetEntityById(dto.Id);
            }

            // The copy runs with the flag false, unlike Clone; FillAggregates comes after it so
            // the send-type references are set to entities loaded from the repository by id.
            entityInDB = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entityInDB, dto, false);

            FillAggregates(entityInDB, dto);
          

            return entityInDB;
        }      

        private void FillAggregates(AutorizadoSistemaRed entity, AutorizadoSistemaRedDto dto)
        {
            // If there are aggregates not immplemented as DDD roots, do mapping of the properties
            // contained in the DTO in this method:

                        if (dto.TipoEnvioSiltra != null)
                         {
                             // Only the Id of the nested DTO is used; a null reference in the DTO
                             // leaves the entity's current value unchanged, so this path never
                             // clears a send type.
                             entity.WithTipoEnvioSiltra(RepositoryFactory.GetById<TipoEnvioAutorizadoSistemaSiltra>(dto.TipoEnvioSiltra.Id));
                         }

                        if (dto.TipoEnvioRed != null)
                         {
                             entity.WithTipoEnvioRed(RepositoryFactory.GetById<TipoEnvioAutorizadoSistemaRed>(dto.TipoEnvioRed.Id));
                         }

        }
        public override AutorizadoSistemaRedDto NewDto()
        {
            // Selects the send type whose Value is Normal; First throws InvalidOperationException
            // if no such row is stored, so that catalogue entry must exist before NewDto is
            // called.
            var immediateType = new DirectSpecification<TipoEnvioAutorizadoSistemaRed>(x => x.Value == TipoEnvioAutorizadoSistemaRedEnum.Normal);
            TipoEnvioAutorizadoSistemaRed tipoEnvio = RepositoryFactory.GetAllMatching(immediateType).First();
            // The new DTO gets only the Red send type; the Siltra send type stays as the factory
            // leaves it.
            return AutorizadoSistemaRedFactory.CreateAutorizadoSistemaRed().WithTipoEnvioRed(tipoEnvio).ProjectedAs<AutorizadoSistemaRedDto>(TypeAdapter);
        }

        protected override bool Validate(AutorizadoSistemaRed entity)
        {
            // Only the pass/fail outcome is returned; the details of the validation result are
            // discarded.
            var validationResult = entity.Validate();
            return validationResult.IsValid;
        }

        public void DesasignarAutorizado(int entityId)
        {
            // The null check keeps configurations without an authorized entity out of the match,
            // and ToList fixes the set before any of them is changed; with no matches nothing
            // happens.
            var result = RepositoryFactory.GetAll<ConfiguracionSeguridadSocial>()
                                          .Where(x => x.AutorizadoSistemaRed != null
                                                      && x.AutorizadoSistemaRed.Id == entityId)
                                          .ToList();
            // All references are cleared first and saved in a second pass; the
            // AutorizadoSistemaRed itself is not deleted here.
            foreach (var configuracionSeguridadSocial in result)
            {
                ConfiguracionSeguridadSocial c = configuracionSeguridadSocial;
                c.AssignAutorizadoSistemaRed(null);
            }
            foreach (var configuracionSeguridadSocial in result)
            {
                ConfiguracionSeguridadSocial c = configuracionSeguridadSocial;
                RepositoryFactory.SaveOrUpdate(c);
            }
        }

        public IList<TipoEnvioAutorizadoSistemaRedDto> GetTiposEnvioRed()
        {
            // Returns the whole catalogue as DTOs, with no filtering.
            return RepositoryFactory.GetAll<TipoEnvioAutorizadoSistemaRed>().ProjectedAsCollection<TipoEnvioAutorizadoSistemaRedDto>(TypeAdapter);
        }

        public IList<TipoEnvioAutorizadoSistemaSiltraDto> GetTiposEnvioSiltra()
        {
            return RepositoryFactory.GetAll<TipoEnvioAutorizadoSistemaSiltra>().ProjectedAsCollection<TipoEnvioAutorizadoSistemaSiltraDto>(TypeAdapter);
        }

        public int GetNumeroDeAutorizados()
        {
            // Counts every stored AutorizadoSistemaRed.
            return RepositoryFactory.GetAll<AutorizadoSistemaRed>().Count();
        }

        public void AsignarPrimerAutorizadoATodasLasEmpresas()
        {
            // Takes whichever entity the repository returns first; if none is stored, the method
            // does nothing.
            var autorizadoSistemaRed = RepositoryFactory.GetAll<AutorizadoSistemaRed>().FirstOrDefault();
            if (autorizadoSistemaRed != null)
            {
                // Covers each company's main centre and assumes every company has a MainCentro
                // with a non-null ConfiguracionSeguridadSocial, since both are dereferenced
                // without checks.
                var centrosSinAutorizado =
                    RepositoryFactory.GetAll<EmpresaLaboral>().Select(el => el.MainCentro)
                                     .Where(c => c.ConfiguracionSeguridadSocial.AutorizadoSistemaRed == null)
                                     .Select(c => c.ConfiguracionSeguridadSocial).ToList();
                // Covers every centre in each company's Centros collection; both lists are built
                // in full before any assignment starts.
                var centrosSinAutorizadoEn = RepositoryFactory.GetAll<EmpresaLaboral>().SelectMany(el => el.Centros)
                                                              .Where(c => c.ConfiguracionSeguridadSocial.AutorizadoSistemaRed == null)
                                                              .Select(c => c.ConfiguracionSeguridadSocial).ToList();

                // Each configuration is assigned and then saved at once, one save per
                // configuration.
                foreach (var configuracionSeguridadSocial in centrosSinAutorizado)
                {
                    var c = configuracionSeguridadSocial;
                    c.AssignAutorizadoSistemaRed(autorizadoSistemaRed);
                    RepositoryFactory.SaveOrUpdate(c);
                }
                foreach (var configuracionSeguridadSocial in centrosSinAutorizadoEn)
                {
                    var c = configuracionSeguridadSocial;
                    c.AssignAutorizadoSistemaRed(autorizadoSistemaRed);
                    RepositoryFactory.SaveOrUpdate(c);
                }
            }
        }
    }
}
