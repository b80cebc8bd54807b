/*
 * Chooses an in-force rule by PeriodoCambioAntiguedad from a static table shared by all calls that
 * maps only MesVencimiento to ConvenioVigenciaCalculatorMesVigente; a null period or any other
 * value counts as in force without looking at dates.
 */
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios
{
    public class ConvenioVigenciaCalculator
    {
        static Dictionary<PeriodoCambioAntiguedad, IConvenioVigenciaCalculator> Calculators = 
            new Dictionary<PeriodoCambioAntiguedad, IConvenioVigenciaCalculator>() { { PeriodoCambioAntiguedad.MesVencimiento, new ConvenioVigenciaCalculatorMesVigente() } };

        public static bool IsVigente(Convenio convenio)
        {
            if (convenio.PeriodoCambioAntiguedad == null) return true;
            if (!Calculators.ContainsKey(convenio.PeriodoCambioAntiguedad.Value)) return true;

            return Calculators[convenio.PeriodoCambioAntiguedad.Value].ConvenioIsVigente(convenio);
        }
    }
}
