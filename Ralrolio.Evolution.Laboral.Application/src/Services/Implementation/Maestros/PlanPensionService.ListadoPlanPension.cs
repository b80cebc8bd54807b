/*
 * Builds a pension-plan listing from the pay records of the chosen work centres and workers over
 * whole calendar months. GetListadoPlanPension widens the period to full months, asks GetSueldos
 * for payslips, settlements, arrears and bonuses according to the flags, then walks them grouped
 * by company, work centre, worker and, optionally, ficha. Each record goes to
 * AgregarSueldoAListado, which picks the plans on the record's ficha and hands them to
 * CalcularPlanes, which writes into the shared result list. The finished list may then be cut down
 * to one total row per entry by GetTotales, and entries left without worker rows are dropped.
 */
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using Ralrolio.Core.Infraestructure.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    public partial class PlanPensionService :
        BaseService<PlanPension, PlanPensionDto>, IPlanPensionService
    {
        public IList<ListadoTrabajadorPlanPension> GetListadoPlanPension(DateTime periodoIni, DateTime periodoFin,
            IList<CentroListadoDto> centros,
            IList<TrabajadorListadoDto> trabajadors,
            TipoSecuencia1Enum selectedTipoSecuencia,
            bool imprimirSoloTotales,
            bool incluirNominas,
            bool incluirFiniquito,
            bool incluirAtrasosDevengados,
            bool incluirAtrasosCalculados,
            bool incluirBonusDevengados,
            bool incluirBonusCalculados,
            bool agruparEntidadGestora,
            bool agruparFichas,
            T100Enum? entidadGestora
            )
        {
            IList<ListadoTrabajadorPlanPension> result = new List<ListadoTrabajadorPlanPension>();
            // The id sets feed the filter at the end of GetSueldos, so only records whose worker
            // and work centre appear in these inputs reach the grouping below.
            HashSet<int> centrosIds = centros.Select(x => x.Id).Distinct().ToHashSet();
            HashSet<int> trabajadoresIds = trabajadors.Select(x => x.Id).Distinct().ToHashSet();

            // Both limits are snapped to whole months: a start on day 17 becomes day 1 of that
            // month at the start of the day, and an end anywhere in a 30-day month becomes the
            // first of the next month minus one day, so day 30 at the end of the day.
            DateTime fechaInicio = new DateTime(periodoIni.Year, periodoIni.Month, 1).StartOfDay();
            DateTime fechaFin = new DateTime(periodoFin.Year, periodoFin.Month, 1).AddMonths(1).AddDays(-1).EndOfDay();

            IList<Sueldo> sueldos = GetSueldos(incluirNominas, incluirFiniquito, incluirAtrasosDevengados, incluirAtrasosCalculados, incluirBonusDevengados, incluirBonusCalculados, centrosIds, trabajadoresIds, fechaInicio, fechaFin);

            // The company grouping only orders the walk; its key is not passed on, so entries are
            // told apart by centre, worker and plan data.
            var sueldosAgrupados = sueldos.GroupBy(x => x.Empresa.Id).ToDictionary(x => x.Key, x => x.ToList());
            foreach (var keyValuePairEmpresa in sueldosAgrupados)
            {
                var sueldosAgrupadosCentro = keyValuePairEmpresa.Value.GroupBy(x => x.Ficha.DatosIdentificacion.CentroTrabajo.Id).ToDictionary(x => x.Key, x => x.ToList());

                foreach (var keyValuePairCentro in sueldosAgrupadosCentro)
                {
                    // GetSueldos kept only records whose centre id is in the centre list, so this
                    // lookup finds the first matching entry.
                    CentroListadoDto centro = centros.FirstOrDefault(x => x.Id == keyValuePairCentro.Key);

                    var sueldosAgrupadosTrabajador = keyValuePairCentro.Value.GroupBy(x => x.Trabajador.Id).ToDictionary(x => x.Key, x => x.ToList());

                    foreach (var keyValueTrabajador in sueldosAgrupadosTrabajador)
                    {
                        // With fichas grouped, the worker entry is matched on IdFichaReferida
                        // rather than on the worker id, and records of a ficha that no listed
                        // entry refers to are skipped.
                        if (agruparFichas)
                        {
                            var sueldosAgrupadosFicha = keyValueTrabajador.Value.GroupBy(x => x.Ficha.Id).ToDictionary(x => x.Key, x => x.ToList());
                            foreach (var keyValueFicha in sueldosAgrupadosFicha)
                            {
                                TrabajadorListadoDto trabajador = trabajadors.FirstOrDefault(x => x.IdFichaReferida == keyValueFicha.Key);
                                if (trabajador != null)
                                {
                                    foreach (Sueldo sueldo in keyValueFicha.Value)
                                    {
                                        AgregarSueldoAListado(agruparEntidadGestora, result, keyValuePairCentro, centro, trabajador, sueldo, fechaInicio, fechaFin, agruparFichas, entidadGestora);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Every record here passed the worker-id filter in GetSueldos, so this
                            // lookup finds the first entry with that id.
                            TrabajadorListadoDto trabajador = trabajadors.FirstOrDefault(x => x.Id == keyValueTrabajador.Key);
                            foreach (Sueldo sueldo in keyValueTrabajador.Value)
                            {
                                AgregarSueldoAListado(agruparEntidadGestora, result, keyValuePairCentro, centro, trabajador, sueldo, fechaInicio, fechaFin, agruparFichas, entidadGestora);
                            }
                        }
                    }
                }
            }

            RellenarDatosTrabajadores(result);

            if (imprimirSoloTotales)
            {
                // Totals replace the detail rows entirely, so only the header data of each entry
                // survives.
                result = GetTotales(result);
            }

            // After GetTotales every entry holds exactly its Total row, so this filter only
            // removes entries from the detail listing that ended up with no worker rows.
            result = result.Where(x => x.Trabajadores != null && x.Trabajadores.Count > 0).ToList();

            return result;
        }

        private void RellenarDatosTrabajadores(IList<ListadoTrabajadorPlanPension> result)
        {

        }

        /// <summary>
        /// The pay records of the given centres and workers in the period: payslips and
        /// settlements by their own dates, arrears and bonuses by their own dates when calculated
        /// or by the accrual period of their parent when accrued.
        /// </summary>
        private IList<Sueldo> GetSueldos(bool incluirNominas, bool incluirFiniquito, bool incluirAtrasosDevengados, bool incluirAtrasosCalculados,
            bool incluirBonusDevengados, bool incluirBonusCalculados, HashSet<int> centrosIds, HashSet<int> trabajadoresIds, DateTime fechaInicio, DateTime fechaFin)
        {
            // The final filter reads worker and centre ids through a chain of references, and each
            // link is checked for null first so records missing a ficha, identification data or
            // work centre are dropped instead of throwing.
            var centros = centrosIds.ToList();
            var trabajadores = trabajadoresIds.ToList();
            var sueldos = new List<Sueldo>();

            // A payslip or settlement must lie wholly inside the period: one that starts before
            // fechaInicio or ends after fechaFin is left out.
            if (incluirNominas)
                sueldos.AddRange(RepositoryFactory.GetAll<Nomina>().Where(x => x.FechaInicio >= fechaInicio && x.FechaFin <= fechaFin));
            if (incluirFiniquito)
                sueldos.AddRange(RepositoryFactory.GetAll<ReciboFiniquito>().Where(x => x.FechaInicio >= fechaInicio && x.FechaFin <= fechaFin));
            if (incluirAtrasosCalculados)
                sueldos.AddRange(RepositoryFactory.GetAll<DatosAtraso>().SelectMany(x => x.Atrasos).Where(x => x.FechaInicio >= fechaInicio && x.FechaFin <= fechaFin));
            // Accrued arrears and bonuses are chosen by the parent's PeriodoDevengo, and all of
            // its child records are then taken without checking their own dates.
            if (incluirAtrasosDevengados)
                sueldos.AddRange(RepositoryFactory.GetAll<DatosAtraso>().Where(x => x.PeriodoDevengo >= fechaInicio && x.PeriodoDevengo <= fechaFin).SelectMany(x => x.Atrasos));
            if (incluirBonusCalculados)
                sueldos.AddRange(RepositoryFactory.GetAll<Bonus>().SelectMany(x => x.Atrasos).Where(x => x.FechaInicio >= fechaInicio && x.FechaFin <= fechaFin));
            if (incluirBonusDevengados)
                sueldos.AddRange(RepositoryFactory.GetAll<Bonus>().Where(x => x.PeriodoDevengo >= fechaInicio && x.PeriodoDevengo <= fechaFin).SelectMany(x => x.Atrasos));

            return sueldos.Where(x => x.Trabajador != null && trabajadores.Contains(x.Trabajador.Id) && x.Ficha != null && x.Ficha.DatosIdentificacion != null &&
                                      x.Ficha.DatosIdentificacion.CentroTrabajo != null && centros.Contains(x.Ficha.DatosIdentificacion.CentroTrabajo.Id)).ToList();
        }

        /// <summary>
        /// Builds one entry per original entry with the same header and a single row named "Total".
        /// Each worker's company and worker contributions go through Redondear before being added,
        /// so each total is a sum of rounded values, not a rounding of the raw sum.
        /// </summary>
        private IList<ListadoTrabajadorPlanPension> GetTotales(IList<ListadoTrabajadorPlanPension> original)
        {
            IList<ListadoTrabajadorPlanPension> result = new List<ListadoTrabajadorPlanPension>();

            foreach (ListadoTrabajadorPlanPension lstp in original)
            {
                ListadoTrabajadorPlanPension lstpAux = new ListadoTrabajadorPlanPension();
                lstpAux.CloneCabecera(lstp);

                TrabajadorPlanPension trabajadorAux = new TrabajadorPlanPension();
                trabajadorAux.NombreApellidos = "Total";
                trabajadorAux.AportacionEmpresa = lstp.Trabajadores.Sum(x => x.AportacionEmpresa.Redondear());
                trabajadorAux.AportacionTrabajador = lstp.Trabajadores.Sum(x => x.AportacionTrabajador.Redondear());

                lstpAux.Trabajadores.Add(trabajadorAux);
                result.Add(lstpAux);
            }

            return result;
        }

        /// <summary>
        /// Adds the rows for one pay record. Plans without a company plan or plan are ignored. The
        /// BCC figures stay at zero when the record has no Tramos. When grouping by managing
        /// entity, CalcularPlanes runs once for each entity the worker's plans belong to. Otherwise
        /// it runs once with every plan and no entity.
        /// </summary>
        private void AgregarSueldoAListado(bool agruparEntidadGestora, IList<ListadoTrabajadorPlanPension> result, KeyValuePair<int, List<Sueldo>> keyValuePairCentro, CentroListadoDto centro, TrabajadorListadoDto trabajador, Sueldo sueldo, DateTime fechaInicio, DateTime fechaFin, bool agruparFicha, T100Enum? entidadGestora)
        {
            IList<PlanPensionTrabajador> pensiones = sueldo.Ficha.DatosParametros.PlanesPension.Where(x => x.PlanPensionEmpresa != null && x.PlanPensionEmpresa.PlanPension != null).ToList();

            IList<ConceptoSalarialNomina> conceptosSalarialesPP = sueldo.GetConceptosPlanPension();

            decimal bccInternacional = 0;
            decimal bccPPE = 0;
            if (sueldo.Tramos != null)
            {
                bccInternacional = GetBCCSueldo(sueldo);
                bccPPE = sueldo.BCCSinPPE;
            }

            if (agruparEntidadGestora)
            {
                // Grouping happens per record, so a worker with plans at two managing entities
                // gets two CalcularPlanes calls for the same pay record.
                Dictionary<T100Enum, List<PlanPensionTrabajador>> pensionesDict = pensiones.GroupBy(x => x.PlanPensionEmpresa.PlanPension.EntidadGestora).ToDictionary(x => x.Key, x => x.ToList());

                //si ha venido un filtro entidadGestora lo filtramos en las pensiones del trabajador
                if (entidadGestora != null)
                {
                    // With this filter, a record whose plans belong to no matching entity adds
                    // nothing. The filter only applies in this branch; without entity grouping it
                    // is ignored.
                    pensionesDict = pensionesDict.Where(x => x.Key == entidadGestora).ToDictionary(x => x.Key, x => x.Value);
                }

                foreach (var item in pensionesDict)
                {
                    CalcularPlanes(result, keyValuePairCentro, centro, trabajador, fechaInicio, fechaFin, item.Value, conceptosSalarialesPP, bccInternacional, item.Key, agruparFicha, sueldo, bccPPE);
                }
            }
            else
            {
                CalcularPlanes(result, keyValuePairCentro, centro, trabajador, fechaInicio, fechaFin, pensiones, conceptosSalarialesPP, bccInternacional, null, agruparFicha, sueldo, bccPPE);
            }
        }
    }
}
