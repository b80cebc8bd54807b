using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Maestros
{
    /// <summary>
    /// Métodos de creación de la entidad TipoRelacionParentescoEmpresario
    /// </summary>
    public class TipoRelacionParentescoEmpresarioFactory
    {
        /// <summary>
        /// Método de creación de la entidad TipoRelacionParentescoEmpresario
        /// </summary>
        /// <param name="TipoRelacionParentescoEmpresario">Valor de la entidad que se crea.</param>
        /// <returns>La entidad creada</returns>
        public static TipoRelacionParentescoEmpresario CreateTipoRelacionParentescoEmpresario(T97Enum TipoRelacionParentescoEmpresario)
        {
            // The kinship type is taken from T97Enum in the Siltra enums namespace, not from an
            // enum named after the entity, so callers must pass a T97Enum value.
            return new TipoRelacionParentescoEmpresario(TipoRelacionParentescoEmpresario);
        }

        /// <summary>
        /// Método de creación de la entidad TipoRelacionParentescoEmpresario
        /// </summary>
        public static TipoRelacionParentescoEmpresario CreateTipoRelacionParentescoEmpresario()
        {
            // Builds the entity without a kinship value; what it holds comes from the
            // parameterless constructor.
            return new TipoRelacionParentescoEmpresario();
        }
    }
}
