 using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Maestros
{
    /// <summary>
    /// Métodos de creación de la entidad Cotización
    /// </summary>
    public class CotizacionFactory
    {
        /// <summary>
        /// Método de creación de la entidad CotizacionFormacion
        /// </summary>
        /// <returns>La entidad creada</returns>
        public static CotizacionFormacion CreateCotizacionFormacion()
        {
            // The parameterless factory leaves every member at whatever the entity's own
            // parameterless constructor sets; no ejercicio or month is assigned here.
            return new CotizacionFormacion();
        }

        /// <summary>
        /// Método de creación de la entidad BaseCotizacion
        /// </summary>
        /// <param name="ejercicio">Ejercicio fiscal de la entidad</param>
        /// <param name="mesInicioAplicacion">Mes de fecha desde la que la entidad está vigente</param>
        /// <returns>La entidad creada</returns>
        public static BaseCotizacion CreateBaseCotizacion(int ejercicio, int mesInicioAplicacion)
        {
            // The declared return type is BaseCotizacion, but the object built is a
            // CommonCotizacion, so callers that test or cast the runtime type will see
            // CommonCotizacion, not a regime-specific subclass.
            return new CommonCotizacion {Ejercicio = ejercicio, MesInicioAplicacion = mesInicioAplicacion};
        }

        /// <summary>
        /// Método de creación de la entidad CommonCotizacion
        /// </summary>
        /// <returns>La entidad creada</returns>
        public static CommonCotizacion CreateCommonCotizacion()
        {
            // Ejercicio and MesInicioAplicacion stay at the defaults set by CommonCotizacion,
            // which are zero unless its constructor or initializers say otherwise; callers must
            // set them before the record is treated as valid.
            return new CommonCotizacion();
        }

        /// <summary>
        /// Método de creación de la entidad CommonCotizacion
        /// </summary>
        /// <param name="ejercicio">Ejercicio fiscal de la entidad</param>
        /// <param name="mesInicioAplicacion">Mes de fecha desde la que la entidad está vigente</param>
        /// <returns>La entidad creada</returns>
        public static CommonCotizacion CreateCommonCotizacion(int ejercicio, int mesInicioAplicacion)
        {
            // The month is stored as given, with no check that it lies between 1 and 12, and the
            // year is not validated either; out-of-range values pass straight through.
            return new CommonCotizacion{ Ejercicio = ejercicio, MesInicioAplicacion = mesInicioAplicacion };
        }

        /// <summary>
        /// Método de creación de la entidad CommonCotizacion
        /// </summary>
        /// <param name="ejercicio">Ejercicio fiscal de la entidad</param>
        /// <param name="mesInicioAplicacion">Mes de fecha desde la que la entidad está vigente</param>
        /// <param name="regimen">Régimen propio de la entidad</param>
        /// <returns>La entidad creada</returns>
        public static CommonCotizacion CreateCommonCotizacion(int ejercicio, int mesInicioAplicacion, Regimen regimen)
        {
            // The regimen reference is assigned as passed, so a null argument yields a record with
            // no regime, and the same Regimen instance is shared with the caller rather than
            // copied.
            return new CommonCotizacion { Ejercicio = ejercicio, MesInicioAplicacion = mesInicioAplicacion, Regimen = regimen };
        }

        /// <summary>
        /// Método de creación de la entidad CotizacionRegimenGeneral
        /// </summary>
        /// <returns>La entidad creada</returns>
        public static CotizacionRegimenGeneral CreateCotizacionRegimenGeneral()
        {
            return new CotizacionRegimenGeneral();
        }

        /// <summary>
        /// Método de creación de la entidad CotizacionRegimenGeneral
        /// </summary>
        /// <param name="ejercicio">Ejercicio fiscal de la entidad</param>
        /// <param name="mesInicioAplicacion">Mes de fecha desde la que la entidad está vigente</param>
        /// <returns>La entidad creada</returns>
        public static CotizacionRegimenGeneral CreateCotizacionRegimenGeneral(int ejercicio, int mesInicioAplicacion)
        {
            // Same rule as the other overloads: year and starting month are stored unchecked, and
            // Regimen is left unset, so this overload suits cases where the regime is attached
            // later.
            return new CotizacionRegimenGeneral { Ejercicio = ejercicio, MesInicioAplicacion = mesInicioAplicacion };
        }

        /// <summary>
        /// Método de creación de la entidad CotizacionRegimenGeneral
        /// </summary>
        /// <param name="ejercicio">Ejercicio fiscal de la entidad</param>
        /// <param name="mesInicioAplicacion">Mes de fecha desde la que la entidad está vigente</param>
        /// <param name="regimen">Régimen propio de la entidad</param>
        /// <returns>La entidad creada</returns>
        public static CotizacionRegimenGeneral CreateCotizacionRegimenGeneral(int ejercicio, int mesInicioAplicacion, Regimen regimen)
        {
            // The caller's Regimen instance is stored by reference; changing it afterwards changes
            // what this record points to.
            return new CotizacionRegimenGeneral { Ejercicio = ejercicio, MesInicioAplicacion = mesInicioAplicacion, Regimen = regimen };
        }

        /// <summary>
        /// Método de creación de la entidad CotizacionRegimenAgrario
        /// </summary>
        /// <returns>La entidad creada</returns>
        public static CotizacionRegimenAgrario CreateCotizacionRegimenAgrario()
        {
            return new CotizacionRegimenAgrario();
        }

        /// <summary>
        /// Método de creación de la entidad CotizacionRegimenAgrario
        /// </summary>
        /// <param name="ejercicio">Ejercicio fiscal de la entidad</param>
        /// <param name="mesInicioAplicacion">Mes de fecha desde la que la entidad está vigente</param>
        /// <returns>La entidad creada</returns>
        public static CotizacionRegimenAgrario CreateCotizacionRegimenAgrario(int ejercicio, int mesInicioAplicacion)
        {
            // Agrarian-regime rates take the same year and starting-month pair as the general
            // regime; neither value is range-checked here.
            return new CotizacionRegimenAgrario { Ejercicio = ejercicio, MesInicioAplicacion = mesInicioAplicacion };
        }

        /// <summary>
        /// Método de creación de la entidad CotizacionRegimenAgrario
        /// </summary>
        /// <param name="ejercicio">Ejercicio fiscal de la entidad</param>
        /// <param name="mesInicioAplicacion">Mes de fecha desde la que la entidad está vigente</param>
        /// <param name="regimen">Régimen propio de la entidad</param>
        /// <returns>La entidad creada</returns>
        public static CotizacionRegimenAgrario CreateCotizacionRegimenAgrario(int ejercicio, int mesInicioAplicacion, Regimen regimen)
        {
            // A null regimen is accepted and stored as null.
            return new CotizacionRegimenAgrario { Ejercicio = ejercicio, MesInicioAplicacion = mesInicioAplicacion, Regimen = regimen };
        }

        /// <summary>
        /// Método de creación de la entidad CotizacionRegimenMar
        /// </summary>
        /// <returns>La entidad creada</returns>
        public static CotizacionRegimenMar CreateCotizacionRegimenMar()
        {
            return new CotizacionRegimenMar();
        }

        /// <summary>
        /// Método de creación de la entidad CotizacionRegimenMar
        /// </summary>
        /// <param name="ejercicio">Ejercicio fiscal de la entidad</param>
        /// <param name="mesInicioAplicacion">Mes de fecha desde la que la entidad está vigente</param>
        /// <returns>La entidad creada</returns>
        public static CotizacionRegimenMar CreateCotizacionRegimenMar(int ejercicio, int mesInicioAplicacion)
        {
            // Sea-regime rates are keyed by the same year and starting-month pair; the values are
            // stored without validation.
            return new CotizacionRegimenMar { Ejercicio = ejercicio, MesInicioAplicacion = mesInicioAplicacion };
        }

        /// <summary>
        /// Método de creación de la entidad CotizacionRegimenMar
        /// </summary>
        /// <param name="ejercicio">Ejercicio fiscal de la entidad</param>
        /// <param name="mesInicioAplicacion">Mes de fecha desde la que la entidad está vigente</param>
        /// <param name="regimen">Régimen propio de la entidad</param>
        /// <returns>La entidad creada</returns>
        public static CotizacionRegimenMar CreateCotizacionRegimenMar(int ejercicio, int mesInicioAplicacion, Regimen regimen)
        {
            // The Regimen argument is stored by reference and is not compared with the sea regime,
            // so any regime value can be attached.
            return new CotizacionRegimenMar { Ejercicio = ejercicio, MesInicioAplicacion = mesInicioAplicacion, Regimen = regimen };
        }
    }
}
