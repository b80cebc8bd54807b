/*
 * Holds query values for an authorised party: IdAutorizacion, CCCEmpresa, NAF and an optional
 * TipoDocumento. They are plain properties with no change notification, and the id starts as an
 * empty string.
 */
using System.ComponentModel.DataAnnotations;

using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Application.Dto.NetContrata
{
    /// <summary>
    /// Representa la consultar un autorizado por NetContrata
    /// </summary>
    public class ConsultaAutorizadoNetContrataDto
    {
        private string idAutorizacion = string.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        public ConsultaAutorizadoNetContrataDto()
        {

        }

        public string IdAutorizacion
        {
            // Returns the stored id cut by SubstringSafe, starting at Length - 6 and taking 6
            // characters. For example, "ABC1234567" comes back as "234567".
            get { return this.idAutorizacion.SubstringSafe(this.idAutorizacion.Length - 6, 6); }
            set { this.idAutorizacion = value; }
        }

        public string CCCEmpresa { get; set; }

        public string NAF { get; set; }

        public TipoDocumentoNifEnum? TipoDocumento { get; set; }
    }
}
