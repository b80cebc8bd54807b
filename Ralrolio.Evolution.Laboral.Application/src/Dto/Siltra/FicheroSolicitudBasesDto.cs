/*
 * Date range plus the companies for a bases request. It derives from BaseDto directly, not from
 * the shared request class.
 */
using System;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra
{
    using Ralrolio.Core.Application.Dto.Base;

    public class FicheroSolicitudBasesDto : BaseDto
    {
        public DateTime FechaInicio { get; set; }
        public DateTime FechaFin { get; set; }

        public IEnumerable<EmpresasFicheroSolicitudDto> Empresas { get; set; }
    }
}
