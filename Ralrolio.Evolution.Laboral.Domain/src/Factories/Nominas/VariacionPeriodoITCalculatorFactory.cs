/*
 * Maps a temporary incapacity period to the calculator for that period, using the period's Tipo.
 * It groups the types exactly as ImporteVariacionITCalculatorFactory does, so the two factories
 * pair up type for type. Four types share the common-illness calculator, three types have their
 * own, and any other type throws NotImplementedException.
 */
using System;
using Ralrolio.Evolution.Laboral.Domain.Business.Implementations.VariacionPeriodoITCalculator;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Nominas
{
    class VariacionPeriodoITCalculatorFactory
    {
        internal static IVariacionCalculator ObtenerCalculador(VariacionPeriodoIT variacion)
        {
            // Menstrual incapacity, interruption of pregnancy and week-39 gestation follow the
            // same calculator as common illness.
            if(variacion.Tipo == TipoSituacionPeriodoEnum.EnfermedadComunOAccidenteNoLaboral || variacion.Tipo == TipoSituacionPeriodoEnum.MenstruacionIncapacitante || variacion.Tipo == TipoSituacionPeriodoEnum.InterrupcionEmbarazo || variacion.Tipo == TipoSituacionPeriodoEnum.GestacionSemana39)
            {
                return new EnfermedadComunOAccidenteNoLaboralCalculator(variacion);
            }
            else if(variacion.Tipo == TipoSituacionPeriodoEnum.AccidenteLaboral)
            {
                return new AccidenteLaboralCalculator(variacion);
            }
            else if(variacion.Tipo == TipoSituacionPeriodoEnum.RiesgoDuranteElEmbarazo)
            {
                return new RiesgoDuranteElEmbarazoCalculator(variacion);
            }
            else if(variacion.Tipo == TipoSituacionPeriodoEnum.MaternidadPaternidad)
            {
                return new MaternidadPaternidadCalculator(variacion);
            }

            // Any Tipo not matched above throws, so a new situation type needs a branch added
            // here.
            throw new NotImplementedException();
        }
    }
}
