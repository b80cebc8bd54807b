/*
 * Provides list-level data objects for a work centre seen from a worker: the centre's code and
 * name, its company agreements, and a small configuration object holding the labour regime and the
 * system authorisation. Codigo and Nombre are required plain properties. Convenios goes through a
 * setter that notifies only when a new instance is assigned. The agreements and the configuration
 * are both marked [ExplicitExpansion], unlike the code and name.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{
    [MapFrom(typeof(Centro))]
    public class TrabajadorCentroListDto : BaseDto
    {
        public TrabajadorCentroListDto()
        {
        }

        /// <summary>
        /// Código del centro
        /// </summary>
        [IsRequired]
        [DataMember]
        public string Codigo { get; set; }

        /// <summary>
        /// Nombre descriptivo del centro
        /// </summary>
        [IsRequired]
        [DataMember]
        public string Nombre { get; set; }

        /// <summary>
        /// Colección de convenios asociados
        /// </summary>
        [DataMember] private ObservableCollection<ConvenioEmpresaListDto> convenios;

        [ExplicitExpansion]
        public ObservableCollection<ConvenioEmpresaListDto> Convenios
        {
            get { return convenios; }
            set
            {
                // This is a reference check, so replacing the collection with another instance
                // notifies even if it holds the same items. Adding or removing items inside the
                // current collection does not pass through this setter at all.
                if (!ReferenceEquals(value, convenios))
                {
                    convenios = value;
                    NotifyOfPropertyChange(() => Convenios);
                }
            }
        }

        /// <summary>
        /// Configuración
        /// </summary>
        [ExplicitExpansion]
        [DataMember]
        public TrabajadorConfiguracionSeguridadSocialListDto ConfiguracionSeguridadSocial { get; set; }

        public override string ToString()
        {
            // The text is formatted with the current culture: for Codigo "01" and Nombre "Sede"
            // the result is "Centro 01 - Sede", and a null code or name shows as empty text.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "Centro {0} - {1}", Codigo, Nombre);
        }
    }

    [MapFrom(typeof(ConfiguracionSeguridadSocial))]
    public class TrabajadorConfiguracionSeguridadSocialListDto : BaseDto
    {

        public TrabajadorConfiguracionSeguridadSocialListDto()
        {
        }

        /// <summary>
        /// Régimen laboral del centro
        /// </summary>
        [DataMember]
        public RegimenDto RegimenLaboral { get; set; }

        /// <summary>
        /// Autorización del sistema de LSI-SS
        /// </summary>
        [DataMember] public AutorizadoSistemaRedDto AutorizadoSistemaRed { get; set; }
    }
}
