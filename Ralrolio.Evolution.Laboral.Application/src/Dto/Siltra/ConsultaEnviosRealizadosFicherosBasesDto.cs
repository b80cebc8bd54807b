using System.Collections.Generic;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra
{
    /// <summary>
    /// Fichero de bases enviado a SILTRA, con su referencia, fecha y hora de envío y los trabajadores que
    /// llevaba.
    /// </summary>
    public class ConsultaEnviosRealizadosFicherosBasesDto : BaseDto
    {
        public string NumReferencia { get; set; }

        public string FechaEnvio { get; set; }

        public string HoraEnvio { get; set; }

        public IList<LineaConsultaEnviosRealizadosFicherosBasesDto> Lineas { get; set; }
    }
}
