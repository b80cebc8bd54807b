/*
 * Garnishment calculator that keeps the monthly calculator's behaviour and only changes the
 * minimum-wage figure, prorating it by contributed days instead of using the monthly amount.
 */
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.EmbargoCalculators
{
    /// <summary>
    /// Calculo de embargos con retención diaria
    /// </summary>
    internal class ImporteAutomaticoEmbargoDiarioCalculator : ImporteAutomaticoEmbargoMensualCalculator
    {      
        internal ImporteAutomaticoEmbargoDiarioCalculator(Embargo embargo) : base(embargo)
        {
        }     

        /// <summary>
        /// The result is the daily share of ImporteSMI times the days contributed in the
        /// NominasDelMes payrolls plus this payroll; for example, 1200 with 10 days in
        /// NominasDelMes and 15 current days gives 1200 / 30 * 25 = 1000.
        /// </summary>
        internal override decimal GetSMI(CalculoNominaBase calculo)
        {
            decimal importeSMI = calculo.PorcentajesCotizacion.ImporteSMI;
            // A null NominasDelMes counts as zero days, so only the current payroll's days apply.
            decimal diasMesAnterior = calculo.NominasDelMes == null ? 0 : calculo.NominasDelMes.Sum(x => x.DiasCotizados);
            decimal diaSMI = importeSMI / 30;
            diaSMI *= (diasMesAnterior + calculo.DiasCotizados);

            return diaSMI;
        }
       
    }
}
