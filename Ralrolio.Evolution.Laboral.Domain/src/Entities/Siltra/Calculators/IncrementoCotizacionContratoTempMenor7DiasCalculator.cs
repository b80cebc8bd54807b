/*
 * Derives figures from bonus code 658 over payslips, severance receipts and back-pay records.
 * CalcularBase walks each record that has such a bonus and adds the company BCC contribution less
 * that bonus's amount. CalcularImporte sums the 658 bonus amounts across the three sources, with
 * the payslip part depending on the filing type. Both methods read the collections the base class
 * holds.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using System;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    /// <summary>
    /// Settlements play no part here. The constructor passes null for them and for the base's fifth
    /// source.
    /// </summary>
    public class IncrementoCotizacionContratoTempMenor7DiasCalculator:ImporteDesglosadoCalculator
    {
        /// <summary>
        /// The filing type is kept for CalcularImporte, where E4 changes the payslip sum.
        /// </summary>
        public IncrementoCotizacionContratoTempMenor7DiasCalculator(IRepositoryFactory repositoryFactory,
                                                                    IQueryable<Nomina> nominas,
                                                                    IQueryable<Atraso> atrasos,
                                                                    IQueryable<ReciboFiniquito> finiquitos,
                                                                    TipoDCLRLCEnum? tipoDCL) : base(repositoryFactory, nominas, atrasos, finiquitos, null, null, tipoDCL) { }

        /// <summary>
        /// For each record, only the first bonus with code 658 is used. Records without one add
        /// nothing.
        /// </summary>
        public override decimal CalcularBase()
        {
            decimal result = new decimal();

            if (Nominas != null && Nominas.Count() > 0)
            {
                foreach(var nomina in Nominas)
                {
                    var bonificacion = nomina.Bonificaciones.Where(c => c.Codigo == 658).FirstOrDefault();
                    if(bonificacion != null)
                    {
                        var aportacionempresa = nomina.AportacionesEmpresa.Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionBCCEmpresa).ToString())).FirstOrDefault(); ;
                        // With a BCC Aportacion of 40 and a bonus Importe of 15, the record adds
                        // 25.
                        result += aportacionempresa.Aportacion - bonificacion.Importe;
                    }
                }
                
            }

            if (Finiquitos != null && Finiquitos.Count() > 0)
            {
                foreach (var finiquito in Finiquitos)
                {
                    var bonificacion = finiquito.Bonificaciones.Where(c => c.Codigo == 658).FirstOrDefault();
                    if (bonificacion != null)
                    {
                        // Severance receipts are matched on the unused-holiday BCC concept, while
                        // payslips and back pay use the regular BCC concept.
                        var aportacionempresa = finiquito.AportacionesEmpresa.Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionBCCEmpresaVacacionesNoDisfrutadas).ToString())).FirstOrDefault(); ;
                        result += aportacionempresa.Aportacion - bonificacion.Importe;
                    }
                }
            }
            if (Atrasos != null && Atrasos.Count() > 0)
            {
                foreach (var atraso in Atrasos)
                {
                    var bonificacion = atraso.Bonificaciones.Where(c => c.Codigo == 658).FirstOrDefault();
                    if (bonificacion != null)
                    {
                        var aportacionempresa = atraso.AportacionesEmpresa.Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionBCCEmpresa).ToString())).FirstOrDefault(); ;
                        // Back pay follows the same rule as payslips, so one record per window can
                        // add to the base from both sources.
                        result += aportacionempresa.Aportacion - bonificacion.Importe;
                    }
                }
            }


            return result;
        }

        /// <summary>
        /// The amount is the sum of bonus 658 amounts. Each later source adds to the earlier total.
        /// </summary>
        public override decimal CalcularImporte()
        {
            decimal result = new decimal();
            if (Nominas != null && Nominas.Count() > 0)
            {
                // All 658 bonuses across every payslip are collected, including more than one per
                // payslip.
                var bonificaciones = Nominas.SelectMany(n => n.Bonificaciones.Where(c => c.Codigo == 658));
                if (bonificaciones != null && bonificaciones.Count() > 0)
                {
                    result = bonificaciones.Sum(c => c.Importe);
                }
                // When no filing type is given, the payslip sum stands as is.
                if (TipoDCL != null)
                {
                    // With filing type E4, the payslip part is zeroed, although severance or back
                    // pay sums found afterwards are still added.
                    if (TipoDCL == TipoDCLRLCEnum.E4)
                    {
                        result = 0;
                    }
                }
            }
            // With payslip bonuses of 10 and 5 and one severance bonus of 3, the total is 18, or 3
            // under E4.
            if (Finiquitos != null && Finiquitos.Count() > 0)
            {
                var bonificacionesfiniquitos = Finiquitos.SelectMany(n => n.Bonificaciones.Where(c => c.Codigo == 658));
                if (bonificacionesfiniquitos != null && bonificacionesfiniquitos.Count() > 0)
                {
                    result += bonificacionesfiniquitos.Sum(c => c.Importe);
                }
            }
            if (Atrasos != null && Atrasos.Count() > 0)
            {
                // Back-pay bonuses are added whatever the filing type.
                var bonificacionesatrasos = Atrasos.SelectMany(n => n.Bonificaciones.Where(c => c.Codigo == 658));
                if (bonificacionesatrasos != null && bonificacionesatrasos.Count() > 0)
                {
                    result += bonificacionesatrasos.Sum(c => c.Importe);
                }
            }

            return result;
        }
    }
}
