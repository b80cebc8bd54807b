using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores
{
    /// <summary>
    /// Additional contract data; for now it carries only the Entity identity and the constructor
    /// required by NHibernate.
    /// </summary>
    public class DatosContratoAdicional : Entity
    {
        /// <summary>
        /// Constructor protegido exigido por NHibernate
        /// </summary>
        protected internal DatosContratoAdicional()
        { }

    }
}
