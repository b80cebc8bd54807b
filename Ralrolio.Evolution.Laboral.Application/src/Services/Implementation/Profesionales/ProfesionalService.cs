/*
 * Maps professionals between the stored entity and its DTO, and keeps their delete, clone, read
 * and lookup rules. On save, EntityFromDto creates a new entity or loads the stored one, then
 * copies scalar values, country references and the resident address. The address is built through
 * the injected EmpresaService. Single reads and new DTOs pass through ConDomicilioResidente so the
 * DTO carries an address object. GetClaves returns the IRPF perception keys in a fixed display
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Profesionales;
using Ralrolio.Evolution.Laboral.Application.Exceptions.Profesionales;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Profesionales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Profesionales;
using Ralrolio.Evolution.Laboral.Domain.Factories.Profesionales;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Specifications;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Factories.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Profesionales
{
    public class ProfesionalService : BaseService<Profesional, ProfesionalDto>, IProfesionalService
    {
        /// <summary>
        /// Only EmpresaService is kept here; the other dependencies go to the base service, which
        /// exposes RepositoryFactory and TypeAdapter.
        /// </summary>
        public ProfesionalService(IRepositoryFactory repositoryFactory, IEmpresaService empresaService, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            EmpresaService = empresaService;
        }

        private IEmpresaService EmpresaService { get; set; }

        public override void Delete(int entityId)
        {
            // A professional referenced by any FacturaProfesional cannot be deleted; the exception
            // is thrown before base.Delete runs, so nothing is removed.
            if (RepositoryFactory.GetAll<FacturaProfesional>().Any(x => x.Profesional.Id == entityId))
                throw new TrabajadorProfesionalHasFacturasException();

            base.Delete(entityId);
        }

        public override void BeforeDelete(int entityId)
        {
            // ToList runs the query to completion before the loop, so each invoice is deleted by
            // id without enumerating a query over the same set.
            IList<int> listaIDs = RepositoryFactory.GetAll<FacturaProfesional>().Where(x => x.Profesional.Id == entityId)
                                                    .Select(x => x.Id).ToList();
            foreach (int idFacturaProfesional in listaIDs)
            {
                RepositoryFactory.Delete<FacturaProfesional>(idFacturaProfesional);
            }
        }

        public override Profesional EntityFromDto(ProfesionalDto dto)
        {
            Profesional profesional;
            // New DTOs get a factory-built entity; otherwise the stored entity is loaded by
            // dto.Id, so the copies below overwrite its current values.
            if (dto.IsNew)
            {
                profesional = ProfesionalFactory.CreateProfesional();
            }
            else
            {
                profesional = RepositoryFactory.GetById<Profesional>(dto.Id);
            }

            // Scalar values are copied first; references are set separately below because they
            // point to other stored entities.
            profesional = profesional.CopyPropertyValuesFromDto<Profesional, ProfesionalDto>(dto, false);

            // CopyReference looks up each reference by its property name given as a string, so
            // these names must match the properties exactly.
            profesional.Pais = CopyReference<Profesional, ProfesionalDto, Pais>(profesional, dto, "Pais");
            profesional.Pais2 = CopyReference<Profesional, ProfesionalDto, Pais>(profesional, dto, "Pais2");
            profesional.ResidenciaFiscal = CopyReference<Profesional, ProfesionalDto, Pais>(profesional, dto, "ResidenciaFiscal");
            // A null address on the DTO clears the entity's resident address instead of keeping
            // the old one.
            profesional.DomicilioResidente = dto.DomicilioResidente != null ? GetDomicilioFromDomicilioDto(dto.DomicilioResidente) : null;

            return profesional;
        }

        public override ProfesionalDto Clone(int entityId)
        {
            // An id of 0 returns null without querying the repository.
            if (entityId == default(int)) return null;
            Profesional clone = RepositoryFactory.GetById<Profesional>(entityId);

            Profesional profesional = ProfesionalFactory.CreateProfesional();
            // Values are copied from the stored professional onto a fresh factory entity, and its
            // reference properties are then assigned, so the clone points to the same Provincia,
            // Poblacion and country objects.
            profesional = profesional.CopyPropertyValuesFromDto<Profesional, Profesional>(clone, true);
            profesional.Provincia = clone.Provincia;
            profesional.Poblacion = clone.Poblacion;
            profesional.Pais = clone.Pais;
            profesional.Pais2 = clone.Pais2;
            profesional.ResidenciaFiscal = clone.ResidenciaFiscal;

            ProfesionalDto profesionalClone = profesional.ProjectedAs<ProfesionalDto>(TypeAdapter);
            // Every province is loaded so AsignarProvincia can match one in memory.
            IList<Provincia> provincias = RepositoryFactory.GetAll<Provincia>().ToList();

            AsignarProvincia(provincias, profesionalClone);

            return profesionalClone;
        }

        public override IList<ProfesionalDto> GetAll()
        {
            // Unlike GetById and NewDto, these items are not passed through ConDomicilioResidente,
            // so their DomicilioResidente may be null.
            return RepositoryFactory.GetAll<Profesional>().ProjectedAsCollection<Profesional, ProfesionalDto>();
        }

        public override ProfesionalDto GetById(int entityId)
        {
            // base.GetById may return null; ConDomicilioResidente passes null through unchanged.
            return ConDomicilioResidente(base.GetById(entityId));
        }

        public override ProfesionalDto NewDto()
        {
            return ConDomicilioResidente(ProfesionalFactory.CreateProfesional().ProjectedAs<ProfesionalDto>(TypeAdapter));
        }

        /// <summary>
        /// A professional without a resident address gets an empty one, which the edit screen's address boxes fill.
        /// </summary>
        private static ProfesionalDto ConDomicilioResidente(ProfesionalDto dto)
        {
            if (dto != null && dto.DomicilioResidente == null) dto.DomicilioResidente = new DomicilioDto();
            return dto;
        }

        private void AsignarProvincia(IList<Provincia> provincias, ProfesionalDto p)
        {
            Provincia provincia;
            ProvinciaDto provinciaDto;
            // The province code wins over the name. Only when CodigoProvincia is empty is
            // Provincia matched against province names. If nothing matches, the DTO's province
            // object is left as it was.
            if (!string.IsNullOrEmpty(p.CodigoProvincia))
            {
                provincia = provincias.Where(pr => pr.Codigo.Equals(p.CodigoProvincia)).FirstOrDefault();

                if (provincia != null)
                {
                    provinciaDto = provincia.ProjectedAs<ProvinciaDto>(TypeAdapter);
                    p.SetProvinciaObjeto(provinciaDto);
                }
            }
            else if (!string.IsNullOrEmpty(p.Provincia))
            {
                // The name match is exact and case-sensitive because it uses string.Equals.
                provincia = provincias.Where(pr => pr.Nombre.Equals(p.Provincia)).FirstOrDefault();

                if (provincia != null)
                {
                    provinciaDto = provincia.ProjectedAs<ProvinciaDto>(TypeAdapter);
                    p.SetProvinciaObjeto(provinciaDto);
                }
            }
        }

        public IList<ClavePercepcionIrpfDto> GetClaves()
        {
            // Only keys with codes F, G, H, I, J or K pass this filter.
            IList<ClavePercepcionIrpfDto> claves = RepositoryFactory
                .GetAllMatching<ClavePercepcionIrpf>(TrabajadorSpecification.GetClavesPercepcionIrpf(false))
                .Where(c => (c.Codigo.Equals("F") || c.Codigo.Equals("G") || c.Codigo.Equals("H") ||
                    c.Codigo.Equals("I") || c.Codigo.Equals("J") || c.Codigo.Equals("K")))
                .ProjectedAsCollection<ClavePercepcionIrpf, ClavePercepcionIrpfDto>(TypeAdapter);

            // The result always has six entries in the order G, H, I, F, K, J. A code that is
            // missing from the query gives a null entry in its slot, not a shorter list.
            IList<ClavePercepcionIrpfDto> clavesAOrdenar = new List<ClavePercepcionIrpfDto>();
            clavesAOrdenar.Add(claves.Where(c => c.Codigo.Equals("G")).FirstOrDefault());
            clavesAOrdenar.Add(claves.Where(c => c.Codigo.Equals("H")).FirstOrDefault());
            clavesAOrdenar.Add(claves.Where(c => c.Codigo.Equals("I")).FirstOrDefault());
            clavesAOrdenar.Add(claves.Where(c => c.Codigo.Equals("F")).FirstOrDefault());
            clavesAOrdenar.Add(claves.Where(c => c.Codigo.Equals("K")).FirstOrDefault());
            clavesAOrdenar.Add(claves.Where(c => c.Codigo.Equals("J")).FirstOrDefault());
            
            return clavesAOrdenar;
        }

        private Domicilio GetDomicilioFromDomicilioDto(DomicilioDto dto)
        {
            Domicilio domicilio;
            // A new address comes from the factory. An existing one is loaded together with its
            // DomicilioSocial, TipoVia, Provincia, Poblacion and Pais references.
            if (dto.IsNew)
            {
                domicilio = DomicilioFactory.CreateDomicilio();
            }
            else
            {
                domicilio = RepositoryFactory.GetById<Domicilio>(dto.Id,
                    x => x.DomicilioSocial,
                    x => x.TipoVia,
                    x => x.Provincia,
                    x => x.Poblacion,
                    x => x.Pais
                    );
            }          

            // FillDomicilio writes the DTO's values onto the address, so professional addresses
            // are filled by the same code EmpresaService provides for its own addresses.
            EmpresaService.FillDomicilio(domicilio, dto);

            return domicilio;
        }

    }
}
