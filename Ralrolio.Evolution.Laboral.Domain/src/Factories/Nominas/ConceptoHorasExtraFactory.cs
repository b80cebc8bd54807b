/*
 * Chooses the calculator for a night, holiday or overtime pay concept. A branch is taken only when
 * the concept's code matches an enum code and the matching hour total on the calculation is above
 * zero. The codes are compared as integers through GetIntValue. When no branch applies, the method
 * returns null instead of throwing.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators.Variaciones;
using Ralrolio.Core.Infraestructure.Validation;
using System.ComponentModel.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Nominas
{
    class ConceptoHorasExtraFactory
    {

        internal static IConceptoCalculator ObtenerCalculadorHorasExtra(ConceptoSalarial concepto, ICalculoNomina calculo)
        {
            // Both conditions must hold for a branch. For example, a Nocturnidad concept with
            // HorasNoturnas of 0 fails this test and also fails every later branch, because each
            // later branch needs a different code, so it ends at return null.
            if (concepto.Codigo == ConceptosNominaEnum.Nocturnidad.GetIntValue() && calculo.HorasNoturnas > decimal.Zero)
            {
                return new HorasNocturnasConceptoCalculator(concepto);
            }
            else if (concepto.Codigo == ConceptosNominaEnum.Festividad.GetIntValue() && calculo.HorasFestivas > decimal.Zero)
            {
                return new HorasFestivasConceptoCalculator(concepto);
            }
            else if (concepto.Codigo == ConceptosNominaEnum.FestividadNocturna.GetIntValue() && calculo.HorasFestivasNocturnas > decimal.Zero)
            {
                return new HorasFestivasNocturnasConceptoCalculator(concepto);
            }
            else if (concepto.Codigo == ConceptosNominaEnum.HorasExtrasNormalesTipo1.GetIntValue() && calculo.HorasExtraTipo1 > decimal.Zero)
            {
                return new HorasExtraNormalesTipo1ConceptoCalculator(concepto);
            }
            else if(concepto.Codigo == ConceptosNominaEnum.HorasExtrasNormalesTipo2.GetIntValue() && calculo.HorasExtraTipo2 > decimal.Zero)
            {
                return new HorasExtraNormalesTipo2ConceptoCalculator(concepto);
            }
            else if(concepto.Codigo == ConceptosNominaEnum.HorasExtrasEstructTipo1.GetIntValue() && calculo.HorasExtraEstructuralesTipo1 > decimal.Zero)
            {
                return new HorasExtraEstructuralesTipo1ConceptoCalculator(concepto);
            }
            else if (concepto.Codigo == ConceptosNominaEnum.HorasExtrasEstructTipo2.GetIntValue() && calculo.HorasExtraEstructuralesTipo2 > decimal.Zero)
            {
                return new HorasExtraEstructuralesTipo2ConceptoCalculator(concepto);
            }

            // A null result means no hour-based calculator applies, either because the code is not
            // one of the seven or because its hours are not positive.
            return null;
        }
    }
}
