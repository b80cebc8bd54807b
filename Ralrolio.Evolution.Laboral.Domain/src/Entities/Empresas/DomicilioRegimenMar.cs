namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    using Ralrolio.Evolution.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

    /// <summary>
    /// Entidad que representa entity Domicilio Regimen Mar
    /// </summary>
    public class DomicilioRegimenMar : Domicilio
    {
        /// <summary>
        /// Initializes a new instance of the DomicilioRegimenMar class.
        /// </summary>
        protected internal DomicilioRegimenMar()
        {
            // Empty constructor for ORM code generation.
        }

        /// <summary>
        /// Gets the Zona.
        /// </summary>
        /// <value>The Zona.</value>
        public virtual ZonaPesca Zona { get; protected set; }

        /// <summary>
        /// Assigns the zona.
        /// </summary>
        /// <param name="zona">The zona.</param>
        public void AssignZonaPesca(ZonaPesca zona)
        {
            // The zone is stored only after the aggregate check succeeds.
            CheckNotNewAggregateAssignation(zona);
            Zona = zona;
        }
    }
}
