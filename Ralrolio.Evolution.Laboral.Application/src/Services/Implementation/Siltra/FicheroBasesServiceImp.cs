/*
 * Counts the workers of the given companies by the state of their settlement sections (tramos) for
 * one settlement type and period. The filter picks the data source: L90 reads liquidaciones, L03
 * reads atrasos, L02 reads salarios de tramitación and any other value reads nóminas, each loaded
 * through an out parameter. Each worker with a matching record is passed to AddTrabajadoryEmpresa
 * with the state of that record's first tramo. ObtenerContador then turns the resulting worker
 * DTOs into the per-state totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun;
using System.Collections.ObjectModel;
using Caliburn.Micro;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Specifications;
using System.Data;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;
using Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using AutoMapper;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using System.IO.Compression;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Siltra {
    public partial class FicheroBasesService : FicheroSiltraService, IFicheroBasesService {
        /// <summary>
        /// Returns one entry per EstadoTramo value; the dates, régimen and authorised-user id only
        /// filter the records loaded for the selected settlement type.
        /// </summary>
        public Dictionary<EstadoTramo, int> GetContador(IList<int> idsEmpresas , int autorizadoSistemaRedId
            , DateTime fechaInicio, DateTime fechaFin, TipoLiquidacionFiltroEnum liquidacion, RegimenEnum? regimen)
        {
            // Every state starts at zero, so callers can read any key. This zeroed map is what
            // comes back when idsEmpresas or the worker query is null, because only the inner
            // branch replaces it.
            Dictionary<EstadoTramo, int> result = Enum.GetValues(typeof(EstadoTramo)).Cast<EstadoTramo>()
                            .ToDictionary<EstadoTramo, EstadoTramo, int>(t => t, t => 0);

            if (idsEmpresas != null)
            {
                var ids = idsEmpresas.Select(e => e);
                var trabajadoresDb = repositoryFactory.GetAllMatching(TrabajadorSpecification.GetTrabajadoresInEmpresas(ids));
                if (trabajadoresDb != null)
                {
                    ObservableCollection<EmpresaBasesDto> empresasDto = new ObservableCollection<EmpresaBasesDto>();

                    ObservableCollection<TrabajadorBasesDto> trabajadoresDto = new ObservableCollection<TrabajadorBasesDto>();

                    IQueryable<Nomina> nominasDb = null;
                    IQueryable<Liquidacion> liquidacionesDb = null;
                    IQueryable<Atraso> atrasosdb = null;

                    // Only one of the three queryables is loaded. The others stay null, and the
                    // loop below takes the same branch on the filter value, so it reads only the
                    // one that was filled.
                    if (liquidacion == TipoLiquidacionFiltroEnum.L90)
                    {
                        ObtenerLiquidaciones(autorizadoSistemaRedId, fechaInicio, fechaFin, liquidacion, regimen, out liquidacionesDb);
                    }
                    else if (liquidacion == TipoLiquidacionFiltroEnum.L03)
                    {
                        ObtenerAtrasos(autorizadoSistemaRedId, fechaInicio, fechaFin, liquidacion, regimen, out atrasosdb);
                    }
                    else
                    {
                        if (liquidacion == TipoLiquidacionFiltroEnum.L02)
                            ObtenerSalariosTramitacion(autorizadoSistemaRedId, fechaInicio, fechaFin, liquidacion, regimen, out nominasDb);
                        else
                            ObtenerNominas(autorizadoSistemaRedId, fechaInicio, fechaFin, liquidacion, regimen, out nominasDb);
                    }

                    // Nóminas are materialised once into a list. On the L90 and L03 paths
                    // nominasDb stays null and this list stays empty, but it is not read on those
                    // paths.
                    IList<Nomina> nominas = new List<Nomina>();
                    if (nominasDb != null) nominas = nominasDb.ToList();

                    IList<Trabajador> trabajadores = new List<Trabajador>();
                    if (trabajadoresDb != null) trabajadores = trabajadoresDb.ToList();

                    foreach (Domain.Entities.Trabajadores.Trabajador trabajador in trabajadores)
                    {
                        EstadoTramo? estado = null;

                        if (liquidacion == TipoLiquidacionFiltroEnum.L90)
                        {
                            // Only the first liquidación found for the worker counts. Its state
                            // comes from its first tramo, or is null when it has none. Workers
                            // with no liquidación are left out entirely.
                            Liquidacion liquidacionDB = liquidacionesDb.Where(n => n.Trabajador.Id == trabajador.Id).FirstOrDefault();

                            estado = (liquidacionDB != null && liquidacionDB.Tramos != null && liquidacionDB.Tramos.Count > 0) ? (EstadoTramo?)liquidacionDB.Tramos[0].Estado : null;

                            if (liquidacionDB != null)
                            {
                                // The flag tells AddTrabajadoryEmpresa whether the record has any
                                // tramos, separately from the state value, which may be null.
                                AddTrabajadoryEmpresa(trabajador, estado, ref trabajadoresDto, ref empresasDto, (liquidacionDB.Tramos != null && liquidacionDB.Tramos.Count > 0), fechaInicio, fechaFin);
                            }
                        }
                        else if (liquidacion == TipoLiquidacionFiltroEnum.L03)
                        {
                            // Same rule as for liquidaciones: the first atraso of the worker
                            // decides, and workers without one are skipped.
                            Atraso atrasoDB = atrasosdb.Where(n => n.Trabajador.Id == trabajador.Id).FirstOrDefault();

                            estado = (atrasoDB != null && atrasoDB.Tramos != null && atrasoDB.Tramos.Count > 0) ? (EstadoTramo?)atrasoDB.Tramos[0].Estado : null;

                            if (atrasoDB != null)
                            {
                                AddTrabajadoryEmpresa(trabajador, estado, ref trabajadoresDto, ref empresasDto, (atrasoDB.Tramos != null && atrasoDB.Tramos.Count > 0), fechaInicio, fechaFin);
                            }
                        }
                        else
                        {
                            // Same rule applied to the in-memory nóminas list, which also holds
                            // salarios de tramitación when the filter is L02.
                            Nomina nomina = nominas.Where(n => n.Trabajador.Id == trabajador.Id).FirstOrDefault();

                            estado = (nomina != null && nomina.Tramos != null && nomina.Tramos.Count > 0) ? (EstadoTramo?)nomina.Tramos[0].Estado : null;

                            if (nomina != null)
                            {
                                AddTrabajadoryEmpresa(trabajador, estado, ref trabajadoresDto, ref empresasDto, (nomina.Tramos != null && nomina.Tramos.Count > 0), fechaInicio, fechaFin);
                            }
                        }
                    }

                    // Any DTO left without a state after the loop is counted as SUS. For example,
                    // a worker whose nómina has an empty Tramos list gets a null state above and
                    // lands in the SUS total.
                    foreach (TrabajadorBasesDto trabajadorInfo in trabajadoresDto.Where(t => !t.Estado.HasValue))
                        trabajadorInfo.Estado = EstadoTramo.SUS;

                    // The totals are rebuilt from the DTOs alone, so only workers added above
                    // contribute to them.
                    result = ObtenerContador(trabajadoresDto);

                }
            }

            return result;
        }
    }
}
