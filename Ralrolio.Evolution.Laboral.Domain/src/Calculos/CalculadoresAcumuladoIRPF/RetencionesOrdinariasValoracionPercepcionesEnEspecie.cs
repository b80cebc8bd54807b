/*
 * Adds the deduction of the code 428 concept on the payroll to the one on its settlement receipt,
 * if there is a receipt. It returns the rounded total, or null when the total is zero.
 */
using Ralrolio.Evolution.Laboral.Domain.Calculos.CalculadoresAcumuladoIRPF;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos.CalculadoresAcumuladoIRPF
{
    public class RetencionesOrdinariasValoracionPercepcionesEnEspecie : BaseCalculoAcumuladoIRPFValor
    {
                
        public override decimal? Calcular(Nomina nomina, decimal? porcentajeIRPF = null)
        {

            // Only the first code 428 concept is taken; with none, this part is 0.
            decimal? retenciones = nomina.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == 428).Count() > 0 ? nomina.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == 428).FirstOrDefault().Deduccion : 0;
            // HasFiniquito alone is not enough: the receipt itself must also be set before its
            // concepts are read.
            if (nomina.HasFiniquito && nomina.ReciboFiniquito != null)
            {
                retenciones = retenciones + (nomina.ReciboFiniquito.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == 428).Count() > 0 ? nomina.ReciboFiniquito.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == 428).FirstOrDefault().Deduccion : 0);
            }

            if (!retenciones.HasValue || retenciones.Value == 0)
                return null;

            return retenciones.Value.Redondear();


        }
        
    }
}
