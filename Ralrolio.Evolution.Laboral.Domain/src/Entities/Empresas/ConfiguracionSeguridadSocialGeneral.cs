namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    /// <summary>
    /// Representa los datos de Configuracion Seguridad Social para Regimen General
    /// </summary>
    public class ConfiguracionSeguridadSocialGeneral : ConfiguracionSeguridadSocial
    {
        /// <summary>
        /// The Sector Lanero
        /// </summary>
        private bool sectorLanero;

        /// <summary>
        /// The Sector Sedero
        /// </summary>
        private bool sectorSedero;

        /// <summary>
        /// Gets or sets a value indicating whether [modelo tc26].
        /// </summary>
        /// <value>
        /// <c>true</c> if [modelo tc26]; otherwise, <c>false</c>.
        /// </value>
        public bool ImprimirModeloTc26 { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [sector lanero].        
        /// </summary>
        /// <value>
        /// <c>true</c> if [sector lanero]; otherwise, <c>false</c>.
        /// </value>
        public bool SectorLanero 
        {
            get 
            { 
                return this.sectorLanero; 
            }
            
            set 
            { 
                // Lanero and sedero are mutually exclusive: setting either one to true clears the
                // other, and setting it to false leaves the other as it is.
                this.sectorLanero = value;
                if (this.SectorLanero)
                {
                    // This goes through the SectorSedero setter, which does not recurse because it
                    // only clears the other flag when given true.
                    this.SectorSedero = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [sector sedero].       
        /// </summary>
        /// <value>
        /// <c>true</c> if [sector sedero]; otherwise, <c>false</c>.
        /// </value>
        public bool SectorSedero 
        {
            get
            {
                return this.sectorSedero;
            }
            
            set
            {
                this.sectorSedero = value;
                if (this.SectorSedero)
                {
                    // Setting this through the property rather than the field goes back into the
                    // SectorLanero setter with false, which stops there.
                    this.SectorLanero = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [ayuntamientos funcionarios].
        /// </summary>
        /// <value>
        /// <c>true</c> if [ayuntamientos funcionarios]; otherwise, <c>false</c>.
        /// </value>
        public bool AyuntamientosFuncionarios { get; set; }

        /// <summary>
        /// Gets or sets the Ayuntamientos Reducciones.
        /// </summary>
        /// <value>The Ayuntamientos Reducciones.</value>
        public AyuntamientosReducciones? AyuntamientosReducciones { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [cotizacion clero diocesano].
        /// </summary>
        /// <value>
        /// <c>true</c> if [cotizacion clero diocesano]; otherwise, <c>false</c>.
        /// </value>
        public bool CotizacionCleroDiocesano { get; set; }

        /// <summary>
        /// Initializes a new instance of the ConfiguracionSeguridadSocialGeneral class.
        /// </summary>
        public ConfiguracionSeguridadSocialGeneral()
        {
            // Empty constructor for ORM code generation.            
        }
    }
}
