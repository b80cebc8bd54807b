namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    using System;
    using Ralrolio.Evolution.Domain.Entities.Empresas;

    /// <summary>
    /// Representa los datos de Configuracion Seguridad Social para Regimen Agrario
    /// </summary>
    public class ConfiguracionSeguridadSocialAgrario : ConfiguracionSeguridadSocial
    {
        /// <summary>
        /// Initializes a new instance of the ConfiguracionSeguridadSocialAgrario class.
        /// </summary>
        protected internal ConfiguracionSeguridadSocialAgrario()
        {
            // Empty constructor for ORM code generation.
        }

        /// <summary>
        /// Gets or sets the Seguro Especial Agrario.
        /// </summary>
        public string SeguroEspecialAgrario { get; set; }

        /// <summary>
        /// Gets or sets the Nombre Explotacion Agraria.
        /// </summary>
        public string NombreExplotacionAgraria { get; set; }

        /// <summary>
        /// Gets the Domicilio Explotacion Agraria.
        /// </summary>
        public virtual Domicilio DomicilioExplotacionAgraria { get; protected set; }

        /// <summary>
        /// Assigns the Domicilio Explotacion Agraria.
        /// </summary>
        /// <param name="domicilio"></param>
        public void AssignDomicilioExplotacionAgraria(Domicilio domicilio)
        {
            // Null is rejected; there is no unassign method, so once set the address can only be
            // replaced.
            if (domicilio == null)
            {
                throw new ArgumentNullException("domicilio");
            }

            // Any Domicilio subtype is accepted here; nothing requires DomicilioRegimenAgrario.
            DomicilioExplotacionAgraria = domicilio;
        }
    }
}
