/*
 * Builds an EmpresaLaboralDto for the company with a given tax id and fiscal year, without the
 * centre list. It loads every matching EmpresaLaboral as a narrow projection, picks the row valid
 * for the year, and maps it to the DTO with a main-centre IBAN and a signing representative.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Application.Services.Implementation.Empresas;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using System;
using System.Linq;


namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class EmpresaLaboralService : ConcreteEmpresaService<EmpresaLaboral, EmpresaLaboralDto, EmpresaLaboralListDto>,
        IEmpresaLaboralService
    {
        /// <summary>
        /// ejercicio is a year number, compared against the year of each row's FechaBaja.
        /// </summary>
        public EmpresaLaboralDto GetEmpresaLaboralWithoutCentros(string nifCif, int ejercicio)
        {
            var model = (from c in RepositoryFactory.GetAll<EmpresaLaboral>()
                         where c.Empresa.NifCif == nifCif
                         select new
                         {
                             // Only these columns are fetched; the main centre's bank accounts and
                             // representatives come along as collections for the mapping below.
                             c.Id,
                             c.Modelo111Mensual,
                             c.Modelo111Trimestral,
                             c.Modelo216Mensual,
                             c.Modelo216Trimestral,
                             c.Modelo190Anual,
                             c.Modelo296Anual,
                             c.Modelo345Anual,
                             c.Empresa,
                             c.MainCentro.CuentasBanco,
                             c.MainCentro.Representantes,
                             c.FechaBaja
                         }).ToList();

            // With several matches, takes the first row that has no FechaBaja or whose FechaBaja
            // year is ejercicio or later; for ejercicio 2020, a 2019 leaving is skipped and a 2020
            // one kept.
            var response = model == null
                               ? null
                               : model.Count() > 1
                                     ? model.Where(
                                             e => !e.FechaBaja.HasValue || (e.FechaBaja.HasValue && e.FechaBaja.Value.Year >= ejercicio))
                                            .FirstOrDefault()
                                     : model.FirstOrDefault();

            // If every match was filtered out by year, falls back to the first match regardless of
            // FechaBaja.
            if (response == null)
                response = model.FirstOrDefault();

            // The IBAN is the first principal Sepa or SepaHaber account; the representative is the
            // first with FirmaIrpf whose Hasta is unset or still in the future (UTC).
            return new EmpresaLaboralDto
            {
                Id = response.Id,
                Modelo111Mensual = response.Modelo111Mensual,
                Modelo111Trimestral = response.Modelo111Trimestral,
                Modelo216Mensual = response.Modelo216Mensual,
                Modelo216Trimestral = response.Modelo216Trimestral,
                Modelo190Anual = response.Modelo190Anual,
                Modelo296Anual = response.Modelo296Anual,
                Modelo345Anual = response.Modelo345Anual,

                Empresa = response.Empresa.ProjectedAs<Ralrolio.Evolution.Application.Dto.Empresas.EmpresaDto>(),

                IBAN_MainCentro = response.CuentasBanco.Where(c => c.Principal && (c.TipoCuenta == TipoCuentaBanco.Sepa || c.TipoCuenta == TipoCuentaBanco.SepaHaber))
                                          .Select(c => c.IBAN)
                                          .FirstOrDefault(),
                Representante_MainCentro = response.Representantes.Where(x => x.FirmaIrpf && (x.Hasta == null || x.Hasta > DateTime.UtcNow)).FirstOrDefault(),
            };
        }
    }
}
