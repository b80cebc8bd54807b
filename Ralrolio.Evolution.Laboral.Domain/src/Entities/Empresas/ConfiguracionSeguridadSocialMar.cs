namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;

    /// <summary>
    /// Representa los datos de Configuracion Seguridad Social para Regimen Mar
    /// </summary>
    public class ConfiguracionSeguridadSocialMar : ConfiguracionSeguridadSocial
    {
        /// <summary>
        /// Initializes a new instance of the ConfiguracionSeguridadSocialMar class.
        /// </summary>
        protected internal ConfiguracionSeguridadSocialMar()
        {
            // Empty constructor for ORM code generation.
        }

        /// <summary>
        /// Gets or sets the Centro Embarcacion.
        /// </summary>
        public string CentroEmbarcacion { get; set; }

        /// <summary>
        /// Gets or sets the Tipo de Embarcacion
        /// </summary>
        public T81Enum? TipoEmbarcacion { get; set; }

        /// <summary>
        /// Gets or sets the Matricula.
        /// </summary>
        public string Matricula { get; set; }

        /// <summary>
        /// Gets or sets the Folio.
        /// </summary>
        public string Folio { get; set; }

        /// <summary>
        /// Gets or sets the Reglamentacion.
        /// </summary>
        public string Reglamentacion { get; set; }

        /// <summary>
        /// Gets the ZonaMaritima.
        /// </summary>
        [Clonable]
        public virtual ZonaMaritima ZonaMaritima { get; protected set; }

        /// <summary>
        /// Gets or sets a value indicating whether IncluidaRegistroCanario.
        /// </summary>
        public bool IncluidaRegistroCanario { get; set; }

        /// <summary>
        /// Assigns the ZonaMaritima.
        /// </summary>
        /// <param name="zonaMaritima">The ZonaMaritima.</param>
        public void AssignZonaMaritima(ZonaMaritima zonaMaritima)
        {
            // The check runs before assignment; the property is marked Clonable, so copying a
            // configuration carries the zone.
            CheckNotNewAggregateAssignation(zonaMaritima);
            ZonaMaritima = zonaMaritima;
        }
    }
}
