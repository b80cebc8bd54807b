/*
 * Totals overtime amounts for a set of payrolls (Nominas) and arrears (Atrasos) by picking out
 * lines whose Codigo matches given ConceptosNominaEnum members. CalcularBase sums the Base of the
 * matching employer contribution lines. CalcularImporte sums matching worker deductions and
 * employer contributions into one figure. Payroll totals are assigned first and arrears totals are
 * added to them, so a null or empty source adds nothing.
 */
using Ralrolio.Core.Domain;
using System;
using System.Linq.Expressions;
using Ralrolio.Evolution.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators {
    /// <summary>
    /// Calculador de Horas extras causadas por fuerza mayor
    /// </summary>
    public class HorasExtrasFuerzaMayorCalculator : ImporteDesglosadoCalculator {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="repositoryFactory"></param>
        /// <param name="nominas"></param>
        /// <param name="atrasos"></param>
        /// <param name="finiquitos"></param>
        public HorasExtrasFuerzaMayorCalculator(IRepositoryFactory repositoryFactory, IQueryable<Nomina> nominas,
            IQueryable<Atraso> atrasos, IQueryable<ReciboFiniquito> finiquitos)
            : base(repositoryFactory, nominas, atrasos, finiquitos, null, null, null) {
        }

        /// <summary>
        /// Payroll lines with Base 100 and 50 plus an arrears line with Base 30 give 180.
        /// </summary>
        public override decimal CalcularBase() {
            decimal Base = 0;

            // A null or empty payroll set is skipped, leaving Base at zero.
            if (Nominas != null && Nominas.Count() > 0) {
                var ceasNominas = Nominas.SelectMany(n => n.AportacionesEmpresa.Where(c =>
                                c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionHorasExtraEstructuralesEmpresa).ToString())));

                // When no line matches, Base stays zero, the same result Sum gives for an empty
                // set.
                if (ceasNominas != null && ceasNominas.Count() > 0) {
                    Base = ceasNominas.Sum(c => c.Base);
                }
            }

            // The arrears total is added with += so it keeps the payroll total rather than
            // replacing it.
            if (Atrasos != null && Atrasos.Count() > 0) {
                var ceasNominas = Atrasos.SelectMany(n => n.AportacionesEmpresa.Where(c =>
                               c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionHorasExtraEstructuralesEmpresa).ToString())));

                if (ceasNominas != null && ceasNominas.Count() > 0) {
                    Base += ceasNominas.Sum(c => c.Base);

                }
            }

            return Base;
        }

        /// <summary>
        /// The worker and employer sides are returned as one sum. Payroll deductions of 10 and
        /// contributions of 40, plus arrears deductions of 5 and contributions of 20, return 75.
        /// </summary>
        public override decimal CalcularImporte() {

        decimal ImporteTrabajador = 0;
        decimal ImporteEmpresa = 0;
        
        if (this.Nominas != null && this.Nominas.Count() > 0)
        {
             // Codes are compared as strings, so Codigo must hold the enum's integer value in the
             // plain form int.ToString() produces.
             var csnotFMayorNominas = this.Nominas.SelectMany(n => n.ConceptosSalariales.Where(c =>
                        c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionHorasExtraEstructuralesTrabajador).ToString())));
                
            var ceasNominas = this.Nominas.SelectMany(n => n.AportacionesEmpresa.Where(c =>
                                        c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionHorasExtraEstructuralesEmpresa).ToString())));

            if (csnotFMayorNominas != null && csnotFMayorNominas.Count() > 0)
                ImporteTrabajador = csnotFMayorNominas.Sum(c => c.Deduccion);

            if (ceasNominas != null && ceasNominas.Count() > 0)
                ImporteEmpresa = ceasNominas.Sum(c => c.Aportacion);
        }

         // Arrears amounts are added to whatever the payroll block set, which is zero when there
         // were no payrolls.
         if (Atrasos != null && Atrasos.Count() > 0) {
                var csnotFMayorNominas = Atrasos.SelectMany(n => n.ConceptosSalariales.Where(c =>
                               c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionHorasExtraEstructuralesTrabajador).ToString())));
                var ceasNominas = Atrasos.SelectMany(n => n.AportacionesEmpresa.Where(c =>
                               c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionHorasExtraEstructuralesEmpresa).ToString())));

                if (csnotFMayorNominas != null && csnotFMayorNominas.Count() > 0)
                    ImporteTrabajador += csnotFMayorNominas.Sum(c => c.Deduccion);

                if (ceasNominas != null && ceasNominas.Count() > 0)
                    ImporteEmpresa += ceasNominas.Sum(c => c.Aportacion);

            }
        return ImporteTrabajador + ImporteEmpresa;
    }

    }
}
