using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas
{
    /// <summary>
    /// One CNAE entry of a centre's social-security settings: the classification (its year) and
    /// the chosen line of it.
    /// </summary>
    [MapFrom(typeof(LineaCodigoCNAE))]
    public class ConfiguracionSeguridadSocialCnaeDto : BaseDto
    {
        public CodigoCNAEListDto CodigoCnae { get; set; }

        public LineaCodigoCNAEDto LineaCodigoCnae { get; set; }
    }
}
