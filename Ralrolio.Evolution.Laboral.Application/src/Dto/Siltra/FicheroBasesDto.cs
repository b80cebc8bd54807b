namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra
{
    using Ralrolio.Core.Domain.Entities;
    using System.Collections.Generic;

    /// <summary>
    /// Información de una <see cref="FicheroDto">solicitud</see> de bases SILTRA
    /// </summary>
    public class FicheroBasesDto : FicheroSolicitudDto
    {
        /// <summary>
        /// Flags the bases request as a rectification.
        /// </summary>
        public bool IndicadorRectificacion { get; set; }

        /// <summary>
        /// The company list is marked for explicit expansion, so a query that does not ask for it
        /// can leave it null.
        /// </summary>
        [ExplicitExpansion]
        public IList<EmpresaBasesDto> Empresas { get; set; }
    }
}
