/*
 * Works out the base and the amount of the second solidarity-contribution bracket from the
 * concepts on pay documents held by the base calculator: payrolls, settlement receipts, arrears
 * and liquidations. Concept codes are strings, so each is matched against the integer text of a
 * ConceptosNominaEnum value. CalcularBase sums the bases of matching concepts. CalcularImporte
 * adds the worker deduction and the employer contributions through GetCuota. The two methods
 * choose among the source collections differently, so when several are non-empty they can read
 * different documents.
 */
using System;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    public class CotizacionSolidaridadSegundoTramoCalculator : ImporteDesglosadoCalculator
    {
        /// <summary>
        /// Hands the three collections to the base calculator and passes null for its remaining
        /// three arguments.
        /// </summary>
        public CotizacionSolidaridadSegundoTramoCalculator(IRepositoryFactory repositoryFactory, IQueryable<Nomina> nominas, IQueryable<Atraso> atrasos, IQueryable<ReciboFiniquito> finiquitos)
            : base(repositoryFactory, nominas, atrasos, finiquitos, null, null, null)
        {
        }

        /// <summary>
        /// BASE =  BLOQUE 4 - BLOQUE 5 SEGÚN EL CÓDIGO[433] DE LOS CONCEPTOS DE LA NÓMINA O DEL ATRASO
        /// </summary>
        /// <returns></returns>
        public override decimal CalcularBase()
        {
            decimal res = 0;

            // Each non-empty source replaces res instead of adding to it, so the last non-empty
            // one in the order payrolls, settlements, arrears, liquidations sets the result; if
            // all are null or empty the base is 0.
            if (Nominas != null && Nominas.Count() > 0)
                res = GetBase<Nomina>(Nominas);

            if (Finiquitos != null && Finiquitos.Count() > 0)
                res = GetBase<ReciboFiniquito>(Finiquitos);

            if (Atrasos != null && Atrasos.Count() > 0)
                res = GetBase<Atraso>(Atrasos);

            if (Liquidaciones != null && Liquidaciones.Count() > 0)
                res = GetBase<Liquidacion>(Liquidaciones);

            return res;
        }

        private decimal GetBase<TSueldo>(IQueryable<TSueldo> sueldos) where TSueldo : Sueldo
        {
            decimal res = 0;
            if (sueldos != null)
            {
                foreach (var sueldo in sueldos)
                {
                    // Both the ordinary bracket deduction code and its unused-holidays variant are
                    // selected.
                    var data = ((Sueldo)sueldo).Conceptos.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionTrabajadorCAST2).ToString()) || c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasCAST2).ToString()));

                    if (data != null && data.Count() > 0)
                    {
                        // Salary concepts contribute their Importe and employer-contribution
                        // concepts their Base; two payrolls whose matching salary concept has
                        // Importe 1500 each give 3000.
                        res += data.OfType<ConceptoSalarialNomina>().ToList().Select(c => c.Importe).Sum() + data.OfType<ConceptoAportacionEmpresa>().ToList().Select(c => c.Base).Sum();
                    }
                    
                }
            }

            return res;
        }

        /// <summary>
        /// IMPORTE = Total de (Cuota de empresa + Cuota del trabajador)
        /// </summary>
        /// <returns></returns>
        public override decimal CalcularImporte()
        {
            decimal res = 0;
            // Unlike CalcularBase, the first non-empty source wins and returns at once, in the
            // order payrolls, settlements, arrears, liquidations.
            if (Nominas != null && Nominas.Count() > 0)
            {
                foreach (var nomina in Nominas)
                {
                    res += GetCuota<Nomina>(nomina);
                }
                return res;
            }

            if (Finiquitos != null && Finiquitos.Count() > 0)
            {
                // Finiquitos only decides that this branch runs; the loop walks
                // NominasDeFiniquitos and skips entries without a settlement receipt.
                foreach (var reciboFiniquito in NominasDeFiniquitos)
                {
                    if (reciboFiniquito.HasReciboFiniquito)
                        res += GetCuota<ReciboFiniquito>(reciboFiniquito.ReciboFiniquito);
                }
                return res;
            }

            if (Atrasos != null && Atrasos.Count() > 0)
            {
                foreach (var atraso in Atrasos)
                {
                    res += GetCuota<Atraso>(atraso);
                }
                return res;
            }
            
            if (Liquidaciones != null && Liquidaciones.Count() > 0)
            {
                foreach (var liquidacion in Liquidaciones)
                {
                    res += GetCuota<Liquidacion>(liquidacion);
                }
                return res;
            }
            return decimal.Zero;

        }

        private decimal GetCuota<TSueldo>(TSueldo sueldo) where TSueldo : Sueldo
        {
            decimal res = 0;

            if (sueldo != null)
            {
                // Each lookup keeps only its first match, so later concepts with the same codes
                // are ignored, and a missing concept counts as zero.
                var conceptoSalarialTrabajador = ((Sueldo)sueldo).Conceptos.OfType<ConceptoSalarialNomina>().Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionTrabajadorCAST2).ToString()) || x.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasCAST2).ToString())).FirstOrDefault();
                var conceptoAportacionEmpresa1 = ((Sueldo)sueldo).Conceptos.OfType<ConceptoAportacionEmpresa>().Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionEmpresaCAST2).ToString()) || x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasCAST2).ToString())).FirstOrDefault();
                // This lookup takes an employer-contribution concept that carries the worker
                // deduction code, separate from the employer concept found above.
                var conceptoAportacionEmpresa2 = ((Sueldo)sueldo).Conceptos.OfType<ConceptoAportacionEmpresa>().Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionTrabajadorCAST2).ToString())).FirstOrDefault();
                
                //Cuota total= cuota trabajador + cuota empresa
                res = (conceptoSalarialTrabajador != null ? conceptoSalarialTrabajador.Deduccion : decimal.Zero) + (conceptoAportacionEmpresa1 != null ? conceptoAportacionEmpresa1.Aportacion : decimal.Zero) + (conceptoAportacionEmpresa2 != null ? conceptoAportacionEmpresa2.Aportacion : decimal.Zero);
            }

            // A null document gives 0; a worker Deduccion of 10, a first employer Aportacion of 50
            // and no third match give 60.
            return res;
        }
    }
}
