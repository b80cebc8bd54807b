using System;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra
{
    using Ralrolio.Core.Domain.Entities;

    /// <summary>
    /// Información de una <see cref="FicheroDto">solicitud</see> de cálculos SILTRA
    /// </summary>
    public class FicheroSolicitudCalculosDto : FicheroSolicitudDto
    {
        /// <summary>
        /// Accrual period sent alongside the inherited request period.
        /// </summary>
        public DateTime PeriodoDeDevengo { get; set; }

        [ExplicitExpansion]
        public IList<EmpresaSolicitudCalculosDto> Empresas { get; set; }
    }
}
