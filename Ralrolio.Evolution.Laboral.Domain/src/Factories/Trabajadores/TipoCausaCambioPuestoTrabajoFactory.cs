/*
 * Creates TipoCausaCambioPuestoTrabajo entities, either from an enum value passed to the entity's
 * constructor or with the parameterless constructor.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores
{
    public class TipoCausaCambioPuestoTrabajoFactory
    {

        /// <summary>
        /// The parameter shares the entity type's name, so inside this method that identifier
        /// refers to the enum argument.
        /// </summary>
        public static TipoCausaCambioPuestoTrabajo CreateTipoCausaCambioPuestoTrabajo(
            TipoCausaCambioPuestoTrabajoEnum TipoCausaCambioPuestoTrabajo)
        {
            return new TipoCausaCambioPuestoTrabajo(TipoCausaCambioPuestoTrabajo);
        }

        public static TipoCausaCambioPuestoTrabajo CreateTipoCausaCambioPuestoTrabajo()
        {
            return new TipoCausaCambioPuestoTrabajo();
        }

    }
}
