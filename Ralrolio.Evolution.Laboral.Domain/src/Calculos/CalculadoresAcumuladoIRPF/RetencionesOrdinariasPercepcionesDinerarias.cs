/*
 * Computes ordinary monetary IRPF withholdings for a payroll. It takes the worker's IRPF
 * deduction, subtracts the given percentage of the IT and INSS indemnity accruals, and adds the
 * code 429 deduction of any settlement receipt. A total of zero is reported as null rather than 0.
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
    public class RetencionesOrdinariasPercepcionesDinerarias : BaseCalculoAcumuladoIRPFValor
    {
        
        private IRepositoryFactory RepositoryFactory { get; set; }

        public RetencionesOrdinariasPercepcionesDinerarias(IRepositoryFactory repositoryFactory)
        {
            this.RepositoryFactory = repositoryFactory;
        }

        public override decimal? Calcular(Nomina nomina, decimal? porcentajeIRPF)
        {

            decimal? retenciones = new decimal?(0);
            // In-kind concept codes are collected here so that their accruals can be left out of
            // the subtracted sum.
            var codigosConceptosEnEspecie = nomina.GetConceptosValoresEnEspecie().ToList().Select(x => x.Codigo).ToList();
            // Example: a deduction of 150 with IT and indemnity accruals of 200 at 15% gives 150 -
            // 200*15/100 = 120. The Count check only decides whether such concepts exist; in-kind
            // ones are filtered inside the sum, so if every one is in kind the subtraction is 0.
            // porcentajeIRPF must have a value whenever any of these concepts is present. Only the
            // first IRPF deduction concept is taken.
            retenciones = (nomina.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == (int)ConceptosNominaEnum.DeduccionIRPFTrabajador).Count() > 0 ? nomina.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == (int)ConceptosNominaEnum.DeduccionIRPFTrabajador).FirstOrDefault().Deduccion : 0) - (nomina.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == (int)ConceptosNominaEnum.PrestacionITEmpresa || int.Parse(c.Codigo) == (int)ConceptosNominaEnum.IndemnizacionAccidenteINSS || int.Parse(c.Codigo) == (int)ConceptosNominaEnum.IndemnizacionEnfermedadINSS).Count() > 0 ? ((nomina.ConceptosSalariales.Where(c => (int.Parse(c.Codigo) == (int)ConceptosNominaEnum.PrestacionITEmpresa || int.Parse(c.Codigo) == (int)ConceptosNominaEnum.IndemnizacionAccidenteINSS || int.Parse(c.Codigo) == (int)ConceptosNominaEnum.IndemnizacionEnfermedadINSS) && !codigosConceptosEnEspecie.Contains(c.Codigo)).Sum(x => x.Devengo).Redondear()) * porcentajeIRPF.Value) / 100 : 0);
            if (nomina.HasFiniquito && nomina.ReciboFiniquito != null)
            {
                // Only the first code 429 concept of the settlement receipt is added; with none,
                // nothing is added.
                retenciones = retenciones + (nomina.ReciboFiniquito.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == 429).Count() > 0 ? nomina.ReciboFiniquito.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == 429).FirstOrDefault().Deduccion : 0);
            }

            // A result that nets to exactly zero becomes null, not 0.
            if (!retenciones.HasValue || retenciones.Value == 0)
                return null;

            return retenciones.Value.Redondear();


        }
        
    }
}
