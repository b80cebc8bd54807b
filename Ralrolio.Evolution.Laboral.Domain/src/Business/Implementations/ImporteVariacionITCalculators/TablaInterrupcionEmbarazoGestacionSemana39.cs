/*
 * Table for a pregnancy ending at week 39 or later that takes all of
 * TablaMenstruacionIncapacitante's behaviour and redeclares only the INSS 60% day count, with the
 * same rule as the parent.
 */
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Specifications;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ImporteVariacionITCalculators
{
    /// <summary>
    /// Interrupción del Embarazo (semana 39 o posterior) a partir del 16/09/2023
    /// </summary>
    public class TablaInterrupcionEmbarazoGestacionSemana39 : TablaMenstruacionIncapacitante
    {
        public TablaInterrupcionEmbarazoGestacionSemana39(VariacionPeriodoIT variacion, CalculoNominaBase calculo, decimal? baseRegDiariaAtrasoCC = null) : base(variacion, calculo, baseRegDiariaAtrasoCC)
        {
        }

        /// <summary>
        /// The parent's GetDiasAl60Empresa returns 0, so this normally yields 20, or the count
        /// stored on the variation when one is set.
        /// </summary>
        internal override int GetDiasAl60INSS(int diasAl60Empresa)
        {
            if (!this.variacion.NumDiasAl60PorcientoINSS.HasValue)
            {
                // By default the stretch runs 20 days past the company 60% stretch when the
                // variation gives no count.
                return diasAl60Empresa + 20;
            }
            else
            {
                return this.variacion.NumDiasAl60PorcientoINSS.Value + diasAl60Empresa;
            }
        }
    }
}
