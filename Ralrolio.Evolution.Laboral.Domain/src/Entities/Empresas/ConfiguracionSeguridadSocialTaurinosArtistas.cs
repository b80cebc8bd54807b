namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    using System;
    using Ralrolio.Evolution.Domain.Entities.Empresas;

    /// <summary>
    /// Representa los datos de Configuracion Seguridad Social para Regimen Taurinos Artistas
    /// </summary>
    public class ConfiguracionSeguridadSocialTaurinosArtistas : ConfiguracionSeguridadSocial
    {
        /// <summary>
        /// Initializes a new instance of the ConfiguracionSeguridadSocialTaurinosArtistas class.
        /// </summary>
        protected internal ConfiguracionSeguridadSocialTaurinosArtistas()
        {
            // Empty constructor for ORM code generation.
        }

        /// <summary>
        /// Gets or sets the Nombre Local Actuacion.
        /// </summary>
        public string NombreLocalActuacion { get; set; }

        /// <summary>
        /// Gets the Domicilio Local Actuacion.
        /// </summary>
        public virtual Domicilio DomicilioLocalActuacion { get; protected set; }

        /// <summary>
        /// Assigns the Domicilio Local Actuacion.
        /// </summary>
        /// <param name="domicilio"></param>
        public void AssignDomicilioLocalActuacion(Domicilio domicilio)
        {
            // Null is rejected, so once set the address can be replaced but never cleared through
            // this method.
            if (domicilio == null)
            {
                throw new ArgumentNullException("domicilio");
            }

            // Any Domicilio subtype is accepted.
            DomicilioLocalActuacion = domicilio;
        }
    }
}
