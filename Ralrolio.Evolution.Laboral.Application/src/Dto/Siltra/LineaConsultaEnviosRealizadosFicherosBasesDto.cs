using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra
{
    /// <summary>
    /// Trabajador de un fichero de bases enviado: empresa, trabajador, liquidación y periodo.
    /// </summary>
    public class LineaConsultaEnviosRealizadosFicherosBasesDto : BaseDto
    {
        public string Empresa { get; set; }

        public string Trabajador { get; set; }

        public string Liquidacion { get; set; }

        public string Periodo { get; set; }
    }
}
