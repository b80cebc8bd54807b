/*
 * Sorts mixed variation lists with a single comparer. Two IT periods compare by FechaBaja, and two
 * day-and-hour variations compare by their earliest day. A mixed IT and day pair compares the IT
 * period's evaluated baja start with the first day, except that ERE days go ahead of an IT period
 * that reaches past their end or starts on or after their first day. Both kinds go before salary
 * concept variations. The calculation given at construction is used only for that baja evaluation.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones
{
    /// <summary>
    /// Orders variations: IT periods and day variations by their start dates, both ahead of salary
    /// concept variations. Types not listed compare as equal.
    /// </summary>
    public class CustomSortVariacionBase : IComparer<VariacionBase>
    {
        /// <summary>
        /// Kept only to pass to EvaluarInicioDeLaBaja in the two mixed IT and day branches; the
        /// constructor does not check it for null.
        /// </summary>
        private CalculoNominaBase CalculoNominaBase { get; set; }

        public CustomSortVariacionBase(CalculoNominaBase calculo)
        {
            this.CalculoNominaBase = calculo;
        }

        public int Compare(VariacionBase x, VariacionBase y)
        {
            if((x is VariacionPeriodoIT) && (y is VariacionPeriodoIT))
            {
                var xValue = x as VariacionPeriodoIT;
                var yValue = y as VariacionPeriodoIT;

                // Equal baja dates return 0, so their relative order is left to the sort that uses
                // this comparer.
                return xValue.FechaBaja.CompareTo(yValue.FechaBaja);
            }
            else if ((x is VariacionDiaYHora) && (y is VariacionDiaYHora))
            {
                var xValue = x as VariacionDiaYHora;
                var yValue = y as VariacionDiaYHora;

                // Both variations need at least one day before their dates are compared; the
                // branches below handle a null or empty Dias.
                if(xValue.Dias != null && xValue.Dias.Count > 0 && yValue.Dias != null && yValue.Dias.Count > 0)
                {
                    // Uses the earliest day regardless of how Dias is stored.
                    var xFecha = xValue.Dias.OrderBy(d => d.Fecha).ToList().FirstOrDefault().Fecha;
                    var yFecha = yValue.Dias.OrderBy(d => d.Fecha).ToList().FirstOrDefault().Fecha;
                    return xFecha.CompareTo(yFecha);
                }
                else if (xValue.Dias != null && xValue.Dias.Count > 0 && (yValue.Dias == null || yValue.Dias.Count == 0))
                {
                    // A variation with days goes ahead of one with none.
                    return -1;
                }
                else if ((xValue.Dias == null || xValue.Dias.Count == 0) && yValue.Dias != null && yValue.Dias.Count > 0) {
                    return 1;
                }                
                {
                    // This bare block runs when neither variation has days, so the two compare as
                    // equal.
                    return 0;
                }
            }
            else if((x is VariacionPeriodoIT) && (y is VariacionDiaYHora))
            {
                var xValue = x as VariacionPeriodoIT;
                var yValue = y as VariacionDiaYHora;

                if(yValue.Dias != null && yValue.Dias.Count > 0)
                {
                    // First and last dates after sorting give the span of the ERE or other day
                    // variation.
                    var yInicioDia = yValue.Dias.OrderBy(d => d.Fecha).ToList().FirstOrDefault().Fecha;
                    var yFinDia = yValue.Dias.OrderBy(d => d.Fecha).ToList().LastOrDefault().Fecha;
                    // An open IT period with no end date is taken to run to the end of the month
                    // of the first day.
                    var xFecha = xValue.FechaAlta.HasValue ? xValue.FechaAlta.Value : yInicioDia.EndOfMonth();

                    // Puts the IT period after an ERE that it covers through its end or that
                    // starts no later than the baja.
                    if(yValue.Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo && xFecha.StartOfDay() >= yFinDia.StartOfDay())
                    {
                        return 1;
                    }

                    // Example: ERE days 10 to 15 with the IT alta on the 20th return 1 at the
                    // first check. With the alta on the 12th but the baja starting on the 10th,
                    // this second check returns 1. A baja on the 5th with the alta on the 8th
                    // passes both checks and sorts ahead.
                    var xBaja = xValue.EvaluarInicioDeLaBaja(CalculoNominaBase);

                    if (yValue.Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo && xBaja.StartOfDay() >= yInicioDia.StartOfDay())
                    {
                        return 1;
                    }
                    
                    // For day types other than ERE, only the baja start against the first day
                    // decides the order.
                    return xBaja.CompareTo(yInicioDia);
                }
                else
                {
                    // With no days, the IT period goes first.
                    return -1;
                }                
            }
            else if ((x is VariacionDiaYHora) && (y is VariacionPeriodoIT))
            {
                var xValue = x as VariacionDiaYHora;
                var yValue = y as VariacionPeriodoIT;

                if (xValue.Dias != null && xValue.Dias.Count > 0)
                {
                    var xInicioDia = xValue.Dias.OrderBy(d => d.Fecha).ToList().FirstOrDefault().Fecha;
                    var xFinDia = xValue.Dias.OrderBy(d => d.Fecha).ToList().LastOrDefault().Fecha;
                    // Mirror of the case above, with the signs reversed.
                    var yFecha = yValue.FechaAlta.HasValue ? yValue.FechaAlta.Value : xInicioDia.EndOfMonth();

                    if (xValue.Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo && yFecha.StartOfDay() >= xFinDia.StartOfDay())
                    {
                        return -1;
                    }

                    var yBaja = yValue.EvaluarInicioDeLaBaja(CalculoNominaBase);

                    if (xValue.Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo && yBaja.StartOfDay() >= xInicioDia.StartOfDay())
                    {
                        return -1;
                    }
                    
                    return xInicioDia.CompareTo(yBaja);
                }
                else
                {
                    // With no days, the IT period goes first.
                    return 1;
                }
            }
            else if((x is VariacionDiaYHora || x is VariacionPeriodoIT) && y is VariacionConceptoSalarialTrabajador)
            {
                // Salary concept variations always go last against IT and day variations, but two
                // salary concepts, or any other pairing, fall through to 0.
                return -1;
            }
            else if (x is VariacionConceptoSalarialTrabajador && (y is VariacionDiaYHora || y is VariacionPeriodoIT))
            {
                return 1;
            }

            return 0;
        }
    }
}
