/*
 * Read-only queries for the laboral company service, each reading entities through
 * RepositoryFactory and projecting them to DTOs, mostly through TypeAdapter. They list the
 * companies the current user may access, a centre's bank accounts, the extra-pay salary concept
 * codes, the tax agency used for IRPF filing and a company's signature file. The methods do not
 * depend on one another and need no call order.
 */
using System.Collections;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Helpers;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Application.Services.Implementation.Empresas;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using AutoMapper;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Core.Domain.Entities;
using System.Data.Entity;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class EmpresaLaboralService : ConcreteEmpresaService<EmpresaLaboral, EmpresaLaboralDto, EmpresaLaboralListDto>, IEmpresaLaboralService
    {
        /// <summary>
        /// Builds the company list from a narrow anonymous projection, so only the needed columns
        /// are read, then drops the companies the AuthorizationManager reports as inaccessible. The
        /// returned Id is the Empresa id, not the EmpresaLaboral id.
        /// </summary>
        public IList<EmpresaLaboralListDto> GetAllEmpresasListado()
        {
            IList<EmpresaLaboralListDto> result = new List<EmpresaLaboralListDto>();
            var list = RepositoryFactory.GetAll<EmpresaLaboral>().Select(e => new { e.Id, e.Empresa.Codigo, empresaId = e.Empresa.Id, NombreEmpresa = e.Empresa.NombreEmpresa, NifCif = e.Empresa.NifCif }).ToList();

            // The authorization check takes every id in one call. For example, ids [3, 5, 7] with
            // [5] returned give a result holding only 3 and 7.
            var empresasSinParticiparDownload = AuthorizationManager.EmpresasWithoutAccess(list.Select(x => x.empresaId).ToList());
            foreach (var empresaLaboral in list)
            {
                if (empresasSinParticiparDownload.Any(x => x == empresaLaboral.empresaId))
                    continue;
                else
                    result.Add(new EmpresaLaboralListDto { Id = empresaLaboral.empresaId, Codigo = empresaLaboral.Codigo, RazonSocial = empresaLaboral.NombreEmpresa, NifCif = empresaLaboral.NifCif });
            }

            return result;
        }

        /// <summary>
        /// Returns an empty list, never null, when the centre does not exist or has no bank account
        /// collection.
        /// </summary>
        public IList<CuentaBancoDto> GetCuentasBanco(int idCentro)
        {
            var centro = RepositoryFactory.GetAll<Centro>().Where(c => c.Id == idCentro).FirstOrDefault();
            if (centro == null || centro.CuentasBanco == null)
            {
                return new List<CuentaBancoDto>();
            }
            else
                return centro.CuentasBanco.ProjectedAsCollection<CuentaBanco, CuentaBancoDto>(TypeAdapter);
        }


        public IList<ConceptoSalarialDto> GetCodigosPagaExtraFromConceptosSalariales()
        {
            // Codigo 131 to 137 inclusive, master concepts only. Only the code is copied into each
            // DTO, so the other DTO fields keep their defaults.
            var conceptosSalariales = RepositoryFactory.GetAll<ConceptoSalarial>().Where(c => c.Codigo >= 131 && c.Codigo <= 137 && c.EsMaestro == true).Select(cod => new {codigo = cod.Codigo}).ToList();

            var pagasextras = new List<ConceptoSalarialDto>();

            foreach (var conceptosSalariale in conceptosSalariales)
            {
                var pagaExtra = new ConceptoSalarialDto();
                pagaExtra.Codigo = conceptosSalariale.codigo;
                pagasextras.Add(pagaExtra);
            }
            
            IList<ConceptoSalarialDto> conceptosSalarialeslist = pagasextras.ToList();
            return conceptosSalarialeslist;
        }

        public AgenciaTributariaPresentacionIrpfDto GetAgenciaTributariaByidEmpresaGeneral(int idEmpresa)
        {
            // A non-positive id returns null without querying.
            if (idEmpresa <= 0) return null;
            AgenciaTributariaPresentacionIrpf agenciaTributaria = RepositoryFactory.GetAll<EmpresaLaboral>().Where(e => e.Empresa.Id == idEmpresa).Select(e => e.AgenciaTributariaPresentacionIrpf).FirstOrDefault();
            // If the company has no tax agency of its own, the agency in its main centre's IRPF
            // configuration is used instead. Null is returned when neither is set.
            if (agenciaTributaria == null)
            {
                agenciaTributaria = RepositoryFactory.GetAll<EmpresaLaboral>().Where(e => e.Empresa.Id == idEmpresa).Select(e => e.MainCentro.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf).FirstOrDefault();
                if (agenciaTributaria == null)
                    return null;
            }

            return agenciaTributaria.ProjectedAs<AgenciaTributariaPresentacionIrpfDto>(TypeAdapter);

        }

        /// <summary>
        /// Loads the Firma navigation eagerly and matches NifCif exactly. Returns null when no
        /// company matches or the matching company has no signature.
        /// </summary>
        public FileDto GetFirmaEmpresa(string nifCif)
        {
            var res = RepositoryFactory.GetAll<Empresa>(x=> x.Firma).Where(x => x.NifCif == nifCif).Select(x=>x.Firma).FirstOrDefault();
            if( res!= null)
                return res.ProjectedAs<FileDto>();

            return null;
        }


    }
}
