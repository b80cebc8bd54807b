using System;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra
{
    using Ralrolio.Core.Domain.Entities;

    /// <summary>
    /// Información de una <see cref="FicheroDto">solicitud</see> SILTRA de trabajadores y tramos
    /// </summary>
    public class FicheroSolicitudTrabTramosDto : FicheroSolicitudDto
    {
        /// <summary>
        /// Control date at request level, separate from any date on each company.
        /// </summary>
        public DateTime FechaControl { get; set; }

        [ExplicitExpansion]
        public IList<EmpresaSolicitudTrabTramosDto> Empresas { get; set; }
    }
}
