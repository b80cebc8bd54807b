/*
 * Turns a worker's bonus record into the IBonificacionCalculator that should process it. Three
 * parameterless methods return a new instance of one fixed calculator type each and need no input.
 * ObtenerCalculador first validates the record and its configured SituacionAplicacion, then
 * compares that situation's Codigo against "01" to "12". Each code builds a different calculator
 * type and hands the whole record to its constructor. Missing configuration raises
 * InvalidOperationException with a translated message, and an unrecognised code raises
 * NotImplementedException.
 */
using System;
using Ralrolio.Evolution.Laboral.Domain.Business.Implementations.BonificacionCalculators;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Nominas
{
    internal class BonificacionesCalculatorFactory
    {
        /// <summary>
        /// Creates a new calculator on every call. Unlike ObtenerCalculador, these methods read no
        /// bonus record, so they can be used without one.
        /// </summary>
        internal static IBonificacionCalculator ObtenerCalculadorHorasFormacion() {
            return new BonificacionFormacionPresencialCalculator();
        }

        internal static IBonificacionCalculator ObtenerCalculadorHorasFormacionDistancia() {
            return new BonificacionFormacionADistanciaCalculator();
        }

        internal static IBonificacionCalculator ObtenerCalculadorHorasTutoria() {
            return new BonificacionHorasTutoriaCalculator();
        }

        /// <summary>
        /// The checks run in a fixed order: the argument, then Bonificacion, then
        /// SituacionAplicacion. Each later dereference depends on the earlier check having passed,
        /// so moving a check down would turn its message into a NullReferenceException.
        /// </summary>
        internal static IBonificacionCalculator ObtenerCalculador(BonificacionTrabajador bonificacion) {
            if (bonificacion == null) {
                throw new ArgumentNullException("bonificacion");
            }

            if (bonificacion.Bonificacion == null) {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("BonificacionTrabajadorNoDefinidoTipoBonificacion"));
            }
            if (bonificacion.Bonificacion.SituacionAplicacion == null) {
                // The translated label is filled with the bonus code and description joined as
                // "{0} - {1}". For example, Codigo A1 and Descripcion Prueba give "A1 - Prueba".
                throw new InvalidOperationException(String.Format(ResourceProviderFactory.TranslateLabel("BonificacionXNoConfigSitacionAplicacion"), String.Format("{0} - {1}", bonificacion.Bonificacion.Codigo, bonificacion.Bonificacion.Descripcion)));
            }
            // Every branch is an exact, case-sensitive string comparison on a two-digit code. A
            // value such as "1" or "01 " matches none of them and falls through to
            // NotImplementedException.
            if (bonificacion.Bonificacion.SituacionAplicacion.Codigo == "01") { // Alta/Baja e ITURE
                return new BonificacionAltaBajaEreYSalariosTramitacionCalculator(bonificacion);
            } else if (bonificacion.Bonificacion.SituacionAplicacion.Codigo == "02") { // Alta
                return new BonificacionAltaCalculator(bonificacion);


            } else if (bonificacion.Bonificacion.SituacionAplicacion.Codigo == "03") { // Baja
                return new BonificacionBajaEreYSalariosTramitacionCalculator(bonificacion);

            }
            else if (bonificacion.Bonificacion.SituacionAplicacion.Codigo == "04") { // IT_ENFERMEDAD
                return new BonificacionITEnfermedadCalculator(bonificacion);

            } else if (bonificacion.Bonificacion.SituacionAplicacion.Codigo == "05") { // IT_ACCIDENTE
                return new BonificacionAccidenteLaboralCalculator(bonificacion);

            }
            else if (bonificacion.Bonificacion.SituacionAplicacion.Codigo == "06") { // IT_MAT_PAT
                return new BonificacionMaternidadPaternidadCalculator(bonificacion);

            } else if (bonificacion.Bonificacion.SituacionAplicacion.Codigo == "07") { //IT_RIESGO_EMBARAZO
                return new BonificacionRiesgoEmbarazoCalculator(bonificacion);

            } else if (bonificacion.Bonificacion.SituacionAplicacion.Codigo == "08") {// TRAM_ERE
                return new BonificacionEreCalculator(bonificacion);

            } else if (bonificacion.Bonificacion.SituacionAplicacion.Codigo == "09") { // TRAM_SALARIOS
                return new BonificacionSalariosTramitacionCalculator(bonificacion);

            } else if (bonificacion.Bonificacion.SituacionAplicacion.Codigo == "10") { // IT_MAP_PAT_RE
                return new BonificacionMaternidadPaternidadYRiesgoEmbarazoCalculator(bonificacion);

            } else if (bonificacion.Bonificacion.SituacionAplicacion.Codigo == "11") { // "03_ALTA_BAJA_TRAM_SALARIOS"
                return new BonificacionAltaBajaYSalariosTramitacionCalculator(bonificacion);
            }
            else if (bonificacion.Bonificacion.SituacionAplicacion.Codigo == "12")
            { // "04_VARIOS_PERIODOS_DE_IT"
                // Code "12" is built the same way as the others, by passing the full worker bonus
                // to the constructor.
                return new BonificacionPeriodoITCalculatorBase(bonificacion);
            }

            else {
                // This is reached by any Codigo outside "01" to "12", including a null Codigo.
                throw new NotImplementedException(ResourceProviderFactory.TranslateLabel("NoImplementadoCalculadorBonificacion"));
            }
        }


    }
}
