/*
 * Works out the IRPF percentage for a payroll. An arrears percentage set on the payroll
 * calculation takes priority. Otherwise the quantity of the worker's IRPF deduction concept is
 * used, rounded.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Calculos.CalculadoresAcumuladoIRPF;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos.CalculadoresAcumuladoIRPF
{
    public class PorcentajeIRPF : BaseCalculoAcumuladoIRPFValor
    {
        private CalculoNominaBase CalculoNominaBase { get; set; }

        public PorcentajeIRPF(CalculoNominaBase calculoNominaBase)
        {
            this.CalculoNominaBase = calculoNominaBase;
        }

        public override decimal? Calcular(Nomina nomina, decimal? porcentajeIRPF = null)
        {
            
            decimal importe = 0; //Porcentaje que se aplica al recibo, en su concepto 420 o el que se establezca en el informe masivo, en el caso de los atrasos

            // The calculation object may be absent; in that case only the payroll's own concepts
            // are consulted.
            if (CalculoNominaBase != null)
            {

                // The arrears value is returned as it is, without the rounding applied to the
                // concept path.
                if (CalculoNominaBase.PorcentajeIRPFAtraso.HasValue)
                    return CalculoNominaBase.PorcentajeIRPFAtraso.Value;
                    
            }

            // Codes are compared as strings, so the enum value is first turned into text. Only the
            // first matching concept counts, and with none the result stays 0.
            var retencionIRPF = nomina.ConceptosSalariales.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.DeduccionIRPFTrabajador).ToString())).FirstOrDefault();
            if (retencionIRPF != null)
                importe = retencionIRPF.Cantidad;

            return importe.Redondear();
        }
        
    }
}
