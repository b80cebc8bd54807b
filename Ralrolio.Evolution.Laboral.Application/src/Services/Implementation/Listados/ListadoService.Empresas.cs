/*
 * Lists the companies and their work centres for the listing screens, filtered by a centre
 * predicate that each public or private overload builds. The core overload loads the companies,
 * skips those the AuthorizationManager reports as not accessible, and merges each company's main
 * centre with its other centres. It keeps the centres that pass the predicate, ordered by code,
 * and turns them into DTOs. Company flags for FPHIB and the CRETA project are folded from the kept
 * centres. A company with no kept centre is left out of the result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService
    {
        /// <summary>
        /// Same as GetEmpresasCentros with no company filter.
        /// </summary>
        public IList<EmpresaLaboralListadoDto> GetEmpresas(TipoCuentaBanco? tipoCuentaBanco = null)
        {
            return GetEmpresasCentros(tipoCuentaBanco);
        }

        /// <summary>
        /// Every company the user may see, with all its centres ordered by code. With a bank
        /// account type, each centre carries its accounts of that type, the first one selected.
        /// </summary>
        public IList<EmpresaLaboralListadoDto> GetEmpresasCentros(TipoCuentaBanco? tipoCuentaBanco = null, int? empresaId = null)
        {
            // A predicate that accepts every centre leaves only the access check and the optional
            // company id as filters.
            return GetEmpresasCentros(centro => true, tipoCuentaBanco, empresaId);
        }

        /// <summary>
        /// The companies and centres that apply the agreement, matched by code and year; without an
        /// agreement, every centre.
        /// </summary>
        public IList<EmpresaLaboralListadoDto> GetEmpresasCentros(ConvenioListDto convenio)
        {
            // A null agreement makes the predicate true for every centre. Otherwise a centre needs
            // an agreement with both the same code and the same year.
            return GetEmpresasCentros(centro => convenio == null || centro.Convenios.Any(c => c.Codigo == convenio.Codigo && c.Anyo == convenio.Anyo), null, null);
        }

        /// <summary>
        /// The companies and centres with arrears data accrued in the range, of the given revision
        /// or of any.
        /// </summary>
        private IList<EmpresaLaboralListadoDto> GetEmpresasCentrosConAtrasos(DateTime fechaInicio, DateTime fechaFin, int? revision)
        {
            // Both range ends are inclusive, and a null revision accepts every revision. Only the
            // distinct centre ids are kept for the predicate.
            var idsCentros = RepositoryFactory.GetAll<DatosAtraso>()
                .Where(x => x.PeriodoDevengo >= fechaInicio && x.PeriodoDevengo <= fechaFin && (!revision.HasValue || x.Revision == revision.Value))
                .Select(x => x.Centro.Id).Distinct().ToList();
            // The predicate runs in memory over the loaded centres, checking membership in the id
            // list.
            return GetEmpresasCentros(centro => idsCentros.Contains(centro.Id), null, null);
        }

        /// <summary>
        /// The companies and centres with bonus payments accrued in the range, of the given number
        /// or of any.
        /// </summary>
        private IList<EmpresaLaboralListadoDto> GetEmpresasCentrosConBonus(DateTime fechaInicio, DateTime fechaFin, int? numero)
        {
            // Same shape as the arrears query, with the bonus number in place of the revision.
            var idsCentros = RepositoryFactory.GetAll<Bonus>()
                .Where(x => x.PeriodoDevengo >= fechaInicio && x.PeriodoDevengo <= fechaFin && (!numero.HasValue || x.Numero == numero.Value))
                .Select(x => x.Centro.Id).Distinct().ToList();
            return GetEmpresasCentros(centro => idsCentros.Contains(centro.Id), null, null);
        }

        private IList<EmpresaLaboralListadoDto> GetEmpresasCentros(Func<Centro, bool> incluirCentro, TipoCuentaBanco? tipoCuentaBanco, int? empresaId)
        {
            IList<EmpresaLaboralListadoDto> returnValue = new List<EmpresaLaboralListadoDto>();

            // Projecting to an anonymous type loads only the company fields, centres and main
            // centre used below. The optional empresaId limits the result to one company.
            var empresasLaborales = RepositoryFactory.GetAll<EmpresaLaboral>()
                .Where(el => !empresaId.HasValue || el.Empresa.Id == empresaId.Value)
                .Select(el => new
                {
                    el.Id,
                    EmpresaId = el.Empresa.Id,
                    EmpresaCodigo = el.Empresa.Codigo,
                    el.Empresa.NombreEmpresa,
                    el.Empresa.NifCif,
                    el.MainCentro,
                    el.Centros,
                    el.FechaBaja
                }).ToList();

            // Access is checked once for the whole set of company ids rather than per company.
            var empresasWithoutAccess = AuthorizationManager.EmpresasWithoutAccess(empresasLaborales.Select(x => x.EmpresaId).ToList());

            foreach (var empresa in empresasLaborales.OrderBy(x => x.EmpresaCodigo))
            {
                if (empresasWithoutAccess.Any(x => x == empresa.EmpresaId)) continue;
                // NoIncluirProyectoCreta starts true so that the AND over the centres below stays
                // true only if every kept centre has the flag.
                var empresaLaboral = new EmpresaLaboralListadoDto
                {
                    Id = empresa.Id,
                    IdEmpresaOriginal = empresa.EmpresaId,
                    CodigoEmpresa = empresa.EmpresaCodigo,
                    NombreEmpresa = empresa.NombreEmpresa,
                    NifCif = empresa.NifCif,
                    FechaBaja = empresa.FechaBaja,
                    Centros = new ObservableCollection<CentroListadoDto>(),
                    NoIncluirProyectoCreta = true,
                };
                // The main centre is put in the same list as the other centres so that both pass
                // the same filter and code ordering.
                var centros = new List<Centro>();
                centros.Add(empresa.MainCentro);
                centros.AddRange(empresa.Centros);

                foreach (var centro in centros.Where(incluirCentro).OrderBy(x => x.Codigo))
                {
                    // The contribution account code is empty when the centre has no social
                    // security configuration or no contribution accounts.
                    var centroDto = new CentroListadoDto
                    {
                        Id = centro.Id,
                        CodigoCentro = centro.Codigo,
                        NombreCentro = centro.Nombre,
                        CodigoCuentaCotizacion = centro.ConfiguracionSeguridadSocial != null && centro.ConfiguracionSeguridadSocial.CuentasCotizacion != null ? centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General, false, false) : string.Empty,
                        NombreEmpresa = $"{empresa.EmpresaCodigo} - {empresa.NombreEmpresa}",
                        IdEmpresa = empresa.EmpresaId
                    };
                    if (tipoCuentaBanco.HasValue)
                    {
                        // Only accounts of the requested type are kept. When there are none,
                        // SelectedCuentaBanco is null.
                        centroDto.CuentasBanco = centro.CuentasBanco.Where(x => x.TipoCuenta == tipoCuentaBanco.Value).ProjectedAsCollection<CuentaBanco, CuentaBancoDto>(TypeAdapter);
                        centroDto.SelectedCuentaBanco = centroDto.CuentasBanco.FirstOrDefault();
                    }
                    empresaLaboral.Centros.Add(centroDto);
                    // The company takes the FPHIB form when a centre does, and stays out of the CRETA
                    // project only when every centre does.
                    empresaLaboral.FPHBIB = empresaLaboral.FPHBIB || centro.FPHIB;
                    // A centre without a social security configuration makes the company flag
                    // false.
                    empresaLaboral.NoIncluirProyectoCreta = empresaLaboral.NoIncluirProyectoCreta && centro.ConfiguracionSeguridadSocial != null && centro.ConfiguracionSeguridadSocial.NoIncluirProyectoCreta;
                }
                // Companies whose centres were all filtered out are not returned.
                if (empresaLaboral.Centros.Count > 0)
                {
                    returnValue.Add(empresaLaboral);
                }
            }

            return returnValue;
        }
    }
}
