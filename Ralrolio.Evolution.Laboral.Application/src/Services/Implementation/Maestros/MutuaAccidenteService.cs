/*
 * Manages MutuaAccidente records: blank and cloned DTOs, DTO-to-entity mapping with address
 * lookups, and deletion guarded by a usage check. Delete first asks for the Centro rows tied to
 * the mutua. Through GetEmpresaOfCentro it then finds the EmpresaLaboral of each, so the refusal
 * message can name the centros with their companies. Only a mutua that no centro points to reaches
 * base.Delete.
 */
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Specifications;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    public class MutuaAccidenteService : BaseService<MutuaAccidente, MutuaAccidenteDto>,IMutuaAccidenteService
    {
        public MutuaAccidenteService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager,IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }

        /// <summary>
        /// The property copy is followed by explicit assignment of Via, Provincia and Poblacion, so
        /// the clone refers to the very same TipoVia, Provincia and Poblacion instances as the
        /// source.
        /// </summary>
        public override MutuaAccidenteDto Clone(int entityId)
        {
            MutuaAccidente mutuaAccidente = RepositoryFactory.GetById<MutuaAccidente>(entityId);
            MutuaAccidente newMutua = MutuaAccidenteFactory.CreateMutuaAccidente();
            newMutua = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(newMutua, mutuaAccidente, true);
            newMutua.Via = mutuaAccidente.Via;
            newMutua.Provincia = mutuaAccidente.Provincia;
            newMutua.Poblacion = mutuaAccidente.Poblacion;
            return newMutua.ProjectedAs<MutuaAccidenteDto>(TypeAdapter);
        }

        /// <summary>
        /// A new row is projected from the DTO; an existing one is the stored entity (the list holds
        /// it loaded already) with the DTO's values and the address records the DTO names.
        /// </summary>
        public override MutuaAccidente EntityFromDto(MutuaAccidenteDto mutuaAccidenteDto)
        {
            // New DTOs are mapped whole by ProjectedAs without the service's TypeAdapter, and no
            // address lookup follows.
            if (mutuaAccidenteDto.IsNew)
            {
                return mutuaAccidenteDto.ProjectedAs<MutuaAccidente>();
            }
            MutuaAccidente mutuaAccidente = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(RepositoryFactory.GetById<MutuaAccidente>(mutuaAccidenteDto.Id), mutuaAccidenteDto);
            // A null Via or Provincia, or a PoblacionId that is missing or 0, leaves that
            // reference as the property copy left it rather than clearing it.
            if (mutuaAccidenteDto.Via != null)
                mutuaAccidente.Via = RepositoryFactory.GetById<TipoVia>(mutuaAccidenteDto.Via.Id);
            if (mutuaAccidenteDto.PoblacionId.HasValue && mutuaAccidenteDto.PoblacionId != 0)
                mutuaAccidente.Poblacion = RepositoryFactory.GetById<Poblacion>(mutuaAccidenteDto.PoblacionId.Value);
            if (mutuaAccidenteDto.Provincia != null)
                mutuaAccidente.Provincia = RepositoryFactory.GetById<Provincia>(mutuaAccidenteDto.Provincia.Id);
            return mutuaAccidente;
        }

        public override MutuaAccidenteDto NewDto()
        {
            // The blank DTO is projected from a factory-made entity, so it starts with whatever
            // values the factory gives a new mutua.
            MutuaAccidente mutua = MutuaAccidenteFactory.CreateMutuaAccidente();
            return mutua.ProjectedAs<MutuaAccidenteDto>(TypeAdapter);
        }

        protected override bool Validate(MutuaAccidente entity)
        {
            return entity.Validate().IsValid;
        }

        protected override string CrudPermission => "CrudMutuasAccidente";
        protected override string ReadPermission => "AccesoMutuasAccidente";
        
        
        /// <summary>
        /// Refuses deletion by throwing ValidationException whenever any Centro matches the mutua,
        /// even if none of those centros has a company to list. base.Delete runs only when no
        /// centro matches.
        /// </summary>
        public override void Delete(int entityId)
        {
            IQueryable<Centro> centros = RepositoryFactory.GetAllMatching<Centro>(CentroSpecification.GetCentrosByMutua(entityId));

            if (centros.Any())
            {
                // Builds entries such as " CentroA(EmpresaA), CentroB(EmpresaB)". The first entry
                // gets an empty separator and every later one a comma, and each is followed by the
                // space in the format.
                var centro = new System.Text.StringBuilder();
                string separador=string.Empty;
                EmpresaLaboral empresa;
                foreach (Centro c in centros)
                {
                    // Centros with no EmpresaLaboral, or whose EmpresaLaboral has no Empresa, are
                    // left out of the list.
                    empresa = GetEmpresaOfCentro(c.Id);
                        if (empresa == null)
                            continue;
                        if (empresa.Empresa == null)
                        {
                            continue;
                        }
                        centro.AppendFormat("{0} {1}({2})", separador, c.Nombre, empresa.Empresa.NombreEmpresa);
                        if (string.IsNullOrEmpty(separador))
                        {
                            separador = ",";
                        }
                    
                }

                // The translated label is the format string and the builder's text is passed as
                // its single argument.
                string msg = string.Format(ResourceProviderFactory.TranslateDialogLabel("ErrorEliminandoMutuaAccidente", null),centro);
                throw new ValidationException(msg);
            }
            base.Delete(entityId);
        }
        
        

        /// <summary>
        /// Used by Delete, which skips a null result.
        /// </summary>
        private EmpresaLaboral GetEmpresaOfCentro(int centroId)
        {
            return RepositoryFactory.GetSingleMatching<EmpresaLaboral>(EmpresaLaboralSpecification.GetEmpresaOfCentro(centroId));
        }
    }
}
