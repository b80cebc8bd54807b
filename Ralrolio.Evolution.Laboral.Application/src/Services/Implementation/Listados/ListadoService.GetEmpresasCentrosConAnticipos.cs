/*
 * Builds, for one month, the list of companies whose workers have an advance (Anticipo) starting
 * in that month, and for a chosen centre the workers with such an advance. The company list comes
 * from the month's advances, is narrowed to companies the AuthorizationManager does not block, and
 * is returned with every centre of each company. The worker list takes GetTrabajadores for the
 * centre and keeps each worker who has an advance in the month. Both methods read through the
 * shared RepositoryFactory of this partial class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using System.Collections.ObjectModel;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region Métodos


        public IList<EmpresaLaboralListadoDto> GetEmpresasCentrosConAnticipos(DateTime periodo)
        {
            var resultado = new List<EmpresaLaboralListadoDto>();
    
            var periodoInicio = periodo.StartOfMonth();
            // The range runs from StartOfMonth of the period to EndOfMonth of that start, and both
            // ends are inclusive in the query below; any day of March gives March's bounds.
            var periodoFin = periodoInicio.EndOfMonth();
            
            // Obtener los empresasLaborales para los que se hizo un anticipo de deudas
            var idsEmpresasAnticipios = RepositoryFactory.GetAll<Anticipo>().Where(a=>a.FechaInicio >= periodoInicio && a.FechaInicio <= periodoFin && a.Trabajador != null).Select(a => a.Trabajador.EmpresaId).ToList();

            // Advances yield the worker's EmpresaId, which is matched against EmpresaLaboral.Id.
            // Contains ignores repeated ids, so each matching company appears once.
            var centros = RepositoryFactory.GetAll<EmpresaLaboral>().Where(e => idsEmpresasAnticipios.Contains(e.Id)).Select(e => new { e.Id, EmpresaId = e.Empresa.Id, EmpresaCodigo = e.Empresa.Codigo, e.Empresa.NombreEmpresa, e.MainCentro, e.Centros, e.Empresa.NifCif }).ToList();
            
            // Eliminamos las empresas a las que no se tiene acceso 
            var idsEmpresasBloqueadas = AuthorizationManager.EmpresasWithoutAccess(centros.Select(x => x.EmpresaId).ToList());

            foreach (var empresa in centros.OrderBy(x => x.EmpresaCodigo))
            {
                // The block check uses the parent Empresa.Id, not the EmpresaLaboral Id, so every
                // EmpresaLaboral under a blocked Empresa is skipped.
                if (idsEmpresasBloqueadas.Any(x => x == empresa.EmpresaId))  continue;
                
                var resultadoEmpresa = new EmpresaLaboralListadoDto
                {
                    Id = empresa.Id,
                    CodigoEmpresa = empresa.EmpresaCodigo,
                    NombreEmpresa = empresa.NombreEmpresa,
                    NifCif = empresa.NifCif
                };
            
                resultadoEmpresa.Centros = new ObservableCollection<CentroListadoDto>();
            
                var centrosActivos = new List<Centro>();
                // The main centre joins the other centres in one list sorted by Codigo, so it is
                // not necessarily first.
                centrosActivos.Add(empresa.MainCentro);
                centrosActivos.AddRange(empresa.Centros);
            
                foreach (var centro in centrosActivos.OrderBy(x => x.Codigo))
                {
                    var resultadoCentro = new CentroListadoDto();
            
                    resultadoCentro.Id = centro.Id;
                    resultadoCentro.CodigoCentro = centro.Codigo;
                    resultadoCentro.NombreCentro = centro.Nombre;
                    // The General contribution account code is read only when the centre has a
                    // social security configuration with accounts; otherwise it is an empty
                    // string.
                    resultadoCentro.CodigoCuentaCotizacion = centro.ConfiguracionSeguridadSocial != null && centro.ConfiguracionSeguridadSocial.CuentasCotizacion != null ? centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General, false, false) : string.Empty;
                    // Code "001" and name "Norte" give "001 - Norte".
                    resultadoCentro.NombreEmpresa = empresa.EmpresaCodigo + " - " + empresa.NombreEmpresa;
                    resultadoCentro.IdEmpresa = empresa.EmpresaId;
                    
                    resultadoEmpresa.Centros.Add(resultadoCentro);
                }
                
                resultado.Add(resultadoEmpresa);
            }
            
            return resultado;
        }

        /// <summary>
        /// Unlike the company list, this check compares year and month directly instead of a date
        /// range, and it runs one Count query per worker returned by GetTrabajadores.
        /// </summary>
        public IList<TrabajadorListadoDto> GetTrabajadoresConAnticipos(CentroListadoDto centro, DateTime periodo)
        {
            IList<TrabajadorListadoDto> trabajadoresDtos = new List<TrabajadorListadoDto>();

            // Realiza la consulta en base al periodo
            var trabajadores = GetTrabajadores(centro, periodo);
       
            // Obtenemos el resto de los datos del trabajador
            foreach (var trabajador in trabajadores)
            {
                // Consulta por si tiene un anticipo de deudas en el mes del periodo
                bool tieneDeudasAnticipos =  RepositoryFactory
                    .GetAll<Anticipo>().Where(x=> x.Trabajador != null
                                                  && x.Trabajador.Id == trabajador.Id 
                                                  && x.FechaInicio.Year == periodo.Year
                                                  && x.FechaInicio.Month == periodo.Month).Count() > 0;

                // Si obtenemos algún resultado con el trabajador lo añadimos al listado
                if (tieneDeudasAnticipos)
                {
                    // The DTO from GetTrabajadores is added as it is, so the workers keep the
                    // order GetTrabajadores returned them in.
                    trabajadoresDtos.Add(trabajador);
                }
            }
      
            return trabajadoresDtos;
        }

        #endregion

    }
}
