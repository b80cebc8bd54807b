using System.Globalization;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas
{
    /// <summary>
    /// Centro de trabajo de una empresa en las listas y selectores. IsMainCentro y DuplicatedFrom los
    /// fija quien la rellena: el servicio marca el centro principal y la pantalla de centros anota de
    /// qué centro se ha duplicado uno nuevo.
    /// </summary>
    [MapFrom(typeof(Centro))]
    public class CentroListDto : BaseDto
    {
        public string Codigo { get; set; }

        public string Nombre { get; set; }

        public string Observaciones { get; set; }

        public bool IsMainCentro { get; set; }

        public int? DuplicatedFrom { get; set; }

        /// <summary>
        /// Correo al que se envían los documentos del centro.
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Idioma de los documentos del centro.
        /// </summary>
        public string Idioma { get; set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", Codigo, Nombre);
        }
    }
}
