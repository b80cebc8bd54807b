/*
 * Returns a fresh Preferencia from its parameterless constructor on each call, keeping no state
 * between calls.
 */
using Ralrolio.Evolution.Domain.Entities.Configuracion;

namespace Ralrolio.Evolution.Domain.Factories.Configuracion
{
    /// <summary>
    /// Builds preferences.
    /// </summary>
    public static class PreferenciaFactory
    {
        public static Preferencia CreatePreferencia()
        {
            return new Preferencia();
        }
    }
}
