/*
 * Finds the workers of an authorised party's companies who have no record of the chosen settlement
 * kind in a period, and builds DTO collections of those workers and their companies. The
 * settlement type picks one source query: settlements for L90, arrears for L03, and payrolls for
 * L02 and every other type. Companies matching the authorised id and optional regime supply the
 * ids that filter workers. All queries are loaded into lists before matching. Each unmatched
 * worker is passed to AddTrabajadoryEmpresa, which fills both out collections by ref.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Specifications;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Siltra
{
    public partial class FicheroBasesService : FicheroSiltraService, IFicheroBasesService
    {
        private void ObtenerEmpresasyTrabajadoresSinTramos(int autorizadoSistemaRedId, DateTime fechaInicio, DateTime fechaFin, 
                                                            TipoLiquidacionFiltroEnum liquidacion, RegimenEnum? regimen, 
                                                            out ObservableCollection<EmpresaBasesDto> empresas,
                                                            out ObservableCollection<TrabajadorBasesDto> trabajadores)
        {
            // Both outputs stay null unless the company and worker queries both return non-null,
            // so callers can tell a failed lookup from an empty result.
            trabajadores = null;
            empresas = null;
            // Only the query for the chosen settlement type is assigned below; the other two stay
            // null and later become empty lists.
            IQueryable<Nomina> nominas = null;
            IQueryable<Liquidacion> liquidaciones = null;
            IQueryable<Atraso> atrazos = null;

            // L02 and the default branch both write to nominas, so the payroll matching in the
            // loop serves both types.
            if (liquidacion == TipoLiquidacionFiltroEnum.L90)
            {
                ObtenerLiquidaciones(autorizadoSistemaRedId, fechaInicio, fechaFin, liquidacion, regimen, out liquidaciones);
            }
            else if (liquidacion == TipoLiquidacionFiltroEnum.L03)
                ObtenerAtrasos(autorizadoSistemaRedId, fechaInicio, fechaFin, liquidacion, regimen, out atrazos);
            else
            {
                if (liquidacion == TipoLiquidacionFiltroEnum.L02)
                    ObtenerSalariosTramitacion(autorizadoSistemaRedId, fechaInicio, fechaFin, liquidacion, regimen, out nominas);
                else
                    ObtenerNominas(autorizadoSistemaRedId, fechaInicio, fechaFin, liquidacion, regimen ,out nominas);
            }

            // The regime is passed to the specification as given, including null.
            IQueryable<EmpresaLaboral> empresasExistentes = repositoryFactory.GetAllMatching<EmpresaLaboral>(EmpresaLaboralSpecification.GetEmpresasByAutorizadoRegimen(autorizadoSistemaRedId, regimen));

            if (empresasExistentes != null)
            {
                //Filtro por empresas del autorizado seleccionado
                IQueryable<int> idsEmpresasExistentes = empresasExistentes.Select(e => e.Id);
                // The company ids go in as a deferred query, not as a loaded list.
                IQueryable<Trabajador> trabajadoresFiltrados = repositoryFactory.GetAllMatching<Trabajador>(TrabajadorSpecification.GetTrabajadoresInEmpresas(idsEmpresasExistentes));

                if (trabajadoresFiltrados != null)
                {
                    // Once workers are queried the outputs are non-null, and they stay empty if
                    // every worker has a record.
                    empresas = new ObservableCollection<EmpresaBasesDto>();
                    trabajadores = new ObservableCollection<TrabajadorBasesDto>();

                    var lstTrabajadoresFiltrados = new List<Trabajador>();
                    if (trabajadoresFiltrados != null)
                        lstTrabajadoresFiltrados = trabajadoresFiltrados.ToList();

                    // Each source is loaded into memory once before the loop. A null query leaves
                    // an empty list, so every filtered worker counts as unmatched and is added.
                    var lstNominasFiltradas = new List<Nomina>();
                    if (nominas != null)
                        lstNominasFiltradas = nominas.ToList();

                    var lstLiquidacionesFiltradas =  new List<Liquidacion>();
                    if (liquidacion == TipoLiquidacionFiltroEnum.L90 && liquidaciones != null)
                        lstLiquidacionesFiltradas = liquidaciones.ToList();

                    var lstAtrasosFiltrados = new List<Atraso>();
                    if (liquidacion == TipoLiquidacionFiltroEnum.L03 && atrazos != null)
                        lstAtrasosFiltrados = atrazos.ToList();

                    // Cost is workers times records, since each worker scans the whole
                    // materialised list. Every record's Trabajador must be loaded, or the Id access
                    // throws.
                    foreach (Trabajador trabajador in lstTrabajadoresFiltrados)
                    {
                        // This repeats the type test from the dispatch above, so each worker is
                        // checked only against the list that was actually loaded.
                        if (liquidacion == TipoLiquidacionFiltroEnum.L90)
                        {
                            // This takes the first settlement whose worker id matches. For
                            // example, a worker with id 7 and two settlements matches the first
                            // one, while a worker with id 8 and none gets null and is added below.
                            var liquidacionTrabajador =  lstLiquidacionesFiltradas.Where(n => (n.Trabajador.Id == trabajador.Id))
                                                        .FirstOrDefault();

                            // Only the first tramo's state is read. It is null when there is no
                            // record, when Tramos is null, or when Tramos has no entries.
                            EstadoTramo? estadoTramo = liquidacionTrabajador != null && liquidacionTrabajador.Tramos != null && liquidacionTrabajador.Tramos.Count > 0 ? liquidacionTrabajador.Tramos[0].Estado : default(EstadoTramo?);

                            // The worker and its company are added only when the worker has no
                            // settlement record in the period.
                            if (liquidacionTrabajador == null)
                            {
                                //Crear dto empresas y trabajadores para bases
                                AddTrabajadoryEmpresa(trabajador, estadoTramo, ref trabajadores, ref empresas, true, fechaInicio, fechaFin);
                            }
                        }
                        else if (liquidacion == TipoLiquidacionFiltroEnum.L03)
                        {
                            // Same matching rule as settlements: first arrears record by worker
                            // id, with Trabajador required.
                            var atrasoTrabajador = lstAtrasosFiltrados.Where(n => (n.Trabajador.Id == trabajador.Id))
                                                        .FirstOrDefault();

                            // The state is read the same way as for settlements, from the first
                            // tramo of the matched arrears record.
                            EstadoTramo? estadoTramo = atrasoTrabajador != null && atrasoTrabajador.Tramos !=null && atrasoTrabajador.Tramos.Count > 0 ? atrasoTrabajador.Tramos[0].Estado : default(EstadoTramo?);

                            if (atrasoTrabajador == null) 
                            {
                                //Crear dto empresas y trabajadores para bases
                                AddTrabajadoryEmpresa(trabajador, estadoTramo, ref trabajadores, ref empresas,true, fechaInicio, fechaFin);
                            }
                        }
                        else 
                        {

                            // Payroll matching covers both L02 tramitación salaries and ordinary
                            // payrolls, because both fill nominas.
                            var nominaTrabajador = lstNominasFiltradas.Where(n => (n.Trabajador.Id == trabajador.Id))
                                                        .FirstOrDefault();

                            EstadoTramo? estadoTramo = nominaTrabajador != null && nominaTrabajador.Tramos != null && nominaTrabajador.Tramos.Count > 0 ? nominaTrabajador.Tramos[0].Estado : default(EstadoTramo?);

                            // Workers who have any payroll record in the period are skipped. Only
                            // those with none reach the DTO collections.
                            if (nominaTrabajador == null)
                            {
                                //Crear dto empresas y trabajadores para bases
                                AddTrabajadoryEmpresa(trabajador, estadoTramo, ref trabajadores, ref empresas, true, fechaInicio, fechaFin);
                            }
                        }
                    }
                }
            }
}
        
    }
}
