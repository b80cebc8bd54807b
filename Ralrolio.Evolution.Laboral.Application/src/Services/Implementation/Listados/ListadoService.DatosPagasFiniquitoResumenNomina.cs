/*
 * Adds the payroll figures of extra-pay receipts (ReciboPagaExtra) and settlement receipts
 * (ReciboFiniquito) into the rows of a ListadoTrabajadoresDetalleNominaDto. Each row sits in
 * ListaCSTrabajador at the position given by casting a ConceptosDetallesNomina value to int. Both
 * methods feed their receipts to CalculoImportesCostesNominaHelper and mostly add the results with
 * +=, so several calls for the same worker build one running total. A few rows are overwritten
 * instead, so the last call decides them. The daily-cost row keeps its own running total and count
 * so that its average stays correct across calls.
 */
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Ralrolio.Core.Domain;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
    using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
    using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
    using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
    using Ralrolio.Evolution.Laboral.Domain.Specifications;

    using AutoMapper;

    using Domain.Entities;
    using Domain.Enums;





    public partial class ListadoService : IListadoService
    {
        /// <summary>
        /// Adds the figures of one batch of extra-pay receipts to the listing. Unlike the
        /// settlement version, it touches neither RetribucionDiaria, BaseContingenciasComunes nor
        /// SegSocialEmpresa. The inicio and fin values only decide whether HorasSituacionIT is
        /// written. The caller must already have placed a row in ListaCSTrabajador at every index
        /// used here, since each one is read and written by position.
        /// </summary>
        private void CalcularDatosPagasResumenNomina(ListadoTrabajadoresDetalleNominaDto listado, List<ReciboPagaExtra> pagas, DateTime inicio, DateTime fin)
        {
            // Each helper call sums over the whole batch and is added to the row's Importe, so an
            // empty batch adds whatever the helper returns for no receipts and leaves earlier
            // totals in place.
            listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.Devengos].Importe += CalculoImportesCostesNominaHelper.GetDevengos(pagas);
            listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.DeduccionIRPF].Importe += CalculoImportesCostesNominaHelper.GetDeduccionesIRPF(pagas);
            listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.DeduccionesOtros].Importe += CalculoImportesCostesNominaHelper.GetDeduccionesOtros(pagas);
            listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.BaseHorasExtras].Importe += CalculoImportesCostesNominaHelper.GetBaseHorasExtra(pagas);
            listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.BaseHorasExtraEstructural].Importe += CalculoImportesCostesNominaHelper.GetBaseHorasExtraEstructurales(pagas);

            // Summed directly from BaseIrpf rather than through the helper; an empty batch adds 0.
            listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.BaseIRPF].Importe += pagas.Select(x => x.BaseIrpf).ToList().Sum();

            // Runs only when fin equals the value EndOfMonth returns for inicio. It then replaces
            // the row rather than adding to it, using the Cantidad of the first concept with a
            // positive Deduccion and one of the listed codes. If no concept matches, the row gets
            // the default value. A later call that also meets the condition overwrites this one.
            if (fin == inicio.EndOfMonth())
                listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.HorasSituacionIT].Importe = pagas.SelectMany(x => x.ConceptosSalariales).Where(x => x.Deduccion > 0
                                                                                                                                                && (x.Codigo == 421.ToString()
                                                                                                                                                    || x.Codigo == 422.ToString()
                                                                                                                                                    || x.Codigo == 423.ToString()
                                                                                                                                                    || x.Codigo == 424.ToString()
                                                                                                                                                    || x.Codigo == 425.ToString()
                                                                                                                                                    || x.Codigo == 426.ToString()
                                                                                                                                                    || x.Codigo == 427.ToString())).Select(x => x.Cantidad).FirstOrDefault();
            // The FLC and bonus helpers return sequences of amounts, one or more per receipt,
            // which are summed here before being added; the IT helper returns a single amount.
            listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.CosteFLCConstruccion].Importe += CalculoImportesCostesNominaHelper.GetCosteFLCConstruccion(pagas).Sum();
            listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.IndemnizacionIT].Importe += CalculoImportesCostesNominaHelper.GetIndemnizacionIT(pagas);
            listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.TotalBonificaciones].Importe += CalculoImportesCostesNominaHelper.GetTotalBonificaciones(pagas).Sum();
            // The TC1 and total-company-cost helpers also take the service's RepositoryFactory, so
            // their result can depend on data read through it as well as on the receipts
            // themselves.
            listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.CosteTC1].Importe += CalculoImportesCostesNominaHelper.GetCosteTC1(pagas, RepositoryFactory, false);
            listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.CosteTotalEmpresa].Importe += CalculoImportesCostesNominaHelper.GetTotalCosteEmpresa(pagas, RepositoryFactory);
            // Cantidad accumulates the number of receipts, just as ImporteTotal accumulates.
            listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.CosteDiario].Cantidad += pagas.Count;
            listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.CosteDiario].ImporteTotal += CalculoImportesCostesNominaHelper.GetCosteDiario(pagas);
            // The daily cost is an average: ImporteTotal and Cantidad both accumulate across calls.
            // For example, 300 already accumulated over 3 receipts plus 200 here over 2 receipts
            // gives 500 / 5 = 100. The guard skips the division when nothing has been counted,
            // leaving Importe unchanged.
            if (listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.CosteDiario].Cantidad > 0)
                listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.CosteDiario].Importe =
                    listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.CosteDiario].ImporteTotal
                    / listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.CosteDiario].Cantidad;
            // Added like most other rows, with no averaging, even though CosteDiario above is
            // averaged.
            listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.CosteHoraDevengada].Importe += CalculoImportesCostesNominaHelper.GetCosteHoraDevengada(pagas);
        }

        /// <summary>
        /// Adds the figures of one batch of settlement receipts to the listing. It follows the
        /// extra-pay version and also fills RetribucionDiaria, BaseContingenciasComunes and
        /// SegSocialEmpresa. It shares the same rows, so calling both methods for one worker merges
        /// extra pays and settlements into one set of totals.
        /// </summary>
        private void CalcularDatosFiniquitoResumenNomina(ListadoTrabajadoresDetalleNominaDto listado, List<ReciboFiniquito> finiquitos, DateTime inicio, DateTime fin)
        {
            listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.Devengos].Importe +=
                CalculoImportesCostesNominaHelper.GetDevengos(finiquitos);

            // Declared outside the loop and refilled for each settlement; it only holds that
            // settlement's matching concepts.
            IList<ConceptoSalarialNomina> conceptosSalariales;
            foreach (var finiquito in finiquitos)
            {
                // Keeps the concepts whose Codigo is "410", "411" or "412", matching the string
                // form of each number.
                conceptosSalariales =
                    finiquito.ConceptosSalariales.Where(
                        x => x.Codigo == 410.ToString() ||
                             x.Codigo == 411.ToString() ||
                             x.Codigo == 412.ToString()).ToList();
                // Adds the Deduccion amounts of those concepts, one settlement at a time. For
                // example, a settlement with matching deductions of 10 and 5 adds 15, and one with
                // no match adds 0.
                listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.RetribucionDiaria].Importe += conceptosSalariales.Sum(x => x.Deduccion);
            }

            listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.DeduccionIRPF].Importe += CalculoImportesCostesNominaHelper.GetDeduccionesIRPF(finiquitos);
            listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.DeduccionesOtros].Importe +=
                CalculoImportesCostesNominaHelper.GetDeduccionesOtros(finiquitos);
            // Assigned, not added. Any value left by an earlier call is replaced by the sum of
            // Base over the code "609" employer contributions of this batch only, which is 0 when
            // none exist.
            listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.BaseContingenciasComunes].Importe =
                finiquitos.SelectMany(x => x.AportacionesEmpresa)
                    .Where(y => y.Codigo == 609.ToString())
                    .Select(x => x.Base).Sum();
            listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.BaseHorasExtras].Importe += CalculoImportesCostesNominaHelper.GetBaseHorasExtra(finiquitos);
            listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.BaseHorasExtraEstructural].Importe += CalculoImportesCostesNominaHelper.GetBaseHorasExtraEstructurales(finiquitos);

            listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.BaseIRPF].Importe += finiquitos.Select(x => x.BaseIrpf).Sum();
            // The same end-of-month rule as for extra pays, but this code list also accepts "429".
            // The row is overwritten with the first matching Cantidad.
            if (fin == inicio.EndOfMonth())
                listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.HorasSituacionIT].Importe =
                    finiquitos.SelectMany(x => x.ConceptosSalariales)
                    .Where(x => x.Deduccion > 0
                        && (x.Codigo == 429.ToString()
                        || x.Codigo == 421.ToString()
                        || x.Codigo == 422.ToString()
                        || x.Codigo == 423.ToString()
                        || x.Codigo == 424.ToString()
                        || x.Codigo == 425.ToString()
                        || x.Codigo == 426.ToString()
                        || x.Codigo == 427.ToString()))
                        .Select(x => x.Cantidad).FirstOrDefault();

            // Not computed for extra pays. The helper returns a sequence, which is summed with the
            // repository available to it.
            listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.SegSocialEmpresa].Importe += CalculoImportesCostesNominaHelper.GetSegSocialEmpresa(finiquitos, RepositoryFactory).Sum();

            listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.CosteFLCConstruccion].Importe += CalculoImportesCostesNominaHelper.GetCosteFLCConstruccion(finiquitos).Sum();
            listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.IndemnizacionIT].Importe += CalculoImportesCostesNominaHelper.GetIndemnizacionIT(finiquitos);
            listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.TotalBonificaciones].Importe += CalculoImportesCostesNominaHelper.GetTotalBonificaciones(finiquitos).Sum();
            listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.CosteTC1].Importe += CalculoImportesCostesNominaHelper.GetCosteTC1(finiquitos, RepositoryFactory, false);
            listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.CosteTotalEmpresa].Importe += CalculoImportesCostesNominaHelper.GetTotalCosteEmpresa(finiquitos, RepositoryFactory);
            // Accumulated like ImporteTotal, so the average below divides the accumulated
            // ImporteTotal by the accumulated count.
            listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.CosteDiario].Cantidad += finiquitos.Count;
            listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.CosteDiario].ImporteTotal += CalculoImportesCostesNominaHelper.GetCosteDiario(finiquitos);
            // While nothing has been counted, Cantidad is zero and the average is not
            // recalculated, which avoids dividing by zero.
            if (listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.CosteDiario].Cantidad > 0)
                listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.CosteDiario].Importe =
                    listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.CosteDiario].ImporteTotal
                    / listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.CosteDiario].Cantidad;
            // Like the other accumulated rows, this is a plain sum across calls, while CosteDiario
            // above is recalculated as an average.
            listado.ListaCSTrabajador[(int)ConceptosDetallesNomina.CosteHoraDevengada].Importe += CalculoImportesCostesNominaHelper.GetCosteHoraDevengada(finiquitos);
        }
    }
}
