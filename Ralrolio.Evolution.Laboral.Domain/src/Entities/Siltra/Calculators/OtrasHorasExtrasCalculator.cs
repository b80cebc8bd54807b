/*
 * Totals overtime amounts from the payrolls and arrears the base class exposes as Nominas and
 * Atrasos, matching concept lines by their code. CalcularBase adds the Base of the company
 * contribution lines whose code is the AportacionHorasExtraNormalesEmpresa value. CalcularImporte
 * adds worker deductions with the DeduccionHorasExtraNormalesTrabajador code to the company
 * contributions with the company code. Both methods read payrolls first and then arrears, and add
 * both into one total.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    public class OtrasHorasExtrasCalculator : ImporteDesglosadoCalculator
    {
        public OtrasHorasExtrasCalculator
        (
            Ralrolio.Core.Domain.IRepositoryFactory repositoryFactory,
            System.Linq.IQueryable<Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Nomina> nominas,
            System.Linq.IQueryable<Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Atraso> atrasos,
            System.Linq.IQueryable<Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.ReciboFiniquito> finiquitos
        ) : base(repositoryFactory, nominas, atrasos, finiquitos) { }

        /// <summary>
        /// Only company contribution lines count toward the base; worker lines play no part. For
        /// example, payroll lines with Base 100 and 50 plus an arrears line with Base 30 give 180.
        /// </summary>
        public override decimal CalcularBase()
        {
            decimal retorno = 0;

            //NOMINAS NORMALES

            if (this.Nominas != null && this.Nominas.Count() > 0)
            {
                // The enum value is cast to int and turned into a string, so a line matches only
                // if its Codigo is exactly that number written as text.
                System.Linq.IQueryable<ConceptoAportacionEmpresa> empresa =
                       Nominas.SelectMany(n => n.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionHorasExtraNormalesEmpresa).ToString()))).AsQueryable();

                if (empresa != null && empresa.Count() > 0)
                {
                    retorno += empresa.Sum(c => c.Base);
                }
            }

            //ATRASOS

            if (Atrasos != null && Atrasos.Count() > 0)
            {
                System.Linq.IQueryable<ConceptoAportacionEmpresa> empresa =
                        Atrasos.SelectMany(n => n.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionHorasExtraNormalesEmpresa).ToString()))).AsQueryable();

                if (empresa != null && empresa.Count() > 0)
                {
                    retorno += empresa.Sum(c => c.Base);
                }
            }

            return retorno;
        }

        /// <summary>
        /// Returns worker deductions plus company contributions for the same overtime concept
        /// across payrolls and arrears.
        /// </summary>
        public override decimal CalcularImporte()
        {
            decimal retorno = 0;
            // Company contributions are kept apart from worker deductions and only added at the
            // return, so each side can be changed on its own.
            decimal retornoE = 0;

            //NOMINAS NORMALES

            if (this.Nominas != null && this.Nominas.Count() > 0)
            {
                System.Linq.IQueryable<ConceptoSalarialNomina> trabajador =
                        Nominas.SelectMany(n => n.ConceptosSalariales.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionHorasExtraNormalesTrabajador).ToString()))).AsQueryable();
                System.Linq.IQueryable<ConceptoAportacionEmpresa> empresa =
                       Nominas.SelectMany(n => n.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionHorasExtraNormalesEmpresa).ToString()))).AsQueryable();


                // Each sum runs only when at least one matching line exists; with no matching
                // lines that side adds nothing.
                if (trabajador != null && trabajador.Count() > 0)
                {
                    retorno += trabajador.Sum(c => c.Deduccion);
                }

                if (empresa != null && empresa.Count() > 0)
                {
                    retornoE += empresa.Sum(c => c.Aportacion);
                }
            }

            //ATRASOS

            if (Atrasos != null && Atrasos.Count() > 0)
            {
                System.Linq.IQueryable<ConceptoSalarialNomina> trabajador =
                        Atrasos.SelectMany(n => n.ConceptosSalariales.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionHorasExtraNormalesTrabajador).ToString()))).AsQueryable();
                System.Linq.IQueryable<ConceptoAportacionEmpresa> empresa =
                        Atrasos.SelectMany(n => n.AportacionesEmpresa.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.AportacionHorasExtraNormalesEmpresa).ToString()))).AsQueryable();

                if (trabajador != null && trabajador.Count() > 0)
                {
                    retorno += trabajador.Sum(c => c.Deduccion);
                }

                if (empresa != null && empresa.Count() > 0)
                {
                    retornoE += empresa.Sum(c => c.Aportacion);
                }
            }

            // For example, worker deductions of 10 and 5 and a company contribution of 40 give 15
            // + 40 = 55.
            return retorno + retornoE;
        }
    }

}
