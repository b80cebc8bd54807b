/*
 * Picks and shapes the data for a bases file. It collects the ids of companies and workers whose
 * Seleccionado flag is set, moves Tramo entities to Enviado and saves each one, and builds one
 * draft-request DTO per company from Nomina, Liquidacion or Atraso records. ObtenerNominas and
 * ObtenerSalariosTramitacion turn a TipoLiquidacionFiltroEnum filter into one or two liquidation
 * types through GetTiposLiquidacionBases. They then run a repository specification and drop every
 * record whose company AuthorizationManager reports as lacking access. The repositoryFactory used
 * here belongs to the containing class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun;
using Ralrolio.Evolution.Laboral.Domain.Specifications;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Siltra
{
    public partial class FicheroBasesService : FicheroSiltraService, IFicheroBasesService, ITransientDependency, IDbContextScoped
    {
        /// <summary>
        /// The result is a deferred LINQ query, so the Seleccionado flags are read when the caller
        /// enumerates it, not at call time. Flags changed in the list after this call still affect
        /// the result.
        /// </summary>
        private IEnumerable<int> GetEmpresasSeleccionadasId( IList<EmpresaBasesDto> empresas )
        {
            var result = empresas.Where ( e => e.Seleccionado ).Select ( e => e.Id );
            return result;
        }

        /// <summary>
        /// This is the same deferred filter as for companies, applied to the worker DTOs.
        /// </summary>
        private IEnumerable<int> GetTrabajadoresSeleccionadosId( IList<TrabajadorBasesDto> trabajadores )
        {
            var result = trabajadores.Where ( t => t.Seleccionado ).Select ( t => t.Id );
            return result;
        }

        /// <summary>
        /// Each Tramo is switched to Enviado in memory and then handed to SaveOrUpdate one at a
        /// time. An empty list saves nothing.
        /// </summary>
        private void MarcarTramosComoEnviados( IList<Tramo> tramos )
        {
            foreach ( var tramo in tramos )
            {
                tramo.CambiarEstado ( EstadoTramo.Enviado );
                repositoryFactory.SaveOrUpdate<Tramo> ( tramo );
            }
        }

        /// <summary>
        /// Returns null, not an empty list, when there are no Nomina records, so callers must check
        /// for null. Entries are deduplicated by EmpresaLaboral.Id, and the CCC comes from the
        /// first record seen for each company. For example, records of companies 5, 5 and 8 give
        /// two entries, and company 5 takes the CCC of its first record.
        /// </summary>
        private IList<EmpresaSolicitudBorradorDto> ObtenerEmpresasBorrador( IEnumerable<Nomina> nominasSolicitudBorrador )
        {
            IList<EmpresaSolicitudBorradorDto> borradores = null;
            if ( nominasSolicitudBorrador.Any () )
            {
                borradores = new List<EmpresaSolicitudBorradorDto> ();
                foreach ( var nomina in nominasSolicitudBorrador )
                {
                    if ( !borradores.Select ( x => x.Id ).Contains ( nomina.EmpresaLaboral.Id ) )
                    {
                        var solicitudBorrador = nomina.EmpresaLaboral.ProjectedAs<EmpresaSolicitudBorradorDto> ();
                        solicitudBorrador.AceptarBasesAnteriores = true;
                        solicitudBorrador.CodigoCuentaCotizacion = nomina.CccFicheroBases ();
                        borradores.Add ( solicitudBorrador );
                    }
                }
            }
            return borradores;
        }

        /// <summary>
        /// Follows the same rules as the Nomina overload: null on empty input, one entry per
        /// EmpresaLaboral.Id, and the CCC of each company's first Liquidacion.
        /// </summary>
        private IList<EmpresaSolicitudBorradorDto> ObtenerEmpresasBorrador( IEnumerable<Domain.Entities.Nominas.Liquidacion> liquidacionesSolicitudBorrador )
        {
            IList<EmpresaSolicitudBorradorDto> borradores = null;
            if ( liquidacionesSolicitudBorrador.Any () )
            {
                borradores = new List<EmpresaSolicitudBorradorDto> ();
                foreach ( var liquidacion in liquidacionesSolicitudBorrador )
                {
                    if ( !borradores.Select ( x => x.Id ).Contains ( liquidacion.EmpresaLaboral.Id ) )
                    {
                        var solicitudBorrador = liquidacion.EmpresaLaboral.ProjectedAs<EmpresaSolicitudBorradorDto> ();
                        solicitudBorrador.AceptarBasesAnteriores = true;
                        solicitudBorrador.CodigoCuentaCotizacion = liquidacion.CccFicheroBases ();
                        borradores.Add ( solicitudBorrador );
                    }
                }
            }
            return borradores;
        }

        /// <summary>
        /// Follows the same rules again, this time for Atraso records.
        /// </summary>
        private IList<EmpresaSolicitudBorradorDto> ObtenerEmpresasBorrador( IEnumerable<Domain.Entities.Nominas.Atraso> atrasosSolicitudBorrador )
        {
            IList<EmpresaSolicitudBorradorDto> borradores = null;
            if ( atrasosSolicitudBorrador.Any () )
            {
                borradores = new List<EmpresaSolicitudBorradorDto> ();
                foreach ( var atraso in atrasosSolicitudBorrador )
                {
                    if ( !borradores.Select ( x => x.Id ).Contains ( atraso.EmpresaLaboral.Id ) )
                    {
                        var solicitudBorrador = atraso.EmpresaLaboral.ProjectedAs<EmpresaSolicitudBorradorDto> ();
                        solicitudBorrador.AceptarBasesAnteriores = true;
                        solicitudBorrador.CodigoCuentaCotizacion = atraso.CccFicheroBases ();
                        borradores.Add ( solicitudBorrador );
                    }
                }
            }
            return borradores;
        }

        private void GetTiposLiquidacionBases( TipoLiquidacionFiltroEnum liquidacion, out TipoLiquidacionEnum liquidacion1, out TipoLiquidacionEnum? liquidacion2 )
        {
            // L00yL13 and L13 both query L00 and L13 payslips together;
            // every other filter queries a single type and leaves the second null.
            if ( liquidacion == TipoLiquidacionFiltroEnum.L00yL13 || liquidacion == TipoLiquidacionFiltroEnum.L13)
            {
                liquidacion1 = TipoLiquidacionEnum.L00;
                liquidacion2 = TipoLiquidacionEnum.L13;
            }
            else
            {
                // Any filter value other than L00yL13 or L13 maps to the
                // TipoLiquidacionEnum value two below it, so reordering either enum changes which
                // liquidation type is queried.
                liquidacion1 = (TipoLiquidacionEnum) liquidacion - 2;
                liquidacion2 = null;
            }
        }

        /// <summary>
        /// The result comes back through the out parameter as a still-composable IQueryable, with
        /// the access filter appended to the specification query.
        /// </summary>
        private void ObtenerNominas( int autorizadoSistemaRedId, DateTime fechaInicio, DateTime fechaFin, TipoLiquidacionFiltroEnum liquidacion, RegimenEnum? regimen, out IQueryable<Nomina> nominas )
        {
            TipoLiquidacionEnum tipoLiquidacion1;
            TipoLiquidacionEnum? tipoLiquidacion2;
            GetTiposLiquidacionBases ( liquidacion, out tipoLiquidacion1, out tipoLiquidacion2 );

            var query = repositoryFactory.GetAllMatching<Nomina> ( NominaSpecification.GetNominasInPeriodoByTrabajador (
                autorizadoSistemaRedId, fechaInicio, fechaFin, tipoLiquidacion1, tipoLiquidacion2, regimen ) );
            // ToList runs the specification query once here to gather the company id of every
            // match for the access check. The query runs again when the caller enumerates nominas.
            var empresasWithoutAccess = AuthorizationManager.EmpresasWithoutAccess (
                query.Select ( x => x.Empresa.Id ).ToList () );
            // Drops records whose company id is in the denied list. If that list is empty, every
            // record matching the specification stays.
            nominas = query.Where ( x => !empresasWithoutAccess.Any ( y => y == x.Empresa.Id ) );
        }

        /// <summary>
        /// Follows the same steps as ObtenerNominas, including the same filter mapping and company
        /// access check, but uses the GetSalariosTramitacionInPeriodoByTrabajador specification
        /// instead.
        /// </summary>
        private void ObtenerSalariosTramitacion( int autorizadoSistemaRedId, DateTime fechaInicio, DateTime fechaFin, TipoLiquidacionFiltroEnum liquidacion, RegimenEnum? regimen, out IQueryable<Nomina> nominas )
        {
            TipoLiquidacionEnum tipoLiquidacion1;
            TipoLiquidacionEnum? tipoLiquidacion2;
            GetTiposLiquidacionBases ( liquidacion, out tipoLiquidacion1, out tipoLiquidacion2 );

            var query = repositoryFactory.GetAllMatching<Nomina> ( NominaSpecification.GetSalariosTramitacionInPeriodoByTrabajador (
                autorizadoSistemaRedId, fechaInicio, fechaFin, tipoLiquidacion1, tipoLiquidacion2, regimen ) );
            var empresasWithoutAccess = AuthorizationManager.EmpresasWithoutAccess (
                query.Select ( x => x.Empresa.Id ).ToList () );
            nominas = query.Where ( x => !empresasWithoutAccess.Any ( y => y == x.Empresa.Id ) );
        }
    }
}
