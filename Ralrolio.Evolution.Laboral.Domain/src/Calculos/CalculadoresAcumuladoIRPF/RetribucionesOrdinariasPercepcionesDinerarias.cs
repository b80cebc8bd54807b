/*
 * Computes an ordinary-pay amount for one payslip's accumulated IRPF totals. It takes the Importe
 * of the worker IRPF deduction concept, subtracts the unrounded Devengo of the incapacity-benefit
 * and INSS compensation concepts that are not in-kind, and adds concept 429 from an attached
 * settlement receipt. A zero result becomes null, and any other result is rounded with Redondear.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Calculos.CalculadoresAcumuladoIRPF;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos.CalculadoresAcumuladoIRPF
{
    public class RetribucionesOrdinariasPercepcionesDinerarias : BaseCalculoAcumuladoIRPFValor
    {

        private IRepositoryFactory RepositoryFactory { get; set; }

        public RetribucionesOrdinariasPercepcionesDinerarias(IRepositoryFactory repositoryFactory)
        {
            this.RepositoryFactory = repositoryFactory;
        }

        public override decimal? Calcular(Nomina nomina, decimal? porcentajeIRPF = null)
        {
            decimal? salarioBruto = new decimal?(0);
            // Exclusion compares codes as strings, so a concept is skipped only when its Codigo
            // text matches an in-kind code exactly; the int.Parse calls below throw a
            // FormatException if any concept Codigo on the payslip or settlement receipt is not
            // numeric.
            var codigosConceptosEnEspecie = nomina.GetConceptosValoresEnEspecie().ToList().Select(x => x.Codigo).ToList();
            // Importe of the applied-percentage concept minus the summed Devengo of the cash-pay
            // concepts, skipping in-kind codes. For example, 2500 - 2000 = 500. Unlike the
            // withholding calculator, the sum is not rounded before subtracting.
            salarioBruto = (nomina.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == (int)ConceptosNominaEnum.DeduccionIRPFTrabajador).Count() > 0 ? nomina.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == (int)ConceptosNominaEnum.DeduccionIRPFTrabajador).FirstOrDefault().Importe : 0) - (nomina.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == (int)ConceptosNominaEnum.PrestacionITEmpresa || int.Parse(c.Codigo) == (int)ConceptosNominaEnum.IndemnizacionAccidenteINSS || int.Parse(c.Codigo) == ((int)ConceptosNominaEnum.IndemnizacionEnfermedadINSS)).Count() > 0 ? nomina.ConceptosSalariales.Where(c => (int.Parse(c.Codigo) == (int)ConceptosNominaEnum.PrestacionITEmpresa || int.Parse(c.Codigo) == (int)ConceptosNominaEnum.IndemnizacionAccidenteINSS || int.Parse(c.Codigo) == ((int)ConceptosNominaEnum.IndemnizacionEnfermedadINSS)) && !codigosConceptosEnEspecie.Contains(c.Codigo)).Sum(x=> x.Devengo) : 0);
            // Both checks must pass: with HasFiniquito set but no receipt attached, the settlement
            // adds nothing.
            if (nomina.HasFiniquito && nomina.ReciboFiniquito != null)
            {
                // A settlement adds the Importe of its concept 429 on top.
                salarioBruto = salarioBruto + (nomina.ReciboFiniquito.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == 429).Count() > 0 ? nomina.ReciboFiniquito.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == 429).FirstOrDefault().Importe : 0);
            }

            // A zero result returns null instead of 0.
            if (!salarioBruto.HasValue || salarioBruto.Value == 0)
                return null;

            // Only non-zero totals reach this line, and rounding applies to the final total rather
            // than to each term.
            return salarioBruto.Value.Redondear();
        }
    }
}
