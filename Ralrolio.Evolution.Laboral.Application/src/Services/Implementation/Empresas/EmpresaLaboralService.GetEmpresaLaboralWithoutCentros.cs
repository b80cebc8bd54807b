/*
 * Loads one labour-company record by its parent company id and maps it into a DTO. A single
 * projection query pulls only the tax model flags, the company, the withholding regularisation
 * value, and the main centre's bank accounts and representatives. An in-memory step then picks the
 * payroll IBAN and the representative from those main-centre collections.
 */
using Ralrolio.Evolution.Application.Services.Implementation.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using System.Linq;
using Ralrolio.Core.Application.Dto;
 

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class EmpresaLaboralService : ConcreteEmpresaService<EmpresaLaboral, EmpresaLaboralDto, EmpresaLaboralListDto>, IEmpresaLaboralService
    {
        #region General


        /// <summary>
        /// Obtiene la entidad de la base de datos (no centros, facturación y otros son necesarios para el funcionamiento).
        /// </summary>
        public EmpresaLaboralDto GetEmpresaLaboralWithoutCentros(int idEmpresa)
        {
            // The anonymous projection keeps the query to these members. FirstOrDefault takes the
            // first match if several rows share the company id, and null if there is none.
            var result = RepositoryFactory.GetAll<EmpresaLaboral>().Where(e => e.Empresa.Id == idEmpresa)
                  .Select(c => new { c.Id, c.Modelo111Mensual, c.Modelo111Trimestral, c.Modelo216Mensual, c.Modelo216Trimestral, c.Modelo190Anual,c.Modelo296Anual ,c.Modelo345Anual,
                      Empresa = c.Empresa,
                      CuentasBanco = c.MainCentro.CuentasBanco,                     
                      Representantes =c.MainCentro.Representantes,
                      c.RegularizacionRetencion
                  }).FirstOrDefault();
            // A missing labour company returns null rather than an empty DTO, so callers must
            // check for it.
            if (result == null)
                return null;
             
            // The IBAN comes from the first account marked Principal whose type is PagoNominas or
            // Todas, so a principal Todas account qualifies and a non-principal payroll account is
            // skipped. If no account matches, the IBAN stays null. The representative is the first
            // in the list, or null when the list is empty.
            var entity = new EmpresaLaboralDto
            {
                Id = result.Id,
                Modelo111Mensual = result.Modelo111Mensual,
                Modelo111Trimestral = result.Modelo111Trimestral,
                Modelo216Mensual = result.Modelo216Mensual,
                Modelo216Trimestral = result.Modelo216Trimestral,
                Modelo190Anual = result.Modelo190Anual,
                Modelo296Anual = result.Modelo296Anual,
                Modelo345Anual = result.Modelo345Anual,
                Empresa = result.Empresa.ProjectedAs<Evolution.Application.Dto.Empresas.EmpresaDto>(),                
                IBAN_MainCentro = result.CuentasBanco
                                        .Where(c => c.Principal && (c.TipoCuenta == Evolution.Domain.Entities.Bancos.TipoCuentaBanco.PagoNominas || c.TipoCuenta == Evolution.Domain.Entities.Bancos.TipoCuentaBanco.Todas))
                                        .Select(c => c.IBAN).FirstOrDefault(),
                Representante_MainCentro = result.Representantes.FirstOrDefault(),
                RegularizacionRetencion = result.RegularizacionRetencion
            };
            return entity;
        }


        #endregion

    }
}
