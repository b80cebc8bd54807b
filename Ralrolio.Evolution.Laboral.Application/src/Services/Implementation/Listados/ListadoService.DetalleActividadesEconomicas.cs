/*
 * Builds a listing of each professional's invoices for one year and an optional month or quarter,
 * and computes two per-company monthly totals from payroll records. The listing method reads
 * invoices through RepositoryFactory, groups them by professional, maps them with TypeAdapter and
 * keeps only the invoices that EstaEnPeriodo accepts for the chosen period code.
 * GetLiquidoTotalSueldos and GetCosteSegurosSociales filter records by company and by the month
 * and year of a given date, and by centre when a centre id is passed, then sum amounts.
 * GetCosteSegurosSociales adds the results of CalculoImportesCostesNominaHelper.GetCosteTC1 over
 * six record sets. The methods keep no state of their own and need no call order.
 */
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Facturacion;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Profesionales;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Profesionales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Returns one entry per professional who has at least one invoice in Ejercicio for a
        /// listed company, ordered by CodigoEmpresa. The year filter covers the whole year, and
        /// SelectedPeriodo only narrows which invoices each entry holds. A professional whose
        /// invoices all fall outside the period therefore still appears, with an empty Facturas
        /// list.
        /// </summary>
        public IList<ListadoDetalleActividadesEconomicasDto> GeDtoListadoDetalleActividadesEconomicas(List<TrabajadorListadoDto> profesionales,
                                                                                          int Ejercicio, TipoPeriodoDto SelectedPeriodo,
                                                                                          IList<EmpresaLaboralListadoDto> empresas)
        {
            IList<ListadoDetalleActividadesEconomicasDto> result = new List<ListadoDetalleActividadesEconomicasDto>();
            // An empty professional or company list makes Contains fail for every invoice, so the
            // method then returns an empty list.
            IList<int> idsTrabajadores = profesionales.Select(x => x.Id).ToList();
            // Professionals match on Id, but companies match on IdEmpresaOriginal, and the query
            // compares that value with the invoice company's Id.
            IList<int> idsEmpresas = empresas.Select(x => x.IdEmpresaOriginal).ToList();

            // Invoices without a professional or company are excluded before grouping, because the
            // grouping key is Profesional.Id. The dictionary holds only professionals with at
            // least one invoice in the year. The invoices are read first: projecting each one reads its
            // professional and company, which cannot be read while the query is still open.
            Dictionary<int, List<FacturaProfesionalDto>> facturasPorTrabajador = RepositoryFactory.GetAll<FacturaProfesional>()
                   .Where(x => x.FechaLiquidacion.Year == Ejercicio && x.Profesional != null && x.Empresa != null
                            && idsTrabajadores.Contains(x.Profesional.Id) && idsEmpresas.Contains(x.Empresa.Id))
                   .ToList()
                   .GroupBy(x => x.Profesional.Id).ToDictionary(x => x.Key, x => x.ProjectedAsCollection<FacturaProfesional, FacturaProfesionalDto>(TypeAdapter).ToList());
            
            foreach (KeyValuePair<int, List<FacturaProfesionalDto>> kvp in facturasPorTrabajador)
            {
                // Header data comes from the first invoice in grouping order, not the earliest by
                // date. GroupBy only creates keys that have members, so FirstOrDefault never
                // yields null here.
                ListadoDetalleActividadesEconomicasDto dto = new ListadoDetalleActividadesEconomicasDto(kvp.Value.FirstOrDefault(), Ejercicio, SelectedPeriodo);

                // Invoices are added in ascending FechaLiquidacion order, so Facturas is
                // chronological whatever order the query returned them in.
                foreach (FacturaProfesionalDto factura in kvp.Value.OrderBy(x => x.FechaLiquidacion).ToList())
                {
                    // With a period coded 2T, an invoice settled in May is kept and one settled in
                    // July is dropped. With no period, every invoice of the year is kept.
                    if (EstaEnPeriodo(factura.FechaLiquidacion, SelectedPeriodo)) dto.Facturas.Add(factura);
                }
                // The entry is added even when none of its invoices passed the period check.
                result.Add(dto);
            }


            // Sorting happens once, after every group has been built, and uses the CustomSort
            // comparer on the company code.
            IList<ListadoDetalleActividadesEconomicasDto> ordenadoresultado = result.OrderBy(x => x.CodigoEmpresa, new CustomSort()).ToList();
            return ordenadoresultado;
        }

        /// <summary>
        /// Decides whether a date falls in the period named by its code. A null period accepts
        /// every date, codes 01 to 12 accept that single month, and codes 1T to 4T accept the three
        /// months of that quarter. Any other code, including a null Codigo, rejects every date.
        /// Only the month is compared, because the caller's query has already fixed the year. For
        /// example, code 3T accepts August and rejects October.
        /// </summary>
        private bool EstaEnPeriodo(DateTime fecha, TipoPeriodoDto SelectedPeriodo)
        {
            if (SelectedPeriodo == null)
            {
                return true;
            }
            else if (SelectedPeriodo.Codigo == "01" && fecha.Month == 1)
            {
                return true;
            }
            else if (SelectedPeriodo.Codigo == "02" && fecha.Month == 2)
            {
                return true;
            }
            else if (SelectedPeriodo.Codigo == "03" && fecha.Month == 3)
            {
                return true;
            }
            else if (SelectedPeriodo.Codigo == "04" && fecha.Month == 4)
            {
                return true;
            }
            else if (SelectedPeriodo.Codigo == "05" && fecha.Month == 5)
            {
                return true;
            }
            else if (SelectedPeriodo.Codigo == "06" && fecha.Month == 6)
            {
                return true;
            }
            else if (SelectedPeriodo.Codigo == "07" && fecha.Month == 7)
            {
                return true;
            }
            else if (SelectedPeriodo.Codigo == "08" && fecha.Month == 8)
            {
                return true;
            }
            else if (SelectedPeriodo.Codigo == "09" && fecha.Month == 9)
            {
                return true;
            }
            else if (SelectedPeriodo.Codigo == "10" && fecha.Month == 10)
            {
                return true;
            }
            else if (SelectedPeriodo.Codigo == "11" && fecha.Month == 11)
            {
                return true;
            }
            else if (SelectedPeriodo.Codigo == "12" && fecha.Month == 12)
            {
                return true;
            }
            else if (SelectedPeriodo.Codigo == "1T" && (fecha.Month == 1 || fecha.Month == 2 || fecha.Month == 3))
            {
                return true;
            }
            else if (SelectedPeriodo.Codigo == "2T" && (fecha.Month == 4 || fecha.Month == 5 || fecha.Month == 6))
            {
                return true;
            }
            else if (SelectedPeriodo.Codigo == "3T" && (fecha.Month == 7 || fecha.Month == 8 || fecha.Month == 9))
            {
                return true;
            }
            else if (SelectedPeriodo.Codigo == "4T" && (fecha.Month == 10 || fecha.Month == 11 || fecha.Month == 12))
            {
                return true;
            }

            // Reached when the code is not one of the sixteen listed ones, or when the month lies
            // outside it; for example, code 04 with a March date.
            return false;
        }

        /// <summary>
        /// Sums LiquidoPercibir over one company's Sueldo records whose FechaInicio has the same
        /// month and year as periodo; the day of periodo is ignored. With no matching records the
        /// sum is zero.
        /// </summary>
        public decimal GetLiquidoTotalSueldos(int empresaId, DateTime periodo, int? centroId = null)
        {
            decimal liquido = 0;

            Func<Sueldo, bool> filtroSueldos = x => x.Empresa != null &&
                                                    x.Empresa.Id == empresaId &&
                                                    x.FechaInicio.Month == periodo.Month &&
                                                    x.FechaInicio.Year == periodo.Year;

            // A centre id swaps in a filter that also requires the record's work centre Id to
            // equal centroId. Without a centre id, every centre of the company counts.
            if (centroId != null)
            {
                filtroSueldos = x => x.Empresa != null &&
                                     x.Empresa.Id == empresaId &&
                                     x.FechaInicio.Month == periodo.Month &&
                                     x.FechaInicio.Year == periodo.Year &&
                                     x.Ficha.DatosIdentificacion.CentroTrabajo.Id == centroId;
            }

            // All Sueldo records are loaded into memory first, and the Func filter then runs over
            // that list. The filter can therefore navigate Empresa and Ficha, but every record of
            // every company is read.
            liquido = RepositoryFactory.GetAll<Sueldo>().ToList().Where(filtroSueldos).ToList().Sum(x => x.LiquidoPercibir);

            return liquido;
        }

        /// <summary>
        /// Adds up GetCosteTC1 amounts for one company and month across several sets: Nomina,
        /// ReciboPagaExtra and ReciboFiniquito records, the Atraso items of DatosAtraso and of
        /// Bonus, and the Liquidacion items of DatosLiquidacion. The first three are matched on
        /// FechaInicio and the rest on PeriodoDevengo, comparing only month and year.
        /// </summary>
        public decimal GetCosteSegurosSociales(int empresaId, DateTime periodo, int? centroId = null)
        {
            decimal total = 0;


            Func<Nomina, bool> filtroCtc1 = x => x.Empresa != null &&
                                                 x.Empresa.Id == empresaId &&
                                                 x.FechaInicio.Month == periodo.Month &&
                                                 x.FechaInicio.Year == periodo.Year;


            if (centroId != null)
            {
                // The centre filter reads the work centre without a null check. A record with
                // no work centre throws here instead of being skipped.
                filtroCtc1 = x => x.Empresa != null &&
                                  x.Empresa.Id == empresaId &&
                                  x.FechaInicio.Month == periodo.Month &&
                                  x.FechaInicio.Year == periodo.Year &&
                                  x.Ficha.DatosIdentificacion.CentroTrabajo.Id == centroId;
            }

            // As in GetLiquidoTotalSueldos, the whole Nomina set is read before the Func filter
            // runs in memory.
            var nominas = RepositoryFactory.GetAll<Nomina>().ToList().Where(filtroCtc1).ToList();

            // The count check skips the helper for an empty set and leaves total unchanged, so a
            // month with no records at all returns zero.
            if (nominas != null && nominas.Count > 0)
                total += CalculoImportesCostesNominaHelper.GetCosteTC1<Nomina>(nominas, RepositoryFactory, false);

            #region Extra


            Func<ReciboPagaExtra, bool> filtroCtc1Extra = x => x.Empresa != null &&
                                                               x.Empresa.Id == empresaId &&
                                                               x.FechaInicio.Month == periodo.Month &&
                                                               x.FechaInicio.Year == periodo.Year;

            // The centre variants for ReciboPagaExtra and ReciboFiniquito mirror the Nomina one
            // and reach the centre through Ficha.
            if (centroId != null)
            {
                filtroCtc1Extra = x => x.Empresa != null &&
                                       x.Empresa.Id == empresaId &&
                                       x.FechaInicio.Month == periodo.Month &&
                                       x.FechaInicio.Year == periodo.Year &&
                                       x.Ficha.DatosIdentificacion.CentroTrabajo.Id == centroId;
            }


            var extras = RepositoryFactory.GetAll<ReciboPagaExtra>().ToList().Where(filtroCtc1Extra).ToList();



            if (extras != null && extras.Count > 0)
                total += CalculoImportesCostesNominaHelper.GetCosteTC1<ReciboPagaExtra>(extras, RepositoryFactory, false);
            #endregion

            #region Recibos finiquito


            Func<ReciboFiniquito, bool> filtroCtc1Recibos = x => x.Empresa != null &&
                                                                 x.Empresa.Id == empresaId &&
                                                                 x.FechaInicio.Month == periodo.Month &&
                                                                 x.FechaInicio.Year == periodo.Year;

            if (centroId != null)
            {
                filtroCtc1Recibos = x => x.Empresa != null &&
                                         x.Empresa.Id == empresaId &&
                                         x.FechaInicio.Month == periodo.Month &&
                                         x.FechaInicio.Year == periodo.Year &&
                                         x.Ficha.DatosIdentificacion.CentroTrabajo.Id == centroId;
            }

            var recibosFiniquito = RepositoryFactory.GetAll<ReciboFiniquito>().ToList().Where(filtroCtc1Recibos).ToList();

            if (recibosFiniquito != null && recibosFiniquito.Count > 0)
                total += CalculoImportesCostesNominaHelper.GetCosteTC1<ReciboFiniquito>(recibosFiniquito, RepositoryFactory, false);



            #endregion

            #region Atrasos


            // Arrears are matched on PeriodoDevengo rather than FechaInicio.
            Func<DatosAtraso, bool> filtroAtraso = x => x.Empresa != null &&
                                                        x.Empresa.Id == empresaId &&
                                                        x.PeriodoDevengo.Month == periodo.Month &&
                                                        x.PeriodoDevengo.Year == periodo.Year;

            // The centre variant reads Centro directly on the DatosAtraso record instead of going
            // through Ficha.
            if (centroId != null)
            {
                filtroAtraso = x => x.Empresa != null &&
                                    x.Empresa.Id == empresaId &&
                                    x.PeriodoDevengo.Month == periodo.Month &&
                                    x.PeriodoDevengo.Year == periodo.Year &&
                                    x.Centro.Id == centroId;
            }

            // SelectMany flattens the Atraso items of every matching DatosAtraso, so the helper
            // receives individual arrears rather than their containers.
            var atrasos = RepositoryFactory.GetAll<DatosAtraso>().ToList().Where(filtroAtraso).SelectMany(y => y.Atrasos).ToList();

            if (atrasos != null && atrasos.Count > 0)
                total += CalculoImportesCostesNominaHelper.GetCosteTC1<Atraso>(atrasos, RepositoryFactory, false);



            // Bonus records are filtered the same way as DatosAtraso, and their own Atraso items
            // are costed separately.
            Func<Bonus, bool> filtroBonus = x => x.Empresa != null &&
                                                 x.Empresa.Id == empresaId &&
                                                 x.PeriodoDevengo.Month == periodo.Month &&
                                                 x.PeriodoDevengo.Year == periodo.Year;

            if (centroId != null)
            {
                filtroBonus = x => x.Empresa != null &&
                                   x.Empresa.Id == empresaId &&
                                   x.PeriodoDevengo.Month == periodo.Month &&
                                   x.PeriodoDevengo.Year == periodo.Year &&
                                   x.Centro.Id == centroId;
            }

            // Reusing atrasos loses nothing, because the DatosAtraso items were already added to
            // total above.
            atrasos = RepositoryFactory.GetAll<Bonus>().ToList().Where(filtroBonus).SelectMany(y => y.Atrasos).ToList();

            if (atrasos != null && atrasos.Count > 0)
                total += CalculoImportesCostesNominaHelper.GetCosteTC1<Atraso>(atrasos, RepositoryFactory, false);
            #endregion

            #region liquidaciones


            Func<DatosLiquidacion, bool> filtroLiquidacion = x => x.Empresa != null &&
                                                                  x.Empresa.Id == empresaId &&
                                                                  x.PeriodoDevengo.Month == periodo.Month &&
                                                                  x.PeriodoDevengo.Year == periodo.Year;

            if (centroId != null)
            {
                filtroLiquidacion = x => x.Empresa != null &&
                                         x.Empresa.Id == empresaId &&
                                         x.PeriodoDevengo.Month == periodo.Month &&
                                         x.PeriodoDevengo.Year == periodo.Year &&
                                         x.Centro.Id == centroId;
            }

            // This set is not turned into a list before filtering. Because the filter is a Func,
            // Where still runs in memory over the enumerated records.
            var liquidaciones = RepositoryFactory.GetAll<DatosLiquidacion>().Where(filtroLiquidacion).SelectMany(y => y.Liquidaciones).ToList();

            if (liquidaciones != null && liquidaciones.Count > 0)
                total += CalculoImportesCostesNominaHelper.GetCosteTC1<Liquidacion>(liquidaciones, RepositoryFactory, false);
            #endregion

            // The result is the plain sum of the six partial costs, and each empty set contributed
            // nothing.
            return total;
        }

    }
}
