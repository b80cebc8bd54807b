/*
 * Maps a temporary incapacity period to the calculator for its amounts, using the period's Tipo.
 * Four situation types share the common-illness calculator. Work accidents, pregnancy risk and
 * maternity/paternity each get their own calculator. Any other type throws
 * NotImplementedException.
 */
using Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ImporteVariacionITCalculators;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Nominas
{
    class ImporteVariacionITCalculatorFactory
    {
        internal static IImporteVariacionITCalculator ObtenerCalculator(VariacionPeriodoIT variacion)
        {
            // These four types are grouped on purpose. Menstrual incapacity, interruption of
            // pregnancy and week-39 gestation are computed the same way as common illness.
            if(variacion.Tipo == TipoSituacionPeriodoEnum.EnfermedadComunOAccidenteNoLaboral || variacion.Tipo == TipoSituacionPeriodoEnum.MenstruacionIncapacitante || variacion.Tipo == TipoSituacionPeriodoEnum.InterrupcionEmbarazo || variacion.Tipo == TipoSituacionPeriodoEnum.GestacionSemana39)
            {
                return new ImporteEnfermedadComunCalculator(variacion);
            }
            else if(variacion.Tipo == TipoSituacionPeriodoEnum.AccidenteLaboral)
            {
                return new ImportesAccidenteLaboralCalculator(variacion);
            }
            else if(variacion.Tipo == TipoSituacionPeriodoEnum.RiesgoDuranteElEmbarazo)
            {
                return new ImporteRiesgoDuranteElEmbarazoCalculator(variacion);
            }
            else if(variacion.Tipo == TipoSituacionPeriodoEnum.MaternidadPaternidad)
            {
                return new ImporteMaternidadPaternidad(variacion);
            }

            // Any Tipo not handled above, such as a new enum member, throws here.
            throw new NotImplementedException();
        }
    }
}
