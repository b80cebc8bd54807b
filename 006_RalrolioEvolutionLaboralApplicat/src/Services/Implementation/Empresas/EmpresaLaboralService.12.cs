#region

using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Services.Implementation.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;

#endregion

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    /// <summary>
    /// <see cref="EmpresaLaboral"/> service implementation.
    /// </summary>
    public partial class EmpresaLaboralService : ConcreteEmpresaService<EmpresaLaboral, EmpresaLaboralDto, EmpresaLaboralListDto>, IEmpresaLaboralService
    {
        /// <summary>
        /// Returns the main contribution account code of the centre, or an empty string when the
        /// centre, its social-security configuration or a principal account is missing.
        /// </summary>
        public string GetCCC(int idCentro)
        {
            var cc = string.Empty;

            CuentaCotizacion cuentaCotizacion = null;

            var conf = RepositoryFactory.GetAll<Centro>().Where(cen => cen.Id == idCentro).Select(cen => cen.ConfiguracionSeguridadSocial).FirstOrDefault();

            if (conf != null && conf.CuentasCotizacion != null)
                cuentaCotizacion = conf.CuentasCotizacion.OrderByDescending(x => x.FechaDesde).Where(x => x.Tipo == TipoCuentaCotizacionEnum.General).FirstOrDefault();

            if (cuentaCotizacion != null)
                cc = cuentaCotizacion.Codigo;

            return cc;
        }


        /// <summary>
        /// Returns null for a non-positive id, an unknown centre or a year with no calendar; when
        /// several calendars share the year, the first one found is used.
        /// </summary>
        public DatosCalendarioDto GetCalendarioDeCentro(int idCentro, int ejercicio)
        {
            if (idCentro <= 0) return null;

            var dc = RepositoryFactory.GetAll<Centro>().Where(cen => cen.Id == idCentro).Select(cen => cen.DatosCalendarios).FirstOrDefault();
            
            if(dc == null) return null;
            if (dc.Where(x => x.Ejercicio == ejercicio).FirstOrDefault() == null) return null;

            return dc.Where(x => x.Ejercicio == ejercicio).FirstOrDefault().ProjectedAs<DatosCalendarioDto>(TypeAdapter);
        }

        /// <summary>
        /// Returns null rather than an empty list for a non-positive id or an unknown centre.
        /// </summary>
        public IList<DatosCalendarioDto> GetCalendariosDeCentro(int idCentro)
        {
            if (idCentro <= 0) return null;
            
            var dc = RepositoryFactory.GetAll<Centro>().Where(cen => cen.Id == idCentro).Select(cen => cen.DatosCalendarios).FirstOrDefault();

            if (dc == null) return null;

            return dc.ProjectedAsCollection<DatosCalendario, DatosCalendarioDto>(TypeAdapter); ;
        }


        public IList<EmpresaListDto> GetAllEmpresas()
        {
            IList<EmpresaListDto> res = new List<EmpresaListDto>();
            // Projects only the needed fields, so the query reads the company data without loading
            // whole entities.
            var empresasLaboral = RepositoryFactory.GetAll<EmpresaLaboral>()
                .Select(e =>
                    new
                    {
                        Id = e.Id,
                        Codigo = e.Empresa.Codigo,
                        empresaId = e.Empresa.Id,
                        NombreEmpresa = e.Empresa.NombreEmpresa,
                        NifCif = e.Empresa.NifCif,
                        ParametrizacionAsesorDesk = e.Empresa.ParametrizacionAsesorDesk
                    }
                )
                .ToList();

            // The returned list holds the companies the user may not access; any company in it is
            // skipped below, so only accessible ones are returned.
            var empresasConAcceso = AuthorizationManager.EmpresasWithoutAccess(empresasLaboral.Select(x => x.empresaId).ToList());
            foreach (var empresaLaboral in empresasLaboral)
            {
               if(empresasConAcceso.Any(x => x == empresaLaboral.empresaId))
                {
                    continue;

                }
                else {
                    // Id is the company id, while EmpresaLaboralId carries the labour-company id;
                    // the advisory-desk settings map only when present, otherwise null.
                    res.Add(
                        new EmpresaListDto()
                        {
                            Id = empresaLaboral.empresaId,
                            Codigo = empresaLaboral.Codigo,
                            NombreEmpresa = empresaLaboral.NombreEmpresa,
                            NifCif = empresaLaboral.NifCif,
                            EmpresaLaboralId  = empresaLaboral.Id,
                            ParametrizacionAsesorDesk = empresaLaboral.ParametrizacionAsesorDesk != null ? empresaLaboral.ParametrizacionAsesorDesk.ProjectedAs<Ralrolio.Evolution.Application.Dto.AsesorDesk.ParametrizacionAsesorDeskDto>(TypeAdapter) : null
                        });
                }
            }
            return res;
        }
    }
}
