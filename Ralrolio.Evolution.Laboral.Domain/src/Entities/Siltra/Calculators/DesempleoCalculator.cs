/*
 * Builds the amounts for the block the class summary calls DESEMPLEO from three queryable sources
 * handed to the base class: payrolls, arrears and settlement receipts. Both methods walk the
 * sources in the same order (payrolls, settlements, arrears) and filter each source's concepts by
 * a numeric code written as a string. Payrolls and arrears share one set of codes; settlements use
 * their own. CalcularBase adds up Importe values, while CalcularImporte adds worker Deduccion
 * values and employer Aportacion values together.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    /// <summary>
    /// Clase para el cálculo de los imports del bloque: DESEMPLEO
    /// </summary>
    public class DesempleoCalculator : ImporteDesglosadoCalculator
    {
        /// <summary>
        /// Only the three sources reach the base; the three remaining base parameters are passed as
        /// null.
        /// </summary>
        public DesempleoCalculator(
                IRepositoryFactory repositoryFactory,
                IQueryable<Nomina> nominas,
                IQueryable<Atraso> atrasos,
                IQueryable<ReciboFiniquito> finiquitos)
            : base(repositoryFactory, nominas, atrasos, finiquitos, null, null, null)
        {
        }

        /// <summary>
        /// Calcula el importe de las bases
        /// </summary>
        /// <returns></returns>
        public override decimal CalcularBase()
        {
            // With every source null or empty, no block runs and the base is 0.
            decimal importe = 0;

            // The Count() > 0 guard lets Sum run only when at least one record exists, so an empty
            // source leaves the total unchanged.
            if (Nominas != null && Nominas.Count() > 0)
            {
                // Codigo is compared as text, so only a code stored exactly as "401" matches.
                IQueryable<ConceptoSalarialNomina> conceptos = Nominas
                        .SelectMany(n => n.ConceptosSalariales
                        .Where(c => c.Codigo.Equals(401
                            .ToString())));

                if (conceptos != null && conceptos.Count() > 0)
                {
                    // Plain assignment is enough here because payrolls are summed first; the later
                    // blocks add to this value.
                    importe = conceptos.Sum(c => c.Importe);
                }
            }
            if (Finiquitos != null && Finiquitos.Count() > 0)
            {
                // Settlements match code 411 instead of 401.
                IQueryable<ConceptoSalarialNomina> conceptos = Finiquitos
                        .SelectMany(n => n.ConceptosSalariales
                        .Where(c => c.Codigo.Equals(411
                            .ToString())));

                if (conceptos != null && conceptos.Count() > 0)
                {
                    importe += conceptos.Sum(c => c.Importe);
                }
            }
            if (Atrasos != null && Atrasos.Count() > 0)
            {
                // Arrears use the same code as payrolls, 401.
                IQueryable<ConceptoSalarialNomina> conceptos = Atrasos
                        .SelectMany(n => n.ConceptosSalariales
                        .Where(c => c.Codigo.Equals(401
                            .ToString())));

                if (conceptos != null && conceptos.Count() > 0)
                {
                    importe += conceptos.Sum(c => c.Importe);
                }
            }

            // Example: payroll concepts of 100 and 50, a settlement concept of 30 and no arrears
            // give 100 + 50 + 30 = 180.
            return importe;
        }

        /// <summary>
        /// Calcula el importe
        /// </summary>
        /// <returns></returns>
        public override decimal CalcularImporte()
        {
            // Worker and employer totals are kept apart and only joined at the end.
            decimal importe = 0;
            decimal importeEmpresa = 0;


            if (Nominas != null && Nominas.Count() > 0)
            {
                // - Cotización por desempleo a cargo del trabajador
                IQueryable<ConceptoSalarialNomina> trabajador = Nominas
                    .SelectMany(n => n.ConceptosSalariales
                    .Where(c => c.Codigo.Equals(401
                        .ToString())));

                // - Cotización por desempleo a cargo de la empresa
                IQueryable<ConceptoAportacionEmpresa> empresa = Nominas
                    .SelectMany(n => n.AportacionesEmpresa
                    .Where(c => c.Codigo.Equals(604
                        .ToString())));


                if (trabajador != null && trabajador.Count() > 0)
                {
                    // This takes Deduccion from the same code-401 concepts whose Importe
                    // CalcularBase sums.
                    importe = trabajador.Sum(c => c.Deduccion);
                }
                if (empresa != null && empresa.Count() > 0)
                {
                    importeEmpresa = empresa.Sum(c => c.Aportacion);
                }
            }
            if (Finiquitos != null && Finiquitos.Count() > 0)
            {
                // - Cotización por desempleo a cargo del trabajador
                IQueryable<ConceptoSalarialNomina> trabajador = Finiquitos
                    .SelectMany(n => n.ConceptosSalariales
                    .Where(c => c.Codigo.Equals(411
                        .ToString())));


                // Settlement employer contributions match code 612, whereas payrolls and arrears
                // use 604.
                IQueryable<ConceptoAportacionEmpresa> empresa = Finiquitos
                    .SelectMany(n => n.AportacionesEmpresa
                    .Where(c => c.Codigo.Equals(612
                        .ToString())));

                if (trabajador != null && trabajador.Count() > 0)
                {
                    importe += trabajador.Sum(c => c.Deduccion);
                }
                if (empresa != null && empresa.Count() > 0)
                {
                    importeEmpresa += empresa.Sum(c => c.Aportacion);
                }
            }
            if (Atrasos != null && Atrasos.Count() > 0)
            {
                IQueryable<ConceptoSalarialNomina> trabajador = Atrasos
                    .SelectMany(n => n.ConceptosSalariales
                    .Where(c => c.Codigo.Equals(401
                        .ToString())));

                // Arrears reuse the payroll codes, 401 for the worker and 604 for the employer.
                IQueryable<ConceptoAportacionEmpresa> empresa = Atrasos
                    .SelectMany(n => n.AportacionesEmpresa
                    .Where(c => c.Codigo.Equals(604
                        .ToString())));

                if (trabajador != null && trabajador.Count() > 0)
                {
                    importe += trabajador.Sum(c => c.Deduccion);
                }
                if (empresa != null && empresa.Count() > 0)
                {
                    importeEmpresa += empresa.Sum(c => c.Aportacion);
                }
            }

            // Example: worker deductions of 16.50 and employer contributions of 55.00 return
            // 71.50.
            return importe + importeEmpresa;
        }
    }
}
