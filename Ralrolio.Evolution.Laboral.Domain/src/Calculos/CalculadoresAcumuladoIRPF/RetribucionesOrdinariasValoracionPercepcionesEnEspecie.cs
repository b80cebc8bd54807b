/*
 * Mirrors the in-kind withholdings calculator, but adds the Importe of the code 428 concept
 * instead of its deduction, from the payroll and from any settlement receipt.
 */
using Ralrolio.Evolution.Laboral.Domain.Calculos.CalculadoresAcumuladoIRPF;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos.CalculadoresAcumuladoIRPF
{
    public class RetribucionesOrdinariasValoracionPercepcionesEnEspecie : BaseCalculoAcumuladoIRPFValor
    {

        public override decimal? Calcular(Nomina nomina, decimal? porcentajeIRPF = null)
        {

            // Only the first matching concept on each receipt counts; a missing one adds 0.
            decimal? retenciones = nomina.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == 428).Count() > 0 ? nomina.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == 428).FirstOrDefault().Importe : 0;
            if (nomina.HasFiniquito && nomina.ReciboFiniquito != null)
            {
                retenciones = retenciones + (nomina.ReciboFiniquito.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == 428).Count() > 0 ? nomina.ReciboFiniquito.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == 428).FirstOrDefault().Importe : 0);
            }

            // A total of zero is reported as null, as the other calculators do.
            if (!retenciones.HasValue || retenciones.Value == 0)
                return null;

            return retenciones.Value.Redondear();


        }

    }
}
