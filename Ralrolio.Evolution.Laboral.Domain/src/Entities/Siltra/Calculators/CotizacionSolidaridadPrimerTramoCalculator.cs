/*
 * Computes the base and the contribution amount for a Siltra line from the payroll documents held
 * by the inherited calculator: nóminas, finiquitos, atrasos and liquidaciones. Both methods select
 * concepts coded DeduccionTrabajadorCAST1 or its vacaciones-no-disfrutadas variant, and the amount
 * also takes the AportacionEmpresa counterparts. CalcularBase lets the last non-empty source
 * decide, while CalcularImporte stops at the first non-empty one, so the two can read different
 * documents when several sources are filled.
 */
using System;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Core.Domain;
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    public class CotizacionSolidaridadPrimerTramoCalculator : ImporteDesglosadoCalculator
    {
        public CotizacionSolidaridadPrimerTramoCalculator(IRepositoryFactory repositoryFactory, IQueryable<Nomina> nominas, IQueryable<Atraso> atrasos, IQueryable<ReciboFiniquito> finiquitos) : 
            base(repositoryFactory, nominas, atrasos, finiquitos)
        {
        }

        /// <summary>
        /// Each source is tested in turn, and a non-empty one replaces the running value rather
        /// than adding to it. Liquidaciones therefore win over Atrasos, Atrasos over Finiquitos,
        /// and Finiquitos over Nominas. For example, with both nóminas and atrasos present only the
        /// atrasos total is returned. With every source null or empty the result is 0.
        /// </summary>
        public override decimal CalcularBase()
        {
            decimal baseCcc = 0;
            if (this.Nominas != null && this.Nominas.Count() > 0)
            {
                baseCcc = this.GetBase(Nominas);
            }

            if (this.Finiquitos != null && this.Finiquitos.Count() > 0)
            {
                baseCcc = this.GetBase(this.Finiquitos);
            }

            if (this.Atrasos != null && this.Atrasos.Count() > 0)
            {
                baseCcc = this.GetBase(this.Atrasos);
            }

            if (this.Liquidaciones != null && this.Liquidaciones.Count() > 0)
            {
                baseCcc = this.GetBase(this.Liquidaciones);
            }

            return baseCcc;
        }

        /// <summary>
        /// Totals, over every sueldo, the concepts whose Codigo is the string form of either CAST1
        /// deduction code. A matching ConceptoSalarialNomina adds its Importe, a matching
        /// ConceptoAportacionEmpresa adds its Base, and concepts of other types add nothing. A null
        /// sequence yields 0.
        /// </summary>
        private decimal GetBase<TSueldo>(IQueryable<TSueldo> sueldos) where TSueldo : Sueldo
        {
            decimal bcc = 0;

            if (sueldos != null)
            {
                foreach (TSueldo n in sueldos)
                {
                    var conceptos = n.Conceptos.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionTrabajadorCAST1).ToString()) || c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasCAST1).ToString()));

                    if (conceptos != null && conceptos.Count() > 0)
                        bcc += conceptos.OfType<ConceptoSalarialNomina>().ToList().Select(c => c.Importe).Sum() +
                               conceptos.OfType<ConceptoAportacionEmpresa>().ToList().Select(c => c.Base).Sum();
                }
            }

            return bcc;
        }

        /// <summary>
        /// Nominas, Finiquitos, Atrasos and Liquidaciones are checked in that order, and the method
        /// returns as soon as one non-empty source has been summed. Later sources are never reached
        /// once an earlier one has items.
        /// </summary>
        public override decimal CalcularImporte()
        {
            decimal importe = 0;

            if (this.Nominas != null && this.Nominas.Count() > 0)
            {
                foreach (Nomina n in this.Nominas)
                {
                    importe += this.GetCuota(n);
                }
                return importe;
            }

            if (this.Finiquitos != null && this.Finiquitos.Count() > 0)
            {
                // Walks the inherited NominasDeFiniquitos rather than Finiquitos itself. Only
                // nóminas flagged HasReciboFiniquito add the cuota of their attached receipt.
                foreach (Nomina n in this.NominasDeFiniquitos)
                {
                    if (n.HasReciboFiniquito)
                    {
                        importe += this.GetCuota(n.ReciboFiniquito);
                    }
                }
                return importe;
            }

            if (this.Atrasos != null && this.Atrasos.Count() > 0)
            {
                foreach (Atraso a in this.Atrasos)
                {
                    importe += this.GetCuota(a);
                }
                return importe;
            }

            if (this.Liquidaciones != null && this.Liquidaciones.Count() > 0)
            {
                foreach (Liquidacion l in this.Liquidaciones)
                {
                    importe += this.GetCuota(l);
                }
                return importe;
            }

            return decimal.Zero;
        }

        /// <summary>
        /// Adds three parts, each taken only from the first matching concept: the Deduccion of the
        /// salary concept with either CAST1 deduction code, the Aportacion of the employer concept
        /// with either AportacionEmpresa code, and the Aportacion of an employer concept coded
        /// DeduccionTrabajadorCAST1. A missing part counts as 0, so a Deduccion of 10, an
        /// Aportacion of 50 and no third concept give 60. A null sueldo gives 0.
        /// </summary>
        private decimal GetCuota<TSueldo>(TSueldo sueldo) where TSueldo : Sueldo
        {
            decimal importe = 0;

            if (sueldo != null)
            {
                ConceptoSalarialNomina cd = sueldo.Conceptos.OfType<ConceptoSalarialNomina>().Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionTrabajadorCAST1).ToString()) || x.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasCAST1).ToString())).FirstOrDefault();
                ConceptoAportacionEmpresa cp = sueldo.Conceptos.OfType<ConceptoAportacionEmpresa>().Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionEmpresaCAST1).ToString()) || x.Codigo.Equals(((int)ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasCAST1).ToString())).FirstOrDefault();
                ConceptoAportacionEmpresa ce = sueldo.Conceptos.OfType<ConceptoAportacionEmpresa>().Where(x => x.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionTrabajadorCAST1).ToString())).FirstOrDefault();

                importe =
                    (cd != null ? cd.Deduccion : 0) +
                    (cp != null ? cp.Aportacion : 0) +
                    (ce != null ? ce.Aportacion : 0);
            }

            return importe;
        }
    }
}
