/*
 * Adds the amounts from a worker's back-pay receipts into the fixed-position summary rows of a
 * payslip detail listing, and sets a day-count row from extra-pay receipts. Most rows use +=, so
 * calling this again for the same listing keeps adding to the totals. A few rows are overwritten
 * instead. Some totals are computed inline by filtering salary concepts by code, and the rest come
 * from CalculoImportesCostesNominaHelper, some of whose calls also take the service's
 * RepositoryFactory.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Adds back-pay payslip amounts into the worker's summary rows, which are addressed by
        /// fixed index; ListaCSTrabajador must already hold at least 31 entries or this throws.
        /// Rows 17 and 25 are overwritten rather than accumulated.
        /// </summary>
        private void CalcularDatosAtrasosResumenNomina(ListadoTrabajadoresDetalleNominaDto listado, List<Atraso> atrasos, DateTime inicio, DateTime fin, IList<DatosAtraso> datosAtraso = null)
        {

            listado.ListaCSTrabajador[0].Importe += CalculoImportesCostesNominaHelper.GetDevengos(atrasos);

            foreach (Atraso recibo in atrasos)
            {
                // Codes are compared as strings, so a concept only matches when its code text
                // equals "400", "401" and so on exactly. For each receipt, the deductions of the
                // matched concepts are summed into row 3. For example, deductions of 10 and 5 on
                // one receipt and 7 on another add 22.
                IList<ConceptoSalarialNomina> lista = recibo.ConceptosSalariales.Where(x => x.Codigo == 400.ToString() ||
                                                                                               x.Codigo == 401.ToString() ||
                                                                                               x.Codigo == 403.ToString() ||
                                                                                               x.Codigo == 404.ToString() ||
                                                                                               x.Codigo == 409.ToString() ||
                                                                                               x.Codigo == 402.ToString()).ToList();
                listado.ListaCSTrabajador[3].Importe += lista.Sum(x => x.Deduccion);
            }


            listado.ListaCSTrabajador[5].Importe += CalculoImportesCostesNominaHelper.GetDeduccionesIRPF(atrasos);
            listado.ListaCSTrabajador[6].Importe += CalculoImportesCostesNominaHelper.GetDeduccionesOtros(atrasos);

            // Row 7 takes only positive deductions with code 47 or 48, so zero or negative
            // deductions on those codes are ignored.
            listado.ListaCSTrabajador[7].Importe += atrasos
                .SelectMany(x => x.ConceptosSalariales)
                .Where(x => x.Deduccion > 0 && (x.Codigo == 47.ToString() || x.Codigo == 48.ToString()))
                .Select(x => x.Deduccion)
                .Sum();


            // Rows 9 and 10 sum Importe for codes 400 and 401 with no sign filter, so a negative
            // Importe lowers the row.
            listado.ListaCSTrabajador[9].Importe += atrasos
                .Select(x => x.ConceptosSalariales.Where(y => y.Codigo == 400.ToString()))
                .SelectMany(x => x)
                .Select(x => x.Importe)
                .ToList()
                .Sum();

            listado.ListaCSTrabajador[10].Importe += atrasos
                .Select(x => x.ConceptosSalariales.Where(y => y.Codigo == 401.ToString()))
                .SelectMany(x => x)
                .Select(x => x.Importe)
                .ToList()
                .Sum();


            listado.ListaCSTrabajador[13].Importe += CalculoImportesCostesNominaHelper.GetBaseHorasExtra(atrasos);

            listado.ListaCSTrabajador[14].Importe += CalculoImportesCostesNominaHelper.GetBaseHorasExtraEstructurales(atrasos);

            // The code set here is every code from 420 through 429. Only concepts with a positive
            // Importe count toward row 16.
            listado.ListaCSTrabajador[16].Importe += atrasos
                .Select(a => a.ConceptosSalariales.Where(x => x.Importe > 0 &&
                                                              (x.Codigo == 420.ToString() ||
                                                              x.Codigo == 428.ToString() ||
                                                              x.Codigo == 421.ToString() ||
                                                              x.Codigo == 422.ToString() ||
                                                              x.Codigo == 423.ToString() ||
                                                              x.Codigo == 424.ToString() ||
                                                              x.Codigo == 425.ToString() ||
                                                              x.Codigo == 426.ToString() ||
                                                              x.Codigo == 427.ToString() ||
                                                              x.Codigo == 429.ToString())
                                                              )
                                )
                .ToList()
                .SelectMany(x => x)
                .Select(x => x.Importe)
                .ToList()
                .Sum();

            // Uses the same 420–429 codes as row 16, but filters on a positive Deduccion and
            // collects the distinct Cantidad values instead of amounts.
            IList<decimal> listaDietas = atrasos
                .Select(a => a.ConceptosSalariales.Where(x => x.Deduccion > 0 &&
                                                              (x.Codigo == 420.ToString() ||
                                                              x.Codigo == 428.ToString() ||
                                                              x.Codigo == 421.ToString() ||
                                                              x.Codigo == 422.ToString() ||
                                                              x.Codigo == 423.ToString() ||
                                                              x.Codigo == 424.ToString() ||
                                                              x.Codigo == 425.ToString() ||
                                                              x.Codigo == 426.ToString() ||
                                                              x.Codigo == 427.ToString() ||
                                                              x.Codigo == 429.ToString())))
                .ToList()
                .SelectMany(x => x)
                .Select(x => x.Cantidad)
                .Distinct()
                .ToList();

            // Row 17 is overwritten, not accumulated. It gets the quantity only when every
            // matching concept shares one value. For example, quantities 30, 30 and 30 give 30,
            // while 30 and 45 give 0, and so does no match at all.
            if (listaDietas != null && listaDietas.Count == 1)
            {
                listado.ListaCSTrabajador[17].Importe = listaDietas.FirstOrDefault();
            }
            else
            {
                listado.ListaCSTrabajador[17].Importe = 0;
            }



            // These helpers return sequences of amounts that are summed here, while the
            // neighbouring helpers return a single total.
            listado.ListaCSTrabajador[20].Importe += CalculoImportesCostesNominaHelper.GetSegSocialEmpresa(atrasos, RepositoryFactory).Sum();

            listado.ListaCSTrabajador[22].Importe += CalculoImportesCostesNominaHelper.GetCosteFLCConstruccion(atrasos).Sum();

            listado.ListaCSTrabajador[23].Importe += CalculoImportesCostesNominaHelper.GetIndemnizacionIT(atrasos);

            listado.ListaCSTrabajador[24].Importe += CalculoImportesCostesNominaHelper.GetTotalBonificaciones(atrasos).Sum();

            listado.ListaCSTrabajador[25].Importe = listado.ListaCSTrabajador[25].Importe;

            // When datosAtraso is given, the surcharge from GetRecargo is added to row 27 and also
            // to row 26 on top of the TC1 cost. Without it, neither row gets a surcharge.
            listado.ListaCSTrabajador[26].Importe += CalculoImportesCostesNominaHelper.GetCosteTC1(atrasos, RepositoryFactory, false);
            if (datosAtraso != null)
            {
                listado.ListaCSTrabajador[27].Importe += CalculoImportesCostesNominaHelper.GetRecargo(atrasos, datosAtraso, RepositoryFactory);
                listado.ListaCSTrabajador[26].Importe += CalculoImportesCostesNominaHelper.GetRecargo(atrasos, datosAtraso, RepositoryFactory);
            }
            listado.ListaCSTrabajador[28].Importe += CalculoImportesCostesNominaHelper.GetTotalCosteEmpresa(atrasos, RepositoryFactory);

            // Cantidad and ImporteTotal both accumulate across calls, so the average divides the
            // running total by the running payslip count.
            listado.ListaCSTrabajador[29].Cantidad += atrasos.Count;
            // For example, a first call with 2 receipts and a daily cost of 100 sets row 29 to 50.
            // A second call with 3 receipts and 50 more gives 150 / 5 = 30.
            listado.ListaCSTrabajador[29].ImporteTotal = listado.ListaCSTrabajador[29].ImporteTotal + CalculoImportesCostesNominaHelper.GetCosteDiario(atrasos);
            // This guard skips the division when no receipts have been counted yet. In that case
            // Importe keeps its earlier value.
            if (listado.ListaCSTrabajador[29].Cantidad > 0)
                listado.ListaCSTrabajador[29].Importe = (listado.ListaCSTrabajador[29].ImporteTotal / listado.ListaCSTrabajador[29].Cantidad);

            listado.ListaCSTrabajador[30].Importe += CalculoImportesCostesNominaHelper.GetCosteHoraDevengada(atrasos);
        }

        /// <summary>
        /// Sets row 32 from the given extra-pay receipts. It assigns rather than adds, so a later
        /// call replaces the value from an earlier one.
        /// </summary>
        private void CalcularDiasHorasPagasResumenNomina(ListadoTrabajadoresDetalleNominaDto listado, IList<ReciboPagaExtra> pagas, DateTime inicio, DateTime fin)
        {
            // Keeps only the worker-record variations that cover the whole range: they start on or
            // before inicio and end on or after fin. A variation whose end date equals
            // DateTimeExtensions.StartDotNetDate also passes.
            var variaciones = pagas.Select(x => x.Ficha).SelectMany(x => x.Variaciones).
                Where(x => x.FechaInicio <= inicio && (x.FechaFin == DateTimeExtensions.StartDotNetDate || x.FechaFin >= fin)).ToList();

            var variacionesDiaHora = variaciones.OfType<VariacionDiaYHora>().ToList();

            // Sums the day count of each receipt, with a missing value counting as 0. For example,
            // receipts with 30, null and 15 days give 45.
            listado.ListaCSTrabajador[32].Importe = pagas.Select(x => x.NumeroDias != null ? x.NumeroDias.Value : 0).Sum();


        }
    }
}
