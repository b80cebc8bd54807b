/*
 * Totals the cash amounts paid (Importe) under concept codes 421 to 427 across the receipts
 * attached to one payslip. Calcular starts from the payslip's own concepts, then adds the matches
 * on its severance slip and on each extra-pay slip, giving a single figure for all of them. The
 * same seven-code filter is written out separately for each source, so changing the code range
 * means editing it in three places. No state is kept between calls. The first test in each filter
 * runs int.Parse on the concept's code, so a non-numeric code on any receipt examined throws
 * FormatException instead of being skipped.
 */
using System;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos.CalculadoresAcumuladoIRPF 
{
    /// <summary>
    /// Same codes and sources as PagasExtraRetencionesDinerarias, but it sums Importe, the amount
    /// paid, instead of Deduccion.
    /// </summary>
    public class PagasExtraPercepcionesDinerarias : BaseCalculoAcumuladoIRPFValor
    {
        /// <summary>
        /// Takes no arguments and stores nothing. Unlike the key 05 calculator, it needs no concept
        /// list or repository, so the result depends only on the payslip passed to Calcular.
        /// </summary>
        public PagasExtraPercepcionesDinerarias(){ }

        #region Métodos
        /// <summary> 
        ///   Calcula el valor del Acumulado para las percepciones dinerarias.
        /// </summary>
        public override decimal? Calcular(Nomina nomina, decimal? porcentajeIRPF = null)
        {
            // The payslip, its severance slip (only when HasFiniquito is set and the slip exists)
            // and every extra-pay slip are added in that order.
            decimal? totalPercepcionesDinerarias = null;
            // Sumamos el total de percepciones dinerarias
            totalPercepcionesDinerarias = nomina.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == 421
                                                                                || int.Parse(c.Codigo) == 422
                                                                                || int.Parse(c.Codigo) == 423
                                                                                || int.Parse(c.Codigo) == 424
                                                                                || int.Parse(c.Codigo) == 425
                                                                                || int.Parse(c.Codigo) == 426
                                                                                || int.Parse(c.Codigo) == 427).Count() > 0 ? nomina.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == 421
                                                                                || int.Parse(c.Codigo) == 422
                                                                                || int.Parse(c.Codigo) == 423
                                                                                || int.Parse(c.Codigo) == 424
                                                                                || int.Parse(c.Codigo) == 425
                                                                                || int.Parse(c.Codigo) == 426
                                                                                || int.Parse(c.Codigo) == 427).Sum(x => x.Importe) : decimal.Zero;
            // Si la ficha tiene finiquito
            if (nomina.HasFiniquito && nomina.ReciboFiniquito != null)
            {
                // traemos el total de percepcion dinerarias de el recibo del finiquito
                totalPercepcionesDinerarias += nomina.ReciboFiniquito.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == 421
                                                                                                    || int.Parse(c.Codigo) == 422
                                                                                                    || int.Parse(c.Codigo) == 423
                                                                                                    || int.Parse(c.Codigo) == 424
                                                                                                    || int.Parse(c.Codigo) == 425
                                                                                                    || int.Parse(c.Codigo) == 426
                                                                                                    || int.Parse(c.Codigo) == 427).Count() > 0 ? nomina.ReciboFiniquito.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == 421
                                                                                                    || int.Parse(c.Codigo) == 422
                                                                                                    || int.Parse(c.Codigo) == 423
                                                                                                    || int.Parse(c.Codigo) == 424
                                                                                                    || int.Parse(c.Codigo) == 425
                                                                                                    || int.Parse(c.Codigo) == 426
                                                                                                    || int.Parse(c.Codigo) == 427).Sum(x => x.Importe) : decimal.Zero;
            }
            // Si tenemos pagas extras, traemos sus percepciones dinerarias
            if (nomina.RecibosPagaExtra != null && nomina.RecibosPagaExtra.Count > 0)
            {
                // The total is a running sum, so a concept that appears on both the payslip and an
                // extra-pay slip is counted twice.
                foreach (var p in nomina.RecibosPagaExtra)
                {
                    // Within each extra-pay slip, the filter keeps concepts whose parsed code is
                    // one of 421 to 427 and sums their Importe. The += binds after the
                    // conditional, so the whole ternary is the amount added. For example, a slip
                    // holding 421 with Importe 300, 425 with 200 and 430 with 90 adds 500, while a
                    // slip with none of those codes adds decimal.Zero. The running total is
                    // already non-null before this loop, and each amount added is non-null, so the
                    // nullable addition never turns it into null here.
                    totalPercepcionesDinerarias += p.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == 421
                                                                                    || int.Parse(c.Codigo) == 422
                                                                                    || int.Parse(c.Codigo) == 423
                                                                                    || int.Parse(c.Codigo) == 424
                                                                                    || int.Parse(c.Codigo) == 425
                                                                                    || int.Parse(c.Codigo) == 426
                                                                                    || int.Parse(c.Codigo) == 427).Count() > 0 ? p.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == 421
                                                                                    || int.Parse(c.Codigo) == 422
                                                                                    || int.Parse(c.Codigo) == 423
                                                                                    || int.Parse(c.Codigo) == 424
                                                                                    || int.Parse(c.Codigo) == 425
                                                                                    || int.Parse(c.Codigo) == 426
                                                                                    || int.Parse(c.Codigo) == 427).Sum(x => x.Importe) : decimal.Zero;
                }
            }
            // Zero becomes null and the rest is rounded with Redondear, matching the withholdings
            // calculator so that both keys behave alike.
            return (totalPercepcionesDinerarias != null && totalPercepcionesDinerarias != decimal.Zero ? totalPercepcionesDinerarias.Value.Redondear() : (decimal?)null);
        }
        #endregion
    }
}
