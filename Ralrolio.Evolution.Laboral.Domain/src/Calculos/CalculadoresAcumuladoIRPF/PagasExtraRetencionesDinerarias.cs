/*
 * Accumulates money withholdings for IRPF by summing the Deduccion of every concept coded 421 to
 * 427 across three sources: the payroll's main receipt, its settlement receipt when one exists,
 * and each extra-pay receipt. The sources are added in that order into one running total, and the
 * porcentajeIRPF argument is not read. Codes are read with int.Parse, so any concept whose Codigo
 * is not an integer string makes the calculation throw. A total of zero is reported as null, and a
 * non-zero total passes through Redondear before it is returned.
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
    /// Declares no fields of its own and needs no collaborators, so the result depends only on the
    /// Nomina passed to Calcular.
    /// </summary>
    public class PagasExtraRetencionesDinerarias : BaseCalculoAcumuladoIRPFValor
    {
        public PagasExtraRetencionesDinerarias(){ }

        #region Métodos

        /// <summary> 
        ///   Calcula el valor del Acumulado para las retenciones dinerarias.
        /// </summary>
        public override decimal? Calcular(Nomina nomina, decimal? porcentajeIRPF = null)
        {
            // The main receipt sets the starting value, so after this assignment the total is
            // never null and the later += steps always add to a number. The Count() > 0 test only
            // chooses between the sum and zero. Example: a receipt with concept 421 deducting
            // 10.00 and concept 500 deducting 3.00 starts the total at 10.00, since 500 falls
            // outside 421–427.
            decimal? totalRetencionesDinerarias = null;
            // Sumamos el total de retenciones dinerarias. Concepto salarial 42X que se encuentre en el recibo salarial.
            totalRetencionesDinerarias = nomina.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == 421 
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
                                                                                || int.Parse(c.Codigo) == 427).Sum(x => x.Deduccion) : decimal.Zero;
            // Si la ficha tiene finiquito
            if (nomina.HasFiniquito && nomina.ReciboFiniquito != null)
            {
                // traemos el total de retenciones dinerarias de el recibo del finiquito
                totalRetencionesDinerarias += nomina.ReciboFiniquito.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == 421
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
                                                                                                    || int.Parse(c.Codigo) == 427).Sum(x => x.Deduccion) : decimal.Zero;
            }
            // Si tenemos pagas extras, traemos sus retenciones dinerarias
            if (nomina.RecibosPagaExtra != null && nomina.RecibosPagaExtra.Count > 0)
            {
                // Each extra-pay receipt adds its own 421–427 deductions; a null or empty
                // RecibosPagaExtra list leaves the total unchanged.
                foreach (var p in nomina.RecibosPagaExtra)
                {
                    // Continuing the example, a settlement receipt with 423 deducting 5.00 and one
                    // extra-pay receipt with 425 deducting 2.50 bring the total to 17.50.
                    totalRetencionesDinerarias += p.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == 421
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
                                                                                    || int.Parse(c.Codigo) == 427).Sum(x => x.Deduccion) : decimal.Zero;
                }
            }
            // Zero maps to null, so a payroll with none of these concepts on any receipt yields no
            // accumulated value rather than 0; the 17.50 of the example is passed to Redondear and
            // returned.
            return (totalRetencionesDinerarias != null && totalRetencionesDinerarias != decimal.Zero ? totalRetencionesDinerarias.Value.Redondear() : (decimal?)null);
        }

        #endregion
    }
}
