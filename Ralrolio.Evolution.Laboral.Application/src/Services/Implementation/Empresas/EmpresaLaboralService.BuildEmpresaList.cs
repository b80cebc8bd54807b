/*
 * Builds the flat list of labour companies for one labour company or for all of them, with one row
 * per centre and then one row for the main centre. Each row carries the company's fiscal address
 * and the centre's social address, current convenio, contribution account, regime, mutua and CNAE
 * codes. A single projected query loads all of this. AuthorizationManager then names the companies
 * the user may not see, those are skipped, and the rows are filled in memory from the projected
 * values.
 */
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{

    using Ralrolio.Evolution.Application.Services.Implementation.Empresas;
    using Ralrolio.Evolution.Application.Services.Interfaces.Empresas;
    using Ralrolio.Evolution.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Linq.Expressions;
    using Domain.Entities.Maestros;
    using Dto.Maestros;
    using EMPRESA = Ralrolio.Evolution.Domain.Entities.Empresas.Empresa;

    public partial class EmpresaLaboralService : ConcreteEmpresaService<EmpresaLaboral, EmpresaLaboralDto, EmpresaLaboralListDto>, IEmpresaLaboralService
    {
        /// <summary>
        /// idEmpresaLaboral defaults to 0, which means every labour company.
        /// GetEmpresaLaboralListCnae2025 passes its own argument straight through, so a
        /// non-positive id there also lists all companies.
        /// </summary>
        private IList<EmpresaLaboralListDto> BuildEmpresaList(int idEmpresaLaboral = 0)
        {
            // Only a strictly positive id narrows the query. Zero and negative ids take the
            // unfiltered branch.
            var query = idEmpresaLaboral > 0
                ? this.RepositoryFactory.GetAll<EmpresaLaboral>().Where(el => el.Id == idEmpresaLaboral)
                : this.RepositoryFactory.GetAll<EmpresaLaboral>();
            // Everything the rows need is projected in one query and materialised with ToList, so
            // the loops below read plain objects. A convenio counts as current when
            // FechaAplicacion is not after now (UTC) and FechaCaducidad is null or not before now.
            // Among several current ones, the earliest FechaAplicacion wins. Example: one applied
            // two years ago with no end and one applied last month give the older one. The social
            // address is the first domicilio whose DomicilioSocial Id equals "SOC".
            var data = query
               .Select(el => new
               {
                   el.Id,
                   el.Empresa,
                   Centros = el.Centros.Select(c => new
                   {
                       c.Codigo,
                       c.Nombre,
                       c.Id,
                       PrimerConvenioVigente = c.Convenios.Where(x => (DateTime.UtcNow <= x.FechaCaducidad || x.FechaCaducidad == null) && DateTime.UtcNow >= x.FechaAplicacion).OrderBy(x => x.FechaAplicacion).FirstOrDefault(),
                       c.ConfiguracionSeguridadSocial,
                       DomicilioSocial = c.Domicilios.Where(x => x.DomicilioSocial.Id == "SOC").FirstOrDefault()
                   }),
                   MainCentroCodigo = el.MainCentro.Codigo,
                   MainCentroNombre = el.MainCentro.Nombre,
                   MainCentroId = el.MainCentro.Id,
                   PrimerConvenioVigenteMainCentro = el.MainCentro.Convenios.Where(x => (DateTime.UtcNow <= x.FechaCaducidad || x.FechaCaducidad == null) && DateTime.UtcNow >= x.FechaAplicacion).OrderBy(x => x.FechaAplicacion).FirstOrDefault(),
                   MainCentroConfiguracionSeguridadSocial = el.MainCentro.ConfiguracionSeguridadSocial,
                   el.FechaBaja,
                   DomicilioFiscal = el.Empresa.DomicilioFiscal,
                   DomicilioSocialMainCentro = el.MainCentro.Domicilios.Where(x => x.DomicilioSocial.Id == "SOC").FirstOrDefault()
               }).ToList();
            var empresaList = new List<EmpresaLaboralListDto>();
            // One call checks every loaded company id at once. The result lists the ids to skip,
            // not the ones allowed.
            IList<int> idEmpresasWithoutAccess = AuthorizationManager.EmpresasWithoutAccess(data.Select(d => d.Empresa.Id).ToList());
            foreach (var empresa in data)
            {

                if (idEmpresasWithoutAccess.Any(idEmpresaSinAcceso => idEmpresaSinAcceso == empresa.Empresa.Id))
                    continue;
                // Each company yields one row per entry in Centros and then, after this loop, one
                // more row for MainCentro. A company with two centres therefore gives three rows,
                // in that order.
                foreach (var centro in empresa.Centros)
                {

                    // Id and IdDatosLaborales both take the labour company id, while EmpresaId
                    // takes the underlying Empresa id. CrearListDto starts the row from that
                    // Empresa.
                    var empresaListDto = CrearListDto(empresa.Empresa); ;
                    empresaListDto.Id = empresa.Id;
                    empresaListDto.EmpresaId = empresa.Empresa.Id;
                    empresaListDto.IdDatosLaborales = empresa.Id;
                    // Example: Codigo "01" and Nombre "Taller" give "01 - Taller".
                    empresaListDto.Centro = string.Format(CultureInfo.CurrentCulture, "{0} - {1}", centro.Codigo, centro.Nombre);
                    empresaListDto.CentroId = centro.Id;
                    empresaListDto.CodigoCentro = centro.Codigo;
                    empresaListDto.FechaBaja = empresa.FechaBaja;
                    // The fiscal address belongs to the company, so every row of one company
                    // carries the same text.
                    if (empresa.DomicilioFiscal != null)
                        empresaListDto.DomicilioFiscal = empresa.DomicilioFiscal.ComponerDireccion();
                    if (centro.DomicilioSocial != null)
                        empresaListDto.DomicilioSocial = centro.DomicilioSocial.ComponerDireccion();
                    if (centro.PrimerConvenioVigente != null)
                        empresaListDto.ConvenioCentro = centro.PrimerConvenioVigente.ToString();
                    if (centro.ConfiguracionSeguridadSocial != null)
                    {
                        // The account code comes from GetCodigoCuentaCotizacion, asked for the
                        // Relacionada type with the two flags false and true.
                        empresaListDto.CuentaCotizacion = centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.Relacionada, false, true);
                        if (centro.ConfiguracionSeguridadSocial.RegimenLaboral != null)
                            empresaListDto.RegimenCentro = centro.ConfiguracionSeguridadSocial.RegimenLaboral.ToString();
                        if (centro.ConfiguracionSeguridadSocial.MutuaAccidente != null)
                            empresaListDto.Mutua = centro.ConfiguracionSeguridadSocial.MutuaAccidente.ToString();
                        // The Any check keeps First from throwing on an empty list. CodigoCnae
                        // takes the first code in the list, while CodigoCnae2025 is searched among
                        // all codes, so the two can come from different entries.
                        if (centro.ConfiguracionSeguridadSocial.CodigosCnae != null && centro.ConfiguracionSeguridadSocial.CodigosCnae.Any())
                        {
                            empresaListDto.CodigoCnae = centro.ConfiguracionSeguridadSocial.CodigosCnae.First().ToString();
                            empresaListDto.CodigoCnae2025 = GetLineaCodigoCnae2025(centro.ConfiguracionSeguridadSocial.CodigosCnae);
                        }
                    }

                    empresaList.Add(empresaListDto);
                }


                // The main-centre row is filled from the flattened MainCentro fields of the
                // projection. It is the only row this method flags with IsMainCentro.
                var empresaListDtoMainCentro = CrearListDto(empresa.Empresa); ;
                empresaListDtoMainCentro.Id = empresa.Id;
                empresaListDtoMainCentro.EmpresaId = empresa.Empresa.Id;
                empresaListDtoMainCentro.IdDatosLaborales = empresa.Id;
                empresaListDtoMainCentro.FechaBaja = empresa.FechaBaja;
                empresaListDtoMainCentro.Centro = string.Format(CultureInfo.CurrentCulture, "{0} - {1}", empresa.MainCentroCodigo, empresa.MainCentroNombre);
                empresaListDtoMainCentro.CentroId = empresa.MainCentroId;
                empresaListDtoMainCentro.CodigoCentro = empresa.MainCentroCodigo;
                empresaListDtoMainCentro.IsMainCentro = true;
                if (empresa.DomicilioFiscal != null)
                    empresaListDtoMainCentro.DomicilioFiscal = empresa.DomicilioFiscal.ComponerDireccion();
                // The main centre's social address and convenio were chosen in the query by the
                // same rules as those of the other centres.
                if (empresa.DomicilioSocialMainCentro != null)
                    empresaListDtoMainCentro.DomicilioSocial = empresa.DomicilioSocialMainCentro.ComponerDireccion();
                if (empresa.PrimerConvenioVigenteMainCentro != null)
                    empresaListDtoMainCentro.ConvenioCentro = empresa.PrimerConvenioVigenteMainCentro.ToString();
                if (empresa.MainCentroConfiguracionSeguridadSocial != null)
                {
                    empresaListDtoMainCentro.CuentaCotizacion = empresa.MainCentroConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.Relacionada, false, true);
                    if (empresa.MainCentroConfiguracionSeguridadSocial.RegimenLaboral != null)
                        empresaListDtoMainCentro.RegimenCentro = empresa.MainCentroConfiguracionSeguridadSocial.RegimenLaboral.ToString();
                    if (empresa.MainCentroConfiguracionSeguridadSocial.MutuaAccidente != null)
                        empresaListDtoMainCentro.Mutua = empresa.MainCentroConfiguracionSeguridadSocial.MutuaAccidente.ToString();
                    if (empresa.MainCentroConfiguracionSeguridadSocial.CodigosCnae != null && empresa.MainCentroConfiguracionSeguridadSocial.CodigosCnae.Any())
                    {
                        empresaListDtoMainCentro.CodigoCnae = empresa.MainCentroConfiguracionSeguridadSocial.CodigosCnae.First().ToString();
                        empresaListDtoMainCentro.CodigoCnae2025 = GetLineaCodigoCnae2025(empresa.MainCentroConfiguracionSeguridadSocial.CodigosCnae);
                    }
                }
                empresaList.Add(empresaListDtoMainCentro);
            }




            // Companies keep the order the query returned them in; nothing here sorts the list.
            return empresaList;
        }
    }
}
