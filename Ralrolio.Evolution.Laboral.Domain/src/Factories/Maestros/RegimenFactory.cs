using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Maestros
{
    public class RegimenFactory
    {
        /// <summary>
        /// Método de creación de la entidad <see cref="Regimen"/>
        /// </summary>
        /// <returns>La entidad creada</returns>
        public static Regimen CreateRegimen() => new Regimen();

        /// <summary>
        /// Método de creación de la entidad <see cref="Regimen"/>
        /// </summary>
        /// <param name="regimenValue">Valor de la entidad</param>
        /// <param name="codigo">Código de Seguridad Social</param>
        /// <returns>La entidad creada</returns>
        public static Regimen CreateRegimen(RegimenEnum regimenValue, string codigo = null) => new Regimen(regimenValue) { CodigoSeguridadSocial = codigo };
    }
}
