namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    using Ralrolio.Evolution.Domain.Entities.Empresas;

    /// <summary>
    /// Entidad que representa entity Domicilio Regimen Agrario
    /// </summary>
    public class DomicilioRegimenAgrario : Domicilio
    {
        /// <summary>
        /// Initializes a new instance of the DomicilioRegimenAgrario class.
        /// </summary>
        protected internal DomicilioRegimenAgrario()
        {
            // Empty constructor for ORM code generation.
        }

        /// <summary>
        /// Gets or sets the Nombre Explotacion Agraria.
        /// </summary>
        public string NombreExplotacionAgraria { get; set; }

        /// <summary>
        /// Gets or sets the NombreLocalActuacion.
        /// </summary>
        public string NombreLocalActuacion { get; set; }
    }
}
